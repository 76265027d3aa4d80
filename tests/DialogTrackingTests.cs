/*
 * Unit tests drive frmFolderList.UpdateDialogInfo directly with tab-separated notification strings
 * and then inspect the static state it changes: the history, program settings and folder groups in
 * Program.settingData, and the frmFolderList.folderListManager array. Setup resets that shared
 * state before each test and installs one tracked dialog with handle 1234, so Payload calls that
 * pass 1234 reach it and other handles do not. The folder-group test calls GetFolderGroupPos on
 * its own, without any notification.
 */
using System;
using f_footmark;
using Xunit;

namespace f_footmark.Tests
{
    /// <summary>
    /// Every test here mutates static state (settings, the manager array, the shared form), and
    /// xUnit never runs tests of one collection in parallel, so this attribute keeps them from
    /// interfering.
    /// </summary>
    [Collection("DialogTracking")]
    public class DialogTrackingTests
    {
        const string PRG = @"C:\Apps\edit.exe";

        /// <summary>
        /// One host form is created on first use and reused by all tests; it is never shown, and
        /// its Handle is passed as the window argument to UpdateDialogInfo.
        /// </summary>
        static frmFolderList fHost;

        // 初期設定、一覧ウィンドウのない監視中のダイアログ1件 (hDialog 1234) と、表示しないホストウィンドウ
        static frmFolderList Setup()
        {
            // Reinitialising clears history and program settings left by an earlier test, and the
            // group list is then emptied so only groups added by AddGroup count.
            Assert.True(Program.InitSettingData(ref Program.settingData));
            Program.settingData.FolderGroupList = new Program.FolderGroup[0];
            FolderListManager flm = new FolderListManager();
            // Payload calls that pass 1234 address this manager; any other handle is an unknown
            // dialog.
            flm.hDialog = (IntPtr)1234;
            flm.sProgramPath = PRG;
            flm.sCurrentFolder = "";
            flm.sUrlString = "";
            frmFolderList.folderListManager = new FolderListManager[] { flm };
            if (fHost == null) fHost = new frmFolderList();
            return fHost;
        }

        static string Payload(int nStatus, int hDialog, string sProgram, string sValue)
        {
            // Builds eleven tab-separated fields: status, dialog handle, the fixed values 10 and
            // 11, three zeros, program path, the texts EditClass and Edit, and the value; the
            // unknown-program test reads EditClass back as the registered class name.
            return nStatus + "\t" + hDialog + "\t10\t11\t0\t0\t0\t" + sProgram + "\tEditClass\tEdit\t" + sValue;
        }

        static void AddGroup(string sPath, bool bSubFolder, bool bNoHistory)
        {
            Program.FolderGroup g = new Program.FolderGroup();
            g.sGroupPath = sPath;
            g.sGroupName = "G";
            g.bSubFolder = bSubFolder;
            g.bNoHistory = bNoHistory;
            int n = Program.settingData.FolderGroupList.Length;
            // Resizing through ref replaces the settings array, so groups keep the order they were
            // added in, which the indices asserted in FolderGroupRules depend on.
            Array.Resize(ref Program.settingData.FolderGroupList, n + 1);
            Program.settingData.FolderGroupList[n] = g;
        }

        [Fact]
        public void SameFolderInOtherCaseMovesToTheTopAnd99RemovesTheDialog()
        {
            // 大文字小文字だけ違う同じフォルダ、ダイアログの破棄 (99)
            frmFolderList f = Setup();
            Assert.True(f.UpdateDialogInfo(f.Handle, Payload(13, 1234, PRG, @"D:\work")));
            Assert.True(f.UpdateDialogInfo(f.Handle, Payload(13, 1234, PRG, @"D:\docs")));
            // 同じフォルダは項目を増やさず先頭へ移る
            Assert.True(f.UpdateDialogInfo(f.Handle, Payload(13, 1234, PRG, @"d:\WORK")));
            // Three notifications but two entries: the case-only variant of D:\work replaces the
            // earlier entry instead of being added, and the stored spelling is the newest one.
            Assert.Equal(2, Program.settingData.FolderHistory.Length);
            Assert.Equal(@"d:\WORK", Program.settingData.FolderHistory[0].sFolder);

            // Status 99 for the tracked handle removes its manager, leaving an empty array.
            Assert.True(f.UpdateDialogInfo(f.Handle, Payload(99, 1234, PRG, "")));
            Assert.Empty(frmFolderList.folderListManager);
        }

        [Fact]
        public void UrlOfANewHostJoinsTheHostList()
        {
            // URLを取得するプログラムで、まだ履歴にないホストのURLとともにフォルダを記録する
            frmFolderList f = Setup();
            frmFolderList.folderListManager[0].nGetUrl = Program.GET_URL_YES;
            // Starting from an empty host list, one new host must yield exactly one entry.
            frmFolderList.sFolderHistoryUrlList = new string[0];
            // The URL notification comes first; the folder notification that follows carries it
            // into the new history entry.
            Assert.True(f.UpdateDialogInfo(f.Handle, Payload(frmFolderList.DIALOG_STATUS_GET_URL, 1234, PRG, "http://a.example/docs/1")));
            Assert.True(f.UpdateDialogInfo(f.Handle, Payload(13, 1234, PRG, @"D:\work")));
            Assert.Equal("http://a.example/docs/1", Program.settingData.FolderHistory[0].sUrl);
            Assert.Equal(1, frmFolderList.sFolderHistoryUrlList.Length);
        }

        [Fact]
        public void NothingIsRecordedWhenLearningIsOffOrTheGroupHasNoHistory()
        {
            frmFolderList f = Setup();
            // A group with subfolders and no history, so D:\private\mail below it is not recorded.
            AddGroup(@"D:\private", true, true);
            Assert.True(f.UpdateDialogInfo(f.Handle, Payload(13, 1234, PRG, @"D:\private\mail")));
            Program.settingData.bLearnHistory = false;
            Assert.True(f.UpdateDialogInfo(f.Handle, Payload(13, 1234, PRG, @"D:\work")));
            Assert.Empty(Program.settingData.FolderHistory);

            // 不正な通知や監視していないダイアログの通知は何も変えない
            Program.settingData.bLearnHistory = true;
            // Only three fields: the malformed text is rejected with false.
            Assert.False(f.UpdateDialogInfo(f.Handle, "13\t1234\tD:\\work"));
            // Handle 999 has no manager, so the notification is rejected.
            Assert.False(f.UpdateDialogInfo(f.Handle, Payload(13, 999, PRG, @"D:\work")));
            Assert.Empty(Program.settingData.FolderHistory);
        }

        [Fact]
        public void UnknownProgramIsRegisteredFirstAndAnIgnoredOneGetsNoList()
        {
            frmFolderList f = Setup();
            // With this flag on, a newly seen program is registered as ignored.
            Program.settingData.bInitProgramIgnore = true;
            Program.ProgramSetting old = new Program.ProgramSetting();
            old.sProgramPath = @"C:\Old\old.exe";
            Program.settingData.ProgramSetting = new Program.ProgramSetting[] { old };

            f.UpdateDialogInfo(f.Handle, Payload(0, 777, @"C:\New\new.exe", @"D:\"));
            // The new program is inserted at index 0 ahead of the existing entry, not appended.
            Assert.Equal(2, Program.settingData.ProgramSetting.Length);
            Assert.Equal(@"C:\New\new.exe", Program.settingData.ProgramSetting[0].sProgramPath);
            Assert.True(Program.settingData.ProgramSetting[0].bIgnore);
            Assert.Equal("EditClass", Program.settingData.ProgramSetting[0].sClassName);
            // Because the program is ignored, no list window exists for dialog 777 and the search
            // returns -1.
            Assert.Equal(-1, frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, (IntPtr)777, IntPtr.Zero, IntPtr.Zero));
        }

        [Fact]
        public void FolderGroupRules()
        {
            Setup();
            AddGroup(@"D:\Work", false, false);
            AddGroup(@"D:\Work\", true, false);
            AddGroup(@"E:\", true, false);
            // Entry 0 has no subfolders yet matches its own folder despite different case and a
            // trailing backslash; entry 1 names the same folder, but the earlier entry is
            // returned.
            Assert.Equal(0, frmFolderList.GetFolderGroupPos(@"d:\work\"));
            // A subfolder matches only entry 1, the one that includes subfolders.
            Assert.Equal(1, frmFolderList.GetFolderGroupPos(@"D:\Work\Sub"));
            // Sharing the text D:\Work without a separator after it matches neither D:\Work entry.
            Assert.Equal(-1, frmFolderList.GetFolderGroupPos(@"D:\Workshop"));
            Assert.Equal(2, frmFolderList.GetFolderGroupPos(@"E:\a\b"));
        }
    }
}
