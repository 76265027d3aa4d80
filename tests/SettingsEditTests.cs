/*
 * Exercises the editing parts of the settings dialog, mostly by calling its private event handlers
 * and methods through reflection on the dialog obtained in the constructor. While a handler runs,
 * Answer polls for modal forms and feeds each one a reply. That fills and closes the editor forms,
 * message boxes, icon picker and file dialog the handler opens, and the click is deferred out of
 * the timer tick so nested modal loops can be answered too. Tests then inspect the dialog's
 * working arrays for toolbar buttons, folder groups, URL rules, key assignments and favourites.
 * One test saves with OK and reloads the files to show the edits persist.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using f_footmark;
using Xunit;

namespace f_footmark.Tests
{
    /// <summary>
    /// Shares the collection with SettingsCoreTests, so the two classes never run at the same time
    /// against the static settings and dialog.
    /// </summary>
    [Collection("SettingsDialog")]
    public class SettingsEditTests
    {
        const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        frmSettingDailog dlg;

        /// <summary>
        /// xUnit builds a new instance of this class for each test, so this runs before every test.
        /// </summary>
        public SettingsEditTests()
        {
            // 色付きフォルダ／お気に入りアイコン 8個 (フォルダ一覧が起動時に作るもの)
            if (frmFolderList.nIconFolderIndex.Length < 8 || frmFolderList.nFavoriteIconIndex.Length < 8 ||
                frmFolderList.nIconFolderIndex.Concat(frmFolderList.nFavoriteIconIndex).Max() >= frmFolderList.imageSmallIcon.Images.Count)
            {
                // n is the first index of the appended images; both index arrays point at these
                // same eight images.
                int n = frmFolderList.imageSmallIcon.Images.Count;
                for (int i = 0; i < 8; i++)
                {
                    frmFolderList.imageSmallIcon.Images.Add(new Bitmap(16, 16));
                    frmFolderList.imageLargeIcon.Images.Add(new Bitmap(32, 32));
                    frmFolderList.imageThumbIcon.Images.Add(new Bitmap(frmFolderList.imageThumbIcon.ImageSize.Width, frmFolderList.imageThumbIcon.ImageSize.Height));
                }
                frmFolderList.nIconFolderIndex = Enumerable.Range(n, 8).ToArray();
                frmFolderList.nFavoriteIconIndex = Enumerable.Range(n, 8).ToArray();
            }
            // A null toolbar array means the settings were never initialised in this process.
            if (Program.settingData.nToolbarButton == null) Program.InitSettingData(ref Program.settingData);   // 設定画面は読み込んだ設定で開く
            // This may be a dialog an earlier test left open; tests that need one built from new
            // settings dispose it and call Instance again.
            dlg = frmSettingDailog.Instance();
        }

        /// <summary>
        /// Reads a field of the current dialog; static fields work too, because the target is
        /// ignored for them.
        /// </summary>
        object Get(string name) { return typeof(frmSettingDailog).GetField(name, ALL).GetValue(dlg); }
        void Set(string name, object v) { typeof(frmSettingDailog).GetField(name, ALL).SetValue(dlg, v); }
        T Ctl<T>(string name) where T : Control
        {
            var c = (T)Get(name);
            // Touching Handle creates the control's window, which controls on hidden tabs would
            // otherwise lack.
            c.Handle.ToInt64();     // タブは表示されない: リストビューはハンドルがあるときだけ選択を返す
            return c;
        }
        object Call(string name, params object[] args) { return typeof(frmSettingDailog).GetMethod(name, ALL).Invoke(dlg, args); }
        /// <summary>
        /// The handler receives the dialog as sender and empty event args.
        /// </summary>
        void Click(string handler) { Call(handler, dlg, EventArgs.Empty); }
        /// <summary>
        /// The toolbar button ids currently laid out on the toolbar, in order.
        /// </summary>
        int[] Dest() { return (int[])Get("nDestToolbarButtonList"); }
        /// <summary>
        /// Sets up the toolbar tab for a given layout d, without rebuilding the dialog.
        /// </summary>
        void Layout(params int[] d)     // コンストラクタがツールバータブを作るのと同じ手順
        {
            Set("nDestToolbarButtonList", d);
            Call("UpdateDestToolbarButton", d);
            object[] a = { d, null };
            // Invoke copies the out or ref argument back into a, so a[1] holds the source list
            // computed from d.
            Call("UpdateSrcToolbarButton", a);
            Set("nSrcToolbarButtonList", a[1]);
        }

        // 開いたモーダル画面 (編集画面・メッセージボックス) に答える: answer は入力して押すボタンを返す
        static void Answer(Func<Form, Action> answer, Action run)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The last visible modal form is the innermost dialog currently open.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible);
                Action click = f == null ? null : answer(f);
                if (click == null) return;
                timer.Stop();       // クリックが別のモーダルループを開くことがあるので、この Tick の中では押さない
                // The timer is restarted before the click runs, so a modal form the click opens is
                // still polled; the click itself runs after this tick returns.
                f.BeginInvoke(new Action(() => { timer.Start(); click(); }));
            };
            timer.Start();
            // run blocks until the handler returns, and the handler's modal loops keep the timer
            // ticking. finally stops the timer even when run throws.
            try { run(); } finally { timer.Stop(); timer.Dispose(); }
        }
        static Action MessageBoxButton(Form f, string sButton)
        {
            // Any other form returns null, so a caller's callback can move on to its other cases.
            // First throws if no button has that text.
            return f.GetType().Name != "MessageBoxForm" ? null : (Action)f.Controls.OfType<Button>().First(b => b.Text == sButton).PerformClick;
        }
        static Action OK(Form f) { return Find<Button>(f, "btnOK").PerformClick; }
        /// <summary>
        /// Searches child controls recursively and takes the first match; throws when none is
        /// found.
        /// </summary>
        static T Find<T>(Form f, string name) where T : Control { return (T)f.Controls.Find(name, true)[0]; }

        // フォルダグループ追加 (編集画面に入力して OK)。icon があればアイコン選択画面が残す形でファイルアイコンにする
        void AddGroup(string name, Bitmap icon)
        {
            Answer(f =>
            {
                // Returning null leaves other forms unanswered on this tick.
                if (!(f is frmFolderGroupEdit)) return null;
                Find<TextBox>(f, "txtFolderGroupName").Text = name;
                // The trailing slash is stripped by the editor, as
                // FolderGroupsAreAddedReorderedWithTheirIconsAndDeleted shows.
                Find<TextBox>(f, "txtFolderGroupPath").Text = "/tmp/" + name + "/";
                if (icon != null)
                {
                    Find<RadioButton>(f, "radioIconFile").Checked = true;
                    // Sets the static flag and bitmaps that a chosen file icon would leave behind,
                    // so the group gets a file icon without opening a picker.
                    typeof(frmFolderGroupEdit).GetField("bSelectedFileBrowseIcon", ALL).SetValue(null, true);
                    frmSettingDailog.bitmapEditFolderGroupSmall = icon;
                    frmSettingDailog.bitmapEditFolderGroupLarge = new Bitmap(32, 32);
                }
                return OK(f);
            }, () => Click("btnFolderGroupAdd_Click"));
        }

        [Fact]
        public void EditsSurviveOkAndReload()
        {
            // A fresh config home, so the reload below reads only what this test saved.
            string sHome = Path.Combine(Path.GetTempPath(), "ffset2_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sHome);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", sHome);
            Program.InitSettingData(ref Program.settingData);
            Program.RegistKeyAssign(ref Program.settingData.KeyAssign);
            Program.settingData.bSettingFileCrypt = false;
            // The icon file also lives in the temporary home.
            Program.sIconDataFileName = Path.Combine(sHome, "Icon.dat");
            Program.hFolderList = new IntPtr(0x5001);
            // Rebuilds the dialog so it reads the settings just set.
            dlg.Dispose();
            dlg = frmSettingDailog.Instance();
            dlg.Show();

            Ctl<ListBox>("lstToolbarDest").SelectedIndex = 0;
            Click("btnToolbarRemove_Click");                        // フィルタボタン
            Bitmap blue = new Bitmap(16, 16);
            blue.SetPixel(0, 0, Color.Blue);
            // A blue pixel at 0,0 identifies this icon after it is reloaded from disk.
            AddGroup("G", blue);
            Answer(f =>
            {
                if (!(f is frmUrlRuleEdit)) return null;
                Find<TextBox>(f, "txtRuleString").Text = "*.example/*";
                return OK(f);
            }, () => Click("btnUrlRuleAdd_Click"));
            Ctl<Button>("btnOK").PerformClick();
            Assert.True(dlg.IsDisposed);

            // Reads the saved file into a separate struct, independent of Program.settingData.
            Program.SettingData sd = new Program.SettingData();
            string sErr;
            // On failure, sErr becomes the assertion message.
            Assert.True(clsSettingData.Load(ref sd, out sErr), sErr);
            Assert.Equal(Program.settingData.nToolbarButton, sd.nToolbarButton);
            Assert.DoesNotContain(Program.TOOLBAR_ID_FILTER, sd.nToolbarButton);
            Assert.Equal("G", sd.FolderGroupList.Single().sGroupName);
            Assert.Equal("*.example/*", sd.UrlRule.Single().sUrlRuleString);
            Bitmap[] small = { new Bitmap(16, 16) }, large = { new Bitmap(32, 32) };
            // Loads one icon at index 0 from the icon file, using the settings key, into
            // preallocated arrays.
            Assert.True(clsIconListFile.Load(0, Program.sIconDataFileName, Program.sSettingKey, 1, ref small, ref large));
            Assert.Equal(Color.Blue.ToArgb(), small[0].GetPixel(0, 0).ToArgb());
        }

        [Fact]
        public void ToolbarButtonsAreAddedRemovedMovedSeparatedAndReset()
        {
            Layout(Program.TOOLBAR_ID_FILTER, Program.TOOLBAR_ID_SEPARATOR, Program.TOOLBAR_ID_VIEW);
            var src = Ctl<ListBox>("lstToolbarSrc");
            var dest = Ctl<ListBox>("lstToolbarDest");
            // The toolbar list shows one more row than there are buttons.
            Assert.Equal(4, dest.Items.Count);                      // ボタン3つ + 末尾の枠
            // A button on the toolbar is not offered in the source list.
            Assert.DoesNotContain(Program.TOOLBAR_ID_VIEW, (int[])Get("nSrcToolbarButtonList"));

            src.SelectedIndex = Array.IndexOf((int[])Get("nSrcToolbarButtonList"), Program.TOOLBAR_ID_SORT);
            dest.SelectedIndex = 1;
            // Inserting before row 1 pushes the selected separator to row 2, and it stays
            // selected.
            Click("btnToolbarAdd_Click");                            // 選択行の前に挿入
            // The raw ids 0, 10 and 1 are the filter, separator and view buttons passed to Layout.
            Assert.Equal(new[] { 0, Program.TOOLBAR_ID_SORT, 10, 1 }, Dest());
            Assert.DoesNotContain(Program.TOOLBAR_ID_SORT, (int[])Get("nSrcToolbarButtonList"));

            Click("btnToolbarUp_Click");                             // 区切り (2行目) が上へ移動
            Assert.Equal(new[] { 0, 10, Program.TOOLBAR_ID_SORT, 1 }, Dest());
            // The selection follows the moved separator.
            Assert.Equal(1, dest.SelectedIndex);
            Click("btnToolbarDown_Click");
            // Two Down clicks take the separator from row 1 to the last button row.
            Click("btnToolbarDown_Click");
            Assert.Equal(new[] { 0, Program.TOOLBAR_ID_SORT, 1, 10 }, Dest());

            dest.SelectedIndex = 1;
            Click("btnToolbarRemove_Click");                         // 左のリストへ戻る
            Assert.Equal(new[] { 0, 1, 10 }, Dest());
            // A removed button returns to the source list.
            Assert.Contains(Program.TOOLBAR_ID_SORT, (int[])Get("nSrcToolbarButtonList"));
            dest.SelectedIndex = dest.Items.Count - 1;               // 末尾の枠
            Click("btnToolbarSeparator_Click");
            // With the trailing slot selected, the separator is appended.
            Assert.Equal(new[] { 0, 1, 10, 10 }, Dest());

            Click("btnToolbarReset_Click");
            int[] init = new int[0];
            // InitToolbarButton fills in the default layout that Reset should restore.
            Program.InitToolbarButton(ref init);
            Assert.Equal(init, Dest());
        }

        [Fact]
        public void ToolbarDropsAndSeparatorLimit()
        {
            Layout(Program.TOOLBAR_ID_FILTER, Program.TOOLBAR_ID_VIEW);
            // The first button offered in the source list.
            int nFirstSrc = ((int[])Get("nSrcToolbarButtonList"))[0];
            // The drag data is a plain string, and the point lies outside every row.
            Func<string, DragEventArgs> drag = s => new DragEventArgs(new DataObject(s), 0, -9999, -9999, DragDropEffects.Move, DragDropEffects.None);

            var foreign = drag("C:\\folder");
            // A string without the dialog's drag prefix is rejected with effect None.
            Call("lstToolbarDest_DragEnter", null, foreign);
            Assert.Equal(DragDropEffects.None, foreign.Effect);
            Call("lstToolbarDest_DragDrop", null, drag("DRAG_AND_DROP_ADD_0"));      // 行の外: 末尾に追加
            // The first source button is appended after the filter and view buttons.
            Assert.Equal(new[] { 0, 1, nFirstSrc }, Dest());
            Call("lstToolbarDest_DragDrop", null, drag("DRAG_AND_DROP_DELETE_0"));   // ツールバー内の移動
            // Toolbar item 0, the filter button, moves to the end.
            Assert.Equal(new[] { 1, nFirstSrc, 0 }, Dest());
            Call("lstToolbarSrc_DragDrop", null, drag("DRAG_AND_DROP_DELETE_3"));    // 末尾の枠はボタンではない
            Assert.Equal(3, Dest().Length);
            // Dropping toolbar item 0 onto the source list removes it from the toolbar.
            Call("lstToolbarSrc_DragDrop", null, drag("DRAG_AND_DROP_DELETE_0"));
            Assert.Equal(new[] { nFirstSrc, 0 }, Dest());

            // The two extra clicks add nothing once the limit is reached.
            for (int i = 0; i < Program.TOOLBAR_SEPARATOR_MAX + 2; i++) Click("btnToolbarSeparator_Click");
            Assert.Equal(Program.TOOLBAR_SEPARATOR_MAX, Dest().Count(n => n == Program.TOOLBAR_ID_SEPARATOR));
            // The separator button is disabled at the limit.
            Assert.False(Ctl<Button>("btnToolbarSeparator").Enabled);
        }

        [Fact]
        public void FolderGroupsAreAddedReorderedWithTheirIconsAndDeleted()
        {
            // Replaces the groups with an empty array of the same element type, so the test starts
            // from zero groups.
            Set("folderGroupWork", Array.CreateInstance(Get("folderGroupWork").GetType().GetElementType(), 0));
            var lv = Ctl<ListView>("lvFolderGroup");
            Bitmap red = new Bitmap(16, 16);
            red.SetPixel(0, 0, Color.Red);
            // Only C gets a file icon, in red.
            foreach (string name in new[] { "A", "B", "C" }) AddGroup(name, name == "C" ? red : null);
            // C の後に開いた編集画面では、アイコンを選ばずにファイルアイコンにすると未選択として断られる
            bool bRefused = false;
            Answer(f =>
            {
                // A message box means the group was refused. After answering it, the editor that
                // shows next is cancelled.
                if (MessageBoxButton(f, "OK") != null) { bRefused = true; return MessageBoxButton(f, "OK"); }
                if (!(f is frmFolderGroupEdit)) return null;
                if (bRefused) return Find<Button>(f, "btnCancel").PerformClick;
                Find<TextBox>(f, "txtFolderGroupName").Text = "H";
                Find<TextBox>(f, "txtFolderGroupPath").Text = "/tmp/H/";
                Find<RadioButton>(f, "radioIconFile").Checked = true;
                return OK(f);
            }, () => Click("btnFolderGroupAdd_Click"));
            // The cancelled editor adds no group.
            Assert.True(bRefused);
            Assert.Equal(new[] { "A", "B", "C" }, lv.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal("/tmp/B", lv.Items[1].SubItems[1].Text);   // 末尾の区切り文字は編集画面が除く

            // C is selected; two Up clicks bring it to the top, and the third does nothing.
            lv.Items[2].Selected = true;
            Click("btnFolderGroupUp_Click");
            Click("btnFolderGroupUp_Click");
            Click("btnFolderGroupUp_Click");                        // 既に先頭: 動かない
            Assert.Equal(new[] { "C", "A", "B" }, lv.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.True(lv.Items[0].Selected);
            // The bitmap array holds icons only for groups with a file icon, so there is one, and
            // it moved with C.
            var bmp = (Bitmap[])Get("bitmapFolderGroupSmall");
            Assert.Single(bmp);
            Assert.Equal(Color.Red.ToArgb(), bmp[0].GetPixel(0, 0).ToArgb());

            lv.Items[0].Selected = false;
            // Selects A, then deletes it after answering OK to the confirmation.
            lv.Items[1].Selected = true;
            Answer(f => MessageBoxButton(f, "OK"), () => Click("btnFolderGroupDelete_Click"));
            Assert.Equal(new[] { "C", "B" }, lv.Items.Cast<ListViewItem>().Select(i => i.Text));

            // フォルダのドロップ: そのフォルダで追加画面が開く
            string sDir = Path.GetTempPath().TrimEnd('/');
            Answer(f => { if (!(f is frmFolderGroupEdit)) return null; Find<TextBox>(f, "txtFolderGroupName").Text = "D"; return OK(f); },
                () => Call("lvFolderGroup_DragDrop", lv, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { sDir }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy)));
            Assert.Equal(sDir, lv.Items[2].SubItems[1].Text);
        }

        [Fact]
        public void UrlRuleEditorRefusesAnEmptyRule()
        {
            int nBefore = ((Array)Get("urlRuleWork")).Length;
            int nRefused = 0;
            Answer(f =>
            {
                // After the first refusal, the next editor that appears receives a valid rule.
                if (MessageBoxButton(f, "OK") != null) { nRefused++; return MessageBoxButton(f, "OK"); }
                if (!(f is frmUrlRuleEdit)) return null;
                if (nRefused == 0)
                {
                    // A rule of spaces only is refused.
                    Find<TextBox>(f, "txtRuleString").Text = "  ";
                }
                else
                {
                    Find<TextBox>(f, "txtRuleName").Text = "例";
                    Find<TextBox>(f, "txtRuleString").Text = "http://example.com/*";
                    // The regular expression option is stored as rule type 1.
                    Find<RadioButton>(f, "radioRegular").Checked = true;
                }
                return OK(f);
            }, () => Click("btnUrlRuleAdd_Click"));
            Assert.Equal(1, nRefused);
            var rules = (Program.UrlRule[])Get("urlRuleWork");
            Assert.Equal(nBefore + 1, rules.Length);
            Assert.Equal("http://example.com/*", rules[nBefore].sUrlRuleString);
            Assert.Equal(1, rules[nBefore].nRuleType);
        }

        [Fact]
        public void KeyAssignmentRefusesAKeyUsedByAnotherFunction()
        {
            // Function definitions with their initial keys.
            var defs = new Program.FunctionKeyDefine[0];
            Program.GetFunctionKeyDefine(ref defs);
            var lv = Ctl<ListView>("lvKeyAssign");
            // An empty list means the key tab was never filled, so the same steps the constructor
            // takes are run here.
            if (lv.Items.Count == 0)
            {   // コンストラクタが行う処理
                Call("InitKeyCodeMap");
                Set("keyAssignWork", defs.Select(d => new frmSettingDailog.KeyAssignWork { nFunctionCode = d.nFunctionCode, nKeyCode = d.nInitKeyCode, nKeyModCode = d.nInitKeyModCode }).ToArray());
                Call("SetKeyAssignList", new object[] { defs });
            }
            Func<int, int> key = i => ((frmSettingDailog.KeyAssignWork[])Get("keyAssignWork"))[i].nKeyCode;
            // The first function with no initial key; its key stays 0 until an assignment
            // succeeds.
            int nRow = Array.FindIndex(defs, d => d.nInitKeyCode == 0);
            lv.Items[nRow].Selected = true;
            // Selecting a row enables the Edit button.
            Assert.True(Ctl<Button>("btnKeyAssignEdit").Enabled);

            string[] sTry = { "F12", "F11" };   // Ctrl+F12 は最初の機能に割り当て済み
            bool bRefused = false;
            foreach (string sKey in sTry)
            {
                Answer(f =>
                {
                    // Here a message box is the refusal of a duplicate key.
                    if (MessageBoxButton(f, "OK") != null) { bRefused = true; return MessageBoxButton(f, "OK"); }
                    if (!(f is frmKeyAssignEdit)) return null;
                    Find<ComboBox>(f, "cbKey").SelectedItem = sKey;
                    Find<ComboBox>(f, "cbKeyMod").SelectedItem = "Ctrl";
                    return OK(f);
                }, () => Click("btnKeyAssignEdit_Click"));
                if (sKey == "F12")
                {
                    Assert.True(bRefused);
                    // After the refusal nothing is stored.
                    Assert.Equal(0, key(nRow));
                }
            }
            // The second try with F11 is accepted, stored as Keys.F11 and shown in the list.
            Assert.Equal((int)Keys.F11, key(nRow));
            Assert.Equal("Ctrl + F11", lv.Items[nRow].SubItems[1].Text);
        }

        [Fact]
        public void DeletingAFavouriteRemovesItsOwnIcon()
        {
            // 種別 1,0,1,1 : 画像は項目 0, 2, 3 の順に対応する
            Type t = Get("favoriteFolderWork").GetType().GetElementType();
            int[] types = { 1, 0, 1, 1 };
            var work = Array.CreateInstance(t, 4);
            var small = new Bitmap[3];
            var large = new Bitmap[3];
            // n counts only type 1 items, so items 0, 2 and 3 get bitmaps 0, 1 and 2, each with
            // the item index in its red channel.
            for (int i = 0, n = 0; i < 4; i++)
            {
                object w = work.GetValue(i);
                t.GetField("sFolderPath").SetValue(w, "/f" + i);
                t.GetField("sFavoriteName").SetValue(w, "f" + i);
                t.GetField("sProgramPath").SetValue(w, new string[0]);
                t.GetField("nFavoriteIconType").SetValue(w, types[i]);
                work.SetValue(w, i);
                if (types[i] == 1)
                {
                    small[n] = new Bitmap(16, 16);
                    small[n].SetPixel(0, 0, Color.FromArgb(255, i, 0, 0));
                    large[n++] = new Bitmap(32, 32);
                }
            }
            Set("favoriteFolderWork", work);
            Set("bitmapFavoriteSmall", small);
            Set("bitmapFavoriteLarge", large);
            var lv = Ctl<ListView>("lvFavoriteFolderList");
            // Fills the list view from the work arrays.
            Call("SetFavoriteFolderList");
            // 表示済みの一覧ではイメージリストが画像の複製を持つ
            ((ImageList)Get("imageSmallFavoriteIcon")).Handle.ToInt64();
            ((ImageList)Get("imageLargeFavoriteIcon")).Handle.ToInt64();
            // Item 2 owns bitmap 1, whose red value is 2; only that bitmap may go, leaving reds 0
            // and 3.
            lv.Items[2].Selected = true;
            // Calls the delete method directly and answers OK to its confirmation.
            Answer(f => MessageBoxButton(f, "OK"), () => Call("DeleteFavoriteFolder"));

            var left = (Bitmap[])Get("bitmapFavoriteSmall");
            Assert.Equal(new[] { 0, 3 }, left.Select(b => (int)b.GetPixel(0, 0).R));
            Assert.Equal(3, lv.Items.Count);
        }

        [Fact]
        public void FavouriteEditorAndIconPickerOkAddTheFavouriteWithTheChosenIcon()
        {
            // 追加 → 編集画面 (フォルダ・名前、ファイルのアイコンの参照) → アイコン選択 (ファイルを開き3番目を選んで OK) → 編集画面の OK
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));   // Mono のファイル選択画面はここから開く
            // The trailing '/' is trimmed so the stored path matches the value typed.
            string sDir = Path.GetTempPath().TrimEnd('/');
            // GetTempFileName creates the file; it is deleted at the end.
            string sIconFile = Path.GetTempFileName();
            int nBefore = ((Array)Get("favoriteFolderWork")).Length;
            bool bPicked = false;
            Answer(f =>
            {
                // First editor pass: fills the folder and name, chooses a file icon and opens the
                // picker.
                if (f is frmFavoriteFolderEdit && !bPicked)
                {
                    Find<TextBox>(f, "txtFolderPath").Text = sDir;
                    Find<TextBox>(f, "txtFavariteName").Text = "F";
                    Find<RadioButton>(f, "radioIconFile").Checked = true;
                    return Find<Button>(f, "btnIconFileBrowse").PerformClick;
                }
                // The picker starts empty, so a file is opened first.
                if (f is frmExtractIconSelect && Find<ListView>(f, "lvIconSelect").Items.Count == 0)
                {
                    return Find<Button>(f, "btnFolderBrowse").PerformClick;
                }
                if (f.GetType().Name == "DialogForm")
                {
                    // The file dialog's own fields are declared on FileDialog, so they are read
                    // through that type.
                    object fd = f.GetType().GetField("owner", ALL).GetValue(f);
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", ALL).GetValue(fd)).Text = sIconFile;
                    return ((Button)typeof(FileDialog).GetField("openSaveButton", ALL).GetValue(fd)).PerformClick;
                }
                // The picker now lists icons; index 2 is chosen, and bPicked marks that the next
                // editor pass should press OK.
                if (f is frmExtractIconSelect)
                {
                    ListView lv = Find<ListView>(f, "lvIconSelect");
                    lv.SelectedIndices.Clear();
                    lv.Items[2].Selected = true;
                    bPicked = true;
                    return OK(f);
                }
                return f is frmFavoriteFolderEdit ? OK(f) : null;
            }, () => Click("btnFavoriteAdd_Click"));

            Array work = (Array)Get("favoriteFolderWork");
            Assert.Equal(nBefore + 1, work.Length);
            object fav = work.GetValue(nBefore);
            Func<string, object> field = sName => fav.GetType().GetField(sName).GetValue(fav);
            Assert.Equal("F", field("sFavoriteName"));
            Assert.Equal(sDir, field("sFolderPath"));
            // Type 1 stores the file path, the chosen index 2 and a 16-pixel small bitmap.
            Assert.Equal(1, field("nFavoriteIconType"));
            Assert.Equal(sIconFile, field("sFavoriteIconFilePath"));
            Assert.Equal(2, field("nFavoriteIconFileIndex"));
            Assert.Equal(16, ((Bitmap)field("bitmapIconSmall")).Width);
            File.Delete(sIconFile);
        }

        [Fact]
        public void OptionTabControlsFollowTheirSwitches()
        {
            // Manual position enables the coordinates; centring disables them.
            Ctl<RadioButton>("radioButtonPosManual").Checked = true;
            Assert.True(Ctl<NumericUpDown>("numericUpDownPosX").Enabled);
            Ctl<RadioButton>("radioButtonPosCenter").Checked = true;
            Assert.False(Ctl<NumericUpDown>("numericUpDownPosY").Enabled);

            var size = Ctl<CheckBox>("checkBoxSize");
            // Checking and then unchecking makes the handler run, leaving the size fields
            // disabled.
            size.Checked = true;
            size.Checked = false;
            Assert.False(Ctl<NumericUpDown>("numericUpDownDialogWidth").Enabled);

            // Double click disables the extra double-click option, and single click enables it
            // again.
            Ctl<RadioButton>("radioButtonDoubleClk").Checked = true;
            Assert.False(Ctl<CheckBox>("checkBoxbDClickOk").Enabled);
            Ctl<RadioButton>("radioButtonSingleClk").Checked = true;
            Assert.True(Ctl<CheckBox>("checkBoxbDClickOk").Enabled);

            var auto = Ctl<CheckBox>("checkOpenAutoList");          // checkOpenAutoList_CheckedChanged_1 に接続
            // Toggled on and off, so the unchecked state disables the interval.
            auto.Checked = true;
            auto.Checked = false;
            Assert.False(Ctl<NumericUpDown>("numericUpDownInterval").Enabled);
            Ctl<RadioButton>("radioShortPathNo").Checked = true;    // radioShortPathYesNoOnly_CheckedChanged に接続
            Assert.False(Ctl<NumericUpDown>("numericUpDownShortLen").Enabled);
            Ctl<RadioButton>("radioShortPathYes").Checked = true;
            Assert.True(Ctl<NumericUpDown>("numericUpDownShortLen").Enabled);

            // The size text follows the trackbar position.
            Ctl<TrackBar>("trackBarIconSize").Value = 5;
            Assert.Equal("256", Ctl<TextBox>("txtIconSize").Text);
        }
    }
}
