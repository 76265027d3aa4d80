/*
 * Runs the folder group, toolbar layout and key assignment tabs of the settings dialog, plus small
 * change handlers for other tabs. Folder groups live in the working array folderGroupWork. Every
 * add, edit, delete or move rewrites that array, calls SetFolderGroupList to rebuild the list view
 * and image lists from it, and then UpdateFolderGroupMenu. The toolbar layout lives in
 * nDestToolbarButtonList, and each change goes through RefreshToolbarButton, which rebuilds both
 * owner-drawn lists and recomputes the unplaced buttons. The edit dialogs get and return values
 * through fields that are set before ShowDialog and read back after OK. Most edits enable
 * btnApply.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace f_footmark
{
	sealed partial class frmSettingDailog
	{
		#region フォルダグループ
		// フォルダグループ一覧にアイテムを格納する
		private bool SetFolderGroupList()
		{
			try {
				// Saves the first visible row so the scroll position survives the rebuild.
				int nTopIndex = 0;
				if (lvFolderGroup.Items.Count > 0) {
					nTopIndex = lvFolderGroup.TopItem.Index;
				}

				// イメージリストをクリアする前にリストとの紐付けを消す
				lvFolderGroup.SmallImageList = null;
				imageSmallFolderGroupIcon.Images.Clear();
				imageLargeFolderGroupIcon.Images.Clear();
				// 先頭8個はフォルダ一覧の色付きフォルダアイコン (リソースインデックス 0～7)
				for (nFolderGroupIconBasePos = 0; nFolderGroupIconBasePos < 8; nFolderGroupIconBasePos++) {
					// The loop variable is a field: it ends at 8 and becomes the image-list offset
					// of the first file-based icon.
					imageSmallFolderGroupIcon.Images.Add(frmFolderList.imageSmallIcon.Images[frmFolderList.nIconFolderIndex[nFolderGroupIconBasePos]]);
					imageLargeFolderGroupIcon.Images.Add(frmFolderList.imageLargeIcon.Images[frmFolderList.nIconFolderIndex[nFolderGroupIconBasePos]]);
				}

				// ファイルアイコン(種別2)のビットマップはグループの並び順に作り直す
				// (ApplySettingData がこの順で Icon.dat に保存する)
				bitmapFolderGroupSmall = new Bitmap[0];
				bitmapFolderGroupLarge = new Bitmap[0];
				lvFolderGroup.Items.Clear();
				// Rows are added in array order, so list index i always equals folderGroupWork
				// index i, which edit, delete and move rely on.
				for (int i = 0; i < folderGroupWork.Length; i++) {
					var li = new ListViewItem(new string[] {
						folderGroupWork[i].sGroupName, folderGroupWork[i].sGroupPath,
						folderGroupWork[i].bSubFolder ? "含む" : "含まない",
						folderGroupWork[i].bNoHistory ? "取得しない" : "取得する" });
					li.ToolTipText = folderGroupWork[i].sGroupPath;
					// Icon type 2 takes a bitmap from a file, type 1 uses the resource index
					// directly (one of images 0–7), and any other type uses image 0.
					if (folderGroupWork[i].nGroupIconType == 2) {
						// The substitute is written back into folderGroupWork, so it is also what
						// gets saved.
						if (folderGroupWork[i].bitmapIconSmall == null || folderGroupWork[i].bitmapIconLarge == null) {
							// 読み込めなかったアイコンは代替アイコン
							folderGroupWork[i].bitmapIconSmall = MainResource.IconNone.ToBitmap();
							folderGroupWork[i].bitmapIconLarge = MainResource.IconNone.ToBitmap();
						}
						// nBmp counts only type-2 groups so far. For types [2,1,2], the first
						// group gets image 8 and the third gets image 9.
						int nBmp = bitmapFolderGroupSmall.Length;
						Array.Resize(ref bitmapFolderGroupSmall, nBmp + 1);
						Array.Resize(ref bitmapFolderGroupLarge, nBmp + 1);
						bitmapFolderGroupSmall[nBmp] = folderGroupWork[i].bitmapIconSmall;
						bitmapFolderGroupLarge[nBmp] = folderGroupWork[i].bitmapIconLarge;
						imageSmallFolderGroupIcon.Images.Add(bitmapFolderGroupSmall[nBmp]);
						imageLargeFolderGroupIcon.Images.Add(bitmapFolderGroupLarge[nBmp]);
						li.ImageIndex = nFolderGroupIconBasePos + nBmp;
					} else if (folderGroupWork[i].nGroupIconType == 1) {
						li.ImageIndex = folderGroupWork[i].nGroupIconResourceIndex;
					} else {
						li.ImageIndex = 0;
					}
					lvFolderGroup.Items.Add(li);
				}
				lvFolderGroup.SmallImageList = imageSmallFolderGroupIcon;

				// 表示エリアを戻す
				if (nTopIndex > 0 && nTopIndex < lvFolderGroup.Items.Count) {
					lvFolderGroup.TopItem = lvFolderGroup.Items[nTopIndex];
				}
				return true;
			} catch (Exception) {
				new StackTrace();
				return false;
			}
		}

		// フォルダグループメニュー更新
		private bool UpdateFolderGroupMenu()
		{
			try {
				int nSelect = lvFolderGroup.SelectedItems.Count;
				// 未選択時は「追加」以外使用不可、複数選択時は「編集」不可、1件以下は並べ替え不可
				bool bAddMenu = folderGroupWork.Length < Program.FOLDER_GROUP_MAX;
				bool bEditMenu = nSelect == 1;
				bool bDelMenu = nSelect > 0;
				// Needs at least two rows. A move at an edge is a no-op inside UpDownFolderGroup.
				bool bUpDownMenu = nSelect > 0 && lvFolderGroup.Items.Count > 1;

				btnFolderGroupAdd.Enabled = bAddMenu;
				MenuItemFolderGroupAdd.Enabled = bAddMenu;
				btnFolderGroupEdit.Enabled = bEditMenu;
				MenuItemFolderGroupEdit.Enabled = bEditMenu;
				btnFolderGroupDelete.Enabled = bDelMenu;
				MenuItemFolderGroupDelete.Enabled = bDelMenu;
				btnFolderGroupUp.Enabled = bUpDownMenu;
				MenuItemFolderGroupUp.Enabled = bUpDownMenu;
				btnFolderGroupDown.Enabled = bUpDownMenu;
				MenuItemFolderGroupDown.Enabled = bUpDownMenu;
				return true;
			} catch (Exception) {
				new StackTrace();
				return false;
			}
		}

		// フォルダグループ編集ダイアログを表示し、OKなら編集結果を folderGroupWork[nPos] に反映する
		private bool ShowFolderGroupEdit(int nPos)
		{
			var frmWork = new frmFolderGroupEdit();
			// Centres the edit dialog over this dialog.
			frmWork.Left = (Width - frmWork.Width) / 2 + Left;
			frmWork.Top = (Height - frmWork.Height) / 2 + Top;
			// On cancel, folderGroupWork is left untouched.
			if (frmWork.ShowDialog() != DialogResult.OK) {
				return false;
			}
			// nPos equal to the length means a new group, so the array grows by one element at the
			// end.
			if (nPos >= folderGroupWork.Length) {
				Array.Resize(ref folderGroupWork, nPos + 1);
			}
			// Path and name are trimmed before they are stored.
			folderGroupWork[nPos].sGroupPath = sEditFolderGroupPath.Trim();
			folderGroupWork[nPos].sGroupName = sEditFolderGroupName.Trim();
			folderGroupWork[nPos].nGroupType = nEditFolderGroupType;
			folderGroupWork[nPos].bSubFolder = bEditFolderGroupSubFolder;
			folderGroupWork[nPos].bNoHistory = bEditFolderGroupNoHistory;
			folderGroupWork[nPos].nGroupIconType = nEditFolderGroupIconType;
			folderGroupWork[nPos].nGroupIconResourceIndex = nEditGroupIconResourceIndex;
			folderGroupWork[nPos].sGroupIconFilePath = sEditGroupIconFilePath;
			folderGroupWork[nPos].nGroupIconFileIndex = nEditGroupIconFileIndex;
			// ファイルアイコン以外はビットマップを持たない
			bool bFile = nEditFolderGroupIconType == 2;
			folderGroupWork[nPos].bitmapIconSmall = bFile ? bitmapEditFolderGroupSmall : null;
			folderGroupWork[nPos].bitmapIconLarge = bFile ? bitmapEditFolderGroupLarge : null;

			// The rebuild regenerates ImageIndex, so a new file bitmap shows at once.
			SetFolderGroupList();
			lvFolderGroup.Refresh();
			UpdateFolderGroupMenu();
			btnApply.Enabled = true;
			return true;
		}

		// フォルダグループ新規登録
		private void AddFolderGroup(string sNewFolderPath)
		{
			try {
				// Resets every edit field so the dialog shows nothing from an earlier edit. The
				// path is empty from the buttons and set from a folder drop.
				sEditFolderGroupTitle = "フォルダグループ 新規追加";
				sEditFolderGroupPath = sNewFolderPath;
				sEditFolderGroupName = "";
				nEditFolderGroupType = Program.FOLDER_GROUP_TYPE_GROUP;
				bEditFolderGroupSubFolder = true;
				bEditFolderGroupNoHistory = false;
				nEditFolderGroupIconType = 0;
				nEditGroupIconResourceIndex = 0;
				sEditGroupIconFilePath = "";
				nEditGroupIconFileIndex = -1;
				bitmapEditFolderGroupSmall = null;
				bitmapEditFolderGroupLarge = null;
				bEditFolderGroupIconChange = false;
				// Passing the current length appends a new group.
				ShowFolderGroupEdit(folderGroupWork.Length);
			} catch (Exception) {
				new StackTrace();
			}
		}

		// フォルダグループ編集 (先頭の選択項目のみ)
		private void EditFolderGroup()
		{
			try {
				if (lvFolderGroup.SelectedIndices.Count == 0) {
					return;
				}
				// Only the first selected row is edited.
				int i = lvFolderGroup.SelectedIndices[0];
				sEditFolderGroupTitle = "フォルダグループ 編集";
				sEditFolderGroupPath = folderGroupWork[i].sGroupPath;
				sEditFolderGroupName = folderGroupWork[i].sGroupName;
				nEditFolderGroupType = folderGroupWork[i].nGroupType;
				bEditFolderGroupSubFolder = folderGroupWork[i].bSubFolder;
				bEditFolderGroupNoHistory = folderGroupWork[i].bNoHistory;
				nEditFolderGroupIconType = folderGroupWork[i].nGroupIconType;
				nEditGroupIconResourceIndex = folderGroupWork[i].nGroupIconResourceIndex;
				sEditGroupIconFilePath = folderGroupWork[i].sGroupIconFilePath;
				nEditGroupIconFileIndex = folderGroupWork[i].nGroupIconFileIndex;
				// 編集画面はアイコン選択時に編集用ビットマップを破棄するので複製を渡す
				bitmapEditFolderGroupSmall = folderGroupWork[i].bitmapIconSmall == null ? null : (Bitmap)folderGroupWork[i].bitmapIconSmall.Clone();
				bitmapEditFolderGroupLarge = folderGroupWork[i].bitmapIconLarge == null ? null : (Bitmap)folderGroupWork[i].bitmapIconLarge.Clone();
				bEditFolderGroupIconChange = false;
				// The rebuild clears all rows and with them the selection, so the edited row is
				// selected again.
				if (ShowFolderGroupEdit(i)) {
					lvFolderGroup.Focus();
					lvFolderGroup.Items[i].Selected = true;
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		// フォルダグループ削除
		private void DeleteFolderGroup()
		{
			try {
				if (lvFolderGroup.SelectedItems.Count > 0) {
					// Button2 (Cancel) is the default button.
					DialogResult ret = MessageBox.Show("選択されたフォルダグループを削除します。" + Environment.NewLine +
					                                   "よろしいですか？" + Environment.NewLine +
					                                   "なお、フォルダ自体は削除しません。",
					                                   "フォルダグループ 削除", MessageBoxButtons.OKCancel,
					                                   MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
					if (ret == DialogResult.OK) {
						// 選択されていない項目だけを残す (ビットマップは項目と一緒に残る)
						var groups = new List<FolderGroupWork>();
						// Relies on row index matching array index. The result keeps the
						// unselected groups in their order.
						for (int i = 0; i < lvFolderGroup.Items.Count; i++) {
							if (!lvFolderGroup.Items[i].Selected) {
								groups.Add(folderGroupWork[i]);
							}
						}
						folderGroupWork = groups.ToArray();
						lvFolderGroup.Focus();
						SetFolderGroupList();
						lvFolderGroup.Refresh();
						UpdateFolderGroupMenu();
						btnApply.Enabled = true;
					}
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		// フォルダグループの上下移動 (選択項目のかたまりを1つずつ移動する)
		private void UpDownFolderGroup(bool bUpList)
		{
			try {
				int nCount = lvFolderGroup.Items.Count;
				if (nCount <= 1) {
					return;
				}
				var select = new bool[nCount];
				for (int i = 0; i < nCount; i++) {
					select[i] = lvFolderGroup.Items[i].Selected;
				}
				// Upward moves scan from the top and downward moves from the bottom, so a block of
				// selected rows shifts one place without items jumping over each other.
				int nStep = bUpList ? -1 : 1;
				for (int n = 0; n < nCount; n++) {
					int i = bUpList ? n : nCount - 1 - n;
					int j = i + nStep;
					// Swaps only a selected item with an unselected neighbour. Up with [no, yes,
					// yes, no] gives [yes, yes, no, no]. If the edge row is selected, it and the
					// selected rows next to it stay put.
					if (j >= 0 && j < nCount && select[i] && !select[j]) {
						FolderGroupWork tmp = folderGroupWork[i];
						folderGroupWork[i] = folderGroupWork[j];
						folderGroupWork[j] = tmp;
						select[i] = false;
						select[j] = true;
					}
				}
				// ビットマップの並びはリスト再作成で合わせる
				SetFolderGroupList();
				lvFolderGroup.Focus();
				// Selects the rows again at their new positions after the rebuild.
				for (int i = 0; i < nCount; i++) {
					lvFolderGroup.Items[i].Selected = select[i];
				}
				lvFolderGroup.Refresh();
				btnApply.Enabled = true;
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void btnFolderGroupAdd_Click(object sender, EventArgs e)
		{
			AddFolderGroup("");
		}
		private void MenuItemFolderGroupAdd_Click(object sender, EventArgs e)
		{
			AddFolderGroup("");
		}
		private void btnFolderGroupEdit_Click(object sender, EventArgs e)
		{
			EditFolderGroup();
		}
		private void MenuItemFolderGroupEdit_Click(object sender, EventArgs e)
		{
			EditFolderGroup();
		}
		private void lvFolderGroup_DoubleClick(object sender, EventArgs e)
		{
			EditFolderGroup();
		}
		private void btnFolderGroupDelete_Click(object sender, EventArgs e)
		{
			DeleteFolderGroup();
		}
		private void MenuItemFolderGroupDelete_Click(object sender, EventArgs e)
		{
			DeleteFolderGroup();
		}
		private void btnFolderGroupUp_Click(object sender, EventArgs e)
		{
			UpDownFolderGroup(true);
		}
		private void MenuItemFolderGroupUp_Click(object sender, EventArgs e)
		{
			UpDownFolderGroup(true);
		}
		private void btnFolderGroupDown_Click(object sender, EventArgs e)
		{
			UpDownFolderGroup(false);
		}
		private void MenuItemFolderGroupDown_Click(object sender, EventArgs e)
		{
			UpDownFolderGroup(false);
		}
		private void lvFolderGroup_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateFolderGroupMenu();
		}

		// フォルダグループ一覧の列の幅・並び順を初期化
		private void MenuItemFolderGroupInit_Click(object sender, EventArgs e)
		{
			try {
				// Widths follow column order: name, path, subfolders, history.
				int[] nWidth = { 120, 160, 90, 90 };
				for (int i = 0; i < lvFolderGroup.Columns.Count; i++) {
					lvFolderGroup.Columns[i].DisplayIndex = i;
					lvFolderGroup.Columns[i].Width = nWidth[i];
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		// エクスプローラからフォルダをドロップしてグループ追加
		private void lvFolderGroup_DragEnter(object sender, DragEventArgs e)
		{
			try {
				// Only file-drop data is accepted, as a copy.
				e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void lvFolderGroup_DragDrop(object sender, DragEventArgs e)
		{
			try {
				if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
					// 先頭のフォルダだけを使う (ファイルは無視)
					string[] _dropFiles = (string[])e.Data.GetData(DataFormats.FileDrop, false);
					// Uses the first entry only if it is an existing folder and adding is allowed,
					// that is, the group count is under the cap.
					if (_dropFiles.Length >= 1 && Directory.Exists(_dropFiles[0]) && btnFolderGroupAdd.Enabled) {
						AddFolderGroup(_dropFiles[0]);
					}
				}
			} catch (Exception) {
				new StackTrace();
			}
		}
		#endregion

		#region ツールバー配置
		// 選択可能なボタン (左側リストの表示順。区切りは別ボタンで追加する)
		private static readonly int[] nToolbarButtonAll = {
			Program.TOOLBAR_ID_FILTER, Program.TOOLBAR_ID_VIEW, Program.TOOLBAR_ID_SORT, Program.TOOLBAR_ID_FAVORITE,
			Program.TOOLBAR_ID_EXPLOLER, Program.TOOLBAR_ID_GROUP_LIST, Program.TOOLBAR_ID_URL_CHECK, Program.TOOLBAR_ID_INFOICON,
			Program.TOOLBAR_ID_PROGRAMTITLE, Program.TOOLBAR_ID_DELETE, Program.TOOLBAR_ID_COPY, Program.TOOLBAR_ID_CLOSE,
			Program.TOOLBAR_ID_RELOAD, Program.TOOLBAR_ID_HELP, Program.TOOLBAR_ID_SETTING };

		// 右側リスト(配置済みボタン)作成。末尾に挿入位置用の空き項目を置く
		private void UpdateDestToolbarButton(ref int[] nDestList)
		{
			try {
				// Owner-drawn with a fixed height so that lstToolbarDest_DrawItem paints each row.
				lstToolbarDest.DrawMode = DrawMode.OwnerDrawFixed;
				lstToolbarDest.ItemHeight = ITEM_HEIGHT;
				lstToolbarDest.Items.Clear();
				foreach (int nButton in nDestList) {
					lstToolbarDest.Items.Add(nButton);
				}
				// The trailing empty item gives a place to select or drop after the last button,
				// so Items.Count is always the array length plus one.
				lstToolbarDest.Items.Add(TOOLBAR_BTN_NONE);
			} catch (Exception) {
				new StackTrace();
			}
		}

		// 左側リスト(未配置のボタン)作成
		private void UpdateSrcToolbarButton(int[] nDestList, ref int[] nSrcList)
		{
			try {
				// Rebuilt from nToolbarButtonAll in its order, keeping only buttons not placed on
				// the right. The separator is not in that table, so it never appears on the left.
				nSrcList = new int[0];
				for (int i = 0; i < nToolbarButtonAll.Length; i++) {
					if (Array.IndexOf(nDestList, nToolbarButtonAll[i]) < 0) {
						Array.Resize(ref nSrcList, nSrcList.Length + 1);
						nSrcList[nSrcList.Length - 1] = nToolbarButtonAll[i];
					}
				}
				lstToolbarSrc.DrawMode = DrawMode.OwnerDrawFixed;
				lstToolbarSrc.ItemHeight = ITEM_HEIGHT;
				lstToolbarSrc.Items.Clear();
				foreach (int nButton in nSrcList) {
					lstToolbarSrc.Items.Add(nButton);
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		// ツールバー操作ボタンの使用可否
		private void UpdateToolbarButtonEnable()
		{
			try {
				int nSrc = lstToolbarSrc.SelectedIndex;
				int nDest = lstToolbarDest.SelectedIndex;
				// Index of the trailing empty item.
				int nLast = lstToolbarDest.Items.Count - 1;		// 末尾の空き項目
				// Separators can be added more than once, so they are counted against
				// Program.TOOLBAR_SEPARATOR_MAX.
				int nSeparator = 0;
				for (int i = 0; i < nDestToolbarButtonList.Length; i++) {
					if (nDestToolbarButtonList[i] == Program.TOOLBAR_ID_SEPARATOR) {
						nSeparator++;
					}
				}
				btnToolbarAdd.Enabled = nSrc >= 0 && nSrc < nSrcToolbarButtonList.Length;
				btnToolbarSeparator.Enabled = nSeparator < Program.TOOLBAR_SEPARATOR_MAX;
				btnToolbarRemove.Enabled = nDest >= 0 && nDest < nLast;
				btnToolbarUp.Enabled = nDest > 0 && nDest < nLast;
				// Down is disabled for the last real button. With 3 buttons, nLast is 3, so Down
				// works only for indices 0 and 1.
				btnToolbarDown.Enabled = nDest >= 0 && nDest < nLast - 1;
			} catch (Exception) {
				new StackTrace();
			}
		}

		// 配置を変更した後に左右のリストを作り直し、右側の nDestSelect を選択する
		private void RefreshToolbarButton(List<int> nDestList, int nDestSelect)
		{
			// Read before the lists are cleared and rebuilt.
			int nSrcSelect = lstToolbarSrc.SelectedIndex;
			nDestToolbarButtonList = nDestList.ToArray();
			UpdateDestToolbarButton(ref nDestToolbarButtonList);
			UpdateSrcToolbarButton(nDestToolbarButtonList, ref nSrcToolbarButtonList);
			// Clamped into range. With an empty left list, Count - 1 is -1, which leaves nothing
			// selected.
			lstToolbarSrc.SelectedIndex = Math.Min(Math.Max(nSrcSelect, 0), lstToolbarSrc.Items.Count - 1);
			// The right list always holds the empty item, so some row is always selected.
			lstToolbarDest.SelectedIndex = Math.Min(Math.Max(nDestSelect, 0), lstToolbarDest.Items.Count - 1);
			UpdateToolbarButtonEnable();
			btnApply.Enabled = true;
		}

		// 右側リストの nPos の前にボタンを挿入する
		private void InsertToolbarButton(int nPos, int nButton)
		{
			var nList = new List<int>(nDestToolbarButtonList);
			// -1 (no selection) or an index past the end inserts before the empty item.
			nPos = (nPos < 0 || nPos > nList.Count) ? nList.Count : nPos;
			nList.Insert(nPos, nButton);
			// Selects the row after the new button, so repeated adds go in order. Inserting at 2
			// leaves the selection on 3.
			RefreshToolbarButton(nList, nPos + 1);
		}

		// 右側リストの nFrom のボタンを nTo の前へ移動する
		private void MoveToolbarButton(int nFrom, int nTo)
		{
			var nList = new List<int>(nDestToolbarButtonList);
			int nButton = nList[nFrom];
			// After removal, every index above nFrom shifts down by one, hence the decrement
			// below. Down passes (1, 3): the item is removed, nTo becomes 2 and it lands at 2. Up
			// passes (2, 1), and nTo stays 1.
			nList.RemoveAt(nFrom);
			if (nTo > nFrom) {
				nTo--;
			}
			nTo = Math.Min(nTo, nList.Count);
			nList.Insert(nTo, nButton);
			// Selects the moved button.
			RefreshToolbarButton(nList, nTo);
		}

		// 右側リストの nPos のボタンを外す (区切り以外は左側に戻る)
		private void RemoveToolbarButton(int nPos)
		{
			try {
				var nList = new List<int>(nDestToolbarButtonList);
				nList.RemoveAt(nPos);
				// The selection stays at the same index, now on the next item or the empty item.
				// The button shows on the left again because that list is recomputed.
				RefreshToolbarButton(nList, nPos);
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void btnToolbarAdd_Click(object sender, EventArgs e)
		{
			try {
				int nSrc = lstToolbarSrc.SelectedIndex;
				if (nSrc >= 0 && nSrc < nSrcToolbarButtonList.Length) {
					// Inserts before the selected right-hand row.
					InsertToolbarButton(lstToolbarDest.SelectedIndex, nSrcToolbarButtonList[nSrc]);
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void btnToolbarSeparator_Click(object sender, EventArgs e)
		{
			try {
				// Checks the separator cap again before inserting.
				if (btnToolbarSeparator.Enabled) {
					InsertToolbarButton(lstToolbarDest.SelectedIndex, Program.TOOLBAR_ID_SEPARATOR);
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void btnToolbarRemove_Click(object sender, EventArgs e)
		{
			try {
				int nDest = lstToolbarDest.SelectedIndex;
				if (nDest >= 0 && nDest < nDestToolbarButtonList.Length) {
					RemoveToolbarButton(nDest);
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void btnToolbarUp_Click(object sender, EventArgs e)
		{
			try {
				int nDest = lstToolbarDest.SelectedIndex;
				if (nDest > 0 && nDest < nDestToolbarButtonList.Length) {
					MoveToolbarButton(nDest, nDest - 1);
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void btnToolbarDown_Click(object sender, EventArgs e)
		{
			try {
				int nDest = lstToolbarDest.SelectedIndex;
				if (nDest >= 0 && nDest < nDestToolbarButtonList.Length - 1) {
					// +2 because MoveToolbarButton takes a position before removal and inserts in
					// front of it.
					MoveToolbarButton(nDest, nDest + 2);
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		// 初期配置に戻す
		private void btnToolbarReset_Click(object sender, EventArgs e)
		{
			try {
				int[] nInit = new int[0];
				// Program.InitToolbarButton fills the default layout. The selection is then set to
				// the trailing empty item.
				Program.InitToolbarButton(ref nInit);
				RefreshToolbarButton(new List<int>(nInit), nInit.Length);
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void lstToolbarDest_SelectedValueChanged(object sender, EventArgs e)
		{
			UpdateToolbarButtonEnable();
		}

		// Deleteキーで外す
		private void lstToolbarDest_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete) {
				btnToolbarRemove_Click(sender, e);
			}
		}

		private void lstToolbarDest_DrawItem(object sender, DrawItemEventArgs e)
		{
			try {
				if (e.Index < 0) {
					return;
				}
				// Indices past the array are the trailing empty item.
				int nButton = e.Index < nDestToolbarButtonList.Length ? nDestToolbarButtonList[e.Index] : TOOLBAR_BTN_NONE;
				if (nButton != Program.TOOLBAR_ID_SEPARATOR && nButton != TOOLBAR_BTN_NONE) {
					// ボタンは左側リストと同じ描画を使う
					int[] nSave = nSrcToolbarButtonList;
					nSrcToolbarButtonList = new int[] { nButton };
					lstToolbarSrc_DrawItem(sender, new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, 0, e.State, e.ForeColor, e.BackColor));
					nSrcToolbarButtonList = nSave;
					return;
				}
				// 区切り、末尾の空き項目
				e.DrawBackground();
				if (nButton == Program.TOOLBAR_ID_SEPARATOR) {
					using (var brush = new SolidBrush(e.ForeColor)) {
						// Centres the text vertically within ITEM_HEIGHT.
						e.Graphics.DrawString("―――― 区切り ――――", e.Font, brush, e.Bounds.X + 16, e.Bounds.Y + (ITEM_HEIGHT - e.Font.Height) / 2);
					}
				}
				e.DrawFocusRectangle();
			} catch (Exception) {
				new StackTrace();
			}
		}

		// ドラッグ＆ドロップ (右側から左側へ外す、右側の中で移動する)
		private void lstToolbarDest_MouseDown(object sender, MouseEventArgs e)
		{
			try {
				// 末尾の空き項目からはドラッグしない
				int nIndex = lstToolbarDest.IndexFromPoint(e.X, e.Y);
				// Stores the press point only for a left click on a real button; Point.Empty means
				// no drag is pending.
				mouseDownPoint = (e.Button == MouseButtons.Left && nIndex >= 0 && nIndex < nDestToolbarButtonList.Length) ? new Point(e.X, e.Y) : Point.Empty;
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void lstToolbarDest_MouseUp(object sender, MouseEventArgs e)
		{
			mouseDownPoint = Point.Empty;
		}

		private void lstToolbarDest_MouseMove(object sender, MouseEventArgs e)
		{
			try {
				if (mouseDownPoint != Point.Empty) {
					// A drag starts only when the cursor leaves the system drag rectangle centred
					// on the press point.
					var r = new Rectangle(mouseDownPoint.X - SystemInformation.DragSize.Width / 2,
					                      mouseDownPoint.Y - SystemInformation.DragSize.Height / 2,
					                      SystemInformation.DragSize.Width, SystemInformation.DragSize.Height);
					if (!r.Contains(e.X, e.Y)) {
						int nIndex = lstToolbarDest.IndexFromPoint(mouseDownPoint);
						// Cleared so each press starts at most one drag.
						mouseDownPoint = Point.Empty;
						if (nIndex >= 0 && nIndex < nDestToolbarButtonList.Length) {
							// The payload is the delete prefix plus the row index, which
							// GetToolbarDragPos parses back.
							lstToolbarDest.DoDragDrop(DRAG_AND_DROP_DELETE + nIndex.ToString(), DragDropEffects.Move);
						}
						pictureSelectCursor.Visible = false;
					}
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		// ドラッグデータから元の位置を取り出す (対象外なら -1)
		private static int GetToolbarDragPos(DragEventArgs e, out bool bAdd)
		{
			// Returns -1 unless the data is a string with one of the two prefixes followed by an
			// integer. The add prefix sets bAdd; otherwise the delete prefix is expected.
			bAdd = false;
			if (!e.Data.GetDataPresent(typeof(string))) {
				return -1;
			}
			string strDatas = (string)e.Data.GetData(typeof(string));
			bAdd = strDatas.StartsWith(DRAG_AND_DROP_ADD, StringComparison.Ordinal);
			string sPrefix = bAdd ? DRAG_AND_DROP_ADD : DRAG_AND_DROP_DELETE;
			int nPos;
			if (!strDatas.StartsWith(sPrefix, StringComparison.Ordinal) || !int.TryParse(strDatas.Substring(sPrefix.Length), out nPos)) {
				return -1;
			}
			return nPos;
		}

		// ドロップ先の挿入位置 (空き項目または範囲外は末尾)
		private int GetToolbarDropIndex(DragEventArgs e)
		{
			// e.X and e.Y are screen coordinates. Returns 0 up to the array length, and a point on
			// the empty item or outside any item gives the length.
			int nIndex = lstToolbarDest.IndexFromPoint(lstToolbarDest.PointToClient(new Point(e.X, e.Y)));
			return (nIndex < 0 || nIndex > nDestToolbarButtonList.Length) ? nDestToolbarButtonList.Length : nIndex;
		}

		private void lstToolbarDest_DragEnter(object sender, DragEventArgs e)
		{
			try {
				bool bAdd;
				if (GetToolbarDragPos(e, out bAdd) >= 0) {
					e.Effect = DragDropEffects.Move;
					// 挿入位置にカーソル画像を表示
					int nRow = GetToolbarDropIndex(e) - lstToolbarDest.TopIndex;
					pictureSelectCursor.Top = lstToolbarDest.Top + nRow * lstToolbarDest.ItemHeight - pictureSelectCursor.Height / 2 + 2;
					pictureSelectCursor.Visible = true;
				} else {
					e.Effect = DragDropEffects.None;
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void lstToolbarDest_DragLeave(object sender, EventArgs e)
		{
			pictureSelectCursor.Visible = false;
		}

		private void lstToolbarDest_DragDrop(object sender, DragEventArgs e)
		{
			try {
				pictureSelectCursor.Visible = false;
				bool bAdd;
				int nPos = GetToolbarDragPos(e, out bAdd);
				int nDrop = GetToolbarDropIndex(e);
				// An add payload indexes the left list and inserts. A delete payload indexes the
				// right list and moves the button there.
				if (bAdd && nPos >= 0 && nPos < nSrcToolbarButtonList.Length) {
					// 左側から追加
					InsertToolbarButton(nDrop, nSrcToolbarButtonList[nPos]);
				} else if (!bAdd && nPos >= 0 && nPos < nDestToolbarButtonList.Length) {
					// 右側の中で移動
					MoveToolbarButton(nPos, nDrop);
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void lstToolbarDest_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			// マウスの右ボタンが押されたらキャンセル
			if ((e.KeyState & 0x2) == 0x2) {
				e.Action = DragAction.Cancel;
				pictureSelectCursor.Visible = false;
			}
		}
		#endregion

		#region キー割り当て
		// 選択中のキー割り当てを編集する (他の機能と同じキーは割り当てない)
		private void EditKeyAssign()
		{
			try {
				if (lvKeyAssign.SelectedIndices.Count == 0) {
					return;
				}
				// Row i maps to both DefineList[i] and keyAssignWork[i].
				int i = lvKeyAssign.SelectedIndices[0];
				var DefineList = new Program.FunctionKeyDefine[0];
				// Stops if the definitions cannot be loaded or the row has no working entry.
				if (!Program.GetFunctionKeyDefine(ref DefineList) || i >= keyAssignWork.Length) {
					return;
				}
				// Static fields pass the values in and carry the result back after OK.
				frmKeyAssignEdit.sEditFunctionName = DefineList[i].sFunctionName;
				frmKeyAssignEdit.keyCodeMapEdit = keyCodeMap;
				frmKeyAssignEdit.nEditKeyCode = keyAssignWork[i].nKeyCode;
				frmKeyAssignEdit.nEditKeyModCode = keyAssignWork[i].nKeyModCode;
				var frmWork = new frmKeyAssignEdit();
				frmWork.Left = (Width - frmWork.Width) / 2 + Left;
				frmWork.Top = (Height - frmWork.Height) / 2 + Top;
				if (frmWork.ShowDialog() != DialogResult.OK) {
					return;
				}
				// Key code 0 means no key, so any number of functions may be left unassigned.
				if (frmKeyAssignEdit.nEditKeyCode != 0) {
					for (int j = 0; j < keyAssignWork.Length; j++) {
						// Another row with the same key and modifiers causes a rejection, and
						// nothing is changed.
						if (j != i && keyAssignWork[j].nKeyCode == frmKeyAssignEdit.nEditKeyCode &&
						    keyAssignWork[j].nKeyModCode == frmKeyAssignEdit.nEditKeyModCode) {
							MessageBox.Show("このキーは「" + DefineList[j].sFunctionName + "」に割り当てられています。" + Environment.NewLine +
							                "別のキーを指定してください。", "キー割り当て", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							return;
						}
					}
				}
				keyAssignWork[i].nKeyCode = frmKeyAssignEdit.nEditKeyCode;
				keyAssignWork[i].nKeyModCode = frmKeyAssignEdit.nEditKeyModCode;
				// The rebuild drops the selection, so the edited row is selected again.
				SetKeyAssignList(DefineList);
				lvKeyAssign.Focus();
				lvKeyAssign.Items[i].Selected = true;
				btnApply.Enabled = true;
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void btnKeyAssignEdit_Click(object sender, EventArgs e)
		{
			EditKeyAssign();
		}
		private void MenuItemKeyEdit_Click(object sender, EventArgs e)
		{
			EditKeyAssign();
		}
		private void lvKeyAssign_DoubleClick(object sender, EventArgs e)
		{
			EditKeyAssign();
		}
		private void lvKeyAssign_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Editing is enabled only with exactly one row selected.
			btnKeyAssignEdit.Enabled = lvKeyAssign.SelectedItems.Count == 1;
			MenuItemKeyEdit.Enabled = btnKeyAssignEdit.Enabled;
		}
		#endregion

		#region 各タブの項目変更時の処理
		// 縮小画像サイズのトラックバー変更時
		private void trackBarIconSize_ValueChanged(object sender, EventArgs e)
		{
			try {
				// The trackbar value indexes this table; value 2 shows 64.
				int[] nSize = { 32, 48, 64, 72, 96, 256 };
				txtIconSize.Text = nSize[trackBarIconSize.Value].ToString();
				btnApply.Enabled = true;
			} catch (Exception) {
				new StackTrace();
			}
		}

		// ダイアログ位置: 直接指定の時だけ X,Y を入力可能にする
		private void radioButtonPos_CheckedChanged(object sender, EventArgs e)
		{
			// X and Y can be entered only for manual placement.
			numericUpDownPosX.Enabled = radioButtonPosManual.Checked;
			numericUpDownPosY.Enabled = radioButtonPosManual.Checked;
			btnApply.Enabled = true;
		}

		// ダイアログサイズ: 指定する時だけ幅・高さを入力可能にする
		private void checkBoxSize_CheckedChanged(object sender, EventArgs e)
		{
			numericUpDownDialogWidth.Enabled = checkBoxSize.Checked;
			numericUpDownDialogHeight.Enabled = checkBoxSize.Checked;
			btnApply.Enabled = true;
		}

		// シングルクリック移動の時だけ「ダブルクリックで開く／保存」を使用可能にする
		private void radioButtonSingleClk_CheckedChanged(object sender, EventArgs e)
		{
			checkBoxbDClickOk.Enabled = radioButtonSingleClk.Checked;
			btnApply.Enabled = true;
		}

		// ダイアログ参照: ファイルダイアログを開いて位置・大きさの設定を確認する
		private void btnBrowseDialog_Click(object sender, EventArgs e)
		{
			try {
				// Opens a standard open-file dialog titled for browsing; its result is not read.
				using (var dlg = new OpenFileDialog()) {
					dlg.Title = "ダイアログ参照";
					dlg.ShowDialog(this);
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		// 数値入力ボックスの内容を全選択する
		private void numericUpDownShortLen_Enter(object sender, EventArgs e)
		{
			// Selects the first 9 characters, which covers any value up to 9 characters long.
			numericUpDownShortLen.Select(0, 9);
		}
		private void numericUpDownPosX_Enter(object sender, EventArgs e)
		{
			numericUpDownPosX.Select(0, 9);
		}
		private void numericUpDownPosY_Enter(object sender, EventArgs e)
		{
			numericUpDownPosY.Select(0, 9);
		}
		private void numericUpDownDialogWidth_Enter(object sender, EventArgs e)
		{
			numericUpDownDialogWidth.Select(0, 9);
		}
		private void numericUpDownDialogHeight_Enter(object sender, EventArgs e)
		{
			numericUpDownDialogHeight.Select(0, 9);
		}
		private void numericUpDownInterval_Enter(object sender, EventArgs e)
		{
			numericUpDownInterval.Select(0, 9);
		}
		#endregion
	}
}
