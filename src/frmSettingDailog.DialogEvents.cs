/*
 * Handles the settings dialog's own events: the close-time cleanup, the OK, Cancel and Apply
 * buttons, F1 and title-bar help, and the check and radio handlers that enable or grey out
 * dependent inputs. OK and Apply both pass through CheckSettingData first. Apply pushes the
 * settings at once through ApplySettingData(true), disables itself and reloads the history tab.
 * Several change handlers set btnApply.Enabled back to true, so the button tracks whether there
 * are unapplied edits. The FormClosed handler empties the list views, disposes the bitmaps,
 * shrinks the working arrays to length zero and disposes and nulls the designer fields. Every
 * method wraps its body in a try whose catch does not rethrow.
 */
using System;
using System.Drawing;
using Microsoft.VisualBasic;
using System.Data;
using System.Windows.Forms;

namespace f_footmark
{
	internal sealed partial class frmSettingDailog : Form
	{
		#region フォームの後始末処理

		/// <summary>
		/// フォームクローズ処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmSettingDailog_FormClosed(object sender, FormClosedEventArgs e)
		{
			// The whole cleanup runs in one try block. If any step throws, the steps after it do
			// not run, and the catch at the end absorbs the exception without rethrowing it.
			try {
				// コントロールの後始末
				
				// フォルダグループ設定
				this.lvFolderGroup.ContextMenu = null;
				// ListView.Clear removes the column headers as well as the items, so the list is
				// left with no columns at all.
				this.lvFolderGroup.Clear();
				// The image lists are detached from this view here and are emptied further down,
				// after the view no longer refers to them.
				this.lvFolderGroup.SmallImageList = null;
				this.lvFolderGroup.LargeImageList = null;

				// キー設定
				this.lvKeyAssign.ContextMenu = null;
				// The key list has no image lists to detach, so only its menu and its contents are
				// cleared.
				this.lvKeyAssign.Clear();
			
				// プログラム設定
				this.lvProgramSetting.VirtualListSize = 0;
				// The virtual count drops to zero and virtual mode is switched off before Clear
				// runs. A ListView does not allow direct edits to its item collection while in
				// virtual mode, so with these lines reversed Clear would throw and the rest of
				// this cleanup would be skipped.
				this.lvProgramSetting.VirtualMode = false;
				this.lvProgramSetting.ContextMenu = null;
				this.lvProgramSetting.SmallImageList = null;
				this.lvProgramSetting.LargeImageList = null;
				this.lvProgramSetting.Clear();

				// フォルダ履歴
				this.lvFolderHistory.VirtualListSize = 0;
				// Same order as for the program list: zero the virtual count, leave virtual mode,
				// then clear.
				this.lvFolderHistory.VirtualMode = false;
				this.lvFolderHistory.ContextMenu = null;
				this.lvFolderHistory.SmallImageList = null;
				this.lvFolderHistory.LargeImageList = null;
				this.lvFolderHistory.Clear();

				// お気に入りフォルダリスト
				this.lvFavoriteFolderList.ContextMenu = null;
				this.lvFavoriteFolderList.Clear();
				this.lvFavoriteFolderList.SmallImageList = null;
				this.lvFavoriteFolderList.LargeImageList = null;

				// URLルール
				this.lvUrlRule.ContextMenu = null;
				this.lvUrlRule.Clear();
				
				// ツールバー
				this.lstToolbarSrc.ContextMenu = null;
				// ListBoxes have no columns, so emptying Items is all these two need.
				this.lstToolbarSrc.Items.Clear();
				this.lstToolbarDest.ContextMenu = null;
				this.lstToolbarDest.Items.Clear();
				// Only the image reference is dropped here. The PictureBox itself is disposed with
				// the other controls below.
				this.pictureSelectCursor.Image = null;

				// アイコン
				Icon.Dispose();
				// The form's icon object was disposed on the line above. Setting the property to
				// null stops the form from keeping the disposed object.
				this.Icon = null;

				// ハンドル関係
				this.HandleCreated -= frmSettingDailog_HandleCreated;
				// Both handle handlers are detached, so neither runs for handle changes caused by
				// the disposals that follow.
				this.HandleDestroyed -= frmSettingDailog_HandleDestroyed;

				// 小さいアイコン
				imageSmallIcon.Images.Clear();

				// フォルダグループ設定情報クリア
				Array.Resize(ref folderGroupWork,0);

				// フォルダグループのアイコン情報クリア
				imageSmallFolderGroupIcon.Images.Clear();
				imageLargeFolderGroupIcon.Images.Clear();
				// Each non-null bitmap is disposed first, and then the array is shrunk. When the
				// array is empty the loop does not run.
				if (bitmapFolderGroupSmall.Length > 0) {
					for (int i = 0; i < bitmapFolderGroupSmall.Length; i++) {
						if (bitmapFolderGroupSmall[i] != null) {
							bitmapFolderGroupSmall[i].Dispose();
						}
					}
				}
				// Array.Resize to zero replaces the field with a new empty array, which drops the
				// references to the disposed bitmaps. The field stays non-null, so a later Length
				// read on it does not throw.
				Array.Resize(ref bitmapFolderGroupSmall, 0);
				if (bitmapFolderGroupLarge.Length > 0) {
					for (int i = 0; i < bitmapFolderGroupLarge.Length; i++) {
						if (bitmapFolderGroupLarge[i] != null) {
							bitmapFolderGroupLarge[i].Dispose();
						}
					}
				}
				Array.Resize(ref bitmapFolderGroupLarge, 0);

				// キー入力設定情報クリア
				Array.Resize(ref keyAssignWork, 0);

				// プログラム設定情報クリア
				Array.Resize(ref programSettingWork, 0);
				Array.Resize(ref programSettingDelete, 0);

				// フォルダ履歴情報クリア
				Array.Resize(ref folderHistoryWork, 0);
				Array.Resize(ref folderHistoryDelete, 0);

				// お気に入り設定情報クリア
				Array.Resize(ref favoriteFolderWork, 0);

				// お気に入りメニューのアイコン情報クリア
				imageSmallFavoriteIcon.Images.Clear();
				imageLargeFavoriteIcon.Images.Clear();
				// Same dispose-then-shrink pattern as for the folder-group bitmaps, applied here
				// to the favorite icons.
				if (bitmapFavoriteSmall.Length > 0)
				{
					for (int i = 0; i < bitmapFavoriteSmall.Length; i++)
					{
						if (bitmapFavoriteSmall[i] != null)
						{
							bitmapFavoriteSmall[i].Dispose();
						}
					}
				}
				Array.Resize(ref bitmapFavoriteSmall, 0);
				if (bitmapFavoriteLarge.Length > 0)
				{
					for (int i = 0; i < bitmapFavoriteLarge.Length; i++)
					{
						if (bitmapFavoriteLarge[i] != null)
						{
							bitmapFavoriteLarge[i].Dispose();
						}
					}
				}
				Array.Resize(ref bitmapFavoriteLarge, 0);

				// URLルール情報クリア
				Array.Resize(ref urlRuleWork, 0);

				// キーコードマップ情報クリア
				Array.Resize(ref keyCodeMap,0);

				// 使用メモリの解放
				if (bitmapEditFolderGroupSmall != null) {
					// The null check lets this step run whether or not an edit bitmap was ever
					// created. The field is then nulled so the disposed bitmap cannot be picked up
					// again.
					bitmapEditFolderGroupSmall.Dispose();
				}
				bitmapEditFolderGroupSmall = null;

				if (bitmapEditFolderGroupLarge != null) {
					bitmapEditFolderGroupLarge.Dispose();
				}
				bitmapEditFolderGroupLarge = null;

				if (bitmapEditFavoriteSmall != null) {
					bitmapEditFavoriteSmall.Dispose();
				}
				bitmapEditFavoriteSmall = null;

				if (bitmapEditFavoriteLarge != null) {
					bitmapEditFavoriteLarge.Dispose();
				}
				bitmapEditFavoriteLarge = null;

				// These arrays are only shrunk; nothing in them is disposed here.
				Array.Resize(ref sEditFavoriteProgramPath, 0);
				Array.Resize(ref nDestToolbarButtonList,0);
				Array.Resize(ref nSrcToolbarButtonList,0);

				// From here on, each designer component is disposed and its field is set to null.
				// Handlers in this file read fields such as btnApply, txtFilterWord and
				// tabControlDisplay. Any of them that ran after this point would hit a null
				// reference and end in its catch.
				this.btnCancel.Dispose();
				this.btnCancel = null;
				this.btnOK.Dispose();
				this.btnOK = null;
				this.tabControlDisplay.Dispose();
				this.tabControlDisplay = null;
				this.tabDisplay.Dispose();
				this.tabDisplay = null;
				this.tabControl.Dispose();
				this.tabControl = null;
				this.groupBoxViewWindow.Dispose();
				this.groupBoxViewWindow = null;
				this.radioTop.Dispose();
				this.radioTop = null;
				this.radioRight.Dispose();
				this.radioRight = null;
				this.radioLeft.Dispose();
				this.radioLeft = null;
				this.radioBefore.Dispose();
				this.radioBefore = null;
				this.radioBottom.Dispose();
				this.radioBottom = null;
				this.groupBoxViewOpacity.Dispose();
				this.groupBoxViewOpacity = null;
				this.txtOpacityLabel.Dispose();
				this.txtOpacityLabel = null;
				this.trackBarOpacity.Dispose();
				this.trackBarOpacity = null;
				this.groupBoxControlKeySetting.Dispose();
				this.groupBoxControlKeySetting = null;
				this.tabProgram.Dispose();
				this.tabProgram = null;
				this.groupBox5.Dispose();
				this.groupBox5 = null;
				this.btnProgramDel.Dispose();
				this.btnProgramDel = null;
				this.btnProgramEdit.Dispose();
				this.btnProgramEdit = null;
				this.lvProgramSetting.Dispose();
				this.lvProgramSetting = null;
				this.tabHistory.Dispose();
				this.tabHistory = null;
				this.contextMenuStripEdit.Dispose();
				this.contextMenuStripEdit = null;
				this.MenuItemEdit.Dispose();
				this.MenuItemEdit = null;
				this.MenuItemDelete.Dispose();
				this.MenuItemDelete = null;
				this.groupBox6.Dispose();
				this.groupBox6 = null;
				this.btnDeleteHistory.Dispose();
				this.btnDeleteHistory = null;
				this.lvFolderHistory.Dispose();
				this.lvFolderHistory = null;
				this.contextMenuStripHistory.Dispose();
				this.contextMenuStripHistory = null;
				this.MenuItemDeleteHistory.Dispose();
				this.MenuItemDeleteHistory = null;
				this.groupBoxControlAuto.Dispose();
				this.groupBoxControlAuto = null;
				this.checkOpenAutoList.Dispose();
				this.checkOpenAutoList = null;
				this.label4.Dispose();
				this.label4 = null;
				this.label3.Dispose();
				this.label3 = null;
				this.numericUpDownInterval.Dispose();
				this.numericUpDownInterval = null;
				this.label6.Dispose();
				this.label6 = null;
				this.numericUpDownAdjustY.Dispose();
				this.numericUpDownAdjustY = null;
				this.label5.Dispose();
				this.label5 = null;
				this.numericUpDownAdjustX.Dispose();
				this.numericUpDownAdjustX = null;
				this.lblAdjustXY.Dispose();
				this.lblAdjustXY = null;
				this.checkBoxAdjustSize.Dispose();
				this.checkBoxAdjustSize = null;
				this.checkBoxDesktop.Dispose();
				this.checkBoxDesktop = null;
				this.cbFilterColumn.Dispose();
				this.cbFilterColumn = null;
				this.btnFilterList.Dispose();
				this.btnFilterList = null;
				this.txtFilterWord.Dispose();
				this.txtFilterWord = null;
				this.txtHistoryStatus.Dispose();
				this.txtHistoryStatus = null;
				this.groupBoxControlMove.Dispose();
				this.groupBoxControlMove = null;
				this.checkBoxbDClickOk.Dispose();
				this.checkBoxbDClickOk = null;
				this.radioButtonDoubleClk.Dispose();
				this.radioButtonDoubleClk = null;
				this.radioButtonSingleClk.Dispose();
				this.radioButtonSingleClk = null;
				this.lvKeyAssign.Dispose();
				this.lvKeyAssign = null;
				this.columnHeader1.Dispose();
				this.columnHeader1 = null;
				this.columnHeader2.Dispose();
				this.columnHeader2 = null;
				this.btnKeyAssignEdit.Dispose();
				this.btnKeyAssignEdit = null;
				this.tabFavoriteFolder.Dispose();
				this.tabFavoriteFolder = null;
				this.groupBox8.Dispose();
				this.groupBox8 = null;
				this.radioButtonFavariteNone.Dispose();
				this.radioButtonFavariteNone = null;
				this.radioButtonFavariteZero.Dispose();
				this.radioButtonFavariteZero = null;
				this.radioButtonFavariteLast.Dispose();
				this.radioButtonFavariteLast = null;
				this.radioButtonFavariteFirst.Dispose();
				this.radioButtonFavariteFirst = null;
				this.groupBox9.Dispose();
				this.groupBox9 = null;
				this.lvFavoriteFolderList.Dispose();
				this.lvFavoriteFolderList = null;
				this.columnHeaderFolderPath.Dispose();
				this.columnHeaderFolderPath = null;
				this.columnHeaderProgramPath.Dispose();
				this.columnHeaderProgramPath = null;
				this.btnFavoriteUp.Dispose();
				this.btnFavoriteUp = null;
				this.btnFavoriteAdd.Dispose();
				this.btnFavoriteAdd = null;
				this.btnFavoriteDown.Dispose();
				this.btnFavoriteDown = null;
				this.btnFavoriteDel.Dispose();
				this.btnFavoriteDel = null;
				this.btnFavoriteEdit.Dispose();
				this.btnFavoriteEdit = null;
				this.contextMenuStripFavorite.Dispose();
				this.contextMenuStripFavorite = null;
				this.MenuItemFavoriteUp.Dispose();
				this.MenuItemFavoriteUp = null;
				this.MenuItemFavoriteDown.Dispose();
				this.MenuItemFavoriteDown = null;
				this.toolStripSeparator1.Dispose();
				this.toolStripSeparator1 = null;
				this.MenuItemFavoriteAdd.Dispose();
				this.MenuItemFavoriteAdd = null;
				this.MenuItemFavoriteEdit.Dispose();
				this.MenuItemFavoriteEdit = null;
				this.MenuItemFavoriteDel.Dispose();
				this.MenuItemFavoriteDel = null;
				this.contextMenuStripKeyEdit.Dispose();
				this.contextMenuStripKeyEdit = null;
				this.MenuItemKeyEdit.Dispose();
				this.MenuItemKeyEdit = null;
				this.groupBox10.Dispose();
				this.groupBox10 = null;
				this.checkInitGetUrl.Dispose();
				this.checkInitGetUrl = null;
				this.checkNoProgramRegist.Dispose();
				this.checkNoProgramRegist = null;
				this.tabSystem.Dispose();
				this.tabSystem = null;
				this.groupBoxExplorer.Dispose();
				this.groupBoxExplorer = null;
				this.checkBoxTreeShow.Dispose();
				this.checkBoxTreeShow = null;
				this.groupBox12.Dispose();
				this.groupBox12 = null;
				this.radioButtonWindowMax.Dispose();
				this.radioButtonWindowMax = null;
				this.radioButtonWindowNormal.Dispose();
				this.radioButtonWindowNormal = null;
				this.btnLoadHistory.Dispose();
				this.btnLoadHistory = null;
				this.btnSaveHistory.Dispose();
				this.btnSaveHistory = null;
				this.groupBoxViewView.Dispose();
				this.groupBoxViewView = null;
				this.checkBoxStatusBar.Dispose();
				this.checkBoxStatusBar = null;
				this.checkBoxPopupMessage.Dispose();
				this.checkBoxPopupMessage = null;
				this.checkBoxToolbar.Dispose();
				this.checkBoxToolbar = null;
				this.groupBoxSettingFile.Dispose();
				this.groupBoxSettingFile = null;
				this.btnSettingInit.Dispose();
				this.btnSettingInit = null;
				this.checkBoxCrypt.Dispose();
				this.checkBoxCrypt = null;
				this.checkBoxBackup.Dispose();
				this.checkBoxBackup = null;
				this.tabInfo.Dispose();
				this.tabInfo = null;
				this.groupBox13.Dispose();
				this.groupBox13 = null;
				this.btnWebUpdateCheck.Dispose();
				this.btnWebUpdateCheck = null;
				this.txtWebUpdStatus.Dispose();
				this.txtWebUpdStatus = null;
				this.checkBoxWebUpdateCheck.Dispose();
				this.checkBoxWebUpdateCheck = null;
				this.groupBox11.Dispose();
				this.groupBox11 = null;
				this.label7.Dispose();
				this.label7 = null;
				this.txtVersion.Dispose();
				this.txtVersion = null;
				this.label1.Dispose();
				this.label1 = null;
				this.linkWebAddress.Dispose();
				this.linkWebAddress = null;
				this.groupBoxHistory.Dispose();
				this.groupBoxHistory = null;
				this.trackBarMaxHistory.Dispose();
				this.trackBarMaxHistory = null;
				this.label9.Dispose();
				this.label9 = null;
				this.txtHistoryCount.Dispose();
				this.txtHistoryCount = null;
				this.label8.Dispose();
				this.label8 = null;
				this.groupBox16.Dispose();
				this.groupBox16 = null;
				this.btnSearchHistoryClear.Dispose();
				this.btnSearchHistoryClear = null;
				this.checkBoxImeOpacityCtrl.Dispose();
				this.checkBoxImeOpacityCtrl = null;
				this.checkBoxWndTitle.Dispose();
				this.checkBoxWndTitle = null;
				this.groupBoxViewJoin.Dispose();
				this.groupBoxViewJoin = null;
				this.checkBoxDialogChild.Dispose();
				this.checkBoxDialogChild = null;
				this.txtProgramStatus.Dispose();
				this.txtProgramStatus = null;
				this.groupBoxViewShort.Dispose();
				this.groupBoxViewShort = null;
				this.numericUpDownShortLen.Dispose();
				this.numericUpDownShortLen = null;
				this.lblShortLen.Dispose();
				this.lblShortLen = null;
				this.radioShortPathNo.Dispose();
				this.radioShortPathNo = null;
				this.radioShortPathYes.Dispose();
				this.radioShortPathYes = null;
				this.radioDisplayTitleOnly.Dispose();
				this.radioDisplayTitleOnly = null;
				this.lblChildWarning.Dispose();
				this.lblChildWarning = null;
				this.txtSliderCount.Dispose();
				this.txtSliderCount = null;
				this.label11.Dispose();
				this.label11 = null;
				this.groupBox19.Dispose();
				this.groupBox19 = null;
				this.label13.Dispose();
				this.label13 = null;
				this.label14.Dispose();
				this.label14 = null;
				this.lblMaxHistoryMax.Dispose();
				this.lblMaxHistoryMax = null;
				this.lblMaxHistoryMin.Dispose();
				this.lblMaxHistoryMin = null;
				this.tabListItem.Dispose();
				this.tabListItem = null;
				this.groupBoxListView.Dispose();
				this.groupBoxListView = null;
				this.radioViewTile.Dispose();
				this.radioViewTile = null;
				this.radioViewThumb.Dispose();
				this.radioViewThumb = null;
				this.radioViewDetail.Dispose();
				this.radioViewDetail = null;
				this.radioViewList.Dispose();
				this.radioViewList = null;
				this.radioViewIcon.Dispose();
				this.radioViewIcon = null;
				this.groupBoxListThumbSize.Dispose();
				this.groupBoxListThumbSize = null;
				this.groupBoxListToolTip.Dispose();
				this.groupBoxListToolTip = null;
				this.checkToolTipView.Dispose();
				this.checkToolTipView = null;
				this.groupBoxListThumb.Dispose();
				this.groupBoxListThumb = null;
				this.radioThumbPic4.Dispose();
				this.radioThumbPic4 = null;
				this.radioThumbPic1.Dispose();
				this.radioThumbPic1 = null;
				this.radioThumbPicNone.Dispose();
				this.radioThumbPicNone = null;
				this.lblThumb.Dispose();
				this.lblThumb = null;
				this.txtIconSize.Dispose();
				this.txtIconSize = null;
				this.trackBarIconSize.Dispose();
				this.trackBarIconSize = null;
				this.lblIconSize.Dispose();
				this.lblIconSize = null;
				this.groupBox24.Dispose();
				this.groupBox24 = null;
				this.checkBoxLikeProgramMatch.Dispose();
				this.checkBoxLikeProgramMatch = null;
				this.numericUpDownCacheMax.Dispose();
				this.numericUpDownCacheMax = null;
				// btnApply is nulled here. The change handlers below all set its Enabled property,
				// so none of them can do useful work once this line has run.
				this.btnApply.Dispose();
				this.btnApply = null;
				this.tabUrlRule.Dispose();
				this.tabUrlRule = null;
				this.groupBox15.Dispose();
				this.groupBox15 = null;
				this.btnUrlRuleDel.Dispose();
				this.btnUrlRuleDel = null;
				this.btnUrlRuleEdit.Dispose();
				this.btnUrlRuleEdit = null;
				this.btnUrlRuleAdd.Dispose();
				this.btnUrlRuleAdd = null;
				this.btnUrlRuleDown.Dispose();
				this.btnUrlRuleDown = null;
				this.btnUrlRuleUp.Dispose();
				this.btnUrlRuleUp = null;
				this.lvUrlRule.Dispose();
				this.lvUrlRule = null;
				this.chUrlRuleName.Dispose();
				this.chUrlRuleName = null;
				this.chUrlRule.Dispose();
				this.chUrlRule = null;
				this.chUrlRuleType.Dispose();
				this.chUrlRuleType = null;
				this.chUrlRuleUpper.Dispose();
				this.chUrlRuleUpper = null;
				this.contextMenuStripUrlRule.Dispose();
				this.contextMenuStripUrlRule = null;
				this.MenuItemUrlRuleUp.Dispose();
				this.MenuItemUrlRuleUp = null;
				this.MenuItemUrlRuleDown.Dispose();
				this.MenuItemUrlRuleDown = null;
				this.toolStripSeparator2.Dispose();
				this.toolStripSeparator2 = null;
				this.MenuItemUrlRuleAdd.Dispose();
				this.MenuItemUrlRuleAdd = null;
				this.MenuItemUrlRuleDel.Dispose();
				this.MenuItemUrlRuleDel = null;
				this.MenuItemUrlRuleEdit.Dispose();
				this.MenuItemUrlRuleEdit = null;
				this.checkBoxUrlRuleCheck.Dispose();
				this.checkBoxUrlRuleCheck = null;
				this.groupBox25.Dispose();
				this.groupBox25 = null;
				this.lblUrlSearchLevelMax.Dispose();
				this.lblUrlSearchLevelMax = null;
				this.lblUrlSearchLevelMin.Dispose();
				this.lblUrlSearchLevelMin = null;
				this.txtUrlSearchLevel.Dispose();
				this.txtUrlSearchLevel = null;
				this.trackBarUrlSearchLevel.Dispose();
				this.trackBarUrlSearchLevel = null;
				this.lblUrlSearchLevelMiddle.Dispose();
				this.lblUrlSearchLevelMiddle = null;
				this.checkBoxSearchBox.Dispose();
				this.checkBoxSearchBox = null;
				this.tabToolbar.Dispose();
				this.tabToolbar = null;
				this.groupBox26.Dispose();
				this.groupBox26 = null;
				this.pictureSelectCursor.Dispose();
				this.pictureSelectCursor = null;
				this.lstToolbarSrc.Dispose();
				this.lstToolbarSrc = null;
				this.lstToolbarDest.Dispose();
				this.lstToolbarDest = null;
				this.btnToolbarDown.Dispose();
				this.btnToolbarDown = null;
				this.btnToolbarUp.Dispose();
				this.btnToolbarUp = null;
				this.btnToolbarReset.Dispose();
				this.btnToolbarReset = null;
				this.checkBoxToolbarText.Dispose();
				this.checkBoxToolbarText = null;
				this.btnToolbarSeparator.Dispose();
				this.btnToolbarSeparator = null;
				this.btnToolbarRemove.Dispose();
				this.btnToolbarRemove = null;
				this.btnToolbarAdd.Dispose();
				this.btnToolbarAdd = null;
				this.lblToolbarDest.Dispose();
				this.lblToolbarDest = null;
				this.lblToolbarSrc.Dispose();
				this.lblToolbarSrc = null;
				this.tabDialog.Dispose();
				this.tabDialog = null;
				this.groupBoxDialogMenu.Dispose();
				this.groupBoxDialogMenu = null;
				this.checkBoxDialogMenu.Dispose();
				this.checkBoxDialogMenu = null;
				this.groupBoxDialogLocation.Dispose();
				this.groupBoxDialogLocation = null;
				this.radioButtonPosCenter.Dispose();
				this.radioButtonPosCenter = null;
				this.radioButtonPosNo.Dispose();
				this.radioButtonPosNo = null;
				this.radioButtonPosManual.Dispose();
				this.radioButtonPosManual = null;
				this.groupBoxDialogSetting.Dispose();
				this.groupBoxDialogSetting = null;
				this.lblYPos.Dispose();
				this.lblYPos = null;
				this.numericUpDownPosY.Dispose();
				this.numericUpDownPosY = null;
				this.lblDialogXPos.Dispose();
				this.lblDialogXPos = null;
				this.numericUpDownPosX.Dispose();
				this.numericUpDownPosX = null;
				this.labelDialogHeight.Dispose();
				this.labelDialogHeight = null;
				this.numericUpDownDialogHeight.Dispose();
				this.numericUpDownDialogHeight = null;
				this.checkBoxDialogButtonSet.Dispose();
				this.checkBoxDialogButtonSet = null;
				this.labelDialogWidth.Dispose();
				this.labelDialogWidth = null;
				this.numericUpDownDialogWidth.Dispose();
				this.numericUpDownDialogWidth = null;
				this.checkBoxSize.Dispose();
				this.checkBoxSize = null;
				this.btnBrowseDialog.Dispose();
				this.btnBrowseDialog = null;
				this.contextMenuStripDialogBrowse.Dispose();
				this.contextMenuStripDialogBrowse = null;
				this.columnHeaderName.Dispose();
				this.columnHeaderName = null;
				this.checkBoxDialogMenuOkButton.Dispose();
				this.checkBoxDialogMenuOkButton = null;
				this.tabFolder.Dispose();
				this.tabFolder = null;
				this.groupBoxFolderGroup.Dispose();
				this.groupBoxFolderGroup = null;
				this.btnFolderGroupDelete.Dispose();
				this.btnFolderGroupDelete = null;
				this.btnFolderGroupEdit.Dispose();
				this.btnFolderGroupEdit = null;
				this.btnFolderGroupAdd.Dispose();
				this.btnFolderGroupAdd = null;
				this.btnFolderGroupDown.Dispose();
				this.btnFolderGroupDown = null;
				this.btnFolderGroupUp.Dispose();
				this.btnFolderGroupUp = null;
				this.lvFolderGroup.Dispose();
				this.lvFolderGroup = null;
				this.chFolderGroupName.Dispose();
				this.chFolderGroupName = null;
				this.chFolderGroupPath.Dispose();
				this.chFolderGroupPath = null;
				this.groupBox1.Dispose();
				this.groupBox1 = null;
				this.checkBoxSpecialFolder.Dispose();
				this.checkBoxSpecialFolder = null;
				this.contextMenuStripFolderGroup.Dispose();
				this.contextMenuStripFolderGroup = null;
				this.MenuItemFolderGroupUp.Dispose();
				this.MenuItemFolderGroupUp = null;
				this.MenuItemFolderGroupDown.Dispose();
				this.MenuItemFolderGroupDown = null;
				this.toolStripSeparator3.Dispose();
				this.toolStripSeparator3 = null;
				this.MenuItemFolderGroupAdd.Dispose();
				this.MenuItemFolderGroupAdd = null;
				this.MenuItemFolderGroupEdit.Dispose();
				this.MenuItemFolderGroupEdit = null;
				this.MenuItemFolderGroupDelete.Dispose();
				this.MenuItemFolderGroupDelete = null;
				this.chFolderGroupSubFolder.Dispose();
				this.chFolderGroupSubFolder = null;
				this.chFolderGroupNoHistory.Dispose();
				this.chFolderGroupNoHistory = null;
				this.toolStripMenuItem1.Dispose();
				this.toolStripMenuItem1 = null;
				this.MenuItemFavoriteInit.Dispose();
				this.MenuItemFavoriteInit = null;
				this.toolStripMenuItem2.Dispose();
				this.toolStripMenuItem2 = null;
				this.MenuItemUrlRuleInit.Dispose();
				this.MenuItemUrlRuleInit = null;
				this.toolStripMenuItem3.Dispose();
				this.toolStripMenuItem3 = null;
				this.MenuItemFolderGroupInit.Dispose();
				this.MenuItemFolderGroupInit = null;
				this.toolStripMenuItem4.Dispose();
				this.toolStripMenuItem4 = null;
				this.MenuItemInit.Dispose();
				this.MenuItemInit = null;
				this.toolStripMenuItem5.Dispose();
				this.toolStripMenuItem5 = null;
				this.MenuItemHistoryInit.Dispose();
				this.MenuItemHistoryInit = null;
#pragma warning disable 0168
			} catch (Exception ex1) {
#pragma warning restore 0168
				// An exception from any cleanup step ends up here and is not rethrown, so a
				// cleanup failure does not interrupt the close.
				new System.Diagnostics.StackTrace();
			}
		}
		#endregion

		#region ダイアログ共通処理
		/// <summary>
		/// ダイアログのキー入力判定処理を行なう。(F1でのヘルプ処理)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmSettingDailog_KeyUp(object sender, KeyEventArgs e)
		{
			// The check runs when the key is released. Holding F1 down repeats only key-down
			// events, so help is requested once per release.
			try {
				// ダイアログのキー押下を判断する

				if(e.KeyCode ==  Keys.F1) {
					DisplaySettingHelp();
				}
			} catch (Exception ex1) {
				new System.Diagnostics.StackTrace();
			}
		}
		/// <summary>
		/// OKボタン押下時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOK_Click(object sender, EventArgs e)
		{
			try {
				// Moving focus to the button makes the control being edited lose focus. A value
				// still being typed into a NumericUpDown is then committed before CheckSettingData
				// reads it.
				this.btnOK.Focus();
				// 入力チェック
				if(CheckSettingData()) {
					// OK ボタンを通知
					this.DialogResult = DialogResult.OK;
					// Close runs only when validation passes. On failure the dialog stays open
					// with its DialogResult unchanged, so the user can correct the input.
					this.Close();
				}
			} catch (Exception ex1) {
				new System.Diagnostics.StackTrace();
			}
		}

		/// <summary>
		/// Cancelボタン押下時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			try {
				// キャンセルボタンを通知
				DialogResult = DialogResult.Cancel;
				// No validation is done on cancel. The FormClosed handler above then discards the
				// working arrays, so nothing edited since the last Apply is applied.
				this.Close();
			} catch (Exception ex1) {
				new System.Diagnostics.StackTrace();
			}
		}

		/// <summary>
		/// applyボタン押下時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnApply_Click(object sender, EventArgs e)
		{
			try {
				// 入力チェック
				if(CheckSettingData()) {

					// Apployボタン押下時は、ダイアログを閉じるかわり設定を即反映する
					btnApply.Enabled = false;
					// Apply is disabled before the settings are applied. The change handlers
					// enable it again on the next edit, so its Enabled state shows whether there
					// are unapplied edits.
					ApplySettingData(true);

					// フォルダ履歴の変換テンポラリを削除 
					Array.Resize(ref folderHistoryWork, 0);
					// Both history working arrays are emptied so that GetFolderHistory rebuilds
					// them from the settings just applied, rather than keeping their previous
					// contents.
					Array.Resize(ref folderHistoryDelete, 0);

					// 履歴タブの再表示処理
					sHistoryEditFilterWord = txtFilterWord.Text.Trim();
					// The filter text is trimmed and stored in sHistoryEditFilterWord. The current
					// filter column, sort column and sort direction are passed unchanged, so the
					// history tab keeps its filter and order after the refresh.
					GetFolderHistory(cbFilterColumn.SelectedIndex, sHistoryEditFilterWord, nHistoryEditSortColumn, bHistoryEditSortAsc, false);
					// The slider value is shown multiplied by 100; for example, a slider value of
					// 5 displays 500. The count shows how many entries GetFolderHistory left in
					// folderHistoryWork.
					txtSliderCount.Text = (trackBarMaxHistory.Value * 100).ToString();
					txtHistoryCount.Text = folderHistoryWork.Length.ToString();
				}
			} catch (Exception ex1) {
				new System.Diagnostics.StackTrace();
			}
		}
		/// <summary>
		/// ダイアログのヘルプ押下時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmSettingDailog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Setting e.Cancel stops Windows Forms from entering its own help mode with the
			// question-mark cursor. The title-bar help button therefore acts like F1 and goes
			// straight to DisplaySettingHelp.
			try {
				// ヘルプボタンが押下された場合の処理
				e.Cancel = true;
				DisplaySettingHelp();
			} catch (Exception ex1) {
				new System.Diagnostics.StackTrace();
			}
		}

		/// <summary>
		/// 該当タブのヘルプを表示する
		/// </summary>
		/// <returns>true 正常  false 異常</returns>
		private bool DisplaySettingHelp()
		{
			try {
				// The selected tab is identified by its caption text. If a tab page caption is
				// renamed without changing the matching string here, nTag stays 0, and that 0 is
				// still posted. A null SelectedTab throws, and the method then returns false.
				int nTag = 0;

				// ダイアログのヘルプを表示する
				if(tabControlDisplay.SelectedTab.Text.CompareTo("表示") == 0){

					// 表示
					nTag = 200;

				} else if(tabControlDisplay.SelectedTab.Text.CompareTo("リスト") == 0){

					// リスト
					nTag = 260;

				} else if(tabControlDisplay.SelectedTab.Text.CompareTo("フォルダ") == 0){

					// フォルダ
					nTag = 310;

				} else if(tabControlDisplay.SelectedTab.Text.CompareTo("ダイアログ") == 0){

					// ダイアログ
					nTag = 300;

				} else if(tabControlDisplay.SelectedTab.Text.CompareTo("操作") == 0){

					// 操作
					nTag = 210;

				} else if(tabControlDisplay.SelectedTab.Text.CompareTo("プログラム") == 0){

					// プログラム
					nTag = 220;

				} else if(tabControlDisplay.SelectedTab.Text.CompareTo("履歴") == 0){

					// 履歴
					nTag = 230;

				} else if(tabControlDisplay.SelectedTab.Text.CompareTo("お気に入り") == 0){

					// お気に入り
					nTag = 240;

				} else if(tabControlDisplay.SelectedTab.Text.CompareTo("URL") == 0){

					// URL
					nTag = 270;

				} else if(tabControlDisplay.SelectedTab.Text.CompareTo("ツールバー") == 0){

					// ツールバー
					nTag = 290;

				} else if(tabControlDisplay.SelectedTab.Text.CompareTo("システム") == 0){

					// システム
					nTag = 250;

				} else if(tabControlDisplay.SelectedTab.Text.CompareTo("情報") == 0){

					// 情報
					nTag = 280;

				}

				// ヘルプメッセージ表示要求
				clsWinAPI.PostMessage(MainForm.hMainForm, clsWinAPI.WM_COMMAND, 100u, (uint)nTag);

				// PostMessage queues WM_COMMAND to the main form's window with wParam 100 and the
				// tag as lParam, then returns without waiting for the message to be handled. Its
				// result is not checked, so true only means that no exception occurred.
				return(true);
#pragma warning disable 0168
			} catch (Exception ex1) {
#pragma warning restore 0168
				new System.Diagnostics.StackTrace();
				// Returned when anything above throws, for example when no tab is selected.
				return(false);
			}
		}
		#endregion

		#region 表示透過の判定処理
		/// <summary>
		/// 透過率を変更した時の処理を記述する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void trackBarOpacity_ValueChanged(object sender, EventArgs e)
		{
			try {
				// スライダーバーの移動時のメソッド
				int nPercent = (trackBarOpacity.Value * 5) + 50;
				txtOpacityLabel.Text = nPercent.ToString() + "%";
			} catch (Exception ex1) {
				new System.Diagnostics.StackTrace();
			}
		}
		#endregion

		#region ダイアログの子ダイアログ判定処理
		/// <summary>
		/// 開くを子ウィンドウにチェックされたときの処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxDialogChild_CheckedChanged(object sender, EventArgs e)
		{
			try {
				// 子ウィンドウのチェック時
				if(checkBoxDialogChild.Checked) {
					// While the dialog opens as a child window, the IME opacity and window-title
					// options are greyed out, and unchecking enables them again. Their checked
					// state is left as it is either way.
					checkBoxImeOpacityCtrl.Enabled = false;
					checkBoxWndTitle.Enabled = false;
				} else {
					checkBoxImeOpacityCtrl.Enabled = true;
					checkBoxWndTitle.Enabled = true;
				}
				// Any toggle marks the settings as changed, which makes Apply available.
				btnApply.Enabled = true;
			} catch (Exception ex1) {
				new System.Diagnostics.StackTrace();
			}
		}
		#endregion

		#region 表示自動切替の判定処理
		/// <summary>
		/// 自動表示切り替えのチェックボックスを選択時の場合の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkOpenAutoList_CheckedChanged_1(object sender, System.EventArgs e)
		{
			try {
				// 自動切り替えを行なうのチェックボックスのオン・オフ判定を行なう
				if(checkOpenAutoList.Checked) {

					// The interval can be edited only while automatic switching is on. Unlike
					// several change handlers here, this one does not enable the Apply button.
					numericUpDownInterval.Enabled = true;

				} else {

					numericUpDownInterval.Enabled = false;

				}
			} catch (Exception ex1) {
				new System.Diagnostics.StackTrace();
			}
		}
		#endregion

		#region テキストボックス内数値入力時の処理
		/// <summary>
		/// 位置調整X軸の数値入力時の、テキストを全選択する
		/// </summary>
		/// <param name="sender">textシステムが通知するオブジェクト</param>
		/// <param name="e">eシステムが通知するイベントオブジェクト</param>
		private void numericUpDownAdjustX_Enter(object sender, EventArgs e)
		{
			// Select(0, 9) selects the first nine characters of the spin box text. That covers the
			// whole value when it is nine characters or shorter, so typing replaces the old number
			// instead of inserting into it.
			try {
				// 数値入力ボックスの内容を全選択する
				numericUpDownAdjustX.Select(0, 9);
			} catch (Exception ex1) {
				new System.Diagnostics.StackTrace();
			}
		}

		/// <summary>
		/// 位置調整Y軸の数値入力時の、テキストを全選択する
		/// </summary>
		/// <param name="sender">textシステムが通知するオブジェクト</param>
		/// <param name="e">eシステムが通知するイベントオブジェクト</param>
		private void numericUpDownAdjustY_Enter(object sender, EventArgs e)
		{
			// Same selection as for the X offset, applied to the Y offset box.
			try {
				// 数値入力ボックスの内容を全選択する
				numericUpDownAdjustY.Select(0, 9);
			} catch (Exception ex1) {
				new System.Diagnostics.StackTrace();
			}
		}
		#endregion 

		#region 項目の値変更時の処理
		/// <summary>
		/// 項目の値変更時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ctrlValueChanged(object sender, System.EventArgs e)
		{
			try {
				// This handler has no control-specific logic. It only enables Apply again, which
				// btnApply_Click disabled after the last apply.
				btnApply.Enabled = true;
			} catch (Exception ex1) {
				new System.Diagnostics.StackTrace();
			}
		}
		#endregion

		#region 表示位置の判定処理
		/// <summary>
		/// 表示位置のトラック変更時の処理を記述する
		/// </summary>
		/// <param name="sender">radioBoxシステムが通知するオブジェクト</param>
		/// <param name="e">eシステムが通知するイベントオブジェクト</param>
		private void radioDisplayPos_CheckedChanged(object sender, EventArgs e)
		{
			// CheckedChanged fires both for the radio that is being unchecked and for the one
			// being checked. The result depends only on radioBefore.Checked, so both calls leave
			// the controls in the same state.
			try {
				// チェック状態を判定する
				if(radioBefore.Checked) {

					// With radioBefore selected, only the desktop option can be edited. Any other
					// position radio enables the X and Y offsets and the size adjustment and greys
					// out the desktop option.
					checkBoxDesktop.Enabled = true;
					numericUpDownAdjustX.Enabled = false;
					numericUpDownAdjustY.Enabled = false;
					checkBoxAdjustSize.Enabled = false;
				} else {

					checkBoxDesktop.Enabled = false;
					numericUpDownAdjustX.Enabled = true;
					numericUpDownAdjustY.Enabled = true;
					checkBoxAdjustSize.Enabled = true;
				}
				btnApply.Enabled = true;
			} catch (Exception ex1) {
				new System.Diagnostics.StackTrace();
			}
		}
		#endregion

		#region ツールバーの表示判定処理
		/// <summary>
		/// ツールバーの表示チェック状態の判定処理を行なう
		/// </summary>
		/// <param name="sender">チェックボックスが渡すオブジェクト</param>
		/// <param name="e">チェックボックスが渡すイベント</param>
		private void checkBoxToolbar_CheckedChanged(object sender, System.EventArgs e)
		{
			try {
				// The search box option can be edited only while the toolbar checkbox is checked.
				// Its own checked value is kept when it is greyed out.
				if(checkBoxToolbar.Checked) {
					checkBoxSearchBox.Enabled = true;
				} else {
					checkBoxSearchBox.Enabled = false;
				}
				btnApply.Enabled = true;
			} catch (Exception ex1) {
				new System.Diagnostics.StackTrace();
			}
		}
		#endregion

		#region パス短縮の判定処理
		/// <summary>
		/// チェック状態変更処理
		/// </summary>
		/// <param name="sender">radioシステムが通知するオブジェクト</param>
		/// <param name="e">eシステムが通知するイベントオブジェクト</param>
		private void radioShortPathYesNoOnly_CheckedChanged(object sender, EventArgs e)
		{
			// Only radioShortPathYes enables the length field; radioShortPathNo and
			// radioDisplayTitleOnly both leave it disabled. As with the position radios, the
			// outcome depends only on radioShortPathYes, so the paired CheckedChanged calls agree.
			try {
				// ラジオボタンのチェック状態を判定
				if(radioShortPathYes.Checked) {
					numericUpDownShortLen.Enabled = true;
				} else {
					numericUpDownShortLen.Enabled = false;
				}
				btnApply.Enabled = true;
			} catch (Exception ex1) {
				new System.Diagnostics.StackTrace();
			}
		}
		#endregion
	}
}
