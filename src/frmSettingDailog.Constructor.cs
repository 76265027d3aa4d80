/*
 * Builds the settings dialog by loading every page of controls from the shared
 * Program.settingData, and writes some out-of-range values back into that object once corrected
 * (window position, opacity, wait time). Folder groups, favorite folders, key assignments, program
 * settings, URL rules and toolbar buttons are copied into work arrays, which then feed the list
 * views and list boxes. Icons come from the shell, the program icon cache and the icon data file,
 * with placeholder images when a source fails. Layout stays suspended for the whole load, and the
 * history section must run before the detail section, which reads its count. Any exception stops
 * the load, shows an error and disables OK and Apply.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace f_footmark
{
	internal sealed partial class frmSettingDailog : System.Windows.Forms.Form
	{
		/// <summary>
		/// A 5 by 4 integer table; all its cells are zero at construction.
		/// </summary>
		int[,] nDialogPos = new int[5, 4];

		/// <summary>
		/// -1 is the starting value, before any history sort column has been recorded in this
		/// field.
		/// </summary>
		int nBeforeHistoryEditSortColumn = -1;
		bool bBeforeSortAsc = true;

		/// <summary>
		/// Copy of the stored toolbar button list; it is filled in the toolbar section and passed
		/// by ref to UpdateDestToolbarButton, which may rewrite it.
		/// </summary>
		int[] nDestToolbarButtonList = new int[0];
		/// <summary>
		/// Buttons offered on the source side; the constructor rebuilds this from the destination
		/// list, so it starts empty.
		/// </summary>
		int[] nSrcToolbarButtonList = new int[0];

		/// <summary>
		/// Point.Empty means no mouse-down position has been recorded yet.
		/// </summary>
		System.Drawing.Point mouseDownPoint = System.Drawing.Point.Empty;

		/// <summary>
		/// ダイアログが表示されたときの処理
		/// </summary>
		private frmSettingDailog()
		{
			// InitializeComponent must run first, because every statement below reads or writes
			// designer-created controls.
			InitializeComponent();

			try
			{
				// Layout stays suspended until ResumeLayout near the end of the try block, or in
				// the catch block if loading fails partway.
				this.SuspendLayout();

				//定数で指定に作成されたアイコンをフォームにセットする
				Icon = MainResource.f_footmark;

				//共通変数に、表示したダイアログのハンドルをセットする。
				MainForm.hSettingDialog = this.Handle;

				//ダイアログのハンドルが作成されたときにアイコンをセットするイベントを登録する。
				this.HandleCreated += new System.EventHandler(frmSettingDailog_HandleCreated);
				// Reading this.Handle above already forces the window handle to exist, so these
				// handlers run for any later recreation of the handle and for its destruction.
				this.HandleDestroyed += new System.EventHandler(frmSettingDailog_HandleDestroyed);

				// Only a stored tab index from 0 through TAB_INFO_INDEX is applied; a negative or
				// larger value leaves the tab the designer selected.
				if (Program.settingData.nSelectTab >= 0 &&Program.settingData.nSelectTab <= TAB_INFO_INDEX)
					tabControlDisplay.SelectedIndex = Program.settingData.nSelectTab;

				// コントロールメニューを無効
				clsCommonFunction.DisableSystemMenu(this.Handle, true, false, true, true, true, false);

				// ダイアログの位置
				System.Drawing.Rectangle rc;

				// The stored position is only clamped when GetOnScreenWorkingArea returns true and
				// supplies a working area; otherwise it is used as stored.
				if (frmFolderList.GetOnScreenWorkingArea(
					Program.settingData.nSettingLeft,
					Program.settingData.nSettingTop,
					this.Width,
					this.Height,
					out rc))
				{
					// Each axis is pushed back inside the working area and the result is written
					// back into the settings. With rc.Left 0 and a stored left of -20, left
					// becomes 0; with rc.Right 1920, width 300 and left 1800, left becomes 1620.
					if (Program.settingData.nSettingLeft < rc.Left)
						Program.settingData.nSettingLeft = rc.Left;
					else if (Program.settingData.nSettingLeft + this.Width > rc.Right)
						Program.settingData.nSettingLeft = rc.Right - this.Width;

					// Same clamp vertically: a top above rc.Top moves to rc.Top, and a bottom edge
					// past rc.Bottom moves the top to rc.Bottom minus the dialog height.
					if (Program.settingData.nSettingTop < rc.Top)
						Program.settingData.nSettingTop = rc.Top;
					else if (Program.settingData.nSettingTop + this.Height > rc.Bottom)
						Program.settingData.nSettingTop = rc.Bottom - this.Height;
				}
				// The possibly clamped position is applied directly, so the stored values and the
				// actual window position agree.
				this.Left = Program.settingData.nSettingLeft;
				this.Top = Program.settingData.nSettingTop;

				// アイコンリストを作成
				imageSmallIcon.Images.Clear();
				// All images in this list are 16x16 at 32-bit depth, so every icon added later is
				// drawn at that size.
				imageSmallIcon.ImageSize = new System.Drawing.Size(16, 16);
				imageSmallIcon.TransparentColor = System.Drawing.Color.Transparent;
				imageSmallIcon.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
				// Each index is captured as Count - 1 right after its Add, so it stays correct
				// whatever the list held before. After the Clear above, the sort arrows get
				// indices 0 and 1 and the no-icon image gets 2.
				imageSmallIcon.Images.Add(IMAGE_SORT_ASC, MainResource.SortGlyphAsc);
				nSortAscIndex = imageSmallIcon.Images.Count - 1;
				imageSmallIcon.Images.Add(IMAGE_SORT_DESC, MainResource.SortGlyphDesc);
				nSortDescIndex = imageSmallIcon.Images.Count - 1;
				imageSmallIcon.Images.Add(IMAGE_NO_ICON, MainResource.NoIcon);
				nNoIconIndex = imageSmallIcon.Images.Count - 1;
				// The folder icon falls back to the no-icon image, so nFolderIconIndex is valid
				// even when the shell lookup below fails.
				nFolderIconIndex = nNoIconIndex;

				//フォルダのアイコン
				clsWinAPI.SHFILEINFO shfi = new clsWinAPI.SHFILEINFO();
				// Asks the shell for the small icon of the temp directory, which is always a
				// folder, to get the system folder icon. The call returns zero on failure.
				IntPtr hSuccess = clsWinAPI.SHGetFileInfo(Path.GetTempPath(), 0, ref shfi, (uint)Marshal.SizeOf(shfi), clsWinAPI.SHGFI_ICON | clsWinAPI.SHGFI_SMALLICON);
				if (hSuccess != IntPtr.Zero)
				{
					// The folder icon is only added and indexed when SHGetFileInfo succeeded and
					// filled shfi.hIcon.
					imageSmallIcon.Images.Add(IMAGE_FOLDER_ICON, System.Drawing.Icon.FromHandle(shfi.hIcon));
					nFolderIconIndex = imageSmallIcon.Images.Count - 1;
				}


				//プログラム画面の初期化
				lvProgramSetting.View = System.Windows.Forms.View.Details;
				// Both the small and large image lists point to the same 16x16 list, so every view
				// mode shows the same icons.
				lvProgramSetting.SmallImageList = imageSmallIcon;
				lvProgramSetting.LargeImageList = imageSmallIcon;
				// Keeps the item and selected-index collections for use elsewhere in the dialog.
				lviCollection = lvProgramSetting.Items;
				lviSelect = lvProgramSetting.SelectedIndices;

				//フォルダ変更履歴画面の初期化
				lvFolderHistory.View = System.Windows.Forms.View.Details;
				// The history list shares the same image list, so sort glyph and icon indices mean
				// the same thing in both list views.
				lvFolderHistory.SmallImageList = imageSmallIcon;
				lvFolderHistory.LargeImageList = imageSmallIcon;
			
				//////////////////////////////////////////////
				// 基本
				{
					//////////////////////////////////////
					//ダイアログ位置のラジオボタンの選択
					if (Program.settingData.bJoinDialog == false)
					{
						// When the dialog is not joined to another window, the desktop-inside
						// option is usable and the offset and size-adjust controls are disabled.
						radioBefore.Checked = true;
						checkBoxDesktop.Enabled = true;
						numericUpDownAdjustX.Enabled = false;
						numericUpDownAdjustY.Enabled = false;
						checkBoxAdjustSize.Enabled = false;
					}
					else
					{
						// nJoinPos 0, 1 and 2 select left, top and right; any other value,
						// including negative ones, selects bottom.
						switch (Program.settingData.nJoinPos)
						{
							case 0:
								radioLeft.Checked = true;
								break;
							case 1:
								radioTop.Checked = true;
								break;
							case 2:
								radioRight.Checked = true;
								break;
							default:
								radioBottom.Checked = true;
								break;
						}
						// A joined dialog flips the enabled states of the non-joined branch:
						// desktop-inside off, offset and size adjustment on.
						checkBoxDesktop.Enabled = false;
						numericUpDownAdjustX.Enabled = true;
						numericUpDownAdjustY.Enabled = true;
						checkBoxAdjustSize.Enabled = true;
					}
					// These values are loaded even when the controls are disabled, so enabling
					// them later shows the stored numbers.
					numericUpDownAdjustX.Value = Program.settingData.nAdjustLeft;
					numericUpDownAdjustY.Value = Program.settingData.nAdjustTop;
					checkBoxAdjustSize.Checked = Program.settingData.bAdjustDlgSize;
					checkBoxDesktop.Checked = Program.settingData.bDesktopInside;

					///////////////////////////////////////
					//ダイアログの透明度
					if (Program.settingData.nOpacity < 50 || Program.settingData.nOpacity > 100)
						Program.settingData.nOpacity = 100;
					// Opacity is first forced into 50..100, falling back to 100, and the slider
					// moves in 5% steps from 50. For example, 75 gives slider position (75 - 50) /
					// 5 = 5 and label "75%", and 100 gives 10.
					txtOpacityLabel.Text = Program.settingData.nOpacity.ToString() + "%";
					trackBarOpacity.Value = (Program.settingData.nOpacity - 50) / 5;
					checkBoxImeOpacityCtrl.Checked = Program.settingData.bImeOpacityCtrl;

					///////////////////////////////////////
					//タイトルバーのチェックボックスをセットする。
					checkBoxWndTitle.Checked = Program.settingData.bViewWndTitle;

					///////////////////////////////////////
					//ツールバーのチェックボックスをセットする。
					checkBoxToolbar.Checked = Program.settingData.bViewToolbar;
					// The search-box option only applies when the toolbar is shown, so its enabled
					// state follows bViewToolbar.
					if (Program.settingData.bViewToolbar)
						checkBoxSearchBox.Enabled = true;
					else
						checkBoxSearchBox.Enabled = false;
					checkBoxSearchBox.Checked = Program.settingData.bViewSearchBox;

					///////////////////////////////////////
					//ステータスバーのチェックボックスをセットする。
					checkBoxStatusBar.Checked = Program.settingData.bViewStatusLabel;
					///////////////////////////////////////
					//ポップアップメッセージのチェックボックスをセットする。
					checkBoxPopupMessage.Checked = Program.settingData.bShowPopupMessage;

					///////////////////////////////////////
					//子ウィンドウとしてファイル一覧を表示するのチェックボックスをセットする。
					checkBoxDialogChild.Checked = Program.settingData.bChildFolderList;
					// A child folder list disables the IME opacity and window-title options; the
					// other layout enables them.
					if (checkBoxDialogChild.Checked)
					{
						checkBoxImeOpacityCtrl.Enabled = false;
						checkBoxWndTitle.Enabled = false;
					}
					else
					{
						checkBoxImeOpacityCtrl.Enabled = true;
						checkBoxWndTitle.Enabled = true;
					}

					//Windows95,Windows98,WindowsMeの場合
					if (Program.nOsVersion == 3 || Program.nOsVersion == 2)
					{
						// On the OS versions coded 2 and 3 the child-window option is locked off
						// and a warning label explains why.
						checkBoxDialogChild.Enabled = false;
						lblChildWarning.Visible = true;
					}
					else
					{
						checkBoxDialogChild.Enabled = true;
						lblChildWarning.Visible = false;
					}


					///////////////////////////////////////
					//起動時にダイアログを開くのチェックボックスをセットする。	
					checkOpenAutoList.Checked = Program.settingData.bOpenAutoList;

					///////////////////////////////////////
					//フォルダ一覧表示待機時間をセットする。
					if (Program.settingData.nIntervalTime < 0 || Program.settingData.nIntervalTime > 999)
						Program.settingData.nIntervalTime = 0;
					// The stored wait time is kept in tenths and must be 0..999, otherwise it
					// becomes 0. For example, 25 is shown as 2.5 in the numeric box.
					numericUpDownInterval.Value = Program.settingData.nIntervalTime / 10.0M;
					// The wait time can only be edited when opening the list at startup is turned
					// on.
					numericUpDownInterval.Enabled = true;
					if (checkOpenAutoList.Checked == false)
						numericUpDownInterval.Enabled = false;
				}
				//////////////////////////////////////////////
				// 表示
				{
					///////////////////////////////////////
					//表示タイプ
					radioViewThumb.Checked = false;
					// All view radio buttons are cleared first, so the switch leaves exactly one
					// of them checked.
					radioViewTile.Checked = false;
					radioViewIcon.Checked = false;
					radioViewList.Checked = false;
					radioViewDetail.Checked = false;

					// View codes are 3 tile, 0 icon, 1 list and 2 detail; any other code selects
					// thumbnails.
					switch (Program.settingData.nViewType)
					{
						case 3:
							radioViewTile.Checked = true;
							break;
						case 0:
							radioViewIcon.Checked = true;
							break;
						case 1:
							radioViewList.Checked = true;
							break;
						case 2:
							radioViewDetail.Checked = true;
							break;
						default:
							radioViewThumb.Checked = true;
							break;
					}

					///////////////////////////////////////
					//縮小画像サイズ
					switch (Program.settingData.nThumbSize)
					{
						// The slider positions 0 to 5 stand for 32, 48, 64, 72, 96 and 256 pixels.
						// Any size not listed, 64 included, lands in the default branch at
						// position 2 with text "64".
						case 32:
							trackBarIconSize.Value = 0;
							txtIconSize.Text = "32";
							break;
						case 48:
							trackBarIconSize.Value = 1;
							txtIconSize.Text = "48";
							break;
						case 72:
							trackBarIconSize.Value = 3;
							txtIconSize.Text = "72";
							break;
						case 96:
							trackBarIconSize.Value = 4;
							txtIconSize.Text = "96";
							break;
						case 256:
							trackBarIconSize.Value = 5;
							txtIconSize.Text = "256";
							break;
						default:
							trackBarIconSize.Value = 2;
							txtIconSize.Text = "64";
							break;
					}

					///////////////////////////////////////
					//縮小画像の表示
					radioThumbPic1.Checked = false;
					// All thumbnail-picture radio buttons are cleared first, so only one stays
					// checked.
					radioThumbPic4.Checked = false;
					radioThumbPicNone.Checked = false;

					// Picture counts 1 and 4 map to their own buttons; any other stored count
					// selects no picture.
					switch (Program.settingData.nThumbPicture)
					{
						case 1:
							radioThumbPic1.Checked = true;
							break;
						case 4:
							radioThumbPic4.Checked = true;
							break;
						default:
							radioThumbPicNone.Checked = true;
							break;
					}

					///////////////////////////////////////
					//省略記号以降の文字数をセットする。
					numericUpDownShortLen.Value = Program.settingData.nShortPathLen;

					///////////////////////////////////////
					//フォルダ名表示方法
					if (Program.settingData.bDisplayFolderPath == false)
					{
						// Three display states: title only (no folder path), shortened path, or
						// full path. The length box is enabled for title only and shortened path,
						// and disabled only for the full path.
						radioShortPathYes.Checked = false;
						radioShortPathNo.Checked = false;
						numericUpDownShortLen.Enabled = true;
						radioDisplayTitleOnly.Checked = true;
					}
					else if (Program.settingData.bShortPath == true)
					{
						radioShortPathYes.Checked = true;
						radioShortPathNo.Checked = false;
						numericUpDownShortLen.Enabled = true;
						radioDisplayTitleOnly.Checked = false;
					}
					else
					{
						radioShortPathYes.Checked = false;
						radioShortPathNo.Checked = true;
						numericUpDownShortLen.Enabled = false;
						radioDisplayTitleOnly.Checked = false;
					}

					///////////////////////////////////////
					//ツールチップ機能をチェック
					checkToolTipView.Checked = Program.settingData.bToolTipView;

					///////////////////////////////////////
					//フォルダ・アイコン登録
					//アイコン一覧の初期化
					imageSmallFolderGroupIcon.Images.Clear();
					// Folder group icons get two lists, 16x16 and 32x32, both 32-bit, matching the
					// bitmap sizes created below.
					imageSmallFolderGroupIcon.ImageSize = new System.Drawing.Size(16, 16);
					imageSmallFolderGroupIcon.TransparentColor = System.Drawing.Color.Transparent;
					imageSmallFolderGroupIcon.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
					imageLargeFolderGroupIcon.Images.Clear();
					imageLargeFolderGroupIcon.ImageSize = new System.Drawing.Size(32, 32);
					imageLargeFolderGroupIcon.TransparentColor = System.Drawing.Color.Transparent;
					imageLargeFolderGroupIcon.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;

					//特殊フォルダを含むをチェック
					checkBoxSpecialFolder.Checked = Program.settingData.bDisplaySpecialFolder;

					//フォルダ一覧画面の初期化・登録
					lvFolderGroup.View = System.Windows.Forms.View.Details;

					// The work array is resized to the stored group count and each field is copied
					// one by one; bitmaps start null and are filled below only for icon type 2.
					Array.Resize(ref folderGroupWork, Program.settingData.FolderGroupList.Length);
					int nFolderGroupIconCount = 0;
					// bLoadHistory is reset here, before the folder group list is built.
					bLoadHistory = false;
					for (int i = 0; i < Program.settingData.FolderGroupList.Length; i++)
					{
						folderGroupWork[i].sGroupPath = Program.settingData.FolderGroupList[i].sGroupPath;
						folderGroupWork[i].sGroupName = Program.settingData.FolderGroupList[i].sGroupName;
						folderGroupWork[i].nGroupType = Program.settingData.FolderGroupList[i].nGroupType;
						folderGroupWork[i].bSubFolder = Program.settingData.FolderGroupList[i].bSubFolder;
						folderGroupWork[i].bNoHistory = Program.settingData.FolderGroupList[i].bNoHistory;
						folderGroupWork[i].nGroupIconType = Program.settingData.FolderGroupList[i].nGroupIconType;
						folderGroupWork[i].nGroupIconResourceIndex = Program.settingData.FolderGroupList[i].nGroupIconResourceIndex;
						folderGroupWork[i].sGroupIconFilePath = Program.settingData.FolderGroupList[i].sGroupIconFilePath;
						folderGroupWork[i].nGroupIconFileIndex = Program.settingData.FolderGroupList[i].nGroupIconFileIndex;
						folderGroupWork[i].bitmapIconSmall = null;
						folderGroupWork[i].bitmapIconLarge = null;

						// Only groups with icon type 2 keep their image in the icon data file, so
						// they are counted to size the bitmap arrays.
						if (folderGroupWork[i].nGroupIconType == 2)
							nFolderGroupIconCount++;
					}

					// With no type-2 groups, no bitmaps are allocated and the icon file is not
					// read for this section.
					if (nFolderGroupIconCount > 0)
					{
						// One 16x16 and one 32x32 ARGB bitmap is allocated per type-2 group, ready
						// for clsIconListFile.Load to fill.
						bitmapFolderGroupSmall = new System.Drawing.Bitmap[nFolderGroupIconCount];
						bitmapFolderGroupLarge = new System.Drawing.Bitmap[nFolderGroupIconCount];

						for (int i = 0; i < nFolderGroupIconCount; i++)
						{
							bitmapFolderGroupSmall[i] = new Bitmap(16, 16, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
							bitmapFolderGroupLarge[i] = new Bitmap(32, 32, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
						}

						// Section 0 of the icon data file is loaded, with the count of bitmaps
						// expected. On success the bitmaps come back in the same order as the
						// type-2 groups.
						if (clsIconListFile.Load(
							0,
							Program.sIconDataFileName, 
							Program.sSettingKey, 
							nFolderGroupIconCount, 
							ref bitmapFolderGroupSmall,
							ref bitmapFolderGroupLarge))
						{
							// i2 walks the loaded bitmaps while i walks all groups, so the k-th
							// type-2 group gets the k-th bitmap. For example, with types [0, 2, 1,
							// 2], groups 1 and 3 get bitmaps 0 and 1.
							int i2 = 0;
							for (int i = 0; i < folderGroupWork.Length; i++)
							{
								if (folderGroupWork[i].nGroupIconType == 2)
								{
									// Clones are stored, so each work entry holds its own bitmap
									// separate from the shared arrays.
									folderGroupWork[i].bitmapIconSmall = (Bitmap)bitmapFolderGroupSmall[i2].Clone();
									folderGroupWork[i].bitmapIconLarge = (Bitmap)bitmapFolderGroupLarge[i2].Clone();
									i2++;
								}
							}
						}
						else
						{
							// If loading fails, every type-2 group gets the IconNone placeholder
							// in both sizes, so none of them is left without an image.
							for (int i = 0; i < folderGroupWork.Length; i++)
							{
								if (folderGroupWork[i].nGroupIconType != 2)
									continue;
								folderGroupWork[i].bitmapIconSmall = MainResource.IconNone.ToBitmap();
								folderGroupWork[i].bitmapIconLarge = MainResource.IconNone.ToBitmap();
							}
						}
					}

					// The group list and its menu are built only after every work entry and its
					// bitmaps are set.
					SetFolderGroupList();
					UpdateFolderGroupMenu();
				}
				//////////////////////////////////////////////
				// 動作
				{
					///////////////////////////////////////
					//ダイアログメニューのチェックボックスをセットする。
					checkBoxDialogMenu.Checked = Program.settingData.bDialogMenu;

					///////////////////////////////////////
					//開くボタンのチェックボックスをセットする。
					checkBoxDialogMenuOkButton.Checked = Program.settingData.bDialogMenuOkBtn;

					///////////////////////////////////////
					//ダイアログの位置をセット
					radioButtonPosNo.Checked = false;
					// All position radio buttons are cleared first, so exactly one ends up
					// checked.
					radioButtonPosCenter.Checked = false;
					radioButtonPosManual.Checked = false;

					// Position code 1 selects centered, 2 selects manual, and anything else
					// selects no positioning.
					if (Program.settingData.nDialogPosition == 1)
						radioButtonPosCenter.Checked = true;
					else if (Program.settingData.nDialogPosition == 2)
						radioButtonPosManual.Checked = true;
					else
						radioButtonPosNo.Checked = true;

					// The X and Y boxes are only editable for manual positioning, but their stored
					// values are loaded in every case.
					if (Program.settingData.nDialogPosition == 2)
					{
						numericUpDownPosX.Enabled = true;
						numericUpDownPosY.Enabled = true;
					}
					else
					{
						numericUpDownPosX.Enabled = false;
						numericUpDownPosY.Enabled = false;
					}

					numericUpDownPosX.Value = Program.settingData.nDialogPosX;
					numericUpDownPosY.Value = Program.settingData.nDialogPosY;

					///////////////////////////////////////
					//ダイアログサイズのチェックボックス、数値をセットする。
					checkBoxSize.Checked = Program.settingData.bDialogSize;
					// The width and height boxes follow the size checkbox; their values are loaded
					// even when disabled.
					if (Program.settingData.bDialogSize)
					{
						numericUpDownDialogWidth.Enabled = true;
						numericUpDownDialogHeight.Enabled = true;
					}
					else
					{
						numericUpDownDialogWidth.Enabled = false;
						numericUpDownDialogHeight.Enabled = false;
					}
					numericUpDownDialogWidth.Value = Program.settingData.nDialogWidth;
					numericUpDownDialogHeight.Value = Program.settingData.nDialogHeight;

					///////////////////////////////////////
					//ダイアログボタンのチェックボックスをセットする。
					checkBoxDialogButtonSet.Checked = Program.settingData.bDialogButtonSet;

					///////////////////////////////////////
					//ファンクションキーの受け皿を作成、表示する。
					//「ファンクションキー」
					Program.FunctionKeyDefine[] DefineList = new Program.FunctionKeyDefine[0];
					// Key assignments are only built when a function-key definition list is
					// available; otherwise the key assignment list is left untouched.
					if (Program.GetFunctionKeyDefine(ref DefineList))
					{
						// InitKeyCodeMap runs before the list is filled and shown.
						InitKeyCodeMap();	//別キー変換

						// One work entry per defined function, starting from the definition's
						// default key and modifiers, with nSrcPos -1 meaning no stored assignment.
						Array.Resize(ref keyAssignWork, DefineList.Length);
						for (int i = 0; i < DefineList.Length; i++)
						{
							keyAssignWork[i].nFunctionCode = DefineList[i].nFunctionCode;
							keyAssignWork[i].nKeyCode = DefineList[i].nInitKeyCode;
							keyAssignWork[i].nKeyModCode = DefineList[i].nInitKeyModCode;
							keyAssignWork[i].nSrcPos = -1;

							// A stored assignment with the same function code replaces the
							// defaults and records its index in the stored array in nSrcPos. Only
							// the first match counts, because of the break.
							for (int j = 0; j < Program.settingData.KeyAssign.Length; j++)
							{
								if (Program.settingData.KeyAssign[j].nFunctionCode == DefineList[i].nFunctionCode)
								{
									keyAssignWork[i].nFunctionCode = Program.settingData.KeyAssign[j].nFunctionCode;
									keyAssignWork[i].nKeyCode = Program.settingData.KeyAssign[j].nKeyCode;
									keyAssignWork[i].nKeyModCode = Program.settingData.KeyAssign[j].nKeyModCode;
									keyAssignWork[i].nSrcPos = j;
									break;
								}
							}
						}

						// The list is shown with nothing selected yet, so edit actions start
						// disabled.
						SetKeyAssignList(DefineList);

						btnKeyAssignEdit.Enabled = false;
						MenuItemKeyEdit.Enabled = false;
					}
					// The temporary definition array is emptied once the work array has been built
					// from it.
					Array.Resize(ref DefineList, 0);

					///////////////////////////////////////
					//境界線ドラッグ操作のチェックボックスをセットする。
					if (!Program.settingData.bDClickMove)
					{
						// Both branches load the stored OK-on-double-click value; they differ only
						// in which radio button is checked and whether that checkbox is enabled.
						radioButtonSingleClk.Checked = true;
						radioButtonDoubleClk.Checked = false;
						checkBoxbDClickOk.Enabled = true;
						checkBoxbDClickOk.Checked = Program.settingData.bDClickOkBtn;
					}
					else
					{
						radioButtonSingleClk.Checked = false;
						radioButtonDoubleClk.Checked = true;
						checkBoxbDClickOk.Enabled = false;
						checkBoxbDClickOk.Checked = Program.settingData.bDClickOkBtn;
					}
				}

				///////////////////////////////////////
				//プログラム設定を作成
				{
					///////////////////////////////////////
					//プログラム画面のリストビュー作成
					lvProgramSetting.Columns.Clear();
					// Column widths come from the stored settings, and the column order here sets
					// the column indices used by the stored sort column.
					lvProgramSetting.Columns.Add("プログラム", Program.settingData.nListPrgWidthProgram, System.Windows.Forms.HorizontalAlignment.Left);
					lvProgramSetting.Columns.Add("クラス名", Program.settingData.nListPrgWidthClassName, System.Windows.Forms.HorizontalAlignment.Left);
					lvProgramSetting.Columns.Add("タイトル", Program.settingData.nListPrgWidthTitle, System.Windows.Forms.HorizontalAlignment.Left);
					lvProgramSetting.Columns.Add("URL", Program.settingData.nListPrgWidthUrl, System.Windows.Forms.HorizontalAlignment.Left);
					lvProgramSetting.Columns.Add("待機時間", Program.settingData.nListPrgWidthWait, System.Windows.Forms.HorizontalAlignment.Right);
					lvProgramSetting.Columns.Add("有効/無効", Program.settingData.nListPrgWidthIgnore, System.Windows.Forms.HorizontalAlignment.Left);
					lvProgramSetting.Columns.Add("登録日時", Program.settingData.nListPrgWidthRegistTime, System.Windows.Forms.HorizontalAlignment.Left);
					lvProgramSetting.Columns.Add("最終使用日時", Program.settingData.nListPrgWidthLastUseTime, System.Windows.Forms.HorizontalAlignment.Left);
					lvProgramSetting.Columns.Add("サイズ・位置", Program.settingData.nListPrgWidthNoResize, System.Windows.Forms.HorizontalAlignment.Left);

					// Sort column and direction are loaded before the list is filled, so
					// SortProgramList below can apply them.
					nPrgEditSortColumn = Program.settingData.nListPrgSortColumn;
					nPrgEditSortAsc = Program.settingData.bListPrgSortAsc;

					///////////////////////////////////////
					//プログラムの情報を読み込む
					Array.Resize(ref programSettingWork, 0);
					Array.Resize(ref programSettingDelete, 0);

					for (int i = 0; i < Program.settingData.ProgramSetting.Length; i++)
					{
						// Entries with a null or empty program path are skipped and never enter
						// the work array.
						bool bCache = true;
						if (Program.settingData.ProgramSetting[i].sProgramPath == null)
							bCache = false;
						else if (Program.settingData.ProgramSetting[i].sProgramPath.Length == 0)
							bCache = false;

						if (bCache)
						{
							int nPos = programSettingWork.Length;
							Array.Resize(ref programSettingWork, nPos + 1);
							programSettingWork[nPos].sProgramPath = Program.settingData.ProgramSetting[i].sProgramPath;
							programSettingWork[nPos].sClassName = Program.settingData.ProgramSetting[i].sClassName;
							programSettingWork[nPos].sProgramTitle = Program.settingData.ProgramSetting[i].sProgramTitle;
							programSettingWork[nPos].nIntervalTime = Program.settingData.ProgramSetting[i].nIntervalTime;
							programSettingWork[nPos].bIgnore = Program.settingData.ProgramSetting[i].bIgnore;
							programSettingWork[nPos].bNoResize = Program.settingData.ProgramSetting[i].bNoResize;
							programSettingWork[nPos].nGetUrl = Program.settingData.ProgramSetting[i].nGetUrl;
							programSettingWork[nPos].dtRegistTime = Program.settingData.ProgramSetting[i].dtRegistTime;
							programSettingWork[nPos].dtLastUseTime = Program.settingData.ProgramSetting[i].dtLastUseTime;
							// Every entry starts with the no-icon image; it is replaced only when
							// a cached small icon is found.
							programSettingWork[nPos].nIconIndex = nNoIconIndex;

							Icon IconLarge, IconSmall;
							// The small cached icon is added to the shared image list and its new
							// index stored; the large icon is not used here.
							if (Program.GetCacheProgramIcon(Program.settingData.ProgramSetting[i].sProgramPath, out IconLarge, out IconSmall))
							{
								if (IconSmall != null)
								{
									imageSmallIcon.Images.Add(IconSmall);
									programSettingWork[nPos].nIconIndex = imageSmallIcon.Images.Count - 1;
								}
							}
							// Both icons are disposed once the small one has been handed to the
							// image list, whether or not the lookup succeeded.
							if (IconLarge != null)
							{
								IconLarge.Dispose();
								IconLarge = null;
							}
							if (IconSmall != null)
							{
								IconSmall.Dispose();
								IconSmall = null;
							}
						}
					}

					//条件登録件数を表示
					this.txtProgramStatus.Text = Program.settingData.ProgramSetting.Length.ToString() + "件のプログラムが登録済みです（上限 " + 100.ToString() + "件）";
					// The status counts all stored program entries, including skipped ones, and
					// the list is sorted before its virtual size is set.
					SortProgramList(nPrgEditSortColumn, nPrgEditSortAsc);
					// The list view is virtual: its item count comes from the work array length,
					// not from added items.
					lvProgramSetting.VirtualListSize = programSettingWork.Length;
					
					//初期状態では選択解除
					if (lvProgramSetting.Items.Count > 0)
					{
						// Only item 0 is deselected, leaving no selection after the first load, so
						// edit and delete start disabled.
						lviCollection[0].Selected = false;
					}

					btnProgramEdit.Enabled = false;
					btnProgramDel.Enabled = false;
					MenuItemEdit.Enabled = false;
					MenuItemDelete.Enabled = false;

					///////////////////////////////////////
					//　プログラムが登録されていない場合は履歴を作らないしない
					checkNoProgramRegist.Checked = Program.settingData.bInitProgramIgnore;

					///////////////////////////////////////
					//URL自動取得
					checkInitGetUrl.Checked = Program.settingData.bInitGetUrl;
					// The handler is attached after Checked is set, so loading the stored value
					// does not raise checkInitGetUrl_CheckedChanged.
					checkInitGetUrl.CheckedChanged += new System.EventHandler(this.checkInitGetUrl_CheckedChanged);

					///////////////////////////////////////
					//プログラム一致のチェックボックス
					checkBoxLikeProgramMatch.Checked = Program.settingData.bLikeProgramMatch;
				}

				///////////////////////////////////////
				//フォルダ変更履歴編集
				{
					//フォルダ履歴画面のリストビュー作成
					lvFolderHistory.Columns.Clear();
					// History columns come in this order, with widths from the stored settings.
					lvFolderHistory.Columns.Add("フォルダ", Program.settingData.nListHistroyWidthFolder, HorizontalAlignment.Left);
					lvFolderHistory.Columns.Add("前回使用日時", Program.settingData.nListHistroyWidthDate, HorizontalAlignment.Left);
					lvFolderHistory.Columns.Add("プログラム", Program.settingData.nListHistroyWidthProgram, HorizontalAlignment.Left);
					lvFolderHistory.Columns.Add("URL", Program.settingData.nListHistroyWidthUrl, HorizontalAlignment.Left);

					nHistoryEditSortColumn = Program.settingData.nListHistroySortColumn;
					bHistoryEditSortAsc = Program.settingData.bListHistroySortAsc;

					//フィルターリストを設定
					string[] sFilterList = new string[] { "全て", "フォルダ", "プログラム", "URL" };
					cbFilterColumn.Items.Clear();
					cbFilterColumn.Items.AddRange(sFilterList);
					// The filter starts at index 0, the first entry, with an empty filter word, so
					// the first query below uses no filter.
					cbFilterColumn.SelectedIndex = 0;
					txtFilterWord.Text = "";
					txtHistoryStatus.Text = "";

					// The work and delete history arrays start empty so GetFolderHistory fills
					// them fresh.
					Array.Resize(ref folderHistoryWork, 0);
					Array.Resize(ref folderHistoryDelete, 0);
					sHistoryEditFilterWord = "";

					GetFolderHistory(
						cbFilterColumn.SelectedIndex,
						sHistoryEditFilterWord,
						nHistoryEditSortColumn,
						bHistoryEditSortAsc,
						false);	//位置・長さを後で適用するので

					// The virtual history list is sized from what GetFolderHistory loaded; the
					// detail section below reads this same length for its count.
					lvFolderHistory.VirtualListSize = folderHistoryWork.Length;

					// Nothing is selected at first, so delete actions start disabled.
					btnDeleteHistory.Enabled = false;
					MenuItemDeleteHistory.Enabled = false;
				}

				//////////////////////////////////////////////
				// お気に入りフォルダ
				///////////////////////////////////////
				{
					//お気に入りフォルダメニューの登録タイプをセットする。
					radioButtonFavariteFirst.Checked = false;
					// All favorite-type radio buttons are cleared first, so only one stays
					// checked.
					radioButtonFavariteLast.Checked = false;
					radioButtonFavariteZero.Checked = false;
					radioButtonFavariteNone.Checked = false;

					// Types 1, 2 and 3 map to first, last and zero; any other value selects none.
					switch (Program.settingData.nFavoriteFolderType)
					{
						case 1:
							radioButtonFavariteFirst.Checked = true;
							break;
						case 2:
							radioButtonFavariteLast.Checked = true;
							break;
						case 3:
							radioButtonFavariteZero.Checked = true;
							break;
						default:
							radioButtonFavariteNone.Checked = true;
							break;
					}

					//アイコンリストを作成
					imageSmallFavoriteIcon.Images.Clear();
					// Favorite icons also use a 16x16 and a 32x32 list at 32-bit depth, matching
					// the bitmaps allocated below.
					imageSmallFavoriteIcon.ImageSize = new Size(16, 16);
					imageSmallFavoriteIcon.TransparentColor = Color.Transparent;
					imageSmallFavoriteIcon.ColorDepth = ColorDepth.Depth32Bit;
					imageLargeFavoriteIcon.Images.Clear();
					imageLargeFavoriteIcon.ImageSize = new Size(32, 32);
					imageLargeFavoriteIcon.TransparentColor = Color.Transparent;
					imageLargeFavoriteIcon.ColorDepth = ColorDepth.Depth32Bit;

					//フォルダ一覧画面の初期化・登録
					chFolderGroupName.Width = Program.settingData.nFolderGroupWidthName;
					// These widths apply to the folder group columns, set here from the stored
					// settings.
					chFolderGroupPath.Width = Program.settingData.nFolderGroupWidthPath;
					chFolderGroupSubFolder.Width = Program.settingData.nFolderGroupWidthSubFolder;
					chFolderGroupNoHistory.Width = Program.settingData.nFolderGroupWidthNoHistory;

					// Favorites are copied field by field into a work array of the same length,
					// with bitmaps starting null.
					Array.Resize(ref favoriteFolderWork, Program.settingData.FavoriteFolder.Length);
					int nFavoriteIconCount = 0;
					for (int i = 0; i < Program.settingData.FavoriteFolder.Length; i++)
					{
						favoriteFolderWork[i].sFolderPath = Program.settingData.FavoriteFolder[i].sFolderPath;
						favoriteFolderWork[i].sFavoriteName = Program.settingData.FavoriteFolder[i].sFavoriteName;
						if (Program.settingData.FavoriteFolder[i].sProgramPath != null)
						{
							// The program path list is copied element by element into an array
							// owned by the work entry; a null list stays null.
							Array.Resize(ref favoriteFolderWork[i].sProgramPath, Program.settingData.FavoriteFolder[i].sProgramPath.Length);
							for (int j = 0; j < Program.settingData.FavoriteFolder[i].sProgramPath.Length; j++)
								favoriteFolderWork[i].sProgramPath[j] = Program.settingData.FavoriteFolder[i].sProgramPath[j];
						}
						else
						{
							favoriteFolderWork[i].sProgramPath = null;
						}
						favoriteFolderWork[i].dtRegistTime = Program.settingData.FavoriteFolder[i].dtRegistTime;
						favoriteFolderWork[i].nFavoriteIconType = Program.settingData.FavoriteFolder[i].nFavoriteIconType;
						favoriteFolderWork[i].nFavoriteIconResourceIndex = Program.settingData.FavoriteFolder[i].nFavoriteIconResourceIndex;
						favoriteFolderWork[i].sFavoriteIconFilePath = Program.settingData.FavoriteFolder[i].sFavoriteIconFilePath;
						favoriteFolderWork[i].nFavoriteIconFileIndex = Program.settingData.FavoriteFolder[i].nFavoriteIconFileIndex;
						favoriteFolderWork[i].bitmapIconSmall = null;
						favoriteFolderWork[i].bitmapIconLarge = null;

						// Only favorites with icon type 1 keep an image in the icon data file, so
						// they are counted to size the bitmap arrays.
						if (favoriteFolderWork[i].nFavoriteIconType == 1)
							nFavoriteIconCount++;
					}

					if (nFavoriteIconCount > 0)
					{
						bitmapFavoriteSmall = new System.Drawing.Bitmap[nFavoriteIconCount];
						bitmapFavoriteLarge = new System.Drawing.Bitmap[nFavoriteIconCount];

						for (int i = 0; i < nFavoriteIconCount; i++)
						{
							bitmapFavoriteSmall[i] = new Bitmap(16, 16, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
							bitmapFavoriteLarge[i] = new Bitmap(32, 32, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
						}

						// Section 1 of the icon data file holds the favorite images, in the same
						// order as the type-1 favorites.
						if (clsIconListFile.Load(
							1,
							Program.sIconDataFileName,
							Program.sSettingKey,
							nFavoriteIconCount,
							ref bitmapFavoriteSmall,
							ref bitmapFavoriteLarge))
						{
							// i2 counts only type-1 favorites, so the k-th one receives clones of
							// the k-th loaded bitmap pair.
							int i2 = 0;
							for (int i = 0; i < favoriteFolderWork.Length; i++)
							{
								if (favoriteFolderWork[i].nFavoriteIconType == 1)
								{
									favoriteFolderWork[i].bitmapIconSmall = (Bitmap)bitmapFavoriteSmall[i2].Clone();
									favoriteFolderWork[i].bitmapIconLarge = (Bitmap)bitmapFavoriteLarge[i2].Clone();
									i2++;
								}
							}
						}
						else
						{
							// On load failure every type-1 favorite gets the IconNone placeholder
							// in both sizes.
							for (int i = 0; i < favoriteFolderWork.Length; i++)
							{
								if (favoriteFolderWork[i].nFavoriteIconType != 1)
									continue;
								favoriteFolderWork[i].bitmapIconSmall = MainResource.IconNone.ToBitmap();
								favoriteFolderWork[i].bitmapIconLarge = MainResource.IconNone.ToBitmap();
							}
						}
					}

					// The list and its menu are built after all icons are set; the column widths
					// are applied afterwards.
					SetFavoriteFolderList();
					UpdateFavoriteMenu();

					columnHeaderFolderPath.Width = Program.settingData.nFavoriteFolderWidthPath;
					columnHeaderName.Width = Program.settingData.nFavoriteFolderWidthName;
					columnHeaderProgramPath.Width = Program.settingData.nFavoriteFolderWidthProgram;
				}

				//////////////////////////////////////////////
				// URL設定
				{
					///////////////////////////////////////
					//URL検索レベルをセットする。
					trackBarUrlSearchLevel.Value = Program.settingData.nUrlSearchLevel;
					// The level message is set from the same stored value as the slider, so they
					// agree before any user change.
					SetUrlSearchLevelMessage(Program.settingData.nUrlSearchLevel);
					// The end labels take the slider's background color so they blend with it.
					lblUrlSearchLevelMin.BackColor = trackBarUrlSearchLevel.BackColor;
					lblUrlSearchLevelMiddle.BackColor = trackBarUrlSearchLevel.BackColor;
					lblUrlSearchLevelMax.BackColor = trackBarUrlSearchLevel.BackColor;

					///////////////////////////////////////
					//認識ルールのチェックボックスをセットする。
					checkBoxUrlRuleCheck.Checked = Program.settingData.bUrlRuleCheck;

					//URL認識ルール画面の初期化・登録
					Array.Resize(ref urlRuleWork, Program.settingData.UrlRule.Length);
					for (int i = 0; i < Program.settingData.UrlRule.Length; i++)
						urlRuleWork[i] = Program.settingData.UrlRule[i];

					SetUrlRuleList();
					UpdateUrlRuleMenu();

					// Rule column widths are applied after the list is filled.
					chUrlRuleName.Width = Program.settingData.nUrlRuleWidthName;
					chUrlRule.Width = Program.settingData.nUrlRuleWidthRule;
					chUrlRuleType.Width = Program.settingData.nUrlRuleWidthType;
					chUrlRuleUpper.Width = Program.settingData.nUrlRuleWidthUpper;
				}

				//////////////////////////////////////////////
				// 詳細設定
				{
					///////////////////////////////////////
					//設定ファイル暗号化を選択
					checkBoxCrypt.Checked = Program.settingData.bSettingFileCrypt;

					///////////////////////////////////////
					//自動バックアップ
					//自動バックアップをチェック
					checkBoxBackup.Checked = Program.settingData.bAutoBackup;

					///////////////////////////////////////
					//ツリービューを常に表示する
					checkBoxTreeShow.Checked = Program.settingData.bTreeShow;

					///////////////////////////////////////
					//前回実行時の終了状態の通常最大化設定
					if (Program.settingData.bNormalWindow)
					{
						radioButtonWindowNormal.Checked = true;
						radioButtonWindowMax.Checked = false;
					}
					else
					{
						radioButtonWindowNormal.Checked = false;
						radioButtonWindowMax.Checked = true;
					}

					///////////////////////////////////////
					//フォルダ一覧検索文字列履歴保存のチェックボックスをセットする。
					bSearchHistoryClear = false;	//クリアチェックフラグ
					// The clear button is only usable when there is stored search history;
					// bSearchHistoryClear starts false.
					if (Program.settingData.sSearchBoxHistory.Length > 0)
					{
						btnSearchHistoryClear.Enabled = true;
					}
					else
					{
						btnSearchHistoryClear.Enabled = false;
					}

					///////////////////////////////////////
					//表示履歴の件数チェックボックスをセットする。
					int nTrackBarValue = TAB_SYSTEM_INDEX;
					// Stored maxima of 100..10000 map to slider steps of 100 through integer
					// division, so 2500 gives 25 and 2550 also gives 25. Out-of-range values fall
					// back to TAB_SYSTEM_INDEX as the slider position.
					if (Program.settingData.nFolderHistoryMax >= 100 && Program.settingData.nFolderHistoryMax <= 10000)
					{
						nTrackBarValue = Program.settingData.nFolderHistoryMax / 100;
					}
					trackBarMaxHistory.Value = nTrackBarValue;
					// The label shows the slider position times 100, not the raw stored value, so
					// 2550 is shown as "2500".
					txtSliderCount.Text = (trackBarMaxHistory.Value * 100).ToString();
					// This count uses folderHistoryWork, so it depends on the history section
					// having loaded first.
					txtHistoryCount.Text = folderHistoryWork.Length.ToString();
					lblMaxHistoryMax.BackColor = trackBarMaxHistory.BackColor;
					lblMaxHistoryMin.BackColor = trackBarMaxHistory.BackColor;

					///////////////////////////////////////
					//アイコンキャッシュ最大件数をセットする。
					numericUpDownCacheMax.Value = Program.settingData.nCacheMaxCount;

					///////////////////////////////////////
					//インターネットバージョンチェック
					if (Program.settingData.nWebUpdateCheck == 0 ||
						Program.settingData.nWebUpdateCheck == 1)
						checkBoxWebUpdateCheck.Checked = true;
					else
						checkBoxWebUpdateCheck.Checked = false;
				}

				//////////////////////////////////////////////
				// バージョン情報
				{
					///////////////////////////////////////
					//バージョン情報をセットする。
					double dVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major +
						System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor / 10.0 +
						System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build / 100.0;
					// The version number is built as Major + Minor/10 + Build/100 and printed with
					// two decimals. For example, 2.3.5 gives 2 + 0.3 + 0.05 = "2.35".
					txtVersion.Text = "Version " + dVersion.ToString("#0.00");

					///////////////////////////////////////
					//リンク先アドレスをセットする。
					linkWebAddress.Text = "http://footmark-author.example/";
				}

				// PostMessage only queues WM_COMMAND with wParam 3 for this window, so it is
				// handled after the constructor returns and the message loop runs, once all fields
				// above are set.
				clsWinAPI.PostMessage(this.Handle, clsWinAPI.WM_COMMAND, 3u, 0u);

				//設定対象のプログラム・URLがある場合は通知する
				if (MainForm.sSettingProgramPath.Length > 0)
					clsWinAPI.PostMessage(this.Handle, clsWinAPI.WM_COMMAND, 4u, 0u);
				else if (MainForm.sSettingDefaultUrl.Length > 0)
					clsWinAPI.PostMessage(this.Handle, clsWinAPI.WM_COMMAND, 5u, 0u);

				//////////////////////////////////////////////
				// ツールバーの設定
				{
					// 配列に切り替え
					Array.Resize(ref nDestToolbarButtonList, Program.settingData.nToolbarButton.Length);

					// The stored toolbar order is copied into the dialog's own array before the
					// two list boxes are built from it.
					for (int i = 0; i < nDestToolbarButtonList.Length; i++)
					{
						nDestToolbarButtonList[i] = Program.settingData.nToolbarButton[i];
					}

					// リストボックス右側作成
					UpdateDestToolbarButton(ref nDestToolbarButtonList);

					// リストボックス左側作成
					UpdateSrcToolbarButton(nDestToolbarButtonList, ref nSrcToolbarButtonList);

					// The text-on-toolbar option is loaded before UpdateToolbarButtonEnable runs.
					checkBoxToolbarText.Checked = Program.settingData.bToolbarText;

					// Button states are refreshed after both lists exist, since they depend on the
					// list contents.
					UpdateToolbarButtonEnable();

					// ドラッグカーソル画像
					pictureSelectCursor.Visible = false;	// 最初は非表示
					// The drag cursor picture takes the resource icon's size and stays hidden at
					// first.
					pictureSelectCursor.Image = MainResource.IconSelectCursor.ToBitmap();
					pictureSelectCursor.Size = MainResource.IconSelectCursor.Size;
					
					// 左側リストボックスの選択
					if (lstToolbarSrc.Items.Count > 0)
					{	
						// The first source item is selected, so a button is ready to add.
						lstToolbarSrc.SelectedIndex = 0;
					}
					
					// 右側リストボックスの選択
					if (lstToolbarDest.Items.Count > 0)
					{	
						// The last destination item is selected, so the end of the current toolbar
						// is highlighted.
						lstToolbarDest.SelectedIndex = lstToolbarDest.Items.Count - 1;
					}

					// The source list receives focus once all selections are set.
					lstToolbarSrc.Focus();				
				}

				// Layout resumes without forcing an immediate layout pass.
				this.ResumeLayout(false);

				// Apply is disabled last, after every control assignment above has run.
				btnApply.Enabled = false;
			}
			catch (Exception ex)
			{
				// Any failure during loading leaves the remaining sections at their designer
				// defaults, so OK and Apply are disabled: saving them would overwrite the settings.
				StackTrace st = new StackTrace();
				// ResumeLayout is repeated here because an exception skips the call at the end of
				// the try block, which would otherwise leave layout suspended.
				this.ResumeLayout(false);
				btnOK.Enabled = false;
				btnApply.Enabled = false;
				MessageBox.Show("設定情報の読み込みに失敗しました。" + Environment.NewLine + ex.Message, "フォルダの足あと 設定", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
