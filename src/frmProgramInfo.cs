using System;
using System.Windows.Forms;

namespace f_footmark
{
	public class frmProgramInfo : Form
	{
		public static IntPtr hDialog;
		public static IntPtr hFolderListBase;
		public static IntPtr hFolderListParts;
		public static string sProgramPath = "";
		public static bool b64bitProgram;
		public static int nGetUrl;
		public static string sProgramUrl = "";
		public static int nRegistCount;
		public static DateTime dtBeforeUseDate;
		public static string sStatus = "";
		// issue 5
	}
}
