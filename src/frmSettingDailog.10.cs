using System;
using System.Windows.Forms;

namespace f_footmark
{
	sealed partial class frmSettingDailog
	{
		private void RemoveToolbarButton(int nPos) { throw new NotImplementedException("issue 7"); }
		private void SetFolderGroupList() { throw new NotImplementedException("issue 7"); }
		private void UpdateFolderGroupMenu() { throw new NotImplementedException("issue 7"); }
		private void UpdateDestToolbarButton(ref int[] nDestList) { throw new NotImplementedException("issue 7"); }
		private void UpdateSrcToolbarButton(int[] nDestList, ref int[] nSrcList) { throw new NotImplementedException("issue 7"); }
		private void UpdateToolbarButtonEnable() { throw new NotImplementedException("issue 7"); }

		private void MenuItemFolderGroupAdd_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void MenuItemFolderGroupDelete_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void MenuItemFolderGroupDown_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void MenuItemFolderGroupEdit_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void MenuItemFolderGroupInit_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void MenuItemFolderGroupUp_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void MenuItemKeyEdit_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void btnBrowseDialog_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void btnFolderGroupAdd_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void btnFolderGroupDelete_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void btnFolderGroupDown_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void btnFolderGroupEdit_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void btnFolderGroupUp_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void btnKeyAssignEdit_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void btnToolbarAdd_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void btnToolbarDown_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void btnToolbarRemove_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void btnToolbarReset_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void btnToolbarSeparator_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void btnToolbarUp_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void checkBoxSize_CheckedChanged(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void checkOpenAutoList_CheckedChanged_1(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void lstToolbarDest_DragDrop(object sender, DragEventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void lstToolbarDest_DragEnter(object sender, DragEventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void lstToolbarDest_DragLeave(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void lstToolbarDest_DrawItem(object sender, DrawItemEventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void lstToolbarDest_KeyUp(object sender, KeyEventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void lstToolbarDest_MouseDown(object sender, MouseEventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void lstToolbarDest_MouseMove(object sender, MouseEventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void lstToolbarDest_MouseUp(object sender, MouseEventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void lstToolbarDest_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void lstToolbarDest_SelectedValueChanged(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void lvFolderGroup_DoubleClick(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void lvFolderGroup_DragDrop(object sender, DragEventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void lvFolderGroup_DragEnter(object sender, DragEventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void lvFolderGroup_SelectedIndexChanged(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void lvKeyAssign_DoubleClick(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void lvKeyAssign_SelectedIndexChanged(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void numericUpDownDialogHeight_Enter(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void numericUpDownDialogWidth_Enter(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void numericUpDownInterval_Enter(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void numericUpDownPosX_Enter(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void numericUpDownPosY_Enter(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void numericUpDownShortLen_Enter(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void radioButtonPos_CheckedChanged(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void radioButtonSingleClk_CheckedChanged(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void radioShortPathYesNoOnly_CheckedChanged(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
		private void trackBarIconSize_ValueChanged(object sender, EventArgs e)
		{
			throw new NotImplementedException("issue 7");
		}
	}
}
