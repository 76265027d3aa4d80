/*
 * Handles the settings dialog's favorite-folder list, URL rule list and toolbar source list.
 * Buttons and menu items call shared routines that edit a working array, rebuild or reorder the
 * matching ListView, then enable btnApply. ListView row i stands for element i of
 * favoriteFolderWork or urlRuleWork, so every edit changes both together. Favorites with icon type
 * 1 also own a slot in bitmapFavoriteSmall and bitmapFavoriteLarge, ordered like those items. The
 * URL rule editor is driven through the sEdit/nEdit/bEdit fields, which are filled before the
 * dialog opens and read back after OK. Toolbar buttons are dragged as strings made of a prefix
 * followed by a list index.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

// コンパイラの CS1591 警告 (不足している XML コメント) を抑止する
#pragma warning disable 1591

namespace f_footmark
{
	internal sealed partial class frmSettingDailog : Form
	{
		#region GUIエレメント (画面左下) : お気に入りフォルダ一覧 ボタン群 [001]
		// お気に入りフォルダ削除
		private void DeleteFavoriteFolder()
		{
			try {
				if (lvFavoriteFolderList.SelectedItems.Count > 0) {
					// Nothing happens without a selection; the confirmation defaults to Cancel
					// (Button2), and only OK goes on to remove entries.
					DialogResult ret = MessageBox.Show("選択されたお気に入りフォルダの登録を取り消します。" + Environment.NewLine +
					                                   "よろしいですか？" + Environment.NewLine +
					                                   "なお、フォルダ自体は削除しません。",
					                                   "お気に入りフォルダ 削除", MessageBoxButtons.OKCancel,
					                                   MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
					if (ret == DialogResult.OK) {
						// The kept entries are copied in list order into a new array instead of
						// being removed in place, so index i stays valid for both the list and
						// favoriteFolderWork during the loop. Example: with 4 entries and rows 1
						// and 3 selected, favorites ends up holding entries 0 and 2.
						FavoriteFolderWork[] favorites = new FavoriteFolderWork[0];
						int nIconSlot = 0;		// 残す項目のうちアイコン種別1の件数
						for (int i = 0; i < lvFavoriteFolderList.Items.Count; i++) {
							if (!lvFavoriteFolderList.Items[i].Selected) {
								int iCnt = favorites.Length;
								Array.Resize(ref favorites, iCnt + 1);
								favorites[iCnt] = favoriteFolderWork[i];
								if (favoriteFolderWork[i].nFavoriteIconType == 1) { nIconSlot++; }
							} else {
								// アイコンビットマップ削除
								if (favoriteFolderWork[i].nFavoriteIconType == 1) {
									// Only items whose icon type is 1 own a slot in the bitmap
									// arrays, so the index into them is the count of type-1 items
									// before this one, not the list position. Earlier deleted items
									// already gave up their slots, so the survivors are counted.
									int j;
									for (j = nIconSlot; j < bitmapFavoriteSmall.Length - 1; j++) {
										bitmapFavoriteSmall[j].Dispose();
										bitmapFavoriteSmall[j] = (Bitmap)bitmapFavoriteSmall[j + 1].Clone();
										bitmapFavoriteLarge[j].Dispose();
										bitmapFavoriteLarge[j] = (Bitmap)bitmapFavoriteLarge[j + 1].Clone();
									}
									// After the shift, the last slot's image also exists as a
									// clone one slot lower, so both arrays drop their last
									// element. Example: with 3 slots, deleting slot 0 copies 1→0
									// and 2→1, then resizes to 2.
									int nLen = bitmapFavoriteSmall.Length - 1;
									Array.Resize(ref bitmapFavoriteSmall, nLen);
									Array.Resize(ref bitmapFavoriteLarge, nLen);
								}
							}
						}

						// 上書きする
						Array.Resize(ref favoriteFolderWork, favorites.Length);
						// favoriteFolderWork is replaced with the kept entries before the list
						// rebuild and menu update, so those calls run against the new count.
						favoriteFolderWork = favorites;

						// リストを更新する
						lvFavoriteFolderList.Focus();
						SetFavoriteFolderList();
						lvFavoriteFolderList.Refresh();

						UpdateFavoriteMenu();
						btnApply.Enabled = true;
					}
				}
			} catch (Exception) {
				// Any exception ends the operation here with no message. The StackTrace object is
				// created and discarded, so callers never see a failure and the work may stop
				// partway.
				new StackTrace();
			}
		}

		/// <summary>
		/// The button and menu handlers in this file call the same routines, so each command
		/// behaves the same whichever control triggers it.
		/// </summary>
		private void btnFavoriteDel_Click(object sender, EventArgs e)
		{
			try {
				DeleteFavoriteFolder();
			} catch (Exception) {
				new StackTrace();
			}
		}

		// お気に入りフォルダの上下移動
		private void UpDownFavoriteFolder(bool bUpList)
		{
			try {
				FavoriteFolderWork tmp = new FavoriteFolderWork();
				Bitmap bitmap = null;
				// With zero or one item there is nothing to swap.
				if (lvFavoriteFolderList.Items.Count <= 1) {
					return;
				}

				// 選択状態を記憶しておく
				var select = new bool[lvFavoriteFolderList.Items.Count];
				// iFocus stays 0 if no item reports focus.
				int iFocus = 0;
				for (int i = 0; i < lvFavoriteFolderList.Items.Count; i++) {
					select[i] = lvFavoriteFolderList.Items[i].Selected;
					if (lvFavoriteFolderList.Items[i].Focused == true) {
						iFocus = i;
					}
				}

				if (bUpList == true) {
					// 選択項目を上に移動
					for (int i = 1; i < lvFavoriteFolderList.Items.Count; i++) {
						// Scanning from index 1 while updating select moves a run of selected
						// items up as a block. With rows 2 and 3 selected, i=2 swaps into 1;
						// select[2] is then false, so i=3 swaps into 2, leaving rows 1 and 2
						// selected. A selected row already at 0, and any run touching it, stays
						// put.
						if (select[i] == true && select[i - 1] == false) {
							// 選択項目を上に動かす
							tmp = favoriteFolderWork[i];
							favoriteFolderWork[i] = favoriteFolderWork[i - 1];
							favoriteFolderWork[i - 1] = tmp;
							var li = lvFavoriteFolderList.Items[i];
							lvFavoriteFolderList.Items.RemoveAt(i);
							lvFavoriteFolderList.Items.Insert(i - 1, li);

							// 選択状態もあわせて変更する
							select[i] = false;
							select[i - 1] = true;

							// ビットマップも移動する
							if (favoriteFolderWork[i].nFavoriteIconType == 1 && favoriteFolderWork[i - 1].nFavoriteIconType == 1) {
								// After the swap, counting type-1 items in positions 0..i-1
								// includes the one now at i-1, so nIndex is the slot of the item
								// now at i and nIndex-1 is its neighbour's. Example: types
								// [1,0,1,1] with i=3 moving up give nIndex 2, so slots 2 and 1 are
								// swapped.
								int nIndex = 0;
								for (int j = 0; j < i; j++) {
									if (favoriteFolderWork[j].nFavoriteIconType == 1) {
										nIndex++;
									}
								}
								bitmap = (Bitmap)bitmapFavoriteSmall[nIndex].Clone();
								bitmapFavoriteSmall[nIndex] = (Bitmap)bitmapFavoriteSmall[nIndex - 1].Clone();
								bitmapFavoriteSmall[nIndex - 1] = (Bitmap)bitmap.Clone();
								bitmap = (Bitmap)bitmapFavoriteLarge[nIndex].Clone();
								bitmapFavoriteLarge[nIndex] = (Bitmap)bitmapFavoriteLarge[nIndex - 1].Clone();
								bitmapFavoriteLarge[nIndex - 1] = (Bitmap)bitmap.Clone();
								bitmap.Dispose();
							}
						}
					}

					// フォーカスを移動
					if (iFocus > 0) {
						// The focus index moves one step in the chosen direction, stopping at the
						// list ends, whether or not the focused item itself moved.
						iFocus--;
					}
				} else {
					// 選択項目を下に移動
					for (int i = lvFavoriteFolderList.Items.Count - 2;
					     i >= 0; i--) {
						// Moving down mirrors moving up. Scanning from the second-to-last index
						// toward 0 moves a run of selected rows down as a block, and a run
						// touching the last row stays put.
						if (select[i] == true && select[i + 1] == false) {
							// 選択項目を下に動かす
							tmp = favoriteFolderWork[i];
							favoriteFolderWork[i] = favoriteFolderWork[i + 1];
							favoriteFolderWork[i + 1] = tmp;
							var li = lvFavoriteFolderList.Items[i];
							lvFavoriteFolderList.Items.RemoveAt(i);
							lvFavoriteFolderList.Items.Insert(i + 1, li);

							// 選択状態もあわせて変更する
							select[i] = false;
							select[i + 1] = true;

							// ビットマップも移動する
							if (favoriteFolderWork[i].nFavoriteIconType == 1 && favoriteFolderWork[i + 1].nFavoriteIconType == 1) {
								// Counting positions 0..i-1 leaves out the swapped pair, so nIndex
								// is the slot of the item now at i and nIndex+1 is the slot of the
								// item at i+1.
								int nIndex = 0;
								for (int j = 0; j < i; j++) {
									if (favoriteFolderWork[j].nFavoriteIconType == 1) {
										nIndex++;
									}
								}
								bitmap = (Bitmap)bitmapFavoriteSmall[nIndex].Clone();
								bitmapFavoriteSmall[nIndex] = (Bitmap)bitmapFavoriteSmall[nIndex + 1].Clone();
								bitmapFavoriteSmall[nIndex + 1] = (Bitmap)bitmap.Clone();
								bitmap = (Bitmap)bitmapFavoriteLarge[nIndex].Clone();
								bitmapFavoriteLarge[nIndex] = (Bitmap)bitmapFavoriteLarge[nIndex + 1].Clone();
								bitmapFavoriteLarge[nIndex + 1] = (Bitmap)bitmap.Clone();
								bitmap.Dispose();
							}
						}
					}

					// フォーカスを移動
					if (iFocus < lvFavoriteFolderList.Items.Count - 1) {
						iFocus++;
					}
				}

				// 元の選択状態を復元する
				lvFavoriteFolderList.Focus();
				// Focus and selection are written back from iFocus and select, so the highlight
				// follows the moved items.
				lvFavoriteFolderList.Items[iFocus].Focused = true;
				for (int i = 0; i < lvFavoriteFolderList.Items.Count; i++) {
					lvFavoriteFolderList.Items[i].Selected = select[i];
				}

				// 再描画
				lvFavoriteFolderList.Refresh();

				if (bitmap != null) {
					bitmap.Dispose();
				}
				bitmap = null;
				btnApply.Enabled = true;
			} catch (Exception) {
				new StackTrace();
			}
		}

		// ボタン [お気に入りフォルダ一覧] : [上へ]
		private void btnFavoriteUp_Click(object sender, EventArgs e)
		{
			try {
				UpDownFavoriteFolder(true);
			} catch (Exception) {
				new StackTrace();
			}
		}

		// ボタン [お気に入りフォルダ一覧] : [下へ]
		private void btnFavoriteDown_Click(object sender, EventArgs e)
		{
			try {
				UpDownFavoriteFolder(false);
			} catch (Exception) {
				new StackTrace();
			}
		}

		// ◇メニュー [お気に入り] : [上へ]
		private void MenuItemFavoriteUp_Click(object sender, EventArgs e)
		{
			try {
				UpDownFavoriteFolder(true);
			} catch (Exception) {
				new StackTrace();
			}
		}

		// ◇メニュー [お気に入り] : [下へ]
		private void MenuItemFavoriteDown_Click(object sender, EventArgs e)
		{
			try {
				UpDownFavoriteFolder(false);
			} catch (Exception) {
				new StackTrace();
			}
		}

		// メニュー [お気に入り] : [追加]
		private void MenuItemFavoriteAdd_Click(object sender, EventArgs e)
		{
			try {
				AddFavoriteFolder("");
			} catch (Exception) {
				new StackTrace();
			}
		}

		// ◇メニュー [お気に入り] : [編集]
		private void MenuItemFavoriteEdit_Click(object sender, EventArgs e)
		{
			try {
				EditFavoriteFolder();
			} catch (Exception) {
				new StackTrace();
			}
		}

		// メニュー [お気に入り] : [削除]
		private void MenuItemFavoriteDel_Click(object sender, EventArgs e)
		{
			try {
				DeleteFavoriteFolder();
			} catch (Exception) {
				new StackTrace();
			}
		}

		// メニュー [お気に入り] : [フォルダ一覧 初期化]
		// お気に入りフォルダ一覧の列表示を初期化 (数値は適当に決めた)
		private void MenuItemFavoriteInit_Click(object sender, EventArgs e)
		{
			try {
				columnHeaderFolderPath.Width = 150;
				columnHeaderName.Width = 120;
				columnHeaderProgramPath.Width = 150;
			} catch (Exception) {
				new StackTrace();
			}
		}

		// List Viewでドラッグドロップする
		private void lvFavoriteFolderList_DragEnter(object sender, DragEventArgs e)
		{
			try {
				// Only file drops are accepted and are shown as a copy; any other data gets no
				// drop effect.
				if (e.Data.GetDataPresent(DataFormats.FileDrop) == true) {
					e.Effect = DragDropEffects.Copy;
				} else {
					e.Effect = DragDropEffects.None;
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void lvFavoriteFolderList_DragDrop(object sender, DragEventArgs e)
		{
			try {
				if (e.Data.GetDataPresent(DataFormats.FileDrop) == true) {
					string[] _dropFiles = (string[])e.Data.GetData(DataFormats.FileDrop, false);
					// ドラッグ＆ドロップされたものがフォルダとして存在したら
					if (_dropFiles.Length >= 1 && Directory.Exists(_dropFiles[0]) == true) {
						AddFavoriteFolder(_dropFiles[0]);
					}
					Array.Resize(ref _dropFiles, 0);
				}
			} catch (Exception) {
				new StackTrace();
			}
		}
		#endregion

		#region URLルールリスト
		// Urlルール一覧にアイテムを格納する
		// リストビュー に item を追加する
		private bool SetUrlRuleList()
		{
			try {
				// The scroll position is saved before Clear so it can be restored after the
				// rebuild; TopItem is read only when rows exist.
				int iTopIndex = 0;
				if (lvUrlRule.Items.Count > 0) {
					iTopIndex = lvUrlRule.TopItem.Index;
				}

				lvUrlRule.Items.Clear();
				int i;
				var loopTo = urlRuleWork.Length - 1;
				// Adds one row per urlRuleWork entry in array order, so row i always stands for
				// urlRuleWork[i]. The columns are name, rule string, type text and case text.
				for (i = 0; i <= loopTo; i++) {
					string[] items = new string[4];
					items[0] = urlRuleWork[i].sRuleName;
					items[1] = urlRuleWork[i].sUrlRuleString;
					items[2] = "";
					// Rule types 0, 1 and 2 show as wildcard, regular expression and plain string;
					// any other value leaves the column empty.
					switch (urlRuleWork[i].nRuleType) {
						case 0:
							items[2] = "ワイルドカード";
							break;
						case 1:
							items[2] = "正規表現";
							break;
						case 2:
							items[2] = "文字列";
							break;
					}

					items[3] = "";
					if (urlRuleWork[i].bUpper == true) {
						items[3] = "区別する";
					} else {
						items[3] = "区別しない";
					}

					var li = new ListViewItem(items);

					lvUrlRule.Items.Add(li);
				}
				// The old top row is restored only when it lay strictly between the first and last
				// rows of the rebuilt list; otherwise no scroll position is set.
				if (iTopIndex > 0 && iTopIndex < lvUrlRule.Items.Count - 1) {
					if (iTopIndex > 3) {
						iTopIndex++;
					}
					lvUrlRule.TopItem = lvUrlRule.Items[iTopIndex];
				}
				return true;
			} catch (Exception) {
				new StackTrace();
				// Returns false if anything throws and true otherwise; the callers in this file
				// ignore the result.
				return false;
			}
		}

		// Urlルールメニュー更新
		private bool UpdateUrlRuleMenu()
		{
			try {
				// Every command starts enabled, and the rules below can only switch commands off,
				// so a later rule never re-enables one.
				bool bAddMenu = true;
				bool bEditMenu = true;
				bool bDelMenu = true;
				bool bUpMenu = true;
				bool bDownMenu = true;

				// 登録数と選択状態で「上へ」「下へ」メニューの使用可不可を制御する
				if (lvUrlRule.Items.Count <= 1) {
					// 登録数=0,1ならば常に使用禁止
					bUpMenu = false;
					bDownMenu = false;
				}

				// 未選択時は「追加」以外使用不可
				if (lvUrlRule.SelectedItems.Count == 0) {
					bEditMenu = false;
					bDelMenu = false;
					bUpMenu = false;
					bDownMenu = false;
				} else if (lvUrlRule.SelectedItems.Count >= 2) {
					// 複数選択時は「編集」を使用不可にする
					bEditMenu = false;
				}

				// 登録数が100以上ならば常に「追加」使用禁止
				if (lvUrlRule.Items.Count >= 100) {
					bAddMenu = false;
				}

				// メニューに反映
				// 追加
				btnUrlRuleAdd.Enabled = bAddMenu;
				// Each flag drives both the button and its context menu item, so the two always
				// agree. Example: 5 rules with 2 selected leave Add, Delete, Up and Down on and
				// Edit off; 100 rules with none selected turn everything off.
				MenuItemUrlRuleAdd.Enabled = bAddMenu;
				// 編集
				btnUrlRuleEdit.Enabled = bEditMenu;
				MenuItemUrlRuleEdit.Enabled = bEditMenu;
				// 削除
				btnUrlRuleDel.Enabled = bDelMenu;
				MenuItemUrlRuleDel.Enabled = bDelMenu;
				// 上へ
				btnUrlRuleUp.Enabled = bUpMenu;
				MenuItemUrlRuleUp.Enabled = bUpMenu;
				// 下へ
				btnUrlRuleDown.Enabled = bDownMenu;
				MenuItemUrlRuleDown.Enabled = bDownMenu;

				return true;
			} catch (Exception) {
				new StackTrace();
				return false;
			}
		}

		// Urlルールの調査レベル表示トラックバー変更時
		private void trackBarUrlSearchLevel_ValueChanged(object sender, EventArgs e)
		{
			try {
				// The description follows the new level, and any change of the track bar enables
				// Apply.
				SetUrlSearchLevelMessage(trackBarUrlSearchLevel.Value);
				btnApply.Enabled = true;
			} catch (Exception) {
				new StackTrace();
			}
		}

		// Urlルール表示レベルのメッセージを更新する
		private void SetUrlSearchLevelMessage(int nLevel)
		{
			try {
				// Levels 0 to 2 each have a description; any other value clears the text.
				switch (nLevel) {
					case 0:
						txtUrlSearchLevel.Text = "URLを先頭から検索します";
						break;
					case 1:
						txtUrlSearchLevel.Text = "URLが部分的に一致しているか検索します";
						break;
					case 2:
						txtUrlSearchLevel.Text = "URLが部分的に一致しているか、より詳細に検索します";
						break;
					default:
						txtUrlSearchLevel.Text = "";
						break;
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		// Urlルール一覧の変更時
		private void lvUrlRule_SelectedIndexChanged(object sender, EventArgs e)
		{
			try {
				UpdateUrlRuleMenu();
			} catch (Exception) {
				new StackTrace();
			}
		}

		// Urlルールにアイテムを追加する
		private void AddUrlRule(string sNewUrl)
		{
			try {
				// The editor dialog works through these fields: they are loaded before ShowDialog
				// and read back only after OK. A new rule defaults to type 0 with bUpper true, and
				// sNewUrl prefills the rule string (the Add commands pass an empty string).
				sEditUrlRuleTitle = "URLルール 新規追加";
				sEditUrlRuleName = "";
				sEditUrlRuleString = sNewUrl;
				nEditUrlRuleType = 0;
				bEditUrlRuleUpper = true;
				var diag = new frmUrlRuleEdit();
				// 画面をセンタリングする
				diag.Left = (Width - diag.Width) / 2 + Left;
				diag.Top = (Height - diag.Height) / 2 + Top;
				if (diag.ShowDialog() == DialogResult.OK) {
                    // Grows urlRuleWork by one and fills the new last element, so the new rule
                    // appears at the bottom after the rebuild.
                    int nCnt = urlRuleWork.Length + 1;
					Array.Resize(ref urlRuleWork, nCnt);
					urlRuleWork[nCnt - 1].sRuleName = sEditUrlRuleName;
					urlRuleWork[nCnt - 1].sUrlRuleString = sEditUrlRuleString;
					urlRuleWork[nCnt - 1].nRuleType = nEditUrlRuleType;
					urlRuleWork[nCnt - 1].bUpper = bEditUrlRuleUpper;
					// The list is rebuilt before UpdateUrlRuleMenu, so the 100-rule limit and the
					// button states use the new count.
					SetUrlRuleList();
					lvUrlRule.Refresh();

					UpdateUrlRuleMenu();
					btnApply.Enabled = true;
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void btnUrlRuleAdd_Click(object sender, EventArgs e)
		{
			try {
				AddUrlRule("");
			} catch (Exception) {
				new StackTrace();
			}
		}

		// Urlルールを編集する
		private void EditUrlRule()
		{
			try {
				// Only the first selected row is edited. With several rows selected, the Edit
				// commands are disabled, but a double-click still reaches this method and edits
				// the topmost selected row.
				for (int i = 0; i < lvUrlRule.Items.Count; i++) {
					if (lvUrlRule.Items[i].Selected == true) {
						sEditUrlRuleTitle = "URLルール 編集";
						sEditUrlRuleName = urlRuleWork[i].sRuleName;
						sEditUrlRuleString = urlRuleWork[i].sUrlRuleString;
						nEditUrlRuleType = urlRuleWork[i].nRuleType;
						bEditUrlRuleUpper = urlRuleWork[i].bUpper;
						var diag = new frmUrlRuleEdit();
						// 画面をセンタリングする
						diag.Left = (Width - diag.Width) / 2 + Left;
						diag.Top = (Height - diag.Height) / 2 + Top;
						// Cancel leaves urlRuleWork untouched.
						if (diag.ShowDialog() != DialogResult.OK) {
							break;
						}
						urlRuleWork[i].sRuleName = sEditUrlRuleName;
						urlRuleWork[i].sUrlRuleString = sEditUrlRuleString;
						urlRuleWork[i].nRuleType = nEditUrlRuleType;
						urlRuleWork[i].bUpper = bEditUrlRuleUpper;
						SetUrlRuleList();
						lvUrlRule.Refresh();

						// リストを更新する
						UpdateUrlRuleMenu();
						// SetUrlRuleList clears and refills the list, which drops the selection,
						// so row i is selected again afterwards.
						lvUrlRule.Focus();
						lvUrlRule.Items[i].Selected = true;

						btnApply.Enabled = true;
						break;
					}
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void btnUrlRuleEdit_Click(object sender, EventArgs e)
		{
			try {
				EditUrlRule();
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void lvUrlRule_DoubleClick(object sender, EventArgs e)
		{
			try {
				EditUrlRule();
			} catch (Exception) {
				new StackTrace();
			}
		}

		// Urlルールを削除する
		private void DeleteUrlRule()
		{
			try {
				if (lvUrlRule.SelectedItems.Count > 0) {
					DialogResult ret = MessageBox.Show("選択されたURLルールを削除します。" + Environment.NewLine + "よろしいですか？",
					                                   "URLルール 削除", MessageBoxButtons.OKCancel,
					                                   MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
					if (ret == DialogResult.OK) {
						// The remaining rules are copied in order into a new array; this relies on
						// row i matching urlRuleWork[i].
						Program.UrlRule[] rules = new Program.UrlRule[0];
						for (int i = 0; i < lvUrlRule.Items.Count; i++) {
							if (!lvUrlRule.Items[i].Selected) {
								int iCnt = rules.Length;
								Array.Resize(ref rules, iCnt + 1);
								rules[iCnt] = urlRuleWork[i];
							}
						}

						// 上書きする
						Array.Resize(ref urlRuleWork, rules.Length);
						urlRuleWork = rules;
						lvUrlRule.Focus();
						SetUrlRuleList();
						lvUrlRule.Refresh();

						UpdateUrlRuleMenu();
						btnApply.Enabled = true;
					}
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void btnUrlRuleDel_Click(object sender, EventArgs e)
		{
			try {
				DeleteUrlRule();
			} catch (Exception) {
				new StackTrace();
			}
		}

		// Urlルールの上下移動
		private void UpDownUrlRule(bool bUpList)
		{
			try {
				// Uses the same block-move logic as the favorites list, without bitmap slots to
				// keep in step.
				if (lvUrlRule.Items.Count <= 1) {
					return;
				}

				// 選択状態を記憶しておく
				var select = new bool[lvUrlRule.Items.Count];
				int iFocus = 0;
				for (int i = 0; i < lvUrlRule.Items.Count; i++) {
					select[i] = lvUrlRule.Items[i].Selected;
					if (lvUrlRule.Items[i].Focused == true) {
						iFocus = i;
					}
				}

				if (bUpList == true) {
					// 選択項目を上に移動
					for (int i = 1; i < lvUrlRule.Items.Count; i++) {
						if (select[i] == true && select[i - 1] == false) {
							// 選択項目を上に動かす
							Program.UrlRule tmp;
							tmp = new Program.UrlRule();
							tmp = urlRuleWork[i];
							urlRuleWork[i] = urlRuleWork[i - 1];
							urlRuleWork[i - 1] = tmp;
							var li = lvUrlRule.Items[i];
							lvUrlRule.Items.RemoveAt(i);
							lvUrlRule.Items.Insert(i - 1, li);

							// 選択状態もあわせて変更する
							select[i] = false;
							select[i - 1] = true;
						}
					}

					// フォーカスを移動
					if (iFocus > 0) {
						iFocus--;
					}
				} else {
					// 選択項目を下に移動
					for (int i = lvUrlRule.Items.Count - 2; i >= 0; i--) {
						if (select[i] == true && select[i + 1] == false) {
							// 選択項目を下に動かす
							Program.UrlRule tmp;
							tmp = new Program.UrlRule();
							tmp = urlRuleWork[i];
							urlRuleWork[i] = urlRuleWork[i + 1];
							urlRuleWork[i + 1] = tmp;
							var li = lvUrlRule.Items[i];
							lvUrlRule.Items.RemoveAt(i);
							lvUrlRule.Items.Insert(i + 1, li);

							// 選択状態もあわせて変更する
							select[i] = false;
							select[i + 1] = true;
						}
					}

					// フォーカスを移動
					if (iFocus < lvUrlRule.Items.Count - 1) {
						iFocus++;
					}
				}

				// 元の選択状態を復元する
				lvUrlRule.Focus();
				// Focus moves one step in the chosen direction, and the selection is reapplied
				// from select.
				lvUrlRule.Items[iFocus].Focused = true;
				for (int i = 0; i < lvUrlRule.Items.Count; i++) {
					lvUrlRule.Items[i].Selected = select[i];
				}

				// 再描画
				lvUrlRule.Refresh();

				btnApply.Enabled = true;
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void MenuItemUrlRuleUp_Click(object sender, EventArgs e)
		{
			try {
				UpDownUrlRule(true);
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void MenuItemUrlRuleDown_Click(object sender, EventArgs e)
		{
			try {
				UpDownUrlRule(false);
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void btnUrlRuleUp_Click(object sender, EventArgs e)
		{
			try {
				UpDownUrlRule(true);
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void btnUrlRuleDown_Click(object sender, EventArgs e)
		{
			try {
				UpDownUrlRule(false);
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void MenuItemUrlRuleAdd_Click(object sender, EventArgs e)
		{
			try {
				AddUrlRule("");
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void MenuItemUrlRuleEdit_Click(object sender, EventArgs e)
		{
			try {
				EditUrlRule();
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void MenuItemUrlRuleDel_Click(object sender, EventArgs e)
		{
			try {
				DeleteUrlRule();
			} catch (Exception) {
				new StackTrace();
			}
		}

		// Urlルール一覧の列表示を初期化 (数値は適当に決めた)
		private void MenuItemUrlRuleInit_Click(object sender, EventArgs e)
		{
			try {
				chUrlRuleName.Width = 100;
				chUrlRule.Width = 170;
				chUrlRuleType.Width = 90;
				chUrlRuleUpper.Width = 80;
			} catch (Exception) {
				new StackTrace();
			}
		}
		#endregion

		#region ツールバー
		private void lstToolbarSrc_DrawItem(Object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			try {
				// Index is -1 when there is no item to draw, so nothing is painted.
				if (e.Index == -1) {
					return;
				}

				e.DrawBackground();

				// 16x16ピクセルのアイコンを描画する矩形
				Rectangle rectIcon;
				{
					var r = e.Bounds;
					// The icon box is a 16x16 square at the item's left edge, one pixel down; the
					// text box starts 16 pixels to its right.
					rectIcon = new Rectangle(r.X, e.Bounds.Y + 1, 16, 16);
				}

				// 文字列を描画する矩形
				Rectangle rectText;
				{
					var r = e.Bounds;
					rectText = new Rectangle(r.Location, e.Bounds.Size);
					r = e.Bounds;
					rectText.X = r.X + 16;
					rectText.Width = e.Bounds.Width - 16;
					// Centres the text vertically within ITEM_HEIGHT. For example, an item height
					// of 20 and a font height of 12 move the text down 4 pixels.
					rectText.Y += (ITEM_HEIGHT - e.Font.Height) / 2;
				}

				var strText = "";
				Bitmap imgIcon = null;
				// Each entry of nSrcToolbarButtonList is a button code that maps to a label and a
				// 16-pixel icon. A code with no case draws no text or icon, only the background
				// and focus rectangle.
				switch (nSrcToolbarButtonList[e.Index]) {
					case 0:
						// フィルタ
						strText = "フィルタ";
						imgIcon = MainResource.IconFilter_16.ToBitmap();
						break;
					case 1:
						// 表示
						strText = "表示";
						imgIcon = MainResource.IconViewThumb_16.ToBitmap();
						break;
					case 2:
						// 整列
						strText = "整列";
						imgIcon = MainResource.IconSort_16.ToBitmap();
						break;
					case 3:
						// お気に入り
						strText = "お気に入り";
						imgIcon = MainResource.IconFavoriteFolderYellow_16.ToBitmap();
						break;
					case 4:
						// エクスプローラ参照
						strText = "エクスプローラ参照";
						imgIcon = MainResource.IconExploler_16.ToBitmap();
						break;
					case 5:
						// グループリスト表示
						strText = "グループリスト表示";
						imgIcon = MainResource.IconGroupView_16.ToBitmap();
						break;
					case 17:
						// URL取得チェック
						strText = "URL取得チェック";
						imgIcon = MainResource.IconUrlCheck_16.ToBitmap();
						break;
					case 6:
						// 情報
						strText = "情報";
						imgIcon = MainResource.IconInfo_16.ToBitmap();
						break;
					case 7:
						// プログラムタイトル／URL
						strText = "プログラムタイトル／URL";
						imgIcon = MainResource.IconTitle_16.ToBitmap();
						break;
					case 11:
						// 履歴から削除
						strText = "履歴から削除";
						imgIcon = MainResource.IconHistoryDelete_16.ToBitmap();
						break;
					case 12:
						// パスとしてコピー
						strText = "パスとしてコピー";
						imgIcon = MainResource.IconPathCopy_16.ToBitmap();
						break;
					case 13:
						// 閉じる
						strText = "閉じる";
						imgIcon = MainResource.IconClose_16.ToBitmap();
						break;
					case 14:
						// 最新の情報に更新
						strText = "最新の情報に更新";
						imgIcon = MainResource.IconReload_16.ToBitmap();
						break;
					case 15:
						// ヘルプ
						strText = "ヘルプ";
						imgIcon = MainResource.IconHelp_16.ToBitmap();
						break;
					case 16:
						// 設定
						strText = "設定";
						imgIcon = MainResource.IconSetting_16.ToBitmap();
						break;
				}

				{
					// The brush and the bitmap made by ToBitmap are created on each paint and
					// disposed after drawing.
					var brush = new SolidBrush(e.ForeColor);
					e.Graphics.DrawString(strText, e.Font, brush, rectText);
					if (imgIcon != null) {
						e.Graphics.DrawImage(imgIcon, rectIcon);
					}
					e.DrawFocusRectangle();

					brush.Dispose();
					if (imgIcon != null) {
						imgIcon.Dispose();
					}
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		// ツールバーリスト選択時 : ツールバー操作ボタンの制御
		private void lstToolbarSrc_SelectedValueChanged(Object sender, EventArgs e)
		{
			try {
				UpdateToolbarButtonEnable();
			} catch (Exception) {
				new StackTrace();
			}
		}

		// ツールバーのドラッグ＆ドロップ用
		private void lstToolbarSrc_MouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try {
				// A left press over an item records where a drag may start. A left press over
				// empty space keeps the previous point, and any other button clears it to
				// Point.Empty, which MouseMove treats as no press.
				if (e.Button == MouseButtons.Left) {
					// マウスの左ボタンが押されている時
					// ドラッグ＆ドロップ開始するボタン位置を記憶
					var l = (ListBox)sender;
					if (l.IndexFromPoint(e.X, e.Y) >= 0) {
						mouseDownPoint = new Point(e.X, e.Y);
					}
				} else {
					// マウスの左ボタンが押されていない時
					mouseDownPoint = Point.Empty;
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void lstToolbarSrc_MouseUp(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try {
				// Releasing the button cancels any pending drag.
				mouseDownPoint = Point.Empty;
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void lstToolbarSrc_MouseMove(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try {
				// A drag starts only once the pointer leaves a DragSize box centred on the press
				// point. Example: with DragSize 4x4 and a press at (50,20), the box covers x
				// 48–51, so moving to (52,20) starts the drag.
				if (mouseDownPoint != Point.Empty) {
					// マウスが押されている所から一定領域
					var r = new Rectangle(
					                      mouseDownPoint.X - SystemInformation.DragSize.Width / 2,
					                      mouseDownPoint.Y - SystemInformation.DragSize.Height / 2,
					                      SystemInformation.DragSize.Width,
					                      SystemInformation.DragSize.Height);
					// 領域外なら、ドラッグ＆ドロップ開始
					if (r.Contains(e.X, e.Y) == false) {
						var l = (ListBox)sender;
						// The dragged index is taken at the current pointer position, and the
						// payload is DRAG_AND_DROP_ADD followed by that index as text.
						int iIndex = l.IndexFromPoint(e.X, e.Y);
						if (iIndex >= 0) {
							string strDatas = DRAG_AND_DROP_ADD + iIndex.ToString();
							l.DoDragDrop(strDatas, DragDropEffects.Move);
						}

						// ドラッグ＆ドロップ開始したので、開始ヒットポイントをクリアしておく
						// (ドラッグ＆ドロップ終了してきたときに誤動作するのを防止する)
						mouseDownPoint = Point.Empty;
					}
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void lstToolbarSrc_DragEnter(Object sender, System.Windows.Forms.DragEventArgs e)
		{
			try {
				bool bOk = false;
				// Accepts only string data that starts with DRAG_AND_DROP_DELETE and has at least
				// one character after the prefix; anything else shows no drop effect.
				if (e.Data.GetDataPresent(typeof(string)) == true) {
					string strDatas = (string)e.Data.GetData(typeof(string));
					if (strDatas.Length > DRAG_AND_DROP_DELETE.Length &&
					    strDatas.Substring(0, DRAG_AND_DROP_DELETE.Length).CompareTo(DRAG_AND_DROP_DELETE) == 0) {
						bOk = true;
					}
				}

				if (bOk) {
					e.Effect = DragDropEffects.Move;
				} else {
					e.Effect = DragDropEffects.None;
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void lstToolbarSrc_DragDrop(Object sender, System.Windows.Forms.DragEventArgs e)
		{
			try {
				if (e.Data.GetDataPresent(typeof(string)) == true) {
					string strDatas = (string)e.Data.GetData(typeof(string));
					if (strDatas.Length > DRAG_AND_DROP_DELETE.Length &&
					    strDatas.Substring(0, DRAG_AND_DROP_DELETE.Length).CompareTo(DRAG_AND_DROP_DELETE) == 0) {
						// ドラッグ＆ドロップ開始したボタン位置を取得
						string strSrcPos = strDatas.Substring(DRAG_AND_DROP_DELETE.Length);

						// 文字列が数値に変換できるかをチェック
						var iSrcPos = -1;
						// The text after the prefix must parse as an integer from 0 to two less
						// than lstToolbarDest's count, so the last destination row is never
						// removed this way. Example: with 5 rows, indexes 0 to 3 qualify.
						if (int.TryParse(strSrcPos, out iSrcPos) == true) {
							if (iSrcPos >= 0 && iSrcPos < lstToolbarDest.Items.Count - 1) {
								// 数値変換できたならば、指定位置のボタンを削除
								RemoveToolbarButton(iSrcPos);
							}
						}
					}
				}
			} catch (Exception) {
				new StackTrace();
			}
		}

		/// <summary>
		/// Bit 0x2 of KeyState is the right mouse button; pressing it during a drag cancels the
		/// drag and hides pictureSelectCursor.
		/// </summary>
		private void lstToolbarSrc_QueryContinueDrag(object sender,
		                                             QueryContinueDragEventArgs e)
		{
			// マウスの右ボタンが押されたか調べる
			if ((e.KeyState & 0x2) == 0x2) {
				//ドラッグ＆ドロップをキャンセルする
				e.Action = DragAction.Cancel;
				pictureSelectCursor.Visible = false;
			}
		}
		#endregion
	}
}
