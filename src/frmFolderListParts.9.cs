using System;
using System.Windows.Forms;

namespace f_footmark
{
	public partial class frmFolderListParts
	{
		public enum WM_USER_COMMAND : uint
		{
			WM_USER_COMMAND_TYPE_CHANGE_WINDOW = 6000
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
		}

		private void frmFolderListParts_FormClosing(object sender, FormClosingEventArgs e)
		{
			throw new NotImplementedException("issue 4");
		}
		private void frmFolderListParts_HandleCreated(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 4");
		}
		private void frmFolderListParts_HandleDestroyed(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 4");
		}
		private void timerDialogInit_Tick(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 4");
		}
		private void timerFolderList_Tick(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 4");
		}
		private void timerSizeChange_Tick(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 4");
		}
	}
}
