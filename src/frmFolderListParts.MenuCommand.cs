/*
 * Handles menu commands for the folder list window in one method, MenuCommandProc, which receives
 * the clicked item's label text and its tag. Tags with known prefixes are decoded first into a
 * folder to jump to, taken from the cached favorites, the dialog history or the explorer path
 * list; a hit moves the file dialog there through MoveFolder and ends the call. Otherwise the
 * label is matched against fixed Japanese menu texts. Each of those branches finds this window's
 * entry in frmFolderList.folderListManager, changes that entry, this form's fields and
 * Program.settingData together, and then redraws through UpdateFolderList, ViewGroupList or
 * SetWindowLayout. Branches that do not return early end by updating the attached context menu,
 * and any exception is caught inside the method.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Microsoft.VisualBasic;

namespace f_footmark {
    public partial class frmFolderListParts : Form {
        /// <summary>
        /// sMenuText is the displayed label, including its &amp; accelerator, and sMenuTag carries
        /// an index, a path or a number. Both are compared with string.CompareTo, so a match needs
        /// the exact culture-sensitive text, including case.
        /// </summary>
        public void MenuCommandProc(string sMenuText, string sMenuTag) {
            try {
                // Called on every command before any branch runs, so it also runs for the branches
                // that return early and before any branch rebuilds the list through
                // UpdateFolderList.
                UpdateColumnWidth(columnHeaderProperty);
                // Stays empty unless one of the prefixed tags below resolves to a folder. Each
                // later block tests its length, so a block is tried only while nothing has been
                // found yet.
                string sSelectText = "";

                //お気に入りフォルダ
                if (sMenuTag.Length > "MENU_TEXT_FAVORITE_FOLDER_".Length && sMenuTag.Substring(0, "MENU_TEXT_FAVORITE_FOLDER_".Length).CompareTo("MENU_TEXT_FAVORITE_FOLDER_") == 0) {
                    int iIndex = 0;
                    // A tag such as MENU_TEXT_FAVORITE_FOLDER_3 yields 3, which indexes the
                    // favorite list of the cache entry at nCachePos. A tail that is not a number
                    // leaves sSelectText empty.
                    if (int.TryParse(sMenuTag.Substring("MENU_TEXT_FAVORITE_FOLDER_".Length), out iIndex)) {
                        // The folder is trimmed before use, so surrounding spaces never reach
                        // MoveFolder. A value that is empty after trimming counts as not found and
                        // lets the later blocks try the tag.
                        sSelectText = frmFolderList.cacheFolderList[nCachePos].sflFavorite[iIndex].sFolder.Trim();
                    }
                }
                //ダイアログ履歴
                if (sSelectText.Length == 0 && sMenuTag.Length > "MENU_TEXT_DIALOG_HISTORY_".Length) {
                    if (sMenuTag.Substring(0, "MENU_TEXT_DIALOG_HISTORY_".Length).CompareTo("MENU_TEXT_DIALOG_HISTORY_") == 0) {
                        int iIndex = 0;
                        // MENU_TEXT_DIALOG_HISTORY_5 selects entry 5 of the cached history data,
                        // sflData.
                        if (int.TryParse(sMenuTag.Substring("MENU_TEXT_DIALOG_HISTORY_".Length), out iIndex)) {
                            sSelectText = frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].sFolder.Trim();
                        }
                    }
                    // For a group submenu tag, the text after the first 35 characters (the length
                    // of MENU_TEXT_DIALOG_HISTORY_GROUP_SUB_) is parsed. A plain history tag such
                    // as MENU_TEXT_DIALOG_HISTORY_5 is only 26 characters long and never reaches
                    // this lookup.
                    if (sSelectText.Length == 0 && sMenuTag.Length > "MENU_TEXT_DIALOG_HISTORY_GROUP_SUB_".Length) {
                        int iIndex = 0;
                        // The parsed index must lie between 0 and the last position of sflData;
                        // otherwise nothing is selected and the tag falls through to the later
                        // blocks.
                        if (int.TryParse(sMenuTag.Substring("MENU_TEXT_DIALOG_HISTORY_GROUP_SUB_".Length), out iIndex) && iIndex >= 0 && iIndex < frmFolderList.cacheFolderList[nCachePos].sflData.Length) {
                            sSelectText = frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].sFolder.Trim();
                        }
                    }
                }
                // Explorer entries come from the static frmContextMenu.sExplolerPath list and are
                // used as stored, without trimming.
                if (sSelectText.Length == 0 && sMenuTag.Length > "MENU_TEXT_EXPLOLER_FOLDER_".Length && sMenuTag.Substring(0, "MENU_TEXT_EXPLOLER_FOLDER_".Length).CompareTo("MENU_TEXT_EXPLOLER_FOLDER_") == 0) {
                    int iIndex = 0;
                    if (int.TryParse(sMenuTag.Substring("MENU_TEXT_FAVORITE_FOLDER_".Length), out iIndex)) {
                        sSelectText = frmContextMenu.sExplolerPath[iIndex];
                    }
                }
                // MENU_TEXT_SELECT tags carry the target path itself after the prefix, so
                // MENU_TEXT_SELECTC:\Data moves to C:\Data. This branch calls MoveFolder directly
                // and leaves sSelectText empty, so control then continues into the label
                // comparisons and finally the context menu update.
                if (sSelectText.Length == 0 && sMenuTag.Length > "MENU_TEXT_SELECT".Length && sMenuTag.Substring(0, "MENU_TEXT_SELECT".Length).CompareTo("MENU_TEXT_SELECT") == 0) {
                    //選択用フォルダ
                    int iPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iPos >= 0 && frmFolderList.folderListManager[iPos].fFolderListParts != null) {

                        string sPath = sMenuTag.Substring("MENU_TEXT_SELECT".Length);
                        // MoveFolder receives the owning program's nProgramType from the same
                        // manager entry.
                        MoveFolder(sPath, frmFolderList.folderListManager[iPos].nProgramType);
                    }
                }
                // A folder resolved from any prefixed tag ends the call here: MoveFolder runs and
                // the method returns, skipping the label branches and the context menu update. If
                // no manager entry is found, control falls through to the label comparisons
                // instead.
                if (sSelectText.Length > 0) {
                    int iPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iPos >= 0 && frmFolderList.folderListManager[iPos].fFolderListParts != null) {
                        MoveFolder(sSelectText, frmFolderList.folderListManager[iPos].nProgramType);
                        return;
                    }
                }

                //お気に入りフォルダの整理
                if (sMenuText.CompareTo("お気に入りフォルダの整理(O)...") == 0) {
                    // Tab 7 is stored in the shared settings before the dialog returned by
                    // frmSettingDailog.Instance() is shown.
                    Program.settingData.nSelectTab = 7;
                    // タスクトレイの「設定」と同じく、前回の対象プログラム・URLを残さない
                    MainForm.sSettingProgramPath = "";
                    MainForm.sSettingDefaultUrl = "";
                    frmSettingDailog.Instance().Show();
                }
                //タイトル
                else if (sMenuText.CompareTo("タイトル(&W)") == 0) {
                    // Flips the title display flag, copies the new state into Program.settingData,
                    // and then applies it with SetCtrlTitle.
                    if (bViewWndTitle) {
                        bViewWndTitle = false;
                    }
                    else {
                        bViewWndTitle = true;
                    }
                    Program.settingData.bViewWndTitle = bViewWndTitle;
                    SetCtrlTitle(bViewWndTitle);
                }
                //ツールバー
                else if (sMenuText.CompareTo("ツールバー(&T)") == 0 || sMenuText.CompareTo("ツールバー(&T)") == 0) {
                    if (bViewToolbar) {
                        bViewToolbar = false;
                    }
                    else {
                        bViewToolbar = true;
                    }
                    Program.settingData.bViewToolbar = bViewToolbar;
                    SetWindowLayout();
                }
                //検索ボックス
                else if (sMenuText.CompareTo("検索ボックス(&S)") == 0 || sMenuText.CompareTo("検索ボックス(&S)") == 0) {
                    if (bViewSearchBox) {
                        bViewSearchBox = false;
                    }
                    else {
                        bViewSearchBox = true;
                    }
                    Program.settingData.bViewSearchBox = bViewSearchBox;
                    SetWindowLayout();
                }
                //ステータスバー
                else if (sMenuText.CompareTo("ステータスバー(&B)") == 0) {
                    if (bViewStatusLabel) {
                        bViewStatusLabel = false;
                    }
                    else {
                        bViewStatusLabel = true;
                    }
                    Program.settingData.bViewStatusLabel = bViewStatusLabel;
                    SetWindowLayout();
                }
                //プログラム
                //フォルダ
                //前回使用日時
                //URL
                //順位
                else if (sMenuText.CompareTo("プログラム(&P)") == 0 || sMenuText.CompareTo("フォルダ(&F)") == 0 || sMenuText.CompareTo("前回使用日時(&D)") == 0 || sMenuText.CompareTo("URL(&U)") == 0 || sMenuText.CompareTo("順位(&O)") == 0) {
                    // The five column labels share one branch. The tag holds the column number,
                    // which becomes the entry's nSortColumn before the list is rebuilt; a tag that
                    // is not a number changes nothing.
                    int iValue = 0;
                    if (int.TryParse(sMenuTag, out iValue)) {
                        int iPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                        if (iPos >= 0 && frmFolderList.folderListManager[iPos].fFolderListParts != null) {
                            frmFolderList.folderListManager[iPos].nSortColumn = iValue;
                            UpdateFolderList(frmFolderList.folderListManager[iPos].fFolderListParts.Handle);
                        }
                    }
                }
                //昇順
                else if (sMenuText.CompareTo("昇順(&A)") == 0) {
                    // Ascending and descending only set bSortAsc on this form and rebuild, so the
                    // sort column stays as chosen. bSortAsc also decides how a focused row maps
                    // back to sflData in the item commands further down.
                    int iPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iPos >= 0 && frmFolderList.folderListManager[iPos].fFolderListParts != null) {
                        bSortAsc = true;
                        UpdateFolderList(frmFolderList.folderListManager[iPos].fFolderListParts.Handle);
                    }
                }
                //降順
                else if (sMenuText.CompareTo("降順(&Z)") == 0) {
                    int iPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iPos >= 0 && frmFolderList.folderListManager[iPos].fFolderListParts != null) {
                        bSortAsc = false;
                        UpdateFolderList(frmFolderList.folderListManager[iPos].fFolderListParts.Handle);
                    }
                }
                //縮小版
                //並べて表示
                //アイコン
                //一覧
                //一覧・グループ解除
                //詳細
                else if (sMenuText.CompareTo("縮小版(&H)") == 0 || sMenuText.CompareTo("並べて表示(&S)") == 0 || sMenuText.CompareTo("アイコン(&N)") == 0 || sMenuText.CompareTo("一覧(&L)") == 0 || sMenuText.CompareTo("一覧・グループ解除(&L)") == 0 || sMenuText.CompareTo("詳細(&D)") == 0) {
                    // The six view labels map to nViewType: thumbnails 4, tiles 3, icons 0, both
                    // list labels 1, and details 2. The value is stored on this form and in the
                    // settings before the entry lookup, so it changes even when no entry is found.
                    if (sMenuText.CompareTo("縮小版(&H)") == 0) {
                        nViewType = 4;
                    }
                    else if (sMenuText.CompareTo("並べて表示(&S)") == 0) {
                        nViewType = 3;
                    }
                    else if (sMenuText.CompareTo("アイコン(&N)") == 0) {
                        nViewType = 0;
                    }
                    else if (sMenuText.CompareTo("一覧(&L)") == 0 || sMenuText.CompareTo("一覧・グループ解除(&L)") == 0) {
                        nViewType = 1;
                    }
                    else if (sMenuText.CompareTo("詳細(&D)") == 0) {
                        nViewType = 2;
                    }
                    Program.settingData.nViewType = nViewType;
                    int iPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iPos >= 0 && frmFolderList.folderListManager[iPos].fFolderListParts != null) {
                        // Choosing list view (1) turns grouping off for this entry. The off state
                        // is copied into the first ProgramSetting whose path equals the entry's
                        // path, and the current splitter width is saved before ViewGroupList and
                        // SetWindowLayout redraw.
                        if (nViewType == 1) {
                            //グループ解除
                            frmFolderList.folderListManager[iPos].fFolderListParts.bFolderGroupView = false;
                            for (int f1 = 0; f1 < Program.settingData.ProgramSetting.Length; f1++) {
                                if (Program.settingData.ProgramSetting[f1].sProgramPath.CompareTo(frmFolderList.folderListManager[iPos].sProgramPath) == 0) {
                                    Program.settingData.ProgramSetting[f1].bFolderGroupView = frmFolderList.folderListManager[iPos].fFolderListParts.bFolderGroupView;
                                    break;
                                }
                            }
                            // A zero splitter distance is not stored, so a collapsed pane never
                            // overwrites the remembered group list width.
                            if (splitContainerFolderList.SplitterDistance > 0) {
                                frmFolderList.folderListManager[iPos].fFolderListParts.nGroupListWidth = splitContainerFolderList.SplitterDistance;
                            }
                            ViewGroupList(iPos, true);
                            SetWindowLayout();
                        }
                        // Every view change ends with a rebuild, whether or not the grouping block
                        // above ran.
                        UpdateFolderList(frmFolderList.folderListManager[iPos].fFolderListParts.Handle);
                    }
                }
                //フォルダ名
                //パス
                else if (sMenuText.CompareTo("フォルダ名(&F)") == 0 || sMenuText.CompareTo("パス(&P)") == 0) {
                    // Chooses between folder names and full paths for the rows. This is one global
                    // setting, and only this window's list is rebuilt to show it.
                    if (sMenuText.CompareTo("フォルダ名(&F)") == 0) {
                        Program.settingData.bDisplayFolderPath = false;
                    }
                    else {
                        Program.settingData.bDisplayFolderPath = true;
                    }
                    int iPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iPos >= 0 && frmFolderList.folderListManager[iPos].fFolderListParts != null) {
                        UpdateFolderList(frmFolderList.folderListManager[iPos].fFolderListParts.Handle);
                    }
                }
                //グループリスト表示
                else if (sMenuText.CompareTo("グループリスト表示(&V)") == 0) {
                    int iPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iPos >= 0 && frmFolderList.folderListManager[iPos].fFolderListParts != null) {
                        // Toggles the group list pane for this entry, mirrors the new state into
                        // the global setting, and lets ViewGroupList show or hide the pane.
                        if (frmFolderList.folderListManager[iPos].fFolderListParts.bGroupListView) {
                            frmFolderList.folderListManager[iPos].fFolderListParts.bGroupListView = false;
                        }
                        else {
                            frmFolderList.folderListManager[iPos].fFolderListParts.bGroupListView = true;
                        }
                        Program.settingData.bGroupListView = frmFolderList.folderListManager[iPos].fFolderListParts.bGroupListView;
                        ViewGroupList(iPos, true);
                    }
                }
                //なし
                //グループ別
                //最終使用日時
                //URL別
                else if (sMenuText.CompareTo("なし(&N)") == 0 || sMenuText.CompareTo("グループ別(&G)") == 0 || sMenuText.CompareTo("最終使用日時(&D)") == 0 || sMenuText.CompareTo("URL別(&U)") == 0) {
                    // Group-by choices: by group sets nFolderGroupType to 0, by last used time to
                    // 4, and by URL to 3. Choosing none only clears bFolderGroupView and keeps the
                    // previous type in the entry.
                    int iIndex = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iIndex >= 0 && frmFolderList.folderListManager[iIndex].fFolderListParts != null) {
                        if (sMenuText.CompareTo("グループ別(&G)") == 0) {
                            frmFolderList.folderListManager[iIndex].fFolderListParts.bFolderGroupView = true;
                            frmFolderList.folderListManager[iIndex].nFolderGroupType = 0;
                        }
                        else if (sMenuText.CompareTo("最終使用日時(&D)") == 0) {
                            frmFolderList.folderListManager[iIndex].fFolderListParts.bFolderGroupView = true;
                            frmFolderList.folderListManager[iIndex].nFolderGroupType = 4;
                        }
                        else if (sMenuText.CompareTo("URL別(&U)") == 0) {
                            frmFolderList.folderListManager[iIndex].fFolderListParts.bFolderGroupView = true;
                            frmFolderList.folderListManager[iIndex].nFolderGroupType = 3;
                        }
                        else {
                            frmFolderList.folderListManager[iIndex].fFolderListParts.bFolderGroupView = false;
                        }

                        //グループ表示モードの場合、一覧表示は禁止
                        if (frmFolderList.folderListManager[iIndex].fFolderListParts.bFolderGroupView && Program.settingData.nViewType == 1) {
                            // The check reads the global Program.settingData.nViewType, and when
                            // grouping is on it switches both this form's field and the setting
                            // from list (1) to details (2).
                            nViewType = 2;
                            Program.settingData.nViewType = nViewType;
                        }

                        // Only the first ProgramSetting whose path equals the entry's path
                        // exactly, case included, receives the group type and flag. A program with
                        // no matching setting keeps nothing.
                        for (int f1 = 0; f1 < Program.settingData.ProgramSetting.Length; f1++) {
                            if (Program.settingData.ProgramSetting[f1].sProgramPath.CompareTo(frmFolderList.folderListManager[iIndex].sProgramPath) == 0) {
                                Program.settingData.ProgramSetting[f1].nFolderGroupType = frmFolderList.folderListManager[iIndex].nFolderGroupType;
                                Program.settingData.ProgramSetting[f1].bFolderGroupView = frmFolderList.folderListManager[iIndex].fFolderListParts.bFolderGroupView;
                                break;
                            }
                        }

                        // The list is rebuilt first, and then the group pane is redrawn for the
                        // same entry.
                        UpdateFolderList(frmFolderList.folderListManager[iIndex].fFolderListParts.Handle);
                        ViewGroupList(iIndex, true);
                    }
                }
                //グループ昇順
                //グループ降順
                else if (sMenuText.CompareTo("グループ昇順(&A)") == 0 || sMenuText.CompareTo("グループ降順(&Z)") == 0) {
                    // The group sort order changes only while grouping is on: 0 for ascending, 1
                    // for descending. The value is kept in three places, the manager entry, the
                    // form held by that entry and the matching ProgramSetting, and all three are
                    // written before the rebuild.
                    int iPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iPos >= 0 && frmFolderList.folderListManager[iPos].fFolderListParts != null) {
                        if (frmFolderList.folderListManager[iPos].fFolderListParts.bFolderGroupView) {
                            if (sMenuText.CompareTo("グループ昇順(&A)") == 0) {
                                frmFolderList.folderListManager[iPos].nGroupSort = 0;
                            }
                            else {
                                frmFolderList.folderListManager[iPos].nGroupSort = 1;
                            }
                            frmFolderList.folderListManager[iPos].fFolderListParts.nGroupSort = frmFolderList.folderListManager[iPos].nGroupSort;
                            for (int f1 = 0; f1 < Program.settingData.ProgramSetting.Length; f1++) {
                                if (Program.settingData.ProgramSetting[f1].sProgramPath.CompareTo(frmFolderList.folderListManager[iPos].sProgramPath) == 0) {
                                    Program.settingData.ProgramSetting[f1].nGroupSort = frmFolderList.folderListManager[iPos].nGroupSort;
                                    break;
                                }
                            }
                            UpdateFolderList(frmFolderList.folderListManager[iPos].fFolderListParts.Handle);
                        }
                    }
                }
                //通常
                //全て表示
                //通常
                //URLが一致
                //プログラムが一致
                //全て表示
                else if (sMenuText.CompareTo("通常(&N)") == 0 || sMenuText.CompareTo("全て表示(&A)") == 0 || sMenuText.CompareTo("通常(&N)") == 0 || sMenuText.CompareTo("URLが一致(&U)") == 0 || sMenuText.CompareTo("プログラムが一致(&P)") == 0 || sMenuText.CompareTo("全て表示(&A)") == 0) {
                    // The filter labels carry the combo index in their tag. A numeric tag from 0
                    // up to one less than the combo's item count selects that item; any other tag
                    // is ignored.
                    int iValue = 0;
                    if (int.TryParse(sMenuTag, out iValue)) {
                        if (iValue >= 0 && iValue < toolStripComboFilter.Items.Count) {
                            toolStripComboFilter.SelectedIndex = iValue;
                        }
                    }
                }
                //検索
                else if (sMenuText.CompareTo("検索(&S)") == 0) {
                    int iPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iPos >= 0 && frmFolderList.folderListManager[iPos].fFolderListParts != null) {
                        // The owning form is activated only while it is visible, before focus
                        // moves to the search box or its popup.
                        if (frmFolderList.folderListManager[iPos].fFolderListParts.Visible) {
                            frmFolderList.folderListManager[iPos].fFolderListParts.Activate();
                        }
                        // 検索ボックスが検索ボタンに畳まれている時はボタンと同じくポップアップを開く (開いていればフォーカスのみ)
                        if (toolStripSearchButton.Visible) {
                            if (cbSearchWordWnd.Visible) cbSearchWordWnd.Focus(); else toolStripSearchButton.PerformClick();
                        } else {
                            toolStripComboSearchWord.Focus();
                        }
                    }
                }
                //URLルールなし
                else if (sMenuTag.CompareTo("URLルールなし") == 0) {
                    // This branch matches on the tag, not the label, and flips the entry's
                    // bUrlRuleCheck before the list is rebuilt.
                    int iPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iPos >= 0 && frmFolderList.folderListManager[iPos].fFolderListParts != null) {
                        if (frmFolderList.folderListManager[iPos].bUrlRuleCheck) {
                            frmFolderList.folderListManager[iPos].bUrlRuleCheck = false;
                        }
                        else {
                            frmFolderList.folderListManager[iPos].bUrlRuleCheck = true;
                        }
                        UpdateFolderList(frmFolderList.folderListManager[iPos].fFolderListParts.Handle);
                    }
                }
                //ルール追加
                else if (sMenuText.CompareTo("ルール追加(&A)...") == 0) {
                    // The wait cursor covers the lookup and the opening of tab 8. The entry's
                    // current URL is passed as the default and the program path is cleared.
                    Cursor = Cursors.WaitCursor;
                    int iIndex = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iIndex >= 0 && frmFolderList.folderListManager[iIndex].fFolderListParts != null) {
                        Program.settingData.nSelectTab = 8;
                        MainForm.sSettingProgramPath = "";
                        MainForm.sSettingDefaultUrl = frmFolderList.folderListManager[iIndex].sUrlString;
                        frmSettingDailog.Instance().Show();
                    }
                    Cursor = Cursors.Default;
                }
                //前回のウィンドウ位置
                //ダイアログ下
                //ダイアログ右
                //ダイアログ左
                //ダイアログ上
                else if (sMenuText.CompareTo("前回のウィンドウ位置(&F)") == 0 || sMenuText.CompareTo("ダイアログ下(&B)") == 0 || sMenuText.CompareTo("ダイアログ右(&R)") == 0 || sMenuText.CompareTo("ダイアログ左(&L)") == 0 || sMenuText.CompareTo("ダイアログ上(&T)") == 0) {
                    // Every docking label first turns joining on. The previous-position label
                    // turns it off again further down once the entry is found; if no entry is
                    // found, joining stays on.
                    bJoinDialog = true;
                    Program.settingData.bJoinDialog = bJoinDialog;
                    int iIndex = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iIndex >= 0 && frmFolderList.folderListManager[iIndex].fFolderListParts != null) {
                        // Sizes start at -1 and stay -1 if GetWindowRect fails on the base window.
                        // Otherwise they come from the base window's rectangle when that window
                        // exists, or from this form's own size when it does not.
                        int iWidth = -1;
                        int iHeight = -1;
                        if (frmFolderList.folderListManager[iIndex].hFolderListBase != IntPtr.Zero) {
                            clsWinAPI.RECT rect1;
                            if (clsWinAPI.GetWindowRect(frmFolderList.folderListManager[iIndex].hFolderListBase, out rect1) != 0) {
                                // For a rectangle with left 100 and right 500 the width is 400;
                                // the height is worked out the same way from top and bottom.
                                iWidth = rect1.right - rect1.left;
                                iHeight = rect1.bottom - rect1.top;
                            }
                        }
                        else {
                            iWidth = Width;
                            iHeight = Height;
                        }
                        // Dock sides map to nJoinPos: left 0, top 1, right 2, bottom 3. Left and
                        // right fix the width at 300 and keep the height, while top and bottom
                        // replace only the height with PROGRAM_TITLE_WIDTH_MAX.
                        if (sMenuText.CompareTo("前回のウィンドウ位置(&F)") == 0) {
                            bJoinDialog = false;
                            Program.settingData.bJoinDialog = bJoinDialog;
                        }
                        else if (sMenuText.CompareTo("ダイアログ下(&B)") == 0) {
                            nJoinPos = 3;
                            Program.settingData.nJoinPos = nJoinPos;
                            iHeight = PROGRAM_TITLE_WIDTH_MAX;
                        }
                        else if (sMenuText.CompareTo("ダイアログ右(&R)") == 0) {
                            nJoinPos = 2;
                            Program.settingData.nJoinPos = nJoinPos;
                            iWidth = 300;
                        }
                        else if (sMenuText.CompareTo("ダイアログ左(&L)") == 0) {
                            nJoinPos = 0;
                            Program.settingData.nJoinPos = nJoinPos;
                            iWidth = 300;
                        }
                        else if (sMenuText.CompareTo("ダイアログ上(&T)") == 0) {
                            nJoinPos = 1;
                            Program.settingData.nJoinPos = nJoinPos;
                            iHeight = PROGRAM_TITLE_WIDTH_MAX;
                        }
                        // No resize happens for the previous-position choice. Otherwise the base
                        // window is resized through SetWindowPos with the Win32 no-move flag
                        // 0x0002, so the zero coordinates are ignored; without a base window this
                        // form's Width and Height are set, each only if it differs.
                        if (sMenuText.CompareTo("前回のウィンドウ位置(&F)") != 0) {
                            if (frmFolderList.folderListManager[iIndex].hFolderListBase != IntPtr.Zero) {
                                clsWinAPI.SetWindowPos(frmFolderList.folderListManager[iIndex].hFolderListBase, 0, 0, 0, iWidth, iHeight, 0x0002);
                            }
                            else {
                                if (Width != iWidth) {
                                    Width = iWidth;
                                }
                                if (Height != iHeight) {
                                    Height = iHeight;
                                }
                            }
                        }
                        // Command 5001 is posted to this form's own handle, so it is handled after
                        // this method returns rather than inside it.
                        clsWinAPI.PostMessage(Handle, clsWinAPI.WM_COMMAND, 5001, IntPtr.Zero);
                    }
                }
                //移動
                else if (sMenuText.CompareTo("移動(&M)") == 0) {
                    int iIndex = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iIndex >= 0 && frmFolderList.folderListManager[iIndex].fFolderListParts != null) {
                        IntPtr hWnd = frmFolderList.folderListManager[iIndex].hFolderListBase;
                        if (frmFolderList.folderListManager[iIndex].hFolderListBase == IntPtr.Zero) {
                            hWnd = Handle;
                        }
                        // The move starts on the base window, or on this form when there is none.
                        // Message 0xa1 with 2 is the Win32 non-client left-button-down on the
                        // caption and is sent synchronously; the posted system command 0xf010 then
                        // starts the window move.
                        clsWinAPI.SetForegroundWindow(hWnd);
                        clsWinAPI.SendMessage(hWnd, 0xa1, 2, 0);
                        clsWinAPI.PostMessage(hWnd, clsWinAPI.WM_SYSCOMMAND, 0xf010, 0);
                    }
                }
                //サイズ変更
                else if (sMenuText.CompareTo("サイズ変更(&S)") == 0) {
                    int iIndex = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iIndex >= 0 && frmFolderList.folderListManager[iIndex].fFolderListParts != null) {
                        IntPtr hWnd = frmFolderList.folderListManager[iIndex].hFolderListBase;
                        if (frmFolderList.folderListManager[iIndex].hFolderListBase == IntPtr.Zero) {
                            hWnd = Handle;
                        }
                        // Sizing uses the same window choice. The system command 0xf008 is the
                        // Win32 size command with 8 in its low bits, which selects the
                        // bottom-right corner as the edge to drag.
                        clsWinAPI.SetForegroundWindow(hWnd);
                        clsWinAPI.PostMessage(hWnd, clsWinAPI.WM_SYSCOMMAND, 0xf008, 0);
                    }
                }
                //URL取得チェック
                else if (sMenuText.CompareTo("URL取得チェック(&U)...") == 0) {
                    int iIndex = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iIndex >= 0 && frmFolderList.folderListManager[iIndex].fFolderListParts != null) {
                        // bFlag records whether the message window already existed. Only a newly
                        // created one is shown with this form as owner, and only then may the base
                        // window be raised first.
                        bool bFlag = true;
                        if (fGetUrlMessage == null) {
                            fGetUrlMessage = new frmGetUrlMessage();
                            bFlag = false;
                        }
                        if (Visible) {
                            // When this form is visible the message window is centred on it. A
                            // form at Left 100 with Width 400 and a 200-wide message gives Left
                            // 100 + (400 - 200) / 2 = 200; Top is worked out the same way from the
                            // heights.
                            fGetUrlMessage.Left = Left + ((Width - fGetUrlMessage.Width) / 2);
                            fGetUrlMessage.Top = Top + ((Height - fGetUrlMessage.Height) / 2);
                        }
                        else {
                            clsWinAPI.RECT rect1;
                            // While this form is hidden, the message window is centred
                            // horizontally under the file dialog, 10 pixels below its bottom edge.
                            // If the dialog rectangle cannot be read, it uses half the leftover
                            // width and height of the working area found from the saved window
                            // position, or stays at 0,0 if that lookup also fails.
                            if (clsWinAPI.GetWindowRect(frmFolderList.folderListManager[iIndex].hDialog, out rect1) != 0) {
                                fGetUrlMessage.Left = rect1.left + (((rect1.right - rect1.left) - fGetUrlMessage.Width) / 2);
                                fGetUrlMessage.Top = rect1.bottom + 10;
                            }
                            else {
                                fGetUrlMessage.Left = 0;
                                fGetUrlMessage.Top = 0;
                                Rectangle rect2;
                                if (frmFolderList.GetOnScreenWorkingArea(Program.settingData.nLeft, Program.settingData.nTop, Program.settingData.nWidth, Program.settingData.nHeight, out rect2)) {
                                    fGetUrlMessage.Left = (rect2.Width - fGetUrlMessage.Width) / 2;
                                    fGetUrlMessage.Top = (rect2.Height - fGetUrlMessage.Height) / 2;
                                }
                            }
                        }
                        // The texts and buttons are set on every call, so a reused window shows
                        // the current program. The entry's program path and base window handle are
                        // handed to the message window.
                        fGetUrlMessage.bUserMove = false;
                        fGetUrlMessage.lblMessage1.Text = MainForm.GetFolderMenuLabel(frmFolderList.folderListManager[iIndex].sProgramPath, Program.settingData.bShortPath, Program.settingData.nShortPathLen) + " からURLを取得できるか";
                        fGetUrlMessage.lblMessage2.Text = "確認しますか？";
                        fGetUrlMessage.btnYes.Text = "OK";
                        fGetUrlMessage.btnNo.Text = "キャンセル";
                        fGetUrlMessage.bCancelButton = true;
                        fGetUrlMessage.sProgramPath = frmFolderList.folderListManager[iIndex].sProgramPath;
                        fGetUrlMessage.hFolderListBase = frmFolderList.folderListManager[iIndex].hFolderListBase;
                        if (!bFlag) {
                            // A new message window is preceded by raising the base window and
                            // placing it topmost (-1) with flags 0x0043, which keep its position
                            // and size and show it.
                            if (Visible && frmFolderList.folderListManager[iIndex].hFolderListBase != IntPtr.Zero) {
                                clsWinAPI.SetForegroundWindow(frmFolderList.folderListManager[iIndex].hFolderListBase);
                                clsWinAPI.SetWindowPos(frmFolderList.folderListManager[iIndex].hFolderListBase, -1, 0, 0, 0, 0, 0x0043);
                            }
                            fGetUrlMessage.Show(this);
                            fGetUrlMessage.Activate();
                        }
                        else {
                            fGetUrlMessage.Show();
                            fGetUrlMessage.Activate();
                        }
                    }
                    // bGetUrlFlag is cleared for any found entry, even one whose form reference is
                    // null and for which no window was shown.
                    if (iIndex >= 0) {
                        frmFolderList.folderListManager[iIndex].bGetUrlFlag = false;
                    }
                }
                //プログラム設定
                else if (sMenuText.CompareTo("プログラム設定(&P)...") == 0) {
                    Cursor = Cursors.WaitCursor;
                    int iPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iPos >= 0 && frmFolderList.folderListManager[iPos].fFolderListParts != null) {
                        // Tab 5 opens with the entry's program path, and the default URL is
                        // cleared, so a URL left by the rule command is not carried into this
                        // dialog.
                        Program.settingData.nSelectTab = 5;
                        MainForm.sSettingProgramPath = frmFolderList.folderListManager[iPos].sProgramPath;
                        MainForm.sSettingDefaultUrl = "";
                        frmSettingDailog.Instance().Show();
                    }
                    Cursor = Cursors.Default;
                }
                //除外プログラム
                else if (sMenuText.CompareTo("除外プログラム(&D)") == 0) {
                    int iPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iPos >= 0 && frmFolderList.folderListManager[iPos].fFolderListParts != null) {
                        // The base window is raised and made topmost (-1) while the confirmation
                        // box is open, and it is set back with -2 once the box closes.
                        if (frmFolderList.folderListManager[iPos].hFolderListBase != IntPtr.Zero) {
                            clsWinAPI.SetForegroundWindow(frmFolderList.folderListManager[iPos].hFolderListBase);
                            clsWinAPI.SetWindowPos(frmFolderList.folderListManager[iPos].hFolderListBase, -1, 0, 0, 0, 0, 0x0043);
                        }
                        DialogResult result1 = MessageBox.Show(this, frmFolderList.folderListManager[iPos].sProgramPath + "をフォルダの足あとの対象外とします。" + Environment.NewLine + "よろしいですか？", "除外プログラム", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        if (frmFolderList.folderListManager[iPos].hFolderListBase != IntPtr.Zero) {
                            clsWinAPI.SetWindowPos(frmFolderList.folderListManager[iPos].hFolderListBase, -2, 0, 0, 0, 0, 0x0043);
                            // Program types 20, 30, 40 to 44, SEARCH_WORD_WIDTH_MIN and 60 also
                            // get their hDialog window set back to non-topmost; other types leave
                            // it as it is.
                            switch (frmFolderList.folderListManager[iPos].nProgramType) {
                                case 20:
                                case 30:
                                case 40:
                                case 41:
                                case 42:
                                case 43:
                                case 44:
                                case SEARCH_WORD_WIDTH_MIN:
                                case 60:
                                    clsWinAPI.SetWindowPos(frmFolderList.folderListManager[iPos].hDialog, -2, 0, 0, 0, 0, 0x0043);
                                    break;
                            }
                        }
                        // On a child folder list with Program.nOsVersion 4 or 5, the owning form
                        // is activated again, if visible, after the message box closes.
                        if (bChildFolderList) {
                            if (Program.nOsVersion == 4 || Program.nOsVersion == 5) {
                                if (frmFolderList.folderListManager[iPos].fFolderListParts.Visible) {
                                    frmFolderList.folderListManager[iPos].fFolderListParts.Activate();
                                }
                            }
                        }
                        // On OK the list leaves virtual mode and is emptied before command 30 is
                        // posted to the main folder list window with this handle. On cancel the
                        // method returns at once and skips the context menu update.
                        if (result1 == DialogResult.OK) {
                            lstFolderList.VirtualMode = false;
                            lstFolderList.Items.Clear();
                            clsWinAPI.PostMessage(Program.hFolderList, clsWinAPI.WM_COMMAND, 30, Handle);
                        }
                        else {
                            return;
                        }
                    }
                }
                //プログラム情報
                else if (sMenuText.CompareTo("プログラム情報(&I)...") == 0) {
                    // Program information is shown using this window's title text and its current
                    // status bar text.
                    frmFolderList.ShowProgramInfo(Handle, toolStripTextProgramTitle.Text, StatusBarLabel.Text);
                }
                //ヘルプ
                else if (sMenuText.CompareTo("ヘルプ(&H)") == 0) {
                    // Help is requested by posting command 100 to the main form, with the folder
                    // list help key index as the last parameter.
                    clsWinAPI.PostMessage(MainForm.hMainForm, clsWinAPI.WM_COMMAND, 100, MainForm.HELP_KEYINDEX_FOLDER_LIST);
                }
                //閉じる
                else if (sMenuText.CompareTo("閉じる(&C)") == 0) {
                    int iPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iPos >= 0 && frmFolderList.folderListManager[iPos].fFolderListParts != null) {
                        // bFormShow is cleared before close command 4200 is posted, so the flag is
                        // already false when the posted command is handled.
                        bFormShow = false;
                        clsWinAPI.PostMessage(Handle, clsWinAPI.WM_COMMAND, 4200, IntPtr.Zero);
                    }
                }
                //Enter
                else if (sMenuText.CompareTo("Enter(&O)") == 0) {
                    // Enter is simulated by posting key down and key up for 0x0d, the Enter key
                    // code, to this form. The method then returns without updating the context
                    // menu.
                    clsWinAPI.PostMessage(Handle, clsWinAPI.WM_KEYDOWN, 0x0d, 0);
                    clsWinAPI.PostMessage(Handle, clsWinAPI.WM_KEYUP, 0x0d, 0);
                    return;
                }
                else if (sMenuText.CompareTo("エクスプローラ(&X)") == 0) {
                    // The focused item must exist and lie inside the item count. Rows map to
                    // sflData directly when sorted ascending; descending reverses them, so with 10
                    // entries row 2 becomes 10 - 2 - 1 = 7.
                    if (lstFolderList.FocusedItem != null && lstFolderList.FocusedItem.Index >= 0 && lstFolderList.FocusedItem.Index < lstFolderList.Items.Count) {
                        int iIndex = lstFolderList.FocusedItem.Index;
                        int iPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                        if (iPos >= 0 && frmFolderList.folderListManager[iPos].fFolderListParts != null) {
                            if (bSortAsc == false) {
                                iIndex = frmFolderList.cacheFolderList[nCachePos].sflData.Length - lstFolderList.FocusedItem.Index - 1;
                            }
                        }
                        // The folder opens through Program.RunExplorerProcess using the tree and
                        // normal-window settings, and the method returns without updating the
                        // context menu.
                        Program.RunExplorerProcess(frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].sFolder, Program.settingData.bTreeShow, Program.settingData.bNormalWindow);
                    }
                    return;
                }
                else if (sMenuText.CompareTo("縮小版を最新の情報に更新(&F)") == 0) {
                    if (lstFolderList.FocusedItem != null && lstFolderList.FocusedItem.Index >= 0 && lstFolderList.FocusedItem.Index < lstFolderList.Items.Count) {
                        // iListIndex keeps the ListView row while iIndex becomes the matching
                        // sflData position. iOldIndex holds the previous icon, so the end of the
                        // branch can tell whether anything changed.
                        int iListIndex = lstFolderList.FocusedItem.Index;
                        int iIndex = iListIndex;

                        int iPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                        if (iPos >= 0 && frmFolderList.folderListManager[iPos].fFolderListParts != null) {
                            if (bSortAsc == false) {
                                iIndex = frmFolderList.cacheFolderList[nCachePos].sflData.Length - lstFolderList.FocusedItem.Index - 1;
                            }
                        }
                        int iOldIndex = frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nIconIndex;
                        // A folder that no longer exists gets the favorite icon for its history
                        // position when its type is 9. Any other type gets the shared ignore icon
                        // with nIconType 1, which the status text later reports as an invalid
                        // folder.
                        if (Directory.Exists(frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].sFolder) == false) {
                            if (frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nFolderType == 9) {
                                int iPos2 = frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nFolderHistoryPos;
                                frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nIconIndex = frmFolderList.nFavariteFolderIconIndex[iPos2];
                            }
                            else {
                                frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nIconIndex = frmFolderList.nIgnoreIconFolderIndex;
                                frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nIconType = 1;
                            }
                        }
                        else {
                            string sJpegFile = frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].sFolder;
                            // The folder.jpg path avoids a doubled separator: C:\Photos gives
                            // C:\Photos\folder.jpg, while a root such as C:\ already ends in the
                            // separator and gives C:\folder.jpg.
                            string sFile2 = sJpegFile + Path.DirectorySeparatorChar + "folder.jpg";
                            if (sJpegFile.Length > 0) {
                                string sWk1 = sJpegFile.Substring(sJpegFile.Length - 1, 1);
                                if (sWk1.CompareTo(Path.DirectorySeparatorChar.ToString()) == 0) {
                                    sFile2 = sJpegFile + "folder.jpg";
                                }
                            }
                            bool bFolderJpgFile = File.Exists(sFile2);
                            System.Drawing.Icon icoIconImage;
                            // CreateThumbIcon is told whether folder.jpg exists. On success the
                            // icon is passed to AddThumbIcon and then disposed here.
                            if (frmFolderList.CreateThumbIcon(frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].sFolder, bFolderJpgFile, out icoIconImage)) {
                                AddThumbIcon(iIndex, frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].sFolder, icoIconImage);
                                icoIconImage.Dispose();
                                icoIconImage = null;
                            }
                            else {
                                //jpgファイル未対応分
                                if (frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nFolderType == 9) {
                                    int iPos2 = frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nFolderHistoryPos;
                                    frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nIconIndex = frmFolderList.nFavariteFolderIconIndex[iPos2];
                                }
                                else if (frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nFolderType == 4) {
                                    // Type 4 takes its folder group's icon and sets nIconType 4.
                                    // When GetFolderGroupPos returns a negative value, the icon is
                                    // left unchanged.
                                    int iPos2 = frmFolderList.GetFolderGroupPos(frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].sFolder);
                                    if (iPos2 >= 0) {
                                        frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nIconIndex = frmFolderList.nFolderGroupIconIndex[iPos2];
                                        frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nIconType = 4;
                                    }
                                }
                                else if (frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nFolderType == 3) {
                                    // Type 3 starts from the default folder icon and takes a
                                    // special folder's icon instead when a special folder path
                                    // matches exactly.
                                    frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nIconIndex = frmFolderList.nIconFolderIndex[0];
                                    frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nIconType = 3;
                                    for (int f1 = 0; f1 < frmFolderList.specialFolderList.Length; f1++) {
                                        if (frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].sFolder.CompareTo(frmFolderList.specialFolderList[f1].sFolderPath) == 0) {
                                            frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nIconIndex = frmFolderList.specialFolderList[f1].nIconIndex;
                                            break;
                                        }
                                    }
                                }
                                else {
                                    // Any other type falls back to the default folder icon with
                                    // nIconType 0, reported below as having no thumbnail image.
                                    frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nIconIndex = frmFolderList.nIconFolderIndex[0];
                                    frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nIconType = 0;
                                }
                            }
                        }
                        // If the icon index changed, the cached thumbnail is dropped.
                        // SearchIconCache gives the icon cache position, and the first
                        // Program.cacheThumbImage entry with that nListPos is removed by shifting
                        // later entries down and shrinking the array; with five entries and the
                        // match at 1, entries 2 to 4 move to 1 to 3 and the length becomes 4.
                        if (iOldIndex != frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nIconIndex) {
                            int iCachePos = -1;
                            bool bImageSet = false;
                            if (frmFolderList.SearchIconCache(frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].sFolder, out iCachePos, out bImageSet)) {
                                if (iCachePos >= 0) {
                                    int iThumbPos = -1;
                                    for (int f1 = 0; f1 < Program.cacheThumbImage.Length; f1++) {
                                        if (iCachePos == Program.cacheThumbImage[f1].nListPos) {
                                            iThumbPos = f1;
                                            break;
                                        }
                                    }
                                    if (iThumbPos >= 0) {
                                        for (int f1 = iThumbPos; f1 < Program.cacheThumbImage.Length - 1; f1++) {
                                            Program.cacheThumbImage[f1] = Program.cacheThumbImage[f1 + 1];
                                        }
                                        int iReSize = Program.cacheThumbImage.Length - 1;
                                        Array.Resize<Program.CacheThumbImage>(ref Program.cacheThumbImage, iReSize);
                                    }
                                }
                            }
                            // The row's image is updated in place and the list repainted.
                            // nIconType then picks the status text: 0 for no thumbnail image, 1
                            // for an invalid folder, and any other value for a successful update.
                            lstFolderList.Items[iListIndex].ImageIndex = frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nIconIndex;
                            lstFolderList.Refresh();
                            switch (frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].nIconType) {
                                case 0:
                                    StatusBarLabel.Text = frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].sFolder + " に 縮小版用の画像がありません";
                                    break;
                                case 1:
                                    StatusBarLabel.Text = frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].sFolder + " は無効なフォルダです";
                                    break;
                                default:
                                    StatusBarLabel.Text = frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].sFolder + " の縮小版を更新しました";
                                    break;
                            }
                            // While this form is hidden the status text is also shown through the
                            // main form's popup, positioned with the entry's dialog, base window
                            // and context menu.
                            if (Visible == false && StatusBarLabel.Text.Length > 0) {
                                MainForm.fPopupMessage.DisplayMessage(StatusBarLabel.Text, frmFolderList.folderListManager[iPos].hDialog, frmFolderList.folderListManager[iPos].hFolderListBase, Handle, frmFolderList.folderListManager[iPos].fFolderListParts.fContextMenu);
                            }
                        }
                        else {
                            // An unchanged icon index is reported as no change, with the same
                            // popup when the form is hidden.
                            StatusBarLabel.Text = frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].sFolder + " の変更はありませんでした";
                            if (Visible == false && StatusBarLabel.Text.Length > 0) {
                                MainForm.fPopupMessage.DisplayMessage(StatusBarLabel.Text, frmFolderList.folderListManager[iPos].hDialog, frmFolderList.folderListManager[iPos].hFolderListBase, Handle, frmFolderList.folderListManager[iPos].fFolderListParts.fContextMenu);
                            }
                        }
                    }
                }
                //パスとしてコピー
                else if (sMenuText.CompareTo("パスとしてコピー(&A)") == 0) {
                    // Uses the same row-to-data mapping as the other item commands and puts the
                    // folder on the clipboard as text. Without a focused item the status bar says
                    // nothing is selected; the method returns in both cases.
                    if (lstFolderList.FocusedItem != null) {
                        if (lstFolderList.FocusedItem.Index >= 0 && lstFolderList.FocusedItem.Index < lstFolderList.Items.Count) {
                            int iIndex = lstFolderList.FocusedItem.Index;
                            int iPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                            if (iPos >= 0 && frmFolderList.folderListManager[iPos].fFolderListParts != null) {
                                if (bSortAsc == false) {
                                    iIndex = frmFolderList.cacheFolderList[nCachePos].sflData.Length - lstFolderList.FocusedItem.Index - 1;
                                }
                            }
                            Clipboard.SetText(frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].sFolder.ToString());
                            StatusBarLabel.Text = frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].sFolder + " をクリップボードにコピーしました";
                        }
                    }
                    else {
                        StatusBarLabel.Text = "コピー対象が未選択です";
                    }
                    return;
                }
                //履歴から削除
                else if (sMenuText.CompareTo("履歴から削除(&D)...") == 0) {
                    if (lstFolderList.FocusedItem != null) {
                        int iPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                        if (iPos >= 0 && frmFolderList.folderListManager[iPos].fFolderListParts != null) {
                            if (lstFolderList.FocusedItem.Index >= 0 && lstFolderList.FocusedItem.Index < lstFolderList.Items.Count) {
                                int iIndex = lstFolderList.FocusedItem.Index;
                                if (bSortAsc == false) {
                                    iIndex = frmFolderList.cacheFolderList[nCachePos].sflData.Length - lstFolderList.FocusedItem.Index - 1;
                                }
                                // sFolderUpper is the upper-case form used to match FolderHistory
                                // folders regardless of case. A history entry is removed only if
                                // its folder matches and it also passes the filter of the list it
                                // was shown in.
                                string sFolder = frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].sFolder;
                                string sFolderUpper = frmFolderList.cacheFolderList[nCachePos].sflData[iIndex].sFolderUpper;
                                // Matching history positions are collected in nIndex, which starts
                                // with room for one and grows by 10 each time it fills, so after
                                // the first match its length is 11. It is trimmed to nCount after
                                // the loop.
                                int[] nIndex = new int[1];
                                int nCount = 0;
                                for (int f1 = 0; f1 < Program.settingData.FolderHistory.Length; f1++) {
                                    if (sFolderUpper.CompareTo(Program.settingData.FolderHistory[f1].sFolder.ToUpper()) == 0) {
                                        bool bUrlCheck = true;
                                        bool bProgramCheck = true;
                                        // Filter positions 1 and 2 require the URL to match. With
                                        // URL rules on, SearchUrlRule maps the history URL to a
                                        // rule's full URL, which must equal the list's rule
                                        // string; when no rule applies, or rules are off, the raw
                                        // URL must equal the list's URL.
                                        if (frmFolderList.cacheFolderList[nCachePos].nListFilterPos == 2 || frmFolderList.cacheFolderList[nCachePos].nListFilterPos == 1) {
                                            bUrlCheck = false;
                                            if (frmFolderList.cacheFolderList[nCachePos].bUrlRuleCheck) {
                                                string sUrlString = "";
                                                string sFullUrl = "";
                                                int iUrlLen = 0;
                                                bool bSubOver = false;
                                                frmFolderList.SearchUrlRule(Program.settingData.FolderHistory[f1].sUrl, out sUrlString, out sFullUrl, out iUrlLen, out bSubOver);
                                                if (sFullUrl.Length > 0) {
                                                    if (frmFolderList.cacheFolderList[nCachePos].sUrlRuleString.CompareTo(sFullUrl) == 0) {
                                                        bUrlCheck = true;
                                                    }
                                                }
                                                else {
                                                    if (frmFolderList.cacheFolderList[nCachePos].sUrlString.CompareTo(Program.settingData.FolderHistory[f1].sUrl) == 0) {
                                                        bUrlCheck = true;
                                                    }
                                                }
                                            }
                                            else {
                                                if (frmFolderList.cacheFolderList[nCachePos].sUrlString.CompareTo(Program.settingData.FolderHistory[f1].sUrl) == 0) {
                                                    bUrlCheck = true;
                                                }
                                            }
                                        }
                                        // Filter positions 0 and 4 require the same program path,
                                        // compared in upper case. Any other filter position
                                        // applies neither check, so every entry with that folder
                                        // is collected.
                                        if (frmFolderList.cacheFolderList[nCachePos].nListFilterPos == 0 || frmFolderList.cacheFolderList[nCachePos].nListFilterPos == 4) {
                                            bProgramCheck = false;
                                            if (frmFolderList.cacheFolderList[nCachePos].sProgramPath.ToUpper().CompareTo(Program.settingData.FolderHistory[f1].sProgramPath.ToUpper()) == 0) {
                                                bProgramCheck = true;
                                            }
                                        }
                                        if (bUrlCheck) {
                                            if (bProgramCheck) {
                                                nIndex[nCount] = f1;
                                                nCount++;
                                                if (nCount >= nIndex.Length) {
                                                    int iAdd = nIndex.Length + 10;
                                                    Array.Resize<int>(ref nIndex, iAdd);
                                                }
                                            }
                                        }
                                    }
                                }
                                Array.Resize<int>(ref nIndex, nCount);
                                // As with excluding a program, the base window is topmost only
                                // while the confirmation box is open.
                                if (frmFolderList.folderListManager[iPos].hFolderListBase != IntPtr.Zero) {
                                    clsWinAPI.SetForegroundWindow(frmFolderList.folderListManager[iPos].hFolderListBase);
                                    clsWinAPI.SetWindowPos(frmFolderList.folderListManager[iPos].hFolderListBase, -1, 0, 0, 0, 0, 0x0043);
                                }
                                DialogResult result1 = MessageBox.Show(this, sFolder + "を履歴から削除します。" + Environment.NewLine + "よろしいですか？", "履歴から削除", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                                if (frmFolderList.folderListManager[iPos].hFolderListBase != IntPtr.Zero) {
                                    clsWinAPI.SetWindowPos(frmFolderList.folderListManager[iPos].hFolderListBase, -2, 0, 0, 0, 0, 0x0043);
                                }
                                if (result1 == DialogResult.OK) {
                                    lstFolderList.Items[iIndex].Selected = false;
                                    //削除処理
                                    int iMaxLen = Program.settingData.FolderHistory.Length;
                                    // Deletion walks the collected positions from last to first,
                                    // so earlier positions stay valid. With 10 entries and matches
                                    // at 3 and 7, entry 7 is removed first (iMaxLen 9), then entry
                                    // 3 (iMaxLen 8), and the array is cut to 8.
                                    for (int f1 = nIndex.Length - 1; f1 >= 0; f1--) {
                                        for (int f2 = nIndex[f1]; f2 < iMaxLen - 1; f2++) {
                                            Program.settingData.FolderHistory[f2] = Program.settingData.FolderHistory[f2 + 1];
                                        }
                                        iMaxLen = iMaxLen - 1;
                                    }
                                    Array.Resize<Program.FolderHistory>(ref Program.settingData.FolderHistory, iMaxLen);
                                    // The history update time is set to now before the list is
                                    // rebuilt and the status bar reports the removal.
                                    Program.dtUpdateFolderHistory = DateTime.Now;
                                    UpdateFolderList(frmFolderList.folderListManager[iPos].fFolderListParts.Handle);
                                    StatusBarLabel.Text = sFolder + " を履歴から削除しました";
                                }
                                if (bChildFolderList) {
                                    if (Program.nOsVersion == 4 || Program.nOsVersion == 5) {
                                        if (frmFolderList.folderListManager[iPos].fFolderListParts.Visible) {
                                            frmFolderList.folderListManager[iPos].fFolderListParts.Activate();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else {
                        StatusBarLabel.Text = "削除対象が未選択です";
                    }
                }
                //開く
                else if (sMenuText.CompareTo("開く(&O)") == 0) {
                    int iIndex = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    // The file dialog is activated, bFormShow is set, and command 4100 is posted
                    // to this form; it is the counterpart of close command 4200.
                    if (iIndex >= 0 && frmFolderList.folderListManager[iIndex].fFolderListParts != null) {
                        clsWinAPI.SetActiveWindow(frmFolderList.folderListManager[iIndex].hDialog);
                        bFormShow = true;
                        clsWinAPI.PostMessage(Handle, clsWinAPI.WM_COMMAND, 4100, IntPtr.Zero);
                    }
                }
                //閉じる
                else if (sMenuText.CompareTo("閉じる(&C)") == 0) {
                    int iIndex = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
                    if (iIndex >= 0 && frmFolderList.folderListManager[iIndex].fFolderListParts != null) {
                        bFormShow = false;
                        clsWinAPI.PostMessage(Handle, clsWinAPI.WM_COMMAND, 4200, IntPtr.Zero);
                    }
                }
                //すべての列の幅を初期状態に戻す
                else if (sMenuText.CompareTo("全ての列の幅を初期状態に戻す(&I)") == 0) {
                    // Restores the stored default widths: folder 300, program path 100, update
                    // time 150, URL PROGRAM_TITLE_WIDTH_MAX, order 100 and group list 100. This
                    // form's splitter is moved to the group list width.
                    Program.settingData.nWidthFolder = 300;
                    Program.settingData.nWidthProgramPath = 100;
                    Program.settingData.nWidthUpdateTime = 150;
                    Program.settingData.nWidthUrlString = PROGRAM_TITLE_WIDTH_MAX;
                    Program.settingData.nWidthOrder = 100;
                    Program.settingData.nGroupListWidth = 100;
                    splitContainerFolderList.SplitterDistance = Program.settingData.nGroupListWidth;
                    //詳細表示仕様の全ダイアログの列幅を再設定
                    for (int iPos = 0; iPos < frmFolderList.folderListManager.Length; iPos++) {
                        if (frmFolderList.folderListManager[iPos].fFolderListParts.nViewType == 2) {
                            for (int f1 = 0; f1 < frmFolderList.folderListManager[iPos].fFolderListParts.columnHeaderProperty.Length; f1++) {
                                switch (columnHeaderProperty[f1].nItem) {
                                    case 0:
                                        frmFolderList.folderListManager[iPos].fFolderListParts.lstFolderList.Columns[f1].Width = Program.settingData.nWidthProgramPath;
                                        break;
                                    case 1:
                                        frmFolderList.folderListManager[iPos].fFolderListParts.lstFolderList.Columns[f1].Width = Program.settingData.nWidthFolder;
                                        break;
                                    case 2:
                                        frmFolderList.folderListManager[iPos].fFolderListParts.lstFolderList.Columns[f1].Width = Program.settingData.nWidthUpdateTime;
                                        break;
                                    case 3:
                                        frmFolderList.folderListManager[iPos].fFolderListParts.lstFolderList.Columns[f1].Width = Program.settingData.nWidthUrlString;
                                        break;
                                    case 4:
                                        frmFolderList.folderListManager[iPos].fFolderListParts.lstFolderList.Columns[f1].Width = Program.settingData.nWidthOrder;
                                        break;
                                }
                            }
                        }
                    }
                }
                // Commands that do not return early reach this point and ask the attached context
                // menu, if one exists, to update with 0 and this handle.
                if (fContextMenu != null) {
                    fContextMenu.UpdateContextMenu(0, Handle);
                }
            }
            catch (Exception) {
                // Any exception from a command ends here and is not rethrown, so for that call the
                // context menu update above is skipped.
                StackTrace st = new StackTrace();
            }
        }
    }
}
