using System;

namespace f_footmark {
    sealed partial class frmSettingDailog: System.Windows.Forms.Form {

        // 設定値を更新する
        private void ApplySettingData(bool bDialogResult) {                                     // パラメータ、選択ダイアログか否か
            try {
                // 共通設定、プログラム情報一覧、リストのカラム幅
                Program.settingData.nListPrgWidthProgram = lvProgramSetting.Columns[0].Width;        // 設定プログラムの情報、1 プログラム幅
                Program.settingData.nListPrgWidthClassName = lvProgramSetting.Columns[1].Width;      // 設定プログラムの情報、1 クラス名幅
                Program.settingData.nListPrgWidthTitle = lvProgramSetting.Columns[2].Width;         // 設定プログラムの情報、2 ウィンドウタイトル幅
                Program.settingData.nListPrgWidthUrl = lvProgramSetting.Columns[3].Width;           // 設定プログラムの情報、3 情報取得の有無幅
                Program.settingData.nListPrgWidthWait = lvProgramSetting.Columns[4].Width;          // 設定プログラムの情報、4 情報取得までの時間幅
                Program.settingData.nListPrgWidthIgnore = lvProgramSetting.Columns[5].Width;        // 設定プログラムの情報、5 アイコン登録・表示しない幅
                Program.settingData.nListPrgWidthRegistTime = lvProgramSetting.Columns[6].Width;    // 設定プログラムの情報、9 登録日時幅
                Program.settingData.nListPrgWidthLastUseTime = lvProgramSetting.Columns[7].Width;   // 設定プログラムの情報、10 最終使用時間
                Program.settingData.nListPrgWidthNoResize = lvProgramSetting.Columns[8].Width;      // 設定プログラムの情報、6 大きさを変更しない
                Program.settingData.nListPrgSortColumn = nPrgEditSortColumn;                        // 設定プログラムの情報、見出しのソート欄
                Program.settingData.bListPrgSortAsc = nPrgEditSortAsc;                              // 設定プログラムの情報、見出しのソート順
                Program.settingData.nListHistroyWidthFolder = lvFolderHistory.Columns[0].Width;      // 履歴情報、1 フォルダ幅
                Program.settingData.nListHistroyWidthDate = lvFolderHistory.Columns[1].Width;       // 履歴情報、2 日時幅
                Program.settingData.nListHistroyWidthProgram = lvFolderHistory.Columns[2].Width;     // 履歴情報、3 プログラム幅
                Program.settingData.nListHistroyWidthUrl = lvFolderHistory.Columns[3].Width;        // 履歴情報、4 ＵＲＬ幅
                Program.settingData.nListHistroySortColumn = nHistoryEditSortColumn;                // 履歴情報、見出しのソート欄
                Program.settingData.bListHistroySortAsc = bHistoryEditSortAsc;                      // 履歴情報、見出しのソート順
                Program.settingData.nFolderGroupWidthName = chFolderGroupName.Width;                // フォルダグループの情報、1 フォルダグループ名
                Program.settingData.nFolderGroupWidthPath = chFolderGroupPath.Width;                // フォルダグループの情報、2 パス幅
                Program.settingData.nFolderGroupWidthSubFolder = chFolderGroupSubFolder.Width;      // フォルダグループの情報、3 サブも登録幅
                Program.settingData.nFolderGroupWidthNoHistory = chFolderGroupNoHistory.Width;      // フォルダグループの情報、4 履歴に登録しない幅
                Program.settingData.nFavoriteFolderWidthPath = columnHeaderFolderPath.Width;        // よく使うフォルダ情報、フォルダパス幅
                Program.settingData.nFavoriteFolderWidthName = columnHeaderName.Width;              // よく使うフォルダ情報、名称幅
                Program.settingData.nFavoriteFolderWidthProgram = columnHeaderProgramPath.Width;    // よく使うフォルダ情報、プログラム幅
                Program.settingData.nUrlRuleWidthName = chUrlRuleName.Width;                        // URL規則　、URL規則、規則名称の列の幅
                Program.settingData.nUrlRuleWidthRule = chUrlRule.Width;                            // URL規則　、URL規則、立ち上げるＵＲＬ規則の列の幅
                Program.settingData.nUrlRuleWidthType = chUrlRuleType.Width;                        // URL規則　、URL規則、URL匹敵に一致またはURLの文頭に一致の列の幅
                Program.settingData.nUrlRuleWidthUpper = chUrlRuleUpper.Width;                      // URL規則　、URL規則、URL表記文字をそのまま使用するの列の幅
                if (bDialogResult) {
                    // 選択ダイアログ表示
                    Program.settingData.bJoinDialog = true;                                                                         // 選択ダイアログとフォルダ一覧を一緒に表示するをＯＮにする
                    int nNew;
                    if (radioBefore.Checked) {
                        Program.settingData.bJoinDialog = false;                                                                    // 別々に表示
                    } else {
                        nNew = 3;                                                                   // 結合表示初期値(追加)
                        if (radioLeft.Checked) {
                            nNew = 0;                                                               // 結合表示( 左 | 右 )
                        } else if (radioTop.Checked) {
                            nNew = 1;                                                               // 結合表示まで( 上 | 下 )
                        } else if (radioRight.Checked) {
                            nNew = 2;                                                               // 結合表示まで( 右 | 左 )
                        } else {
                            nNew = 3;                                                               // 結合表示まで( 追加追加 )
                        }
                        if (nNew != Program.settingData.nJoinPos) {
                            if ((nNew == 0) || (nNew == 2)) {
                                Program.settingData.nWidth = 300;                                   // 左右の幅のデフォルト設定
                            } else {
                                Program.settingData.nHeight = 200;                                  // 上下の高さのデフォルト設定
                            }
                        }
                        Program.settingData.nJoinPos = nNew;                 // 結合表示時のダイアログの位置
                    }
                    Program.settingData.nOpacity = (trackBarOpacity.Value * 5) + 50;                                                // ダイアログと一覧の透明度
                    Program.settingData.nAdjustLeft = (int)numericUpDownAdjustX.Value;                                              // 一覧位置の補正・Ｘ
                    Program.settingData.nAdjustTop = (int)numericUpDownAdjustY.Value;                                               // 一覧位置の補正・Ｙ
                    Program.settingData.bAdjustDlgSize = checkBoxAdjustSize.Checked;                                                // 一覧位置の補正・ダイアログの大きさに合わせる
                    Program.settingData.bDesktopInside = checkBoxDesktop.Checked;                                                   // 一覧位置の補正・デスクトップ内に収める
                    Program.settingData.bImeOpacityCtrl = checkBoxImeOpacityCtrl.Checked;                                           // IMEの透明度制御
                    Program.settingData.bViewWndTitle = checkBoxWndTitle.Checked;                                                   // タイトル表示
                    Program.settingData.bViewToolbar = checkBoxToolbar.Checked;                                                     // ツールバー表示
                    Program.settingData.bViewSearchBox = checkBoxSearchBox.Checked;                                                 // 検索ボックス表示
                    Program.settingData.bViewStatusLabel = checkBoxStatusBar.Checked;                                               // ステータスバー表示
                    Program.settingData.bShowPopupMessage = checkBoxPopupMessage.Checked;                                           // ダイアログ表示でステータスバーの説明を表示
                    Program.settingData.bChildFolderList = checkBoxDialogChild.Checked;                                             // ダイアログ表示で選択フォルダの子フォルダ一覧を表示
                    int nInt;
                    if (radioDisplayTitleOnly.Checked) {
                        Program.settingData.bDisplayFolderPath = false;                                                             // フォルダパスを表示しない
                    } else {
                        Program.settingData.bDisplayFolderPath = true;
                        if (radioShortPathYes.Checked) {
                            Program.settingData.bShortPath = true;                                                                  // 短縮表示あり
                            if ((numericUpDownShortLen.Value >= 0) && (numericUpDownShortLen.Value <= 999)) {
                                nInt = 0;
                                if (Int32.TryParse(numericUpDownShortLen.Value.ToString(), out nInt)) {
                                    Program.settingData.nShortPathLen = nInt;                                                       // 最大文字数
                                }
                            }
                        } else {
                            Program.settingData.bShortPath = false;                                                                 // 短縮表示無し
                        }
                    }
                    Program.settingData.bOpenAutoList = checkOpenAutoList.Checked;                                                  // 自動で開く
                    Program.settingData.nIntervalTime = (int)((double)numericUpDownInterval.Value * 10);                            // フォルダの表示更新間隔の時間
                    // 一覧のアイコンの表示形式
                    if (radioViewThumb.Checked) {
                        Program.settingData.nViewType = 4;                                                                          // 縮小画像
                    } else if (radioViewTile.Checked) {
                        Program.settingData.nViewType = 3;                                                                          // アイコン詳細付き
                    } else if (radioViewIcon.Checked) {
                        Program.settingData.nViewType = 0;                                                                          // アイコン
                    } else if (radioViewList.Checked) {
                        Program.settingData.nViewType = 1;                                                                          // リスト
                    } else {
                        Program.settingData.nViewType = 2;                                                                          // 詳細
                    }
                    // アイコンサイズ
                    switch (trackBarIconSize.Value) {
                        case 0:
                            Program.settingData.nThumbSize = 32;                                                                    //   32
                            break;
                        case 1:
                            Program.settingData.nThumbSize = 48;                                                                    //   48
                            break;
                        case 2:
                            Program.settingData.nThumbSize = 64;                                                                    //   64
                            break;
                        case 3:
                            Program.settingData.nThumbSize = 72;                                                                    //   72
                            break;
                        case 4:
                            Program.settingData.nThumbSize = 96;                                                                    //   96
                            break;
                        case 5:
                            Program.settingData.nThumbSize = 256;                                                                   //  256
                            break;
                        default:
                            Program.settingData.nThumbSize = 64;                                                                    //   64
                            break;
                    }
                    // サムネイルピクチャ
                    if (radioThumbPic1.Checked) {
                        Program.settingData.nThumbPicture = 1;                                                                      // １画像を表示する
                    } else if (radioThumbPic4.Checked) {
                        Program.settingData.nThumbPicture = 4;                                                                      // ４画像を表示する
                    } else {
                        Program.settingData.nThumbPicture = 0;                                                                      // 指定していない
                    }
                    Program.settingData.bToolTipView = checkToolTipView.Checked;                                                    // ツールチップ表示
                    Program.settingData.bDisplaySpecialFolder = checkBoxSpecialFolder.Checked;                                      // 特殊フォルダの表示
                    // フォルダグループ情報
                    Array.Resize(ref Program.settingData.FolderGroupList, folderGroupWork.Length);                                  // フォルダグループ情報
                    int nCountFolderGroupTypeFile = 0;
                    for (int i = 0; i < folderGroupWork.Length; i++) {
                        Program.settingData.FolderGroupList[i].sGroupPath = folderGroupWork[i].sGroupPath;                                  // パス
                        Program.settingData.FolderGroupList[i].sGroupName = folderGroupWork[i].sGroupName;                                  // 表示名
                        Program.settingData.FolderGroupList[i].nGroupType = folderGroupWork[i].nGroupType;                                  // グループ種別
                        Program.settingData.FolderGroupList[i].bSubFolder = folderGroupWork[i].bSubFolder;                                  // 下位フォルダも対象
                        Program.settingData.FolderGroupList[i].bNoHistory = folderGroupWork[i].bNoHistory;                                  // 履歴に登録しない
                        Program.settingData.FolderGroupList[i].nGroupIconType = folderGroupWork[i].nGroupIconType;                          // グループアイコン種別
                        Program.settingData.FolderGroupList[i].nGroupIconResourceIndex = folderGroupWork[i].nGroupIconResourceIndex;        // グループアイコンリソースインデックス
                        Program.settingData.FolderGroupList[i].sGroupIconFilePath = folderGroupWork[i].sGroupIconFilePath;                  // グループアイコンのファイルパス
                        Program.settingData.FolderGroupList[i].nGroupIconFileIndex = folderGroupWork[i].nGroupIconFileIndex;                // グループアイコンファイルインデックス
                        if (folderGroupWork[i].nGroupIconType == 2) {
                            nCountFolderGroupTypeFile++;
                        }
                    }
                    // グループアイコンのファイル保存
                    if (nCountFolderGroupTypeFile > 0) {
                        clsIconListFile.Save(0, Program.sIconDataFileName, Program.sSettingKey, bitmapFolderGroupSmall, bitmapFolderGroupLarge);
                    }

                    Program.settingData.bDialogMenu = checkBoxDialogMenu.Checked;                                                               // ダイアログにメニューを表示
                    Program.settingData.bDialogMenuOkBtn = checkBoxDialogMenuOkButton.Checked;                                                  // ウィンドウ表示の場合　フォルダの閲覧ボタンの表示
                    if (radioButtonPosCenter.Checked) {                                                                                         // ダイアログの位置
                        Program.settingData.nDialogPosition = 1;                                                                                // 　中央
                    } else if (radioButtonPosManual.Checked) {
                        Program.settingData.nDialogPosition = 2;                                                                                // 　直接指定
                    } else {
                        Program.settingData.nDialogPosition = 0;                                                                                // 　前回のまま
                    }
                    Program.settingData.nDialogPosX = (int)numericUpDownPosX.Value;                                                             // 　直接指定・Ｘ
                    Program.settingData.nDialogPosY = (int)numericUpDownPosY.Value;                                                             // 　直接指定・Ｙ
                    Program.settingData.bDialogSize = checkBoxSize.Checked;                                                                     // ダイログの大きさを直接指定
                    Program.settingData.nDialogWidth = (int)numericUpDownDialogWidth.Value;                                                     // 　幅
                    Program.settingData.nDialogHeight = (int)numericUpDownDialogHeight.Value;                                                   // 　高さ
                    Program.settingData.bDialogButtonSet = checkBoxDialogButtonSet.Checked;                                                     // 　マウスボタンを割り当てる
                    // キー割り当て情報
                    Array.Resize(ref Program.settingData.KeyAssign, keyAssignWork.Length);                                                      // キー割り当て情報
                    for (int i = 0; i < Program.settingData.KeyAssign.Length; i++) {
                        int nPos;
                        nPos = keyAssignWork[i].nSrcPos;
                        Program.settingData.KeyAssign[nPos].nFunctionCode = keyAssignWork[i].nFunctionCode;                                     // 機能コード
                        Program.settingData.KeyAssign[nPos].nKeyCode = keyAssignWork[i].nKeyCode;                                               // キーコード
                        Program.settingData.KeyAssign[nPos].nKeyModCode = keyAssignWork[i].nKeyModCode;                                         // 修飾キーコード
                    }
                    // 一覧の移動方法
                    if (radioButtonSingleClk.Checked) {
                        Program.settingData.bDClickMove = false;                                                                            // シングルクリック
                    } else {
                        Program.settingData.bDClickMove = true;                                                                             // ダブルクリック
                    }
                    Program.settingData.bDClickOkBtn = checkBoxbDClickOk.Checked;                                                               // フォルダ確定もダブルクリック
                    // 登録プログラム情報　設定変更
                    for (int i = 0; i < programSettingWork.Length; i++) {
                        for (int j = 0; j < Program.settingData.ProgramSetting.Length; j++) {
                            if (programSettingWork[i].sProgramPath.CompareTo(Program.settingData.ProgramSetting[j].sProgramPath) == 0) {      // プログラム情報の検索
                                Program.settingData.ProgramSetting[j].sProgramTitle = programSettingWork[i].sProgramTitle;                      // ウィンドウタイトル
                                Program.settingData.ProgramSetting[j].nIntervalTime = programSettingWork[i].nIntervalTime;                      // 情報の取得待ち時間
                                Program.settingData.ProgramSetting[j].bIgnore = programSettingWork[i].bIgnore;                                  // 取得・表示しない
                                Program.settingData.ProgramSetting[j].bNoResize = programSettingWork[i].bNoResize;                              // 大きさを変更しない
                                if (Program.settingData.ProgramSetting[j].nGetUrl == programSettingWork[i].nGetUrl) {                           // 情報の取得方法
                                    break;                                                                                                      //   同じ場合はフィルター情報のみが変わった可能性がある
                                }
                                Program.settingData.ProgramSetting[j].nGetUrl = programSettingWork[i].nGetUrl;
                                Program.settingData.ProgramSetting[j].nFilterSelectIndex = 0;                                                   //   違うときは当該プログラムのフィルター情報を初期化
                                break;
                            }
                        }
                    }
                    // 登録プログラム情報　設定削除
                    for (int i = 0; i < programSettingDelete.Length; i++) {
                        for (int j = 0; j < Program.settingData.ProgramSetting.Length; j++) {
                            if (programSettingDelete[i].sProgramPath.CompareTo(Program.settingData.ProgramSetting[j].sProgramPath) == 0) {      // プログラム情報の検索
                                for (int k = j; k < Program.settingData.ProgramSetting.Length - 1; k++) {                                       //   削除する位置から削除するプログラム情報を削除して、前に詰める
                                    Program.settingData.ProgramSetting[k] = Program.settingData.ProgramSetting[k + 1];
                                }
                                int nListLen = Program.settingData.ProgramSetting.Length - 1;
                                Array.Resize(ref Program.settingData.ProgramSetting, nListLen);                                                 //   配列を縮める
                                break;
                            }
                        }
                    }
                    Program.settingData.bInitGetUrl = checkInitGetUrl.Checked;                                                                  // 取得できるプログラムは概要を取得する
                    Program.settingData.bInitProgramIgnore = checkNoProgramRegist.Checked;                                                      // プログラム情報を登録しない
                    Program.settingData.bLikeProgramMatch = checkBoxLikeProgramMatch.Checked;                                                   // あいまいでプログラム名を自動取得する
                    // 履歴情報のクリアの場合の削除処理
                    if (!bLoadHistory) {                                                                                                        // 履歴情報を読み込まない
                        if (folderHistoryDelete.Length > 0) {                                                                                   // 削除するありの場合は削除
                            for (int i = 0; i < folderHistoryDelete.Length; i++) {
                                for (int j = 0; j < Program.settingData.FolderHistory.Length; j++) {
                                    if ((folderHistoryDelete[i].sFolder.CompareTo(Program.settingData.FolderHistory[j].sFolder) == 0)
                                        && (folderHistoryDelete[i].sProgramPath.CompareTo(Program.settingData.FolderHistory[j].sProgramPath) == 0)
                                        && (folderHistoryDelete[i].sUrlString.CompareTo(Program.settingData.FolderHistory[j].sUrl) == 0)) {
                                        for (int k = j; k < Program.settingData.FolderHistory.Length - 1; k++) {                                //   一致するのがあるので前に詰める
                                            Program.settingData.FolderHistory[k] = Program.settingData.FolderHistory[k + 1];
                                        }
                                        int nListLen = Program.settingData.FolderHistory.Length - 1;
                                        Array.Resize(ref Program.settingData.FolderHistory, nListLen);                                      //   配列を縮める
                                        break;
                                    }
                                }
                            }
                            Program.dtUpdateFolderHistory = DateTime.Now;                                                                   // フォルダ一覧を常用するフォルダ管理情報を更新させる
                        }
                    } else {
                        // 過去履歴情報の読み込みの場合。過去履歴の反映の処理
                        Array.Resize(ref Program.settingData.FolderHistory, 0);                             // 0になる
                        int nHistoryCount = 0;
                        for (int i = 0; i < folderHistoryRead.Length; i++) {
                            bool bApply = true;
                            for (int j = 0; j < folderHistoryDelete.Length; j++) {
                                if ((folderHistoryDelete[j].sFolder.CompareTo(folderHistoryRead[i].sFolder) == 0)
                                    && (folderHistoryDelete[j].sProgramPath.CompareTo(folderHistoryRead[i].sProgramPath) == 0)
                                    && (folderHistoryDelete[j].sUrlString.CompareTo(folderHistoryRead[i].sUrl) == 0)) {              // 削除対象と一致する
                                    bApply = false;                                                                                 // 削除された対象は復活させない
                                    break;
                                }
                            }
                            if (bApply) {
                                if (nHistoryCount >= Program.settingData.FolderHistory.Length) {
                                    Array.Resize(ref Program.settingData.FolderHistory, nHistoryCount + 100);
                                }
                                Program.settingData.FolderHistory[nHistoryCount].sProgramPath = folderHistoryRead[i].sProgramPath;          // プログラムパス
                                Program.settingData.FolderHistory[nHistoryCount].sFolder = folderHistoryRead[i].sFolder;                    // フォルダ
                                Program.settingData.FolderHistory[nHistoryCount].dtUpdateTime = folderHistoryRead[i].dtUpdateTime;          // 更新日時
                                Program.settingData.FolderHistory[nHistoryCount].sUrl = folderHistoryRead[i].sUrl;
                                nHistoryCount++;
                            }
                        }
                        Array.Resize(ref Program.settingData.FolderHistory, nHistoryCount);
                        Program.QSortFolderHistoryDate(ref Program.settingData.FolderHistory, 0, Program.settingData.FolderHistory.Length - 1);    // 日付でソートさせる
                        Program.dtUpdateFolderHistory = DateTime.Now;                                                                       // フォルダ一覧を常用するフォルダ管理情報を更新させる
                        bLoadHistory = false;
                        folderHistoryRead = new Program.FolderHistory[0];
                    }
                    Program.UpdateUseFolderHistory();                                                                                       // フォルダ一覧を常用するフォルダ管理情報に履歴情報をセットする
                    // よく使うフォルダ情報
                    if (radioButtonFavariteFirst.Checked) {
                        Program.settingData.nFavoriteFolderType = 1;                                                                        // 常用フォルダ情報を　最初(リストの中の最初に表示)
                    } else if (radioButtonFavariteLast.Checked) {
                        Program.settingData.nFavoriteFolderType = 2;                                                                        // 常用フォルダ情報を　最後(リストの中の最後に表示)
                    } else if (radioButtonFavariteZero.Checked) {
                        Program.settingData.nFavoriteFolderType = 3;                                                                        // 常用フォルダ情報を　非表示
                    } else {
                        Program.settingData.nFavoriteFolderType = 0;                                                                        // 常用フォルダ情報を　解除
                    }
                    bool bUpdateFavoriteFolder = false;
                    if (Program.settingData.FavoriteFolder.Length != favoriteFolderWork.Length) {                                           // 長さの違いのチェック
                        bUpdateFavoriteFolder = true;
                    } else {
                        for (int i = 0; i < Program.settingData.FavoriteFolder.Length; i++) {
                            if (Program.settingData.FavoriteFolder[i].dtRegistTime != favoriteFolderWork[i].dtRegistTime) {             // 登録日時の違いのチェック
                                bUpdateFavoriteFolder = true;
                                break;
                            }
                        }
                    }
                    if (bUpdateFavoriteFolder) {
                        // よく使うフォルダ情報の削除処理
                        Array.Resize(ref Program.settingData.FavoriteFolder, favoriteFolderWork.Length);
                        for (int i = 0; i < favoriteFolderWork.Length; i++) {                                                               // 作り直しまたは情報の更新
                            Program.settingData.FavoriteFolder[i].sFolderPath = favoriteFolderWork[i].sFolderPath;                          // フォルダパス
                            Program.settingData.FavoriteFolder[i].sFavoriteName = favoriteFolderWork[i].sFavoriteName;                      // 表示名称
                            Array.Resize(ref Program.settingData.FavoriteFolder[i].sProgramPath, favoriteFolderWork[i].sProgramPath.Length);
                            for (int j = 0; j < favoriteFolderWork[i].sProgramPath.Length; j++) {
                                Program.settingData.FavoriteFolder[i].sProgramPath[j] = favoriteFolderWork[i].sProgramPath[j];              // プログラムパス
                            }
                            Program.settingData.FavoriteFolder[i].dtRegistTime = favoriteFolderWork[i].dtRegistTime;                        // 登録日
                            Program.settingData.FavoriteFolder[i].nFavoriteIconType = favoriteFolderWork[i].nFavoriteIconType;              // お気に入りアイコン種別
                            Program.settingData.FavoriteFolder[i].nFavoriteIconResourceIndex = favoriteFolderWork[i].nFavoriteIconResourceIndex;    // お気に入りアイコンリソースインデックス
                            Program.settingData.FavoriteFolder[i].sFavoriteIconFilePath = favoriteFolderWork[i].sFavoriteIconFilePath;      // お気に入りアイコンのファイルパス
                            Program.settingData.FavoriteFolder[i].nFavoriteIconFileIndex = favoriteFolderWork[i].nFavoriteIconFileIndex;    // お気に入りアイコンのファイルインデックス
                            if (favoriteFolderWork[i].nFavoriteIconType == 1) {                                                             // お気に入りアイコンのファイルありなら
                                nCountFolderGroupTypeFile++;                                                                                // お気に入りフォルダグループ用のファイルありのカウント
                            }
                        }
                        // お気にのアイコンのファイル保存
                        if (nCountFolderGroupTypeFile > 0) {
                            clsIconListFile.Save(1, Program.sIconDataFileName, Program.sSettingKey, bitmapFavoriteSmall, bitmapFavoriteLarge);
                        }
                        Program.dtUpdateFolderHistory = DateTime.Now;                                                                       // フォルダ一覧を常用するフォルダ管理情報を更新させる
                    }
                    // URL規則
                    if ((trackBarUrlSearchLevel.Value == 0) || (trackBarUrlSearchLevel.Value == 1) || (trackBarUrlSearchLevel.Value == 2)) {
                        Program.settingData.nUrlSearchLevel = trackBarUrlSearchLevel.Value;                                                 // サーチレベル
                    } else {
                        Program.settingData.nUrlSearchLevel = 0;                                                                            // サーチレベル
                    }
                    Program.settingData.bUrlRuleCheck = checkBoxUrlRuleCheck.Checked;                                                       // 規則一致する時に別ウィンドウでＵＲＬを立ち上げる、URL表記文字をそのまま使用する
                    Array.Resize(ref Program.settingData.UrlRule, urlRuleWork.Length);                                                      // URL規則
                    for (int i = 0; i < Program.settingData.UrlRule.Length; i++) {
                        Program.settingData.UrlRule[i] = urlRuleWork[i];                                                                    // URL規則
                    }
                    Array.Resize(ref Program.settingData.nToolbarButton, nDestToolbarButtonList.Length);                                    // ツールバー情報
                    for (int i = 0; i < nDestToolbarButtonList.Length; i++) {
                        Program.settingData.nToolbarButton[i] = nDestToolbarButtonList[i];                                                  // ボタンの割り当て
                    }
                    Program.settingData.bToolbarText = checkBoxToolbarText.Checked;                                                         // ラベル表示
                    Program.settingData.bSettingFileCrypt = checkBoxCrypt.Checked;                                                          // 設定ファイルを暗号化する
                    Program.settingData.bAutoBackup = checkBoxBackup.Checked;                                                               // 自動バックアップ
                    Program.settingData.bTreeShow = checkBoxTreeShow.Checked;                                                               // クリックでツリー表示
                    if (radioButtonWindowNormal.Checked) {
                        Program.settingData.bNormalWindow = true;                                                                           // ウィンドウ表示
                    } else {
                        Program.settingData.bNormalWindow = false;                                                                          // ダイアログ表示
                    }
                    if (bSearchHistoryClear) {
                        Array.Resize(ref Program.settingData.sSearchBoxHistory, 0);
                    }
                    // 最大フォルダ移動履歴数
                    int m = (int)(trackBarMaxHistory.Value) * 100;
                    if (Program.settingData.nFolderHistoryMax != m) {
                        Program.settingData.nFolderHistoryMax = m;
                        if (Program.settingData.nFolderHistoryMax < Program.settingData.FolderHistory.Length) {
                            Array.Resize(ref Program.settingData.FolderHistory, Program.settingData.nFolderHistoryMax);
                        }
                    }
                    // サブフォルダパス取得のキャッシュ最大数
                    int x = (int)numericUpDownCacheMax.Value;
                    if ((numericUpDownCacheMax.Value >= 0) && (numericUpDownCacheMax.Value <= 99)) {
                        if (x != Program.settingData.nCacheMaxCount) {
                            Program.settingData.nCacheMaxCount = x;
                            if (Program.settingData.nCacheMaxCount < frmFolderList.cacheFolderList.Length) {
                                Array.Resize(ref frmFolderList.cacheFolderList, Program.settingData.nCacheMaxCount);
                            }
                        }
                    }
                    // 最新バージョンを常に確認する
                    if (checkBoxWebUpdateCheck.Checked) {
                        if (Program.settingData.nWebUpdateCheck == 0) {
                            Program.settingData.nWebUpdateCheck = 0;                                                                        // ０のままにする
                        } else {
                            Program.settingData.nWebUpdateCheck = 1;                                                                        // 確認する
                        }
                    } else {
                        Program.settingData.nWebUpdateCheck = 2;                                                                            // 確認しない
                    }
                    clsWinAPI.PostMessage(MainForm.hWebUpdateCheck, clsWinAPI.WM_COMMAND, 0, 0);                                                        // 最新バージョン確認へ WM_COMMAND を送る
                    // 設定情報の保存
                    if (Program.hFolderList != IntPtr.Zero) {
                        if (clsSettingData.Save(Program.settingData) == false) {
                            System.Windows.Forms.MessageBox.Show("設定情報の保存に失敗しました。", "フォルダの足あと", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);    // 設定情報の保存に失敗しました。
                        }
                        clsWinAPI.PostMessage(Program.hFolderList, clsWinAPI.WM_COMMAND, 40, 0);                                                        // フォルダ一覧へ WM_COMMAND を送る
                    }
                }
            } catch (System.Exception) {
                new System.Diagnostics.StackTrace();
            }
        }

        //　機能定義から一致する名称を返す処理
        private string GetFuncitonLabel(int nFunctionCode, Program.FunctionKeyDefine[] functionKeyDefine) {
            try {
                for (int i = 0; i < functionKeyDefine.Length; i++) {
                    if (functionKeyDefine[i].nFunctionCode == nFunctionCode) {
                        return functionKeyDefine[i].sFunctionName;
                    }
                }
                return "";
            } catch (System.Exception) {
                new System.Diagnostics.StackTrace();
                return "";
            }
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
