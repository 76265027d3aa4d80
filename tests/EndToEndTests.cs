/*
 * End-to-end tests start the built f_footmark.exe under mono through the fflaunch.exe stub, feed
 * it a script of fake windows, hook notifications and key presses, and check the stub's call log
 * plus the settings and history files left in a temporary HOME. Open creates and focuses a dialog
 * and sends its first two notifications, Dll writes one notification line, and Close notifies and
 * then closes the window. Run writes the feed, points the stubs at files under HOME through
 * environment variables, optionally runs a callback while the child lives, and returns the call
 * log. SaveSettings prepares input files and Load reads results back, both through the program's
 * own settings code with XDG_CONFIG_HOME redirected.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace f_footmark.Tests
{
	// 本物のプログラムを fflaunch.exe (stubs/) で子プロセスとして起動し、フックDLLの通知をフィードで再生する
	public class EndToEndTests
	{
		const string EDITOR = "/apps/editor.exe";
		const string BROWSER = "/apps/browser.exe";

		// 一時HOMEとフィードファイルを用意する (sHome/.config が子プロセスの ApplicationData)
		static string NewHome()
		{
			// A unique folder per call keeps tests from reading each other's settings, history or
			// logs.
			string sHome = Path.Combine(Path.GetTempPath(), "ffe2e-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(sHome, ".config"));
			return sHome;
		}

		// フックDLLが送る "FF_DLL" 通知 (copydatax の行、nType はプログラムの種類 PRG_TYPE_*)
		static string Dll(int nStatus, int hDialog, string sProgram, string sValue, int nType = 0, string sClass = "MainClass")
		{
			// Separators are written as the two characters backslash and t, not as real tab
			// characters; the two fields after the handle are the handle minus and plus one, so
			// 5001 gives 5000 and 5002.
			return "copydatax FF_DLL" + nStatus + "\\t" + hDialog + "\\t" + (hDialog - 1) + "\\t" + (hDialog + 1) +
				"\\t0\\t" + nType + "\\t0\\t" + sProgram + "\\t" + sClass + "\\tTitle\\t" + sValue + "\n";
		}

		// ダイアログを作成して前面に出し、フォルダ sFolder を表示した状態にする
		static string Open(int hDialog, string sProgram, string sFolder, int nType = 0, string sClass = "MainClass")
		{
			// The window gets class #32770 and a rectangle and is brought to the foreground before
			// any notification, then statuses 0 and 12 follow with the same folder; the unit tests
			// show status 0 is what registers an unknown program.
			return "fakewin " + hDialog + " #32770 \"開く\" " + sProgram + "\nrect " + hDialog + " 100 80 600 460\nforeground " + hDialog + "\n" +
				Dll(0, hDialog, sProgram, sFolder, nType, sClass) + Dll(12, hDialog, sProgram, sFolder, nType, sClass);
		}

		static string Close(int hDialog, string sProgram)
		{
			// The 99 notification goes out while the fake window still exists, and the close
			// command follows it.
			return Dll(99, hDialog, sProgram, "") + "close " + hDialog + "\n";
		}

		// フィード (最後に quit) を再生してプログラムの終了を待ち、呼び出しログを返す
		static string Run(string sHome, string sFeed, Action<ProcessStartInfo> aWhileRunning = null, bool bStartInHome = false)
		{
			// Both the launcher and the program are taken from the test assembly's own output
			// folder, so the build has to place them there.
			string sDir = Path.GetDirectoryName(new Uri(typeof(Program).Assembly.CodeBase).LocalPath);
			// Every feed ends with a short sleep and quit, so callers add no quit of their own; an
			// empty feed just starts the program and lets it exit.
			File.WriteAllText(Path.Combine(sHome, "feed"), sFeed + "sleep 300\nquit\n");
			ProcessStartInfo psi = new ProcessStartInfo("mono", Path.Combine(sDir, "fflaunch.exe") + " " + Path.Combine(sDir, "f_footmark.exe"));
			// bStartInHome runs the child from the temporary HOME instead of the build folder;
			// SecondStartOpen depends on the default, because it starts fflaunch.exe by a relative
			// name from the same working folder.
			psi.WorkingDirectory = bStartInHome ? sHome : sDir;
			psi.UseShellExecute = false;
			psi.RedirectStandardError = true;
			psi.EnvironmentVariables["HOME"] = sHome;
			// Without XDG_CONFIG_HOME the child's ApplicationData resolves to HOME/.config, the
			// folder Load and SaveSettings point at explicitly.
			psi.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
			psi.EnvironmentVariables["MONO_IOMAP"] = "all";
			psi.EnvironmentVariables["FFSTUB_FEED"] = Path.Combine(sHome, "feed");
			psi.EnvironmentVariables["FFSTUB_CALLLOG"] = Path.Combine(sHome, "call.log");
			psi.EnvironmentVariables["FFSTUB_EXPLORER_LOG"] = Path.Combine(sHome, "explorer.log");
			psi.EnvironmentVariables["FFSTUB_HELP_LOG"] = Path.Combine(sHome, "help.log");
			psi.EnvironmentVariables["MONO_HELP_VIEWER"] = Path.GetFullPath(Path.Combine(sDir, "../../../../stubs/helpviewer"));
			// The stub folder is prepended with a colon, the Unix path separator, so its programs
			// are found before system ones.
			psi.EnvironmentVariables["PATH"] = Path.GetFullPath(Path.Combine(sDir, "../../../../stubs")) + ":" + psi.EnvironmentVariables["PATH"];   // explorer.exe の代役
			using (Process p = Process.Start(psi))
			{
				// Standard error is drained asynchronously before waiting, so a child writing much
				// to it cannot block on a full pipe; the text becomes the failure message.
				Task<string> tErr = p.StandardError.ReadToEndAsync();
				if (aWhileRunning != null)
				{
					// The callback runs on the test thread while the child is alive, and the 90
					// second exit wait starts only after it returns.
					aWhileRunning(psi);
				}
				bool bExited = p.WaitForExit(90000);
				if (!bExited)
				{
					// A child still running after 90 seconds is killed so the test ends, and the
					// assertion below then fails with the captured stderr.
					p.Kill();
				}
				Assert.True(bExited && File.Exists(Path.Combine(sHome, "call.log")), tErr.Result);
			}
			string sLog = File.ReadAllText(Path.Combine(sHome, "call.log"));
			// Every run must reach an EndHook call, so each test checks this on top of its own
			// asserts.
			Assert.Contains("EndHook", sLog);
			return sLog;
		}

		// 子プロセスが保存した設定と履歴をプログラム自身の読込み処理で読み戻す
		static Program.SettingData Load(string sHome)
		{
			// The variable is changed in the test process itself and restored in finally, even
			// when the load assertion fails; restoring a null value removes it again.
			string sSaved = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
			try
			{
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(sHome, ".config"));
				Program.SettingData sd = new Program.SettingData();
				string sErr;
				Assert.True(clsSettingData.Load(ref sd, out sErr), sErr);
				return sd;
			}
			finally
			{
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", sSaved);
			}
		}

		const string WORD = "/apps/Office12/WINWORD.EXE";
		const string POWERPOINT = "/apps/Office12/POWERPNT.EXE";

		// sh -c で実行する (シンボリックリンク = このスタブでのショートカット)
		static void Sh(string sCommand)
		{
			// The command is wrapped in double quotes, so it must contain none itself; a nonzero
			// exit fails the test.
			ProcessStartInfo psi = new ProcessStartInfo("/bin/sh", "-c \"" + sCommand + "\"");
			psi.UseShellExecute = false;
			using (Process p = Process.Start(psi))
			{
				p.WaitForExit();
				Assert.Equal(0, p.ExitCode);
			}
		}

		// 子プロセスの Mono レジストリ (HOME/.mono/registry) に「開く」ダイアログの MRU (OpenSavePidlMRU\*) を新しい順に書く
		// 値はアイテムIDリスト (スタブでは 1項目 = パスの1要素)
		static void WriteOpenSaveMru(string sHome, string[] sFiles)
		{
			string sKey = Path.Combine(sHome, ".mono/registry/CurrentUser/software/microsoft/windows/currentversion/explorer/comdlg32/opensavepidlmru/*");
			Directory.CreateDirectory(sKey);
			string sXml = "<values>";
			// MRUListEx holds one four-byte little-endian index per entry, newest first, then four
			// 0xff bytes; only the low byte is set, so two files give 0,0,0,0, 1,0,0,0,
			// ff,ff,ff,ff.
			byte[] byOrder = new byte[sFiles.Length * 4 + 4];
			for (int i = 0; i < sFiles.Length; i++)
			{
				MemoryStream ms = new MemoryStream();
				// Each path element becomes a two-byte length that counts those two bytes, then
				// its UTF-8 bytes, so slides gets length 8; two zero bytes end the list.
				foreach (string sPart in sFiles[i].Trim('/').Split('/'))
				{
					byte[] byPart = System.Text.Encoding.UTF8.GetBytes(sPart);
					ms.Write(new byte[] { (byte)(byPart.Length + 2), 0 }, 0, 2);
					ms.Write(byPart, 0, byPart.Length);
				}
				ms.Write(new byte[] { 0, 0 }, 0, 2);
				sXml += "<value name=\"" + i + "\" type=\"bytearray\">" + Convert.ToBase64String(ms.ToArray()) + "</value>";
				byOrder[i * 4] = (byte)i;
			}
			byOrder[sFiles.Length * 4] = byOrder[sFiles.Length * 4 + 1] = byOrder[sFiles.Length * 4 + 2] = byOrder[sFiles.Length * 4 + 3] = 0xff;
			File.WriteAllText(Path.Combine(sKey, "values.xml"), sXml + "<value name=\"MRUListEx\" type=\"bytearray\">" + Convert.ToBase64String(byOrder) + "</value></values>");
		}

		[Fact]
		public void OfficeOkRecordsTheFolderOfTheOpenedFile()
		{
			string sHome = NewHome();
			string sRecent = Directory.CreateDirectory(Path.Combine(sHome, ".config/Microsoft/Office/Recent")).FullName;
			// ダイアログ表示より前のショートカットは対象外
			Directory.CreateDirectory(Path.Combine(sHome, "old"));
			File.WriteAllText(Path.Combine(sHome, "old/old.docx"), "");
			// touch -h changes the link's own time, not its target's, putting it an hour before
			// the dialog appears.
			Sh("ln -s " + sHome + "/old/old.docx " + sRecent + "/old.docx.LNK && touch -h -d '1 hour ago' " + sRecent + "/old.docx.LNK");
			string sSlides = Directory.CreateDirectory(Path.Combine(sHome, "slides")).FullName;
			// The newest MRU entry is a different file in a folder that is never created; only the
			// second, talk.pptx, matches the name typed in the PowerPoint dialog.
			WriteOpenSaveMru(sHome, new string[] { sHome + "/other/new.pptx", sSlides + "/talk.pptx" });
			// Word: OK の後に Recent にできたショートカットのファイルのフォルダ
			// PowerPoint (通常のダイアログとして通知): 入力したファイル名と一致する MRU のフォルダ
			string sLog = Run(sHome, Open(5001, WORD, "", frmFolderList.PRG_TYPE_WORD_2007, "OpusApp") + "mark ok\n" + Dll(1, 5001, WORD, "", frmFolderList.PRG_TYPE_WORD_2007, "OpusApp") +
				"sleep 4000\n" + Open(6001, POWERPOINT, "", 0, "PPTFrameClass") + Dll(41, 6001, POWERPOINT, "talk.pptx") + Dll(1, 6001, POWERPOINT, "") + "sleep 1000\n", ShortcutAfterOk);

			// The shortcut made by ShortcutAfterOk after OK was resolved, and Word's entry is
			// recorded in the docs folder of its target.
			Assert.Contains("GetShortCutLinkPath " + sRecent + "/report.docx.LNK " + sHome + "/docs/report.docx\n", sLog);
			Program.FolderHistory[] fh = Load(sHome).FolderHistory;
			// History is newest first: PowerPoint's dialog came later, so its folder is entry 0
			// and Word's is entry 1.
			Assert.Equal(2, fh.Length);
			Assert.Equal(sSlides, fh[0].sFolder);
			Assert.Equal(POWERPOINT, fh[0].sProgramPath);
			Assert.Equal(Path.Combine(sHome, "docs"), fh[1].sFolder);
			Assert.Equal(WORD, fh[1].sProgramPath);
			Directory.Delete(sHome, true);
		}

		// OK (フィードの mark ok) の1秒余り後、Word が開いたファイルのショートカットを Recent に作る
		static void ShortcutAfterOk(ProcessStartInfo psi)
		{
			string sHome = psi.EnvironmentVariables["HOME"];
			// Polls up to 300 times at 100 ms, about 30 seconds, for the feed's mark to reach the
			// call log; if it never appears the loop just ends and the shortcut is made anyway.
			for (int i = 0; i < 300 && !(File.Exists(Path.Combine(sHome, "call.log")) && File.ReadAllText(Path.Combine(sHome, "call.log")).Contains("mark ok")); i++)
			{
				System.Threading.Thread.Sleep(100);
			}
			System.Threading.Thread.Sleep(1200);
			Directory.CreateDirectory(Path.Combine(sHome, "docs"));
			File.WriteAllText(Path.Combine(sHome, "docs/report.docx"), "");
			Sh("ln -s " + sHome + "/docs/report.docx " + sHome + "/.config/Microsoft/Office/Recent/report.docx.LNK");
		}

		[Fact]
		public void On64BitWindowsTheCompanionGetsTheListHandleSettingsAndExit()
		{
			string sHome = NewHome();
			string sLog;
			try
			{
				// 64bit の Windows (GetNativeSystemInfo が x64 を返す)、64bit版の代役は起動を記録する
				Environment.SetEnvironmentVariable("FFSTUB_X64", "1");
				Environment.SetEnvironmentVariable("FFSTUB_X64_LOG", Path.Combine(sHome, "x64.log"));
				// 64bit版のウィンドウが現れてハンドルを求め (20000)、その後に新しいプログラムのダイアログが開く
				// (ログオン時の起動のように、作業フォルダはインストール先ではない)
				sLog = Run(sHome, "fakewin 0x6401 WindowsForms10.Window.8.app.0.x64 " + Program.APP_NAME_64 + "\npost main 0x111 20000 0\nsleep 1500\n" +
					Open(5001, EDITOR, sHome) + "sleep 1000\n", null, true);
			}
			finally
			{
				// Setting null removes them again, so later tests in this process start the child
				// without them.
				Environment.SetEnvironmentVariable("FFSTUB_X64", null);
				Environment.SetEnvironmentVariable("FFSTUB_X64_LOG", null);
			}

			// 起動された
			Assert.True(File.Exists(Path.Combine(sHome, "x64.log")));
			// 20001 でフォルダ一覧ウィンドウ (StartHook に渡したウィンドウ) のハンドルを受け取った
			string sHost = sLog.Substring(sLog.IndexOf("StartHook 0x") + 12).Split('\n')[0];
			Assert.Contains("PostMessage 0x6401 0x111 20001 " + Convert.ToInt64(sHost, 16) + "\n", sLog);
			// プログラム設定 (共通設定と各プログラム) を受け取った
			Assert.Contains("SendMessage 0x6401 0x8000 1 0\n", sLog);
			Assert.Contains("SendMessage 0x6401 0x8000 0 0 shm=" + EDITOR + "\n", sLog);
			// 終了時に 90000 を受け取った
			Assert.Contains("PostMessage 0x6401 0x111 90000 0\n", sLog);
			Directory.Delete(sHome, true);
		}

		[Fact]
		public void OkRecordsTheFolderAndTheNextDialogsHotkeyMovesThere()
		{
			string sHome = NewHome();
			string sWork = Directory.CreateDirectory(Path.Combine(sHome, "work")).FullName;
			string sDocs = Directory.CreateDirectory(Path.Combine(sHome, "docs")).FullName;
			// 2番目へ移動するキーを Alt+2 に割り当てておく (暗号化は既定のまま)
			SaveSettings(sHome, () =>
			{
				// SaveSettings turns encryption off before calling this lambda, so turning it back
				// on here makes the saved file encrypted.
				Program.settingData.bSettingFileCrypt = true;
				for (int i = 0; i < Program.settingData.KeyAssign.Length; i++)
				{
					// Only assignments of key 0x32 with Ctrl move to Alt; the Ctrl+1 assignment
					// used later stays as it is.
					if (Program.settingData.KeyAssign[i].nKeyCode == 0x32 && Program.settingData.KeyAssign[i].nKeyModCode == (int)KeyModEnum.Ctrl)
					{
						Program.settingData.KeyAssign[i].nKeyModCode = (int)KeyModEnum.Alt;
					}
				}
			});
			// The first dialog gets work by status 13, Enter, then docs with OK, so history ends
			// newest first as docs, work; dialog 5011, logged as 0x1393, gets Ctrl+1 and Alt+2,
			// and mark recorded releases SecondStartOpen.
			string sLog = Run(sHome, Open(5001, EDITOR, sHome) +
				Dll(13, 5001, EDITOR, sWork) + "key 0x0d\n" + Dll(1, 5001, EDITOR, sDocs) + Close(5001, EDITOR) +
				Open(5011, EDITOR, sHome) + "sleep 2500\nkey 0x31 ctrl\nkey 0x32 alt\n" + "post main 0x111 100 270\nmark recorded\nsleep 8000\n", SecondStartOpen);

			// 2つ目のダイアログの一覧の1番目 (最新の履歴) へ移動を指示した
			Assert.Contains("SendMessage 0x1393 0x8003 0 0 shm=" + sDocs + "\n", sLog);
			// Alt 付きのキー (WM_SYSKEYUP) で2番目へ移動を指示した
			Assert.Contains("SendMessage 0x1393 0x8003 0 0 shm=" + sWork + "\n", sLog);
			// 終了時に保存された履歴 (暗号化された既定の FolderHistroy.dat)
			Program.FolderHistory[] fh = Load(sHome).FolderHistory;
			// Only the status 13 folder and the OK folder become entries; sHome, sent by Open,
			// does not.
			Assert.Equal(2, fh.Length);
			Assert.Equal(sDocs, fh[0].sFolder);
			Assert.Equal(sWork, fh[1].sFolder);
			Assert.Equal(EDITOR, fh[0].sProgramPath);
			// ヘルプはURLタブの項目 (270) を開くよう求め、ビルドしたヘルプファイルにそのページがあった
			Assert.Contains("f_footmark.chm::/setting_url.htm -> file found, page setting_url.htm found", File.ReadAllText(Path.Combine(sHome, "help.log")));
			// 2つ目の起動 (-OPEN) で常駐中のプログラムが最後のフォルダをエクスプローラで開いた
			Assert.Contains(sDocs, File.ReadAllText(Path.Combine(sHome, "explorer.log")));
			Directory.Delete(sHome, true);
		}

		// 常駐中 (フィードの mark recorded の後) に -OPEN で2つ目を起動し、エクスプローラの記録を待つ
		static void SecondStartOpen(ProcessStartInfo psi)
		{
			string sHome = psi.EnvironmentVariables["HOME"];
			for (int i = 0; i < 300 && !(File.Exists(Path.Combine(sHome, "call.log")) && File.ReadAllText(Path.Combine(sHome, "call.log")).Contains("mark recorded")); i++)
			{
				System.Threading.Thread.Sleep(100);
			}
			// The relative names resolve only because the working folder is copied from the first
			// launch, which is the build folder unless bStartInHome was set.
			ProcessStartInfo psi2 = new ProcessStartInfo("mono", "fflaunch.exe f_footmark.exe -OPEN");
			psi2.WorkingDirectory = psi.WorkingDirectory;
			psi2.UseShellExecute = false;
			// Only these variables are copied, the rest come from the test process, and a separate
			// call2.log keeps the second instance's calls out of the first log.
			foreach (string sKey in new string[] { "HOME", "MONO_IOMAP", "FFSTUB_EXPLORER_LOG" })
			{
				psi2.EnvironmentVariables[sKey] = psi.EnvironmentVariables[sKey];
			}
			psi2.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
			psi2.EnvironmentVariables["FFSTUB_CALLLOG"] = Path.Combine(sHome, "call2.log");
			using (Process p2 = Process.Start(psi2))
			{
				Assert.True(p2.WaitForExit(30000));
			}
			// Waits up to 5 seconds, 50 polls of 100 ms, for the running instance to write the
			// explorer log before Run starts waiting for exit.
			for (int i = 0; i < 50 && !File.Exists(psi.EnvironmentVariables["FFSTUB_EXPLORER_LOG"]); i++)
			{
				System.Threading.Thread.Sleep(100);
			}
		}

		// 一時HOMEに設定をプログラム自身の保存処理で書いておく (暗号化なし)。aEdit は Program.settingData を変える
		static void SaveSettings(string sHome, Action aEdit)
		{
			string sSaved = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
			// The static settings object is swapped out and restored in finally, so the edit
			// cannot leak into other tests in this process.
			Program.SettingData sdSaved = Program.settingData;
			try
			{
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(sHome, ".config"));
				Program.settingData = new Program.SettingData();
				// Defaults and key assignments are filled before aEdit runs, so the lambda can
				// override them, including turning encryption back on.
				Program.InitSettingData(ref Program.settingData);
				Program.RegistKeyAssign(ref Program.settingData.KeyAssign);
				Program.settingData.bSettingFileCrypt = false;
				aEdit();
				Assert.True(clsSettingData.Save(Program.settingData));
			}
			finally
			{
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", sSaved);
				Program.settingData = sdSaved;
			}
		}

		[Fact]
		public void LegacySettingsFileIsMigratedAtStart()
		{
			// 旧形式 (Ver0.96) の SettingData.cfg: Program.Main が SETTING_KEY_* と APP_NAME から組み立てる鍵で暗号化したXML
			string sHome = NewHome();
			string sCfg = Path.Combine(Directory.CreateDirectory(Path.Combine(sHome, ".config", Program.CFGFILE_DIR)).FullName, "SettingData.cfg");
			string sKey = "";
			// Each round appends four characters: one from the end of SETTING_KEY_C, one from the
			// start of SETTING_KEY_A, every second character of APP_NAME counted from its end, and
			// one from the end of SETTING_KEY_D; the length of SETTING_KEY_A sets the number of
			// rounds.
			for (int n = Program.SETTING_KEY_A.Length, i = 0; i < n; i++)
			{
				sKey += "" + Program.SETTING_KEY_C[n - i - 1] + Program.SETTING_KEY_A[i] + Program.APP_NAME[Program.APP_NAME.Length - i * 2 - 1] + Program.SETTING_KEY_D[n - i - 1];
			}
			Program.SettingData sd = new Program.SettingData();
			Program.InitSettingData(ref sd);
			// Version 0.96 marks the file as the old format, and opacity 70 is the value checked
			// afterwards to show the content was carried over.
			sd.nVersionNumber = 0.96;
			sd.nOpacity = 70;
			Assert.NotEqual("", NorriTo.clsControlXml.SaveXmlStruct(sCfg, sd, sKey, true));
			// An empty feed only starts the program and lets it quit, which is all the startup
			// migration needs.
			Run(sHome, "");

			// 起動時に新形式で保存し直し、旧ファイルは _Ver0.96.bak に改名した
			Assert.Equal(70, Load(sHome).nOpacity);
			Assert.False(File.Exists(sCfg));
			Assert.True(File.Exists(sCfg + "_Ver0.96.bak"));
			Directory.Delete(sHome, true);
		}

		[Fact]
		public void SettingsAreBackedUpAtStartOnceADayHasPassed()
		{
			string sHome = NewHome();
			// The last backup is two days old, more than the one day that triggers a backup at
			// start.
			SaveSettings(sHome, () => { Program.settingData.bAutoBackup = true; Program.settingData.dtBeforeBackup = DateTime.Now.AddDays(-2); });
			string sDat = Path.Combine(sHome, ".config", Program.CFGFILE_DIR, "SettingData.dat");
			// Text read before the run is compared with the .bak, showing the backup holds the
			// file as it was at start.
			string sBefore = File.ReadAllText(sDat);
			Run(sHome, "");

			// 起動時の設定と履歴のファイルを .bak に写し、バックアップ日時を今にした
			Assert.Equal(sBefore, File.ReadAllText(sDat + ".bak"));
			Assert.True(File.Exists(Path.Combine(sHome, ".config", Program.CFGFILE_DIR, "FolderHistroy.dat.bak")));
			// The new backup time must lie within the last five minutes.
			Assert.InRange(Load(sHome).dtBeforeBackup, DateTime.Now.AddMinutes(-5), DateTime.Now);
			Directory.Delete(sHome, true);
		}

		[Fact]
		public void BrowserDialogRecordsItsUrlAndTheUrlRuleRanksTheList()
		{
			// URLを取得するブラウザと、URLルール */docs/* を設定しておく
			string sHome = NewHome();
			SaveSettings(sHome, () =>
			{
				// The browser is registered with the title and class that Dll sends by default and
				// with URL fetching on.
				Program.settingData.ProgramSetting = new Program.ProgramSetting[1];
				Program.settingData.ProgramSetting[0].sProgramPath = BROWSER;
				Program.settingData.ProgramSetting[0].sProgramTitle = "Title";
				Program.settingData.ProgramSetting[0].sClassName = "MainClass";
				Program.settingData.ProgramSetting[0].nIntervalTime = 1;
				Program.settingData.ProgramSetting[0].nGetUrl = Program.GET_URL_YES;
				Program.settingData.UrlRule = new Program.UrlRule[1];
				Program.settingData.UrlRule[0].sRuleName = "docs";
				// The pattern matches the docs URLs of A and of the third dialog, but not B's news
				// URL.
				Program.settingData.UrlRule[0].sUrlRuleString = "*/docs/*";
			});
			string sA = Directory.CreateDirectory(Path.Combine(sHome, "a")).FullName;
			string sB = Directory.CreateDirectory(Path.Combine(sHome, "b")).FullName;
			// フックDLLが URL を返し (21)、OK で A (docs のページ)、次に B (別のページ) を記録、3つ目のダイアログで Ctrl+1
			string sLog = Run(sHome, Open(5001, BROWSER, sHome) + Dll(21, 5001, BROWSER, "http://a.example/docs/1") + Dll(1, 5001, BROWSER, sA) + Close(5001, BROWSER) +
				Open(5011, BROWSER, sHome) + Dll(21, 5011, BROWSER, "http://b.example/news") + Dll(1, 5011, BROWSER, sB) + Close(5011, BROWSER) +
				Open(5021, BROWSER, sHome) + Dll(21, 5021, BROWSER, "http://c.example/docs/3") + "sleep 1500\nkey 0x31 ctrl\n");

			// ダイアログごとにURLを求め、履歴にURLとともに記録した
			Assert.Contains("RequestBrowserUrl 0x139d", sLog);
			// 0x139d in the log is dialog 5021, the third one; B was recorded last, so it leads
			// the saved history with its URL, and A's URL stays with the second entry.
			Program.FolderHistory[] fh = Load(sHome).FolderHistory;
			Assert.Equal(sB, fh[0].sFolder);
			Assert.Equal("http://b.example/news", fh[0].sUrl);
			Assert.Equal("http://a.example/docs/1", fh[1].sUrl);
			// 一覧の1番目は新しい B ではなく、URLルールに該当する A
			Assert.Contains("SendMessage 0x139d 0x8003 0 0 shm=" + sA + "\n", sLog);
			Directory.Delete(sHome, true);
		}
	}
}
