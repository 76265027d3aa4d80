/*
 * Drives the folder list window from WM_COMMAND messages, positions it against its dialog or base
 * window, and runs its timers. WndProc lets the base class handle each message first, then finds
 * this form's manager entry and dispatches on the command id in WParam. SetFolderListPosition
 * computes the bounds and stores them in rectFlwPosition, so that later window-change notices can
 * tell user moves apart from its own. Three timers follow the dialog just after it is shown,
 * auto-open the list, and save a size the user has changed once changes stop. The close and handle
 * events hide the form instead of closing it and keep the manager's stored handle current.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace f_footmark
{
	public partial class frmFolderListParts
	{
		/// <summary>
		/// The custom command id is handled in WndProc as notice that the window was moved or
		/// resized.
		/// </summary>
		public enum WM_USER_COMMAND : uint
		{
			WM_USER_COMMAND_TYPE_CHANGE_WINDOW = 6000
		}

		// ダイアログ表示直後に位置を合わせ直す回数
		const int DIALOG_INIT_COUNT = 5;
		// 最後にダイアログに合わせて配置した位置 (利用者による変更と区別する)
		Rectangle rectFlwPosition = new Rectangle();

		// 表示してもフォーカスは移さない (フォーカス付きは IDM_FLW_SHOW_FOCUS)
		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		#region メッセージ処理
		/// <summary>
		/// フォルダリストへのコマンド処理
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			// Every message reaches the base class before the custom commands are looked at.
			base.WndProc(ref m);
			try
			{
				if (m.Msg != (int)clsWinAPI.WM_COMMAND)
				{
					return;
				}
				// Commands are ignored when this form has no manager entry.
				int nPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, this.Handle);
				if (nPos < 0)
				{
					return;
				}
				switch ((int)m.WParam.ToInt64())
				{
					case frmFolderList.IDM_FLW_PARTS_INIT:
						// フォルダリストの初期化 (URL変更時の再作成を含む)
						if (frmFolderList.folderListManager[nPos].hFolderListBase != IntPtr.Zero)
						{
							// Makes this form a child of the base window when one exists.
							clsWinAPI.SetParent(this.Handle, frmFolderList.folderListManager[nPos].hFolderListBase);
						}
						ApplySetting();
						// 保存されたグループリストの表示状態を反映する
						ViewGroupList(nPos, false);
						SetCtrlFilterItem(frmFolderList.folderListManager[nPos].nListFilterPos, frmFolderList.folderListManager[nPos].nGetUrl);
						SetFolderListPosition(nPos);
						RefreshFolderList();
						// Restarts the settle timer: the count goes back to 0 and it ticks every
						// 100 ms until DIALOG_INIT_COUNT ticks have passed.
						nDialogTimerCount = 0;
						timerDialogInit.Interval = 100;
						timerDialogInit.Enabled = true;
						break;
					case frmFolderList.IDM_FLW_SHOW:
					case frmFolderList.IDM_FLW_SHOW_FOCUS:
						// フォルダリストをダイアログの横に表示
						timerFolderList.Enabled = false;
						SetFolderListPosition(nPos);
						this.Visible = true;
						// Only the focus variant activates, because ShowWithoutActivation keeps a
						// plain show from taking focus.
						if ((int)m.WParam.ToInt64() == frmFolderList.IDM_FLW_SHOW_FOCUS)
						{
							this.Activate();
						}
						break;
					case frmFolderList.IDM_FLW_HIDE:
						timerFolderList.Enabled = false;
						this.Visible = false;
						break;
					case frmFolderList.IDM_DIALOG_MOVE:
					case frmFolderList.IDM_DIALOG_SIZE:
					case frmFolderList.IDM_FLW_BASE_MOVE:
					case frmFolderList.IDM_FLW_BASE_SIZE:
						// ダイアログ・ベースウィンドウの移動やサイズ変更に追従
						SetFolderListPosition(nPos);
						SetWindowLayout();
						break;
					case frmFolderList.IDM_FLW_ACTIVE:
						// 非表示の間に履歴が更新されていたら一覧を作り直す
						if (Program.dtUpdateFolderHistory.CompareTo(dtGetCacheTime) > 0)
						{
							// The list is rebuilt only when the history was updated after
							// dtGetCacheTime, which RefreshFolderList stamps.
							RefreshFolderList();
						}
						break;
					case frmFolderList.IDM_SETTING_UPDATE:
						ApplySetting();
						RegistToolbarButton();
						SetWindowLayout();
						break;
					case frmFolderList.IDM_UPDATE_LIST:
						RefreshFolderList();
						break;
					case frmFolderList.IDM_POPUP_MESSAGE:
						// 非表示の間はステータスをポップアップで知らせる
						if (!this.Visible && StatusBarLabel.Text.Length > 0)
						{
							// The popup is used only while the list is hidden and the status text
							// is not empty.
							MainForm.fPopupMessage.DisplayMessage(StatusBarLabel.Text, frmFolderList.folderListManager[nPos].hDialog,
								frmFolderList.folderListManager[nPos].hFolderListBase, this.Handle, fContextMenu);
						}
						break;
					case (int)WM_USER_COMMAND.WM_USER_COMMAND_TYPE_CHANGE_WINDOW:
						// 利用者が移動・サイズ変更した単独表示のフォルダリストは少し待ってから保存する
						if (this.Bounds == rectFlwPosition)
						{
							// Bounds equal to the last computed position mean
							// SetFolderListPosition caused the change, so nothing is saved.
							break;
						}
						nNewFlwWidth = this.Width;
						nNewFlwHeight = this.Height;
						// Restarting the timer debounces: each change resets the 500 ms wait, so
						// the save runs 500 ms after the last change.
						timerSizeChange.Enabled = false;
						timerSizeChange.Interval = 500;
						timerSizeChange.Enabled = true;
						break;
				}
			}
			catch (Exception)
			{
				new StackTrace();
			}
		}
		#endregion

		#region 表示処理
		/// <summary>
		/// 設定内容をフォルダリストに反映する
		/// </summary>
		private void ApplySetting()
		{
			// nOpacity is a percentage, so 80 becomes 0.8.
			this.Opacity = (double)Program.settingData.nOpacity / 100.0;
			bViewWndTitle = Program.settingData.bViewWndTitle;
			bViewToolbar = Program.settingData.bViewToolbar;
			bViewSearchBox = Program.settingData.bViewSearchBox;
			bViewStatusLabel = Program.settingData.bViewStatusLabel;
			SetCtrlTitle(bViewWndTitle);
		}

		/// <summary>
		/// フォルダ一覧を作り直す
		/// </summary>
		private void RefreshFolderList()
		{
			// The timestamp is set before the rebuild; IDM_FLW_ACTIVE compares it with the history
			// update time.
			dtGetCacheTime = DateTime.Now;
			SetWindowLayout();
			UpdateFolderList(this.Handle);
		}

		/// <summary>
		/// ダイアログ (またはベースウィンドウ) の位置からフォルダリストの位置を決める
		/// </summary>
		private bool SetFolderListPosition(int nPos)
		{
			clsWinAPI.RECT rect;
			// There are three cases: fill the base window, use the saved standalone position, or
			// sit beside the dialog.
			if (frmFolderList.folderListManager[nPos].hFolderListBase != IntPtr.Zero)
			{
				// ベースウィンドウ内いっぱいに表示
				if (clsWinAPI.GetWindowRect(frmFolderList.folderListManager[nPos].hFolderListBase, out rect) == 0)
				{
					return false;
				}
				// As a child window, the origin is (0,0) in the base window and the size is the
				// base window's size.
				this.SetBounds(0, 0, rect.right - rect.left, rect.bottom - rect.top);
				return true;
			}
			if (!bJoinDialog)
			{
				// 前回のウィンドウ位置
				rectFlwPosition = new Rectangle(Program.settingData.nLeft, Program.settingData.nTop, Program.settingData.nWidth, Program.settingData.nHeight);
				// Storing the rectangle lets the window-change check recognise this placement.
				this.Bounds = rectFlwPosition;
				return true;
			}
			// Returns false and leaves the bounds unchanged when the dialog rectangle cannot be
			// read.
			if (clsWinAPI.GetWindowRect(frmFolderList.folderListManager[nPos].hDialog, out rect) == 0)
			{
				return false;
			}
			int nWidth = this.Width;
			int nHeight = this.Height;
			int nLeft, nTop;
			bool bSide = (nJoinPos == Program.JOIN_POS_LEFT || nJoinPos == Program.JOIN_POS_RIGHT);
			// Stretches along the shared edge: a left or right join takes the dialog's height, a
			// top or bottom join its width.
			if (bAdjustDlgSize && !bNoResize)
			{
				// ダイアログの辺の長さに合わせる
				if (bSide)
				{
					nHeight = rect.bottom - rect.top;
				}
				else
				{
					nWidth = rect.right - rect.left;
				}
			}
			// The default case covers bottom and any other value. Example: with the dialog's left
			// edge at 100 and a width of 200, a left join gives nLeft = 100-200 = -100.
			switch (nJoinPos)
			{
				case Program.JOIN_POS_LEFT:
					nLeft = rect.left - nWidth;
					nTop = rect.top;
					break;
				case Program.JOIN_POS_TOP:
					nLeft = rect.left;
					nTop = rect.top - nHeight;
					break;
				case Program.JOIN_POS_RIGHT:
					nLeft = rect.right;
					nTop = rect.top;
					break;
				default:
					nLeft = rect.left;
					nTop = rect.bottom;
					break;
			}
			// User offsets are added after the join position.
			nLeft += nAdjustLeft;
			nTop += nAdjustTop;
			if (bDesktopInside)
			{
				// デスクトップの作業領域内に収める
				Rectangle rcWork = Screen.GetWorkingArea(new Rectangle(nLeft, nTop, nWidth, nHeight));
				// Clamping example: in a 0 to 1920 work area with a width of 300, nLeft 1800
				// becomes 1620, and -100 becomes 0.
				nLeft = Math.Max(rcWork.Left, Math.Min(nLeft, rcWork.Right - nWidth));
				nTop = Math.Max(rcWork.Top, Math.Min(nTop, rcWork.Bottom - nHeight));
			}
			rectFlwPosition = new Rectangle(nLeft, nTop, nWidth, nHeight);
			this.Bounds = rectFlwPosition;
			return true;
		}
		#endregion

		#region フォームイベント
		private void frmFolderListParts_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// ダイアログが閉じた時以外は閉じずに隠す
				if (!bCloseDialog && e.CloseReason == CloseReason.UserClosing)
				{
					// A user close is cancelled and turned into a hide; any other close goes on to
					// cleanup.
					e.Cancel = true;
					bFormShow = false;
					this.Visible = false;
					return;
				}
				// Stops the timers, worker threads and child forms before the form goes away.
				timerFolderList.Enabled = false;
				timerSizeChange.Enabled = false;
				timerDialogInit.Enabled = false;
				if (threadFolderList != null && threadFolderList.IsAlive)
				{
					threadFolderList.Abort();
				}
				if (threadCreateThumbIcon != null && threadCreateThumbIcon.IsAlive)
				{
					threadCreateThumbIcon.Abort();
				}
				if (fGetUrlMessage != null)
				{
					fGetUrlMessage.Close();
					fGetUrlMessage = null;
				}
				if (fContextMenu != null)
				{
					fContextMenu.Close();
				}
			}
			catch (Exception)
			{
				new StackTrace();
			}
		}
		private void frmFolderListParts_HandleCreated(object sender, EventArgs e)
		{
			try
			{
				// ハンドルが作り直されたら管理情報も更新する
				for (int i = 0; i < frmFolderList.folderListManager.Length; i++)
				{
					// A recreated handle has a new value, so every manager entry that points at
					// this form is updated.
					if (frmFolderList.folderListManager[i].fFolderListParts == this)
					{
						frmFolderList.folderListManager[i].hFolderListParts = this.Handle;
					}
				}
				if (fContextMenu != null)
				{
					fContextMenu.hTargetFolderListParts = this.Handle;
				}
			}
			catch (Exception)
			{
				new StackTrace();
			}
		}
		private void frmFolderListParts_HandleDestroyed(object sender, EventArgs e)
		{
			try
			{
				for (int i = 0; i < frmFolderList.folderListManager.Length; i++)
				{
					if (frmFolderList.folderListManager[i].fFolderListParts == this)
					{
						// Clears the stored handle so it is no longer used once destroyed.
						frmFolderList.folderListManager[i].hFolderListParts = IntPtr.Zero;
					}
				}
			}
			catch (Exception)
			{
				new StackTrace();
			}
		}
		#endregion

		#region タイマー
		/// <summary>
		/// ダイアログ表示直後はダイアログの位置が定まらないので数回位置を合わせ直す
		/// </summary>
		private void timerDialogInit_Tick(object sender, EventArgs e)
		{
			try
			{
				// The count rises before the check; the tick that reaches the limit still
				// repositions, so there are 5 placements about 100 ms apart.
				nDialogTimerCount++;
				int nPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, this.Handle);
				if (nPos < 0 || nDialogTimerCount >= DIALOG_INIT_COUNT)
				{
					timerDialogInit.Enabled = false;
				}
				if (nPos >= 0)
				{
					SetFolderListPosition(nPos);
				}
			}
			catch (Exception)
			{
				new StackTrace();
			}
		}
		/// <summary>
		/// 移動表示遅延時間が過ぎたらフォルダリストを自動で開く
		/// </summary>
		private void timerFolderList_Tick(object sender, EventArgs e)
		{
			try
			{
				// The timer is one-shot.
				timerFolderList.Enabled = false;
				int nPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, this.Handle);
				// ダイアログが前面にある時だけ開く (それ以外は状態監視タイマーに任せる)
				if (nPos >= 0 && bFormShow && clsWinAPI.GetForegroundWindow() == frmFolderList.folderListManager[nPos].hDialog)
				{
					// The show is posted to this form, so it goes through WndProc; bOpenActive
					// picks the focus variant.
					clsWinAPI.PostMessage(this.Handle, clsWinAPI.WM_COMMAND,
						(uint)(Program.settingData.bOpenActive ? frmFolderList.IDM_FLW_SHOW_FOCUS : frmFolderList.IDM_FLW_SHOW), IntPtr.Zero);
				}
			}
			catch (Exception)
			{
				new StackTrace();
			}
		}
		/// <summary>
		/// 利用者が変えたフォルダリストの位置・大きさを設定に保存する
		/// </summary>
		private void timerSizeChange_Tick(object sender, EventArgs e)
		{
			try
			{
				timerSizeChange.Enabled = false;
				// Nothing is saved while hidden or while a size is negative.
				if (!this.Visible || nNewFlwWidth < 0 || nNewFlwHeight < 0)
				{
					return;
				}
				Program.settingData.nWidth = nNewFlwWidth;
				Program.settingData.nHeight = nNewFlwHeight;
				// Position is saved only when the list stands alone; when joined it is derived
				// from the dialog.
				if (!bJoinDialog)
				{
					Program.settingData.nLeft = this.Left;
					Program.settingData.nTop = this.Top;
				}
			}
			catch (Exception)
			{
				new StackTrace();
			}
		}
		#endregion
	}
}
