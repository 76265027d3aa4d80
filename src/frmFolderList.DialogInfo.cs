/*
 * Handles notifications from the hook DLL about file dialogs in other programs and keeps
 * folderListManager in step with them. UpdateDialogInfo splits the tab-separated message and
 * creates an entry through CreateFolderListManager on the create status. For a dialog it already
 * knows, it records the status and then acts on it: registering the current folder, moving or
 * resizing the folder list, rebuilding on a URL, showing a move result, or removing the entry.
 * Much of the follow-up work is posted as WM_COMMAND messages instead of being done inline. The
 * remaining methods look up and add per-program settings and match folder paths against folder
 * groups.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace f_footmark
{
	/*
	 * フックDLLからの通知 (WM_COPYDATA "FF_DLL" + 以下のデータ) のレイアウト
	 *
	 * タブ区切りの11項目 (数値は10進数、全項目を常に送る。未使用の文字列は空、ハンドルは0)
	 *   0 ステータス         DIALOG_STATUS_*
	 *   1 hDialog            ファイル選択ダイアログ (監視対象のキー)
	 *   2 hProgramWnd        プログラムのメインウィンドウ
	 *   3 hFileName          ファイル名入力コントロール (0:不明)
	 *   4 hFolderListBase    ダイアログ内のフォルダリストのベースウィンドウ (0:フォルダリストを単独表示)
	 *   5 プログラムの種類   PRG_TYPE_*
	 *   6 64bitプログラム    1:64bit 0:32bit
	 *   7 プログラムのパス
	 *   8 メインウィンドウのクラス名
	 *   9 メインウィンドウのタイトル
	 *  10 値                 0作成/1OK/12表示/13フォルダ変更/14アクティブ:ダイアログの現在フォルダ
	 *                        20URL/21URL取得:取得したURL  30/31移動結果:移動先フォルダ
	 *                        41ファイル名入力:入力中のファイル名  その他:空
	 */
	public partial class frmFolderList
	{
		private const int DLL_FIELD_COUNT = 11;

		#region フックDLLからの通知処理
		/// <summary>
		/// フックDLLからのダイアログ情報で監視対象を更新する
		/// </summary>
		/// <param name="hWnd">自ウィンドウのハンドル</param>
		/// <param name="sMessage">"FF_DLL"以降の通知データ</param>
		/// <returns>true:更新した false:通知データ不正・監視対象外</returns>
		public bool UpdateDialogInfo(IntPtr hWnd, string sMessage)
		{
			try
			{
				// Trailing null characters from the copied buffer are removed before splitting, so
				// they do not end up in the last field. Fields beyond the eleventh are ignored,
				// and fewer than eleven rejects the message.
				string[] sField = sMessage.TrimEnd('\0').Split('\t');
				if (sField.Length < DLL_FIELD_COUNT)
				{
					return false;
				}
				// A non-numeric field throws and is caught below, returning false. In a 32-bit
				// process, a handle value outside the IntPtr range throws an OverflowException and
				// ends the same way.
				int nStatus = int.Parse(sField[0]);
				IntPtr hDialog = (IntPtr)long.Parse(sField[1]);
				string sValue = sField[10];

				int nPos = SearchFolderListWnd(folderListManager, hDialog, IntPtr.Zero, IntPtr.Zero);
				// A repeated create for a dialog already being watched returns true without
				// touching its entry.
				if (nStatus == DIALOG_STATUS_CREATE)
				{
					// 登録済みのダイアログは何もしない
					return (nPos >= 0) || CreateFolderListManager(hWnd, sField);
				}
				// Dialogs of excluded programs are never added by CreateFolderListManager, so
				// every later notification for them ends here.
				if (nPos < 0)
				{
					// 監視対象外 (除外プログラムなど)
					return false;
				}

				// Status and update time are stored before the switch, so even a status with no
				// case below is recorded.
				folderListManager[nPos].nDialogStatus = nStatus;
				folderListManager[nPos].dtUpdateTime = DateTime.Now;
				frmFolderListParts fParts = folderListManager[nPos].fFolderListParts;
				switch (nStatus)
				{
					case DIALOG_STATUS_OK:
					case DIALOG_STATUS_FOLDER_CHANGE:
						// An empty value keeps the previous current folder instead of clearing it.
						if (sValue.Length > 0)
						{
							folderListManager[nPos].sCurrentFolder = sValue;
						}
						// Only the OK status can take the Office path: either the program type
						// lies in the Office–Outlook range or no folder was sent. FOLDER_CHANGE
						// always registers directly, reusing the previous folder when none was
						// sent.
						if (nStatus == DIALOG_STATUS_OK && ((folderListManager[nPos].nProgramType >= PRG_TYPE_OFFICE && folderListManager[nPos].nProgramType <= PRG_TYPE_OUTLOOK) || sValue.Length == 0))
						{
							// Officeのダイアログはフォルダが取得できないので開いたファイルから登録する
							StartOfficeRegist(nPos);
						}
						else
						{
							RegistDialogFolder(hWnd, nPos);
						}
						break;
					case DIALOG_STATUS_POPUP:
					case DIALOG_STATUS_ACTIVE:
					case DIALOG_STATUS_DLG_SIZE:
						// 前面になったダイアログを、アクティブ状態を戻す先 (WM_COMMAND 14) とする
						if (nStatus != DIALOG_STATUS_DLG_SIZE) hActiveWindow = hDialog;
						// ダイアログの位置に合わせてフォルダリストを移動
						if (fParts != null)
						{
							// The command id tells the form whether to resize or move, and
							// hFolderListBase is passed as the last argument.
							clsWinAPI.PostMessage(fParts.Handle, clsWinAPI.WM_COMMAND, (uint)(nStatus == DIALOG_STATUS_DLG_SIZE ? IDM_DIALOG_SIZE : IDM_DIALOG_MOVE), folderListManager[nPos].hFolderListBase);
						}
						break;
					case DIALOG_STATUS_URL:
					case DIALOG_STATUS_GET_URL:
						// The pending-request flag is cleared on any URL reply. A rebuild happens
						// only for programs set to GET_URL_YES: a GET_URL reply always rebuilds,
						// while a plain URL notice rebuilds only when the URL differs. sUrlString
						// starts as "" at creation, so CompareTo always has a string to call on.
						folderListManager[nPos].bGetUrlFlag = false;
						if (folderListManager[nPos].nGetUrl == Program.GET_URL_YES && (nStatus == DIALOG_STATUS_GET_URL || folderListManager[nPos].sUrlString.CompareTo(sValue) != 0))
						{
							// URLが変わったらフォルダリストを再作成
							folderListManager[nPos].sUrlString = sValue;
							if (fParts != null)
							{
								// True only when the rebuild was triggered by a GET_URL reply.
								fParts.bCheckUrlFlag = (nStatus == DIALOG_STATUS_GET_URL);
								clsWinAPI.PostMessage(fParts.Handle, clsWinAPI.WM_COMMAND, (uint)IDM_FLW_PARTS_INIT, folderListManager[nPos].hFolderListBase);
							}
						}
						break;
					case DIALOG_STATUS_MOVE_SUCCESS:
					case DIALOG_STATUS_MOVE_ERROR:
						if (fParts != null)
						{
							fParts.StatusBarLabel.Text = sValue + (nStatus == DIALOG_STATUS_MOVE_SUCCESS ? " に移動しました" : " への移動に失敗しました");
						}
						break;
					case DIALOG_STATUS_DLG_FILENAME_WND:
						// Field 3 is parsed again here because this status carries the current
						// file-name control handle.
						folderListManager[nPos].hFileName = (IntPtr)long.Parse(sField[3]);
						folderListManager[nPos].sInputFileName = sValue;
						break;
					case DIALOG_STATUS_DESTROY:
						// After removal, nPos no longer refers to this dialog, so nothing after
						// the switch uses it.
						RemoveFolderListManager(nPos);
						break;
				}
				return true;
			}
			catch (Exception)
			{
				new StackTrace();
				return false;
			}
		}
		#endregion

		#region 監視対象の登録
		/// <summary>
		/// 作成されたダイアログを監視対象に登録し、フォルダリストを作成する
		/// </summary>
		bool CreateFolderListManager(IntPtr hWnd, string[] sField)
		{
			IntPtr hDialog = (IntPtr)long.Parse(sField[1]);
			// An empty program path is replaced by Program.NO_PATH_MODULE, so lookup and
			// registration always have a key.
			string sProgramPath = (sField[7].Length > 0) ? sField[7] : Program.NO_PATH_MODULE;

			// When the program is not found, RegistProgramSetting inserts it at index 0 and
			// returns 0, so nSetting then points to the new entry. IDM_SETTING is posted every
			// time a program is added.
			int nSetting = SearchProgramSetting(sProgramPath);
			if (nSetting < 0)
			{
				// 未登録のプログラムは設定の先頭に登録する
				nSetting = RegistProgramSetting(sProgramPath, sField[8], sField[9]);
				if (Program.settingData.ProgramSetting[nSetting].bIgnore)
				{
					// 無効なプログラムとして登録したことを通知
					clsWinAPI.PostMessage(hWnd, clsWinAPI.WM_COMMAND, (uint)IDM_ENABLE_PROGRAM, hDialog);
				}
				// DLLへプログラム設定を反映
				clsWinAPI.PostMessage(hWnd, clsWinAPI.WM_COMMAND, (uint)IDM_SETTING, IntPtr.Zero);
			}
			Program.ProgramSetting ps = Program.settingData.ProgramSetting[nSetting];
			// An ignored program returns true although no entry is added. UpdateDialogInfo
			// therefore counts the create as handled, and it rejects every later notification for
			// that dialog.
			if (ps.bIgnore)
			{
				// 除外プログラムはフォルダリストを表示しない
				return true;
			}
			Program.settingData.ProgramSetting[nSetting].dtLastUseTime = DateTime.Now;

			FolderListManager flm = new FolderListManager();
			flm.hDialog = hDialog;
			flm.hProgramWnd = (IntPtr)long.Parse(sField[2]);
			flm.hFileName = (IntPtr)long.Parse(sField[3]);
			flm.hFolderListBase = (IntPtr)long.Parse(sField[4]);
			flm.nProgramType = int.Parse(sField[5]);
			flm.b64bitProgram = (sField[6].CompareTo("1") == 0);
			flm.sProgramPath = sProgramPath;
			flm.sCurrentFolder = sField[10];
			flm.sUrlString = "";
			flm.sInputFileName = "";
			flm.nGetUrl = ps.nGetUrl;
			flm.bUrlRuleCheck = Program.settingData.bUrlRuleCheck;
			flm.nListFilterPos = ps.nFilterSelectIndex;
			flm.nSortColumn = ps.nSortColumn;
			flm.nFolderGroupType = ps.nFolderGroupType;
			flm.nGroupSort = ps.nGroupSort;
			flm.dtPrgBeforeDate = ps.dtLastUseTime;
			flm.dtDialogPopupTime = DateTime.Now;
			flm.dtUpdateTime = DateTime.Now;
			flm.nDialogStatus = DIALOG_STATUS_CREATE;

			flm.fFolderListParts = new frmFolderListParts();
			flm.fFolderListParts.bSortAsc = ps.bSortAsc;
			flm.fFolderListParts.bFolderGroupView = ps.bFolderGroupView;
			flm.fFolderListParts.nGroupSort = ps.nGroupSort;
			flm.fFolderListParts.bNoResize = ps.bNoResize;
			flm.fFolderListParts.bGetUrlProgram = (ps.nGetUrl == Program.GET_URL_YES);
			flm.fFolderListParts.Size = new System.Drawing.Size(Program.settingData.nWidth, Program.settingData.nHeight);
			// Reading Handle forces the form's window to be created, so a valid handle is stored
			// before messages are posted to it.
			flm.hFolderListParts = flm.fFolderListParts.Handle;

			// The entry is stored before the init message is posted, so the form's handler can
			// already find it.
			Array.Resize<FolderListManager>(ref folderListManager, folderListManager.Length + 1);
			folderListManager[folderListManager.Length - 1] = flm;

			// フォルダリストの初期化と自動表示
			clsWinAPI.PostMessage(flm.hFolderListParts, clsWinAPI.WM_COMMAND, (uint)IDM_FLW_PARTS_INIT, flm.hFolderListBase);
			if (Program.settingData.bOpenAutoList)
			{
				flm.fFolderListParts.bFormShow = true;
				// The +1 keeps the interval above zero, which Timer requires: an nIntervalTime of
				// 5 gives 501 ms and 0 gives 1 ms.
				flm.fFolderListParts.timerFolderList.Interval = ps.nIntervalTime * 100 + 1;
				flm.fFolderListParts.timerFolderList.Enabled = true;
			}
			// The flag is set on the array element because flm is a struct copy, and changing flm
			// now would not reach the stored entry.
			if (flm.nGetUrl == Program.GET_URL_YES)
			{
				// ブラウザにURL取得を要求
				folderListManager[folderListManager.Length - 1].bGetUrlFlag = true;
				clsWinAPI.PostMessage(hWnd, clsWinAPI.WM_COMMAND, (uint)IDM_REQUEST_URL, hDialog);
			}

			// ダイアログ状態監視開始
			timerActiveCheck.Interval = 200;
			// The 200 ms check timer is set and enabled again for each new dialog.
			timerActiveCheck.Enabled = true;
			return true;
		}

		/// <summary>
		/// プログラム設定の位置を検索する (-1:未登録)
		/// </summary>
		static int SearchProgramSetting(string sProgramPath)
		{
			for (int i = 0; i < Program.settingData.ProgramSetting.Length; i++)
			{
				// Both sides are upper-cased, so "C:\App\A.EXE" matches "c:\app\a.exe". The first
				// match in list order wins.
				if (Program.settingData.ProgramSetting[i].sProgramPath.ToUpper().CompareTo(sProgramPath.ToUpper()) == 0)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// 新しいプログラムを初期設定でプログラム設定の先頭に登録する
		/// </summary>
		static int RegistProgramSetting(string sProgramPath, string sClassName, string sProgramTitle)
		{
			Program.ProgramSetting psNew = new Program.ProgramSetting();
			psNew.sProgramPath = sProgramPath;
			psNew.sClassName = sClassName;
			psNew.sProgramTitle = sProgramTitle;
			psNew.nIntervalTime = Program.settingData.nIntervalTime;
			psNew.nSortColumn = -1;
			psNew.bSortAsc = true;
			psNew.bFolderGroupView = true;
			psNew.bIgnore = Program.settingData.bInitProgramIgnore;
			psNew.nGetUrl = Program.settingData.bInitGetUrl ? Program.GET_URL_YES : Program.GET_URL_NO;
			// 既知のブラウザはURL取得の初期値に従う
			string sFileName = Path.GetFileName(sProgramPath).ToUpper();
			for (int i = 0; i < Program.defaultProgramUrl.Length; i++)
			{
				// The file name is compared case-insensitively, but the window class name must
				// match exactly. Table entries with a null name are skipped.
				if (Program.defaultProgramUrl[i].sProgramName != null && Program.defaultProgramUrl[i].sProgramName.ToUpper().CompareTo(sFileName) == 0 &&
					Program.defaultProgramUrl[i].sClassName.CompareTo(sClassName) == 0)
				{
					psNew.nGetUrl = Program.defaultProgramUrl[i].nGetUrl;
					break;
				}
			}
			psNew.dtRegistTime = DateTime.Now;
			psNew.dtLastUseTime = DateTime.Now;

			// The new entry goes first and the old ones move down one place. Once the list is at
			// PROGRAM_SETTING_MAX, the last old entry no longer fits and is dropped. The fixed
			// return of 0 is the new entry's position.
			Program.ProgramSetting[] psList = new Program.ProgramSetting[Math.Min(Program.settingData.ProgramSetting.Length + 1, Program.PROGRAM_SETTING_MAX)];
			psList[0] = psNew;
			Array.Copy(Program.settingData.ProgramSetting, 0, psList, 1, psList.Length - 1);
			Program.settingData.ProgramSetting = psList;
			return 0;
		}
		#endregion

		#region 監視対象の削除
		/// <summary>
		/// 閉じたダイアログを監視対象から外し、フォルダリストを破棄する
		/// </summary>
		static void RemoveFolderListManager(int nPos)
		{
			if (folderListManager[nPos].fFolderListParts != null)
			{
				if (folderListManager[nPos].hFolderListBase != IntPtr.Zero)
				{
					clsWinAPI.SetParent(folderListManager[nPos].fFolderListParts.Handle, IntPtr.Zero);
				}
				folderListManager[nPos].fFolderListParts.Hide();
				// bCloseDialog is set before Close, so the form's close handling already sees it
				// as true.
				folderListManager[nPos].fFolderListParts.bCloseDialog = true;
				folderListManager[nPos].fFolderListParts.Close();
				folderListManager[nPos].fFolderListParts.Dispose();
				folderListManager[nPos].fFolderListParts = null;
			}
			// Later entries shift down one place and keep their order. Their positions drop by
			// one, so any index held elsewhere for them no longer matches.
			for (int i = nPos; i < folderListManager.Length - 1; i++)
			{
				folderListManager[i] = folderListManager[i + 1];
			}
			Array.Resize<FolderListManager>(ref folderListManager, folderListManager.Length - 1);
		}
		#endregion

		#region 履歴登録
		/// <summary>
		/// ダイアログの現在フォルダを履歴に登録する (WM_COMMAND 7)
		/// </summary>
		void RegistDialogFolder(IntPtr hWnd, int nPos)
		{
			// The shared slot gets a copy of the entry with a fresh update time, and the live
			// entry in folderListManager is left as it is.
			folderListManagerRegist = folderListManager[nPos];
			folderListManagerRegist.dtUpdateTime = DateTime.Now;
			// 登録情報は1件分なので、続く通知で上書きされないよう直ちに処理する
			Message msgRegist = Message.Create(hWnd, (int)clsWinAPI.WM_COMMAND, (IntPtr)IDM_REGIST_FOLDER, IntPtr.Zero);
			WndProc(ref msgRegist);
		}

		/// <summary>
		/// Office系ダイアログの登録スレッドを開始する
		/// </summary>
		static void StartOfficeRegist(int nPos)
		{
			// A running registration thread is aborted before folderListManagerRegist is replaced,
			// so it does not read the slot while it changes. The background flag lets the process
			// exit without waiting for the thread.
			if (threadOfficeRegist != null && threadOfficeRegist.IsAlive)
			{
				threadOfficeRegist.Abort();
			}
			folderListManagerRegist = folderListManager[nPos];
			folderListManagerRegist.dtUpdateTime = DateTime.Now;
			threadOfficeRegist = new Thread(new ThreadStart(ProcOfficeRegistThread));
			threadOfficeRegist.IsBackground = true;
			threadOfficeRegist.Start();
		}
		#endregion

		#region フォルダグループ
		/// <summary>
		/// ドライブ文字ごとのフォルダグループを作成する
		/// </summary>
		public static void CreateFolderGroupDriveLetter(ref SelectFolderGroupList[] sfgDriveLetter)
		{
			try
			{
				string[] sDrives = Environment.GetLogicalDrives();
				// The array is resized to the drive count, so entries from an earlier call are
				// replaced or dropped. A root such as "C:\" gets base length 3 with subfolder
				// matching on.
				Array.Resize<SelectFolderGroupList>(ref sfgDriveLetter, sDrives.Length);
				for (int i = 0; i < sDrives.Length; i++)
				{
					sfgDriveLetter[i] = new SelectFolderGroupList();
					sfgDriveLetter[i].sGroupHeader = "ドライブ " + sDrives[i];
					sfgDriveLetter[i].nIconIndex = -1;
					sfgDriveLetter[i].sBasePathUpper = sDrives[i].ToUpper();
					sfgDriveLetter[i].bBaseSubfolder = true;
					sfgDriveLetter[i].nBasePathLen = sDrives[i].Length;
					sfgDriveLetter[i].sBaseUrl = "";
				}
			}
			catch (Exception)
			{
				new StackTrace();
			}
		}

		/// <summary>
		/// フォルダが属するフォルダグループ設定の位置を返す (-1:なし)
		/// </summary>
		public static int GetFolderGroupPos(string sFolderPath)
		{
			try
			{
				// The first match in settings order wins. Only the group path is upper-cased here,
				// because IsFolderGroupMatch upper-cases the folder itself.
				for (int i = 0; i < Program.settingData.FolderGroupList.Length; i++)
				{
					if (IsFolderGroupMatch(sFolderPath, Program.settingData.FolderGroupList[i].sGroupPath.ToUpper(), Program.settingData.FolderGroupList[i].bSubFolder))
					{
						return i;
					}
				}
			}
			catch (Exception)
			{
				new StackTrace();
			}
			return -1;
		}

		/// <summary>
		/// フォルダが属する一覧のグループ位置を返す (どれにも属さなければ最後の「その他」)
		/// </summary>
		static int SearchFolderGroupPos(string sFolderPath, SelectFolderGroupList[] sfGroup)
		{
			for (int i = 0; i < sfGroup.Length; i++)
			{
				// Groups with a zero base length are skipped. A folder that matches none gets the
				// last index, and an empty array gives -1.
				if (sfGroup[i].nBasePathLen > 0 && IsFolderGroupMatch(sFolderPath, sfGroup[i].sBasePathUpper, sfGroup[i].bBaseSubfolder))
				{
					return i;
				}
			}
			return sfGroup.Length - 1;
		}

		/// <summary>
		/// フォルダがグループのパスと一致するか (下位フォルダを含む場合はその配下も一致)
		/// </summary>
		static bool IsFolderGroupMatch(string sFolderPath, string sBasePathUpper, bool bSubFolder)
		{
			if (sBasePathUpper.Length == 0)
			{
				return false;
			}
			// Trailing separators are trimmed from both sides, so "c:\data\" equals base
			// "C:\DATA". For a subfolder, the character after the base must be a separator:
			// "C:\DATA\X" matches while "C:\DATA2" does not. The base must already be upper case.
			string sFolder = sFolderPath.ToUpper().TrimEnd('\\', '/');
			string sBase = sBasePathUpper.TrimEnd('\\', '/');
			if (sFolder.CompareTo(sBase) == 0)
			{
				return true;
			}
			return bSubFolder && sFolder.Length > sBase.Length && sFolder.StartsWith(sBase, StringComparison.Ordinal) &&
				(sFolder[sBase.Length] == '\\' || sFolder[sBase.Length] == '/');
		}
		#endregion
	}
}
