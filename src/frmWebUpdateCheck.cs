/*
 * Checks a web page for a newer release of the program and reports the result in a dialog that is
 * normally hidden and reused. A five-minute timer checks whether 24 hours have passed since the
 * last check and then calls GetWebUpdateFile. That method may ask the user first, sets the status
 * to accessing and starts an asynchronous download into a temp file. DownloadFileCompleted reads
 * the version from the file's first line, compares it with the settings and decides whether to
 * show the dialog through SetFormPos. State is shared through static fields and
 * Program.settingData. The static methods act on the instance MainForm.fWebUpdateCheck, which must
 * exist before they run.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;

namespace f_footmark
{
	public class frmWebUpdateCheck : Form
	{
		/// <summary>
		/// WParam value of a WM_COMMAND message that makes WndProc turn the timer on or off again
		/// from the current nWebUpdateCheck setting.
		/// </summary>
		public const int IDM_CHANGE_TIMER = 0;

		/// <summary>
		/// Static, so it is created once and shared. Its completion handler stays bound to the
		/// instance whose constructor created it.
		/// </summary>
		private static WebClient downloadClient = null;
		/// <summary>
		/// Temp file path of the current download, set in GetWebUpdateFile and read by the
		/// completion handler.
		/// </summary>
		private static string sWebUpdateCheckHtmlLocal = "";
		private static Uri uriWebUpdateCheckHtml = null;
		public static int nGarbageCollectionCount = 0;

		/// <summary>
		/// Records whether the running check was started by hand, because the asynchronous
		/// completion handler and SetFormPos need it later.
		/// </summary>
		private static bool bManualUpdateCheck = false;

		// /////////////////////////////////////////////////
		// デザイナ用コード

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Ticks every 300000 ms (five minutes). The 24-hour rule is applied inside the tick, not
		/// by the interval.
		/// </summary>
		private System.Windows.Forms.Timer timerWebUpdateCheck;

		// 終了オブジェクトの解放
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// /////////////////////////////////////////////////

		#region Windows フォーム デザイナ生成コード

		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox txtLastVersion;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtNowVersion;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtStatus;
		private System.Windows.Forms.CheckBox checkBoxNextInfo;
		private System.Windows.Forms.Button btnOpenHtml;

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コードの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timerWebUpdateCheck = new System.Windows.Forms.Timer(this.components);
			this.btnClose = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBoxNextInfo = new System.Windows.Forms.CheckBox();
			this.txtStatus = new System.Windows.Forms.TextBox();
			this.txtLastVersion = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtNowVersion = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnOpenHtml = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			//
			// timerWebUpdateCheck
			//
			this.timerWebUpdateCheck.Interval = 300000;
			this.timerWebUpdateCheck.Tick += new System.EventHandler(this.timerWebUpdateCheck_Tick);
			//
			// btnClose
			//
			this.btnClose.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(320, 163);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(74, 28);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "閉じる(&C)";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			//
			// groupBox1
			//
			this.groupBox1.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right))));
			this.groupBox1.Controls.Add(this.checkBoxNextInfo);
			this.groupBox1.Controls.Add(this.txtStatus);
			this.groupBox1.Controls.Add(this.txtLastVersion);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.txtNowVersion);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(382, 141);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "インターネットから最新版のチェック";
			//
			// checkBoxNextInfo
			//
			this.checkBoxNextInfo.AutoSize = true;
			this.checkBoxNextInfo.Location = new System.Drawing.Point(20, 108);
			this.checkBoxNextInfo.Name = "checkBoxNextInfo";
			this.checkBoxNextInfo.Size = new System.Drawing.Size(204, 16);
			this.checkBoxNextInfo.TabIndex = 4;
			this.checkBoxNextInfo.Text = "次のバージョンアップまで通知しない(&N)";
			this.checkBoxNextInfo.UseVisualStyleBackColor = true;
			this.checkBoxNextInfo.CheckedChanged += new System.EventHandler(this.checkBoxNextInfo_CheckedChanged);
			//
			// txtStatus
			//
			this.txtStatus.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right))));
			this.txtStatus.Location = new System.Drawing.Point(20, 77);
			this.txtStatus.Name = "txtStatus";
			this.txtStatus.ReadOnly = true;
			this.txtStatus.Size = new System.Drawing.Size(338, 19);
			this.txtStatus.TabIndex = 2;
			this.txtStatus.TabStop = false;
			//
			// txtLastVersion
			//
			this.txtLastVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtLastVersion.Location = new System.Drawing.Point(106, 50);
			this.txtLastVersion.Name = "txtLastVersion";
			this.txtLastVersion.ReadOnly = true;
			this.txtLastVersion.Size = new System.Drawing.Size(190, 12);
			this.txtLastVersion.TabIndex = 1;
			this.txtLastVersion.TabStop = false;
			this.txtLastVersion.Text = "Ver.0.00";
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(18, 50);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(84, 12);
			this.label2.TabIndex = 7;
			this.label2.Text = "最新のバージョン";
			//
			// txtNowVersion
			//
			this.txtNowVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtNowVersion.Location = new System.Drawing.Point(106, 26);
			this.txtNowVersion.Name = "txtNowVersion";
			this.txtNowVersion.ReadOnly = true;
			this.txtNowVersion.Size = new System.Drawing.Size(190, 12);
			this.txtNowVersion.TabIndex = 0;
			this.txtNowVersion.TabStop = false;
			this.txtNowVersion.Text = "Ver.0.00";
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(18, 26);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 12);
			this.label1.TabIndex = 5;
			this.label1.Text = "現在のバージョン";
			//
			// btnOpenHtml
			//
			this.btnOpenHtml.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnOpenHtml.Enabled = false;
			this.btnOpenHtml.Location = new System.Drawing.Point(192, 163);
			this.btnOpenHtml.Name = "btnOpenHtml";
			this.btnOpenHtml.Size = new System.Drawing.Size(122, 28);
			this.btnOpenHtml.TabIndex = 0;
			this.btnOpenHtml.Text = "ダウンロード(&D)";
			this.btnOpenHtml.UseVisualStyleBackColor = true;
			this.btnOpenHtml.Click += new System.EventHandler(this.btnOpenHtml_Click);
			//
			// frmWebUpdateCheck
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 12.0F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = btnClose;
			this.ClientSize = new System.Drawing.Size(406, 199);
			this.Controls.Add(this.btnOpenHtml);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmWebUpdateCheck";
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "フォルダの足あと アップデートチェック";
			this.TopMost = true;
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmWebUpdateCheck_HelpButtonClicked);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmWebUpdateCheck_KeyUp);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmWebUpdateCheck_FormClosing);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		// /////////////////////////////////////////////////

		// フォームの作成と削除
		private void frmWebUpdateCheck_HandleCreated(System.Object sender, System.EventArgs e)
		{
			// Keeps MainForm.hWebUpdateCheck in step if the window handle is recreated. As in
			// every handler here, any exception is swallowed.
			try
			{
				MainForm.hWebUpdateCheck = this.Handle;
			}
			catch (Exception )
			{
				System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
			}
		}
		private void frmWebUpdateCheck_HandleDestroyed(System.Object sender, System.EventArgs e)
		{
			try
			{
				// Clears the shared handle so other code does not post messages to a destroyed
				// window.
				MainForm.hWebUpdateCheck = IntPtr.Zero;
			}
			catch (Exception )
			{
				System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
			}
		}

		// コンストラクタ
		public frmWebUpdateCheck()
		{
			// この呼び出しは、Windows フォーム デザイナで必要とされます。
			InitializeComponent();

			try
			{
				// 初期化の実行抑制
				SuspendLayout();

				// 非表示
				this.Hide();

				// Reading this.Handle below forces the handle to be created, so the shared handle
				// is valid before the HandleCreated event is attached.
				this.Icon = MainResource.f_footmark;

				// ウインドウハンドルコールバック
				MainForm.hWebUpdateCheck = this.Handle;
				this.HandleCreated += new System.EventHandler(this.frmWebUpdateCheck_HandleCreated);
				this.HandleDestroyed += new System.EventHandler(this.frmWebUpdateCheck_HandleDestroyed);

				// Any check status other than 3 is reset to 0 at construction.
				if (Program.settingData.nWebCheckStatus != 3)
				{
					Program.settingData.nWebCheckStatus = 0;
				}

				// The check on null keeps a second construction from creating another client or
				// attaching the completion handler twice.
				if (downloadClient == null)
				{
					downloadClient = new WebClient();
					downloadClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(downloadClient_DownloadFileCompleted);
				}

				nGarbageCollectionCount = 0;

				// Setting the last check time 24 hours back makes the first tick, five minutes
				// later, already pass the 24-hour test. In the DONE case, the saved time is kept.
				if (Program.settingData.nWebUpdateCheck == Program.WEB_UPDATE_CHECK_INIT)
				{
					// 起動時(前回実行から24時間以上経過)
					Program.settingData.dtBeforeCheck = DateTime.Now.AddHours(-24);
					timerWebUpdateCheck.Enabled = true;
				}
				else if (Program.settingData.nWebUpdateCheck == Program.WEB_UPDATE_CHECK_DONE)
				{
					// 定期的(24時間毎)にチェック
					timerWebUpdateCheck.Enabled = true;
				}
				else
				{
					timerWebUpdateCheck.Enabled = false;
				}

				// アプリケーション バージョンを１つの double に戻す
				System.Reflection.Assembly assemblyExe = System.Reflection.Assembly.GetExecutingAssembly();
				// Folds the assembly version into one number. For example, version 1.2.3 gives 1 +
				// 0.2 + 0.03 = 1.23, shown as "Ver.1.23". Minor or build values of 10 or more
				// would overlap the next digit.
				double nVer = assemblyExe.GetName().Version.Major + assemblyExe.GetName().Version.Minor / (double) 10 + assemblyExe.GetName().Version.Build / (double) 100;

				Left = (Screen.PrimaryScreen.WorkingArea.Width - Width) / 2;
				Top = (Screen.PrimaryScreen.WorkingArea.Height - Height) / 2;

				txtNowVersion.Text = "Ver." + nVer.ToString("#0.00");
				txtLastVersion.Text = "取得していません";
				txtStatus.Text = "";
				checkBoxNextInfo.Checked = Program.settingData.bWebUpdateNextInfo;

				btnOpenHtml.Enabled = false;
				btnClose.Focus();

				// 初期化の実行再開
				ResumeLayout(false);
			}
			catch (Exception )
			{
				System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
			}
		}

		// フォーム終了前の処理
		private void frmWebUpdateCheck_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			try
			{
				// A user close while the program is still running only hides the form, so the
				// shared instance and its timer stay alive. Any other close saves the checkbox
				// state.
				if (e.CloseReason == CloseReason.UserClosing && !Program.bExitMain)
				{
					// [×]ボタンで閉じた場合
					// システム終了でないので非表示にしてキャンセル
					Hide();
					e.Cancel = true;
					return;
				}

				Program.settingData.bWebUpdateNextInfo = checkBoxNextInfo.Checked;
			}
			catch (Exception )
			{
				System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
			}
		}

		//SendMessage で カスタムメッセージを受け取る
		protected override void WndProc(ref Message msg)
		{
			try
			{
				// The message is passed to the base class first, so normal handling is unchanged.
				// Only a WM_COMMAND whose wParam is IDM_CHANGE_TIMER is acted on afterwards.
				base.WndProc(ref msg);

				if (msg.Msg == clsWinAPI.WM_COMMAND)
				{
					int wParam = (int) msg.WParam;

					if (wParam == IDM_CHANGE_TIMER)
					{
						if (Program.settingData.nWebUpdateCheck == Program.WEB_UPDATE_CHECK_INIT ||
							Program.settingData.nWebUpdateCheck == Program.WEB_UPDATE_CHECK_DONE)
						{
							timerWebUpdateCheck.Enabled = true;
						}
						else
						{
							timerWebUpdateCheck.Enabled = false;
						}
					}
				}
			}
			catch (Exception )
			{
				System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
			}
		}


		private static void SetFormPos()
		{
			try
			{
				// The window is placed only when it is hidden, so a dialog already on screen keeps
				// its position and is just activated.
				if (!MainForm.fWebUpdateCheck.Visible)
				{
					// ダイアログ表示
					clsWinAPI.RECT r;
					if (!bManualUpdateCheck)
					{
						MainForm.fWebUpdateCheck.Left = (Screen.PrimaryScreen.WorkingArea.Width - MainForm.fWebUpdateCheck.Width) / 2;
						MainForm.fWebUpdateCheck.Top = (Screen.PrimaryScreen.WorkingArea.Height - MainForm.fWebUpdateCheck.Height) / 2;
					}
					else
					{
						// A manual check centres the dialog over the settings dialog's window
						// rectangle. An automatic check centres it on the primary screen.
						clsWinAPI.GetWindowRect(MainForm.hSettingDialog, out r);
						MainForm.fWebUpdateCheck.Left = r.left + (r.right - r.left - MainForm.fWebUpdateCheck.Width) / 2;
						MainForm.fWebUpdateCheck.Top = r.top + (r.bottom - r.top - MainForm.fWebUpdateCheck.Height) / 2;
					}

					// Pulls the dialog back so its right or bottom edge stays inside the working
					// area. For example, with a working width of 1920, a 400-pixel-wide form at
					// left 1700 moves to left 1520.
					if (MainForm.fWebUpdateCheck.Left > Screen.PrimaryScreen.WorkingArea.Width - MainForm.fWebUpdateCheck.Width)
					{
						MainForm.fWebUpdateCheck.Left = Screen.PrimaryScreen.WorkingArea.Width - MainForm.fWebUpdateCheck.Width;
					}
					if (MainForm.fWebUpdateCheck.Top > Screen.PrimaryScreen.WorkingArea.Height - MainForm.fWebUpdateCheck.Height)
					{
						MainForm.fWebUpdateCheck.Top = Screen.PrimaryScreen.WorkingArea.Height - MainForm.fWebUpdateCheck.Height;
					}

					MainForm.fWebUpdateCheck.Show();
				}

				MainForm.fWebUpdateCheck.Activate();
			}
			catch (Exception )
			{
				System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
			}
		}

		private void timerWebUpdateCheck_Tick(object sender, System.EventArgs e)
		{
			try
			{
				// タイマー処理
				if (Program.settingData.nWebCheckStatus == Program.WEB_UPD_STATUS_ACCESS)
				{
					// 中断
					if (downloadClient != null)
					{
						downloadClient.CancelAsync();
					}
				}
				else if (Program.settingData.dtBeforeCheck.AddHours(24).CompareTo(DateTime.Now) < 0)
				{
					// 前回実行から24h経過
					timerWebUpdateCheck.Enabled = false;
					GetWebUpdateFile(false);

					if (Program.settingData.nWebUpdateCheck != Program.WEB_UPDATE_CHECK_IGNORE)
					{
						timerWebUpdateCheck.Enabled = true;
					}
				}

				// Once the counter reaches 10, a full collection is forced through
				// GetTotalMemory(true) and the counter restarts at 0.
				if (nGarbageCollectionCount >= 10)
				{
					System.GC.GetTotalMemory(true);
					nGarbageCollectionCount = 0;
				}
			}
			catch (Exception )
			{
				System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
			}
		}

		public static bool GetWebUpdateFile(bool bManualUpdate)
		{
			// myのウエブページよりバージョンチェック
			// 手動でチェックした場合はtrue

			try
			{
				MainForm.fWebUpdateCheck.btnOpenHtml.Enabled = false;

				if (MainForm.fWebUpdateCheck == null)
				{
					return false;
				}
				// Returns false without changes when a download is already in progress.
				if (downloadClient.IsBusy)
				{
					return false;
				}
				bManualUpdateCheck = bManualUpdate;

				// On the first automatic check, the dialog is shown and the user is asked.
				// Answering No sets IGNORE, so the condition below starts no download. Answering
				// Yes keeps INIT, so the download proceeds.
				if (!bManualUpdateCheck && Program.settingData.nWebUpdateCheck == Program.WEB_UPDATE_CHECK_INIT)
				{
					MainForm.fWebUpdateCheck.txtStatus.Text = "アップデートチェックは未実行です";
					SetFormPos();
					DialogResult dlgResult = MessageBox.Show(MainForm.fWebUpdateCheck, "フォルダの足あとの" + System.Environment.NewLine + "アップデートチェックしますか？", "フォルダの足あと", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (dlgResult != DialogResult.Yes)
					{
						Program.settingData.nWebUpdateCheck = Program.WEB_UPDATE_CHECK_IGNORE;
						Program.settingData.nWebCheckStatus = Program.WEB_UPD_STATUS_NONE;
						MainForm.fWebUpdateCheck.Hide();
					}
				}

				if (bManualUpdateCheck || Program.settingData.nWebUpdateCheck == Program.WEB_UPDATE_CHECK_INIT || Program.settingData.nWebUpdateCheck == Program.WEB_UPDATE_CHECK_DONE)
				{
					MainForm.fWebUpdateCheck.txtStatus.Text = "アップデートチェック実行中...";
					MainForm.fWebUpdateCheck.txtStatus.Invalidate();

					sWebUpdateCheckHtmlLocal = Path.GetTempFileName();
					uriWebUpdateCheckHtml = new Uri("http://updates.example/f_footmark/version.html");

					// The status is set to accessing before the download starts, so a timer tick
					// during the transfer can recognise it and cancel it.
					Program.settingData.nWebCheckStatus = Program.WEB_UPD_STATUS_ACCESS;
					downloadClient.DownloadFileAsync(uriWebUpdateCheckHtml, sWebUpdateCheckHtmlLocal);
				}

				// Returns true even when no download was started, for example after the user
				// declined.
				return true;
			}
			catch (Exception )
			{
				System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
				return false;
			}
		}

		private void downloadClient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			try
			{
				if (e.Error != null)
				{
					MainForm.fWebUpdateCheck.txtStatus.Text = "アップデートチェック中にエラーが発生しました";
					// The dialog appears on failure only for a manual check or the first check.
					// The first failure still moves INIT to DONE, so later checks run without
					// asking.
					if (bManualUpdateCheck || Program.settingData.nWebUpdateCheck == Program.WEB_UPDATE_CHECK_INIT)
					{
						MainForm.fWebUpdateCheck.checkBoxNextInfo.Checked = false;
						SetFormPos();
						if (Program.settingData.nWebUpdateCheck == Program.WEB_UPDATE_CHECK_INIT)
						{
							Program.settingData.nWebUpdateCheck = Program.WEB_UPDATE_CHECK_DONE;
						}
					}
					Program.settingData.nWebCheckStatus = Program.WEB_UPD_STATUS_ERROR;
					// Recording the failure time pushes the next automatic attempt 24 hours later.
					Program.settingData.dtBeforeCheck = DateTime.Now;
					if (!bManualUpdateCheck)
					{
						// Counts automatic failures only. The tenth failure in a row switches
						// automatic checking to IGNORE. Any success resets the count.
						Program.settingData.nUpdateCheckFailCount++;
						if (Program.settingData.nUpdateCheckFailCount >= 10)
						{
							Program.settingData.nWebUpdateCheck = Program.WEB_UPDATE_CHECK_IGNORE;
							Program.settingData.nUpdateCheckFailCount = 0;
						}
					}
				}
				else if (e.Cancelled)
				{
					MainForm.fWebUpdateCheck.txtStatus.Text = "アップデートチェックを中断しました";
					if (bManualUpdateCheck || Program.settingData.nWebUpdateCheck == Program.WEB_UPDATE_CHECK_INIT)
					{
						MainForm.fWebUpdateCheck.checkBoxNextInfo.Checked = false;
						SetFormPos();
						if (Program.settingData.nWebUpdateCheck == Program.WEB_UPDATE_CHECK_INIT)
						{
							Program.settingData.nWebUpdateCheck = Program.WEB_UPDATE_CHECK_DONE;
						}
					}
					Program.settingData.nWebCheckStatus = Program.WEB_UPD_STATUS_ERROR;
					Program.settingData.dtBeforeCheck = DateTime.Now;
				}
				else
				{
					Program.settingData.nUpdateCheckFailCount = 0;

					double nNewVer = 0;

					// Only the first line of the downloaded file is read, and the temp file is
					// then deleted.
					StreamReader sr = new StreamReader(sWebUpdateCheckHtmlLocal);
					string strLine = sr.ReadLine();
					sr.Close();
					try
					{
						File.Delete(sWebUpdateCheckHtmlLocal);
					}
					catch (Exception )
					{
						System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
					}

					// The version is taken as six characters starting at index 5, and only from a
					// line longer than 11 characters. If the line is shorter or the text does not
					// parse, nNewVer stays 0 and never counts as newer.
					if (strLine.Length > 11)
					{
						string strVer = strLine.Substring(5, 6);
						double.TryParse(strVer, out nNewVer);
						MainForm.fWebUpdateCheck.txtLastVersion.Text = "Ver." + nNewVer.ToString("#0.00");
					}

					// Raises the last notified version to at least the running version, so the
					// test below never notifies about anything older.
					if (Program.settingData.nLastCheckVersionNumber < Program.settingData.nVersionNumber)
					{
						Program.settingData.nLastCheckVersionNumber = Program.settingData.nVersionNumber;
					}

					if (nNewVer > Program.settingData.nVersionNumber)
					{
						MainForm.fWebUpdateCheck.txtStatus.Text = "ホームページにフォルダの足あとの最新版（Ver." + nNewVer.ToString("#0.00") + "）があります。";
						btnOpenHtml.Enabled = true;
						btnOpenHtml.Focus();
					}
					else
					{
						MainForm.fWebUpdateCheck.txtStatus.Text = "フォルダの足あとは最新版です";
						btnOpenHtml.Enabled = false;
					}

					if (bManualUpdateCheck || Program.settingData.nWebUpdateCheck == Program.WEB_UPDATE_CHECK_INIT)
					{
						Program.settingData.nWebUpdateCheck = Program.WEB_UPDATE_CHECK_DONE;
					}

					// A manual check always shows the dialog. Otherwise, with "don't notify until
					// next version" on, only a version above the last notified one is shown. With
					// it off, a version at least the last notified one and above the running one
					// is shown. For example, with running 1.20, last notified 1.30 and new 1.30,
					// the dialog is shown only when the flag is off.
					if (bManualUpdateCheck || (Program.settingData.bWebUpdateNextInfo && nNewVer > Program.settingData.nLastCheckVersionNumber) || (!Program.settingData.bWebUpdateNextInfo && nNewVer >= Program.settingData.nLastCheckVersionNumber && nNewVer > Program.settingData.nVersionNumber))
					{
						if (!bManualUpdateCheck)
						{
							Program.settingData.bWebUpdateNextInfo = false;    // 次のバージョンアップまで通知しない
						}
						MainForm.fWebUpdateCheck.checkBoxNextInfo.Checked = Program.settingData.bWebUpdateNextInfo;

						// 表示する
						MainForm.fWebUpdateCheck.checkBoxNextInfo.Checked = false;
						SetFormPos();
						// Remembers the version just announced, which the flag test above compares
						// against next time.
						Program.settingData.nLastCheckVersionNumber = nNewVer;
					}

					Program.settingData.dtBeforeCheck = DateTime.Now;
					Program.settingData.nWebCheckStatus = Program.WEB_UPD_STATUS_WAIT;
				}
				// After every outcome, posts WM_COMMAND with wParam 3 to the settings dialog if
				// that window still exists, so it can refresh its display of the status.
				if (MainForm.hSettingDialog != IntPtr.Zero)
				{
					if (clsWinAPI.IsWindow(MainForm.hSettingDialog) != 0)
					{
						clsWinAPI.PostMessage(MainForm.hSettingDialog, clsWinAPI.WM_COMMAND, 3u, 0u);
					}
				}
				// The timer is switched on again after every outcome, whatever the current
				// setting.
				timerWebUpdateCheck.Enabled = true;
			}
			catch (Exception )
			{
				System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
			}
		}

		// 閉じる
		private void btnClose_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				// Saves the checkbox and hides the form instead of closing it, for the same reason
				// as in FormClosing.
				Program.settingData.bWebUpdateNextInfo = checkBoxNextInfo.Checked;
				this.Hide();
			}
			catch (Exception )
			{
				System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
			}
		}

		// 疑問符ボタン
		private void frmWebUpdateCheck_HelpButtonClicked(System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// Cancelling stops the default question-mark help mode. Instead, the main form is
				// asked by WM_COMMAND 100 to open the update-check help topic.
				e.Cancel = true;
				clsWinAPI.PostMessage(MainForm.hMainForm, clsWinAPI.WM_COMMAND, 100, (uint) MainForm.HELP_KEYINDEX_HOWTO_UPDATE_CHECK);
			}
			catch (Exception )
			{
				System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
			}
		}

		// ヘルプキー押下
		private void frmWebUpdateCheck_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if (e.KeyCode == Keys.F1)
				{
					clsWinAPI.PostMessage(MainForm.hMainForm, clsWinAPI.WM_COMMAND, 100, (uint) MainForm.HELP_KEYINDEX_HOWTO_UPDATE_CHECK);
				}
			}
			catch (Exception )
			{
				System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
			}
		}

		// HTMLファイルを開く
		private void btnOpenHtml_Click(object sender, EventArgs e)
		{
			try
			{
				// Hides the dialog, then opens the download page through the system's default
				// handler for the link.
				MainForm.fWebUpdateCheck.Hide();
				System.Diagnostics.Process.Start("http://updates.example/f_footmark.html");
			}
			catch (Exception )
			{
				System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
			}
		}

		// 確認メッセージ表示チェックボックス
		private void checkBoxNextInfo_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// Writes the setting immediately, both when the user clicks and when code sets
				// Checked.
				Program.settingData.bWebUpdateNextInfo = checkBoxNextInfo.Checked;
			}
			catch (Exception )
			{
				System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
			}
		}
	}
}
