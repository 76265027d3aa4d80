/*
 * Drives the settings dialog end to end through reflection, finding its private controls and
 * fields by name. Each test calls Open, which points the config home at a fresh temporary folder,
 * loads known settings and shows a newly built dialog. The test then sets control values, presses
 * buttons and checks Program.settingData or the files written under that folder. While a test
 * clicks, ModalAnswerer answers the message boxes, file dialogs and program editor that the clicks
 * open, and records every message text for assertions. Program.settingData and the dialog returned
 * by frmSettingDailog.Instance are static, so every test shares them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using f_footmark;
using Xunit;

namespace f_footmark.Tests
{
    /// <summary>
    /// Both test classes use this collection name, so xUnit runs them one at a time; they share the
    /// static settings, the dialog singleton and the XDG_CONFIG_HOME variable.
    /// </summary>
    [Collection("SettingsDialog")]
    public class SettingsCoreTests
    {
        /// <summary>
        /// Static is included so the same lookup also finds static fields and methods of the
        /// dialog.
        /// </summary>
        const BindingFlags ALL = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// Walks from the runtime type up through each base type, because GetField on a derived
        /// type does not return private fields declared by a base class. Passing a Type reads a
        /// static field with a null target. Throws MissingFieldException when no class in the chain
        /// declares the name.
        /// </summary>
        static object Field(object o, string sName)
        {
            Type t = o as Type ?? o.GetType();
            for (; t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(sName, ALL);
                if (fi != null) return fi.GetValue(o is Type ? null : o);
            }
            throw new MissingFieldException(sName);
        }
        static T F<T>(object o, string sName) { return (T)Field(o, sName); }
        /// <summary>
        /// The method is always resolved on frmSettingDailog, whatever o is; o is only the
        /// invocation target.
        /// </summary>
        static object Call(object o, string sName, params object[] args)
        {
            return typeof(frmSettingDailog).GetMethod(sName, ALL).Invoke(o, args);
        }
        /// <summary>
        /// Passed to Field to read the dialog's static work arrays.
        /// </summary>
        static Type D { get { return typeof(frmSettingDailog); } }

        /// <summary>設定画面が開くモーダル画面に答える: メッセージボックス (OK、本文を記録)、ファイル選択画面、frmProgramEdit</summary>
        sealed class ModalAnswerer : IDisposable
        {
            /// <summary>
            /// Message texts in the order they appeared; tests read Last() and Count.
            /// </summary>
            public readonly List<string> Texts = new List<string>();
            /// <summary>
            /// Path typed into every file dialog that opens, until a test changes it.
            /// </summary>
            public string sFile;
            /// <summary>
            /// Cleared after one use, so an editor that is still open on a later tick is not filled
            /// and clicked a second time.
            /// </summary>
            public Action<Form> onEdit;
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread, so it keeps firing inside the modal
            /// loop that a PerformClick call enters.
            /// </summary>
            readonly Timer timer = new Timer { Interval = 50 };
            public ModalAnswerer() { timer.Tick += Tick; timer.Start(); }
            void Tick(object sender, EventArgs e)
            {
                // Snapshot with ToArray, because answering a form closes it and changes OpenForms
                // during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!f.Visible) continue;
                    // Setting DialogResult on a modal form ends its loop, so the PerformClick that
                    // opened the box returns.
                    if (f.GetType().Name == "MessageBoxForm") { Texts.Add(F<string>(f, "msgbox_text")); f.DialogResult = DialogResult.OK; }
                    else if (f.GetType().Name == "DialogForm")
                    {
                        // The file dialog form keeps its FileDialog object in owner; Field walks
                        // up to the base class where the combo box and button are declared.
                        object fd = Field(f, "owner");
                        F<ComboBox>(fd, "fileNameComboBox").Text = sFile;
                        F<Button>(fd, "openSaveButton").PerformClick();
                    }
                    else if (f is frmProgramEdit && onEdit != null) { onEdit(f); onEdit = null; }
                }
            }
            /// <summary>
            /// Answers stop when the using block ends.
            /// </summary>
            public void Dispose() { timer.Stop(); timer.Dispose(); }
        }

        /// <summary>
        /// Entries differ in update time only by nDay. With the days 3, 1 and 2 used in Open, the
        /// newest-first order is docs, Work, down.
        /// </summary>
        static Program.FolderHistory Hist(string sProgram, string sFolder, int nDay, string sUrl)
        {
            Program.FolderHistory fh = new Program.FolderHistory();
            fh.sProgramPath = sProgram; fh.sFolder = sFolder; fh.sUrl = sUrl;
            fh.dtUpdateTime = new DateTime(2024, 1, nDay, 10, 0, 0);
            return fh;
        }

        /// <summary>一時 APPDATA に初期設定 (プログラム3件、履歴3件) を用意し、作り直した設定画面を表示する</summary>
        static frmSettingDailog Open(string sHome)
        {
            // On Mono, ApplicationData follows XDG_CONFIG_HOME, so the settings files land in
            // sHome/Folder Footmark, where the tests later read them.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", sHome);
            // Mono's file selection dialog opens from the Desktop folder, so that folder has to
            // exist.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));   // Mono のファイル選択画面はここから開く
            Program.InitSettingData(ref Program.settingData);
            Program.RegistKeyAssign(ref Program.settingData.KeyAssign);
            // Saved files stay plain, so the tests can read the XML directly.
            Program.settingData.bSettingFileCrypt = false;
            // One search history entry is present for the system tab's clear button to remove.
            Program.settingData.sSearchBoxHistory = new string[] { "abc" };
            // The titles are unsorted and mixed in case, so a correct ascending title sort has to
            // ignore case to give a, b, C.
            string[] sTitle = { "b-title", "C-title", "a-title" };
            Program.settingData.ProgramSetting = new Program.ProgramSetting[3];
            for (int i = 0; i < 3; i++)
            {
                Program.settingData.ProgramSetting[i].sProgramPath = "/apps/prog" + i + ".exe";
                Program.settingData.ProgramSetting[i].sClassName = "#32770";
                Program.settingData.ProgramSetting[i].sProgramTitle = sTitle[i];
                Program.settingData.ProgramSetting[i].nGetUrl = Program.GET_URL_NO;
                Program.settingData.ProgramSetting[i].dtLastUseTime = new DateTime(2024, 2, 1 + i);
            }
            Program.settingData.FolderHistory = new Program.FolderHistory[] {
                Hist("/apps/notepad.exe", "/home/u/docs", 3, ""),
                Hist("/apps/browser.exe", "/home/u/down", 1, "http://x.example/a"),
                Hist("/apps/notepad.exe", "/home/u/Work", 2, "") };
            Program.hFolderList = new IntPtr(0x5001);
            // Instance returns the shared dialog. A dialog built from earlier settings is disposed
            // and Instance is called again, so the dialog shown reads the settings set above.
            frmSettingDailog dlg = frmSettingDailog.Instance();
            if (!dlg.IsDisposed) dlg.Dispose();
            dlg = frmSettingDailog.Instance();
            dlg.Show();
            return dlg;
        }

        static string NewHome()
        {
            // A unique folder per call keeps one test from reading files another test saved.
            string s = Path.Combine(Path.GetTempPath(), "ffset1_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(s);
            return s;
        }

        static string[] HistoryFolders()
        {
            // folderHistoryWork is a static field of the dialog, hence D. It holds the rows the
            // history list shows, so filtering and sorting show up in this order.
            return ((Array)Field(D, "folderHistoryWork")).Cast<object>().Select(o => F<string>(o, "sFolder")).ToArray();
        }

        [Fact]
        public void OkSavesPlainFileApplyRefusesBadValuesCancelKeeps()
        {
            string sHome = NewHome();
            frmSettingDailog dlg = Open(sHome);
            using (ModalAnswerer ans = new ModalAnswerer())
            {
                // 待ち時間 99.9 秒超、1つのキーに2つの機能: 適用は拒否される
                F<NumericUpDown>(dlg, "numericUpDownInterval").Value = 120;
                // 120 seconds is over the limit, so Apply is refused with a message naming the
                // 99.9 maximum.
                F<Button>(dlg, "btnApply").PerformClick();
                Assert.Contains("99.9", ans.Texts.Last());
                F<NumericUpDown>(dlg, "numericUpDownInterval").Value = 2.5M;
                // Static work array of key assignments; the first two entries are kept so they can
                // be restored.
                Array keys = (Array)Field(D, "keyAssignWork");
                object[] kSaved = { keys.GetValue(0), keys.GetValue(1) };
                for (int i = 0; i < 2; i++)
                {
                    object k = keys.GetValue(i);
                    // Both entries get the same key code and modifier, putting two functions on
                    // one key.
                    k.GetType().GetField("nKeyCode").SetValue(k, 65);
                    k.GetType().GetField("nKeyModCode").SetValue(k, 2);
                    // Writing the box back is what stores the change when the elements are value
                    // types, since GetValue returns a copy.
                    keys.SetValue(k, i);
                }
                F<Button>(dlg, "btnApply").PerformClick();
                Assert.Contains("同じキー", ans.Texts.Last());
                // Exactly two messages: one for each refused Apply, and nothing else.
                Assert.Equal(2, ans.Texts.Count);
                // A refused Apply writes no settings file.
                Assert.False(File.Exists(Path.Combine(sHome, "Folder Footmark", "SettingData.dat")));
                keys.SetValue(kSaved[0], 0);
                keys.SetValue(kSaved[1], 1);

                // 正しい値で OK: 反映され、暗号化なしで保存される
                F<CheckBox>(dlg, "checkBoxCrypt").Checked = false;
                // With valid values, OK applies the settings, saves them and closes the dialog.
                F<Button>(dlg, "btnOK").PerformClick();
                Assert.True(dlg.IsDisposed);
                // The interval is stored in tenths of a second: 2.5 becomes 25.
                Assert.Equal(25, Program.settingData.nIntervalTime);
                string sXml = File.ReadAllText(Path.Combine(sHome, "Folder Footmark", "SettingData.dat"));
                // A leading byte order mark is trimmed; with encryption off the file begins with
                // the XML declaration.
                Assert.StartsWith("<?xml", sXml.TrimStart('\uFEFF'));
                // The history file is written next to the settings file.
                Assert.Contains("/home/u/docs", File.ReadAllText(Path.Combine(sHome, "Folder Footmark", "FolderHistroy.dat")));

                // キャンセルは反映済みの設定を変えない
                dlg = frmSettingDailog.Instance();
                // OK disposed the previous dialog, so Instance returned a new one.
                dlg.Show();
                F<NumericUpDown>(dlg, "numericUpDownInterval").Value = 7;
                F<Button>(dlg, "btnCancel").PerformClick();
                // Cancel discards the 7, and the applied 25 stays.
                Assert.Equal(25, Program.settingData.nIntervalTime);

                // ツールバーの「上へ」を押してから閉じても反映しない (OK で閉じたときだけ)
                dlg = frmSettingDailog.Instance();
                dlg.Show();
                F<NumericUpDown>(dlg, "numericUpDownInterval").Value = 7;
                // Moves toolbar row 1 up; pressing Up must leave the dialog open.
                F<TabControl>(dlg, "tabControlDisplay").SelectedIndex = frmSettingDailog.TAB_TOOLBAR_INDEX;
                F<ListBox>(dlg, "lstToolbarDest").SelectedIndex = 1;
                F<Button>(dlg, "btnToolbarUp").PerformClick();
                Assert.False(dlg.IsDisposed);
                dlg.Close();
                // Closing without OK discards the changed interval.
                Assert.Equal(25, Program.settingData.nIntervalTime);

                // 読み込めない値 (位置 X が範囲外): 読込失敗を伝え、途中まで読んだ値は OK で反映できない
                Program.settingData.nDialogPosX = -1;
                dlg = frmSettingDailog.Instance();
                dlg.Show();
                Assert.Contains("読み込みに失敗", ans.Texts.Last());
                F<Button>(dlg, "btnOK").PerformClick();
                Assert.False(dlg.IsDisposed);
                dlg.Close();
            }
        }

        [Fact]
        public void ProgramListSortsEditsAndUnregisters()
        {
            frmSettingDailog dlg = Open(NewHome());
            F<TabControl>(dlg, "tabControlDisplay").SelectedIndex = frmSettingDailog.TAB_PROGRAM_INDEX;
            ListView lv = F<ListView>(dlg, "lvProgramSetting");
            // Column 2 holds the program title; this reads it row by row in display order.
            Func<string[]> titles = () => Enumerable.Range(0, lv.Items.Count).Select(i => lv.Items[i].SubItems[2].Text).ToArray();
            // The handler is invoked directly, with the list view as sender. The first click sorts
            // ascending ignoring case, and the second click reverses the order.
            Call(dlg, "lvProgramSetting_ColumnClick", lv, new ColumnClickEventArgs(2));
            Assert.Equal(new[] { "a-title", "b-title", "C-title" }, titles());
            Call(dlg, "lvProgramSetting_ColumnClick", lv, new ColumnClickEventArgs(2));
            Assert.Equal(new[] { "C-title", "b-title", "a-title" }, titles());

            using (ModalAnswerer ans = new ModalAnswerer())
            {
                // 1行目を frmProgramEdit で編集する
                lv.Items[0].Selected = true;
                // Selecting by code raises no mouse event, so the mouse-up handler is run as a
                // click would run it, letting the dialog react to the selection before the button
                // is pressed.
                Call(dlg, "lvProgramSetting_MouseUp", lv, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                // Set before the click; the editor is only answered once its modal loop runs
                // inside PerformClick.
                ans.onEdit = f => { F<TextBox>(f, "txtProgramTitle").Text = "edited"; F<Button>(f, "btnOK").PerformClick(); };
                // After the descending sort, row 0 is C-title, which belongs to prog1.
                F<Button>(dlg, "btnProgramEdit").PerformClick();
                Assert.Equal("edited", lv.Items[0].SubItems[2].Text);

                // 2行目 (prog0, "b-title") の登録を解除する
                lv.SelectedIndices.Clear();
                // Row 1 is b-title, which belongs to prog0.
                lv.Items[1].Selected = true;
                Call(dlg, "lvProgramSetting_MouseUp", lv, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                // Any confirmation box is answered OK by the answerer.
                F<Button>(dlg, "btnProgramDel").PerformClick();
                Assert.Equal(2, lv.Items.Count);
                F<Button>(dlg, "btnOK").PerformClick();
            }
            // prog0 was removed and prog1 renamed; the stored order is not asserted, so the paths
            // are sorted first.
            Assert.Equal(new[] { "/apps/prog1.exe", "/apps/prog2.exe" }, Program.settingData.ProgramSetting.Select(p => p.sProgramPath).OrderBy(s => s));
            Assert.Equal("edited", Program.settingData.ProgramSetting.Single(p => p.sProgramPath == "/apps/prog1.exe").sProgramTitle);
        }

        [Fact]
        public void HistoryFiltersSortsAndDeletes()
        {
            frmSettingDailog dlg = Open(NewHome());
            F<TabControl>(dlg, "tabControlDisplay").SelectedIndex = frmSettingDailog.TAB_HISTORY_INDEX;
            ListView lv = F<ListView>(dlg, "lvFolderHistory");
            // The update days 3, 2 and 1 give this newest-first order.
            Assert.Equal(new[] { "/home/u/docs", "/home/u/Work", "/home/u/down" }, HistoryFolders());   // 新しい順

            // 列指定: プログラム "NOTEPAD" (大文字小文字を区別しない)、全列の語句: "x.example" は URL に該当
            F<ComboBox>(dlg, "cbFilterColumn").SelectedIndex = 2;
            F<TextBox>(dlg, "txtFilterWord").Text = " NOTEPAD ";
            F<Button>(dlg, "btnFilterList").PerformClick();
            Assert.Equal(new[] { "/home/u/docs", "/home/u/Work" }, HistoryFolders());
            Assert.Equal(2, lv.Items.Count);
            // With column 1 selected, the same word matches no row.
            F<ComboBox>(dlg, "cbFilterColumn").SelectedIndex = 1;
            F<Button>(dlg, "btnFilterList").PerformClick();
            Assert.Empty(HistoryFolders());
            // Column 0 searches every column; this word occurs only in the URL of the down row.
            F<ComboBox>(dlg, "cbFilterColumn").SelectedIndex = 0;
            F<TextBox>(dlg, "txtFilterWord").Text = "x.example";
            F<Button>(dlg, "btnFilterList").PerformClick();
            Assert.Equal(new[] { "/home/u/down" }, HistoryFolders());

            // フォルダで昇順 (大文字小文字を区別しない)、次に降順に並べる
            F<TextBox>(dlg, "txtFilterWord").Text = "";
            F<Button>(dlg, "btnFilterList").PerformClick();
            // A case-insensitive ascending sort gives docs, down, Work. An ordinal sort would put
            // Work first, since 'W' sorts before 'd'.
            Call(dlg, "lvFolderHistory_ColumnClick", lv, new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "/home/u/docs", "/home/u/down", "/home/u/Work" }, HistoryFolders());
            // The second click sorts descending: Work, down, docs.
            Call(dlg, "lvFolderHistory_ColumnClick", lv, new ColumnClickEventArgs(0));
            Assert.Equal("/home/u/Work", lv.Items[0].Text);

            // 先頭行を削除: 後の絞り込みでも戻らず、OK で履歴から消える
            using (new ModalAnswerer())
            {
                lv.Items[0].Selected = true;
                Call(dlg, "lvFolderHistory_MouseUp", lv, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                // Deletes the Work row; the confirmation box is answered OK.
                F<Button>(dlg, "btnDeleteHistory").PerformClick();
                // Filtering again does not bring Work back, and the descending order remains:
                // down, docs.
                F<Button>(dlg, "btnFilterList").PerformClick();
                Assert.Equal(new[] { "/home/u/down", "/home/u/docs" }, HistoryFolders());
                F<Button>(dlg, "btnOK").PerformClick();
            }
            // OK writes the reduced history into the settings.
            Assert.DoesNotContain(Program.settingData.FolderHistory, h => h.sFolder == "/home/u/Work");
            Assert.Equal(2, Program.settingData.FolderHistory.Length);
        }

        [Fact]
        public void HistoryExportImportsBackAndMalformedLineIsRejected()
        {
            string sHome = NewHome();
            frmSettingDailog dlg = Open(sHome);
            F<TabControl>(dlg, "tabControlDisplay").SelectedIndex = frmSettingDailog.TAB_HISTORY_INDEX;
            using (ModalAnswerer ans = new ModalAnswerer())
            {
                // 2行目の不正な日付で読み込みを中止し、その行を示す
                ans.sFile = Path.Combine(sHome, "bad.txt");
                // The import format is one tab-separated line per entry: program, folder, update
                // time, URL. The first line is valid; the second line's time does not parse.
                File.WriteAllLines(ans.sFile, new[] { "/apps/a.exe\t/home/u/x\t2024/01/05 10:00:00\t", "/apps/a.exe\t/home/u/y\tyesterday\t" });
                F<Button>(dlg, "btnLoadHistory").PerformClick();
                Assert.Contains("2行目", ans.Texts.Last());
                Assert.Equal(3, HistoryFolders().Length);

                ans.sFile = Path.Combine(sHome, "export.txt");
                // The export goes to the path the answerer types, one line per entry.
                F<Button>(dlg, "btnSaveHistory").PerformClick();
                Assert.Equal(3, File.ReadAllLines(ans.sFile).Length);

                // 書き出したファイルから1件除いて読み込む: OK で履歴が置き換わる
                File.WriteAllLines(ans.sFile, File.ReadAllLines(ans.sFile).Take(2));
                F<Button>(dlg, "btnLoadHistory").PerformClick();
                // The count box follows the imported list, which replaces the old one.
                Assert.Equal("2", F<TextBox>(dlg, "txtHistoryCount").Text);
                Assert.Equal(new[] { "/home/u/docs", "/home/u/Work" }, HistoryFolders());
                F<Button>(dlg, "btnOK").PerformClick();
            }
            // OK stores the imported list in the same order.
            Assert.Equal(new[] { "/home/u/docs", "/home/u/Work" }, Program.settingData.FolderHistory.Select(h => h.sFolder));
        }

        [Fact]
        public void SystemTabClearsSearchHistoryLimitsHistoryAndResets()
        {
            frmSettingDailog dlg = Open(NewHome());
            F<TabControl>(dlg, "tabControlDisplay").SelectedIndex = frmSettingDailog.TAB_SYSTEM_INDEX;
            using (new ModalAnswerer())
            {
                // Removes the single search entry that Open seeded.
                F<Button>(dlg, "btnSearchHistoryClear").PerformClick();
                F<TrackBar>(dlg, "trackBarMaxHistory").Value = 30;
                // The text shows the trackbar value times 100, so 30 gives 3000.
                Assert.Equal("3000", F<TextBox>(dlg, "txtSliderCount").Text);
                F<Button>(dlg, "btnOK").PerformClick();
                Assert.Empty(Program.settingData.sSearchBoxHistory);
                Assert.Equal(3000, Program.settingData.nFolderHistoryMax);

                // 初期化: 既定値に戻り、履歴は残り、設定画面はシステムタブで開き直す
                dlg = frmSettingDailog.Instance();
                dlg.Show();
                F<TabControl>(dlg, "tabControlDisplay").SelectedIndex = frmSettingDailog.TAB_SYSTEM_INDEX;
                // Reset restores the defaults and closes the dialog; its confirmation box is
                // answered OK.
                F<Button>(dlg, "btnSettingInit").PerformClick();
            }
            Assert.True(dlg.IsDisposed);
            Assert.Equal(Program.FOLDER_HISTORY_INIT, Program.settingData.nFolderHistoryMax);
            Assert.Empty(Program.settingData.ProgramSetting);
            // Folder history survives the reset, while the program list is emptied.
            Assert.Equal(3, Program.settingData.FolderHistory.Length);
            // Instance already holds a new, open dialog, selected on the system tab.
            frmSettingDailog dlgNew = frmSettingDailog.Instance();
            Assert.False(dlgNew.IsDisposed);
            Assert.Equal(frmSettingDailog.TAB_SYSTEM_INDEX, F<TabControl>(dlgNew, "tabControlDisplay").SelectedIndex);
            dlgNew.Close();
        }

        [Fact]
        public void InfoTabShowsVersionAndStartsUpdateCheck()
        {
            frmSettingDailog dlg = Open(NewHome());
            F<TabControl>(dlg, "tabControlDisplay").SelectedIndex = frmSettingDailog.TAB_INFO_INDEX;
            Assert.Equal("Version 1.47", F<TextBox>(dlg, "txtVersion").Text);
            // Status is set to NONE first, so the later change to ACCESS can only come from the
            // button.
            Program.settingData.nWebCheckStatus = Program.WEB_UPD_STATUS_NONE;
            F<Button>(dlg, "btnWebUpdateCheck").PerformClick();
            // A static flag on frmWebUpdateCheck, read by passing the Type to F.
            Assert.True(F<bool>(typeof(frmWebUpdateCheck), "bManualUpdateCheck"));
            Assert.Equal(Program.WEB_UPD_STATUS_ACCESS, Program.settingData.nWebCheckStatus);
            dlg.Close();
        }
    }
}
