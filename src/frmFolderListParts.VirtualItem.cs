/*
 * Supplies rows on demand for the virtual-mode folder list and passes this form's menu clicks on
 * for handling. The row handler maps the display index to an entry in the shared cache slot
 * nCachePos, builds that row's text for the current view, works out the entry's icon the first
 * time it is needed and keeps it in the cache, and styles the hovered row. The menu handler finds
 * this form's entry in the shared manager by window handle and forwards the clicked item's text
 * and tag to MenuCommandProc.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


using Microsoft.VisualBasic.FileIO;

namespace f_footmark
{
	/// <summary>
	/// フォルダーリスト　子フォームプログラム
	/// </summary>
	public partial class frmFolderListParts : System.Windows.Forms.Form
	{
		// イベント処理仮想ListView
		private void lstFolderList_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			try
			{
				int nPos = e.ItemIndex;
				if (bSortAsc == false) {
					// When sorting is not ascending the index is mirrored: with 10 cached entries,
					// display row 0 reads entry 9 and row 9 reads entry 0.
					nPos = frmFolderList.cacheFolderList[nCachePos].sflData.Length - e.ItemIndex - 1;
				}
				// An index outside the cached array leaves e.Item unset.
				if ((nPos >= 0) && (nPos < frmFolderList.cacheFolderList[nCachePos].sflData.Length)) { 
					string[] itemString = new string[1];		// 品目	   
					if (columnHeaderProperty.Length != 1) {
						// In Details view there is one string per column header, each filled
						// according to that header's nItem code; a code not handled below leaves
						// its string null.
						Array.Resize (ref itemString, columnHeaderProperty.Length);		// 品目	   
					}
					if (viewThreadSelect == View.Details)
					{		// 詳細の表示
						for (int i = 0; i < columnHeaderProperty.Length; i++)
						{
							switch (columnHeaderProperty[i].nItem)
							{
								case 0 :			// 場所の表示
									// Entries with folder type 9 show a blank location, time and
									// path, so only their title appears.
									if (frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nFolderType == 9) {
										itemString[i] = "";
									} else {
										itemString[i] = frmFolderList.cacheFolderList[nCachePos].sflData[nPos].sProgramPath;
									}
									break;
								case 1 :			// タイトル
									itemString[i] = frmFolderList.cacheFolderList[nCachePos].sflData[nPos].sItemTitle;
									break;
								case 2 :		// 時間
									if (frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nFolderType == 9) {
										itemString[i] = "";
									} else {
										itemString[i] = frmFolderList.cacheFolderList[nCachePos].sflData[nPos].dtUpdateTime.ToString();
									}
									break;
								case 3 :			// パス
									if (frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nFolderType == 9) {
										itemString[i] = "";
									} else {
										itemString[i] = frmFolderList.cacheFolderList[nCachePos].sflData[nPos].sUrlString;
									}
									break;
								case 4 :			// 順番
									itemString[i] = frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nOrder.ToString();
									break;
							}
						}
					} else if (viewThreadSelect == View.Tile)			// タイル表示
					{
						// Tile view always shows two lines: the title and the update time, blank
						// for type 9.
						Array.Resize (ref itemString, 2);		// 品目	   
						itemString[0] = frmFolderList.cacheFolderList[nCachePos].sflData[nPos].sItemTitle;
						if (frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nFolderType == 9) {
							itemString[1] = "";
						} else {
							itemString[1] = frmFolderList.cacheFolderList[nCachePos].sflData[nPos].dtUpdateTime.ToString();
						}
					} else
					{
						// Any other view shows the title alone.
						Array.Resize (ref itemString, 1);		// 品目	   
						itemString[0] = frmFolderList.cacheFolderList[nCachePos].sflData[nPos].sItemTitle;
					}
					// アイコン設定
					int nFolderHistoryPos;
					int nGroupPos;
					// Icons are worked out only when nViewType is not 4 and the entry's nIconType
					// is still 2. The result is written back into the shared cache and nIconType
					// is changed, so later requests for the same entry skip this step.
					if (nViewType != 4) {
						if (frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nIconType == 2) {
							if (frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nFolderType == 9) {
								nFolderHistoryPos = frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nFolderHistoryPos;
								frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nIconIndex = frmFolderList.nFavariteFolderIconIndex[nFolderHistoryPos];
								frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nIconType = 9;
							} else if (frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nFolderType == 4) {
								nGroupPos = frmFolderList.GetFolderGroupPos (frmFolderList.cacheFolderList[nCachePos].sflData[nPos].sFolder);
								// If no folder group matches, nIconType stays 2 and the lookup is
								// tried again the next time this row is requested.
								if (nGroupPos >= 0) {
									frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nIconIndex = frmFolderList.nFolderGroupIconIndex[nGroupPos];
									frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nIconType = 4;
								}
							} else if (frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nFolderType == 3) {
								frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nIconIndex = frmFolderList.nIconFolderIndex[0];
								frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nIconType = 3;
								// A type 3 entry starts with the default folder icon and takes the
								// icon of the first special folder whose path compares equal to
								// its folder.
								for (int i = 0; i < frmFolderList.specialFolderList.Length; i++) {
									if (frmFolderList.cacheFolderList[nCachePos].sflData[nPos].sFolder.CompareTo(frmFolderList.specialFolderList[i].sFolderPath) == 0) {
										frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nIconIndex = frmFolderList.specialFolderList[i].nIconIndex;
										break;
									}
								}
							} else {
								frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nIconIndex = frmFolderList.nIconFolderIndex[0];
								frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nIconType = 0;
							}
						}
					}
					bool bHover = false;
					if (lastListViewItem != null) {
						// Hover compares against the display index e.ItemIndex, so the hovered row
						// is matched in either sort order.
						if (e.ItemIndex == lastListViewItem.Index) {
							bHover = true;
						}
					}
					// The hovered row uses the system hot-track colour and the hover font. Other
					// rows use the list's own foreground colour and the normal font.
					if (bHover) {
						e.Item = new ListViewItem(itemString, 	// 品目	    
								frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nIconIndex, 	// 画像番号
								SystemColors.HotTrack, 	// 文字色
								lstFolderList.BackColor, 	// 背景色
								fontHoverItem);			// フォント
					} else {
						e.Item = new ListViewItem(itemString, 	// 品目	    
								frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nIconIndex, 	// 画像番号
								lstFolderList.ForeColor, 		// 文字色
								lstFolderList.BackColor, 	// 背景色
								fontNormalItem );				// フォント
					}
					Array.Resize (ref itemString, 0);		// 品目	    			
				}
			} catch (Exception)
			{
				StackTrace st = new StackTrace();
			}
		}
		/// <summary>
		/// 子要素のイベント
		/// </summary>
		public void MenuItemProc (object sender, EventArgs e) {
			try {
				// The command is the menu item's display text. The key comes from its Tag and is
				// an empty string when the item has no Tag.
				string sCommand = ((ToolStripItem)sender).Text;
				string sKey = "";
				if (((ToolStripItem)sender).Tag != null) {
					sKey = ((ToolStripItem)sender).Tag.ToString();
				}
				// This form's entry is found by matching its window handle. A negative result, or
				// an entry without a parts form, means the click is dropped.
				int nCachePos = frmFolderList.SearchFolderListWnd (frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, this.Handle);
				if ((nCachePos >= 0) && (frmFolderList.folderListManager[nCachePos].fFolderListParts != null)) {
					frmFolderList.folderListManager[nCachePos].fFolderListParts.MenuCommandProc (sCommand, sKey);
				}
			} catch (Exception) {
				StackTrace st = new StackTrace ();
			}
		}
	}
}
