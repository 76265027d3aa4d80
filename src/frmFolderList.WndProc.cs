/*
 * Handles window messages for the folder list form. WM_COPYDATA messages whose ANSI text starts
 * with FF_DLL have the rest of the text passed to UpdateDialogInfo. WM_COMMAND messages are
 * dispatched on the number in wParam. Commands 5 and 40 re-apply the settings: they walk the
 * folderListManager table, remove programs now marked as ignored, update the URL and display
 * options of the others, then push every program setting and DLL control value to this form and,
 * when found, to the 64-bit main form. Command 7 records the dialog's current folder in the
 * history. Commands 11, 13 and 12 post each other in that order to move a file dialog to a folder
 * and restore its file name. Strings go out through the "FF_SHARED_MEMORY" block, which is written
 * just before each SendMessage that reads it.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;

namespace f_footmark
{
    public partial class frmFolderList : Form
    {
        /// <summary>
        ///  各ウィンドウからのメッセージ処理
        /// </summary>
        /// <param name="msg"></param>
        /// <remarks></remarks>
        protected override void WndProc(ref Message msg)
        {
            // Every branch runs inside this try, so an exception in any command is caught at the
            // end of the method and does not leave WndProc.
            try
            {
                // Default processing runs first for every message. The branches below only add
                // behavior after it and never stop the base handling.
                base.WndProc(ref msg);

                if (msg.Msg == clsWinAPI.WM_COPYDATA)
                {
                    // For WM_COPYDATA, lParam points to a COPYDATASTRUCT owned by the sender. This
                    // instance only supplies the type for GetLParam.
                    clsWinAPI.COPYDATASTRUCT cds = new clsWinAPI.COPYDATASTRUCT();

                    // GetLParam copies the structure that lParam points to into a managed value.
                    // The lpData pointer inside it stays valid only while this message is being
                    // handled.
                    cds = (clsWinAPI.COPYDATASTRUCT)msg.GetLParam(cds.GetType());
                    // cbData is used as the length, so exactly the sent buffer is read as ANSI
                    // text and no terminating zero is needed.
                    String sMessage = Marshal.PtrToStringAnsi(cds.lpData, (int)cds.cbData);

                    // The text must be longer than FF_DLL and start with it. A message that is
                    // exactly FF_DLL, or shorter, is ignored, so the substring passed on is never
                    // empty.
                    if ((sMessage.Length > FF_DLL.Length) && (FF_DLL.CompareTo(sMessage.Substring(0, FF_DLL.Length)) == 0))
                    {
                        // Only the text after the prefix is passed, together with this form's
                        // handle. A false result is not acted on.
                        if (!this.UpdateDialogInfo(this.Handle, sMessage.Substring(FF_DLL.Length)))
                        {
                            // 自プログラムの情報更新失敗
                        }
                    }
                }
                else if (msg.Msg == clsWinAPI.WM_COMMAND)
                {
                    // The whole wParam is compared with the command numbers below. A sender must
                    // therefore put only the command number in it, with a zero high word.
                    int nCommandNo = (int)msg.WParam;

                    // Commands 5 and 40 both re-apply the settings. Only 40 also rebuilds the icon
                    // cache and the drive letter settings further down. bSettingComplate stays
                    // false until all steps below have run.
                    if ((nCommandNo == 5) | (nCommandNo == 40))
                    {
                        // 設定ダイアログのOKボタン、または適用ボタン押下により再設定
                        bSettingComplate = false;
                        int nCountIx, i, nPathNo, nHandleCt, nIx;
                        IntPtr hParent;
                        System.IO.FileInfo fiProgram;
                        int nWidth, nHeight;
                        clsWinAPI.RECT rect;

                        // 監視対象となったアプリケーションの確認と設定反映
                        nCountIx = folderListManager.Length;
                        // Entries can be removed from folderListManager inside this loop. nCountIx
                        // holds the current length, and both counters are decremented on each
                        // removal, so the entry shifted into the current slot is still visited.
                        for (nIx = 0; nIx < nCountIx; nIx++)
                        {
                            // 監視対象プログラムパスに一致するプログラム設定を検索
                            nPathNo = -1;
                            // Case-insensitive linear search with ToUpper on both sides. The first
                            // matching program setting wins. If none matches, nPathNo stays -1 and
                            // the entry is left untouched.
                            for (i = 0; i < Program.settingData.ProgramSetting.Length; i++)
                            {
                                if (folderListManager[nIx].sProgramPath.ToUpper().CompareTo(Program.settingData.ProgramSetting[i].sProgramPath.ToUpper()) == 0)
                                {
                                    nPathNo = i;
                                    break;
                                }
                            }

                            // An entry whose program has no setting is neither removed nor
                            // updated.
                            if (nPathNo >= 0)
                            {
                                // 除外対象プログラムの場合は除外設定に変更
                                if (Program.settingData.ProgramSetting[nPathNo].bIgnore)
                                {
                                    // 除外プログラム対象の場合は監視対象から外す
                                    if (folderListManager[nIx].fFolderListParts != null)
                                    {
                                        // フォルダリストウィンドウ除去
                                        if (folderListManager[nIx].hFolderListBase != System.IntPtr.Zero)
                                        {
                                            // The form is detached from the base window only when
                                            // a base window exists. This is done before the form
                                            // is hidden and closed.
                                            clsWinAPI.SetParent(folderListManager[nIx].fFolderListParts.Handle, System.IntPtr.Zero);    // 各監視対象プログラムの親ウィンドウから除去
                                        }

                                        folderListManager[nIx].fFolderListParts.Hide();     // 各監視対象プログラムのフォルダリストウィンドウを非表示にする
                                        folderListManager[nIx].fFolderListParts.bCloseDialog = true;
                                        folderListManager[nIx].fFolderListParts.Close();
                                        folderListManager[nIx].fFolderListParts.Dispose();     // リソース解放
                                        // Clearing the reference marks the form as gone for every
                                        // later null check on this entry.
                                        folderListManager[nIx].fFolderListParts = null;
                                    }
                                    // ベースウィンドウ除去
                                    if (folderListManager[nIx].hFolderListBase != System.IntPtr.Zero)
                                    {
                                        // The base window is destroyed only if its handle still
                                        // refers to an existing window that has a parent. A base
                                        // window without a parent is not touched here.
                                        if (clsWinAPI.IsWindow(folderListManager[nIx].hFolderListBase) != 0)
                                        {
                                            hParent = clsWinAPI.GetParent(folderListManager[nIx].hFolderListBase);
                                            if (hParent != System.IntPtr.Zero)
                                            {
                                                // The window is detached first, then hidden, then
                                                // destroyed.
                                                clsWinAPI.SetParent(folderListManager[nIx].hFolderListBase, System.IntPtr.Zero);
                                                clsWinAPI.ShowWindow(folderListManager[nIx].hFolderListBase, clsWinAPI.SW_HIDE);
                                                clsWinAPI.DestroyWindow(folderListManager[nIx].hFolderListBase);
                                            }
                                        }
                                    }
                                    // 管理テーブルから除外する
                                    for (i = nIx; i < (folderListManager.Length - 1); i++)
                                    {
                                        // Later entries move one slot left over the removed one,
                                        // and the resize below drops the duplicated last slot.
                                        // Example: removing index 0 from [a,b,c] gives [b,c,c] and
                                        // then [b,c].
                                        folderListManager[i] = folderListManager[i + 1];
                                    }

                                    nHandleCt = folderListManager.Length;
                                    Array.Resize<FolderListManager>(ref folderListManager, nHandleCt - 1);

                                    // Both counters step back: the shorter array must not be
                                    // overrun, and the entry now at nIx must be processed on the
                                    // next pass.
                                    nCountIx--;
                                    nIx--;
                                }
                                else if (folderListManager[nIx].fFolderListParts != null)
                                {
                                    // This becomes true when command 4000 is posted below. In that
                                    // case the 5030 post further down is skipped for this entry.
                                    Boolean bUpdateNavigate = false;

                                    // Url取得指定の更新
                                    if (Program.settingData.ProgramSetting[nPathNo].nGetUrl != folderListManager[nIx].nGetUrl)
                                    {
                                        Boolean bUpdate = true;
                                        // プログラムがChromeの場合はUrl取得指定の更新は行わない
                                        fiProgram = new System.IO.FileInfo(folderListManager[nIx].sProgramPath);
                                        // The file name must equal "chrome.exe" exactly, with case
                                        // respected. For Chrome the entry keeps its old nGetUrl,
                                        // so the difference is found again on every re-apply.
                                        if (fiProgram.Name.CompareTo("chrome.exe") == 0)
                                        {
                                            bUpdate = false;
                                        }

                                        if (bUpdate)
                                        {
                                            // The new URL option is copied, and the list filter
                                            // position goes back to 0 whenever the option changes.
                                            folderListManager[nIx].nGetUrl = Program.settingData.ProgramSetting[nPathNo].nGetUrl;
                                            folderListManager[nIx].nListFilterPos = 0;

                                            // Value 1 asks the dialog for its browser URL. Any
                                            // other value clears the stored URL and posts command
                                            // 4000 to the folder list form, with the base window
                                            // handle as lParam.
                                            if (folderListManager[nIx].nGetUrl == 1)
                                            {
                                                RequestBrowserUrl(folderListManager[nIx].hDialog);
                                            }
                                            else
                                            {
                                                folderListManager[nIx].sUrlString = "";
                                                clsWinAPI.PostMessage(folderListManager[nIx].fFolderListParts.Handle, clsWinAPI.WM_COMMAND, 4000u, folderListManager[nIx].hFolderListBase);
                                                bUpdateNavigate = true;
                                            }
                                        }
                                    }

                                    // フォルダリストの表示設定を反映する
                                    if ((Program.settingData.bJoinDialog != folderListManager[nIx].fFolderListParts.bJoinDialog) |
                                        (Program.settingData.nJoinPos != folderListManager[nIx].fFolderListParts.nJoinPos) |
                                        (Program.settingData.nViewType != folderListManager[nIx].fFolderListParts.nViewType) |
                                        (Program.settingData.nAdjustLeft != folderListManager[nIx].fFolderListParts.nAdjustLeft) |
                                        (Program.settingData.nAdjustTop != folderListManager[nIx].fFolderListParts.nAdjustTop) |
                                        (Program.settingData.bAdjustDlgSize != folderListManager[nIx].fFolderListParts.bAdjustDlgSize) |
                                        (Program.settingData.bDesktopInside != folderListManager[nIx].fFolderListParts.bDesktopInside))
                                    {
                                        // This block runs when any of the compared display values
                                        // differs. The new values are copied onto the form, and
                                        // then its size is forced and its position is redone.
                                        folderListManager[nIx].fFolderListParts.bJoinDialog = Program.settingData.bJoinDialog;
                                        folderListManager[nIx].fFolderListParts.nJoinPos = Program.settingData.nJoinPos;
                                        folderListManager[nIx].fFolderListParts.nAdjustLeft = Program.settingData.nAdjustLeft;
                                        folderListManager[nIx].fFolderListParts.nAdjustTop = Program.settingData.nAdjustTop;
                                        folderListManager[nIx].fFolderListParts.bAdjustDlgSize = Program.settingData.bAdjustDlgSize;
                                        folderListManager[nIx].fFolderListParts.bDesktopInside = Program.settingData.bDesktopInside;

                                        // フォルダリストの表示サイズの強制変更処理
                                        nWidth = -1;
                                        // -1 remains in a dimension if GetWindowRect fails for the
                                        // base window.
                                        nHeight = -1;

                                        if (folderListManager[nIx].hFolderListBase != System.IntPtr.Zero)
                                        {
                                            // フォルダリストベースウィンドウの場合
                                            if (clsWinAPI.GetWindowRect(folderListManager[nIx].hFolderListBase, out rect) != 0)
                                            {
                                                // GetWindowRect gives screen coordinates, so width
                                                // and height are the differences of the edges.
                                                nWidth = rect.right - rect.left;
                                                nHeight = rect.bottom - rect.top;
                                            }
                                        }
                                        else
                                        {
                                            // フォルダリストフォームの場合
                                            nWidth = folderListManager[nIx].fFolderListParts.Width;
                                            nHeight = folderListManager[nIx].fFolderListParts.Height;
                                        }

                                        // When joined to the dialog, only one dimension is forced.
                                        // Join positions 0 and 2 set the width to 300, and any
                                        // other position sets the height to 200. The other
                                        // dimension keeps the current size. Example: position 1
                                        // with a 250x400 base window gives 250x200.
                                        if (Program.settingData.bJoinDialog)
                                        {
                                            if ((Program.settingData.nJoinPos == 0) |
                                                (Program.settingData.nJoinPos == 2))
                                            {
                                                nWidth = 300;
                                            }
                                            else
                                            {
                                                nHeight = 200;
                                            }

                                            // With SWP_NOMOVE the zero x and y are ignored, so the
                                            // base window is resized without moving. The form case
                                            // sets Width and Height only when they change.
                                            if (folderListManager[nIx].hFolderListBase != System.IntPtr.Zero)
                                            {
                                                // フォルダリストベースウィンドウの場合
                                                clsWinAPI.SetWindowPos(folderListManager[nIx].hFolderListBase, 0, 0, 0, nWidth, nHeight, clsWinAPI.SWP_NOMOVE);
                                            }
                                            else
                                            {
                                                // フォルダリストフォームの場合
                                                if (folderListManager[nIx].fFolderListParts.Width != nWidth)
                                                {
                                                    folderListManager[nIx].fFolderListParts.Width = nWidth;
                                                }

                                                if (folderListManager[nIx].fFolderListParts.Height != nHeight)
                                                {
                                                    folderListManager[nIx].fFolderListParts.Height = nHeight;
                                                }
                                            }
                                        }
                                        // 表示位置変更処理
                                        clsWinAPI.PostMessage(folderListManager[nIx].fFolderListParts.Handle, clsWinAPI.WM_COMMAND, 5001u, System.IntPtr.Zero);
                                    }

                                    // 5030 is posted only when 4000 was not posted for this entry
                                    // during this pass.
                                    if (!(bUpdateNavigate))
                                    {
                                        clsWinAPI.PostMessage(folderListManager[nIx].fFolderListParts.Handle, clsWinAPI.WM_COMMAND, 5030u, folderListManager[nIx].hFolderListBase);
                                    }

                                    // 5020 is posted for every non-ignored entry that has a form,
                                    // after any 4000, 5001 or 5030 posted above, so it is queued
                                    // behind them.
                                    clsWinAPI.PostMessage(folderListManager[nIx].fFolderListParts.Handle, clsWinAPI.WM_COMMAND, 5020u, folderListManager[nIx].hFolderListBase);
                                }
                            }
                        }

                        // The 64-bit main form is looked up only when nOsVersion is 2, 4 or 5 and
                        // the OS is 64-bit. Otherwise the handle stays zero and every second send
                        // below is skipped.
                        IntPtr hMainform64bit = System.IntPtr.Zero;
                        if ((Program.nOsVersion == 4) |
                            (Program.nOsVersion == 5) |
                            (Program.nOsVersion == 2))
                        {
                            // メインフォームのハンドル取得
                            if (Program.b64bitOs)
                            {
                                // With a null parent and a null class, FindWindowEx returns the
                                // first top-level window whose title equals APP_NAME_64, or zero
                                // if there is none.
                                hMainform64bit = clsWinAPI.FindWindowEx(IntPtr.Zero, IntPtr.Zero, null, Program.APP_NAME_64);
                            }
                        }

                        // 共通的な設定をメインフォームに送る
                        clsWinAPI.SendMessage(this.Handle, FF_SET_PROGRAM_SETTING, 1, 0);
                        // Each setting below goes to this form first and then to the 64-bit main
                        // form when found, with the same message and arguments.
                        if (hMainform64bit != System.IntPtr.Zero) clsWinAPI.SendMessage(hMainform64bit, FF_SET_PROGRAM_SETTING, 1, 0);

                        // 対象プログラム設定をDLLに送る
                        UInt32 uWk2;
                        // Each program path is written to shared memory, then
                        // FF_SET_PROGRAM_SETTING is sent with wParam 0 and a mode. SendMessage
                        // waits for the receiver, so the block is read before the next path
                        // overwrites it.
                        for (i = 0; i < Program.settingData.ProgramSetting.Length; i++)
                        {
                            // Mode 2 (ignored) takes priority over mode 1 (periodic URL). A
                            // program with neither gets 0.
                            uWk2 = 0;
                            if (Program.settingData.ProgramSetting[i].bIgnore)
                            {
                                uWk2 = 2u;      // 監視除外
                            }
                            else
                            {
                                if (Program.settingData.ProgramSetting[i].nGetUrl == 1)
                                {
                                    uWk2 = 1u;      // URL定期取得
                                }
                            }

                            // If the path cannot be written to shared memory, that program's
                            // setting is not sent at all.
                            if (clsControlSharedMemory.WriteSharedMemory("FF_SHARED_MEMORY", Program.settingData.ProgramSetting[i].sProgramPath) == true)
                            {
                                clsWinAPI.SendMessage(this.Handle, FF_SET_PROGRAM_SETTING, 0, (UInt32)uWk2);
                                if (hMainform64bit != System.IntPtr.Zero) clsWinAPI.SendMessage(hMainform64bit, FF_SET_PROGRAM_SETTING, 0, (UInt32)uWk2);
                            }
                        }

                        // The default mode for programs without their own setting uses the same
                        // encoding: 2 when ignored, otherwise 1 when URL fetching is on, otherwise
                        // 0.
                        UInt32 u32Status = 0;
                        if (Program.settingData.bInitProgramIgnore)
                        {
                            u32Status = 2u;       // 対象プログラムの除外設定時は監視除外対象設定
                        }
                        else
                        {
                            if (Program.settingData.bInitGetUrl)
                            {
                                u32Status = 1u;       // URL取得設定時はURL定期取得設定
                            }
                        }
                        // FF_SET_DLL_CONTROL uses wParam as a selector: 0 for the default program
                        // mode, 1 for IME opacity control, 2 for the child folder list.
                        clsWinAPI.SendMessage(this.Handle, FF_SET_DLL_CONTROL, 0, (UInt32)u32Status);
                        if (hMainform64bit != System.IntPtr.Zero) clsWinAPI.SendMessage(hMainform64bit, FF_SET_DLL_CONTROL, 0, (UInt32)u32Status);

                        UInt32 uWk = IME_OPACITY_NO;
                        if (Program.settingData.bImeOpacityCtrl) uWk = IME_OPACITY_YES;
                        clsWinAPI.SendMessage(this.Handle, FF_SET_DLL_CONTROL, 1u, uWk);
                        if (hMainform64bit != System.IntPtr.Zero) clsWinAPI.SendMessage(hMainform64bit, FF_SET_DLL_CONTROL, 1u, uWk);

                        UInt32 uWk3 = CHILD_FLW_NO;
                        // The child folder list is turned on only when the setting is true and
                        // nOsVersion is neither 3 nor 2.
                        if ((Program.nOsVersion != 3) &
                            (Program.nOsVersion != 2) &
                            (Program.settingData.bChildFolderList == true))
                        {
                            uWk3 = CHILD_FLW_YES;
                        }
                        clsWinAPI.SendMessage(this.Handle, FF_SET_DLL_CONTROL, 2u, (UInt32)uWk3);
                        if (hMainform64bit != System.IntPtr.Zero) clsWinAPI.SendMessage(hMainform64bit, FF_SET_DLL_CONTROL, 2u, (UInt32)uWk3);

                        // Only command 40 rebuilds the icon cache and the drive letter replacement
                        // data. Command 5 skips both.
                        if (nCommandNo == 40)
                        {
                            // 設定作業が完了したらアイコンキャッシュ再作成
                            InitIconList();

                            // 設定作業が完了したらドライブ文字置換設定情報更新
                            CreateFolderGroupDriveLetter(ref folderGroupDriveLetter);
                        }

                        // フォルダ履歴URLリストを再作成
                        CreateFolderHistoryUrlList(ref sFolderHistoryUrlList);

                        // The flag is set back to true and the update time is stamped only after
                        // every send and rebuild above has finished.
                        bSettingComplate = true;
                        Program.dtUpdateSetting = System.DateTime.Now;

                        // The tray menu is rebuilt last, so it reflects the history and settings
                        // that were just applied.
                        MainForm.UpdateTaskTrayMenu();
                    }
                    else if (nCommandNo == 7)
                    {
                        // フォルダを開くダイアログのフォーカスが移動した時にカレントフォルダを登録
                        if (folderListManagerRegist.sCurrentFolder.Length > 0 && Program.settingData.bLearnHistory)
                        {
                            // A folder is recorded only when the current folder is non-empty and
                            // history learning is on. A negative group number means the folder is
                            // in no group and is always recorded.
                            Boolean bAppendFolder = true;
                            int nGroupNo = GetFolderGroupPos(folderListManagerRegist.sCurrentFolder);

                            if (nGroupNo >= 0)
                            {
                                if (Program.settingData.FolderGroupList[nGroupNo].bNoHistory == true)
                                {
                                    // 除外フォルダグループのフォルダの場合
                                    bAppendFolder = false;
                                }
                            }

                            if (bAppendFolder)
                            {
                                // The URL is kept only for programs whose URL option is 1.
                                // Otherwise it is cleared, so history entries for those programs
                                // match on an empty URL.
                                if (folderListManagerRegist.nGetUrl != 1)
                                {
                                    folderListManagerRegist.sUrlString = "";
                                }

                                int i, nInsertPos = -1;
                                // An existing entry matches when the program path and folder are
                                // equal ignoring case and the URL is exactly equal. The first
                                // match is used.
                                for (i = 0; i < Program.settingData.FolderHistory.Length; i++)
                                {
                                    if ((Program.settingData.FolderHistory[i].sProgramPath.ToUpper().CompareTo(folderListManagerRegist.sProgramPath.ToUpper()) == 0) &&
                                        (Program.settingData.FolderHistory[i].sFolder.ToUpper().CompareTo(folderListManagerRegist.sCurrentFolder.ToUpper()) == 0) &&
                                        (Program.settingData.FolderHistory[i].sUrl.CompareTo(folderListManagerRegist.sUrlString) == 0))
                                    {
                                        nInsertPos = i;
                                        break;
                                    }
                                }

                                // An existing entry at position p is moved to the top: entries 0
                                // to p-1 shift down one slot over it, then slot 0 is written.
                                // Example: [A,B,C] with C matched gives [A,A,B] and then [C,A,B].
                                if (nInsertPos >= 0)
                                {
                                    // すでに履歴が存在したら常に指定フォルダを最新の履歴の先頭に移動する
                                    for (i = nInsertPos; i > 0; i--)
                                    {
                                        Program.settingData.FolderHistory[i] = Program.settingData.FolderHistory[i - 1];
                                    }
                                }
                                else
                                {
                                    // 新規の履歴登録の場合
                                    if (Program.settingData.FolderHistory.Length < Program.settingData.nFolderHistoryMax)
                                    {
                                        // A new entry grows the array by one while it is below
                                        // nFolderHistoryMax. At the maximum there is no growth, so
                                        // the shift drops the oldest entry. Example with max 3:
                                        // [A,B,C] plus D gives [A,A,B] and then [D,A,B].
                                        int nOldCount = Program.settingData.FolderHistory.Length;
                                        Array.Resize<Program.FolderHistory>(ref Program.settingData.FolderHistory, nOldCount + 1);
                                    }

                                    for (i = Program.settingData.FolderHistory.Length - 1; i > 0; i--)
                                    {
                                        Program.settingData.FolderHistory[i] = Program.settingData.FolderHistory[i - 1];
                                    }
                                }

                                // Slot 0 receives the program, folder, URL and update time of the
                                // folder just recorded, whether it was moved or new.
                                Program.settingData.FolderHistory[0].sProgramPath = folderListManagerRegist.sProgramPath;
                                Program.settingData.FolderHistory[0].sFolder = folderListManagerRegist.sCurrentFolder;
                                Program.settingData.FolderHistory[0].sUrl = folderListManagerRegist.sUrlString;
                                Program.settingData.FolderHistory[0].dtUpdateTime = folderListManagerRegist.dtUpdateTime;

                                // If the folder was already first, the order does not change. Only
                                // the update time of the first entry in each non-empty cache is
                                // refreshed, and the history change time is not stamped.
                                if (nInsertPos == 0)
                                {
                                    for (i = 0; i < cacheFolderList.Length; i++)
                                    {
                                        if (cacheFolderList[i].sProgramPath.Length > 0 && cacheFolderList[i].sflData.Length > 0)
                                        {
                                            cacheFolderList[i].sflData[0].dtUpdateTime = folderListManagerRegist.dtUpdateTime;
                                        }
                                    }
                                }
                                else
                                {
                                    Program.dtUpdateFolderHistory = System.DateTime.Now;
                                }

                                // 履歴登録したフォルダはスマートメニュー用のフォルダとして扱う設定
                                Program.UpdateUseFolderHistory();

                                // The host name list is refreshed only for a new entry with a URL.
                                // BinarySearch needs sFolderHistoryUrlList to be sorted. A
                                // negative result means the host is missing, and then the whole
                                // list is rebuilt.
                                if ((nInsertPos < 0) && (folderListManagerRegist.sUrlString.Length > 0))
                                {
                                    String sHostName = frmFolderList.GetUrlHostName(folderListManagerRegist.sUrlString);
                                    if (sHostName.Length > 0)
                                    {
                                        int nFolderHistoryUrlPos = Array.BinarySearch(sFolderHistoryUrlList, sHostName);
                                        if (nFolderHistoryUrlPos < 0)
                                        {
                                            frmFolderList.CreateFolderHistoryUrlList(ref sFolderHistoryUrlList);
                                        }
                                    }
                                }

                                // タスクトレイアイコンを右クリックした際のフォルダ履歴
                                MainForm.UpdateTaskTrayMenu();

                                // 履歴が更新したことをメインプロセスに通知
                                clsWinAPI.PostMessage(MainForm.hMainForm, clsWinAPI.WM_COMMAND, 11000u, 0u);
                            }
                        }
                    }
                    else if (nCommandNo == 9)
                    {
                        // フォルダを開くダイアログが表示した時にUrl取得要求
                        RequestBrowserUrl((IntPtr)msg.LParam);
                    }
                    else if ((nCommandNo == IDM_DIALOG_SIZE) | (nCommandNo == IDM_DIALOG_MOVE))
                    {
                        // ダイアログ位置移動・ダイアログ表示サイズ変更
                        int m = SearchFolderListWnd(folderListManager, msg.LParam, System.IntPtr.Zero, System.IntPtr.Zero);
                        // SearchFolderListWnd takes one handle and zeros for the others. Here
                        // lParam is matched in the first position, which is the dialog handle that
                        // the 11, 12 and 13 commands also use. A negative result means no entry,
                        // and nothing is done.
                        if (m >= 0)
                        {
                            if (folderListManager[m].fFolderListParts != null)
                            {
                                // The command is sent on to the entry's folder list form
                                // unchanged, with that entry's base window handle as lParam.
                                clsWinAPI.SendMessage(folderListManager[m].fFolderListParts.Handle, clsWinAPI.WM_COMMAND, (uint)nCommandNo, folderListManager[m].hFolderListBase);
                            }
                        }
                    }
                    else if ((nCommandNo == IDM_FLW_BASE_SIZE) | (nCommandNo == IDM_FLW_BASE_MOVE))
                    {
                        // フォルダリスト位置移動・フォルダリスト表示サイズ変更
                        int m = SearchFolderListWnd(folderListManager, System.IntPtr.Zero, msg.LParam, System.IntPtr.Zero);
                        // Here lParam is matched in the second position, the folder list base
                        // window.
                        if (m >= 0)
                        {
                            if (folderListManager[m].fFolderListParts != null)
                            {
                                // lParam is passed on as received, which is the base window handle
                                // just matched.
                                clsWinAPI.SendMessage(folderListManager[m].fFolderListParts.Handle, clsWinAPI.WM_COMMAND, (uint)nCommandNo, msg.LParam);
                            }
                        }
                    }
                    else if (nCommandNo == IDM_FLW_ACTIVE)
                    {
                        // フォルダリストアクティブ化
                        int m = SearchFolderListWnd(folderListManager, System.IntPtr.Zero, msg.LParam, System.IntPtr.Zero);
                        if (m >= 0)
                        {
                            if (folderListManager[m].fFolderListParts != null)
                            {
                                // A hidden form is not activated.
                                if (folderListManager[m].fFolderListParts.Visible)
                                {
                                    folderListManager[m].fFolderListParts.Activate();
                                }
                            }
                        }
                    }
                    else if (nCommandNo == 20)
                    {
                        // フォルダリストウィンドウのサイズと位置を調整
                        this.Left = Program.settingData.nLeft;
                        // Command 20 applies the stored left, top, width and height to this form
                        // itself, not to any folder list entry.
                        this.Top = Program.settingData.nTop;
                        this.Width = Program.settingData.nWidth;
                        this.Height = Program.settingData.nHeight;
                    }
                    else if (nCommandNo == 30)
                    {
                        // Command 30 excludes the program whose folder list form handle is in
                        // lParam, matched in the third position of the search.
                        int m = SearchFolderListWnd(folderListManager, System.IntPtr.Zero, System.IntPtr.Zero, msg.LParam);
                        if (m >= 0)
                        {
                            if (folderListManager[m].fFolderListParts != null)
                            {
                                String sProgramPath = folderListManager[m].sProgramPath;

                                // Only the first program setting whose path matches, ignoring
                                // case, is marked as ignored. The method then returns inside this
                                // loop.
                                for (int n = 0; n < Program.settingData.ProgramSetting.Length; n++)
                                {
                                    if (Program.settingData.ProgramSetting[n].sProgramPath.ToUpper().CompareTo(sProgramPath.ToUpper()) == 0)
                                    {
                                        Program.settingData.ProgramSetting[n].bIgnore = true;

                                        if (folderListManager[m].hFolderListBase != System.IntPtr.Zero)
                                        {
                                            // Flag 0x2 (LWA_ALPHA) with alpha 0 makes the layered
                                            // base window fully transparent. A form without a base
                                            // window gets Opacity 0 instead.
                                            clsWinAPI.SetLayeredWindowAttributes(folderListManager[m].hFolderListBase, 0, 0, 0x2);
                                        }
                                        else
                                        {
                                            folderListManager[m].fFolderListParts.Opacity = 0.0;
                                        }

                                        int i, j;
                                        // A second search by form handle finds the entry to
                                        // remove. It is torn down as in the 5/40 branch, except
                                        // that the base window is destroyed without the IsWindow
                                        // and parent checks, and then later entries are shifted
                                        // left.
                                        for (i = 0; i < folderListManager.Length; i++)
                                        {
                                            if (folderListManager[i].fFolderListParts.Handle == msg.LParam)
                                            {
                                                if (folderListManager[i].hFolderListBase != System.IntPtr.Zero)
                                                {
                                                    clsWinAPI.SetParent(folderListManager[i].fFolderListParts.Handle, System.IntPtr.Zero);
                                                    clsWinAPI.SetParent(folderListManager[i].hFolderListBase, System.IntPtr.Zero);
                                                    clsWinAPI.DestroyWindow(folderListManager[i].hFolderListBase);
                                                }
                                                folderListManager[i].fFolderListParts.Hide();
                                                folderListManager[i].fFolderListParts.bCloseDialog = true;
                                                folderListManager[i].fFolderListParts.Close();
                                                folderListManager[i].fFolderListParts.Dispose();
                                                folderListManager[i].fFolderListParts = null;

                                                for (j = i; j < (folderListManager.Length - 1); j++)
                                                {
                                                    folderListManager[j] = folderListManager[j + 1];
                                                }
                                                break;
                                            }
                                        }

                                        int nOldCount = folderListManager.Length;
                                        // The table shrinks by one outside the loop, whether or
                                        // not the search above found the entry.
                                        Array.Resize<FolderListManager>(ref folderListManager, nOldCount - 1);

                                        // The message box is modal, so command 5 is posted only
                                        // after the user closes it. That full re-apply sends the
                                        // new ignore flag to this form and to the 64-bit main
                                        // form. The return follows because entry m no longer
                                        // exists.
                                        MessageBox.Show(sProgramPath + "を対象外としました。" + System.Environment.NewLine + "再び監視対象とするには設定ダイアログから有効にしてください。", "除外プログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        clsWinAPI.PostMessage(Program.hFolderList, clsWinAPI.WM_COMMAND, 5u, 0u);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    else if (nCommandNo == 50)
                    {
                        // 初回起動時のタスクバー常駐通知ポップアップ表示要求
                        MainForm.fPopupMessage.DisplayMessageDisableProgram(msg.LParam);
                    }
                    else if (nCommandNo == 11)
                    {
                        // フォルダパス移動コール
                        int m = SearchFolderListWnd(folderListManager, msg.LParam, System.IntPtr.Zero, System.IntPtr.Zero);
                        // Command 11 moves the dialog whose handle is in lParam to the entry's
                        // current folder. It first saves the text of the dialog's file name box,
                        // then sends the folder path, then posts command 13.
                        if (m >= 0)
                        {
                            if (folderListManager[m].fFolderListParts != null)
                            {
                                System.Threading.Thread.Sleep(100);

                                String sSendMessage, sSave;

                                // 監視対象プログラムからのファイル名入力コントロールの内容の取得
                                clsWinAPI.SendMessage(folderListManager[m].hDialog, FF_SET_FOCUS_FILENAME, 0, 0);            // ファイル名入力コントロールへのフォーカス移動コール
                                // Shared memory is emptied before the dialog is asked for its file
                                // name text. If the read fails, the saved name is reset to empty,
                                // and command 12 later restores nothing.
                                if (clsControlSharedMemory.WriteSharedMemory("FF_SHARED_MEMORY", "") == true)
                                {
                                    folderListManager[m].sInputFileName = "";
                                    clsWinAPI.SendMessage(folderListManager[m].hDialog, FF_GET_FILENAME_TEXT, 0, 0);       // ファイル名入力コントロールのファイル名取得コール
                                    if (clsControlSharedMemory.ReadSharedMemory("FF_SHARED_MEMORY", out folderListManager[m].sInputFileName) == false)
                                    {
                                        folderListManager[m].sInputFileName = "";
                                    }
                                }

                                sSendMessage = folderListManager[m].sCurrentFolder;
                                // A trailing separator is removed only from paths longer than 3
                                // characters, so a drive root keeps it. Example: "C:\Work\"
                                // becomes "C:\Work", while "C:\" stays "C:\".
                                if (sSendMessage.Length > 3)
                                {
                                    if (sSendMessage.Substring(sSendMessage.Length - 1, 1).CompareTo(System.IO.Path.DirectorySeparatorChar.ToString()) == 0)
                                    {
                                        sSendMessage = sSendMessage.Substring(0, sSendMessage.Length - 1);
                                    }
                                }

                                // 共有メモリに移動先フォルダを書き込み、ファイル名入力コントロールにディレクトリ指定
                                if (clsControlSharedMemory.WriteSharedMemory("FF_SHARED_MEMORY", sSendMessage) == true)
                                {
                                    // The block is read back before the update message is sent,
                                    // and the path length goes in lParam. If the write or the read
                                    // fails, the status bar shows the failure and command 13 is
                                    // not posted.
                                    if (clsControlSharedMemory.ReadSharedMemory("FF_SHARED_MEMORY", out sSave) == true)
                                    {
                                        clsWinAPI.SendMessage(folderListManager[m].hDialog, FF_UPD_FILENAME, 0, (UInt32)sSendMessage.Length);
                                    }
                                    else
                                    {
                                        folderListManager[m].fFolderListParts.StatusBarLabel.Text = folderListManager[m].sCurrentFolder + " への移動に失敗しました";
                                        return;
                                    }
                                }
                                else
                                {
                                    folderListManager[m].fFolderListParts.StatusBarLabel.Text = folderListManager[m].sCurrentFolder + " への移動に失敗しました";
                                    return;
                                }
                                // The post runs command 13 only after this message has returned,
                                // with the dialog handle as lParam so that 13 finds the same
                                // entry.
                                clsWinAPI.PostMessage(this.Handle, clsWinAPI.WM_COMMAND, 13u, folderListManager[m].hDialog);      // 指定フォルダが存在しなかったりするとコール後にすぐにフォーカス移動が出来ないので
                            }
                        }
                    }
                    else if (nCommandNo == 13)
                    {
                        // フォルダリストへのフォーカス移動
                        int m = SearchFolderListWnd(folderListManager, msg.LParam, System.IntPtr.Zero, System.IntPtr.Zero);
                        if (m >= 0)
                        {
                            if (folderListManager[m].fFolderListParts != null)
                            {
                                // Command 13 waits 200 ms, then clicks 10 pixels inside the
                                // top-left corner of the file name box with synthetic mouse down
                                // and up events. The cursor is then put back to its earlier
                                // position.
                                System.Threading.Thread.Sleep(200);

                                clsWinAPI.RECT rectFilename = new clsWinAPI.RECT();
                                if (clsWinAPI.GetWindowRect(folderListManager[m].hFileName, out rectFilename) != 0)
                                {
                                    Point posCursor = Cursor.Position;
                                    Point setCursor = new Point(posCursor.X, Cursor.Position.Y);

                                    Cursor.Position = new Point(rectFilename.left + 10, rectFilename.top + 10);   // ファイル名入力エリアを左クリックして入力フォーカスを活性化
                                    clsWinAPI.mouse_event((uint)clsWinAPI.MOUSEEVENTF_LEFTDOWN, 0, 0, 0, UIntPtr.Zero);
                                    clsWinAPI.mouse_event((uint)clsWinAPI.MOUSEEVENTF_LEFTUP, 0, 0, 0, UIntPtr.Zero);
                                    // The cursor goes back to where it was before the click, so
                                    // the user's pointer does not stay over the dialog.
                                    Cursor.Position = new Point(setCursor.X, setCursor.Y);
                                }

                                // Step2:入力フォーカスの活性化
                                clsWinAPI.SendMessage(folderListManager[m].hDialog, FF_SET_FOCUS_FILENAME, 0, 0);                // ファイル名入力コントロールへのフォーカス移動コール
                            }
                        }
                        // Command 12 is posted after the focus steps, again with the dialog handle
                        // as lParam.
                        clsWinAPI.PostMessage(this.Handle, clsWinAPI.WM_COMMAND, 12u, folderListManager[m].hDialog);      // 入力指定コントロールのフォーカス移動後に移動押下
                    }
                    else if (nCommandNo == 12)
                    {
                        // 指定パスへのフォルダ移動
                        int m = SearchFolderListWnd(folderListManager, msg.LParam, System.IntPtr.Zero, System.IntPtr.Zero);
                        if (m >= 0)
                        {
                            if (folderListManager[m].fFolderListParts != null)
                            {
                                // Command 12 posts a Tab key down and key up (virtual key 9) to
                                // the file name box, so the dialog acts on the path written there
                                // by command 11.
                                clsWinAPI.PostMessage(folderListManager[m].hFileName, clsWinAPI.WM_KEYDOWN, 9u, 0u);      // Tab押下メッセージ送信
                                clsWinAPI.PostMessage(folderListManager[m].hFileName, clsWinAPI.WM_KEYUP, 9u, 0u);        // Tab押下解除メッセージ送信

                                // This local is used for the rest of the branch. The status text
                                // set at the end goes through it.
                                FolderListManager manager = folderListManager[m];

                                // When the folder list is active, it is clicked and brought to the
                                // front. Otherwise the dialog is clicked twice.
                                if (folderListManager[m].fFolderListParts.bFolderListActive)
                                {
                                    // ダイアログがアクティブだとキー押下メッセージがダイアログの各コントロールに
                                    // 届くのでフォルダリストにフォーカスを移動する
                                    ClickFolderListWindow(folderListManager[m].fFolderListParts.Handle);
                                    clsWinAPI.SetForegroundWindow(folderListManager[m].fFolderListParts.Handle);
                                }
                                else
                                {
                                    ClickDialogWindow(folderListManager[m].hDialog);
                                    ClickDialogWindow(folderListManager[m].hDialog);
                                }

                                // The popup is shown only when the form is hidden and its status
                                // bar already holds text. Both conditions are always evaluated.
                                if ((!manager.fFolderListParts.Visible) & (manager.fFolderListParts.StatusBarLabel.Text.Length > 0))
                                {
                                    // ポップアップ表示
                                    MainForm.fPopupMessage.DisplayMessage(manager.fFolderListParts.StatusBarLabel.Text, manager.hDialog, manager.hFolderListBase, manager.hFolderListParts, manager.fFolderListParts.fContextMenu);
                                }

                                // ファイル名の入力
                                System.Threading.Thread.Sleep(100);
                                // After another 100 ms, the file name saved by command 11 is
                                // written back through shared memory. An empty name is skipped
                                // without writing to shared memory.
                                if ((manager.sInputFileName.Length > 0) && (clsControlSharedMemory.WriteSharedMemory("FF_SHARED_MEMORY", manager.sInputFileName) == true))
                                {
                                    clsWinAPI.SendMessage(manager.hDialog, FF_UPD_FILENAME, 0, (UInt32)manager.sInputFileName.Length);           // ファイル名入力コントロールのテキストを更新コール
                                }

                                manager.fFolderListParts.StatusBarLabel.Text = folderListManager[m].sCurrentFolder + " に移動しました";

                                // With start 0 and end -1, EM_SETSEL selects the whole restored
                                // name. This is done only when a name was restored.
                                if (!(manager.sInputFileName.Length == 0))
                                {
                                    clsWinAPI.SendMessage(manager.hFileName, 0xB1, 0, -1);                              // ファイル名入力コントロールの全文字選択（EM_SETSEL）
                                }
                            }
                        }
                    }
                    else if (nCommandNo == 14)
                    {
                        // 対象プログラムのアクティブ状態を戻す
                        System.Threading.Thread.Sleep(100);

                        // Command 14 waits 100 ms, then brings the saved window to the foreground
                        // only if the handle is set, the window is enabled, and it is not already
                        // the active window of this thread.
                        if (hActiveWindow != System.IntPtr.Zero)
                        {
                            if (clsWinAPI.IsWindowEnabled(hActiveWindow))
                            {
                                if ((IntPtr)clsWinAPI.GetActiveWindow() != hActiveWindow)
                                {
                                    clsWinAPI.SetForegroundWindow(hActiveWindow);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exTmp)
            {
                // A StackTrace of the current call is built here. The exception is not passed on,
                // so WndProc returns normally after any failure, with the base handling already
                // done.
                StackTrace st = new StackTrace();
            }
        }
    }
}
