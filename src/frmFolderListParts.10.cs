using System;
using System.Windows.Forms;

namespace f_footmark
{
	public partial class frmFolderListParts
	{
		private void frmFolderListParts_KeyDown(object sender, KeyEventArgs e)
		{
			throw new NotImplementedException("issue 5");
		}
		private void frmFolderListParts_KeyUp(object sender, KeyEventArgs e)
		{
			throw new NotImplementedException("issue 5");
		}
		private void frmFolderListParts_MouseDown(object sender, MouseEventArgs e)
		{
			throw new NotImplementedException("issue 5");
		}
		private void frmFolderListParts_MouseMove(object sender, MouseEventArgs e)
		{
			throw new NotImplementedException("issue 5");
		}
		private void frmFolderListParts_MouseUp(object sender, MouseEventArgs e)
		{
			throw new NotImplementedException("issue 5");
		}
	}
}
