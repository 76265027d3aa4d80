using System;
using System.Windows.Forms;

namespace f_footmark
{
	sealed partial class frmSettingDailog
	{
		private bool CheckSettingData() { throw new NotImplementedException("issue 6"); }
		private void GetFolderHistory(int nFilterColumn, string sFilterWord, int nSortColumn, bool bSortAsc, bool bApplyPosition) { throw new NotImplementedException("issue 6"); }
		private void SortProgramList(int nSortColumn, bool bSortAsc) { throw new NotImplementedException("issue 6"); }

		private void BtnFilterList_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 6");
		}
		private void MenuItemInit_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 6");
		}
		private void btnProgramDel_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 6");
		}
		private void btnProgramEdit_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 6");
		}
		private void btnSearchHistoryClear_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 6");
		}
		private void btnSettingInit_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 6");
		}
		private void btnWebUpdateCheck_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 6");
		}
		private void checkInitGetUrl_CheckedChanged(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 6");
		}
		private void linkWebAddress_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			throw new NotImplementedException("issue 6");
		}
		private void lvFolderHistory_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			throw new NotImplementedException("issue 6");
		}
		private void lvFolderHistory_MouseUp(object sender, MouseEventArgs e)
		{
			throw new NotImplementedException("issue 6");
		}
		private void lvFolderHistory_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			throw new NotImplementedException("issue 6");
		}
		private void lvProgramSetting_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			throw new NotImplementedException("issue 6");
		}
		private void lvProgramSetting_KeyUp(object sender, KeyEventArgs e)
		{
			throw new NotImplementedException("issue 6");
		}
		private void lvProgramSetting_MouseUp(object sender, MouseEventArgs e)
		{
			throw new NotImplementedException("issue 6");
		}
		private void lvProgramSetting_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			throw new NotImplementedException("issue 6");
		}
		private void trackBarMaxHistory_ValueChanged(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 6");
		}
		private void txtFilterWord_Enter(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 6");
		}
		private void txtFilterWord_Leave(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 6");
		}
	}
}
