/*
 * Exercises the folder list form frmFolderListParts through xUnit: its context menus, key
 * handling, toolbar layout, search box, view switching and the static thumbnail and icon helpers
 * on frmFolderList. Most tests start from CreateList, which resets the shared static settings,
 * links one FolderListManager entry and one cache entry to a freshly shown form, and returns it.
 * Each test overwrites these statics, so no test depends on what an earlier one left. Private
 * handlers and fields are reached by reflection. Waits pump the message loop with
 * Application.DoEvents and short sleeps, so posted messages and the list-building thread can
 * finish before an assertion.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace f_footmark.Tests
{
	/// <summary>
	/// The "forms" collection keeps xUnit from running these tests in parallel with each other,
	/// which matters because they all share static fields on Program, frmFolderList and MainForm.
	/// </summary>
	[Collection("forms")]
	public class ListTests
	{
		// 設定を初期化し、フォルダ一覧を表示して管理情報に登録する (履歴は存在しないフォルダ)
		static frmFolderListParts CreateList(int nGetUrl)
		{
			// The settings are reset to defaults first and then passed through CheckSettingData,
			// in that order, before any test-specific value is set.
			Program.InitSettingData(ref Program.settingData);
			Program.CheckSettingData(ref Program.settingData);
			frmFolderListParts f = new frmFolderListParts();
			// Fields of the new element are assigned straight after allocation, so
			// FolderListManager must be a value type; index 0 is the only manager entry, and it
			// points at this form.
			frmFolderList.folderListManager = new FolderListManager[1];
			frmFolderList.folderListManager[0].fFolderListParts = f;
			frmFolderList.folderListManager[0].sProgramPath = "/bin/prog";
			frmFolderList.folderListManager[0].nGetUrl = nGetUrl;
			frmFolderList.folderListManager[0].bUrlRuleCheckEnable = true;
			frmFolderList.cacheFolderList = new frmFolderList.CacheFolderList[1];
			frmFolderList.SelectFolderList[] sfl = new frmFolderList.SelectFolderList[3];
			for (int i = 0; i < sfl.Length; i++)
			{
				// The paths under /nonexistent make every selected row report the "invalid folder"
				// message that the tests assert on.
				sfl[i].sFolder = "/nonexistent/f" + i;
				sfl[i].sItemTitle = "f" + i;
				// Rows are added in the same order as sfl, so with ascending sort row i shows
				// sfl[i].
				f.lstFolderList.Items.Add("f" + i);
			}
			frmFolderList.cacheFolderList[0].sflData = sfl;
			// The favourites hold only the third entry, so "f2" is the only folder item in the
			// favourites menu.
			frmFolderList.cacheFolderList[0].sflFavorite = new frmFolderList.SelectFolderList[] { sfl[2] };
			// nCachePos 0 selects the single cache entry above. With bSortAsc true, row index
			// equals data index; the hotkey test flips this.
			f.nCachePos = 0;
			f.bSortAsc = true;
			// Showing the form creates the handle that UpdateContextMenu and the WndProc messages
			// are given.
			f.Show();
			return f;
		}

		/// <summary>
		/// Depth-first search through nested drop-downs for the first ToolStripMenuItem whose Text
		/// matches exactly, including the "&amp;" mnemonic. Separators and other item types are
		/// skipped. It returns null when nothing matches, so the caller's PerformClick then throws.
		/// </summary>
		static ToolStripMenuItem FindItem(ToolStripItemCollection items, string sText)
		{
			foreach (ToolStripItem item in items)
			{
				ToolStripMenuItem tsmi = item as ToolStripMenuItem;
				if (tsmi == null) continue;
				if (tsmi.Text == sText) return tsmi;
				ToolStripMenuItem sub = FindItem(tsmi.DropDownItems, sText);
				if (sub != null) return sub;
			}
			return null;
		}

		[Fact]
		public void MenusCarryCommandsThatMenuCommandProcRuns()
		{
			frmFolderListParts f = CreateList(1);
			frmContextMenu cm = f.fContextMenu;
			cm.UpdateContextMenu((int)ContextMenuGroup.Main, f.Handle);

			// 表示切替: クリックで切り替わり、作り直したメニューのチェックに反映される
			bool bStatus = f.bViewStatusLabel;
			FindItem(cm.contextMenuMain.Items, "ステータスバー(&B)").PerformClick();
			Assert.Equal(!bStatus, f.bViewStatusLabel);
			Assert.Equal(!bStatus, FindItem(cm.contextMenuMain.Items, "ステータスバー(&B)").Checked);

			// URLを取得するプログラムの絞り込みは4項目、タグはコンボボックスの位置
			Assert.Equal("3", FindItem(cm.contextMenuMain.Items, "全て表示(&A)").Tag);

			// ダイアログ履歴・お気に入りはタグでフォルダを指し、存在しないフォルダは無効と表示
			FindItem(cm.contextMenuMain.Items, "f1").PerformClick();
			// The message is the folder path followed by a fixed suffix, so each assertion checks
			// which sfl entry the click resolved to.
			Assert.Equal("/nonexistent/f1 は無効なフォルダです", f.StatusBarLabel.Text);
			// The favourites menu is built only for the Favorite group, so it must be updated
			// before "f2" can be found in contextMenuToolbarFavorite.
			cm.UpdateContextMenu((int)ContextMenuGroup.Favorite, f.Handle);
			FindItem(cm.contextMenuToolbarFavorite.Items, "f2").PerformClick();
			Assert.Equal("/nonexistent/f2 は無効なフォルダです", f.StatusBarLabel.Text);

			// エクスプローラのフォルダがなければ選べない「(なし)」だけ
			cm.UpdateContextMenu((int)ContextMenuGroup.Exploler, f.Handle);
			Assert.Single(cm.contextMenuToolbarExploler.Items);
			Assert.False(cm.contextMenuToolbarExploler.Items[0].Enabled);
			f.Hide();
		}

		[Fact]
		public void ItemMenuCopiesThePathAndDeletesTheFolderFromTheHistory()
		{
			// 履歴3件から一覧を作り、2行目の項目メニュー「パスとしてコピー」「履歴から削除」(確認は OK)
			frmFolderListParts f = CreateList(0);
			// With an empty URL string and no cache entries, UpdateFolderList has nothing cached
			// and must build the rows from FolderHistory.
			frmFolderList.folderListManager[0].sUrlString = "";
			frmFolderList.cacheFolderList = new frmFolderList.CacheFolderList[0];
			Program.settingData.FolderHistory = new Program.FolderHistory[3];
			for (int i = 0; i < 3; i++)
			{
				Program.settingData.FolderHistory[i].sProgramPath = "/bin/prog";
				Program.settingData.FolderHistory[i].sFolder = "/tmp/x/f" + i;
				// Each entry is one minute older than the previous one, so f0 is the newest; the
				// later assertions show that row 1 holds f1.
				Program.settingData.FolderHistory[i].dtUpdateTime = DateTime.Now.AddMinutes(-i);
				Program.settingData.FolderHistory[i].sUrl = "";
			}
			// Polls up to 300 times at 10 ms, about 3 s, while pumping messages. It counts
			// VirtualListSize in virtual mode and Items.Count otherwise, and returns the result of
			// the final comparison.
			Func<int, bool> rowsAre = n =>
			{
				for (int i = 0; i < 300 && (f.lstFolderList.VirtualMode ? f.lstFolderList.VirtualListSize : f.lstFolderList.Items.Count) != n; i++)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(10);
				}
				return (f.lstFolderList.VirtualMode ? f.lstFolderList.VirtualListSize : f.lstFolderList.Items.Count) == n;
			};
			f.UpdateFolderList(f.Handle);
			Assert.True(rowsAre(3));
			// The item menu acts on the focused row, so row 1 (f1) is the one copied and deleted.
			f.lstFolderList.FocusedItem = f.lstFolderList.Items[1];
			f.fContextMenu.UpdateContextMenu((int)ContextMenuGroup.Main, f.Handle);
			FindItem(f.fContextMenu.contextMenuItem.Items, "パスとしてコピー(&A)").PerformClick();
			Assert.Equal("/tmp/x/f1", Clipboard.GetText());

			// A Windows Forms timer ticks on the UI thread while the modal confirmation pumps
			// messages, so it can answer the box with OK; PerformClick below does not return until
			// that happens.
			Timer tAnswer = new Timer();
			tAnswer.Interval = 50;
			tAnswer.Tick += (s, e) =>
			{
				foreach (Form fm in Application.OpenForms)
				{
					// Only the first message box found is answered on each tick.
					if (fm.GetType().Name == "MessageBoxForm") { fm.DialogResult = DialogResult.OK; return; }
				}
			};
			tAnswer.Start();
			FindItem(f.fContextMenu.contextMenuItem.Items, "履歴から削除(&D)...").PerformClick();
			tAnswer.Stop();
			Assert.Equal(2, Program.settingData.FolderHistory.Length);
			// Removing index 1 shifts f2 down into index 1, leaving 2 entries.
			Assert.Equal("/tmp/x/f2", Program.settingData.FolderHistory[1].sFolder);
			Assert.True(rowsAre(2));
			f.Hide();
		}

		// 一覧でキーを離した (KeyUp) ときのキー割り当て処理
		static void PressKey(frmFolderListParts f, Keys keys)
		{
			// Calls the private KeyUp handler directly with the form as sender, so modifier
			// combinations reach the key-assignment lookup without real keyboard input.
			typeof(frmFolderListParts).GetMethod("frmFolderListParts_KeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, new KeyEventArgs(keys) });
		}

		[Fact]
		public void HotkeysSelectRowsAndMoveTheDialog()
		{
			frmFolderListParts f = CreateList(0);
			// Fills settingData.KeyAssign with the assignments that the KeyUp handler looks up.
			Program.RegistKeyAssign(ref Program.settingData.KeyAssign);
			Action<Keys> press = k => PressKey(f, k);

			// Ctrl+2 selects the second row (index 1), and selecting it reports f1 as invalid.
			press(Keys.Control | Keys.D2);
			Assert.Equal(1, f.lstFolderList.FocusedItem.Index);
			Assert.Equal("/nonexistent/f1 は無効なフォルダです", f.StatusBarLabel.Text);
			// 次選択は末尾で止まる
			press(Keys.Control | Keys.F6);
			press(Keys.Control | Keys.F6);
			Assert.Equal(2, f.lstFolderList.FocusedItem.Index);
			// 降順表示では行と履歴が逆順
			f.bSortAsc = false;
			press(Keys.Control | Keys.F5);
			Assert.Equal("/nonexistent/f1 は無効なフォルダです", f.StatusBarLabel.Text);
			press(Keys.Control | Keys.D1);
			Assert.Equal("/nonexistent/f2 は無効なフォルダです", f.StatusBarLabel.Text);
			// 割り当てのないキー・修飾キー違いは何もしない
			press(Keys.D3);
			Assert.Equal(0, f.lstFolderList.FocusedItem.Index);
			f.Hide();
		}

		[Fact]
		public void ThumbnailsComeFromFolderJpgOrPicturesInTheFolder()
		{
			Program.InitSettingData(ref Program.settingData);
			// The thumbnail size is 64 and the thumbnail cache starts empty, so SearchIconCache
			// cannot return a cached position until one is added below.
			Program.settingData.nThumbSize = 64;
			Program.cacheThumbImage = new Program.CacheThumbImage[0];
			// A GUID in "N" format gives a unique temporary folder, which the finally block
			// deletes recursively.
			string sDir = Path.Combine(Path.GetTempPath(), "fflist_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(sDir);
			try
			{
				int nPos;
				bool bJpg;
				Icon ico;
				// 画像のないフォルダ・存在しないフォルダは対象外
				Assert.False(frmFolderList.SearchIconCache(sDir, out nPos, out bJpg));
				Assert.False(frmFolderList.SearchIconCache(sDir + "_none", out nPos, out bJpg));
				// フォルダ内画像は nThumbPicture が 0 なら使わない、1/4 なら使う
				using (Bitmap bmp = new Bitmap(40, 20)) { bmp.Save(Path.Combine(sDir, "a.png"), ImageFormat.Png); }
				Program.settingData.nThumbPicture = Program.THUMB_PICTURE_NONE;
				Assert.False(frmFolderList.SearchIconCache(sDir, out nPos, out bJpg));
				Assert.False(frmFolderList.CreateThumbIcon(sDir, false, out ico));
				Program.settingData.nThumbPicture = Program.THUMB_PICTURE_4;
				Assert.True(frmFolderList.SearchIconCache(sDir, out nPos, out bJpg));
				Assert.False(bJpg);
				// A position of -1 means the folder has a usable picture but no cache entry for
				// it.
				Assert.Equal(-1, nPos);
				Assert.True(frmFolderList.CreateThumbIcon(sDir, bJpg, out ico));
				// The icon is produced at nThumbSize, 64 pixels, regardless of the 40x20 source.
				Assert.Equal(64, ico.Width);
				// folder.jpg があればそれを使い、同じ日付のキャッシュ登録があればその位置
				using (Bitmap bmp = new Bitmap(100, 50)) { bmp.Save(Path.Combine(sDir, "folder.jpg"), ImageFormat.Jpeg); }
				Assert.True(frmFolderList.SearchIconCache(sDir, out nPos, out bJpg));
				// Once folder.jpg exists, it is reported (bJpg true) even though a.png is still in
				// the folder.
				Assert.True(bJpg);
				Assert.True(frmFolderList.CreateThumbIcon(sDir, bJpg, out ico));
				frmFolderList.imageThumbIcon.Images.Add(ico);
				// The cache entry matches the folder path, the size of 64 and the last write time
				// of folder.jpg. nListPos is the index just added to imageThumbIcon.
				Program.cacheThumbImage = new Program.CacheThumbImage[1];
				Program.cacheThumbImage[0].sFolderPath = sDir;
				Program.cacheThumbImage[0].nListPos = frmFolderList.imageThumbIcon.Images.Count - 1;
				Program.cacheThumbImage[0].nSize = 64;
				Program.cacheThumbImage[0].dtFileDate = File.GetLastWriteTime(Path.Combine(sDir, "folder.jpg"));
				Assert.True(frmFolderList.SearchIconCache(sDir, out nPos, out bJpg));
				Assert.Equal(Program.cacheThumbImage[0].nListPos, nPos);
				// サイズ変更後のキャッシュは使わない
				Program.settingData.nThumbSize = 96;
				// The picture is still found, but the cached entry has nSize 64 against the new
				// 96, so the position falls back to -1.
				Assert.True(frmFolderList.SearchIconCache(sDir, out nPos, out bJpg));
				Assert.Equal(-1, nPos);
			}
			finally
			{
				Directory.Delete(sDir, true);
			}
		}

		[Fact]
		public void IconListsStayAligned()
		{
			Program.InitSettingData(ref Program.settingData);
			Program.CheckSettingData(ref Program.settingData);
			// 起動時のアイコンリスト作成: サムネイルが作れれば3つのリストの位置が揃う
			Assert.True((bool)typeof(frmFolderList).GetMethod("InitIconList", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
			// Equal counts mean a single index refers to the same folder in the small, large and
			// thumbnail lists.
			Assert.Equal(frmFolderList.imageSmallIcon.Images.Count, frmFolderList.imageThumbIcon.Images.Count);
			Assert.Equal(frmFolderList.imageSmallIcon.Images.Count, frmFolderList.imageLargeIcon.Images.Count);
		}

		[Fact]
		public void ProgramInfoFromTheListMenuShowsTheProgramAndFollowsTheStatusBar()
		{
			// 一覧のメニュー「プログラム情報(&I)...」(ShowProgramInfo) で開き、表示中はステータスバーの変更が状態欄に反映される
			frmFolderListParts f = CreateList(0);
			// The registration count of 7 and the status text "A" are what txtValue[4] and
			// txtValue[6] must show.
			frmFolderList.folderListManager[0].nPrgRegistCount = 7;
			f.StatusBarLabel.Text = "A";
			// 情報ウィンドウへの SendMessage (WM_COMMAND 1) は Windows の代役 stubs/fflaunch.exe の配送処理が届ける
			Type tHost = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fflaunch.exe")).GetType("FFLaunch");
			MethodInfo miSetDispatch = tHost.GetMethod("ffstub_set_dispatch", BindingFlags.NonPublic | BindingFlags.Static);
			Delegate dispatch = Delegate.CreateDelegate(tHost.GetNestedType("Disp", BindingFlags.NonPublic), tHost.GetMethod("Dispatch", BindingFlags.NonPublic | BindingFlags.Static));
			miSetDispatch.Invoke(null, new object[] { dispatch });
			try
			{
				f.MenuCommandProc("プログラム情報(&I)...", "");
			}
			finally
			{
				// The callback is cleared in finally, so later tests never route messages through
				// it, even if the menu command throws.
				miSetDispatch.Invoke(null, new object[] { null });
			}
			// txtValue is a private array on frmProgramInfo: index 0 holds the program path, 4 the
			// registration count and 6 the status text.
			TextBox[] txt = (TextBox[])typeof(frmProgramInfo).GetField("txtValue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MainForm.fProgramInfo);
			Assert.True(MainForm.fProgramInfo.Visible);
			Assert.Equal("/bin/prog", txt[0].Text);
			Assert.Equal("7", txt[4].Text);
			Assert.Equal("A", txt[6].Text);
			f.StatusBarLabel.Text = "B";
			// Waits up to 100 × 10 ms for the information window to pick up the new status bar
			// text.
			for (int i = 0; i < 100 && txt[6].Text != "B"; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
			Assert.Equal("B", txt[6].Text);
			MainForm.fProgramInfo.Hide();
			f.Hide();
		}

		[Fact]
		public void ViewChangeDropsTheGroupsOfTheGroupedList()
		{
			// グループ表示から一覧 (仮想モード) へ、続けて詳細へ: 前のグループは残らず、詳細表示になる
			frmFolderListParts f = CreateList(0);
			// A group is added by hand to stand for a grouped list before switching views.
			f.lstFolderList.Groups.Add(new ListViewGroup("g"));
			f.MenuCommandProc("一覧(&L)", "");
			Assert.Empty(f.lstFolderList.Groups);
			f.MenuCommandProc("詳細(&D)", "");
			Assert.Equal(View.Details, f.lstFolderList.View);
			f.Hide();
		}

		[Fact]
		public void SearchWordNarrowsTheListFromTheCachedRows()
		{
			// 履歴3件から検索語句なしの一覧を作り、検索ボックスへの入力 (TextChanged) で絞り込む
			// (先に他のテストの一覧作成スレッドを終わらせる)
			for (int i = 0; i < 30; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
			frmFolderListParts f = CreateList(0);
			// The manager gets this form's handle, so the list-building work has a window to
			// report to.
			frmFolderList.folderListManager[0].hFolderListParts = f.Handle;
			frmFolderList.folderListManager[0].sUrlString = "";
			frmFolderList.cacheFolderList = new frmFolderList.CacheFolderList[0];
			// Two of the three paths contain "work", which sets the expected row counts below.
			string[] sFolders = { "/tmp/x/work/docs", "/tmp/x/work/src", "/tmp/x/pics" };
			Program.settingData.FolderHistory = new Program.FolderHistory[sFolders.Length];
			for (int i = 0; i < sFolders.Length; i++)
			{
				Program.settingData.FolderHistory[i].sProgramPath = "/bin/prog";
				Program.settingData.FolderHistory[i].sFolder = sFolders[i];
				Program.settingData.FolderHistory[i].dtUpdateTime = DateTime.Now.AddMinutes(-i);
				Program.settingData.FolderHistory[i].sUrl = "";
			}
			BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
			Func<int> rows = () => f.lstFolderList.VirtualMode ? f.lstFolderList.VirtualListSize : f.lstFolderList.Items.Count;
			// 一覧作成スレッドが終わり、行数が揃うまで待つ
			Action<string, int> search = (sWord, nRows) => {
				f.toolStripComboSearchWord.Text = sWord;
				// Loops at least 20 times, then until the row count matches and the private
				// threadFolderList is null or finished, up to 500 × 10 ms.
				for (int i = 0; i < 500 && (i < 20 || rows() != nRows || typeof(frmFolderListParts).GetField("threadFolderList", bf).GetValue(f) is System.Threading.Thread t && t.IsAlive); i++)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(10);
				}
				Assert.Equal(nRows, rows());
			};
			f.UpdateFolderList(f.Handle);
			search("", 3);
			// The number of cache entries is taken after the unfiltered list is built, as the
			// baseline for the count check below.
			int nCache = frmFolderList.cacheFolderList.Length;
			// 長い語句は短い語句のキャッシュ行から抜き出す (履歴は読み直さない、大文字小文字を区別しない)
			Program.settingData.FolderHistory[2].sFolder = "/tmp/x/work/new";
			search("WORK", 2);
			// Only "/tmp/x/work/src" contains "work/s" when case is ignored, so one row remains.
			search("WORK/S", 1);
			Assert.Equal("/tmp/x/work/src", frmFolderList.cacheFolderList[f.nCachePos].sflData[0].sFolder);
			Assert.Equal("検索語句 WORK/S に該当するフォルダが1件あります", f.StatusBarLabel.Text);
			// Each of the two new search words added one cache entry.
			Assert.Equal(nCache + 2, frmFolderList.cacheFolderList.Length);
			// 検索ボックスは検索バーの幅に収まり、隠れない
			f.Width = 700;
			Assert.Equal(ToolStripItemPlacement.Main, f.toolStripComboSearchWord.Placement);
			f.Hide();
		}

		[Fact]
		public void SettingUpdateRebuildsTheOpenListsToolbar()
		{
			// 設定変更 (IDM_SETTING_UPDATE) で開いているフォルダリストのツールバーも設定のボタン構成になる
			frmFolderListParts f = CreateList(0);
			// Helper that reads a private instance field of the form by name.
			Func<string, object> field = sName => typeof(frmFolderListParts).GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
			ToolStrip tsMain = (ToolStrip)field("toolStripMain");
			Assert.True(tsMain.Items.Contains((ToolStripItem)field("toolStripSort")));
			// Only the filter and close buttons remain, so the sort button must disappear after
			// the update.
			Program.settingData.nToolbarButton = new int[] { Program.TOOLBAR_ID_FILTER, Program.TOOLBAR_ID_CLOSE };
			// 0x0111 is WM_COMMAND. Calling WndProc directly handles the message synchronously,
			// before the assertions.
			object[] args = { Message.Create(f.Handle, 0x0111, (IntPtr)frmFolderList.IDM_SETTING_UPDATE, IntPtr.Zero) };
			typeof(frmFolderListParts).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, args);
			Assert.False(tsMain.Items.Contains((ToolStripItem)field("toolStripSort")));
			Assert.True(tsMain.Items.Contains((ToolStripItem)field("toolStripClose")));
			// 作り直した絞込みコンボはツールバーの上に表示されたまま
			Assert.Same(tsMain, ((ToolStripComboBox)field("toolStripComboFilter")).Control.Parent);
			f.Hide();
		}

		[Fact]
		public void ToolbarButtonsStayLeftOfTheSearchBar()
		{
			// 既定のボタン構成: 500px では検索ボックスをボタンに畳み、800px では長いURLもタイトルの幅に収め、
			// 設定・ヘルプは表示されたまま検索バーに重ならない
			frmFolderListParts f = CreateList(1);
			frmFolderList.folderListManager[0].hFolderListParts = f.Handle;
			// A 200-character URL tests that a long title does not push the buttons to the right.
			frmFolderList.folderListManager[0].sUrlString = "http://example.com/" + new string('a', 200);
			Func<string, object> field = sName => typeof(frmFolderListParts).GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
			ToolStrip tsMain = (ToolStrip)field("toolStripMain"), tsSearch = (ToolStrip)field("toolStripSearch");
			foreach (int nWidth in new int[] { 500, 800 })
			{
				f.Width = nWidth;
				foreach (string sName in new string[] { "toolStripSetting", "toolStripHelp" })
				{
					ToolStripItem item = (ToolStripItem)field(sName);
					Assert.Equal(ToolStripItemPlacement.Main, item.Placement);
					// Both sides are in the form's client coordinates, and the message names the
					// item and width that failed.
					Assert.True(tsMain.Left + item.Bounds.Right <= tsSearch.Left, sName + " " + nWidth);
				}
			}
			Assert.Equal(frmFolderList.folderListManager[0].sUrlString, ((ToolStripTextBox)field("toolStripTextProgramTitle")).Text);
			f.Hide();
		}

		[Fact]
		public void NewListFollowsTheSavedGroupListOff()
		{
			// 保存された「グループリスト表示」オフ (bGroupListView=False) の新しい一覧: 初期化でグループ一覧を畳む
			frmFolderListParts f = CreateList(0);
			f.bGroupListView = false;
			// The same WM_COMMAND route as a real initialisation message, with bGroupListView
			// already false.
			object[] args = { Message.Create(f.Handle, 0x0111, (IntPtr)frmFolderList.IDM_FLW_PARTS_INIT, IntPtr.Zero) };
			typeof(frmFolderListParts).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, args);
			SplitContainer sc = (SplitContainer)typeof(frmFolderListParts).GetField("splitContainerFolderList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
			Assert.Equal(0, sc.SplitterDistance);
			Assert.True(sc.IsSplitterFixed);
			f.Hide();
		}

		[Fact]
		public void OrganiseFavouritesOpensNoProgramEditor()
		{
			// プログラム設定(&P) の後 (対象プログラムが残る) でも、お気に入りフォルダの整理はプログラム編集画面を開かない
			frmFolderListParts f = CreateList(0);
			Program.settingData.ProgramSetting = new Program.ProgramSetting[1];
			Program.settingData.ProgramSetting[0].sProgramPath = "/bin/prog";
			// Leaves a program path selected, as after the program settings command.
			MainForm.sSettingProgramPath = "/bin/prog";
			// The current settings dialog instance is disposed before the menu command opens it.
			frmSettingDailog.Instance().Dispose();
			bool bEditor = false;
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate {
				foreach (Form fOpen in Application.OpenForms)
				{
					// Any visible program editor is recorded and cancelled, so the test cannot
					// block on it.
					if (fOpen is frmProgramEdit && fOpen.Visible) { bEditor = true; fOpen.DialogResult = DialogResult.Cancel; }
				}
			};
			timer.Start();
			f.MenuCommandProc("お気に入りフォルダの整理(O)...", "");
			// Gives the dialog about 500 ms of pumped messages to appear before the timer stops.
			for (int i = 0; i < 50; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
			timer.Stop();
			Assert.False(bEditor);
			Assert.True(frmSettingDailog.Instance().Visible);
			frmSettingDailog.Instance().Close();
			f.Hide();
		}

		[Fact]
		public void MenuHotkeyOpensTheMenuOnAListNeverRightClicked()
		{
			// メニューのホットキー (Ctrl+Home): 右クリックしていない一覧でも選択項目のメニューが開く
			frmFolderListParts f = CreateList(0);
			frmFolderList.folderListManager[0].hFolderListParts = f.Handle;
			Program.RegistKeyAssign(ref Program.settingData.KeyAssign);
			// Row 1 is only selected: it is neither focused nor right-clicked.
			f.lstFolderList.Items[1].Selected = true;
			PressKey(f, Keys.Control | Keys.Home);
			Assert.True(f.fContextMenu.contextMenuItem.Visible);
			f.fContextMenu.contextMenuItem.Close();
			f.Hide();
		}

		[Fact]
		public void SearchHotkeyOpensThePopupWhenTheBoxIsFoldedIntoTheButton()
		{
			// 検索のホットキー (Ctrl+F3): 500px では検索ボタンと同じく検索ボックスのポップアップを開く
			frmFolderListParts f = CreateList(0);
			frmFolderList.folderListManager[0].hFolderListParts = f.Handle;
			Program.RegistKeyAssign(ref Program.settingData.KeyAssign);
			// At 500 px the search box is folded into a button, so the private popup combo
			// cbSearchWordWnd is the one that opens.
			f.Width = 500;
			ComboBox cbPopup = (ComboBox)typeof(frmFolderListParts).GetField("cbSearchWordWnd", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
			Assert.False(cbPopup.Visible);
			PressKey(f, Keys.Control | Keys.F3);
			Assert.True(cbPopup.Visible);
			f.Hide();
		}

		[Fact]
		public void HoverTooltipIsReusedWhenThePointerReturnsToTheSameItem()
		{
			// 項目 → 空白 → 同じ項目: ツールチップは前のものを使うか、前のものを破棄する (残し続けない)
			frmFolderListParts f = CreateList(0);
			frmFolderList.cacheFolderList[0].sfGroup = new frmFolderList.SelectFolderGroupList[0];
			frmFolderList.cacheFolderList[0].sflData[0].sUrlString = "";
			FieldInfo fiTip = typeof(frmFolderListParts).GetField("toolTipFolderList", BindingFlags.NonPublic | BindingFlags.Instance);
			MethodInfo miMove = typeof(frmFolderListParts).GetMethod("lstFolderList_MouseMove", BindingFlags.NonPublic | BindingFlags.Instance);
			// Moves the pointer to the middle of row 0, then near the bottom of the client area
			// (blank, since only 3 rows exist), then back to row 0.
			Rectangle rc = f.lstFolderList.Items[0].Bounds;
			Action<int, int> move = (x, y) => miMove.Invoke(f, new object[] { f.lstFolderList, new MouseEventArgs(MouseButtons.None, 0, x, y, 0) });
			move(rc.X + 5, rc.Y + rc.Height / 2);
			ToolTip tip = (ToolTip)fiTip.GetValue(f);
			bool bDisposed = false;
			tip.Disposed += (s, e) => bDisposed = true;
			move(rc.X + 5, f.lstFolderList.ClientSize.Height - 2);
			move(rc.X + 5, rc.Y + rc.Height / 2);
			// Passes if the first tooltip was disposed or is still the one in use.
			Assert.True(bDisposed || tip == fiTip.GetValue(f));
			f.Hide();
		}
	}
}
