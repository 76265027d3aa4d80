using System;
using System.Windows.Forms;

namespace f_footmark
{
	public class frmAboutDialog : Form
	{
		public static frmAboutDialog Instance() { throw new NotImplementedException("issue 8"); }
	}
}
