/*
 * Saves the application's settings as an XML file and its folder history as a tab-separated text
 * file, each optionally DES-encrypted with key text supplied by a native library. Save builds both
 * documents in memory, moves existing files aside to ".$$$" names, writes the new bytes, restores
 * the old copies if writing throws, and deletes leftovers in its finally block. Load sniffs the
 * settings file to choose plain or encrypted reading and applies that choice to the history file.
 * It then flattens the XML into dotted element paths and reads them through a forward-only cursor,
 * so its reads must follow Save's write order.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;

namespace f_footmark
{
    // *****************************************************************************
    //
    // 機能：      設定情報ファイル処理
    // 　
    // *****************************************************************************
    class clsSettingData
    {
        #region "DLL関数"

        // DLL実装関数
        [DllImport("f_footmarkHook.dll")]
        private static extern bool GetDecodeString(System.Text.StringBuilder sDecodeString);    // 復号化キー取得

        #endregion

        #region "設定ファイル書込み"


        /// <summary>
        /// 設定情報ファイル書込み処理
        /// </summary>
        /// <param name="settingData">設定情報</param>
        /// <returns>true:書込み成功 false:書込み失敗</returns>
        /// <remarks></remarks>
        public static bool Save(Program.SettingData settingData)
        {
            // Writes the normal ".dat" files by delegating with the backup flag set to false. The
            // inner overload already catches its own exceptions and returns false, so this catch
            // only covers something escaping that call. The StackTrace object is created and then
            // dropped, so the caller gets no detail beyond the false result.
            try
            {
                return Save(settingData, false);
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(false);

                return false;
            }
        }

        /// <summary>
        /// 設定情報ファイル書込み処理
        /// </summary>
        /// <param name="settingData">設定情報</param>
        /// <param name="bBackupFlag">定期バックアップフラグ True:定期バックアップ時の保存</param>
        /// <returns>true:書込み成功 false:書込み失敗</returns>
        /// <remarks></remarks>
        public static bool Save(Program.SettingData settingData, bool bBackupFlag)
        {
            // Both paths start empty so that RestoreBackupFile and the finally block, which test
            // Length > 0, do nothing when an exception occurs before a destination is chosen. An
            // example is a failure while the XML is still being built in memory.
            string sSettingDataPath = "";
            string sFolderHistoryPath = "";

            try
            {
                // xmlwrite
                MemoryStream memXmlW = new MemoryStream();

                // 履歴書込み用テンポラリ
                MemoryStream memHistoryW = new MemoryStream();
                // The history text uses the "Unicode" encoding, which is UTF-16 little endian, so
                // the stream begins with the FF FE byte-order mark. Load reads it back with a
                // StreamReader of the same encoding. Nothing here reaches disk until the
                // file-writing block below copies the stream's bytes out.
                System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(memHistoryW, System.Text.Encoding.GetEncoding("Unicode"));

                // The ';' line is written only in encrypted mode and carries the record count, so
                // three records give a line ending in "=3". Load skips lines whose first character
                // is ';', so this count is not parsed back.
                if (settingData.bSettingFileCrypt == true)
                {
                    streamWriter.WriteLine(";フォルダの足あと 履歴件数=" + settingData.FolderHistory.Length.ToString());
                }

                // FolderHistory must not be null, because its Length is read without a check. A
                // null array throws here, and the outer catch returns false before any file is
                // renamed or written. One line is written per record.
                for (int i = 0; i < settingData.FolderHistory.Length; i++)
                {
                    // Columns are program path, folder, time and URL, joined by tabs; Load splits
                    // on tabs and takes the first four columns by position. The time pattern is
                    // the one Load passes to DateTime.ParseExact. In .NET custom formats '/' and
                    // ':' stand for the current culture's separators, so both sides agree while
                    // the culture is unchanged.
                    streamWriter.WriteLine(settingData.FolderHistory[i].sProgramPath + "\t"
                                         + settingData.FolderHistory[i].sFolder + "\t"
                                         + settingData.FolderHistory[i].dtUpdateTime.ToString("yyyy/MM/dd HH:mm:ss") + "\t"
                                         + settingData.FolderHistory[i].sUrl);
                }
                // Flush pushes the writer's buffered characters into memHistoryW. Without it, the
                // stream could be shorter than the text when its bytes are copied out for the
                // history file below.
                streamWriter.Flush();

                // XML作成
                XmlTextWriter writer = new XmlTextWriter(memXmlW, Encoding.GetEncoding("Unicode"));

                // 字下げ有効
                writer.Formatting = Formatting.Indented;

                // document開始
                writer.WriteStartDocument(true);

                // root要素開始
                writer.WriteStartElement("FolderFootmark");

                // ************************************************************************
                // システム
                // ************************************************************************

                WriteXmlValue(writer, "VersionNumber", Program.settingData.nVersionNumber.ToString("#0.00"), "バージョン情報");
                // From here the element values are read from Program.settingData, while the
                // settingData argument supplies the history records and the encryption choice.
                // These elements sit directly under the FolderFootmark root at depth 1, which is
                // the depth Load passes for them. The version above is formatted with "#0.00", so
                // 1.5 becomes "1.50", and Load parses it back with double.TryParse.
                WriteXmlValue(writer, "AutoBackup", Program.settingData.bAutoBackup, "設定ファイルの定期バックアップ 1:バックアップする 0:しない");
                WriteXmlValue(writer, "BeforeBackup", Program.settingData.dtBeforeBackup, "前回定期バックアップ日時");
                WriteXmlValue(writer, "SettingFileCrypt", Program.settingData.bSettingFileCrypt, "設定ファイルの暗号化 1:暗号化する 0:暗号化しない");
                WriteXmlValue(writer, "FolderHistoryMax", Program.settingData.nFolderHistoryMax, "フォルダ履歴最大数");

                // ************************************************************************
                // プログラム別設定
                // ************************************************************************

                if (Program.settingData.ProgramSetting != null)
                {
                    // Each program entry becomes a ProgramSetting element with one child per
                    // field, which Load sees as dotted paths such as "ProgramSetting.ProgramPath"
                    // at depth 2. The field order here must match the order of the GetXmlValue
                    // calls in Load, because its cursor does not move backwards.
                    for (int i = 0; i < Program.settingData.ProgramSetting.Length; i++)
                    {
                        writer.WriteStartElement("ProgramSetting");
                        // Container elements get a "comment" attribute like leaf values do. Load
                        // reads only element names and text nodes, so attributes are documentation
                        // for people opening the file and have no effect on reloading.
                        writer.WriteAttributeString("comment", "プログラム別設定");
                        WriteXmlValue(writer, "ProgramPath", Program.settingData.ProgramSetting[i].sProgramPath, "プログラムパス");
                        WriteXmlValue(writer, "ProgramTitle", Program.settingData.ProgramSetting[i].sProgramTitle, "プログラムタイトル");
                        WriteXmlValue(writer, "ClassName", Program.settingData.ProgramSetting[i].sClassName, "クラス名");
                        // Integer fields are read back with int.TryParse. A value that fails to
                        // parse makes Load drop the whole program entry and reuse its slot, not
                        // only that field.
                        WriteXmlValue(writer, "IntervalTime", Program.settingData.ProgramSetting[i].nIntervalTime, "プログラム別 自動ポップアップまでの待機時間(100ミリ秒)");
                        WriteXmlValue(writer, "FilterSelectIndex", Program.settingData.ProgramSetting[i].nFilterSelectIndex, "フィルタの選択位置");
                        WriteXmlValue(writer, "SortColumn", Program.settingData.ProgramSetting[i].nSortColumn, "ソートカラム");
                        WriteXmlValue(writer, "SortAsc", Program.settingData.ProgramSetting[i].bSortAsc, "ソート順 1:昇順 0:降順");
                        WriteXmlValue(writer, "FolderGroupView", Program.settingData.ProgramSetting[i].bFolderGroupView, "グループ化表示 1:グループ化表示する 0:グループ化表示しない");
                        WriteXmlValue(writer, "FolderGroupType", Program.settingData.ProgramSetting[i].nFolderGroupType, "フォルダグループ種類 0:フォルダグループ 1:条件指定 2:お気に入りフォルダ 3:URL 4:最終使用日時");
                        WriteXmlValue(writer, "GroupSort", Program.settingData.ProgramSetting[i].nGroupSort, "グループソート順 0:グループ昇順 1:グループ降順");
                        WriteXmlValue(writer, "Ignore", Program.settingData.ProgramSetting[i].bIgnore, "除外プログラム 1:除外 0:除外しない");
                        WriteXmlValue(writer, "NoResize", Program.settingData.ProgramSetting[i].bNoResize, "サイズ・位置変更 1:変更する 0:変更しない");
                        WriteXmlValue(writer, "GetUrl", Program.settingData.ProgramSetting[i].nGetUrl, "URL取得 0:URL取得対象外 1:URL取得 2:URL取得禁止");
                        // Dates go through the DateTime case of WriteXmlValue with the fixed
                        // "yyyy/MM/dd HH:mm:ss" pattern. They come back through DateTime.TryParse,
                        // so a date that fails to parse also discards the entry on load.
                        WriteXmlValue(writer, "RegistTime", Program.settingData.ProgramSetting[i].dtRegistTime, "登録日時");
                        WriteXmlValue(writer, "LastUseTime", Program.settingData.ProgramSetting[i].dtLastUseTime, "最終使用日時");
                        writer.WriteEndElement();
                    }
                }

                // ************************************************************************
                // お気に入りフォルダ
                // ************************************************************************

                if (Program.settingData.FavoriteFolder != null)
                {
                    // Favorite folders nest one level deeper than the other records. Their program
                    // paths sit in a ProgramPath container, which gives Load the path
                    // "FavoriteFolder.ProgramPath.ProgramPath" at depth 3.
                    for (int i = 0; i < Program.settingData.FavoriteFolder.Length; i++)
                    {
                        writer.WriteStartElement("FavoriteFolder");
                        writer.WriteAttributeString("comment", "お気に入りフォルダ");
                        WriteXmlValue(writer, "FolderPath", Program.settingData.FavoriteFolder[i].sFolderPath, "フォルダパス");
                        WriteXmlValue(writer, "FavoriteName", Program.settingData.FavoriteFolder[i].sFavoriteName, "名称");

                        // When sProgramPath is null the container is left out. Load's depth-3
                        // search then stops at the next depth-2 entry and finds nothing, so that
                        // favorite ends up with an empty program list.
                        if (Program.settingData.FavoriteFolder[i].sProgramPath != null)
                        {
                            writer.WriteStartElement("ProgramPath");
                            writer.WriteAttributeString("comment", "プログラムパス(複数登録)");
                            for (int h = 0; h < Program.settingData.FavoriteFolder[i].sProgramPath.Length; h++)
                            {
                                // Each program path becomes its own ProgramPath child inside the
                                // container. Load trims the values and keeps at most 50 non-blank
                                // ones per favorite.
                                WriteXmlValue(writer, "ProgramPath", Program.settingData.FavoriteFolder[i].sProgramPath[h], "");
                            }
                            writer.WriteEndElement();
                        }

                        WriteXmlValue(writer, "RegistTime", Program.settingData.FavoriteFolder[i].dtRegistTime, "登録日時");
                        WriteXmlValue(writer, "FavoriteIconType", Program.settingData.FavoriteFolder[i].nFavoriteIconType, "お気に入りフォルダアイコン種類");
                        WriteXmlValue(writer, "FavoriteIconResourceIndex", Program.settingData.FavoriteFolder[i].nFavoriteIconResourceIndex, "お気に入りフォルダアイコン内部番号");
                        WriteXmlValue(writer, "FavoriteIconFilePath", Program.settingData.FavoriteFolder[i].sFavoriteIconFilePath, "お気に入りフォルダアイコンパス(ファイル参照の場合のみ)");
                        WriteXmlValue(writer, "FavoriteIconFileIndex", Program.settingData.FavoriteFolder[i].nFavoriteIconFileIndex, "お気に入りフォルダアイコン番号(ファイル参照の場合のみ)");
                        writer.WriteEndElement();
                    }
                }
                // FavoriteFolderType follows the favorite records at depth 1. Load reads it right
                // after its favorite loop, when the cursor has already passed those records.
                WriteXmlValue(writer, "FavoriteFolderType", Program.settingData.nFavoriteFolderType, "お気に入りフォルダ表示条件 0:フォルダリストウィンドウに表示しない 1:先頭に表示 2:末尾に表示 3:0件時のみ表示");

                // ************************************************************************
                // ウィンドウ
                // ************************************************************************

                WriteXmlValue(writer, "Left", Program.settingData.nLeft, "X座標");
                WriteXmlValue(writer, "Top", Program.settingData.nTop, "Y座標");
                WriteXmlValue(writer, "Width", Program.settingData.nWidth, "幅");
                WriteXmlValue(writer, "Height", Program.settingData.nHeight, "高さ");
                WriteXmlValue(writer, "WidthFolder", Program.settingData.nWidthFolder, "フォルダ");
                WriteXmlValue(writer, "WidthProgramPath", Program.settingData.nWidthProgramPath, "プログラムパス");
                WriteXmlValue(writer, "WidthUpdateTime", Program.settingData.nWidthUpdateTime, "前回使用日時");
                WriteXmlValue(writer, "WidthUrlString", Program.settingData.nWidthUrlString, "URL");
                WriteXmlValue(writer, "WidthOrder", Program.settingData.nWidthOrder, "適合順位");
                WriteXmlValue(writer, "Opacity", Program.settingData.nOpacity, "透明度(%)");
                WriteXmlValue(writer, "IntervalTime", Program.settingData.nIntervalTime, "自動ポップアップまでの待機時間(100ミリ秒)");
                WriteXmlValue(writer, "OpenAutoMove", Program.settingData.bOpenAutoMove, "ダイアログオープン時、前回のフォルダに自動移動");
                WriteXmlValue(writer, "OpenAutoList", Program.settingData.bOpenAutoList, "ダイアログオープン時、同時にフォルダリストを開く");
                WriteXmlValue(writer, "OpenActive", Program.settingData.bOpenActive, "ダイアログオープン時、フォルダリストにフォーカス移動");
                WriteXmlValue(writer, "LearnHistory", Program.settingData.bLearnHistory, "履歴登録停止／開始");
                WriteXmlValue(writer, "JoinDialog", Program.settingData.bJoinDialog, "1:ダイアログ側にフォーム移動 0:前回ウィンドウ位置");
                WriteXmlValue(writer, "JoinPos", Program.settingData.nJoinPos, "JoinDialog=1でウィンドウ位置の指定 0:ダイアログの左に表示 1:上に表示 2:右に表示 3:下に表示");
                WriteXmlValue(writer, "ViewType", Program.settingData.nViewType, "リストビューの表示状態");
                WriteXmlValue(writer, "AdjustLeft", Program.settingData.nAdjustLeft, "JoinDialog=1でウィンドウ位置のX座標を修正");
                WriteXmlValue(writer, "AdjustTop", Program.settingData.nAdjustTop, "JoinDialog=1でウィンドウ位置のY座標を修正");
                WriteXmlValue(writer, "ChildFolderList", Program.settingData.bChildFolderList, "フォルダリストウィンドウをダイアログの子ウィンドウに設定 1:子ウィンドウ 0:独立");
                WriteXmlValue(writer, "AdjustDlgSize", Program.settingData.bAdjustDlgSize, "JoinDialog=1時、フォルダリストの幅／高さをダイアログに合わせる");
                WriteXmlValue(writer, "DesktopInside", Program.settingData.bDesktopInside, "フォルダリストがデスクトップ内に収まるように自動移動");
                WriteXmlValue(writer, "DisplayFolderPath", Program.settingData.bDisplayFolderPath, "詳細表示以外でのフォルダパス表示 1:パス 0:タイトルのみ");
                WriteXmlValue(writer, "DisplaySpecialFolder", Program.settingData.bDisplaySpecialFolder, "特殊フォルダ名表示 1:特殊フォルダ名 0:パス(変換なし)");
                WriteXmlValue(writer, "InitGetUrl", Program.settingData.bInitGetUrl, "プログラム初回時にURL取得 1:取得 0:取得しない");
                WriteXmlValue(writer, "InitProgramIgnore", Program.settingData.bInitProgramIgnore, "プログラム初回時に無効登録 1:無効 0:有効");
                WriteXmlValue(writer, "ImeOpacityCtrl", Program.settingData.bImeOpacityCtrl, "IME変換中に透明化 1:有効 0:無効");
                WriteXmlValue(writer, "ViewWndTitle", Program.settingData.bViewWndTitle, "タイトル表示 1:表示 0:非表示");
                WriteXmlValue(writer, "ViewToolbar", Program.settingData.bViewToolbar, "ツールバー表示 1:表示 0:非表示");
                WriteXmlValue(writer, "ViewSearchBox", Program.settingData.bViewSearchBox, "検索ボックス表示 1:表示 0:非表示");
                WriteXmlValue(writer, "ViewStatusLabel", Program.settingData.bViewStatusLabel, "ステータスラベル表示 1:表示 0:非表示");
                WriteXmlValue(writer, "ShortPath", Program.settingData.bShortPath, "パスの短縮 1:短縮する 0:短縮しない");
                WriteXmlValue(writer, "ShortPathLen", Program.settingData.nShortPathLen, "パスの短縮する文字数");
                WriteXmlValue(writer, "CacheMaxCount", Program.settingData.nCacheMaxCount, "フォルダリストキャッシュ最大数");
                WriteXmlValue(writer, "ThumbSize", Program.settingData.nThumbSize, "縮小版サイズ（32/48/64/72/96/256ドット）");
                WriteXmlValue(writer, "ThumbPicture", Program.settingData.nThumbPicture, "folder.jpgが存在しない場合にフォルダ内画像表示 0:表示しない(通常フォルダアイコン) 1:1ファイルのみ表示 4:4ファイル表示");
                WriteXmlValue(writer, "ToolTipView", Program.settingData.bToolTipView, "ツールチップ表示 1:表示する 0:表示しない");
                WriteXmlValue(writer, "LikeProgramMatch", Program.settingData.bLikeProgramMatch, "ファイル名の一致するプログラムを検索 1:対象とする 0:対象としない");
                WriteXmlValue(writer, "ShowPopupMessage", Program.settingData.bShowPopupMessage, "ポップアップメッセージ表示 1:表示する 0:表示しない");
                WriteXmlValue(writer, "GroupListWidth", Program.settingData.nGroupListWidth, "グループリスト幅");
                WriteXmlValue(writer, "GroupListView", Program.settingData.bGroupListView, "グループリスト表示フラグ（1:表示 0:非表示）");

                // ************************************************************************
                // ウィンドウ
                // ************************************************************************
                WriteXmlValue(writer, "DialogMenu", Program.settingData.bDialogMenu, "ダイアログメニュー 1:使用する 0:使用しない");
                // These dialog values, like the window values above, are flat depth-1 elements. On
                // load they are read in a few try blocks, and a missing or unparsable element sets
                // its field to 0 or false instead of keeping the earlier value.
                WriteXmlValue(writer, "DialogMenuOkBtn", Program.settingData.bDialogMenuOkBtn, "OKボタン上でのダイアログメニュー 1:使用する 0:使用しない");
                WriteXmlValue(writer, "DialogPosition", Program.settingData.nDialogPosition, "ダイアログの表示位置 0:ダイアログの表示位置を指定しない 1:ダイアログを中央に表示 2:ダイアログの表示位置指定");
                WriteXmlValue(writer, "DialogFlwSizeContain", Program.settingData.bDialogFlwSizeContain, "中央表示時にフォルダリストウィンドウのサイズを含む 1:含む 0:含まない");
                WriteXmlValue(writer, "DialogPosX", Program.settingData.nDialogPosX, "ダイアログの表示位置 X座標");
                WriteXmlValue(writer, "DialogPosY", Program.settingData.nDialogPosY, "ダイアログの表示位置 Y座標");
                WriteXmlValue(writer, "DialogSize", Program.settingData.bDialogSize, "ダイアログサイズ指定 1:指定する 0:指定しない");
                WriteXmlValue(writer, "DialogWidth", Program.settingData.nDialogWidth, "ダイアログサイズ 幅");
                WriteXmlValue(writer, "DialogHeight", Program.settingData.nDialogHeight, "ダイアログサイズ 高さ");
                WriteXmlValue(writer, "DialogButtonSet", Program.settingData.bDialogButtonSet, "マウスカーソルをOK(開く／保存)ボタンに移動 1:移動する 0:移動しない");
                WriteXmlValue(writer, "DialogMoveDelay", Program.settingData.bDialogMoveDelay, "ダイアログの位置・サイズ指定を遅延");
                WriteXmlValue(writer, "DialogMoveDelayTime", Program.settingData.nDialogMoveDelayTime, "ダイアログの位置・サイズ指定の遅延時間(0.1秒単位)");

                // ************************************************************************
                // キー設定
                // ************************************************************************

                // キーアサイン
                if (Program.settingData.KeyAssign != null)
                {
                    // Key assignments are written only when the array exists. With zero entries,
                    // Load's loop finds nothing and resizes KeyAssign to length 0.
                    for (int i = 0; i < Program.settingData.KeyAssign.Length; i++)
                    {
                        writer.WriteStartElement("KeyAssign");
                        writer.WriteAttributeString("comment", "キーアサイン");
                        WriteXmlValue(writer, "FunctionCode", Program.settingData.KeyAssign[i].nFunctionCode, "機能コード");
                        WriteXmlValue(writer, "KeyCode", Program.settingData.KeyAssign[i].nKeyCode, "フォルダリスト表示キーコード");
                        WriteXmlValue(writer, "KeyModCode", Program.settingData.KeyAssign[i].nKeyModCode, "フォルダリスト表示キーコード修飾キー 1:Shiftキー 2:Controlキー 4:Winキー");
                        writer.WriteEndElement();
                    }
                }

                // オプション
                WriteXmlValue(writer, "FileDropDownList", Program.settingData.bFileDropDownList, "ファイルの場所 ドロップダウンリストを開いたときにフォルダリストも開く");
                WriteXmlValue(writer, "DClickMove", Program.settingData.bDClickMove, "1:ダブルクリックでフォルダ移動 0:クリックでフォルダ移動");
                WriteXmlValue(writer, "DClickOkBtn", Program.settingData.bDClickOkBtn, "1:ダブルクリックでEnterキー送信(DClickMove=falseのみ)");
                WriteXmlValue(writer, "SearchAllHistory", Program.settingData.bSearchAllHistory, "検索ボックスで全ての履歴を抽出 1:全て 0:フィルタで抽出されたフォルダに合致する場合、それ以外のフォルダは対象外");
                // Search history is one container with repeated SearchBoxHistory children. Load
                // looks them up as "SearchBoxHistory.SearchBoxHistory" at depth 2 and stops after
                // 10 items.
                if (Program.settingData.sSearchBoxHistory != null)
                {
                    writer.WriteStartElement("SearchBoxHistory");
                    writer.WriteAttributeString("comment", "検索ボックス履歴");
                    for (int i = 0; i < Program.settingData.sSearchBoxHistory.Length; i++)
                    {
                        WriteXmlValue(writer, "SearchBoxHistory", Program.settingData.sSearchBoxHistory[i], "");
                    }
                    writer.WriteEndElement();
                }

                // ************************************************************************
                // URLルール
                // ************************************************************************
                WriteXmlValue(writer, "UrlSearchLevel", Program.settingData.nUrlSearchLevel, "URL検索レベル 0:前方検索 1:部分一致検索 2:部分一致検索（位置可変）");
                WriteXmlValue(writer, "UrlRuleCheck", Program.settingData.bUrlRuleCheck, "URLルール適用フラグ 1:適用する 0:適用しない");
                // URL rules come after the two depth-1 URL settings. Load reads UrlSearchLevel and
                // UrlRuleCheck before its rule loop, in the same order.
                if (Program.settingData.UrlRule != null)
                {
                    for (int i = 0; i < Program.settingData.UrlRule.Length; i++)
                    {
                        writer.WriteStartElement("UrlRule");
                        writer.WriteAttributeString("comment", "URLルール");
                        WriteXmlValue(writer, "RuleName", Program.settingData.UrlRule[i].sRuleName, "ルール名");
                        WriteXmlValue(writer, "UrlRuleString", Program.settingData.UrlRule[i].sUrlRuleString, "URLルール文字列");
                        WriteXmlValue(writer, "RuleType", Program.settingData.UrlRule[i].nRuleType, "URLルール適用種類 0:ワイルドカード 1:正規表現 2:文字列を含む（空白区切りで複数文字列）");
                        WriteXmlValue(writer, "Upper", Program.settingData.UrlRule[i].bUpper, "大文字小文字を区別する");
                        writer.WriteEndElement();
                    }
                }

                // ************************************************************************
                // プログラム情報
                // ************************************************************************
                WriteXmlValue(writer, "ProgramInfoCenter", Program.settingData.bProgramInfoCenter, "中央表示");
                // The program-information and setting-dialog values below are flat depth-1
                // elements. Load reads them back in exactly this sequence inside two try blocks.
                WriteXmlValue(writer, "ProgramInfoLeft", Program.settingData.nProgramInfoLeft, "X座標");
                WriteXmlValue(writer, "ProgramInfoTop", Program.settingData.nProgramInfoTop, "Y座標");

                // ************************************************************************
                // 設定ダイアログ
                // ************************************************************************
                WriteXmlValue(writer, "SettingLeft", Program.settingData.nSettingLeft, "X座標");
                WriteXmlValue(writer, "SettingTop", Program.settingData.nSettingTop, "Y座標");
                WriteXmlValue(writer, "SelectTab", Program.settingData.nSelectTab, "表示タブ");
                WriteXmlValue(writer, "FolderGroupWidthName", Program.settingData.nFolderGroupWidthName, "フォルダグループリスト幅 グループ名");
                WriteXmlValue(writer, "FolderGroupWidthPath", Program.settingData.nFolderGroupWidthPath, "フォルダグループリスト幅 フォルダ");
                WriteXmlValue(writer, "FolderGroupWidthSubFolder", Program.settingData.nFolderGroupWidthSubFolder, "フォルダグループリスト幅 下位フォルダ");
                WriteXmlValue(writer, "FolderGroupWidthNoHistory", Program.settingData.nFolderGroupWidthNoHistory, "フォルダグループリスト幅 履歴取得");
                WriteXmlValue(writer, "ListPrgWidthProgram", Program.settingData.nListPrgWidthProgram, "プログラム別設定リスト幅 プログラム");
                WriteXmlValue(writer, "ListPrgWidthClassName", Program.settingData.nListPrgWidthClassName, "プログラム別設定リスト幅 クラス名");
                WriteXmlValue(writer, "ListPrgWidthTitle", Program.settingData.nListPrgWidthTitle, "プログラム別設定リスト幅 タイトル");
                WriteXmlValue(writer, "ListPrgWidthUrl", Program.settingData.nListPrgWidthUrl, "プログラム別設定リスト幅 URL取得");
                WriteXmlValue(writer, "ListPrgWidthWait", Program.settingData.nListPrgWidthWait, "プログラム別設定リスト幅 待機時間");
                WriteXmlValue(writer, "ListPrgWidthIgnore", Program.settingData.nListPrgWidthIgnore, "プログラム別設定リスト幅 無効");
                WriteXmlValue(writer, "ListPrgWidthRegistTime", Program.settingData.nListPrgWidthRegistTime, "プログラム別設定リスト幅 登録日時");
                WriteXmlValue(writer, "ListPrgWidthLastUseTime", Program.settingData.nListPrgWidthLastUseTime, "プログラム別設定リスト幅 最終使用日時");
                WriteXmlValue(writer, "ListPrgWidthNoResize", Program.settingData.nListPrgWidthNoResize, "プログラム別設定リスト幅 サイズ・位置");
                WriteXmlValue(writer, "ListPrgSortColumn", Program.settingData.nListPrgSortColumn, "プログラム別設定リスト ソートカラム位置");
                WriteXmlValue(writer, "ListPrgSortAsc", Program.settingData.bListPrgSortAsc, "プログラム別設定リスト ソート順");
                WriteXmlValue(writer, "ListHistroyWidthFolder", Program.settingData.nListHistroyWidthFolder, "フォルダ履歴設定リスト幅 フォルダ");
                WriteXmlValue(writer, "ListHistroyWidthDate", Program.settingData.nListHistroyWidthDate, "フォルダ履歴設定リスト幅 前回使用日時");
                WriteXmlValue(writer, "ListHistroyWidthProgram", Program.settingData.nListHistroyWidthProgram, "フォルダ履歴設定リスト幅 プログラム");
                WriteXmlValue(writer, "ListHistroyWidthUrl", Program.settingData.nListHistroyWidthUrl, "フォルダ履歴設定リスト幅 URL");
                WriteXmlValue(writer, "ListHistroySortColumn", Program.settingData.nListHistroySortColumn, "フォルダ履歴設定リスト ソートカラム位置");
                WriteXmlValue(writer, "ListHistroySortAsc", Program.settingData.bListHistroySortAsc, "フォルダ履歴設定リスト ソート順");
                WriteXmlValue(writer, "FavoriteFolderWidthPath", Program.settingData.nFavoriteFolderWidthPath, "お気に入りフォルダリスト幅 フォルダパス");
                WriteXmlValue(writer, "FavoriteFolderWidthName", Program.settingData.nFavoriteFolderWidthName, "お気に入りフォルダリスト幅 名称");
                WriteXmlValue(writer, "FavoriteFolderWidthProgram", Program.settingData.nFavoriteFolderWidthProgram, "お気に入りフォルダリスト幅 プログラムパス");
                WriteXmlValue(writer, "UrlRuleWidthName", Program.settingData.nUrlRuleWidthName, "URLルール幅 名前");
                WriteXmlValue(writer, "UrlRuleWidthRule", Program.settingData.nUrlRuleWidthRule, "URLルール幅 URLルール");
                WriteXmlValue(writer, "UrlRuleWidthType", Program.settingData.nUrlRuleWidthType, "URLルール幅 種類");
                WriteXmlValue(writer, "UrlRuleWidthUpper", Program.settingData.nUrlRuleWidthUpper, "URLルール幅 大文字小文字");
                WriteXmlValue(writer, "WebUpdateCheck", Program.settingData.nWebUpdateCheck, "チェック動作");
                WriteXmlValue(writer, "BeforeCheck", Program.settingData.dtBeforeCheck, "前回チェック日時");
                WriteXmlValue(writer, "WebCheckStatus", Program.settingData.nWebCheckStatus, "アップデートチェック状態");
                // This value is formatted like VersionNumber with "#0.00", read back as a string
                // and parsed with double.TryParse. Both steps use the current culture's decimal
                // separator.
                WriteXmlValue(writer, "LastCheckVersionNumber", Program.settingData.nLastCheckVersionNumber.ToString("#0.00"), "最後にチェックしたバージョン");
                WriteXmlValue(writer, "WebUpdateNextInfo", Program.settingData.bWebUpdateNextInfo, "次回のバージョンアップまで通知しない");
                WriteXmlValue(writer, "UpdateCheckFailCount", Program.settingData.nUpdateCheckFailCount, "アップデートチェック失敗回数");
                WriteXmlValue(writer, "TreeShow", Program.settingData.bTreeShow, "フォルダツリー表示 1:表示 0:非表示");
                WriteXmlValue(writer, "NormalWindow", Program.settingData.bNormalWindow, "ウィンドウを標準サイズで開く 1:標準サイズ 0:最大化");
                WriteXmlValue(writer, "ToolbarText", Program.settingData.bToolbarText, "ツールバーのテキスト 1:表示する 0:表示しない");
                // Toolbar buttons are plain integers inside one container. Load reads them into a
                // fresh array and accepts at most 100.
                if (Program.settingData.nToolbarButton != null)
                {
                    writer.WriteStartElement("ToolbarButton");
                    writer.WriteAttributeString("comment", "ツールバーボタン");
                    for (int i = 0; i < Program.settingData.nToolbarButton.Length; i++)
                    {
                        WriteXmlValue(writer, "ToolbarButton", Program.settingData.nToolbarButton[i], "");
                    }
                    writer.WriteEndElement();
                }

                // Folder groups are the last records in the document. After the last group, Load's
                // depth-2 search for another group runs to the end of the flattened list and
                // fails.
                if (Program.settingData.FolderGroupList != null)
                {
                    for (int i = 0; i < Program.settingData.FolderGroupList.Length; i++)
                    {
                        writer.WriteStartElement("FolderGroupList");
                        writer.WriteAttributeString("comment", "フォルダグループ");
                        WriteXmlValue(writer, "GroupPath", Program.settingData.FolderGroupList[i].sGroupPath, "基準パス");
                        WriteXmlValue(writer, "GroupName", Program.settingData.FolderGroupList[i].sGroupName, "グループ名");
                        WriteXmlValue(writer, "GroupType", Program.settingData.FolderGroupList[i].nGroupType, "フォルダグループ種類(固定値FOLDER_GROUP_TYPE_～で定義)");
                        WriteXmlValue(writer, "SubFolder", Program.settingData.FolderGroupList[i].bSubFolder, "下位フォルダに適用 1:適用 0:非適用");
                        WriteXmlValue(writer, "NoHistory", Program.settingData.FolderGroupList[i].bNoHistory, "履歴取得対象外フォルダ 1:適用 0:非適用");
                        WriteXmlValue(writer, "GroupIconType", Program.settingData.FolderGroupList[i].nGroupIconType, "フォルダグループアイコン種類 0:アイコン指定無し 1:内部アイコン 2:ファイル参照");
                        WriteXmlValue(writer, "GroupIconResourceIndex", Program.settingData.FolderGroupList[i].nGroupIconResourceIndex, "フォルダグループアイコン内部番号");
                        WriteXmlValue(writer, "GroupIconFilePath", Program.settingData.FolderGroupList[i].sGroupIconFilePath, "フォルダグループアイコンパス(ファイル参照の場合のみ)");
                        WriteXmlValue(writer, "GroupIconFileIndex", Program.settingData.FolderGroupList[i].nGroupIconFileIndex, "フォルダグループアイコン番号(ファイル参照の場合のみ)");
                        writer.WriteEndElement();
                    }
                }

                // Closes the FolderFootmark root opened at the start. No other element is open at
                // this point, so the document is complete.
                writer.WriteEndElement();

                // Flush moves the XML into memXmlW so its Length covers the whole document before
                // the bytes are copied. The writer uses the "Unicode" encoding, so the bytes begin
                // with the FF FE mark that Load's sniffing looks for.
                writer.Flush();

                // ******************************************************
                // ファイル書込み
                // ******************************************************
                try
                {
                    // 復号化キー取得
                    System.Text.StringBuilder sbSF = new System.Text.StringBuilder(100);
                    // The key text is whatever the native function leaves in the 100-character
                    // buffer. Load obtains it the same way, and that shared text is what lets Load
                    // decrypt what Save wrote.
                    GetDecodeString(sbSF);
                    string sCryptKey = sbSF.ToString();

                    // The backup flag only changes the file names: ".dat" for the files Load
                    // reads, and ".old" for the periodic backup copies. The ".$$$" handling below
                    // works the same way for both pairs.
                    if (bBackupFlag == false)
                    {
                        // 保存先切り替え
                        sSettingDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData)
                                       + System.IO.Path.DirectorySeparatorChar
                                       + "Folder Footmark" + System.IO.Path.DirectorySeparatorChar + "SettingData.dat";
                        sFolderHistoryPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData)
                                           + System.IO.Path.DirectorySeparatorChar
                                           + "Folder Footmark" + System.IO.Path.DirectorySeparatorChar + "FolderHistroy.dat";
                    }
                    else
                    {
                        // 保存先切り替え（定期バックアップ用）
                        sSettingDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData)
                                         + System.IO.Path.DirectorySeparatorChar
                                         + "Folder Footmark" + System.IO.Path.DirectorySeparatorChar + "SettingData.old";
                        sFolderHistoryPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData)
                                           + System.IO.Path.DirectorySeparatorChar
                                           + "Folder Footmark" + System.IO.Path.DirectorySeparatorChar + "FolderHistroy.old";
                    }

                    // 設定ファイル保存先チェック
                    if (System.IO.Directory.Exists((System.IO.Path.GetDirectoryName(sSettingDataPath))) == false)
                    {
                        // CreateDirectory also creates missing parent folders. The check runs
                        // before the rename and the writes, so the first save on a new profile has
                        // a folder to write into.
                        System.IO.Directory.CreateDirectory((System.IO.Path.GetDirectoryName(sSettingDataPath)));
                    }

                    // バックアップファイルがあったら、ファイル名を退避する
                    if (System.IO.File.Exists(sSettingDataPath) == true)
                    {
                        // A stale ".$$$" copy from an earlier run is removed first, because
                        // File.Move throws when its destination already exists.
                        if (System.IO.File.Exists(sSettingDataPath + ".$$$") == true)
                        {
                            System.IO.File.Delete(sSettingDataPath + ".$$$");
                        }
                        // Moves the current file aside before it is overwritten. A failed write moves
                        // this copy back; otherwise the finally block deletes it.
                        System.IO.File.Move(sSettingDataPath, sSettingDataPath + ".$$$");
                    }

                    // 読込用の先頭にシーク
                    memXmlW.Position = 0;

                    // ファイル書込み
                    if (settingData.bSettingFileCrypt == true)
                    {
                        // The stream was rewound just above. One Read on a MemoryStream returns
                        // the full requested length, so cbSF holds the complete XML document,
                        // byte-order mark included.
                        byte[] cbSF = new byte[memXmlW.Length];
                        memXmlW.Read(cbSF, 0, cbSF.Length);

                        // DES uses 8-byte keys and 8-byte IVs, so ConvertKeyBytes is asked for 8
                        // bytes twice, and the key and IV get identical bytes from the same text.
                        // Load builds its decryptor the same way, so changing the derivation on
                        // only one side makes existing files unreadable.
                        DESCryptoServiceProvider desCryptoSP = new DESCryptoServiceProvider();
                        desCryptoSP.Key = ConvertKeyBytes(sCryptKey, desCryptoSP.Key.Length);
                        desCryptoSP.IV = ConvertKeyBytes(sCryptKey, desCryptoSP.IV.Length);

                        // FileMode.Create truncates an existing file or creates a new one. Here
                        // the previous file has already been moved aside, so a new file is
                        // created.
                        FileStream desCryptStream = new FileStream(sSettingDataPath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        ICryptoTransform desEncrypt = desCryptoSP.CreateEncryptor();
                        CryptoStream desCrypto = new CryptoStream(desCryptStream, desEncrypt, CryptoStreamMode.Write);

                        // Closing the CryptoStream first writes the final padded block (default
                        // padding of the provider) and closes the FileStream beneath it. The later
                        // desCryptStream.Close is then harmless. Closing the file first would make
                        // the final block's write fail.
                        desCrypto.Write(cbSF, 0, cbSF.Length);
                        desCrypto.Close();
                        desCryptStream.Close();
                    }
                    else
                    {
                        // Plain mode copies the XML bytes unchanged, byte-order mark included.
                        // That leading mark and the "<?xml version=" text are what let Load
                        // recognise the file as unencrypted.
                        byte[] cbSF = new byte[memXmlW.Length];
                        memXmlW.Read(cbSF, 0, cbSF.Length);

                        FileStream fs = new FileStream(sSettingDataPath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        fs.Write(cbSF, 0, cbSF.Length);
                        fs.Close();
                    }

                    // バックアップファイルがあったら、ファイル名を退避する
                    if (System.IO.File.Exists(sFolderHistoryPath) == true)
                    {
                        // The history file gets the same move-aside handling as the settings file.
                        // If this rename or the history write throws, the catch restores both
                        // files, so the settings file just written is replaced by its previous
                        // version and the pair stays consistent.
                        if (System.IO.File.Exists(sFolderHistoryPath + ".$$$") == true)
                        {
                            System.IO.File.Delete(sFolderHistoryPath + ".$$$");
                        }
                        System.IO.File.Move(sFolderHistoryPath, sFolderHistoryPath + ".$$$");
                    }

                    // 読込用の先頭にシーク
                    memHistoryW.Position = 0;

                    // 履歴ファイル書込み
                    if (settingData.bSettingFileCrypt == true)
                    {
                        // History encryption follows the same bSettingFileCrypt flag of the
                        // argument as the settings file, so the two files share one mode. Load
                        // relies on this: it decodes the history file using what it detected on
                        // the settings file.
                        byte[] cbSF = new byte[memHistoryW.Length];
                        memHistoryW.Read(cbSF, 0, cbSF.Length);

                        DESCryptoServiceProvider desCryptoSP = new DESCryptoServiceProvider();
                        desCryptoSP.Key = ConvertKeyBytes(sCryptKey, desCryptoSP.Key.Length);
                        desCryptoSP.IV = ConvertKeyBytes(sCryptKey, desCryptoSP.IV.Length);

                        FileStream desCryptStream = new FileStream(sFolderHistoryPath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        ICryptoTransform desEncrypt = desCryptoSP.CreateEncryptor();
                        CryptoStream desCrypto = new CryptoStream(desCryptStream, desEncrypt, CryptoStreamMode.Write);

                        desCrypto.Write(cbSF, 0, cbSF.Length);
                        desCrypto.Close();
                        desCryptStream.Close();
                    }
                    else
                    {
                        byte[] cbSF = new byte[memHistoryW.Length];
                        memHistoryW.Read(cbSF, 0, cbSF.Length);

                        FileStream fs = new FileStream(sFolderHistoryPath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        fs.Write(cbSF, 0, cbSF.Length);
                        fs.Close();
                    }
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(false);
                    // Any file error in this block returns false. The ".$$$" copies are moved back
                    // over the files first.
                    RestoreBackupFile(sSettingDataPath);
                    // Restoring the history path does nothing if the failure happened before that
                    // file was moved aside, because RestoreBackupFile acts only when a ".$$$" copy
                    // exists.
                    RestoreBackupFile(sFolderHistoryPath);
                    return false;
                }

                // Closing the XmlTextWriter also closes memXmlW beneath it, and closing the
                // StreamWriter closes memHistoryW. The extra Dispose and Close calls on those
                // memory streams have no further effect.
                writer.Close();
                memXmlW.Dispose();
                memXmlW.Close();
                streamWriter.Dispose();
                streamWriter.Close();
                memHistoryW.Dispose();
                memHistoryW.Close();
                return true;
            }
            catch (Exception ex)
            {
                // Errors raised while building the in-memory documents end here while the paths
                // are still empty. The finally block's Length checks then skip deletion.
                StackTrace st = new StackTrace(false);
                return false;
            }
            finally
            {
                // 互換処理措置
                // テンポラリ削除
                try
                {
                    // The finally block runs after both the true and the false returns. After a
                    // failed write, the ".$$$" copies have already been moved back, so usually
                    // nothing is left to delete. For a backup save, the same cleanup applies to
                    // names such as "SettingData.old.$$$".
                    if (sSettingDataPath.Length > 0)
                    {
                        if (System.IO.File.Exists(sSettingDataPath + ".$$$") == true)
                        {
                            System.IO.File.Delete(sSettingDataPath + ".$$$");
                        }
                    }
                    if (sFolderHistoryPath.Length > 0)
                    {
                        if (System.IO.File.Exists(sFolderHistoryPath + ".$$$") == true)
                        {
                            System.IO.File.Delete(sFolderHistoryPath + ".$$$");
                        }
                    }
                }
                catch
                {

                }

            }
        }

        /// <summary>
        /// 退避したファイル (.$$$) を元のファイル名に戻す
        /// </summary>
        private static void RestoreBackupFile(string sPath)
        {
            // Undoes Save's move-aside step. If "<path>.$$$" exists, any file at the path is
            // deleted and the saved copy is renamed back. An empty path, which Save holds before a
            // destination is chosen, skips the work. I/O errors are swallowed, so they do not
            // change the caller's return value.
            try
            {
                if (sPath.Length > 0 && System.IO.File.Exists(sPath + ".$$$") == true)
                {
                    // The delete is needed because File.Move fails when the destination exists. An
                    // example is a settings file already truncated by FileMode.Create before the
                    // write threw.
                    if (System.IO.File.Exists(sPath) == true)
                    {
                        System.IO.File.Delete(sPath);
                    }
                    System.IO.File.Move(sPath + ".$$$", sPath);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// XML出力処理
        /// </summary>
        /// <param name="writer">XmlTextWriter</param>
        /// <param name="sItemName">XMLアイテム名</param>
        /// <param name="objValue">設定値</param>
        /// <returns>true:成功 false:失敗</returns>
        /// <remarks></remarks>
        private static bool WriteXmlValue(XmlTextWriter writer, string sItemName, object objValue, string sComment)
        {
            // Converts objValue to text and writes it as one element with an optional comment
            // attribute. Booleans become "1" or "0" to match the bool overload of GetXmlValue, and
            // DateTime uses a fixed pattern. Other types use ToString(), so numbers follow the
            // current culture. A null value writes an empty element. The method returns false on
            // an exception, but Save does not check the result.
            string sStringValue = "";

            try
            {
                // 値を文字列に変換する
                if (objValue == null)
                {
                    sStringValue = "";
                }
                else
                {
                    Type tTarget = objValue.GetType();
                    // The switch uses the runtime type name of the boxed value, so an int arrives
                    // as "Int32" and a double as "Double". Enums and other unlisted types fall to
                    // default and use ToString(), the same as the numeric and String cases.
                    switch (tTarget.UnderlyingSystemType.Name)
                    {
                        case "Boolean":
                            if ((bool)objValue == true)
                            {
                                sStringValue = "1";
                            }
                            else
                            {
                                sStringValue = "0";
                            }
                            break;

                        case "Int16":
                        case "Int32":
                        case "Int64":
                        case "UInt16":
                        case "UInt32":
                        case "UInt64":
                        case "Single":
                        case "Decimal":
                        case "Double":
                            sStringValue = objValue.ToString();
                            break;

                        case "DateTime":
                            // XML変換仕様につき、"yyyy/MM/dd HH:mm:ss" 固定とする
                            sStringValue = ((DateTime)objValue).ToString("yyyy/MM/dd HH:mm:ss");
                            break;

                        case "String":
                            sStringValue = objValue.ToString();
                            break;

                        default:
                            sStringValue = objValue.ToString();
                            break;
                    }
                }

                // XMLに書込む
                writer.WriteStartElement(XmlConvert.EncodeName(sItemName));
                if (sComment.Length>0)
                {
                    writer.WriteAttributeString("comment", sComment);
                }
                // WriteString escapes markup characters such as '<' and '&'. XmlTextReader in Load
                // turns them back into the original text, so paths and URLs containing them
                // survive the round trip.
                writer.WriteString(sStringValue);
                writer.WriteEndElement();

                return true;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(false);
                return false;
            }
        }



        #endregion

        #region "設定ファイル読込み"

        /// <summary>
        /// 設定情報ファイル読込み
        /// </summary>
        /// <param name="settingData">設定情報(読込み結果格納用)</param>
        /// <param name="sErrorDetail">エラー詳細</param>
        /// <returns>true:読込み成功 false:設定ファイルのエラー検出</returns>
        /// <remarks></remarks>
        public static bool Load(ref Program.SettingData settingData, out string sErrorDetail)
        {
            // Reads SettingData.dat and FolderHistroy.dat into a working copy that is assigned
            // back to settingData at the end. sErrorDetail is overwritten before each stage. When
            // an exception reaches the outer catch and false is returned, the message names the
            // last stage entered. On success it holds a leftover message, so callers should use it
            // only after false.
            sErrorDetail = "設定情報ファイルの読み込みに失敗しました。";

            try
            {

                // xmlwrite
                MemoryStream memXmlR = new MemoryStream();

                // 履歴書込み用テンポラリ
                MemoryStream memHistoryR = new MemoryStream();

                // 設定情報ファイルを取得
                string sSettingFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData)
                               + System.IO.Path.DirectorySeparatorChar
                               + "Folder Footmark" + System.IO.Path.DirectorySeparatorChar + "SettingData.dat";

                string sFolderHistoryPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData)
                                          + System.IO.Path.DirectorySeparatorChar
                                          + "Folder Footmark" + System.IO.Path.DirectorySeparatorChar + "FolderHistroy.dat";

                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(設定情報ファイル判定失敗)";
                // bDecodeFlag starts true, so the file is decrypted unless the sniffing below
                // recognises plain XML. A file no longer than the 14-character marker skips the
                // sniffing and is treated as encrypted.
                bool bDecodeFlag = true;
                // A missing settings file fails at once with a message naming the full path. The
                // history file is not looked at in that case.
                if (System.IO.File.Exists(sSettingFilePath) == false)
                {
                    sErrorDetail = "設定情報ファイル[" + sSettingFilePath + "]が存在しません。";
                    return false;
                }
                else
                {
                    // サイズ判定
                    System.IO.FileStream fs = new System.IO.FileStream(sSettingFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);

                    string sPlainXmlCharCode = "<?xml version=";

                    // 先頭バイト判定
                    if (fs.Length > sPlainXmlCharCode.Length)
                    {
                        // The buffer is filled once from the start of the file. If the file is
                        // shorter, the remaining bytes stay zero and decode to '\0' characters,
                        // which still leaves the string long enough for the Substring below.
                        byte[] cbXml = new byte[118];

                        if (fs.Read(cbXml, 0, cbXml.Length) > 0)
                        {
                            if (cbXml[0] == 0xff || cbXml[1] == 0xfe)
                            {
                                bDecodeFlag = false;

                                // 文字コード判定（<?xml version=以外はデコードする）
                                string sCodeSF = System.Text.Encoding.Unicode.GetString(cbXml);

                                if (sCodeSF.Substring(1, sPlainXmlCharCode.Length).CompareTo(sPlainXmlCharCode) != 0)
                                {
                                    // Any other text after the mark switches back to decryption,
                                    // for example encrypted bytes that happen to begin with FF or
                                    // FE.
                                    bDecodeFlag = true;
                                }

                            }
                        }
                    }

                    // The sniffing stream is closed before the file is opened again for the full
                    // read below.
                    fs.Close();
                }

                // 復号化キー取得
                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(復号化キー取得失敗)";
                System.Text.StringBuilder sbSF = new System.Text.StringBuilder(100);
                // The key comes from the same native call as in Save. If decryption then throws,
                // the outer catch returns false with the decode-error message set just below.
                GetDecodeString(sbSF);
                string sCryptKey = sbSF.ToString();

                if (bDecodeFlag == true)
                {
                    sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(設定情報ファイルのデコードエラー)";
                    // 暗号ファイルを復号しながらシーク
                    DESCryptoServiceProvider desCryptoSP = new DESCryptoServiceProvider();
                    // The key and IV are built exactly as in Save, from the same text and with the
                    // same 8-byte sizes. Any change here must be matched there.
                    desCryptoSP.Key = ConvertKeyBytes(sCryptKey, desCryptoSP.Key.Length);
                    desCryptoSP.IV = ConvertKeyBytes(sCryptKey, desCryptoSP.IV.Length);

                    FileStream desCryptStream = new FileStream(sSettingFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    ICryptoTransform desDecrypt = desCryptoSP.CreateDecryptor();
                    CryptoStream desCrypto = new CryptoStream(desCryptStream, desDecrypt, CryptoStreamMode.Read);

                    byte[] bytBuffer = new byte[256];
                    int bytBytes;

                    // Reads in 256-byte chunks until Read returns 0. The CryptoStream strips the
                    // padding from the last block, so memXmlR ends up holding exactly the bytes
                    // Save encrypted, byte-order mark first.
                    while ((bytBytes = desCrypto.Read(bytBuffer, 0, bytBuffer.Length)) > 0)
                    {
                        memXmlR.Write(bytBuffer, 0, bytBytes);
                    }

                    desCrypto.Close();
                    desCryptStream.Close();

                    // 先頭にシーク
                    memXmlR.Position = 0;
                }
                else
                {
                    sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(テンポラリフォルダへのコピーエラー)";
                    // Plain files are copied into memory in the same chunks, so the XML reader
                    // below works on a rewound MemoryStream whichever branch ran.
                    FileStream fs = new FileStream(sSettingFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    byte[] bytBuffer = new byte[256];
                    int bytBytes;

                    while ((bytBytes = fs.Read(bytBuffer, 0, bytBuffer.Length)) > 0)
                    {
                        memXmlR.Write(bytBuffer, 0, bytBytes);
                    }
                    fs.Close();

                    // 先頭にシーク
                    memXmlR.Position = 0;
                }

                // The history file is optional. When it is missing, memHistoryR stays empty and
                // the history stage at the end leaves stData.FolderHistory unchanged. When it
                // exists, it is decoded with the mode detected on the settings file rather than
                // sniffed separately.
                if (System.IO.File.Exists(sFolderHistoryPath) == true)
                {
                    if (bDecodeFlag == true)
                    {
                        sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(履歴ファイルのデコードエラー)";
                        // 暗号ファイルを復号しながらシーク
                        DESCryptoServiceProvider desCryptoSP = new DESCryptoServiceProvider();
                        desCryptoSP.Key = ConvertKeyBytes(sCryptKey, desCryptoSP.Key.Length);
                        desCryptoSP.IV = ConvertKeyBytes(sCryptKey, desCryptoSP.IV.Length);

                        FileStream desCryptStream = new FileStream(sFolderHistoryPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        ICryptoTransform desDecrypt = desCryptoSP.CreateDecryptor();
                        CryptoStream desCrypto = new CryptoStream(desCryptStream, desDecrypt, CryptoStreamMode.Read);

                        byte[] bytBuffer = new byte[256];
                        int bytBytes;

                        while ((bytBytes = desCrypto.Read(bytBuffer, 0, bytBuffer.Length)) > 0)
                        {
                            memHistoryR.Write(bytBuffer, 0, bytBytes);
                        }

                        desCrypto.Close();
                        desCryptStream.Close();

                        // 先頭にシーク
                        memHistoryR.Position = 0;
                    }
                    else
                    {
                        sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(履歴ファイルのテンポラリフォルダへのコピーエラー)";
                        FileStream fs = new FileStream(sFolderHistoryPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        byte[] bytBuffer = new byte[256];
                        int bytBytes;

                        while ((bytBytes = fs.Read(bytBuffer, 0, bytBuffer.Length)) > 0)
                        {
                            memHistoryR.Write(bytBuffer, 0, bytBytes);
                        }
                        fs.Close();

                        // 先頭にシーク
                        memHistoryR.Position = 0;
                    }
                }

                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(設定情報不正エラー)";
                // stData is the working copy that the stages below fill in. It is handed back
                // through settingData only after the last stage.
                Program.SettingData stData = settingData;

                // ***********************************************************************
                // XML読み込み処理
                // ***********************************************************************

                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(XML読み込みエラー)";
                
                // xmlreader作成
                XmlTextReader reader = new XmlTextReader(memXmlR);
                // With XmlResolver set to null, the reader does not fetch external DTDs or
                // entities that the file might reference.
                reader.XmlResolver = null;

                // sTagName[d - 1] holds the dotted path of the open container at depth d, so a
                // child at depth d + 1 is recorded as that path plus "." plus its own name. The
                // entry for a level is cleared when the reader climbs back up to it.
                string[] sTagName = new string[256];
                for(int i=0;i<sTagName.Length;i++)
                {
                    sTagName[i] = "";
                }
                // sNeoTagName and nDepth describe the element recorded last. Comparing a new
                // element's depth with nDepth tells whether the new element is a child of it, a
                // sibling, or a step back up.
                string sNeoTagName = "";
                int nDepth = -1;
                // xrv is the flat list of recorded elements in document order, and xrvPos is its
                // count. The list starts with 100 slots and is trimmed to xrvPos once parsing
                // ends.
                XmlReadValueList[] xrv = new XmlReadValueList[100];
                int xrvPos = 0;

                // 属性とテキストの読み込み
                while (reader.Read())
                {
                    // ノード種類を取得
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // 要素１は未使用
                        if (reader.Depth >= 1)
                        {
                            
                            // A deeper element means the previous one was a container, not a
                            // value. Its name becomes the prefix for its level, and xrvPos-- drops
                            // its entry so the child takes over that slot. For example,
                            // "ProgramSetting" at depth 1 is recorded, then "ProgramPath" arrives
                            // at depth 2. sTagName[0] becomes "ProgramSetting", and the slot is
                            // reused for "ProgramSetting.ProgramPath".
                            if (reader.Depth > nDepth && sNeoTagName.Length > 0)
                            {
                                sTagName[nDepth - 1] = sNeoTagName;
                                xrvPos--;
                            }
                            else if (reader.Depth < nDepth)
                            {
                                // Climbing back up clears the prefix at the new element's own
                                // level. As a result, a following depth-1 "ProgramSetting" starts
                                // a fresh path instead of inheriting the previous record's prefix.
                                sTagName[reader.Depth - 1] = "";
                            }

                            // 子のタグを検索
                            bool bFindTag = false;
                            // An element gets a dotted name only when the level above it has a
                            // recorded prefix. Depth-1 elements and children of levels without a
                            // prefix keep their bare names.
                            if (reader.Depth >= 2)  // 親があるかどうか
                            {
                                if (sTagName[reader.Depth - 2].Length > 0)
                                {
                                    bFindTag = true;
                                }
                            }

                            if (bFindTag == true)
                            {
                                sNeoTagName = (sTagName[reader.Depth - 2] + "." + reader.Name);
                                nDepth = reader.Depth;
                            }
                            else
                            {
                                sNeoTagName = reader.Name;
                                nDepth = reader.Depth;
                            }

                            if (xrvPos >= xrv.Length)
                            {
                                Array.Resize(ref xrv, xrv.Length * 2);
                            }
                            // xrv holds structs, so these assignments write directly into the
                            // array slot at xrvPos. A new entry starts with an empty value and is
                            // not yet marked as loaded.
                            xrv[xrvPos].sName = sNeoTagName;
                            xrv[xrvPos].nDepth = nDepth;
                            xrv[xrvPos].sValue = "";
                            xrv[xrvPos].bLoad = false;
                            xrvPos++;

                        }
                    }
                    else if (reader.NodeType == XmlNodeType.Text)
                    {
                        // Text goes to the entry recorded last, which is the element whose start
                        // tag was just read. Elements without text keep the empty value they were
                        // recorded with. Whitespace between elements arrives as a different node
                        // type and is ignored.
                        if (sNeoTagName.Length > 0)
                        {
                            if (xrvPos >= 1 && xrvPos <= xrv.Length)
                            {
                                xrv[xrvPos - 1].sValue = reader.Value;
                            }

                            // The list doubles when full, for example from 100 to 200. The check
                            // also runs before each element is added.
                            if (xrvPos >= xrv.Length)
                            {
                                int newSize = xrv.Length * 2;
                                Array.Resize(ref xrv, newSize);
                            }
                        }
                    }
                }

                // 実際に読み込んだ分だけにサイズ調整
                Array.Resize(ref xrv, xrvPos);

                // リーダークローズ
                reader.Close();

                // 読書用テンポラリ閉じる
                memXmlR.Dispose();
                memXmlR.Close();

                // ***********************************************************************
                // データ設定
                // ***********************************************************************

                // ************************************************************************
                // システム
                // ************************************************************************

                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(システム設定)";
                // nReadPos is the cursor shared by every GetXmlValue call below. It only moves
                // forward past entries that were found, so the calls must follow the order in
                // which Save writes the elements.
                int nReadPos = 0;

                try
                {
                    string sMsgSF = "";
                    // The value is read as a string and parsed separately because it is a double.
                    // A failed parse sets nVersionNumber to 0, as double.TryParse does.
                    GetXmlValue("VersionNumber", 1, ref xrv, ref nReadPos, out sMsgSF);
                    double.TryParse(sMsgSF, out stData.nVersionNumber);
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(false);
                }

                try
                {
                    bool bFlagSF = false;
                    // The small try blocks keep one failing assignment from stopping the later
                    // ones. GetXmlValue already catches its own exceptions and reports failure
                    // through its return value, which these calls do not check.
                    GetXmlValue("AutoBackup", 1, ref xrv, ref nReadPos, out bFlagSF);
                    stData.bAutoBackup = bFlagSF;
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(false);
                }

                try
                {
                    DateTime dtDate = new DateTime();
                    // A missing or unparsable date leaves dtDate at DateTime.MinValue, and that
                    // value is stored.
                    GetXmlValue("BeforeBackup", 1, ref xrv, ref nReadPos, out dtDate);
                    stData.dtBeforeBackup = dtDate;
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(false);
                }

                try
                {
                    bool bFlagSF = false;
                    GetXmlValue("SettingFileCrypt", 1, ref xrv, ref nReadPos, out bFlagSF);
                    // This flag only records what the file says. Whether to decrypt was already
                    // decided from the file's own bytes above.
                    stData.bSettingFileCrypt = bFlagSF;
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(false);
                }

                // フォルダ履歴最大数
                try
                {
                    int nValue = 0;
                    GetXmlValue("FolderHistoryMax", 1, ref xrv, ref nReadPos, out nValue);
                    stData.nFolderHistoryMax = nValue;
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(false);
                }


                // ************************************************************************
                // プログラム別設定
                // ************************************************************************

                // プログラム別設定
                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(プログラム別設定)";
                // A fresh 100-slot array replaces the existing program settings, so at most 100
                // records are loaded. Later depth-2 searches skip past any remaining
                // ProgramSetting entries in the list.
                stData.ProgramSetting = new Program.ProgramSetting[100];
                int nProgramSettingMaxPos = 0;

                // Each pass tries to read one record into slot nProgramSettingMaxPos. The slot
                // counts only when every field was read, so a failed pass leaves the index where
                // it was and the next pass overwrites the same slot.
                for (int i = 0; i < 100; i++)
                {
                    sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(プログラム別設定 " + (i + 1).ToString() + "番目)";
                    try
                    {

                        // The first field tells whether another record exists. After the last
                        // ProgramSetting, this depth-2 search stops at the next depth-1 entry,
                        // fails, and restores the cursor. The remaining passes end here without
                        // moving it.
                        if (GetXmlValue("ProgramSetting.ProgramPath", 2, ref xrv, ref nReadPos, out stData.ProgramSetting[nProgramSettingMaxPos].sProgramPath) == false)
                        {
                            // 最後になったら処理を抜ける
                            continue;
                        }

                        // From this point the error text names the program path of the record
                        // being read, rather than its position.
                        sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(プログラム別設定 " + stData.ProgramSetting[nProgramSettingMaxPos].sProgramPath + ")";

                        if (GetXmlValue("ProgramSetting.ProgramTitle", 2, ref xrv, ref nReadPos, out stData.ProgramSetting[nProgramSettingMaxPos].sProgramTitle) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("ProgramSetting.ClassName", 2, ref xrv, ref nReadPos, out stData.ProgramSetting[nProgramSettingMaxPos].sClassName) == false)
                        {
                            continue;
                        }

                        // A value that fails int.TryParse has already been consumed. The continue
                        // ends the pass with this slot uncounted, and the next pass starts its
                        // search after that value.
                        if (GetXmlValue("ProgramSetting.IntervalTime", 2, ref xrv, ref nReadPos, out stData.ProgramSetting[nProgramSettingMaxPos].nIntervalTime) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("ProgramSetting.FilterSelectIndex", 2, ref xrv, ref nReadPos, out stData.ProgramSetting[nProgramSettingMaxPos].nFilterSelectIndex) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("ProgramSetting.SortColumn", 2, ref xrv, ref nReadPos, out stData.ProgramSetting[nProgramSettingMaxPos].nSortColumn) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("ProgramSetting.SortAsc", 2, ref xrv, ref nReadPos, out stData.ProgramSetting[nProgramSettingMaxPos].bSortAsc) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("ProgramSetting.FolderGroupView", 2, ref xrv, ref nReadPos, out stData.ProgramSetting[nProgramSettingMaxPos].bFolderGroupView) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("ProgramSetting.FolderGroupType", 2, ref xrv, ref nReadPos, out stData.ProgramSetting[nProgramSettingMaxPos].nFolderGroupType) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("ProgramSetting.GroupSort", 2, ref xrv, ref nReadPos, out stData.ProgramSetting[nProgramSettingMaxPos].nGroupSort) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("ProgramSetting.Ignore", 2, ref xrv, ref nReadPos, out stData.ProgramSetting[nProgramSettingMaxPos].bIgnore) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("ProgramSetting.NoResize", 2, ref xrv, ref nReadPos, out stData.ProgramSetting[nProgramSettingMaxPos].bNoResize) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("ProgramSetting.GetUrl", 2, ref xrv, ref nReadPos, out stData.ProgramSetting[nProgramSettingMaxPos].nGetUrl) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("ProgramSetting.RegistTime", 2, ref xrv, ref nReadPos, out stData.ProgramSetting[nProgramSettingMaxPos].dtRegistTime) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("ProgramSetting.LastUseTime", 2, ref xrv, ref nReadPos, out stData.ProgramSetting[nProgramSettingMaxPos].dtLastUseTime) == false)
                        {
                            continue;
                        }

                        // Counted only after the last field succeeded, so slots 0 through
                        // nProgramSettingMaxPos - 1 hold complete records.
                        nProgramSettingMaxPos++;
                    }
                    catch (Exception ex)
                    {
                        StackTrace st = new StackTrace(false);
                    }
                }

                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(プログラム別設定 件数調整)";
                // Trims the array to the records actually read. With no records it becomes a
                // zero-length array, not null.
                Array.Resize(ref stData.ProgramSetting, nProgramSettingMaxPos);

                // ************************************************************************
                // お気に入りフォルダ
                // ************************************************************************

                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(お気に入りフォルダ)";
                // Unlike ProgramSetting, FavoriteFolder is resized rather than replaced, so
                // existing elements remain in their slots until records from the file overwrite
                // them. Array.Resize creates a new array if the field is null.
                Array.Resize(ref stData.FavoriteFolder, 100);
                int nFavoritePos = 0;

                for (int i = 0; i < 100; i++)
                {
                    sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(お気に入りフォルダ " + (i + 1).ToString() + "番目)";
                    try
                    {

                        if (GetXmlValue("FavoriteFolder.FolderPath", 2, ref xrv, ref nReadPos, out stData.FavoriteFolder[nFavoritePos].sFolderPath) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("FavoriteFolder.FavoriteName", 2, ref xrv, ref nReadPos, out stData.FavoriteFolder[nFavoritePos].sFavoriteName) == false)
                        {
                            continue;
                        }

                        // Each favorite gets a 50-slot program-path buffer. It is filled with
                        // trimmed non-blank values and then cut down to the count. All 50 lookups
                        // run even for shorter lists, and the extra ones fail at the next depth-2
                        // entry.
                        Array.Resize(ref stData.FavoriteFolder[nFavoritePos].sProgramPath, 50);
                        int nProgramPathPos = 0;

                        for (int j = 0; j < 50; j++)
                        {
                            string sValue = "";
                            if (GetXmlValue("FavoriteFolder.ProgramPath.ProgramPath", 3, ref xrv, ref nReadPos, out sValue) == true)
                            {
                                // A blank value that was found is still consumed and marked as
                                // loaded. It is skipped here but uses up one of the 50 attempts.
                                if (sValue.Trim().Length > 0)
                                {
                                    stData.FavoriteFolder[nFavoritePos].sProgramPath[nProgramPathPos] = sValue.Trim();
                                    nProgramPathPos++;
                                }
                            }

                        }
                        Array.Resize(ref stData.FavoriteFolder[nFavoritePos].sProgramPath, nProgramPathPos);

                        // The record continues with RegistTime whether or not any program paths
                        // were found, because the path lookups do not end the pass.
                        if (GetXmlValue("FavoriteFolder.RegistTime", 2, ref xrv, ref nReadPos, out stData.FavoriteFolder[nFavoritePos].dtRegistTime) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("FavoriteFolder.FavoriteIconType", 2, ref xrv, ref nReadPos, out stData.FavoriteFolder[nFavoritePos].nFavoriteIconType) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("FavoriteFolder.FavoriteIconResourceIndex", 2, ref xrv, ref nReadPos, out stData.FavoriteFolder[nFavoritePos].nFavoriteIconResourceIndex) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("FavoriteFolder.FavoriteIconFilePath", 2, ref xrv, ref nReadPos, out stData.FavoriteFolder[nFavoritePos].sFavoriteIconFilePath) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("FavoriteFolder.FavoriteIconFileIndex", 2, ref xrv, ref nReadPos, out stData.FavoriteFolder[nFavoritePos].nFavoriteIconFileIndex) == false)
                        {
                            continue;
                        }

                        // The favorite counts only after its icon fields were read as well. A
                        // record that stops early is overwritten by the next pass.
                        nFavoritePos++;
                    }
                    catch (Exception ex)
                    {
                        StackTrace st = new StackTrace(false);
                    }
                }

                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(お気に入りフォルダ 件数調整)";
                // Trimming drops the unused slots and any pre-existing elements beyond the records
                // read.
                Array.Resize(ref stData.FavoriteFolder, nFavoritePos);

                try
                {
                    int nFavoriteFolderType = 0;
                    // This depth-1 lookup runs after the favorites loop, so the cursor has already
                    // passed the favorite entries that Save writes before this element.
                    GetXmlValue("FavoriteFolderType", 1, ref xrv, ref nReadPos, out nFavoriteFolderType);
                    stData.nFavoriteFolderType = nFavoriteFolderType;
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(false);
                }

            
                // ***************************************************************
                // ウィンドウ状態
                // ***************************************************************

                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(ウィンドウ状態)";

                try
                {
                    int nValue1 = 0;
                    int nValue2 = 0;
                    int nValue3 = 0;
                    int nValue4 = 0;
                    // A missing element leaves its temporary at 0, and that 0 is stored. Only an
                    // exception would skip the four assignments as a group.
                    GetXmlValue("Left", 1, ref xrv, ref nReadPos, out nValue1);
                    GetXmlValue("Top", 1, ref xrv, ref nReadPos, out nValue2);
                    GetXmlValue("Width", 1, ref xrv, ref nReadPos, out nValue3);
                    GetXmlValue("Height", 1, ref xrv, ref nReadPos, out nValue4);

                    stData.nLeft = nValue1;
                    stData.nTop = nValue2;
                    stData.nWidth = nValue3;
                    stData.nHeight = nValue4;
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(false);
                }

                try
                {
                    int nValue1 = 0;
                    int nValue2 = 0;
                    int nValue3 = 0;
                    int nValue4 = 0;
                    int nValue5 = 0;
                    GetXmlValue("WidthFolder", 1, ref xrv, ref nReadPos, out nValue1);
                    GetXmlValue("WidthProgramPath", 1, ref xrv, ref nReadPos, out nValue2);
                    GetXmlValue("WidthUpdateTime", 1, ref xrv, ref nReadPos, out nValue3);
                    GetXmlValue("WidthUrlString", 1, ref xrv, ref nReadPos, out nValue4);
                    GetXmlValue("WidthOrder", 1, ref xrv, ref nReadPos, out nValue5);

                    stData.nWidthFolder = nValue1;
                    stData.nWidthProgramPath = nValue2;
                    stData.nWidthUpdateTime = nValue3;
                    stData.nWidthUrlString = nValue4;
                    stData.nWidthOrder = nValue5;
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(false);
                }


                try
                {
                    // These calls write straight into stData's fields through out. A missing or
                    // unparsable element therefore sets the field to 0 or false instead of keeping
                    // the value stData had before.
                    GetXmlValue("Opacity", 1, ref xrv, ref nReadPos, out stData.nOpacity);
                    GetXmlValue("IntervalTime", 1, ref xrv, ref nReadPos, out stData.nIntervalTime);
                    GetXmlValue("OpenAutoMove", 1, ref xrv, ref nReadPos, out stData.bOpenAutoMove);
                    GetXmlValue("OpenAutoList", 1, ref xrv, ref nReadPos, out stData.bOpenAutoList);
                    GetXmlValue("OpenActive", 1, ref xrv, ref nReadPos, out stData.bOpenActive);
                    GetXmlValue("LearnHistory", 1, ref xrv, ref nReadPos, out stData.bLearnHistory);
                    GetXmlValue("JoinDialog", 1, ref xrv, ref nReadPos, out stData.bJoinDialog);
                    GetXmlValue("JoinPos", 1, ref xrv, ref nReadPos, out stData.nJoinPos);
                    GetXmlValue("ViewType", 1, ref xrv, ref nReadPos, out stData.nViewType);
                    GetXmlValue("AdjustLeft", 1, ref xrv, ref nReadPos, out stData.nAdjustLeft);
                    GetXmlValue("AdjustTop", 1, ref xrv, ref nReadPos, out stData.nAdjustTop);
                    GetXmlValue("ChildFolderList", 1, ref xrv, ref nReadPos, out stData.bChildFolderList);
                    GetXmlValue("AdjustDlgSize", 1, ref xrv, ref nReadPos, out stData.bAdjustDlgSize);
                    GetXmlValue("DesktopInside", 1, ref xrv, ref nReadPos, out stData.bDesktopInside);
                    GetXmlValue("DisplayFolderPath", 1, ref xrv, ref nReadPos, out stData.bDisplayFolderPath);
                    GetXmlValue("DisplaySpecialFolder", 1, ref xrv, ref nReadPos, out stData.bDisplaySpecialFolder);
                    GetXmlValue("InitGetUrl", 1, ref xrv, ref nReadPos, out stData.bInitGetUrl);
                    GetXmlValue("InitProgramIgnore", 1, ref xrv, ref nReadPos, out stData.bInitProgramIgnore);
                    GetXmlValue("ImeOpacityCtrl", 1, ref xrv, ref nReadPos, out stData.bImeOpacityCtrl);
                    GetXmlValue("ViewWndTitle", 1, ref xrv, ref nReadPos, out stData.bViewWndTitle);
                    GetXmlValue("ViewToolbar", 1, ref xrv, ref nReadPos, out stData.bViewToolbar);
                    GetXmlValue("ViewSearchBox", 1, ref xrv, ref nReadPos, out stData.bViewSearchBox);
                    GetXmlValue("ViewStatusLabel", 1, ref xrv, ref nReadPos, out stData.bViewStatusLabel);
                    GetXmlValue("ShortPath", 1, ref xrv, ref nReadPos, out stData.bShortPath);
                    GetXmlValue("ShortPathLen", 1, ref xrv, ref nReadPos, out stData.nShortPathLen);
                    GetXmlValue("CacheMaxCount", 1, ref xrv, ref nReadPos, out stData.nCacheMaxCount);
                    GetXmlValue("ThumbSize", 1, ref xrv, ref nReadPos, out stData.nThumbSize);
                    GetXmlValue("ThumbPicture", 1, ref xrv, ref nReadPos, out stData.nThumbPicture);
                    GetXmlValue("ToolTipView", 1, ref xrv, ref nReadPos, out stData.bToolTipView);
                    GetXmlValue("LikeProgramMatch", 1, ref xrv, ref nReadPos, out stData.bLikeProgramMatch);
                    GetXmlValue("ShowPopupMessage", 1, ref xrv, ref nReadPos, out stData.bShowPopupMessage);
                    GetXmlValue("GroupListWidth", 1, ref xrv, ref nReadPos, out stData.nGroupListWidth);
                    GetXmlValue("GroupListView", 1, ref xrv, ref nReadPos, out stData.bGroupListView);
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(false);
                }

                try
                {
                    GetXmlValue("DialogMenu", 1, ref xrv, ref nReadPos, out stData.bDialogMenu);
                    GetXmlValue("DialogMenuOkBtn", 1, ref xrv, ref nReadPos, out stData.bDialogMenuOkBtn);
                    GetXmlValue("DialogPosition", 1, ref xrv, ref nReadPos, out stData.nDialogPosition);
                    GetXmlValue("DialogFlwSizeContain", 1, ref xrv, ref nReadPos, out stData.bDialogFlwSizeContain);
                    GetXmlValue("DialogPosX", 1, ref xrv, ref nReadPos, out stData.nDialogPosX);
                    GetXmlValue("DialogPosY", 1, ref xrv, ref nReadPos, out stData.nDialogPosY);
                    GetXmlValue("DialogSize", 1, ref xrv, ref nReadPos, out stData.bDialogSize);
                    GetXmlValue("DialogWidth", 1, ref xrv, ref nReadPos, out stData.nDialogWidth);
                    GetXmlValue("DialogHeight", 1, ref xrv, ref nReadPos, out stData.nDialogHeight);
                    GetXmlValue("DialogButtonSet", 1, ref xrv, ref nReadPos, out stData.bDialogButtonSet);
                    GetXmlValue("DialogMoveDelay", 1, ref xrv, ref nReadPos, out stData.bDialogMoveDelay);
                    GetXmlValue("DialogMoveDelayTime", 1, ref xrv, ref nReadPos, out stData.nDialogMoveDelayTime);
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(false);
                }


                // ************************************************************************
                // キー設定
                // ************************************************************************

                // キーアサイン
                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(キー設定)";
                // KeyAssign is resized to 100 slots for reading and trimmed afterwards. A record
                // counts only when all three integers parse.
                Array.Resize(ref stData.KeyAssign, 100);
                int nKeyPos = 0;
                for (int i = 0; i < 100; i++)
                {
                    sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(キー設定 " + (i + 1).ToString() + "番目)";
                    try
                    {

                        if (GetXmlValue("KeyAssign.FunctionCode", 2, ref xrv, ref nReadPos, out stData.KeyAssign[nKeyPos].nFunctionCode) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("KeyAssign.KeyCode", 2, ref xrv, ref nReadPos, out stData.KeyAssign[nKeyPos].nKeyCode) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("KeyAssign.KeyModCode", 2, ref xrv, ref nReadPos, out stData.KeyAssign[nKeyPos].nKeyModCode) == false)
                        {
                            continue;
                        }

                        nKeyPos++;
                    }
                    catch (Exception ex)
                    {
                        StackTrace st = new StackTrace(false);
                    }
                }

                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(キー設定 件数調整)";
                Array.Resize(ref stData.KeyAssign, nKeyPos);

                // オプション
                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(キー設定 オプション)";
                try
                {
                    GetXmlValue("FileDropDownList", 1, ref xrv, ref nReadPos, out stData.bFileDropDownList);
                    GetXmlValue("DClickMove", 1, ref xrv, ref nReadPos, out stData.bDClickMove);
                    GetXmlValue("DClickOkBtn", 1, ref xrv, ref nReadPos, out stData.bDClickOkBtn);
                    GetXmlValue("SearchAllHistory", 1, ref xrv, ref nReadPos, out stData.bSearchAllHistory);
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(false);
                }

                // 検索ボックス履歴
                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(検索ボックス履歴)";
                // Up to 10 search strings are read. Empty strings are kept and counted, because
                // the string overload succeeds for any text, including none.
                Array.Resize(ref stData.sSearchBoxHistory, 10);
                int nSearchBoxPos = 0;
                for (int i = 0; i < 10; i++)
                {
                    sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(検索ボックス履歴 " + (i + 1).ToString() + "番目)";
                    try
                    {

                        if (GetXmlValue("SearchBoxHistory.SearchBoxHistory", 2, ref xrv, ref nReadPos, out stData.sSearchBoxHistory[nSearchBoxPos]) == false)
                        {
                            continue;
                        }

                        nSearchBoxPos++;
                    }
                    catch (Exception ex)
                    {
                        StackTrace st = new StackTrace(false);
                    }
                }

                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(検索ボックス履歴 件数調整)";
                Array.Resize(ref stData.sSearchBoxHistory, nSearchBoxPos);

                // ************************************************************************
                // URLルール
                // ************************************************************************
                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(URLルール)";
                // These two lookups are outside a try block. The GetXmlValue overloads catch their
                // own exceptions, so a failure here only resets the fields.
                GetXmlValue("UrlSearchLevel", 1, ref xrv, ref nReadPos, out stData.nUrlSearchLevel);
                GetXmlValue("UrlRuleCheck", 1, ref xrv, ref nReadPos, out stData.bUrlRuleCheck);
                Array.Resize(ref stData.UrlRule, 100);
                int nUrlRulePos = 0;
                for (int i = 0; i < 100; i++)
                {
                    sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(URLルール " + (i + 1).ToString() + "番目)";
                    try
                    {

                        if (GetXmlValue("UrlRule.RuleName", 2, ref xrv, ref nReadPos, out stData.UrlRule[nUrlRulePos].sRuleName) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("UrlRule.UrlRuleString", 2, ref xrv, ref nReadPos, out stData.UrlRule[nUrlRulePos].sUrlRuleString) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("UrlRule.RuleType", 2, ref xrv, ref nReadPos, out stData.UrlRule[nUrlRulePos].nRuleType) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("UrlRule.Upper", 2, ref xrv, ref nReadPos, out stData.UrlRule[nUrlRulePos].bUpper) == false)
                        {
                            continue;
                        }

                        nUrlRulePos++;
                    }
                    catch (Exception ex)
                    {
                        StackTrace st = new StackTrace(false);
                    }
                }

                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(URLルール 件数調整)";
                // Trims the URL rule array to the records that had all four fields.
                Array.Resize(ref stData.UrlRule, nUrlRulePos);


                // ************************************************************************
                // プログラム情報
                // ************************************************************************

                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(プログラム情報)";
                try
                {
                    GetXmlValue("ProgramInfoCenter", 1, ref xrv, ref nReadPos, out stData.bProgramInfoCenter);
                    GetXmlValue("ProgramInfoLeft", 1, ref xrv, ref nReadPos, out stData.nProgramInfoLeft);
                    GetXmlValue("ProgramInfoTop", 1, ref xrv, ref nReadPos, out stData.nProgramInfoTop);
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(false);
                }

                // ************************************************************************
                // 設定ダイアログ
                // ************************************************************************
                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(設定ダイアログ)";
                try
                {
                    // The setting-dialog values are read in one block in Save's order. A missing
                    // element leaves 0 or false in its field, and the lookups after it still run.
                    GetXmlValue("SettingLeft", 1, ref xrv, ref nReadPos, out stData.nSettingLeft);
                    GetXmlValue("SettingTop", 1, ref xrv, ref nReadPos, out stData.nSettingTop);
                    GetXmlValue("SelectTab", 1, ref xrv, ref nReadPos, out stData.nSelectTab);
                    GetXmlValue("FolderGroupWidthName", 1, ref xrv, ref nReadPos, out stData.nFolderGroupWidthName);
                    GetXmlValue("FolderGroupWidthPath", 1, ref xrv, ref nReadPos, out stData.nFolderGroupWidthPath);
                    GetXmlValue("FolderGroupWidthSubFolder", 1, ref xrv, ref nReadPos, out stData.nFolderGroupWidthSubFolder);
                    GetXmlValue("FolderGroupWidthNoHistory", 1, ref xrv, ref nReadPos, out stData.nFolderGroupWidthNoHistory);
                    GetXmlValue("ListPrgWidthProgram", 1, ref xrv, ref nReadPos, out stData.nListPrgWidthProgram);
                    GetXmlValue("ListPrgWidthClassName", 1, ref xrv, ref nReadPos, out stData.nListPrgWidthClassName);
                    GetXmlValue("ListPrgWidthTitle", 1, ref xrv, ref nReadPos, out stData.nListPrgWidthTitle);
                    GetXmlValue("ListPrgWidthUrl", 1, ref xrv, ref nReadPos, out stData.nListPrgWidthUrl);
                    GetXmlValue("ListPrgWidthWait", 1, ref xrv, ref nReadPos, out stData.nListPrgWidthWait);
                    GetXmlValue("ListPrgWidthIgnore", 1, ref xrv, ref nReadPos, out stData.nListPrgWidthIgnore);
                    GetXmlValue("ListPrgWidthRegistTime", 1, ref xrv, ref nReadPos, out stData.nListPrgWidthRegistTime);
                    GetXmlValue("ListPrgWidthLastUseTime", 1, ref xrv, ref nReadPos, out stData.nListPrgWidthLastUseTime);
                    GetXmlValue("ListPrgWidthNoResize", 1, ref xrv, ref nReadPos, out stData.nListPrgWidthNoResize);
                    GetXmlValue("ListPrgSortColumn", 1, ref xrv, ref nReadPos, out stData.nListPrgSortColumn);
                    GetXmlValue("ListPrgSortAsc", 1, ref xrv, ref nReadPos, out stData.bListPrgSortAsc);
                    GetXmlValue("ListHistroyWidthFolder", 1, ref xrv, ref nReadPos, out stData.nListHistroyWidthFolder);
                    GetXmlValue("ListHistroyWidthDate", 1, ref xrv, ref nReadPos, out stData.nListHistroyWidthDate);
                    GetXmlValue("ListHistroyWidthProgram", 1, ref xrv, ref nReadPos, out stData.nListHistroyWidthProgram);
                    GetXmlValue("ListHistroyWidthUrl", 1, ref xrv, ref nReadPos, out stData.nListHistroyWidthUrl);
                    GetXmlValue("ListHistroySortColumn", 1, ref xrv, ref nReadPos, out stData.nListHistroySortColumn);
                    GetXmlValue("ListHistroySortAsc", 1, ref xrv, ref nReadPos, out stData.bListHistroySortAsc);
                    GetXmlValue("FavoriteFolderWidthPath", 1, ref xrv, ref nReadPos, out stData.nFavoriteFolderWidthPath);
                    GetXmlValue("FavoriteFolderWidthName", 1, ref xrv, ref nReadPos, out stData.nFavoriteFolderWidthName);
                    GetXmlValue("FavoriteFolderWidthProgram", 1, ref xrv, ref nReadPos, out stData.nFavoriteFolderWidthProgram);
                    GetXmlValue("UrlRuleWidthName", 1, ref xrv, ref nReadPos, out stData.nUrlRuleWidthName);
                    GetXmlValue("UrlRuleWidthRule", 1, ref xrv, ref nReadPos, out stData.nUrlRuleWidthRule);
                    GetXmlValue("UrlRuleWidthType", 1, ref xrv, ref nReadPos, out stData.nUrlRuleWidthType);
                    GetXmlValue("UrlRuleWidthUpper", 1, ref xrv, ref nReadPos, out stData.nUrlRuleWidthUpper);
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(false);
                }

                try
                {
                    GetXmlValue("WebUpdateCheck", 1, ref xrv, ref nReadPos, out stData.nWebUpdateCheck);
                    GetXmlValue("BeforeCheck", 1, ref xrv, ref nReadPos, out stData.dtBeforeCheck);
                    GetXmlValue("WebCheckStatus", 1, ref xrv, ref nReadPos, out stData.nWebCheckStatus);

                    string sMsgSF = "";
                    GetXmlValue("LastCheckVersionNumber", 1, ref xrv, ref nReadPos, out sMsgSF);
                    // Same string-then-double handling as VersionNumber, with 0 stored when
                    // parsing fails.
                    double.TryParse(sMsgSF, out stData.nLastCheckVersionNumber);

                    GetXmlValue("WebUpdateNextInfo", 1, ref xrv, ref nReadPos, out stData.bWebUpdateNextInfo);
                    GetXmlValue("UpdateCheckFailCount", 1, ref xrv, ref nReadPos, out stData.nUpdateCheckFailCount);
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(false);
                }

                try
                {
                    GetXmlValue("TreeShow", 1, ref xrv, ref nReadPos, out stData.bTreeShow);
                    GetXmlValue("NormalWindow", 1, ref xrv, ref nReadPos, out stData.bNormalWindow);
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(false);
                }

                // ツールバー
                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(ツールバー)";
                try
                {
                    GetXmlValue("ToolbarText", 1, ref xrv, ref nReadPos, out stData.bToolbarText);
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(false);
                }

                // The toolbar buttons go into a new int array of 100, so the previous button list
                // is discarded. An unparsable button number ends its pass, and the next pass
                // retries the same slot.
                stData.nToolbarButton = new int[100];
                int nToolbarPos = 0;
                for (int i = 0; i < 100; i++)
                {
                    try
                    {

                        if (GetXmlValue("ToolbarButton.ToolbarButton", 2, ref xrv, ref nReadPos, out stData.nToolbarButton[nToolbarPos]) == false)
                        {
                            continue;
                        }
                        nToolbarPos++;
                    }
                    catch (Exception ex)
                    {
                        StackTrace st = new StackTrace(false);
                    }
                }

                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(ツールバー 件数調整)";
                Array.Resize(ref stData.nToolbarButton, nToolbarPos);

                // フォルダグループ
                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(フォルダグループ)";
                // Folder groups are read last because Save writes them last. After the final
                // group, the depth-2 search reaches the end of the list, fails, and restores the
                // cursor.
                Array.Resize(ref stData.FolderGroupList, 100);
                int nFolderGroupPos = 0;
                for (int i = 0; i < 100; i++)
                {
                    sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(フォルダグループ " + (i + 1).ToString() + "番目)";
                    try
                    {

                        if (GetXmlValue("FolderGroupList.GroupPath", 2, ref xrv, ref nReadPos, out stData.FolderGroupList[nFolderGroupPos].sGroupPath) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("FolderGroupList.GroupName", 2, ref xrv, ref nReadPos, out stData.FolderGroupList[nFolderGroupPos].sGroupName) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("FolderGroupList.GroupType", 2, ref xrv, ref nReadPos, out stData.FolderGroupList[nFolderGroupPos].nGroupType) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("FolderGroupList.SubFolder", 2, ref xrv, ref nReadPos, out stData.FolderGroupList[nFolderGroupPos].bSubFolder) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("FolderGroupList.NoHistory", 2, ref xrv, ref nReadPos, out stData.FolderGroupList[nFolderGroupPos].bNoHistory) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("FolderGroupList.GroupIconType", 2, ref xrv, ref nReadPos, out stData.FolderGroupList[nFolderGroupPos].nGroupIconType) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("FolderGroupList.GroupIconResourceIndex", 2, ref xrv, ref nReadPos, out stData.FolderGroupList[nFolderGroupPos].nGroupIconResourceIndex) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("FolderGroupList.GroupIconFilePath", 2, ref xrv, ref nReadPos, out stData.FolderGroupList[nFolderGroupPos].sGroupIconFilePath) == false)
                        {
                            continue;
                        }

                        if (GetXmlValue("FolderGroupList.GroupIconFileIndex", 2, ref xrv, ref nReadPos, out stData.FolderGroupList[nFolderGroupPos].nGroupIconFileIndex) == false)
                        {
                            continue;
                        }

                        nFolderGroupPos++;
                    }
                    catch (Exception ex)
                    {
                        StackTrace st = new StackTrace(false);
                    }
                }

                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(フォルダグループ 件数調整)";
                // Trims the folder-group array to the complete records read. A file without groups
                // gives a zero-length array.
                Array.Resize(ref stData.FolderGroupList, nFolderGroupPos);


                // ***********************************************************************
                // フォルダ履歴読込み処理(XMLから分離 V1.3.6.0以降)
                // ***********************************************************************

                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(フォルダ履歴読込失敗)";

                // History is parsed only when the history stream holds bytes. When no history file
                // exists, stData.FolderHistory keeps its previous value.
                if (memHistoryR.Length > 0)
                {
                    sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(フォルダ履歴読込エラー)";
                    System.IO.StreamReader streamReader = null;

                    // fhPG starts with 100 slots and grows by 100 whenever it fills.
                    // nFolderHistoryMax tracks its current length.
                    Program.FolderHistory[] fhPG = new Program.FolderHistory[100];
                    int nFolderHistoryMax = fhPG.Length;
                    int nFolderHistoryPos = 0;

                    try
                    {
                        // The reader uses the same "Unicode" encoding as Save's StreamWriter.
                        // StreamReader consumes the leading byte-order mark, so it does not appear
                        // in the first line.
                        streamReader = new System.IO.StreamReader(memHistoryR, System.Text.Encoding.GetEncoding("Unicode"));
                        int nLinePos = 0;

                        string sLine = "";

                        // nLinePos counts every line, including comment and blank lines, so the
                        // error text names the line being processed.
                        while ((sLine = streamReader.ReadLine()) != null)
                        {
                            nLinePos++;
                            sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(フォルダ履歴読込エラー " + nLinePos.ToString() + "番目)";

                            // 先頭が「;」はコメント行なのでデータに入れない（処理スキップ）
                            if (sLine.Length > 0 && sLine.Substring(0, 1).CompareTo(";") != 0)
                            {
                                // Lines that are empty or start with ';' never reach this split.
                                // The rest need at least four tab-separated columns, and further
                                // columns are ignored.
                                string[] arrValue = sLine.Split('\t');

                                //パラメータは4つ以上
                                if (arrValue.Length >= 4)
                                {
                                    // DateTime.ParseExact below throws on a time that does not
                                    // match the pattern. The catch then breaks out of the read
                                    // loop, so lines after the bad one are dropped while records
                                    // already read are kept.
                                    try
                                    {
                                        // A record is kept only when both the program path and the
                                        // folder are non-empty. Lines failing that test are
                                        // skipped without ending the loop.
                                        bool bDataFg = true;

                                        // プログラムパス
                                        string sProgramPath = arrValue[0];
                                        if (sProgramPath == null)
                                        {
                                            bDataFg = false;
                                        }
                                        else if (sProgramPath.Length == 0)
                                        {
                                            bDataFg = false;
                                        }

                                        // フォルダ
                                        string sFolder = arrValue[1];
                                        if (sFolder == null)
                                        {
                                            bDataFg = false;
                                        }
                                        else if (sFolder.Length == 0)
                                        {
                                            bDataFg = false;
                                        }

                                        // 履歴日時
                                        System.DateTime dtUpdateTime = DateTime.ParseExact(arrValue[2], "yyyy/MM/dd HH:mm:ss", null);

                                        // URL
                                        string sUrl = arrValue[3];
                                        // An empty URL column is kept as an empty string.
                                        if (sUrl == null)
                                        {
                                            sUrl = "";
                                        }

                                        if (bDataFg == true)
                                        {
                                            fhPG[nFolderHistoryPos].sProgramPath = sProgramPath;
                                            fhPG[nFolderHistoryPos].sFolder = sFolder;
                                            fhPG[nFolderHistoryPos].dtUpdateTime = dtUpdateTime;
                                            fhPG[nFolderHistoryPos].sUrl = sUrl;

                                            // For example, when the 100th record fills slot 99,
                                            // nFolderHistoryPos becomes 100 and the array grows to
                                            // 200, so the next record has a slot.
                                            nFolderHistoryPos++;

                                            if (nFolderHistoryPos >= nFolderHistoryMax)
                                            {
                                                nFolderHistoryMax = nFolderHistoryPos + 100;
                                                Array.Resize(ref fhPG, nFolderHistoryMax);
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        //完了時に閉じる(エラーが発生しても)
                        try
                        {
                            // The reader is closed whether parsing ended normally, by the break,
                            // or by an exception. Closing it also closes memHistoryR, so the later
                            // Dispose and Close calls do nothing further.
                            if (streamReader != null)
                            {
                                streamReader.Close();
                            }
                        }
                        catch
                        {

                        }
                    }

                    // With no valid records the history becomes a zero-length array. Array.Resize
                    // also turns a null field into an empty array.
                    if (nFolderHistoryPos > 0)
                    {
                        Array.Resize(ref fhPG, nFolderHistoryPos);
                        stData.FolderHistory = fhPG;
                    }
                    else
                    {
                        Array.Resize(ref stData.FolderHistory, 0);
                    }
                }

                sErrorDetail = "設定情報ファイルの読み込みに失敗しました。(その他)";

                // 読込用テンポラリ閉じる
                memHistoryR.Dispose();
                memHistoryR.Close();

                // 設定情報をコピー
                settingData = stData;

                // settingData receives the working copy only here. Exceptions that reach the outer
                // catch return false before this assignment.
                return true;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(false);
                return false;
            }
        }

        /// <summary>
        /// XMLメモリから条件に合うデータを抜き出し
        /// </summary>
        /// <param name="sItemName">検索する要素名</param>
        /// <param name="nDepth">要素の深さ</param>
        /// <param name="xrv">要素データ配列</param>
        /// <param name="nReadPos">検索開始位置（次回返却値）</param>
        /// <param name="nReadValue">要素のinteger型変換値</param>
        /// <returns>true:抜き出し成功 false:抜き出し失敗</returns>
        private static bool GetXmlValue(string sItemName, int nDepth, ref XmlReadValueList[] xrv, ref int nReadPos, out int nReadValue)
        {
            // Looks up the string value, then parses it as an int. A missing element and a
            // non-numeric value both return false with 0. In the second case the entry is already
            // marked loaded and the cursor has moved past it.
            nReadValue = 0;
            try
            {

                string sReadValue;

                if (GetXmlValue(sItemName, nDepth, ref xrv, ref nReadPos, out sReadValue) == false)
                {
                    return false;
                }

                if (int.TryParse(sReadValue, out nReadValue) == false)
                {
                    nReadValue = 0;
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(false);
                return false;
            }

        }

        /// <summary>
        /// XMLメモリから条件に合うデータを抜き出し
        /// </summary>
        /// <param name="sItemName">検索する要素名</param>
        /// <param name="nDepth">要素の深さ</param>
        /// <param name="xrv">要素データ配列</param>
        /// <param name="nReadPos">検索開始位置（次回返却値）</param>
        /// <param name="bReadValue">要素のbool型変換値</param>
        /// <returns>true:抜き出し成功 false:抜き出し失敗</returns>
        private static bool GetXmlValue(string sItemName, int nDepth, ref XmlReadValueList[] xrv, ref int nReadPos, out bool bReadValue)
        {
            // Only the exact text "1" gives true; "0", "true", empty text and anything else give
            // false. The call still returns true whenever the element was found.
            bReadValue = false;
            try
            {
                string sReadValue;

                if (GetXmlValue(sItemName, nDepth, ref xrv, ref nReadPos, out sReadValue) == false)
                {
                    return false;
                }

                if (sReadValue.CompareTo("1") == 0)
                {
                    bReadValue = true;
                }
                else
                {
                    bReadValue = false;
                }

                return true;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(false);
                return false;
            }
        }

        /// <summary>
        /// XMLメモリから条件に合うデータを抜き出し
        /// </summary>
        /// <param name="sItemName">検索する要素名</param>
        /// <param name="nDepth">要素の深さ</param>
        /// <param name="xrv">要素データ配列</param>
        /// <param name="nReadPos">検索開始位置（次回返却値）</param>
        /// <param name="dtReadValue">要素のDateTime型変換値</param>
        /// <returns>true:抜き出し成功 false:抜き出し失敗</returns>
        private static bool GetXmlValue(string sItemName, int nDepth, ref XmlReadValueList[] xrv, ref int nReadPos, out DateTime dtReadValue)
        {
            // DateTime.TryParse uses the current culture, so the fixed-pattern text written by
            // WriteXmlValue parses back when that culture accepts the form. A failure gives
            // DateTime.MinValue and false.
            dtReadValue = DateTime.MinValue;
            try
            {

                string sReadValue;

                if (GetXmlValue(sItemName, nDepth, ref xrv, ref nReadPos, out sReadValue) == false)
                {
                    return false;
                }

                if (DateTime.TryParse(sReadValue, out dtReadValue) == false)
                {
                    dtReadValue = DateTime.MinValue;
                    return false;
                }


                return true;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(false);
                return false;
            }
        }

        /// <summary>
        /// XMLメモリから条件に合うデータを抜き出し
        /// </summary>
        /// <param name="sItemName">検索する要素名</param>
        /// <param name="nDepth">要素の深さ</param>
        /// <param name="xrv">要素データ配列</param>
        /// <param name="nReadPos">検索開始位置（次回返却値）</param>
        /// <param name="sReadValue">要素の値そのまま(文字列)</param>
        /// <returns>true:抜き出し成功 false:抜き出し失敗</returns>
        private static bool GetXmlValue(string sItemName, int nDepth, ref XmlReadValueList[] xrv, ref int nReadPos, out string sReadValue)
        {
            // Finds the next unloaded entry named sItemName, starting at nReadPos. On success it
            // returns the value, marks the entry loaded and moves the cursor just past it. On
            // failure the cursor is put back. Entries the cursor jumps over are not revisited. For
            // example, with entries A, B, C and the cursor on A, asking for C moves the cursor
            // past C, and a later request for B fails.
            sReadValue = "";
            try
            {
                int nSendPos = nReadPos;

                // 配列サイズチェック
                if (nReadPos >= xrv.Length)
                {
                    // A cursor at the end of the list, including for an empty document, fails at
                    // once without changing nReadPos.
                    return false;
                }

                // 最初はヒット率高いと予測される
                if (xrv[nReadPos].bLoad == false && xrv[nReadPos].sName.CompareTo(sItemName) == 0)
                {
                    // A match at the cursor is taken without any depth test. A null value is
                    // returned as an empty string.
                    sReadValue = xrv[nReadPos].sValue;
                    if (sReadValue == null)
                    {
                        sReadValue = "";
                    }
                    xrv[nReadPos].bLoad = true;
                    nReadPos++;
                    return true;
                }
                else
                {
                    // 一つ先に移動
                    nReadPos++;
                }

                // 前方検索
                for (int i = nReadPos; i < xrv.Length; i++)
                {
                    // nReadPos moves in step with i, so xrv[nReadPos] is the entry being examined.
                    // Loaded entries are skipped. An unloaded entry shallower than nDepth ends the
                    // search, which keeps a record lookup from running into later top-level
                    // settings. For example, asking for "KeyAssign.FunctionCode" at depth 2 stops
                    // at "FileDropDownList", which is at depth 1.
                    if (xrv[nReadPos].bLoad == false)
                    {
                        // 階層が上に移動したら検索を終了する
                        if (nDepth > xrv[nReadPos].nDepth)
                        {
                            break;
                        }

                        if (xrv[nReadPos].sName.CompareTo(sItemName) == 0)
                        {
                            sReadValue = xrv[nReadPos].sValue;
                            if (sReadValue == null)
                            {
                                sReadValue = "";
                            }
                            xrv[nReadPos].bLoad = true;
                            nReadPos++;
                            return true;
                        }
                    }
                    nReadPos++;
                }

                // 見つからない場合の戻し処理
                nReadPos = nSendPos;
                // Reached when the scan meets a shallower entry or the end of the list. The cursor
                // has already been restored from nSendPos.
                return false;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(false);
                return false;
            }
        }

        /// <summary>
        /// 暗号化キー調整処理
        /// </summary>
        /// <param name="sCryptKey">暗号化キー文字列</param>
        /// <param name="nSize">定義サイズ</param>
        /// <returns></returns>
        private static byte[] ConvertKeyBytes(string sCryptKey, int nSize)
        {
            // Turns the key text into exactly nSize bytes. The UTF-8 bytes are copied from the
            // start, any remaining positions become zero, and longer text is cut off. For example,
            // with nSize 8, text encoding to 5 bytes gives those 5 bytes plus 3 zeros, and text of
            // 10 bytes keeps its first 8. On an exception it returns null, and assigning null to
            // Key or IV then throws in the caller.
            try
            {
                byte[] bCryptKey = System.Text.Encoding.UTF8.GetBytes(sCryptKey);
                byte[] bReturn = new byte[nSize];
                for (int i = 0; i < bReturn.Length; i++)
                {
                    if (i < bCryptKey.Length)
                    {
                        bReturn[i] = bCryptKey[i];
                    }
                    else
                    {
                        bReturn[i] = 0;
                    }
                }
                return bReturn;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(false);
                return null;
            }
        }

        //読込データ一時退避構造体
        struct XmlReadValueList
        {
            /// <summary>
            /// Dotted element path such as "FavoriteFolder.ProgramPath.ProgramPath". GetXmlValue
            /// compares it with CompareTo, so it must match the requested name exactly.
            /// </summary>
            public string sName;
            /// <summary>
            /// Reader depth of the element, 1 for children of the root. GetXmlValue stops a search
            /// at the first unloaded entry shallower than the requested depth.
            /// </summary>
            public int nDepth;
            /// <summary>
            /// Text content of the element. It is empty for elements that had no text node.
            /// </summary>
            public string sValue;
            /// <summary>
            /// Set once a lookup has returned this entry, so the same value is not returned a
            /// second time.
            /// </summary>
            public bool bLoad;
        }

        #endregion
    }
}
