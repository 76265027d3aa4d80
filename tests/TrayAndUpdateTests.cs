/*
 * Runs the update check and the tray menu of the program on one dedicated STA thread and checks
 * their results through reflection on private and static fields. Every test body is queued by
 * OnUi, which blocks until it finishes and rethrows any failure on the calling thread. The update
 * tests rebuild the settings and the update form, then point the default web proxy at a local
 * Python script, or at a closed port, and pump completion callbacks with RunCheck until the check
 * status leaves ACCESS. The tray tests build a MainForm, click its static menu items and inspect
 * the opened forms or the log of a fake explorer.exe put first on PATH.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using f_footmark;
using Xunit;

namespace f_footmark.Tests
{
	// 更新チェックとタスクトレイは MainForm の静的なフォームを共有するので、1つずつ実行する
	[Collection("MainForm")]
	public class TrayAndUpdateTests
	{
		/// <summary>
		/// Reaches private and static members alike, since the fields read here are not public and
		/// some of them are static.
		/// </summary>
		const BindingFlags ALL = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

		/// <summary>
		/// Pass null as o for a static field; the cast throws if the field holds another type.
		/// </summary>
		static T Get<T>(Type t, object o, string sName) { return (T) t.GetField(sName, ALL).GetValue(o); }

		// Mono の Windows Forms はウィンドウのメッセージを作成したスレッドで処理するので、
		// 各テスト本体は1本の長寿命スレッドで実行する (MainForm の静的なフォームもそこで作る)
		static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
		/// <summary>
		/// Created lazily by the first OnUi call and then kept for every later test in the process.
		/// </summary>
		static Thread threadUi;

		static void OnUi(Action a)
		{
			// The lock keeps two concurrent first calls from starting two consumer threads.
			lock (queue)
			{
				if (threadUi == null)
				{
					// Runs queued actions one at a time, in order, for the life of the process;
					// IsBackground lets the process exit while it is still waiting.
					threadUi = new Thread(() => { foreach (Action x in queue.GetConsumingEnumerable()) x(); });
					threadUi.IsBackground = true;
					threadUi.SetApartmentState(ApartmentState.STA);
					threadUi.Start();
				}
			}
			Exception ex = null;
			ManualResetEventSlim done = new ManualResetEventSlim();
			// The wrapper records the exception instead of letting it kill the consumer thread,
			// and always signals done so the caller never waits on a failed body.
			queue.Add(() => { try { a(); } catch (Exception e) { ex = e; } finally { done.Set(); } });
			// Gives up after 90 seconds.
			Assert.True(done.Wait(90000), "timeout");
			// Rethrows with the original stack trace so xUnit reports where the body failed.
			if (ex != null) ExceptionDispatchInfo.Capture(ex).Throw();
		}

		static string StubsDir()
		{
			// Walks upward from the test output folder until a folder holding
			// stubs/updateserver.py is found; Path.GetDirectoryName returns null at the root,
			// which ends the loop.
			for (string d = AppDomain.CurrentDomain.BaseDirectory; d != null; d = Path.GetDirectoryName(d))
			{
				if (File.Exists(Path.Combine(d, "stubs", "updateserver.py"))) return Path.Combine(d, "stubs");
			}
			throw new DirectoryNotFoundException("stubs");
		}

		/// <summary>
		/// Starts from the program defaults so earlier tests leave no state behind, and replaces
		/// the global settings object.
		/// </summary>
		static void InitSettings(int nWebUpdateCheck)
		{
			Program.SettingData sd = new Program.SettingData();
			Assert.True(Program.InitSettingData(ref sd));
			sd.nWebUpdateCheck = nWebUpdateCheck;
			Program.settingData = sd;
		}

		// MainForm の静的な更新フォームはメッセージを処理しない別テストのスレッドで作られたことがあるので、
		// このスレッドで新しく (WebClient も新しく) 作る
		static void NewUpdateForm(int nWebUpdateCheck)
		{
			InitSettings(nWebUpdateCheck);
			// Clears the static downloadClient through reflection.
			typeof(frmWebUpdateCheck).GetField("downloadClient", ALL).SetValue(null, null);
			MainForm.fWebUpdateCheck = new frmWebUpdateCheck();
		}

		// 更新サーバーの代役 (updates.example 用の HTTP プロキシ) を空きポートで起動する (60秒で自ら停止)。
		// プログラムの WebClient は既定のプロキシ経由で接続する
		static Process StartServer(string sDir)
		{
			ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + Path.Combine(StubsDir(), "updateserver.py") + "\" --port 0 --timeout 60 --dir \"" + sDir + "\"");
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			Process p = Process.Start(psi);
			// Reads the first line the script prints and parses the port from the sixth character
			// on.
			int nPort = int.Parse(p.StandardOutput.ReadLine().Substring(5));
			// Global for the process, so later web requests also go through this port until a test
			// sets another proxy.
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", nPort);
			return p;
		}

		static string ServeVersion(string sVersion)
		{
			// A fresh folder per call, so concurrent or repeated runs never share version files.
			string sDir = Path.Combine(Path.GetTempPath(), "ffupd" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(sDir, "f_footmark"));
			// Served as f_footmark/version.html with the version after "Ver. ".
			File.WriteAllText(Path.Combine(sDir, "f_footmark", "version.html"), "Ver. " + sVersion + "   f_footmark\r\n<html></html>\r\n");
			return sDir;
		}

		// WebClient の完了通知は呼出し時のコンテキストへ送られる。このコンテキストはテストのスレッドに留める
		// (Mono の Windows Forms のコンテキストは最初に作ったスレッドへ送る)
		class PumpContext : SynchronizationContext
		{
			public readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
			/// <summary>
			/// Only queues the callback; RunCheck runs it later on the test thread.
			/// </summary>
			public override void Post(SendOrPostCallback d, object state) { posted.Enqueue(() => d(state)); }
		}

		static void RunCheck(bool bManual)
		{
			PumpContext ctx = new PumpContext();
			// Installed before GetWebUpdateFile so the WebClient captures this context rather than
			// the Windows Forms one.
			SynchronizationContext.SetSynchronizationContext(ctx);
			Assert.True(frmWebUpdateCheck.GetWebUpdateFile(bManual));
			Stopwatch sw = Stopwatch.StartNew();
			// Stops once the status leaves ACCESS or after 20 seconds; it does not assert on
			// timeout, so callers check the status themselves.
			while (Program.settingData.nWebCheckStatus == Program.WEB_UPD_STATUS_ACCESS && sw.ElapsedMilliseconds < 20000)
			{
				Action a;
				while (ctx.posted.TryDequeue(out a)) a();
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		/// <summary>
		/// Reads the Text of a private control on the current update form.
		/// </summary>
		static string Text(string sField) { return Get<Control>(typeof(frmWebUpdateCheck), MainForm.fWebUpdateCheck, sField).Text; }

		[Fact]
		public void ManualCheckFindsNewerVersionAndOffersDownload()
		{
			OnUi(() =>
			{
				NewUpdateForm(Program.WEB_UPDATE_CHECK_INIT);
				string sDir = ServeVersion("9.99");
				using (Process p = StartServer(sDir))
				{
					try
					{
						RunCheck(true);
						Assert.Equal(Program.WEB_UPD_STATUS_WAIT, Program.settingData.nWebCheckStatus);
						Assert.Equal(Program.WEB_UPDATE_CHECK_DONE, Program.settingData.nWebUpdateCheck);
						Assert.Equal("Ver.9.99", Text("txtLastVersion"));
						Assert.Contains("最新版（Ver.9.99）", Text("txtStatus"));
						Assert.True(Get<Button>(typeof(frmWebUpdateCheck), MainForm.fWebUpdateCheck, "btnOpenHtml").Enabled);
						// The parsed version is compared to three decimal places.
						Assert.Equal(9.99, Program.settingData.nLastCheckVersionNumber, 3);
					}
					finally { p.Kill(); MainForm.fWebUpdateCheck.Hide(); }
				}
			});
		}

		[Fact]
		public void DailyCheckShowsDialogOnlyForVersionNotYetNotified()
		{
			OnUi(() =>
			{
				NewUpdateForm(Program.WEB_UPDATE_CHECK_DONE);
				// Two decimals, so a version of 1.5 is served as "Ver. 1.50", the same as the
				// running program.
				string sNow = Program.settingData.nVersionNumber.ToString("#0.00");
				string sDir = ServeVersion(sNow);
				using (Process p = StartServer(sDir))
				{
					try
					{
						// 同じバージョン: 最新版、ダイアログなし
						RunCheck(false);
						Assert.Equal("フォルダの足あとは最新版です", Text("txtStatus"));
						Assert.False(MainForm.fWebUpdateCheck.Visible);
						Assert.Equal(Program.WEB_UPD_STATUS_WAIT, Program.settingData.nWebCheckStatus);

						// 新しいバージョン: ダイアログ表示
						File.WriteAllText(Path.Combine(sDir, "f_footmark", "version.html"), "Ver. 9.50   \r\n");
						RunCheck(false);
						Assert.True(MainForm.fWebUpdateCheck.Visible);
						MainForm.fWebUpdateCheck.Hide();

						// 「次のバージョンアップまで通知しない」: 通知済みの版では再表示しない
						Program.settingData.bWebUpdateNextInfo = true;
						RunCheck(false);
						// Even when the dialog stays hidden, the download button is still enabled
						// for the newer version.
						Assert.False(MainForm.fWebUpdateCheck.Visible);
						Assert.True(Get<Button>(typeof(frmWebUpdateCheck), MainForm.fWebUpdateCheck, "btnOpenHtml").Enabled);
					}
					finally { p.Kill(); MainForm.fWebUpdateCheck.Hide(); }
				}
			});
		}

		[Fact]
		public void TenFailedDailyChecksInARowSwitchCheckingOff()
		{
			OnUi(() =>
			{
				NewUpdateForm(Program.WEB_UPDATE_CHECK_DONE);
				// Binding to port 0 and stopping at once leaves a port with nothing listening, so
				// every request through this proxy is refused.
				TcpListener l = new TcpListener(IPAddress.Loopback, 0);
				l.Start();
				int nPort = ((IPEndPoint) l.LocalEndpoint).Port;
				l.Stop();
				WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", nPort);
				try
				{
					// 手動チェックの失敗は数えない
					RunCheck(true);
					Assert.Equal(Program.WEB_UPD_STATUS_ERROR, Program.settingData.nWebCheckStatus);
					Assert.Equal(0, Program.settingData.nUpdateCheckFailCount);

					// Starting at 8, the first daily failure makes 9 while checking stays on; the
					// second reaches ten, turns checking to IGNORE and resets the count to 0.
					Program.settingData.nUpdateCheckFailCount = 8;
					RunCheck(false);
					Assert.Equal(9, Program.settingData.nUpdateCheckFailCount);
					Assert.Equal(Program.WEB_UPDATE_CHECK_DONE, Program.settingData.nWebUpdateCheck);
					RunCheck(false);
					Assert.Equal(Program.WEB_UPDATE_CHECK_IGNORE, Program.settingData.nWebUpdateCheck);
					Assert.Equal(0, Program.settingData.nUpdateCheckFailCount);
				}
				finally { MainForm.fWebUpdateCheck.Hide(); }
			});
		}

		[Fact]
		public void AboutDialogFromTheTrayMenuShowsTheProgramVersion()
		{
			OnUi(() =>
			{
				InitSettings(Program.WEB_UPDATE_CHECK_IGNORE);
				MainForm fMain = new MainForm(new string[0]);
				try
				{
					// タスクトレイの「バージョン情報(&A)...」で開く
					Get<ToolStripMenuItem>(typeof(MainForm), null, "menuItemVersion").PerformClick();
					// Looks the dialog up by its form name among the open forms.
					Form f = Application.OpenForms["frmAboutDialog"];
					Assert.True(f.Visible);
					Assert.Equal("Ver.1.47", f.Controls["lblVersion"].Text);
					f.Close();
				}
				finally
				{
					fMain.Dispose();
				}
			});
		}

		[Fact]
		public void SettingsFromTheTrayMenuShowTheSavedSettingsTheFirstTime()
		{
			OnUi(() =>
			{
				InitSettings(Program.WEB_UPDATE_CHECK_IGNORE);
				MainForm fMain = new MainForm(new string[0]);
				try
				{
					// 起動後はじめての「設定(&S)...」でも、設定のツールバーのボタン構成 (と末尾の追加位置) を読み込んで開く
					Get<ToolStripMenuItem>(typeof(MainForm), null, "menuItemSetting").PerformClick();
					Form f = Application.OpenForms["frmSettingDailog"];
					Assert.True(f.Visible);
					// The list holds one more item than the saved button configuration.
					Assert.Equal(Program.settingData.nToolbarButton.Length + 1, Get<ListBox>(typeof(frmSettingDailog), f, "lstToolbarDest").Items.Count);
					Assert.True(Get<Button>(typeof(frmSettingDailog), f, "btnOK").Enabled);
					f.Close();
				}
				finally
				{
					fMain.Dispose();
				}
			});
		}

		[Fact]
		public void TrayMenuListsHistoryAndFavouritesAndOpensThemInExplorer()
		{
			OnUi(() =>
			{
				InitSettings(Program.WEB_UPDATE_CHECK_IGNORE);
				string sBin = Path.Combine(Path.GetTempPath(), "ffexp" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(sBin);
				string sLog = Path.Combine(sBin, "explorer.log");
				// A shell script named explorer.exe that appends its arguments, one call per line,
				// to the log file.
				File.WriteAllText(Path.Combine(sBin, "explorer.exe"), "#!/bin/sh\necho \"$*\" >> '" + sLog + "'\n");
				Process.Start("chmod", "+x " + Path.Combine(sBin, "explorer.exe")).WaitForExit();
				string sPath = Environment.GetEnvironmentVariable("PATH");
				// Prepended with the Unix separator so this folder is searched before the rest of
				// PATH.
				Environment.SetEnvironmentVariable("PATH", sBin + ":" + sPath);

				Program.sLastUseFolder = "/tmp/last";
				Program.sUseFolderHistory = new string[] { "/tmp/hist0", "/tmp/hist1" };
				Program.settingData.FavoriteFolder = new Program.FavoriteFolder[1];
				Program.settingData.FavoriteFolder[0].sFolderPath = "/tmp/fav";
				Program.settingData.FavoriteFolder[0].sFavoriteName = "お気に入りA ";
				Program.settingData.bOpenAutoList = true;
				MainForm fMain = new MainForm(new string[0]);
				try
				{
					ToolStripMenuItem last = Get<ToolStripMenuItem>(typeof(MainForm), null, "menuItemLastFolderOpen");
					ToolStripMenuItem[] hist = Get<ToolStripMenuItem[]>(typeof(MainForm), null, "menuItemExplorerSub");
					ToolStripMenuItem[] fav = Get<ToolStripMenuItem[]>(typeof(MainForm), null, "menuItemFavoriteFolderSub");
					ToolStripMenuItem auto = Get<ToolStripMenuItem>(typeof(MainForm), null, "menuItemAutoPopup");
					Assert.True(last.Available);
					Assert.EndsWith(" を開く(&O)", last.Text);
					Assert.EndsWith(" (&2)", hist[1].Text);
					// Only two history entries exist, so the third slot is hidden.
					Assert.False(hist[2].Available);
					Assert.Equal("お気に入りA (&1)", fav[0].Text);
					Assert.True(auto.Checked);

					auto.PerformClick();
					Assert.False(Program.settingData.bOpenAutoList);
					Assert.False(auto.Checked);

					// 履歴・お気に入りのクリックはエクスプローラで開く
					hist[1].PerformClick();
					fav[0].PerformClick();
					Stopwatch sw = Stopwatch.StartNew();
					while ((!File.Exists(sLog) || File.ReadAllLines(sLog).Length < 2) && sw.ElapsedMilliseconds < 10000) Thread.Sleep(50);
					string sOpened = File.ReadAllText(sLog);
					Assert.Contains(",/tmp/hist1\n", sOpened);
					Assert.Contains(",/tmp/fav\n", sOpened);

					// 履歴がなければ「(なし)」
					Program.sUseFolderHistory = new string[0];
					// Rebuilds the menu from the emptied history so the first slot shows the
					// placeholder with an empty Tag.
					MainForm.UpdateTaskTrayMenu();
					Assert.Equal("(なし)", hist[0].Text);
					Assert.Equal("", hist[0].Tag);
				}
				finally
				{
					// Restores PATH even on failure, because the change applies to the whole
					// process.
					Environment.SetEnvironmentVariable("PATH", sPath);
					fMain.Dispose();
				}
			});
		}
	}
}
