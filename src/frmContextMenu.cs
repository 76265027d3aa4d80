using System;
using System.Windows.Forms;

namespace f_footmark
{
	public enum ContextMenuGroup
	{
		View = 2,
		Sort = 3,
		Favorite = 4,
		Exploler = 5,
		GroupList = 6
	}

	public class frmContextMenu : Form
	{
		public static string[] sExplolerPath = new string[0];
		public IntPtr hTargetFolderListParts;
		public bool bMenuOpen;
		public int nMenuType;
		public ContextMenuStrip contextMenuMain = new ContextMenuStrip();
		public ContextMenuStrip contextMenuItem = new ContextMenuStrip();
		public ContextMenuStrip contextMenuColumn = new ContextMenuStrip();
		public ContextMenuStrip contextMenuToolbarSetting = new ContextMenuStrip();
		public ContextMenuStrip contextMenuToolbarView = new ContextMenuStrip();
		public ContextMenuStrip contextMenuToolbarSort = new ContextMenuStrip();
		public ContextMenuStrip contextMenuToolbarFavorite = new ContextMenuStrip();
		public ContextMenuStrip contextMenuToolbarExploler = new ContextMenuStrip();
		public ContextMenuStrip contextMenuToolbarGroupList = new ContextMenuStrip();
		public void UpdateContextMenu(int nMenuGroup, IntPtr hFolderListParts) { throw new NotImplementedException("issue 5"); }
	}
}
