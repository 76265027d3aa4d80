/*
 * Builds and runs the folder-list window's two tool strips: a search bar (toolStripSearch) and a
 * main toolbar (toolStripMain) whose buttons the user can configure. InitToolbar sets up every
 * item once and then calls RegistToolbarButton, which refills toolStripMain in the order stored in
 * Program.settingData.nToolbarButton and applies the icon/text style and tooltip settings.
 * GetToolbarButtonOrder does the reverse, turning the current item order back into IDs by item
 * Name so it can be saved. The event handlers share sBeforeSearchWord to keep the toolbar search
 * combo and the popup box cbSearchWordWnd in step and to reload the list only when the search text
 * really changes. The menu buttons open the matching context menu held by fContextMenu.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Linq; // for .Net 3.0
using System.Security.Principal;


namespace f_footmark
{
    partial class frmFolderListParts
    {
        /// <summary>
        /// ツールバーの初期化
        /// </summary>
        private bool InitToolbar()
        {
            // Any exception during setup ends the method with false, and whatever part of the
            // setup already ran stays applied; on success it returns true.
            try
            {
                // 表示系：オブジェクトの作成
                {
                    // 本ツールバー
                    toolStripSearchSeparator = new ToolStripSeparator();
                    // Only this separator and the ten in toolStripSeparator are created here;
                    // every other item is an existing field that is only configured. Calling
                    // InitToolbar again replaces this separator object.
                    toolStripSearchSeparator.Name = @"toolStripSearchSeparator";
                    toolStripSearchSeparator.Size = new Size(6, 25);
                    // Overflow Never keeps each item on the strip itself, which matches
                    // CanOverflow = false on both tool strips.
                    toolStripSearchSeparator.Overflow = ToolStripItemOverflow.Never;

                    toolStripSearchIcon.DisplayStyle = ToolStripItemDisplayStyle.Image;
                    toolStripSearchIcon.Name = @"toolStripSearchIcon";
                    toolStripSearchIcon.Size = new Size(23, SEARCH_BOX_WIDTH);
                    toolStripSearchIcon.Overflow = ToolStripItemOverflow.Never;
                    toolStripSearchIcon.Text = @"";
                    toolStripSearchIcon.Visible = true;
                    // ToBitmap makes a new bitmap from the icon resource each time it runs, and
                    // RegistToolbarButton does the same when it swaps the View icon.
                    toolStripSearchIcon.Image = MainResource.IconSearch_16.ToBitmap();

                    toolStripComboSearchWord.Name = @"toolStripComboSearchWord";
                    toolStripComboSearchWord.Font = new Font(@"MS UI Gothic", 9);
                    // The width starts at SEARCH_WORD_WIDTH_MAX and stays fixed because AutoSize
                    // is turned off below. Otherwise the item would be resized to fit its content.
                    toolStripComboSearchWord.Size = new Size(SEARCH_WORD_WIDTH_MAX, 25);
                    toolStripComboSearchWord.Overflow = ToolStripItemOverflow.Never;
                    toolStripComboSearchWord.AutoSize = false;
                    // 右端の項目なので右マージンは不要 (検索バーの幅は右マージンを含めていない)
                    toolStripComboSearchWord.Margin = new Padding(1, 0, 0, 0);
                    // Typed input is capped at 256 characters.
                    toolStripComboSearchWord.MaxLength = 256;
                    toolStripComboSearchWord.ToolTipText = @"";
                    // The drop-down list is rebuilt from the saved search history each time it
                    // opens, so it shows changes made since the last time it was opened.
                    toolStripComboSearchWord.DropDown += new EventHandler(toolStripComboSearchWord_DropDown); // 候補の表示
                    // Each text change can reload the folder list, but only when the text differs
                    // from sBeforeSearchWord (see the handler).
                    toolStripComboSearchWord.TextChanged += new EventHandler(toolStripComboSearchWord_TextChanged);
                    // The KeyPress handler only swallows Enter and Escape and does not start a
                    // search. Searching is driven by TextChanged alone.
                    toolStripComboSearchWord.KeyPress += new KeyPressEventHandler(toolStripComboSearchWord_KeyPress);

                    toolStripSearchButton.Name = @"toolStripSearchButton";
                    toolStripSearchButton.AutoSize = false;
                    // Unlike the icon, the arrow button has AutoSize off, so SEARCH_BUTTON_WIDTH
                    // is kept exactly.
                    toolStripSearchButton.Size = new Size(SEARCH_BUTTON_WIDTH, SEARCH_BOX_WIDTH);
                    toolStripSearchButton.Overflow = ToolStripItemOverflow.Never;
                    toolStripSearchButton.Text = @"";
                    // The arrow button starts hidden. Nothing in this file shows it again.
                    toolStripSearchButton.Visible = false;
                    // ImageScaling None draws the bitmap at its own size instead of fitting it to
                    // the item.
                    toolStripSearchButton.ImageScaling = ToolStripItemImageScaling.None;
                    toolStripSearchButton.Image = MainResource.IconSearch_Arrow.ToBitmap();
                    toolStripSearchButton.Click += new EventHandler(toolStripSearchButton_Click);

                    // 検索バー
                    toolStripSearch.Location = new Point(0, 0);
                    // With Dock None and AutoSize off, the search bar keeps the fixed location and
                    // size given here instead of being laid out by its container.
                    toolStripSearch.Dock = DockStyle.None;
                    toolStripSearch.Name = @"toolStripSearch";
                    toolStripSearch.RenderMode = ToolStripRenderMode.System; // 2010.04.09 .Net3.0クリック対応
                    toolStripSearch.AutoSize = false;
                    // The initial 143x25 size is the only size this method gives the search bar.
                    toolStripSearch.Size = new Size(143, 25);
                    toolStripSearch.TabIndex = 2;
                    toolStripSearch.TabStop = true;
                    toolStripSearch.CanOverflow = false;
                    toolStripSearch.GripStyle = ToolStripGripStyle.Hidden;
                    // Both tool strips share contextMenuBase as their right-click menu.
                    toolStripSearch.ContextMenuStrip = contextMenuBase;
                    toolStripSearch.MouseDown += new MouseEventHandler(this.frmFolderListParts_MouseDown); // ウィンドウのドラッグによる移動
                    toolStripSearch.MouseUp += new MouseEventHandler(this.frmFolderListParts_MouseUp);     // ウィンドウのドラッグによる移動
                    toolStripSearch.MouseMove += new MouseEventHandler(this.frmFolderListParts_MouseMove); // ウィンドウのドラッグによる移動
                    // 検索バーへ追加 2010.04.09 .Net3.0クリック対応

                    toolStripSearch.Items.Clear();
                    // Clearing first means a repeated call does not add duplicates. The order puts
                    // the combo last, on the far right, which is why its right margin was set to
                    // zero above.
                    toolStripSearch.Items.AddRange(new ToolStripItem[] { 
                                        toolStripSearchSeparator, toolStripSearchIcon, toolStripSearchButton, toolStripComboSearchWord });

                    // ツールバーのセパレーコントロール
                    for (int nSeparator = 0; nSeparator < 10; nSeparator++)
                    {
                        // Ten separators are preallocated. RegistToolbarButton hands them out in
                        // order, one for each separator ID in the saved layout.
                        toolStripSeparator[nSeparator] = new ToolStripSeparator();
                        // Names run from "toolStripSeparator_0" to "toolStripSeparator_9".
                        // GetToolbarButtonOrder recognises any name that starts with
                        // "toolStripSeparator_" and is longer than that prefix.
                        toolStripSeparator[nSeparator].Name = @"toolStripSeparator_" + nSeparator.ToString();
                        toolStripSeparator[nSeparator].Size = new Size(6, 25);
                        toolStripSeparator[nSeparator].Overflow = ToolStripItemOverflow.Never;
                    }

                    // 絞込みコンボボックス
                    toolStripComboFilter.DropDownStyle = ComboBoxStyle.DropDownList;
                    toolStripComboFilter.FlatStyle = FlatStyle.Standard;
                    // Main-toolbar item names must stay exactly as written, because
                    // GetToolbarButtonOrder maps items back to toolbar IDs by comparing these
                    // strings.
                    toolStripComboFilter.Name = @"toolStripComboFilter";
                    toolStripComboFilter.AutoSize = false;
                    toolStripComboFilter.Font = new Font(@"MS UI Gothic", 9);  // SystemFonts2.NewFontはないのでとりあえす・・・
                    toolStripComboFilter.Size = new Size(FILTER_COMBO_WIDTH_MAX, 25);
                    toolStripComboFilter.Overflow = ToolStripItemOverflow.Never;
                    toolStripComboFilter.Text = @"";
                    toolStripComboFilter.Visible = true;
                    // Changing the selection stores the new index for this window and reloads the
                    // folder list.
                    toolStripComboFilter.SelectedIndexChanged += new EventHandler(toolStripComboFilter_SelectedIndexChanged);

                    toolStripView.Name = @"toolStripView";
                    toolStripView.Size = new Size(23, SEARCH_BOX_WIDTH);
                    toolStripView.Overflow = ToolStripItemOverflow.Never;
                    // This caption is shown next to the icon only when RegistToolbarButton selects
                    // ImageAndText.
                    toolStripView.Text = @"表示";
                    toolStripView.ImageScaling = ToolStripItemImageScaling.None;
                    // This is the starting icon. RegistToolbarButton replaces it with one that
                    // matches nViewType each time the View button is placed.
                    toolStripView.Image = MainResource.IconViewDetail_16.ToBitmap();
                    // Clicking opens the View context menu just below the button.
                    toolStripView.Click += new EventHandler(toolStripView_Click);

                    // 整列ボタン
                    toolStripSort.Name = @"toolStripSort";
                    toolStripSort.Size = new Size(23, SEARCH_BOX_WIDTH);
                    toolStripSort.Overflow = ToolStripItemOverflow.Never;
                    toolStripSort.Text = @"整列";
                    toolStripSort.ImageScaling = ToolStripItemImageScaling.None;
                    toolStripSort.Image = MainResource.IconSort_16.ToBitmap();
                    toolStripSort.Click += new EventHandler(toolStripSort_Click);

                    // お気に入りメニューボタン
                    toolStripFavorite.Name = @"toolStripFavorite";
                    toolStripFavorite.Size = new Size(23, SEARCH_BOX_WIDTH);
                    toolStripFavorite.Overflow = ToolStripItemOverflow.Never;
                    toolStripFavorite.Text = @"お気に入り";
                    toolStripFavorite.ImageScaling = ToolStripItemImageScaling.None;
                    toolStripFavorite.Image = MainResource.IconFavoriteFolderYellow_16.ToBitmap();
                    toolStripFavorite.Click += new EventHandler(toolStripFavorite_Click);

                    // エクスプローラメニューボタン
                    toolStripExploler.Name = @"toolStripExploler";
                    toolStripExploler.Size = new Size(23, SEARCH_BOX_WIDTH);
                    toolStripExploler.Overflow = ToolStripItemOverflow.Never;
                    toolStripExploler.Text = @"エクスプローラ";
                    toolStripExploler.ImageScaling = ToolStripItemImageScaling.None;
                    toolStripExploler.Image = MainResource.IconExploler_16.ToBitmap();
                    toolStripExploler.Click += new EventHandler(toolStripExploler_Click);

                    // グループリストボタン
                    toolStripGroupList.Name = @"toolStripGroupList";
                    toolStripGroupList.Size = new Size(23, SEARCH_BOX_WIDTH);
                    toolStripGroupList.Overflow = ToolStripItemOverflow.Never;
                    toolStripGroupList.Text = @"グループリスト";
                    toolStripGroupList.ImageScaling = ToolStripItemImageScaling.None;
                    toolStripGroupList.Image = MainResource.IconGroupView_16.ToBitmap();
                    toolStripGroupList.Click += new EventHandler(toolStripGroupList_Click);

                    // URL取得チェックボタン
                    toolStripUrlCheck.Name = @"toolStripUrlCheck";
                    toolStripUrlCheck.Size = new Size(23, SEARCH_BOX_WIDTH);
                    toolStripUrlCheck.Overflow = ToolStripItemOverflow.Never;
                    toolStripUrlCheck.Text = @"URL取得チェック";
                    toolStripUrlCheck.ImageScaling = ToolStripItemImageScaling.None;
                    toolStripUrlCheck.Image = MainResource.IconUrlCheck_16.ToBitmap();
                    toolStripUrlCheck.Click += new EventHandler(toolStripUrlCheck_Click);

                    // プログラムの情報ボタン
                    toolStripInfoIcon.Name = @"toolStripInfoIcon";
                    toolStripInfoIcon.Size = new Size(23, SEARCH_BOX_WIDTH);
                    toolStripInfoIcon.Overflow = ToolStripItemOverflow.Never;
                    toolStripInfoIcon.Text = @"情報";
                    // No ImageScaling is set on this button or the four buttons after it, so they
                    // use the default scaling, unlike the earlier menu buttons that draw at native
                    // size.
                    toolStripInfoIcon.Image = MainResource.IconInfo_16.ToBitmap();
                    toolStripInfoIcon.Click += new EventHandler(toolStripInfoIcon_Click);

                    // プログラム名表示ボタン
                    toolStripTextProgramTitle.BackColor = SystemColors.Control;
                    // The program-title item is a read-only text box that shows text only, sized
                    // to PROGRAM_TITLE_WIDTH_MAX with AutoSize off.
                    toolStripTextProgramTitle.DisplayStyle = ToolStripItemDisplayStyle.Text;
                    toolStripTextProgramTitle.Name = @"toolStripTextProgramTitle";
                    toolStripTextProgramTitle.Font = new Font(@"MS UI Gothic", 9);  // SystemFonts2.NewFontはないのでとりあえす・・・
                    toolStripTextProgramTitle.Size = new Size(PROGRAM_TITLE_WIDTH_MAX, SEARCH_BOX_WIDTH);
                    toolStripTextProgramTitle.Overflow = ToolStripItemOverflow.Never;
                    toolStripTextProgramTitle.ReadOnly = true;
                    toolStripTextProgramTitle.Text = @"";
                    toolStripTextProgramTitle.TextAlign = ContentAlignment.MiddleLeft;
                    toolStripTextProgramTitle.AutoSize = false;
                    toolStripTextProgramTitle.ToolTipText = @"";
                    // TabStop is turned off on the inner TextBox so keyboard tabbing skips the
                    // title.
                    toolStripTextProgramTitle.TextBox.TabStop = false;

                    toolStripHistoryDelete.Name = @"toolStripHistoryDelete";
                    toolStripHistoryDelete.Size = new Size(23, SEARCH_BOX_WIDTH);
                    toolStripHistoryDelete.Overflow = ToolStripItemOverflow.Never;
                    toolStripHistoryDelete.Text = @"削除";
                    toolStripHistoryDelete.Image = MainResource.IconHistoryDelete_16.ToBitmap();
                    // Delete, Copy and the URL-check button send their action through
                    // MenuCommandProc, as their handlers below show.
                    toolStripHistoryDelete.Click += new EventHandler(toolStripHistoryDelete_Click);

                    toolStripPathCopy.Name = @"toolStripPathCopy";
                    toolStripPathCopy.Size = new Size(23, SEARCH_BOX_WIDTH);
                    toolStripPathCopy.Overflow = ToolStripItemOverflow.Never;
                    toolStripPathCopy.Text = @"コピー";
                    toolStripPathCopy.Image = MainResource.IconPathCopy_16.ToBitmap();
                    toolStripPathCopy.Click += new EventHandler(toolStripPathCopy_Click);

                    toolStripClose.Name = @"toolStripClose";
                    toolStripClose.Size = new Size(23, SEARCH_BOX_WIDTH);
                    toolStripClose.Overflow = ToolStripItemOverflow.Never;
                    toolStripClose.Text = @"閉じる";
                    toolStripClose.Image = MainResource.IconClose_16.ToBitmap();
                    // The Close, Reload, Help and Setting click handlers are wired here, but their
                    // bodies are outside this file.
                    toolStripClose.Click += new EventHandler(toolStripClose_Click);

                    toolStripReload.Name = @"toolStripReload";
                    toolStripReload.Size = new Size(23, SEARCH_BOX_WIDTH);
                    toolStripReload.Overflow = ToolStripItemOverflow.Never;
                    toolStripReload.Text = @"更新";
                    toolStripReload.Image = MainResource.IconReload_16.ToBitmap();
                    toolStripReload.Click += new EventHandler(toolStripReload_Click);

                    toolStripHelp.Name = @"toolStripHelp";
                    toolStripHelp.Size = new Size(23, SEARCH_BOX_WIDTH);
                    toolStripHelp.Overflow = ToolStripItemOverflow.Never;
                    toolStripHelp.Text = @"ヘルプ";
                    toolStripHelp.Image = MainResource.IconHelp_16.ToBitmap();
                    toolStripHelp.Click += new EventHandler(toolStripHelp_Click);

                    toolStripSetting.Name = @"toolStripSetting";
                    toolStripSetting.Size = new Size(23, SEARCH_BOX_WIDTH);
                    toolStripSetting.Overflow = ToolStripItemOverflow.Never;
                    toolStripSetting.Text = @"設定";
                    toolStripSetting.ImageScaling = ToolStripItemImageScaling.None;
                    toolStripSetting.Image = MainResource.IconSetting_16.ToBitmap();
                    toolStripSetting.Click += new EventHandler(toolStripSetting_Click);

                    // ツールバーに追加
                    toolStripMain.AutoSize = false;
                    toolStripMain.Location = new Point(0, 0);
                    toolStripMain.Dock = DockStyle.None;
                    toolStripMain.Name = @"toolStripMain";
                    toolStripMain.RenderMode = ToolStripRenderMode.System; // 2010.04.09 .Net3.0クリック対応
                    // The starting size is 542x25 with AutoSize off, so adding or removing items
                    // later does not resize the strip by itself.
                    toolStripMain.Size = new Size(542, 25);
                    toolStripMain.TabIndex = 1;
                    toolStripMain.TabStop = true;
                    toolStripMain.CanOverflow = false;
                    // AllowItemReorder lets the user drag items into a new order at run time.
                    // GetToolbarButtonOrder reads that order back for saving.
                    toolStripMain.AllowItemReorder = true;
                    toolStripMain.AllowDrop = false;
                    // The grip is hidden and the mouse events below move the whole window, so
                    // dragging on an empty part of the toolbar drags the form.
                    toolStripMain.GripStyle = ToolStripGripStyle.Hidden;
                    toolStripMain.ContextMenuStrip = contextMenuBase;
                    toolStripMain.MouseDown += new MouseEventHandler(this.frmFolderListParts_MouseDown); // ウィンドウのドラッグによる移動
                    toolStripMain.MouseUp += new MouseEventHandler(this.frmFolderListParts_MouseUp);     // ウィンドウのドラッグによる移動
                    toolStripMain.MouseMove += new MouseEventHandler(this.frmFolderListParts_MouseMove); // ウィンドウのドラッグによる移動
                }

                // This call must come after every item has been configured, because it only places
                // and styles existing instances. Its return value is not checked.
                RegistToolbarButton();

                // 検索バーの履歴を初期化
                cbSearchWordWnd.Items.Clear(); // ドロップダウンリストの初期化
                // The popup search box starts with a single blank entry and empty text. Its
                // drop-down handler replaces this list with the history when it opens.
                cbSearchWordWnd.Items.Add(@"");
                cbSearchWordWnd.Text = @"";
                // 検索ボックスのポップアップは検索ボタンで開くまで隠しておく
                pictureBoxSearchBack.Visible = cbSearchWordWnd.Visible = false;

                return true;
            }
            catch (Exception ex)
            {
                // The exception is swallowed and reported only through the false return.
                StackTrace stackTrace = new StackTrace();
                return false;
            }
        }

        /// <summary>
        /// ツールバーのボタンを順番に基づ
        /// </summary>
        private bool RegistToolbarButton()
        {
            // The Image/ImageAndText choice goes to the thirteen buttons listed below. The two
            // combos and the title text box are left out.
            ToolStripItemDisplayStyle displayAndImage;  // アイコンとテキスト表示のフラグ

            bool bContainsComboFilter;
            int iSeparatorCount;
            int iToolbarButton;
            bool bTruly = false;

            try
            {
                displayAndImage = ToolStripItemDisplayStyle.Image;
                // Example: with bToolbarText true, the Sort button shows its icon and its caption
                // text; with false it shows the icon alone.
                if (Program.settingData.bToolbarText == true)
                {
                    displayAndImage = ToolStripItemDisplayStyle.ImageAndText;
                }
                toolStripView.DisplayStyle = displayAndImage;
                toolStripSort.DisplayStyle = displayAndImage;
                toolStripFavorite.DisplayStyle = displayAndImage;
                toolStripExploler.DisplayStyle = displayAndImage;
                toolStripGroupList.DisplayStyle = displayAndImage;
                toolStripUrlCheck.DisplayStyle = displayAndImage;
                toolStripInfoIcon.DisplayStyle = displayAndImage;
                toolStripHistoryDelete.DisplayStyle = displayAndImage;
                toolStripPathCopy.DisplayStyle = displayAndImage;
                toolStripClose.DisplayStyle = displayAndImage;
                toolStripReload.DisplayStyle = displayAndImage;
                toolStripHelp.DisplayStyle = displayAndImage;
                toolStripSetting.DisplayStyle = displayAndImage;


                // ボタン構成の追加
                bContainsComboFilter = false;
                iSeparatorCount = 0;
                nProgramTitlePos = -1;
                // Clearing first lets the same item instances be added again without duplicates on
                // a repeated call.
                // 末尾から1つずつ外す (Mono の Clear() は絞込みコンボなどのホストしたコントロールを外さず、再追加で表示されなくなる)
                for (int nItem = toolStripMain.Items.Count - 1; nItem >= 0; nItem--) toolStripMain.Items.RemoveAt(nItem);
                // Each saved ID adds its item in the order stored, and unknown IDs are skipped.
                // Example: {FILTER, SEPARATOR, VIEW, SEPARATOR, SETTING} gives combo, separator_0,
                // View, separator_1, Setting, and iSeparatorCount ends at 2.
                for (int nCounter = 0; nCounter < Program.settingData.nToolbarButton.Length; nCounter++)
                {
                    iToolbarButton = Program.settingData.nToolbarButton[nCounter];
                    switch (iToolbarButton)
                    {
                        case Program.TOOLBAR_ID_FILTER: // 絞込みコンボ
                            toolStripMain.Items.Add(toolStripComboFilter);
                            bContainsComboFilter = true;
                            break;
                        case Program.TOOLBAR_ID_VIEW: // 表示メニュー
                            // The View button icon shows the current view type. Any value other
                            // than icon, list, tile or thumbnail gets the detail icon.
                            switch (nViewType)
                            {
                                case Program.VIEW_TYPE_ICON:
                                    toolStripView.Image = MainResource.IconViewIcon_16.ToBitmap();
                                    break;
                                case Program.VIEW_TYPE_LIST:
                                    toolStripView.Image = MainResource.IconViewList_16.ToBitmap();
                                    break;
                                case Program.VIEW_TYPE_TILE:
                                    toolStripView.Image = MainResource.IconViewTile_16.ToBitmap();
                                    break;
                                case Program.VIEW_TYPE_THUMB:
                                    toolStripView.Image = MainResource.IconViewThumb_16.ToBitmap();
                                    break;
                                default:
                                    toolStripView.Image = MainResource.IconViewDetail_16.ToBitmap();
                                    break;
                            }
                            toolStripMain.Items.Add(toolStripView);
                            break;
                        case Program.TOOLBAR_ID_SORT: // 整列メニュー
                            toolStripMain.Items.Add(toolStripSort);
                            break;
                        case Program.TOOLBAR_ID_FAVORITE: // お気に入りメニュー
                            toolStripMain.Items.Add(toolStripFavorite);
                            break;
                        case Program.TOOLBAR_ID_EXPLOLER: // エクスプローラメニュー
                            toolStripMain.Items.Add(toolStripExploler);
                            break;
                        case Program.TOOLBAR_ID_GROUP_LIST: // グループリストメニュー
                            toolStripMain.Items.Add(toolStripGroupList);
                            break;
                        case Program.TOOLBAR_ID_URL_CHECK: // URL取得チェックメニュー
                            toolStripMain.Items.Add(toolStripUrlCheck);
                            break;
                        case Program.TOOLBAR_ID_INFOICON: // プログラムの情報ボタン
                            toolStripMain.Items.Add(toolStripInfoIcon);
                            break;
                        case Program.TOOLBAR_ID_PROGRAMTITLE: // プログラムの名前
                            toolStripMain.Items.Add(toolStripTextProgramTitle);
                            // This records the title's index in toolStripMain.Items at the moment
                            // it is added. Example: after filter and one separator, the title
                            // lands at index 2.
                            nProgramTitlePos = toolStripMain.Items.Count - 1;
                            break;
                        case Program.TOOLBAR_ID_DELETE: // 履歴から削除
                            toolStripMain.Items.Add(toolStripHistoryDelete);
                            break;
                        case Program.TOOLBAR_ID_COPY: // パスとしてコピー
                            toolStripMain.Items.Add(toolStripPathCopy);
                            break;
                        case Program.TOOLBAR_ID_CLOSE: // 閉じる
                            toolStripMain.Items.Add(toolStripClose);
                            break;
                        case Program.TOOLBAR_ID_RELOAD: // 最新の情報に更新
                            toolStripMain.Items.Add(toolStripReload);
                            break;
                        case Program.TOOLBAR_ID_HELP: // ヘルプ
                            toolStripMain.Items.Add(toolStripHelp);
                            break;
                        case Program.TOOLBAR_ID_SETTING: // 設定
                            toolStripMain.Items.Add(toolStripSetting);
                            break;
                        case Program.TOOLBAR_ID_SEPARATOR: // 区切り
                            // Separators are consumed in order from the ten preallocated ones, so
                            // the Nth separator ID in the layout uses toolStripSeparator[N-1].
                            toolStripMain.Items.Add(toolStripSeparator[iSeparatorCount]);
                            iSeparatorCount++;
                            break;
                        default:
                            break;
                    }
                }
                // When the layout leaves out the filter, the combo is still appended at the end
                // but hidden, so it stays an item of toolStripMain. GetToolbarButtonOrder will
                // then also report FILTER as the last entry.
                if (bContainsComboFilter == false)
                {
                    toolStripComboFilter.Visible = false;
                    toolStripMain.Items.Add(toolStripComboFilter);
                }
                else
                {
                    toolStripComboFilter.Visible = true;
                }

                // 各種ボタンのツールチップ表示
                if (Program.settingData.bToolTipView == true)
                {
                    toolStripComboFilter.ToolTipText = @"抽出条件の指定";
                    toolStripView.ToolTipText = @"表示の切替";
                    toolStripSort.ToolTipText = @"整列条件の指定";
                    // The search bar's icon and arrow button get their tooltips here too, even
                    // though they sit on toolStripSearch and not on toolStripMain.
                    toolStripSearchIcon.ToolTipText = @"フォルダ履歴を検索";
                    toolStripSearchButton.ToolTipText = @"フォルダ履歴を検索";
                    toolStripFavorite.ToolTipText = @"お気に入りフォルダに移動";
                    toolStripExploler.ToolTipText = @"実行中のエクスプローラを参照";
                    toolStripGroupList.ToolTipText = @"グループで表示";
                    toolStripUrlCheck.ToolTipText = @"URL取得チェック";
                    toolStripInfoIcon.ToolTipText = @"プログラムに関する情報を表示";
                    toolStripHistoryDelete.ToolTipText = @"履歴から削除";
                    toolStripPathCopy.ToolTipText = @"パスとしてコピー";
                    toolStripClose.ToolTipText = @"閉じる";
                    toolStripReload.ToolTipText = @"最新の情報に更新";
                    toolStripHelp.ToolTipText = @"ヘルプ";
                    toolStripSetting.ToolTipText = @"設定";
                }
                else
                {
                    toolStripComboFilter.ToolTipText = @"";
                    toolStripView.ToolTipText = @"";
                    toolStripSort.ToolTipText = @"";
                    toolStripSearchIcon.ToolTipText = @"";
                    toolStripSearchButton.ToolTipText = @"";
                    toolStripFavorite.ToolTipText = @"";
                    toolStripExploler.ToolTipText = @"";
                    toolStripGroupList.ToolTipText = @"";
                    toolStripUrlCheck.ToolTipText = @"";
                    toolStripInfoIcon.ToolTipText = @"";
                    toolStripHistoryDelete.ToolTipText = @"";
                    toolStripPathCopy.ToolTipText = @"";
                    toolStripClose.ToolTipText = @"";
                    toolStripReload.ToolTipText = @"";
                    toolStripHelp.ToolTipText = @"";
                    toolStripSetting.ToolTipText = @"";
                }

                // bTruly becomes true only when the whole layout and tooltip pass completes. Any
                // exception leaves it false.
                bTruly = true;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                bTruly = false;
            }

            return bTruly;
        }


        /// <summary>
        /// ツールバーの配置に基づく配列(設定ファイルを保存用)を返す
        /// </summary>
        private bool GetToolbarButtonOrder(ref int[] nNewOrderList)
        {
            // The caller must pass an array already sized to toolStripMain.Items.Count. A
            // different length returns false with the array unchanged.
            try
            {
                if (nNewOrderList.Length != toolStripMain.Items.Count)
                {
                    return false;
                }
                Array.Resize(ref nNewOrderList, toolStripMain.Items.Count);

                // Each item is identified by its Name, in the same order it appears on the
                // toolbar, including any order the user made by dragging.
                for (int nCounter = 0; nCounter < toolStripMain.Items.Count; nCounter++)
                {
                    int nPos = -1;
                    // Names are compared in full, so only items named exactly as in InitToolbar
                    // match.
                    if (toolStripMain.Items[nCounter].Name.CompareTo(@"toolStripComboFilter") == 0)
                    {
                        // This also matches the hidden filter combo that RegistToolbarButton
                        // appends when the layout leaves it out, so the saved order then includes
                        // FILTER at the end.
                        nPos = Program.TOOLBAR_ID_FILTER;
                    }
                    else if (toolStripMain.Items[nCounter].Name.CompareTo(@"toolStripView") == 0)
                    {
                        nPos = Program.TOOLBAR_ID_VIEW;
                    }
                    else if (toolStripMain.Items[nCounter].Name.CompareTo(@"toolStripSort") == 0)
                    {
                        nPos = Program.TOOLBAR_ID_SORT;
                    }
                    else if (toolStripMain.Items[nCounter].Name.CompareTo(@"toolStripFavorite") == 0)
                    {
                        nPos = Program.TOOLBAR_ID_FAVORITE;
                    }
                    else if (toolStripMain.Items[nCounter].Name.CompareTo(@"toolStripExploler") == 0)
                    {
                        nPos = Program.TOOLBAR_ID_EXPLOLER;
                    }
                    else if (toolStripMain.Items[nCounter].Name.CompareTo(@"toolStripGroupList") == 0)
                    {
                        nPos = Program.TOOLBAR_ID_GROUP_LIST;
                    }
                    else if (toolStripMain.Items[nCounter].Name.CompareTo(@"toolStripUrlCheck") == 0)
                    {
                        nPos = Program.TOOLBAR_ID_URL_CHECK;
                    }
                    else if (toolStripMain.Items[nCounter].Name.CompareTo(@"toolStripInfoIcon") == 0)
                    {
                        nPos = Program.TOOLBAR_ID_INFOICON;
                    }
                    else if (toolStripMain.Items[nCounter].Name.CompareTo(@"toolStripTextProgramTitle") == 0)
                    {
                        nPos = Program.TOOLBAR_ID_PROGRAMTITLE;
                    }
                    else if (toolStripMain.Items[nCounter].Name.CompareTo(@"toolStripHistoryDelete") == 0)
                    {
                        nPos = Program.TOOLBAR_ID_DELETE;
                    }
                    else if (toolStripMain.Items[nCounter].Name.CompareTo(@"toolStripPathCopy") == 0)
                    {
                        nPos = Program.TOOLBAR_ID_COPY;
                    }
                    else if (toolStripMain.Items[nCounter].Name.CompareTo(@"toolStripClose") == 0)
                    {
                        nPos = Program.TOOLBAR_ID_CLOSE;
                    }
                    else if (toolStripMain.Items[nCounter].Name.CompareTo(@"toolStripReload") == 0)
                    {
                        nPos = Program.TOOLBAR_ID_RELOAD;
                    }
                    else if (toolStripMain.Items[nCounter].Name.CompareTo(@"toolStripHelp") == 0)
                    {
                        nPos = Program.TOOLBAR_ID_HELP;
                    }
                    else if (toolStripMain.Items[nCounter].Name.CompareTo(@"toolStripSetting") == 0)
                    {
                        nPos = Program.TOOLBAR_ID_SETTING;
                    }
                    else if (toolStripMain.Items[nCounter].Name.Length > @"toolStripSeparator_".Length &&
                        toolStripMain.Items[nCounter].Name.Substring(0, @"toolStripSeparator_".Length).CompareTo(@"toolStripSeparator_") == 0)
                    {
                        nPos = Program.TOOLBAR_ID_SEPARATOR;
                    }

                    // An item with an unrecognised name stops the loop and returns false. Entries
                    // already written for earlier items stay in the array.
                    if (nPos == -1)
                    {
                        return false;
                    }
                    else
                    {
                        // Example: toolbar items combo, separator_0, View give {TOOLBAR_ID_FILTER,
                        // TOOLBAR_ID_SEPARATOR, TOOLBAR_ID_VIEW}, the same form
                        // RegistToolbarButton reads.
                        nNewOrderList[nCounter] = nPos;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                return false;
            }
        }


        /// <summary>
        /// 絞込みコンボボックスの選択による
        /// </summary>
        private void toolStripComboFilter_SelectedIndexChanged(Object sender, System.EventArgs e)
        {
            try
            {
                // This finds this window's entry in folderListManager by passing this.Handle. A
                // negative result means no entry matched, and then nothing changes.
                int nPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, this.Handle);
                if (nPos >= 0)
                {
                    // If the entry has no parts form, the handler stops here. Otherwise it saves
                    // column widths, stores the selected index as nListFilterPos and reloads
                    // through the handle of that entry's parts form.
                    if (frmFolderList.folderListManager[nPos].fFolderListParts == null)
                    {
                        return;
                    }

                    // 列の幅のバックアップ
                    UpdateColumnWidth(columnHeaderProperty);

                    // 絞込み件数の取得
                    frmFolderList.folderListManager[nPos].nListFilterPos = toolStripComboFilter.SelectedIndex;

                    // フォルダ一覧の再読み込み
                    UpdateFolderList(frmFolderList.folderListManager[nPos].fFolderListParts.Handle);
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }

        /// <summary>
        /// 検索ボックスの文字列入力
        /// </summary>
        private void toolStripComboSearchWord_KeyPress(Object sender, KeyPressEventArgs e)
        {
            try
            {
                // Only Enter and Escape are marked as handled; every other key passes through to
                // the combo unchanged.
                if (e.KeyChar == (char)Keys.Enter || e.KeyChar == (char)Keys.Escape) // Enterキー/Escキー
                {
                    e.Handled = true;       // ピー音鳴らないように先に行う 
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }

        /// <summary>
        /// 検索バーの文字列入力
        /// </summary>
        private void toolStripComboSearchWord_TextChanged(Object sender, EventArgs e)
        {
            try
            {
                // sBeforeSearchWord holds the last text that caused a reload. Example: if the text
                // is already "abc" and "abc" is picked from the history, nothing happens and no
                // reload runs.
                if (toolStripComboSearchWord.Text.CompareTo(sBeforeSearchWord) != 0)
                {
                    // The popup box is updated before sBeforeSearchWord is recorded. Then the list
                    // is reloaded for this window, so both search boxes show the same text.
                    cbSearchWordWnd.Text = toolStripComboSearchWord.Text;
                    sBeforeSearchWord = toolStripComboSearchWord.Text;
                    UpdateFolderList(this.Handle);
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }

        /// <summary>
        /// 検索ボックスのリストボックスを下げた時の処理
        /// </summary>
        private void toolStripComboSearchWord_DropDown(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (Program.settingData.sSearchBoxHistory.Length >= 0)
                {
                    // The list is rebuilt on every open. An empty history gives one blank entry so
                    // the drop-down is never empty.
                    toolStripComboSearchWord.Items.Clear(); // ドロップダウンリストの初期化
                    if (Program.settingData.sSearchBoxHistory.Length == 0)
                    {
                        toolStripComboSearchWord.Items.Add(@"");
                    }
                    else
                    {
                        if (Program.settingData.sSearchBoxHistory.Length > 10)
                        {
                            // The resize runs on the shared settings array itself, so the stored
                            // history is cut down as well. Example: with 12 entries, the last two
                            // are dropped for good and only the first 10 are listed.
                            Array.Resize(ref Program.settingData.sSearchBoxHistory, 10);
                        }

                        for (int nCounter = 0; nCounter < Program.settingData.sSearchBoxHistory.Length; nCounter++)
                        {
                            toolStripComboSearchWord.Items.Add(Program.settingData.sSearchBoxHistory[nCounter]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }

        /// <summary>
        /// 検索ボックスの文字列入力
        /// </summary>
        private void cbSearchWordWnd_KeyPress(Object sender, KeyPressEventArgs e)
        {
            try
            {
                // This matches the toolbar combo's KeyPress handler and only stops Enter and
                // Escape from reaching the popup box.
                if (e.KeyChar == (char)Keys.Enter || e.KeyChar == (char)Keys.Escape) // Enterキー/Escキー
                {
                    e.Handled = true;       // ピー音鳴らないように先に行う 
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }

        /// <summary>
        /// 検索バーの文字列入力
        /// </summary>
        private void cbSearchWordWnd_TextChanged(Object sender, EventArgs e)
        {
            try
            {
                // The popup box does not reload anything itself. It copies its text into the
                // toolbar combo, whose TextChanged handler then mirrors the text, records
                // sBeforeSearchWord and reloads, so all reloads happen in one place.
                if (cbSearchWordWnd.Text.CompareTo(sBeforeSearchWord) != 0)
                {
                    toolStripComboSearchWord.Text = cbSearchWordWnd.Text;
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }

        /// <summary>
        /// 検索ボックスのリストボックスを下げた時の処理
        /// </summary>
        private void cbSearchWordWnd_DropDown(System.Object sender, System.EventArgs e)
        {
            // This matches the toolbar combo's drop-down handler, including the 10-entry cut of
            // the shared history array, but has no try/catch, so an exception here reaches the
            // caller.
            if (Program.settingData.sSearchBoxHistory.Length >= 0)
            {
                cbSearchWordWnd.Items.Clear(); // ドロップダウンリストの初期化
                if (Program.settingData.sSearchBoxHistory.Length == 0)
                {
                    cbSearchWordWnd.Items.Add(@"");
                }
                else
                {
                    if (Program.settingData.sSearchBoxHistory.Length > 10)
                    {
                        Array.Resize(ref Program.settingData.sSearchBoxHistory, 10);
                    }

                    for (int nCounter = 0; nCounter < Program.settingData.sSearchBoxHistory.Length; nCounter++)
                    {
                        cbSearchWordWnd.Items.Add(Program.settingData.sSearchBoxHistory[nCounter]);
                    }
                }
            }
        }

        /// <summary>
        /// ツールバーの表示メニュー
        /// </summary>
        private void toolStripView_Click(Object sender, EventArgs e)
        {
            try
            {
                // Without fContextMenu the button does nothing. The menu contents are refreshed
                // for the View group and this window before the menu is shown.
                if (fContextMenu != null)
                {
                    fContextMenu.UpdateContextMenu((int)ContextMenuGroup.View, this.Handle);
                    // The form that owns the menus is brought to the foreground before Show is
                    // called.
                    clsWinAPI.SetForegroundWindow(fContextMenu.Handle);
                    // The position is in toolStripMain coordinates: the button's left edge, just
                    // below it. Example: bounds X=60, Y=0 and a height of 23 place the menu at
                    // (60, 23).
                    fContextMenu.contextMenuToolbarView.Show(toolStripMain, toolStripView.Bounds.X, toolStripView.Bounds.Y + toolStripView.Height);
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }

        /// <summary>
        /// 整列ボタン
        /// </summary>
        private void toolStripSort_Click(Object sender, EventArgs e)
        {
            try
            {
                if (fContextMenu != null)
                {
                    // This follows the same pattern as the View button, but refreshes and shows
                    // the Sort group's menu under the Sort button.
                    fContextMenu.UpdateContextMenu((int)ContextMenuGroup.Sort, this.Handle);
                    clsWinAPI.SetForegroundWindow(fContextMenu.Handle);
                    fContextMenu.contextMenuToolbarSort.Show(toolStripMain, toolStripSort.Bounds.X, toolStripSort.Bounds.Y + toolStripView.Height);
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }

        /// <summary>
        /// お気に入りメニューボタン
        /// </summary>
        private void toolStripFavorite_Click(Object sender, EventArgs e)
        {
            try
            {
                if (fContextMenu != null)
                {
                    // This refreshes the Favorite group for this window and opens its menu at the
                    // Favorite button's left edge.
                    fContextMenu.UpdateContextMenu((int)ContextMenuGroup.Favorite, this.Handle);
                    clsWinAPI.SetForegroundWindow(fContextMenu.Handle);
                    fContextMenu.contextMenuToolbarFavorite.Show(toolStripMain, toolStripFavorite.Bounds.X, toolStripFavorite.Bounds.Y + toolStripView.Height);
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }

        /// <summary>
        /// エクスプローラメニューボタン
        /// </summary>
        private void toolStripExploler_Click(Object sender, EventArgs e)
        {
            try
            {
                if (fContextMenu != null)
                {
                    // This refreshes the Exploler group for this window and opens its menu under
                    // the Exploler button.
                    fContextMenu.UpdateContextMenu((int)ContextMenuGroup.Exploler, this.Handle);
                    clsWinAPI.SetForegroundWindow(fContextMenu.Handle);
                    fContextMenu.contextMenuToolbarExploler.Show(toolStripMain, toolStripExploler.Bounds.X, toolStripExploler.Bounds.Y + toolStripView.Height);
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }

        /// <summary>
        /// グループリストボタン
        /// </summary>
        private void toolStripGroupList_Click(Object sender, EventArgs e)
        {
            try
            {
                if (fContextMenu != null)
                {
                    fContextMenu.UpdateContextMenu((int)ContextMenuGroup.GroupList, this.Handle);
                    clsWinAPI.SetForegroundWindow(fContextMenu.Handle);
                    // The Group List menu is placed using this button's own bounds and height.
                    fContextMenu.contextMenuToolbarGroupList.Show(toolStripMain, toolStripGroupList.Bounds.X, toolStripGroupList.Bounds.Y + toolStripGroupList.Height);
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }

        /// <summary>
        /// URL取得チェック
        /// </summary>
        private void toolStripUrlCheck_Click(Object sender, EventArgs e)
        {
            try
            {
                // The button does not run the action itself. It calls MenuCommandProc with a
                // caption-style string and an empty second argument, so the string must match what
                // MenuCommandProc expects.
                MenuCommandProc(@"URL取得チェック(&U)...", @"");
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }

        /// <summary>
        /// プログラムの情報ボタン
        /// </summary>
        private void toolStripInfoIcon_Click(Object sender, EventArgs e)
        {
            try
            {
                // The program-info display gets this window's handle, the current title text and
                // the status bar text.
                frmFolderList.ShowProgramInfo(this.Handle, toolStripTextProgramTitle.Text, StatusBarLabel.Text);
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }

        /// <summary>
        /// 履歴から削除ボタン
        /// </summary>
        private void toolStripHistoryDelete_Click(Object sender, EventArgs e)
        {
            try
            {
                // Deleting from the history goes through MenuCommandProc, identified by its
                // caption-style string.
                MenuCommandProc(@"履歴から削除(&D)...", @"");
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }

        /// <summary>
        /// パスとしてコピーボタン
        /// </summary>
        private void toolStripPathCopy_Click(Object sender, EventArgs e)
        {
            try
            {
                // Copying as a path also goes through MenuCommandProc with its own caption-style
                // string and an empty second argument.
                MenuCommandProc(@"パスとしてコピー(&A)", @"");
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }
    }
}
