/*
 * Validates the settings dialog's input and runs its program, folder-history, system and
 * information tabs. The program and history lists are virtual ListViews. Their rows are built on
 * demand from the programSettingWork and folderHistoryWork arrays, so every sort, filter, edit or
 * deletion rewrites those arrays and then resets VirtualListSize or refreshes the list. Edits and
 * deletions made here are only staged, in those arrays, programSettingDelete and
 * bSearchHistoryClear, and they enable the Apply button. Every event handler catches all
 * exceptions, so a failure ends only that handler.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace f_footmark
{
	sealed partial class frmSettingDailog
	{
		#region 入力チェック
		/// <summary>
		/// OK・適用の前に入力値をチェックする。不正な値はメッセージを表示して false を返す
		/// </summary>
		private bool CheckSettingData()
		{
			// The checks run in a fixed order. The first failure selects the tab holding the bad
			// value, shows an error and returns false. An exception also returns false, so the
			// caller always gets a plain true or false.
			try {
				// 待機時間は 1/10 秒単位で 999 (99.9秒) までしか保存できない
				if (numericUpDownInterval.Value * 10 > 999) {
					// Value is a decimal multiplied by 10: 99.9 gives 999 and passes, while 100.0
					// gives 1000 and lands here. No lower bound is checked. The tab is switched
					// first so that the control being focused is visible.
					tabControlDisplay.SelectedIndex = TAB_CONTROL_INDEX;
					MessageBox.Show("一覧表示の待機時間は 0～99.9 秒の範囲で指定してください。", "フォルダの足あと 設定", MessageBoxButtons.OK, MessageBoxIcon.Error);
					numericUpDownInterval.Focus();
					return false;
				}
				// ダイアログの大きさを指定する場合は幅・高さが必要
				if (checkBoxSize.Checked && (numericUpDownDialogWidth.Value <= 0 || numericUpDownDialogHeight.Value <= 0)) {
					// Reached only while checkBoxSize is ticked; with it unticked, zero sizes
					// pass.
					tabControlDisplay.SelectedIndex = TAB_DIALOG_INDEX;
					MessageBox.Show("ダイアログの幅と高さは 1 以上を指定してください。", "フォルダの足あと 設定", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
				// 同じキーの重複割り当ては起動時に消されるので受け付けない
				for (int i = 0; i < keyAssignWork.Length; i++) {
					for (int j = i + 1; j < keyAssignWork.Length; j++) {
						// Every pair i<j is compared once. A key code of 0 is skipped, so any
						// number of unassigned entries never clash. A clash needs both the code
						// and the modifier to match, so F alone and Ctrl+F count as different
						// keys.
						if (keyAssignWork[i].nKeyCode != 0 && keyAssignWork[i].nKeyCode == keyAssignWork[j].nKeyCode
						 && keyAssignWork[i].nKeyModCode == keyAssignWork[j].nKeyModCode) {
							tabControlDisplay.SelectedIndex = TAB_CONTROL_INDEX;
							// Row names come from lvKeyAssign at the same indexes as
							// keyAssignWork. Since i is below j, checking j alone covers both;
							// without names the message starts straight at the sentence.
							string sName = (j < lvKeyAssign.Items.Count) ? "[" + lvKeyAssign.Items[i].Text + "] と [" + lvKeyAssign.Items[j].Text + "] " : "";
							MessageBox.Show(sName + "に同じキーが割り当てられています。" + Environment.NewLine + "キーの割り当てを変更してください。", "フォルダの足あと 設定", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
					}
				}
				return true;
			} catch (Exception) {
				new StackTrace();
				return false;
			}
		}

		// プログラム設定を指定の列で比較する (文字列は大文字小文字を区別しない)
		private static int CompareProgramSettingWork(ProgramSettingWork pswA, ProgramSettingWork pswB, int nSortColumn)
		{
			// Column numbers follow the row layout built in lvProgramSetting_RetrieveVirtualItem:
			// 1 class name, 2 title, 3 URL setting, 4 interval, 5 ignore flag, 6 registration
			// time, 7 last use time, 8 no-resize flag. Column 0 and any other value compare by
			// program path. Null strings count as empty. The URL column compares the nGetUrl
			// numbers, not the displayed text, and a flag sorts false before true.
			switch (nSortColumn) {
				case 1: return string.Compare(pswA.sClassName ?? "", pswB.sClassName ?? "", StringComparison.CurrentCultureIgnoreCase);
				case 2: return string.Compare(pswA.sProgramTitle ?? "", pswB.sProgramTitle ?? "", StringComparison.CurrentCultureIgnoreCase);
				case 3: return pswA.nGetUrl.CompareTo(pswB.nGetUrl);
				case 4: return pswA.nIntervalTime.CompareTo(pswB.nIntervalTime);
				case 5: return pswA.bIgnore.CompareTo(pswB.bIgnore);
				case 6: return pswA.dtRegistTime.CompareTo(pswB.dtRegistTime);
				case 7: return pswA.dtLastUseTime.CompareTo(pswB.dtLastUseTime);
				case 8: return pswA.bNoResize.CompareTo(pswB.bNoResize);
				default: return string.Compare(pswA.sProgramPath ?? "", pswB.sProgramPath ?? "", StringComparison.CurrentCultureIgnoreCase);
			}
		}

		// フォルダ履歴を指定の列で比較する (文字列は大文字小文字を区別しない)
		private static int CompareFolderHistoryWork(FolderHistoryWork fhwA, FolderHistoryWork fhwB, int nSortColumn)
		{
			// No null handling is needed here because GetFolderHistory turns null fields into
			// empty strings before it sorts. Any column other than the three constants sorts by
			// folder.
			switch (nSortColumn) {
				case HISTORY_ITEM_TIME: return fhwA.dtUpdateTime.CompareTo(fhwB.dtUpdateTime);
				case HISTORY_ITEM_PATH: return string.Compare(fhwA.sProgramPath, fhwB.sProgramPath, StringComparison.CurrentCultureIgnoreCase);
				case HISTORY_ITEM_URL: return string.Compare(fhwA.sUrlString, fhwB.sUrlString, StringComparison.CurrentCultureIgnoreCase);
				default: return string.Compare(fhwA.sFolder, fhwB.sFolder, StringComparison.CurrentCultureIgnoreCase);
			}
		}

		// 見出しにソート方向の画像を表示する
		private static void SetSortGlyph(ListView lv, int nSortColumn, bool bSortAsc)
		{
			// Only the sort column gets an arrow. -1 clears the image from every other header, so
			// the arrow left by a previous sort column disappears.
			for (int i = 0; i < lv.Columns.Count; i++) {
				lv.Columns[i].ImageIndex = (i != nSortColumn) ? -1 : (bSortAsc ? nSortAscIndex : nSortDescIndex);
			}
		}
		#endregion

		#region プログラムタブ
		/// <summary>
		/// プログラム一覧を指定の列で並べ替える
		/// </summary>
		private void SortProgramList(int nSortColumn, bool bSortAsc)
		{
			// Sorts programSettingWork in place. The element being inserted waits in
			// pswWorkCompareSwap while the ones that belong after it move one slot right. The stop
			// test accepts equal values in both directions, so equal keys keep their previous
			// order whether ascending or descending. Ascending example on 3,1,2: 1 moves before 3,
			// giving 1,3,2; then 2 shifts 3 right and stops after 1, giving 1,2,3.
			try {
				int i;
				int j;
				int nCompare;
				// 挿入ソート (同じ値どうしは元の並びのまま)
				for (i = 1; i < programSettingWork.Length; i++) {
					pswWorkCompareSwap = programSettingWork[i];
					for (j = i; j > 0; j--) {
						nCompare = CompareProgramSettingWork(programSettingWork[j - 1], pswWorkCompareSwap, nSortColumn);
						if (bSortAsc ? (nCompare <= 0) : (nCompare >= 0)) {
							break;
						}
						programSettingWork[j] = programSettingWork[j - 1];
					}
					programSettingWork[j] = pswWorkCompareSwap;
				}
				SetSortGlyph(lvProgramSetting, nSortColumn, bSortAsc);
				// 並びが変わるので選択を解除する
				lvProgramSetting.SelectedIndices.Clear();
				// With the selection gone, this disables edit and delete.
				UpdateProgramMenu();
				// The new order only appears after a redraw, because rows are fetched from the
				// array through RetrieveVirtualItem.
				lvProgramSetting.Refresh();
			} catch (Exception) {
				new StackTrace();
			}
		}

		// 選択状態に合わせてボタン・メニューを切り替える
		private void UpdateProgramMenu()
		{
			// Editing needs exactly one selected row; deleting accepts one or more. Each button
			// and its menu item are switched together.
			btnProgramEdit.Enabled = MenuItemEdit.Enabled = (lvProgramSetting.SelectedIndices.Count == 1);
			btnProgramDel.Enabled = MenuItemDelete.Enabled = (lvProgramSetting.SelectedIndices.Count > 0);
		}

		private void lvProgramSetting_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			try {
				// An index past the array end gets an empty nine-column row instead of an
				// exception. This can happen while VirtualListSize still holds an older length.
				if (e.ItemIndex >= programSettingWork.Length) {
					e.Item = new ListViewItem(new string[] { "", "", "", "", "", "", "", "", "" });
					return;
				}
				ProgramSettingWork p = programSettingWork[e.ItemIndex];
				// Any nGetUrl value other than GET_URL_YES or GET_URL_NO shows as not applicable.
				string sUrl = (p.nGetUrl == Program.GET_URL_YES) ? "取得する" : (p.nGetUrl == Program.GET_URL_NO) ? "取得しない" : "対象外";
				// The interval is stored in tenths of a second, so 25 shows as "2.5秒". The nine
				// texts must stay in the column order that CompareProgramSettingWork numbers.
				e.Item = new ListViewItem(new string[] {
					p.sProgramPath, p.sClassName, p.sProgramTitle, sUrl,
					(p.nIntervalTime / 10.0).ToString("0.0") + "秒",
					p.bIgnore ? "無効" : "有効",
					p.dtRegistTime.ToString("yyyy/MM/dd HH:mm:ss"),
					p.dtLastUseTime.ToString("yyyy/MM/dd HH:mm:ss"),
					p.bNoResize ? "指定しない" : "指定する" }, p.nIconIndex);
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void lvProgramSetting_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			try {
				// 同じ列は昇順・降順を切り替え、別の列は昇順から
				nPrgEditSortAsc = (e.Column == nPrgEditSortColumn) ? !nPrgEditSortAsc : true;
				nPrgEditSortColumn = e.Column;
				SortProgramList(nPrgEditSortColumn, nPrgEditSortAsc);
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void lvProgramSetting_KeyUp(object sender, KeyEventArgs e)
		{
			try {
				// All other keys fall through to the update below, so selection changes made with
				// the arrow keys also switch the buttons.
				if (e.KeyCode == Keys.A && e.Control) {
					// 全選択
					for (int i = 0; i < lvProgramSetting.Items.Count; i++) {
						lvProgramSetting.Items[i].Selected = true;
					}
				}
				UpdateProgramMenu();
			} catch (Exception) {
				new StackTrace();
			}
		}

		/// <summary>
		/// A click can change the selection, so the buttons are re-evaluated on release.
		/// </summary>
		private void lvProgramSetting_MouseUp(object sender, MouseEventArgs e)
		{
			try {
				UpdateProgramMenu();
			} catch (Exception) {
				new StackTrace();
			}
		}

		/// <summary>
		/// 選択されたプログラムの設定を編集する (ダブルクリック・メニューからも)
		/// </summary>
		private void btnProgramEdit_Click(object sender, EventArgs e)
		{
			try {
				if (lvProgramSetting.SelectedIndices.Count != 1) {
					return;
				}
				// The selected index addresses programSettingWork directly, because the virtual
				// list shows that array in its current order.
				int nIndex = lvProgramSetting.SelectedIndices[0];
				// The row's values are placed in the edit fields before frmProgramEdit is created.
				// On OK, only title, interval, ignore flag, no-resize flag and URL setting are
				// read back. Path, class name and both times are copied out but never replaced.
				sEditProgramPath = programSettingWork[nIndex].sProgramPath;
				sEditClassName = programSettingWork[nIndex].sClassName;
				sEditProgramTitle = programSettingWork[nIndex].sProgramTitle;
				nEditIntervalTime = programSettingWork[nIndex].nIntervalTime;
				bEditIgnore = programSettingWork[nIndex].bIgnore;
				bEditNoResize = programSettingWork[nIndex].bNoResize;
				nEditGetUrl = programSettingWork[nIndex].nGetUrl;
				dtEditRegistTime = programSettingWork[nIndex].dtRegistTime;
				dtEditLastUseTime = programSettingWork[nIndex].dtLastUseTime;

				// The child is centred on this form. With this form at Left 100 and Width 600 and
				// a child 400 wide, the child's Left becomes (600-400)/2+100 = 200.
				frmProgramEdit frmChild = new frmProgramEdit();
				//子画面の表示位置は親画面中央
				frmChild.Left = (this.Width - frmChild.Width) / 2 + this.Left;
				frmChild.Top = (this.Height - frmChild.Height) / 2 + this.Top;
				if (frmChild.ShowDialog() == DialogResult.OK) {
					programSettingWork[nIndex].sProgramTitle = sEditProgramTitle;
					programSettingWork[nIndex].nIntervalTime = nEditIntervalTime;
					programSettingWork[nIndex].bIgnore = bEditIgnore;
					programSettingWork[nIndex].bNoResize = bEditNoResize;
					programSettingWork[nIndex].nGetUrl = nEditGetUrl;
					lvProgramSetting.Refresh();
					btnApply.Enabled = true;
				}
				// A form shown with ShowDialog is hidden, not disposed, when it closes. It is
				// therefore disposed here after both OK and cancel.
				frmChild.Dispose();
			} catch (Exception) {
				new StackTrace();
			}
		}

		/// <summary>
		/// 選択されたプログラムの登録を取り消す (OK・適用で反映)
		/// </summary>
		private void btnProgramDel_Click(object sender, EventArgs e)
		{
			try {
				if (lvProgramSetting.SelectedIndices.Count == 0) {
					return;
				}
				// The default button is Cancel, so pressing Enter on the prompt deletes nothing.
				DialogResult ret = MessageBox.Show("選択されたプログラムの登録を取り消します。" + Environment.NewLine + "よろしいですか？",
					"プログラム 登録取消", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (ret != DialogResult.OK) {
					return;
				}
				// Selected rows are appended to programSettingDelete, which grows by one slot each
				// time. The other rows are kept in their current order. The selection is read by
				// index, so it must still match programSettingWork until the loop ends.
				List<ProgramSettingWork> listKeep = new List<ProgramSettingWork>();
				for (int i = 0; i < programSettingWork.Length; i++) {
					if (lvProgramSetting.SelectedIndices.Contains(i)) {
						Array.Resize(ref programSettingDelete, programSettingDelete.Length + 1);
						programSettingDelete[programSettingDelete.Length - 1] = programSettingWork[i];
					} else {
						listKeep.Add(programSettingWork[i]);
					}
				}
				programSettingWork = listKeep.ToArray();
				// The selection is cleared before the list shrinks, so no selected index points
				// past the new end.
				lvProgramSetting.SelectedIndices.Clear();
				lvProgramSetting.VirtualListSize = programSettingWork.Length;
				lvProgramSetting.Refresh();
				// The count shown is what remains. The limit of 100 is written into the text as a
				// fixed number.
				this.txtProgramStatus.Text = programSettingWork.Length.ToString() + "件のプログラムが登録済みです（上限 " + 100.ToString() + "件）";
				UpdateProgramMenu();
				btnApply.Enabled = true;
			} catch (Exception) {
				new StackTrace();
			}
		}

		// リストの幅・並び順を初期に戻す
		private void MenuItemInit_Click(object sender, EventArgs e)
		{
			try {
				// One width for each column, in the program list's column order. The loop stops at
				// whichever of the two lengths is shorter.
				int[] nWidth = new int[] { 160, 80, 80, 80, 80, 80, 120, 120, 120 };
				for (int i = 0; i < nWidth.Length && i < lvProgramSetting.Columns.Count; i++) {
					lvProgramSetting.Columns[i].Width = nWidth[i];
				}
				// Resets the sort to column 7, last use time, descending, so the most recently
				// used programs come first.
				nPrgEditSortColumn = 7;
				nPrgEditSortAsc = false;
				SortProgramList(nPrgEditSortColumn, nPrgEditSortAsc);
			} catch (Exception) {
				new StackTrace();
			}
		}

		/// <summary>
		/// 初回登録時のURL取得を変更した時 (読み込み後に登録されるので初期値では動かない)
		/// </summary>
		private void checkInitGetUrl_CheckedChanged(object sender, EventArgs e)
		{
			try {
				// Only switching the option on can lead to the notice; switching it off returns at
				// once.
				if (!checkInitGetUrl.Checked) {
					return;
				}
				// Google Chromeのフォルダリストが表示中なら反映されない旨を通知
				for (int i = 0; i < frmFolderList.folderListManager.Length; i++) {
					string sPath = frmFolderList.folderListManager[i].sProgramPath;
					// The file name must equal "chrome.exe" under a case-sensitive culture
					// comparison. The loop breaks after the first match, so the notice appears at
					// most once.
					if (sPath != null && sPath.Length > 0 && new System.IO.FileInfo(sPath).Name.CompareTo("chrome.exe") == 0) {
						MessageBox.Show("Google Chromeでは、URL取得は表示中のフォルダリストに反映されません。",
							this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
						break;
					}
				}
			} catch (Exception) {
				new StackTrace();
			}
		}
		#endregion

		#region 履歴タブ
		/// <summary>
		/// 履歴 (読込中なら読み込んだ履歴) から削除分を除き、列と文字で抽出・並べ替えて folderHistoryWork に入れる
		/// </summary>
		private void GetFolderHistory(int nFilterColumn, string sFilterWord, int nSortColumn, bool bSortAsc, bool bApplyPosition)
		{
			try {
				Program.FolderHistory[] fhSource = bLoadHistory ? folderHistoryRead : Program.settingData.FolderHistory;
				// The array is sized for every source entry and trimmed with Array.Resize once the
				// number of kept entries is known.
				FolderHistoryWork[] fhwList = new FolderHistoryWork[fhSource.Length];
				FolderHistoryWork fhw;
				string[] sTarget;
				bool bExclude;
				int nCount = 0;
				int i;
				int j;
				int nCompare;
				int nLow;
				int nHigh;
				int nMid;
				for (i = 0; i < fhSource.Length; i++) {
					fhw = new FolderHistoryWork();
					// Null fields become empty strings, so the delete match, IndexOf and the
					// comparisons below never meet null.
					fhw.sFolder = fhSource[i].sFolder ?? "";
					fhw.sProgramPath = fhSource[i].sProgramPath ?? "";
					fhw.dtUpdateTime = fhSource[i].dtUpdateTime;
					fhw.sUrlString = fhSource[i].sUrl ?? "";
					// 削除済みは除く
					bExclude = false;
					// A deleted entry matches on folder, program path and URL, not on time. Every
					// source entry with the same three values is therefore hidden.
					for (j = 0; j < folderHistoryDelete.Length; j++) {
						if (folderHistoryDelete[j].sFolder == fhw.sFolder && folderHistoryDelete[j].sProgramPath == fhw.sProgramPath
						 && folderHistoryDelete[j].sUrlString == fhw.sUrlString) {
							bExclude = true;
							break;
						}
					}
					// 抽出 (0 全て 1 フォルダ 2 プログラム 3 URL)
					if (!bExclude && !string.IsNullOrEmpty(sFilterWord)) {
						// A filter column of 0 or any value outside 1 to 3, including -1 when the
						// combo box has no selection, searches all three fields. The entry is kept
						// if any searched field contains the word, ignoring case. For example,
						// "doc" on the folder column keeps "C:\Docs\a".
						sTarget = (nFilterColumn == 1) ? new string[] { fhw.sFolder }
							: (nFilterColumn == 2) ? new string[] { fhw.sProgramPath }
							: (nFilterColumn == 3) ? new string[] { fhw.sUrlString }
							: new string[] { fhw.sFolder, fhw.sProgramPath, fhw.sUrlString };
						bExclude = true;
						for (j = 0; j < sTarget.Length; j++) {
							if (sTarget[j].IndexOf(sFilterWord, StringComparison.CurrentCultureIgnoreCase) >= 0) {
								bExclude = false;
								break;
							}
						}
					}
					if (bExclude) {
						continue;
					}
					fhwList[nCount] = fhw;
					nCount++;
				}
				Array.Resize(ref fhwList, nCount);
				// 二分挿入ソート (同じ値どうしは元の並びのまま、件数が多いので挿入位置は二分探索で求める)
				for (i = 1; i < fhwList.Length; i++) {
					// The search finds, among the first i sorted items, the slot just after every
					// item equal to the one being inserted; this keeps the sort stable. Ascending
					// example, inserting 3 into 1,3,3,5: mid 2 holds an equal 3, so low becomes 3;
					// mid 3 holds 5, which is greater, so high becomes 3. The new 3 goes to slot
					// 3, after both existing 3s.
					fhwWorkCompareSwap = fhwList[i];
					nLow = 0;
					nHigh = i;
					while (nLow < nHigh) {
						nMid = (nLow + nHigh) / 2;
						nCompare = CompareFolderHistoryWork(fhwList[nMid], fhwWorkCompareSwap, nSortColumn);
						if (bSortAsc ? (nCompare <= 0) : (nCompare >= 0)) {
							nLow = nMid + 1;
						} else {
							nHigh = nMid;
						}
					}
					// Shifts items nLow to i-1 one slot to the right. Array.Copy handles the
					// overlap of source and destination within the same array.
					Array.Copy(fhwList, nLow, fhwList, nLow + 1, i - nLow);
					fhwList[nLow] = fhwWorkCompareSwap;
				}
				folderHistoryWork = fhwList;
				SetSortGlyph(lvFolderHistory, nSortColumn, bSortAsc);
				// 一覧の件数はどちらの場合も反映する
				lvFolderHistory.VirtualListSize = folderHistoryWork.Length;

				// With bApplyPosition false, only the list length changes. Selection, scroll
				// position, delete controls and status text are left as they were.
				if (bApplyPosition) {
					// 選択を解除して先頭を表示する
					lvFolderHistory.SelectedIndices.Clear();
					// EnsureVisible(0) would throw on an empty list, hence the length check.
					if (folderHistoryWork.Length > 0) {
						lvFolderHistory.EnsureVisible(0);
					}
					lvFolderHistory.Refresh();
					// Nothing is selected after the reset, so deletion is disabled.
					btnDeleteHistory.Enabled = false;
					MenuItemDeleteHistory.Enabled = false;
					txtHistoryStatus.Text = folderHistoryWork.Length + "件のフォルダ履歴";
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void lvFolderHistory_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			try {
				// An index past the end gets a blank four-column row.
				if (e.ItemIndex >= folderHistoryWork.Length) {
					e.Item = new ListViewItem(new string[] { "", "", "", "" });
					return;
				}
				FolderHistoryWork fhw = folderHistoryWork[e.ItemIndex];
				// The columns are folder, update time, program path and URL, and every row uses
				// the same folder icon.
				e.Item = new ListViewItem(new string[] {
					fhw.sFolder, fhw.dtUpdateTime.ToString("yyyy/MM/dd HH:mm:ss"), fhw.sProgramPath, fhw.sUrlString }, nFolderIconIndex);
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void lvFolderHistory_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			try {
				// 同じ列は昇順・降順を切り替え、別の列は昇順から
				bHistoryEditSortAsc = (e.Column == nHistoryEditSortColumn) ? !bHistoryEditSortAsc : true;
				nHistoryEditSortColumn = e.Column;
				// The rebuild reuses sHistoryEditFilterWord, the word stored by the last filter
				// run. Text typed into the box without running the filter is therefore not
				// applied.
				GetFolderHistory(cbFilterColumn.SelectedIndex, sHistoryEditFilterWord, nHistoryEditSortColumn, bHistoryEditSortAsc, true);
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void lvFolderHistory_MouseUp(object sender, MouseEventArgs e)
		{
			try {
				//選択状態を表示
				int nSelect = lvFolderHistory.SelectedIndices.Count;
				// The status shows the number of selected rows, or the total row count when
				// nothing is selected.
				btnDeleteHistory.Enabled = MenuItemDeleteHistory.Enabled = (nSelect > 0);
				txtHistoryStatus.Text = (nSelect > 0) ? nSelect + "件のフォルダ履歴を選択" : lvFolderHistory.Items.Count + "件のフォルダ履歴";
			} catch (Exception) {
				new StackTrace();
			}
		}

		// [抽出]ボタン
		private void BtnFilterList_Click(object sender, EventArgs e)
		{
			try {
				// The trimmed word is stored so that later column-click sorts keep the same
				// filter. An empty word turns filtering off.
				sHistoryEditFilterWord = txtFilterWord.Text.Trim();
				GetFolderHistory(cbFilterColumn.SelectedIndex, sHistoryEditFilterWord, nHistoryEditSortColumn, bHistoryEditSortAsc, true);
			} catch (Exception) {
				new StackTrace();
			}
		}

		// 抽出文字入力中は Enter で抽出する
		private void txtFilterWord_Enter(object sender, EventArgs e)
		{
			try {
				this.AcceptButton = btnFilterList;
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void txtFilterWord_Leave(object sender, EventArgs e)
		{
			try {
				// Leaving the box gives Enter back to the OK button.
				this.AcceptButton = btnOK;
			} catch (Exception) {
				new StackTrace();
			}
		}
		#endregion

		#region システムタブ
		// 検索ボックスの履歴を消去 (OK・適用で反映)
		private void btnSearchHistoryClear_Click(object sender, EventArgs e)
		{
			try {
				if (MessageBox.Show("検索ボックスの履歴を消去します。" + Environment.NewLine + "よろしいですか？", "フォルダの足あと 履歴消去",
					MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK) {
					// Only the request is recorded. The button is disabled so the clearing cannot
					// be confirmed twice.
					bSearchHistoryClear = true;
					btnSearchHistoryClear.Enabled = false;
					btnApply.Enabled = true;
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void trackBarMaxHistory_ValueChanged(object sender, EventArgs e)
		{
			// Example: slider position 5 shows 500.
			try {
				// スライダーは100件単位
				txtSliderCount.Text = (trackBarMaxHistory.Value * 100).ToString();
				btnApply.Enabled = true;
			} catch (Exception) {
				new StackTrace();
			}
		}

		/// <summary>
		/// 設定を初期値に戻して保存し、設定ダイアログを開き直す (フォルダ履歴は残す)
		/// </summary>
		private void btnSettingInit_Click(object sender, EventArgs e)
		{
			try {
				if (MessageBox.Show("すべての設定を初期状態に戻します。" + Environment.NewLine + "(フォルダ履歴は残ります)" + Environment.NewLine + "よろしいですか？",
					"フォルダの足あと 設定初期化", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK) {
					return;
				}
				// This dialog closes as cancelled before the reset, so any changes in it that were
				// not yet applied are dropped.
				this.DialogResult = DialogResult.Cancel;
				this.Close();

				// InitSettingData replaces the history along with everything else, so the array
				// reference is kept here and put back afterwards.
				Program.FolderHistory[] fhKeep = Program.settingData.FolderHistory;
				Program.InitSettingData(ref Program.settingData);
				Program.settingData.FolderHistory = fhKeep;
				Program.RegistKeyAssign(ref Program.settingData.KeyAssign);
				Program.CheckSettingData(ref Program.settingData);
				Program.UpdateUseFolderHistory();
				Program.dtUpdateFolderHistory = DateTime.Now;
				// Saving and posting the command message happen only when hFolderList is not zero.
				// A failed save only shows a message, and the rest still runs.
				if (Program.hFolderList != IntPtr.Zero) {
					if (clsSettingData.Save(Program.settingData) == false) {
						MessageBox.Show("設定情報の保存に失敗しました。", "フォルダの足あと", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					clsWinAPI.PostMessage(Program.hFolderList, clsWinAPI.WM_COMMAND, 40u, 0u);
				}
				// 初期値で開き直す
				Program.settingData.nSelectTab = TAB_SYSTEM_INDEX;
				frmSettingDailog.Instance().Show();
			} catch (Exception) {
				new StackTrace();
			}
		}
		#endregion

		#region 情報タブ
		// ホームページをブラウザで開く
		private void linkWebAddress_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try {
				linkWebAddress.LinkVisited = true;
				// Process.Start with a URL string hands it to the shell, which opens the default
				// browser. Any failure is caught and ignored.
				Process.Start(linkWebAddress.Text);
			} catch (Exception) {
				new StackTrace();
			}
		}

		// アップデートチェックを今すぐ実行する
		private void btnWebUpdateCheck_Click(object sender, EventArgs e)
		{
			try {
				frmWebUpdateCheck.GetWebUpdateFile(true);
			} catch (Exception) {
				new StackTrace();
			}
		}
		#endregion
	}
}
