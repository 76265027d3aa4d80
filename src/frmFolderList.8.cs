using System;

namespace f_footmark
{
	public partial class frmFolderList
	{
		public bool UpdateDialogInfo(IntPtr hWnd, string sMessage)
		{
			throw new NotImplementedException("issue 4");
		}

		public static void CreateFolderGroupDriveLetter(ref SelectFolderGroupList[] sfgDriveLetter)
		{
			throw new NotImplementedException("issue 4");
		}

		public static int GetFolderGroupPos(string sFolderPath)
		{
			throw new NotImplementedException("issue 4");
		}

		static int SearchFolderGroupPos(string sFolderPath, SelectFolderGroupList[] sfGroup)
		{
			throw new NotImplementedException("issue 4");
		}
	}
}
