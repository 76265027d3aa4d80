/*
 * Lays out the folder-list window and builds the lists it shows. Toolbar click handlers either
 * post commands, rebuild the list or open popups. SetWindowLayout finds this window's entry in
 * frmFolderList.folderListManager by its handle and splits the client width between the toolbar,
 * program title, filter combo and search area. It also grows or shrinks this form and its base
 * window when the toolbar or status bar appears or disappears, using bBeforeViewToolbar and
 * bBeforeViewStatusLabel to detect the change. CreateFolderGroup fills the group array that
 * GetFavoriteFolder then searches to place favourite entries, so the groups must be built first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.VisualBasic;

namespace f_footmark {
    public partial class frmFolderListParts : Form {

        // [閉じる]クリック時の処理
        private void toolStripClose_Click(object sender, EventArgs e) {
            // Every handler here catches any exception and only builds a stack trace from it, so a
            // failing click returns normally to the toolbar.
            try {
                // The flag is cleared before the close command is posted, so the handler already
                // sees the window as not shown.
                bFormShow = false;
                // PostMessage only queues command 4200 on this window and returns at once, so the
                // close work runs later from the message loop, after this click handler has
                // returned.
                clsWinAPI.PostMessage(this.Handle, clsWinAPI.WM_COMMAND, 4200u, IntPtr.Zero);
            } catch (Exception ex) {
                StackTrace st = new StackTrace(ex, true);
            }
        }
        // 更新クリック時の処理
        private void toolStripReload_Click(object sender, EventArgs e) {
            try {
                // The whole list is rebuilt for this form's own handle. A failure inside the
                // rebuild is caught here, and the button does nothing visible.
                UpdateFolderList(this.Handle);
            } catch (Exception ex) {
                StackTrace st = new StackTrace(ex, true);
            }
        }
        // ヘルプクリック時の処理
        private void toolStripHelp_Click(object sender, EventArgs e) {
            try {
                // The help request is posted to the main form rather than handled here, with the
                // folder-list help key passed as the message's lParam.
                clsWinAPI.PostMessage(MainForm.hMainForm, clsWinAPI.WM_COMMAND, 100u, MainForm.HELP_KEYINDEX_FOLDER_LIST);
            } catch (Exception ex) {
                StackTrace st = new StackTrace(ex, true);
            }
        }
        // 設定クリック時の処理
        private void toolStripSetting_Click(object sender, EventArgs e) {
            try {
                // Nothing opens when the shared context-menu form has not been created.
                if (fContextMenu != null) {
                    // The menu's items are rebuilt with id 14 and this window's handle before the
                    // menu is shown, so they reflect the current window.
                    fContextMenu.UpdateContextMenu(14, this.Handle);
                    // The menu's owner form is brought to the foreground before Show, so the popup
                    // opens in the active window.
                    clsWinAPI.SetForegroundWindow(fContextMenu.Handle);
                    // The menu opens just below the settings button, at the button's left edge.
                    fContextMenu.contextMenuToolbarSetting.Show(toolStripMain, toolStripSetting.Bounds.X, toolStripSetting.Bounds.Y + toolStripSetting.Height);
                }
            } catch (Exception ex) {
                StackTrace st = new StackTrace(ex, true);
            }
        }
        // 検索クリック時の処理
        private void toolStripSearchButton_Click(object sender, EventArgs e) {
            try {
                // The button toggles the popup, and a second click hides both the frame and the
                // word box.
                if (cbSearchWordWnd.Visible) {
                    pictureBoxSearchBack.Visible = false;
                    cbSearchWordWnd.Visible = false;
                } else {
                    // The popup frame is right-aligned to the search strip and sits 1 pixel below
                    // it. The frame is 2 pixels larger than the box, leaving a 1-pixel border. For
                    // example, a 150 by 21 box gets a 152 by 23 frame, with the box at offset 1,
                    // 1.
                    pictureBoxSearchBack.Left = toolStripSearch.Right - pictureBoxSearchBack.Width;
                    pictureBoxSearchBack.Top = toolStripSearch.Bottom + 1;
                    pictureBoxSearchBack.Height = cbSearchWordWnd.Height + 2;
                    pictureBoxSearchBack.Width = cbSearchWordWnd.Width + 2;
                    // Centring uses integer division. A frame 2 pixels larger gives (23 - 21) / 2
                    // = 1, which places the box one pixel inside on each side.
                    cbSearchWordWnd.Top = pictureBoxSearchBack.Top + ((pictureBoxSearchBack.Height - cbSearchWordWnd.Height) / 2);
                    cbSearchWordWnd.Left = pictureBoxSearchBack.Left + ((pictureBoxSearchBack.Width - cbSearchWordWnd.Width) / 2);
                    cbSearchWordWnd.Visible = true;
                    // Focus comes before the text and the selection, so the previous word is fully
                    // selected and typing replaces it.
                    cbSearchWordWnd.Focus();
                    // The last searched word is restored, so reopening the popup shows what was
                    // typed before.
                    cbSearchWordWnd.Text = sBeforeSearchWord;
                    cbSearchWordWnd.SelectAll();
                    pictureBoxSearchBack.Visible = true;
                }
            } catch (Exception ex) {
                StackTrace st = new StackTrace(ex, true);
            }
        }

        // タイトル設定処理
        private bool SetCtrlTitle(bool bViewTitlebar) {
            // Returns false only when setting ControlBox or Text throws. Otherwise it returns
            // true.
            try {
                if (bViewTitlebar) {
                    // タイトルバーを表示する
                    this.ControlBox = true;
                    // The visible caption is set only when the title bar is shown.
                    this.Text = "フォルダの足あと";
                } else {
                    // タイトルバーを非表示にする
                    this.ControlBox = false;
                    // With ControlBox off and an empty caption, Windows Forms draws no title bar.
                    this.Text = "";
                }
                return true;
            } catch (Exception ex) {
                StackTrace st = new StackTrace(ex, true);
                return false;
            }
        }

        /// <summary>
        /// ウインドウレイアウトを設定する
        /// </summary>
        /// <returns>
        /// true：エラーなし
        /// false：エラーあり
        /// </returns>
        private bool SetWindowLayout() {
            // Returns false without changing any control when this window has no valid entry. It
            // also returns false when any step below throws, and in that case the layout may be
            // left partly applied.
            try {
                // Layout is skipped and reported as failed when this window is not registered in
                // folderListManager.
                int nFlPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, this.Handle);
                // The bounds check guards every folderListManager[nFlPos] access below, because a
                // window that is not found gives a negative index.
                if (nFlPos < 0 || nFlPos >= frmFolderList.folderListManager.Length) return false;
                if (frmFolderList.folderListManager[nFlPos].fFolderListParts == null) return false;

                // With the toolbar shown, the widths are worked out from the narrowest layout
                // upward. Otherwise, the toolbar and search strips are hidden and the list starts
                // at the top.
                if (bViewToolbar) {
                    // ツールバーの最小表示幅を求める --------------------------
                    int nToolbarMinWidth;
                    int i;
                    // Mono はタイトルを文字列の長さで並べ、収まらなかった項目の位置を古いまま残すので、
                    // タイトルを今の幅に固定し、全項目が収まる幅でツールバーを並べ直してから求める
                    toolStripTextProgramTitle.TextBox.MinimumSize = toolStripTextProgramTitle.TextBox.MaximumSize = new Size(toolStripTextProgramTitle.Width, 0);
                    // After widening to PreferredSize and running PerformLayout, every item's
                    // Bounds reflects a layout where all items fit, so the loop below reads real
                    // right edges.
                    toolStripMain.Width = toolStripMain.PreferredSize.Width;
                    toolStripMain.PerformLayout();
                    // This walks from the last item to find the rightmost one that is not the
                    // program title. Its right edge is the width the toolbar needs. If that item
                    // lies after the title, the title's current width is removed, so the minimum
                    // assumes a collapsed title.
                    for (i = toolStripMain.Items.Count - 1, nToolbarMinWidth = 0; i >= 0; i--) {
                        // nProgramTitlePos is the title's index. It is skipped because the title's
                        // width is the part being decided.
                        if (i != nProgramTitlePos) {
                            nToolbarMinWidth = toolStripMain.Items[i].Bounds.Right;
                            if (i > nProgramTitlePos) {
                                nToolbarMinWidth -= toolStripTextProgramTitle.Width;
                            }
                            // The loop stops at the first non-title item from the end. If the
                            // title is the only item, the minimum stays 0.
                            break;
                        }
                    }
                    // 検索ボックスの幅を設定する-------------------------------
                    int nSearchWidth = 0;
                    if (bViewSearchBox) {
                        // With search shown, its full width is the widest word box plus the fixed
                        // icon and box part.
                        nSearchWidth = SEARCH_WORD_WIDTH_MAX + SEARCH_BOX_WIDTH;
                    }
                    // プログラムタイトル部の幅を設定する -------------------------
                    int nProgramTitleWidth = 0;
                    // There are three bands of client width. Take a minimum of 300 and a search
                    // width of 200. A client width of 800 or more gives the full
                    // PROGRAM_TITLE_WIDTH_MAX title, and the toolbar takes all space left of
                    // search. If the client width only clears PROGRAM_TITLE_WIDTH_MIN, the title
                    // takes the leftover minus 2 pixels. Below that the title is hidden.
                    if (ClientSize.Width >= (nToolbarMinWidth + nSearchWidth)) {
                        if (ClientSize.Width >= (nToolbarMinWidth + nSearchWidth + PROGRAM_TITLE_WIDTH_MAX)) {
                            nProgramTitleWidth = PROGRAM_TITLE_WIDTH_MAX;
                            // In the widest band, the toolbar is stretched up to the search area,
                            // and the title keeps its maximum width inside it.
                            nToolbarMinWidth = ClientSize.Width - nSearchWidth;
                        } else if (ClientSize.Width >= (nToolbarMinWidth + nSearchWidth + PROGRAM_TITLE_WIDTH_MIN)) {
                            // Example: a minimum of 300, search of 200 and client width 650 give a
                            // title of 650 - 300 - 200 - 2 = 148 (if 148 reaches
                            // PROGRAM_TITLE_WIDTH_MIN), and the toolbar becomes 448.
                            nProgramTitleWidth = ClientSize.Width - nToolbarMinWidth - nSearchWidth - 2;
                            nToolbarMinWidth += nProgramTitleWidth;
                        } else {
                            // The title also stays 0 when the outer test fails, which happens when
                            // the client is narrower than the toolbar plus search.
                            nProgramTitleWidth = 0;
                        }
                    }
                    // 検索ボックスを再表示する
                    int nSearchWordWidth = SEARCH_WORD_WIDTH_MAX;
                    // The search box is shrunk only once the title has already been hidden, so the
                    // title always gives up space first.
                    if ((nSearchWidth > 0) && (nProgramTitleWidth <= 0)) {
                        // Shrinking begins only when the toolbar and the full search area no
                        // longer fit inside the client width less 2 pixels.
                        if ((ClientSize.Width - 2) <= (nToolbarMinWidth + nSearchWidth)) {
                            // The word box shrinks down to SEARCH_WORD_WIDTH_MIN. Below that, the
                            // whole search area collapses to a single icon button and a word width
                            // of 0 marks that state.
                            if ((ClientSize.Width - 2) >= (nToolbarMinWidth + SEARCH_BOX_WIDTH + SEARCH_WORD_WIDTH_MIN)) {
                                // Example: client 560, toolbar minimum 300 and a box part of 50
                                // give a word width of 560 - 2 - 300 - 50 = 208. The next line
                                // then caps it at SEARCH_WORD_WIDTH_MAX.
                                nSearchWordWidth = ClientSize.Width - 2 - nToolbarMinWidth - SEARCH_BOX_WIDTH;
                                if (nSearchWordWidth > SEARCH_WORD_WIDTH_MAX) nSearchWordWidth = SEARCH_WORD_WIDTH_MAX;
                                nSearchWidth = SEARCH_BOX_WIDTH + nSearchWordWidth;
                            } else {
                                // 二段目に検索ボックスや検索ボタンを移動する
                                nSearchWordWidth = 0;
                                // In button form, the search area is only the icon button's width,
                                // and the word box is hidden below.
                                nSearchWidth = SEARCH_ICON_BUTTON_WIDTH;
                            }
                        }
                    }
                    // フィルターコンボボックスの最小幅を求める
                    int nFilterComboWidth = FILTER_COMBO_WIDTH_MAX;
                    // A word width of 0 switches to the button form, where searching uses the
                    // separate popup box cbSearchWordWnd instead of the inline combo.
                    if (nSearchWordWidth == 0) {
                        if (bViewSearchBox) {
                            // 検索のアイコンは表示できないので非表示にする
                            toolStripSearchIcon.Visible = false;
                            // The inline combo is hidden and zeroed so it takes no room in the
                            // search strip.
                            toolStripComboSearchWord.Visible = false;
                            toolStripComboSearchWord.Width = 0;
                            toolStripSearchButton.Visible = true;
                            // The toolbar then takes all width left of the single search button.
                            nToolbarMinWidth = ClientSize.Width - 2 - nSearchWidth;
                        } else {
                            nToolbarMinWidth = ClientSize.Width - 2;
                        }
                        // The filter combo shrinks only when the toolbar is narrower than the
                        // combo's maximum. Example: a toolbar of 120 gives a combo of 118.
                        if (nToolbarMinWidth < FILTER_COMBO_WIDTH_MAX) {
                            nFilterComboWidth = nToolbarMinWidth - 2;
                        }
                    } else {
                        // 検索のアイコンを表示
                        toolStripSearchIcon.Visible = true;
                        toolStripComboSearchWord.Visible = true;
                        toolStripSearchButton.Visible = false;
                        // Back in inline form, the popup is closed so it cannot be left floating
                        // under the toolbar.
                        pictureBoxSearchBack.Visible = false;
                        cbSearchWordWnd.Visible = false;
                        // In inline form the toolbar is given the full client width, and the
                        // search strip is placed at the right edge further down.
                        nToolbarMinWidth = ClientSize.Width;
                    }
                    // 幅を再設定する
                    toolStripComboFilter.Width = nFilterComboWidth;
                    toolStripTextProgramTitle.Width = nProgramTitleWidth;
                    // 幅0のタイトルは隠し、中のテキストボックスも同じ幅に固定する (文字列の長さで幅を変えない)
                    toolStripTextProgramTitle.Visible = (nProgramTitleWidth > 0);
                    toolStripTextProgramTitle.TextBox.MinimumSize = toolStripTextProgramTitle.TextBox.MaximumSize = new Size(nProgramTitleWidth, 0);
                    // The toolbar width is set after the title has been resized, so the toolbar is
                    // laid out with the new title width.
                    toolStripMain.Width = nToolbarMinWidth;

                    // ツールバーの表示位置を調整する
                    toolStripMain.Left = 0;
                    toolStripMain.Top = 0;
                    toolStripMain.Visible = true;
                    if (bViewSearchBox) {
                        // The word box gets its width only while search is shown, and that width
                        // is 0 in button form.
                        toolStripComboSearchWord.Width = nSearchWordWidth;
                        toolStripSearch.Top = 0;
                        // The search strip is pinned to the right edge, 2 pixels in, and is made 2
                        // pixels wider than its content.
                        toolStripSearch.Left = ClientSize.Width - 2 - nSearchWidth;
                        toolStripSearch.Width = nSearchWidth + 2;
                        toolStripSearch.Visible = true;
                        // The popup is repositioned on every layout so it stays aligned under the
                        // search strip after a resize.
                        if (cbSearchWordWnd.Visible) {
                            pictureBoxSearchBack.Left = toolStripSearch.Right - pictureBoxSearchBack.Width;
                            pictureBoxSearchBack.Top = toolStripSearch.Bottom + 1;
                            pictureBoxSearchBack.Height = cbSearchWordWnd.Height + 2;
                            pictureBoxSearchBack.Width = cbSearchWordWnd.Width + 2;
                            cbSearchWordWnd.Top = pictureBoxSearchBack.Top + ((pictureBoxSearchBack.Height - cbSearchWordWnd.Height) / 2);
                            cbSearchWordWnd.Left = pictureBoxSearchBack.Left + ((pictureBoxSearchBack.Width - cbSearchWordWnd.Width) / 2);
                        }
                    } else {
                        toolStripSearch.Visible = false;
                    }
                    // プログラム名を取得する
                    if (nFlPos >= 0 && frmFolderList.folderListManager[nFlPos].fFolderListParts != null) {
                        toolStripTextProgramTitle.Text = "";
                        toolStripTextProgramTitle.ToolTipText = "";
                        // When nGetUrl is 1, the stored URL string replaces the program's window
                        // title.
                        if (frmFolderList.folderListManager[nFlPos].nGetUrl == 1) {
                            toolStripTextProgramTitle.Text = frmFolderList.folderListManager[nFlPos].sUrlString;
                            toolStripTextProgramTitle.ToolTipText = "現在表示中のURL";
                        } else {
                            // The 256-character buffer caps the title, and GetWindowText truncates
                            // longer titles to fit it.
                            StringBuilder sbProgramTitle = new StringBuilder(256);
                            // A return of 0 means no title could be read, which includes a window
                            // with an empty title.
                            if (clsWinAPI.GetWindowText(frmFolderList.folderListManager[nFlPos].hProgramWnd, sbProgramTitle, sbProgramTitle.Capacity) > 0) {
                                toolStripTextProgramTitle.Text = sbProgramTitle.ToString();
                                toolStripTextProgramTitle.ToolTipText = "プログラムタイトル";
                            } else {
                                toolStripTextProgramTitle.Text = "";
                                toolStripTextProgramTitle.ToolTipText = "プログラムタイトルの取得失敗";
                            }
                            sbProgramTitle = null;
                        }

                        // ツールバーの表示状態が変更していたらフォルダリストウィンドウの高さを変更する
                        if (!bBeforeViewToolbar) {
                            bBeforeViewToolbar = bViewToolbar;
                            // Unlike the status bar case, both this form and the base window grow
                            // when the toolbar appears.
                            this.Height += TOOLBAR_HEIGHT;
                            if (frmFolderList.folderListManager[nFlPos].hFolderListBase != IntPtr.Zero) {
                                clsWinAPI.RECT rect;
                                // GetWindowRect returns 0 on failure, and then the base window
                                // keeps its size while this form has already grown.
                                if (clsWinAPI.GetWindowRect(frmFolderList.folderListManager[nFlPos].hFolderListBase, out rect) != 0) {
                                    // The outer base window is resized along with this form.
                                    // SWP_NOMOVE keeps its position and only the height changes.
                                    clsWinAPI.SetWindowPos(frmFolderList.folderListManager[nFlPos].hFolderListBase, 1, 0, 0,
                                        rect.right - rect.left, rect.bottom - rect.top + TOOLBAR_HEIGHT, clsWinAPI.SWP_NOMOVE);
                                }
                            }
                            // The owning dialog is brought back to the foreground after the
                            // resize.
                            clsWinAPI.SetForegroundWindow(frmFolderList.folderListManager[nFlPos].hDialog);
                        }
                    }
                    // フォルダリスト表示領域の幅を設定する
                    splitContainerFolderList.Location = 
                        new Point(0, TOOLBAR_HEIGHT);
                    // The list area starts just below the toolbar and spans the full client width.
                    splitContainerFolderList.Width = ClientSize.Width;
                } else {
                    // ツールバーを表示領域外に移動する
                    toolStripMain.Visible = false;
                    // The search strip is hidden together with the toolbar, so no search controls
                    // remain visible.
                    toolStripSearch.Visible = false;

                    // ツールバーの表示状態が変更していたらフォルダリストウィンドウの高さを変更する
                    if (bBeforeViewToolbar) {
                        // This mirrors the growth step: the window shrinks by TOOLBAR_HEIGHT only
                        // when the toolbar was previously shown.
                        bBeforeViewToolbar = bViewToolbar;
                        // This form shrinks first, and the base window shrinks by the same amount
                        // after it, if it exists.
                        this.Height -= TOOLBAR_HEIGHT;
                        if (nFlPos >= 0 && frmFolderList.folderListManager[nFlPos].hFolderListBase != IntPtr.Zero && 
                            frmFolderList.folderListManager[nFlPos].fFolderListParts != null) {
                            clsWinAPI.RECT rect;
                            if (clsWinAPI.GetWindowRect(frmFolderList.folderListManager[nFlPos].hFolderListBase, out rect) != 0) {
                                clsWinAPI.SetWindowPos(frmFolderList.folderListManager[nFlPos].hFolderListBase, 1, 0, 0,
                                    rect.right - rect.left, rect.bottom - rect.top - TOOLBAR_HEIGHT, clsWinAPI.SWP_NOMOVE);
                            }
                        }
                    }
                    // フォルダリスト表示領域の幅を設定する
                    splitContainerFolderList.Location = 
                        new Point(0, 0);
                    // Without the toolbar, the list area moves up to the top of the client area.
                    splitContainerFolderList.Width = ClientSize.Width;
                }

                // ステータスバーの表示状態が変更していたらフォルダリストウィンドウの高さを変更する
                if (bViewStatusLabel) {
                    // The label is widened to the strip before the strip is shown.
                    toolStripStatusLabel1.Width = statusStrip.Width;
                    statusStrip.Visible = true;
                    // The window height changes only on a switch, not on every layout call.
                    if (bViewStatusLabel != bBeforeViewStatusLabel) {
                        bBeforeViewStatusLabel = bViewStatusLabel;
                        if (nFlPos >= 0 && frmFolderList.folderListManager[nFlPos].fFolderListParts != null) {
                            // With a base window, only the base window grows. Without one, this
                            // form grows instead. This differs from the toolbar case, where both
                            // are resized.
                            if (frmFolderList.folderListManager[nFlPos].hFolderListBase != IntPtr.Zero) {
                                clsWinAPI.RECT rect;
                                if (clsWinAPI.GetWindowRect(frmFolderList.folderListManager[nFlPos].hFolderListBase, out rect) != 0) {
                                    clsWinAPI.SetWindowPos(frmFolderList.folderListManager[nFlPos].hFolderListBase, 1, 0, 0,
                                        rect.right - rect.left, rect.bottom - rect.top + statusStrip.Height, clsWinAPI.SWP_NOMOVE);
                                }
                            } else {
                                this.Height += statusStrip.Height;
                            }
                            // The dialog regains the foreground only when a resize step was taken
                            // for a registered window.
                            clsWinAPI.SetForegroundWindow(frmFolderList.folderListManager[nFlPos].hDialog);
                        }
                    }
                    // フォルダリスト表示領域の高さを変更する
                    splitContainerFolderList.Height = statusStrip.Top - splitContainerFolderList.Top;
                } else {
                    // ステータスバーを非表示にする
                    statusStrip.Visible = false;
                    // This mirrors the growth branch: the height shrinks only when the status bar
                    // was visible on the last layout.
                    if (bViewStatusLabel != bBeforeViewStatusLabel) {
                        bBeforeViewStatusLabel = bViewStatusLabel;
                        if (nFlPos >= 0 && frmFolderList.folderListManager[nFlPos].fFolderListParts != null) {
                            if (frmFolderList.folderListManager[nFlPos].hFolderListBase != IntPtr.Zero) {
                                clsWinAPI.RECT rect;
                                if (clsWinAPI.GetWindowRect(frmFolderList.folderListManager[nFlPos].hFolderListBase, out rect) != 0) {
                                    clsWinAPI.SetWindowPos(frmFolderList.folderListManager[nFlPos].hFolderListBase, 1, 0, 0,
                                        rect.right - rect.left, rect.bottom - rect.top - statusStrip.Height, clsWinAPI.SWP_NOMOVE);
                                }
                            } else {
                                this.Height -= statusStrip.Height;
                            }
                            clsWinAPI.SetForegroundWindow(frmFolderList.folderListManager[nFlPos].hDialog);
                        }
                    }
                    // フォルダリスト表示領域の高さを変更する
                    splitContainerFolderList.Height = ClientSize.Height - splitContainerFolderList.Top;
                }

                // Both remembered states are set again here, so the next call compares against
                // what was just applied even on paths that skipped the resize.
                bBeforeViewToolbar = bViewToolbar;
                bBeforeViewStatusLabel = bViewStatusLabel;
                // Invalidate asks for a repaint so the new layout is drawn.
                this.Invalidate();
                return true;
            }
            catch (Exception ex) {
                StackTrace stackTrace = new StackTrace(ex, true);
                return false;
            }
        }

        // グループ一覧を表示しなかったらリストビューの配置を変更する

        bool ViewGroupList(int nPos, bool bUpdateDistance) {
            // nPos is not range-checked here. A bad index or a null fFolderListParts throws, and
            // the method returns false.
            try {
                // The group pane is hidden when either group-list display or folder-group view is
                // off for this window.
                if ((!frmFolderList.folderListManager[nPos].fFolderListParts.bGroupListView) ||
                    (!frmFolderList.folderListManager[nPos].fFolderListParts.bFolderGroupView)) {
                    if (bUpdateDistance) {
                        // The width is saved only while the pane is really visible and movable, so
                        // the collapsed distance of 0 never overwrites the stored width.
                        if ((splitContainerFolderList.IsSplitterFixed == false) && (splitContainerFolderList.SplitterDistance > 0)) {
                            // The width is written both to the global settings and to this
                            // window's copy, and the visible branch below reads this window's
                            // copy.
                            Program.settingData.nGroupListWidth = splitContainerFolderList.SplitterDistance;
                            frmFolderList.folderListManager[nPos].fFolderListParts.nGroupListWidth = Program.settingData.nGroupListWidth;
                        }
                    }
                    // 最小幅も０にして設定する
                    splitContainerFolderList.Panel1MinSize = 0;
                    // A distance of 0 is accepted only because the minimum size was lowered to 0
                    // on the line before. With a minimum of 25, it would throw.
                    splitContainerFolderList.SplitterDistance = 0;
                    splitContainerFolderList.SplitterWidth = 1;
                    // A 1-pixel fixed splitter keeps the user from dragging the hidden pane open
                    // again.
                    splitContainerFolderList.IsSplitterFixed = true;
                } else {
                    // The minimum is raised before the saved width is applied. A saved width under
                    // 25 throws here, and the method then returns false.
                    splitContainerFolderList.Panel1MinSize = 25;
                    splitContainerFolderList.SplitterDistance = frmFolderList.folderListManager[nPos].fFolderListParts.nGroupListWidth;
                    // A 4-pixel splitter that is not fixed lets the user drag the pane, and the
                    // next hide then stores that dragged width.
                    splitContainerFolderList.SplitterWidth = 4;
                    splitContainerFolderList.IsSplitterFixed = false;
                }
                return true;
            } catch (Exception ex) {
                StackTrace st = new StackTrace(ex, true);
                return false;
            }
        }
        // フィルターの表示項目を設定する
        private bool SetCtrlFilterItem(int nSelectIndex, int nGetUrl) {
            // Returns false only when selecting an index throws. The combo's items then depend on
            // how far the rebuild got.
            try {
                // nGetUrl 0 and 2 use the two-item list, and every other value uses the four-item
                // URL list.
                if ((nGetUrl == 2) || (nGetUrl == 0)) {
                    // Items are rebuilt only when the count differs. On a rebuild, nSelectIndex is
                    // applied unchecked, so an out-of-range value throws and the method returns
                    // false.
                    if (toolStripComboFilter.Items.Count != 2) {
                        string[] items = { "通常", "全て表示" };
                        toolStripComboFilter.Items.Clear();
                        toolStripComboFilter.Items.AddRange(items);
                        toolStripComboFilter.SelectedIndex = nSelectIndex;
                    } else if ((nSelectIndex >= 0) && (nSelectIndex <= 1)) {
                        toolStripComboFilter.SelectedIndex = nSelectIndex;
                    } else {
                        toolStripComboFilter.SelectedIndex = 0;
                    }
                } else {
                    // The same rebuild-or-select rule applies to the four URL items, which allow
                    // indices 0 to 3.
                    if (toolStripComboFilter.Items.Count != 4) {
                        string[] items = { "通常(URL)", "URLが一致",
                        "プログラムが一致", "全て表示" };
                        toolStripComboFilter.Items.Clear();
                        toolStripComboFilter.Items.AddRange(items);
                        toolStripComboFilter.SelectedIndex = nSelectIndex;
                    } else if ((nSelectIndex >= 0) && (nSelectIndex <= 3)) {
                        toolStripComboFilter.SelectedIndex = nSelectIndex;
                    } else {
                        toolStripComboFilter.SelectedIndex = 0;
                    }
                }
                return true;
            } catch (Exception ex) {
                StackTrace st = new StackTrace(ex, true);
                return false;
            }
        }

        // ステータスバーの内容が変更した時に表示したままの詳細情報に反映する
        private void StatusLabel1_TextChanged(object sender, EventArgs e) {
            // Does nothing unless the program-info window exists and is visible.
            try {
                if (MainForm.fProgramInfo != null && MainForm.fProgramInfo.Visible) {
                    // This window's entry is found by its handle to learn which dialog it belongs
                    // to.
                    int nPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, this.Handle);
                    if (nPos >= 0 && frmFolderList.folderListManager[nPos].fFolderListParts != null) {
                        // The info window is updated only when it is showing this same dialog.
                        if (frmProgramInfo.hDialog == frmFolderList.folderListManager[nPos].hDialog) {
                            // The static text is stored before the message is posted, so the info
                            // window can read it when it handles command 2.
                            frmProgramInfo.sStatus = StatusBarLabel.Text;
                            clsWinAPI.PostMessage(MainForm.fProgramInfo.Handle, clsWinAPI.WM_COMMAND, 2u, 0u);
                        }
                    }
                }
            } catch (Exception ex) {
                StackTrace st = new StackTrace(ex, true);
            }
        }

        // フォルダーグループリストを作成する
        static private bool CreateFolderGroup(bool bFolderGroupView, int nFolderGroupType, ref frmFolderList.SelectFolderGroupList[] sfGroup) {
            // Returns false only if filling throws, and sfGroup may then be partly filled. For
            // other group types with group view on, it returns true without any change.
            try {
                // Group view switched off, or type 0, uses the settings layout. Types 3 and 4
                // build their own layouts. Any other type with group view on leaves sfGroup
                // exactly as it came in.
                if ((bFolderGroupView == false) || (nFolderGroupType == 0)) {
                    // 通常モード。設定にあるフォルダーグループを設定する
                    Array.Resize<frmFolderList.SelectFolderGroupList>(ref sfGroup, Program.settingData.FolderGroupList.Length + 29);
                    int i;
                    for (i = 0; i < Program.settingData.FolderGroupList.Length; i++) {
                        sfGroup[i].sGroupHeader = Program.settingData.FolderGroupList[i].sGroupName;
                        sfGroup[i].nFolderGroupType = Program.settingData.FolderGroupList[i].nGroupType;
                        // Icon indices are read from nFolderGroupIconIndex by the same position as
                        // the settings group.
                        sfGroup[i].nIconIndex = frmFolderList.nFolderGroupIconIndex[i];
                        // The stored path is upper-cased for matching, while nBasePathLen keeps
                        // the length of the unmodified path.
                        sfGroup[i].sBasePathUpper = Program.settingData.FolderGroupList[i].sGroupPath.ToUpper();
                        sfGroup[i].bBaseSubfolder = Program.settingData.FolderGroupList[i].bSubFolder;
                        sfGroup[i].nBasePathLen = Program.settingData.FolderGroupList[i].sGroupPath.Length;
                        sfGroup[i].bNoHistory = Program.settingData.FolderGroupList[i].bNoHistory;
                        sfGroup[i].sBaseUrl = "";
                        sfGroup[i].nBaseDateType = 0;
                        sfGroup[i].nFolderHistoryCount = 0;    // フォルダ数
                    }
                    // お気に入りフォルダの分
                    int nGroupPos = Program.settingData.FolderGroupList.Length;
                    sfGroup[nGroupPos].sGroupHeader = "お気に入り";
                    // Type 2 is the marker GetFavoriteFolder searches for. If a settings group
                    // also has nGroupType 2, that earlier slot wins the search instead of this
                    // one.
                    sfGroup[nGroupPos].nFolderGroupType = 2;
                    sfGroup[nGroupPos].nIconIndex = frmFolderList.nFavoriteIconIndex[0];
                    sfGroup[nGroupPos].sBasePathUpper = "";
                    sfGroup[nGroupPos].bBaseSubfolder = false;
                    sfGroup[nGroupPos].nBasePathLen = 0;
                    sfGroup[nGroupPos].bNoHistory = false;
                    sfGroup[nGroupPos].sBaseUrl = "";
                    sfGroup[nGroupPos].nBaseDateType = 0;
                    sfGroup[nGroupPos].nFolderHistoryCount = 0;    // フォルダ数
                    // フォルダーグループをドライブにした場合の分
                    int i2;
                    // Each drive group fills the slot after the favourites. The drive groups must
                    // fit before the "other" slot at the end.
                    for (i2 = 0; i2 < frmFolderList.folderGroupDriveLetter.Length; i2++) {
                        nGroupPos = Program.settingData.FolderGroupList.Length + i2 + 1;
                        sfGroup[nGroupPos].sGroupHeader = frmFolderList.folderGroupDriveLetter[i2].sGroupHeader;
                        sfGroup[nGroupPos].nFolderGroupType = 0;
                        sfGroup[nGroupPos].nIconIndex = -1;
                        sfGroup[nGroupPos].sBasePathUpper = frmFolderList.folderGroupDriveLetter[i2].sBasePathUpper;
                        // Drive groups match subfolders, with the drive's upper-cased base path
                        // and its length taken from folderGroupDriveLetter.
                        sfGroup[nGroupPos].bBaseSubfolder = true;
                        sfGroup[nGroupPos].nBasePathLen = frmFolderList.folderGroupDriveLetter[i2].nBasePathLen;
                        sfGroup[nGroupPos].bNoHistory = false;
                        sfGroup[nGroupPos].sBaseUrl = "";
                        sfGroup[nGroupPos].nBaseDateType = 0;
                        sfGroup[nGroupPos].nFolderHistoryCount = 0;    // フォルダ数
                    }
                    // その他
                    nGroupPos = sfGroup.Length - 1;
                    sfGroup[nGroupPos].sGroupHeader = "その他";
                    sfGroup[nGroupPos].nFolderGroupType = 0;
                    sfGroup[nGroupPos].nIconIndex = -1;
                    sfGroup[nGroupPos].sBasePathUpper = "";
                    sfGroup[nGroupPos].bBaseSubfolder = false;
                    sfGroup[nGroupPos].nBasePathLen = 0;
                    sfGroup[nGroupPos].bNoHistory = false;
                    sfGroup[nGroupPos].sBaseUrl = "";
                    sfGroup[nGroupPos].nBaseDateType = 0;
                    sfGroup[nGroupPos].nFolderHistoryCount = 0;    // フォルダ数
                } else {
                    if (nFolderGroupType == 4) {
                        // 更新日でグループ化。日付ごとにフォルダーグループ情報を作成する
                        Array.Resize<frmFolderList.SelectFolderGroupList>(ref sfGroup, 6);
                        int i;
                        // All six slots are reset first, and then only the header and date type
                        // are set per slot below.
                        for (i = 0; i < sfGroup.Length; i++) {
                            sfGroup[i].sGroupHeader = "";
                            sfGroup[i].nFolderGroupType = 4;
                            sfGroup[i].nIconIndex = -1;
                            sfGroup[i].sBasePathUpper = "";
                            sfGroup[i].bBaseSubfolder = false;
                            sfGroup[i].nBasePathLen = 0;
                            sfGroup[i].bNoHistory = false;
                            sfGroup[i].sBaseUrl = "";
                            sfGroup[i].nBaseDateType = 0;
                            sfGroup[i].nFolderHistoryCount = 0;
                        }
                        // Each slot's nBaseDateType equals its index, from 0 for today up to 5 for
                        // favourites.
                        sfGroup[0].sGroupHeader = "今日";
                        sfGroup[0].nBaseDateType = 0;
                        sfGroup[1].sGroupHeader = "昨日";
                        sfGroup[1].nBaseDateType = 1;
                        sfGroup[2].sGroupHeader = "今週(昨日以降は含めず)";
                        sfGroup[2].nBaseDateType = 2;
                        sfGroup[3].sGroupHeader = "今月(先週以前)";
                        sfGroup[3].nBaseDateType = 3;
                        sfGroup[4].sGroupHeader = "先月以前";
                        sfGroup[4].nBaseDateType = 4;
                        sfGroup[5].sGroupHeader = "お気に入り";
                        sfGroup[5].nBaseDateType = 5;
                    } else if (nFolderGroupType == 3) {
                        // URL指定でグループ化モード。URLのホスト名ごとにフォルダーグループ情報を作成する
                        Array.Resize<frmFolderList.SelectFolderGroupList>(ref sfGroup, frmFolderList.sFolderHistoryUrlList.Length + 2);
                        int i;
                        for (i = 0; i < frmFolderList.sFolderHistoryUrlList.Length; i++) {
                            // Each header is the URL list entry itself. Every slot gets type 3,
                            // and the favourites slot does too.
                            sfGroup[i].sGroupHeader = frmFolderList.sFolderHistoryUrlList[i];
                            sfGroup[i].nFolderGroupType = 3;
                            sfGroup[i].nIconIndex = -1;
                            sfGroup[i].sBasePathUpper = "";
                            sfGroup[i].bBaseSubfolder = false;
                            sfGroup[i].nBasePathLen = 0;
                            sfGroup[i].bNoHistory = false;
                            sfGroup[i].sBaseUrl = "";
                            sfGroup[i].nBaseDateType = 0;
                            sfGroup[i].nFolderHistoryCount = 0;
                        }
                        // URLがないタブ
                        int i2 = sfGroup.Length - 2;
                        sfGroup[i2].sGroupHeader = "URLなし";
                        sfGroup[i2].nFolderGroupType = 3;
                        sfGroup[i2].nIconIndex = -1;
                        sfGroup[i2].sBasePathUpper = "";
                        sfGroup[i2].bBaseSubfolder = false;
                        sfGroup[i2].nBasePathLen = 0;
                        sfGroup[i2].bNoHistory = false;
                        sfGroup[i2].sBaseUrl = "";
                        sfGroup[i2].nBaseDateType = 0;
                        sfGroup[i2].nFolderHistoryCount = 0;
                        // お気に入りタブ
                        int i3 = sfGroup.Length - 1;
                        sfGroup[i3].sGroupHeader = "お気に入り";
                        sfGroup[i3].nFolderGroupType = 3;
                        sfGroup[i3].nIconIndex = -1;
                        sfGroup[i3].sBasePathUpper = "";
                        sfGroup[i3].bBaseSubfolder = false;
                        sfGroup[i3].nBasePathLen = 0;
                        sfGroup[i3].bNoHistory = false;
                        sfGroup[i3].sBaseUrl = "";
                        sfGroup[i3].nBaseDateType = 0;
                        sfGroup[i3].nFolderHistoryCount = 0;
                    }
                }
                return true;
            } catch (Exception ex) {
                StackTrace st = new StackTrace(ex, true);
                return false;
            }
        }

        // お気に入りのフォルダ情報を格納する
        // ・nFolderType=9
        // ・nFolderGroupIndex：「お気に入り」フォルダーグループの位置
        // ・nFolderHistoryPos：お気に入りフォルダリストの位置
        // ・sProgramPath：お気に入りフォルダリストのsProgramPath
        // ・nIconIndex：お気に入りフォルダリストのnIconIndex
        static private bool GetFavoriteFolder(string sProgramPath, Program.FavoriteFolder[] favoriteFolder, bool bFolderGroupView, int nFolderGroupType,
            frmFolderList.SelectFolderGroupList[] sfGroup, ref frmFolderList.SelectFolderList[] sflFavorite) {
            // Returns false if building throws, and sflFavorite may then hold only the entries
            // added so far.
            try {
                // 配列の行数をクリアする
                Array.Resize<frmFolderList.SelectFolderList>(ref sflFavorite, 0);

                // お気に入りフォルダリストに「お気に入り」のフォルダー情報を追加する
                // 「お気に入り」のグループが見つからなければ nFolderGroupIndex=配列の最終行を設定する
                int nFolderGroupIndex = sfGroup.Length - 1;
                // The first group of type 2 is taken. In normal mode, with no settings group of
                // type 2, that is the favourites slot right after the settings groups.
                for (int i1 = 0; i1 < sfGroup.Length; i1++) {
                    if (sfGroup[i1].nFolderGroupType == 2) {
                        nFolderGroupIndex = i1;
                        break;
                    }
                }

                bool bFilter = false;
                // Each favourite is tested against the program path, and the matching ones are
                // appended in their input order.
                for (int i1 = 0; i1 < favoriteFolder.Length; i1++) {
                    bFilter = false;
                    // An empty program list means the favourite applies to every program.
                    if (favoriteFolder[i1].sProgramPath.Length == 0) {
                        // プログラム名は設定していないので対象とする
                        bFilter = true;
                    } else {
                        // 指定したプログラム名と完全一致しているかを判定する
                        for (int i2 = 0; i2 < favoriteFolder[i1].sProgramPath.Length; i2++) {
                            // 完全一致
                            if (favoriteFolder[i1].sProgramPath[i2].CompareTo(sProgramPath) == 0) {
                                bFilter = true;
                                break;
                            }
                        }
                    }

                    if (bFilter) {
                        // お気に入りフォルダにフォルダを追加する
                        string sItemTitle = "";
                        // The title is chosen in order: the trimmed favourite name, then
                        // GetItemTitle, then GetFolderMenuLabel when GetItemTitle returns false.
                        if (favoriteFolder[i1].sFavoriteName.Trim().Length > 0) {
                            sItemTitle = favoriteFolder[i1].sFavoriteName.Trim();
                        } else if (!frmFolderList.GetItemTitle(favoriteFolder[i1].sFolderPath, Program.settingData.bDisplayFolderPath, Program.settingData.bDisplaySpecialFolder,
                            Program.settingData.bShortPath, Program.settingData.nShortPathLen, out sItemTitle)) {
                            sItemTitle = MainForm.GetFolderMenuLabel(favoriteFolder[i1].sFolderPath, Program.settingData.bShortPath, Program.settingData.nShortPathLen);
                        }
                        // お気に入りフォルダをフォルダリストに追加する
                        // 通常モードと更新日でグループ化の場合は、「お気に入り」グループ
                        int nGroupPos = -1;
                        // nGroupPos stays -1 for any group type other than 0, 3 or 4 when group
                        // view is on.
                        if ((bFolderGroupView == false) || (nFolderGroupType == 0)) {
                            // 通常。「お気に入り」のフォルダーグループ位置を設定する
                            nGroupPos = nFolderGroupIndex;
                        } else if (nFolderGroupType == 4) {
                            // 更新日。「お気に入り」のフォルダーグループ位置を設定する
                            nGroupPos = sfGroup.Length - 1;
                        } else if (nFolderGroupType == 3) {
                            // URLでグループ化。「お気に入り」のフォルダーグループ位置を設定する
                            nGroupPos = sfGroup.Length - 1;
                        }
                        // 新規フォルダ情報(通常）を追加する
                        int nLen = sflFavorite.Length;
                        // The array grows by one per matching favourite, so each match copies the
                        // whole array again.
                        Array.Resize<frmFolderList.SelectFolderList>(ref sflFavorite, nLen + 1);
                        // The folder path is stored untrimmed, while its upper-case search copy
                        // below is trimmed.
                        sflFavorite[nLen].sFolder = favoriteFolder[i1].sFolderPath;
                        sflFavorite[nLen].sItemTitle = sItemTitle;
                        // Type 9 marks the entry as a favourite for both its folder type and its
                        // icon type.
                        sflFavorite[nLen].nFolderType = 9;
                        sflFavorite[nLen].sProgramPath = "";
                        // Favourites carry no update time, so MinValue stands in. nOrder -1 and
                        // nMatchPoint 0 give them no rank of their own.
                        sflFavorite[nLen].dtUpdateTime = DateTime.MinValue;
                        sflFavorite[nLen].sUrlString = "";
                        sflFavorite[nLen].nMatchPoint = 0;
                        sflFavorite[nLen].bSearchBoxWord = true;
                        sflFavorite[nLen].nOrder = -1;
                        // 上記以外を設定する
                        sflFavorite[nLen].nFolderHistoryPos = i1;
                        // nFavariteFolderIconIndex is read at the same index as favoriteFolder, so
                        // the two arrays must line up.
                        sflFavorite[nLen].nIconIndex = frmFolderList.nFavariteFolderIconIndex[i1];
                        sflFavorite[nLen].nIconType = 9;
                        sflFavorite[nLen].nFolderGroupIndex = nGroupPos;
                        // 高速検索用の変数
                        sflFavorite[nLen].sFolderUpper = favoriteFolder[i1].sFolderPath.ToUpper().Trim();
                        sflFavorite[nLen].nFolderLen = favoriteFolder[i1].sFolderPath.Length;
                        sflFavorite[nLen].sItemTitleUpper = sItemTitle.ToUpper();
                        sflFavorite[nLen].nItemTitleLen = sItemTitle.Length;
                    }
                }
                // Reaching this point means sflFavorite now holds only the matching favourites,
                // with possibly zero entries.
                return true;
            } catch (Exception ex) {
                StackTrace st = new StackTrace(ex, true);
                return false;
            }
        }
    }
}
