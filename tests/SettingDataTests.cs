/*
 * Tests the settings code: range checking, the encrypted XML settings format, saving and loading
 * through clsSettingData, and sorting folder history by date. The favourites test writes to the
 * shared static Program.settingData and changes XDG_CONFIG_HOME for the whole process, so the
 * tests run one at a time. The XML and favourites tests work in temporary locations named with a
 * fresh GUID.
 */
using System;
using f_footmark;
using Xunit;

// 各テストは Program.settingData などの共有状態を使うので順に実行する
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace f_footmark.Tests
{
    public class SettingDataTests
    {
        [Fact]
        public void CheckSettingDataClampsOutOfRangeValues()
        {
            Program.SettingData sd = new Program.SettingData();
            // The test expects initialisation to succeed and to set the folder history limit to
            // 1000 before any values are changed.
            Assert.True(Program.InitSettingData(ref sd));
            Assert.Equal(1000, sd.nFolderHistoryMax);
            sd.nOpacity = 10;
            sd.nFolderHistoryMax = 5;
            // With nOpacity set to 10, the check must reset it to 100. With the history limit set
            // to 5, the check must return it to somewhere from 100 to 10000.
            Assert.True(Program.CheckSettingData(ref sd));
            Assert.Equal(100, sd.nOpacity);
            Assert.InRange(sd.nFolderHistoryMax, 100, 10000);
        }

        [Fact]
        public void LegacyXmlSettingsRoundTripThroughTheKey()
        {
            // 旧形式 SettingData.cfg の読み込み (Program.Main の移行処理) が使う暗号化XML
            Program.SettingData sd = new Program.SettingData();
            Program.InitSettingData(ref sd);
            sd.nOpacity = 70;
            sd.sSearchBoxHistory = new string[] { "検索語" };
            string sFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ffcfg-" + Guid.NewGuid().ToString("N") + ".cfg");
            // A non-empty return counts as a successful save.
            Assert.NotEqual("", NorriTo.clsControlXml.SaveXmlStruct(sFile, sd, "testkey1", true));
            object objWork = new Program.SettingData();
            Assert.True(NorriTo.clsControlXml.LoadXmlStruct(sFile, true, ref objWork, "testkey1", true));
            Assert.Equal(70, ((Program.SettingData)objWork).nOpacity);
            Assert.Equal("検索語", ((Program.SettingData)objWork).sSearchBoxHistory[0]);
            // 鍵が違えば読めない
            objWork = new Program.SettingData();
            // Loading the same file with a different key must return false.
            Assert.False(NorriTo.clsControlXml.LoadXmlStruct(sFile, true, ref objWork, "otherkey", true));
            System.IO.File.Delete(sFile);
        }

        [Fact]
        public void ManyFavouritesLoadBack()
        {
            // プログラム指定なし・内蔵アイコンのお気に入りは値のない要素を持つ (読み込み領域の最後の空きを埋めても続きを読める)
            string sSaved = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            string sHome = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ffsd-" + Guid.NewGuid().ToString("N"));
            try
            {
                // Sets a fresh temporary config root for this test only; the finally block puts
                // the old value back.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", sHome);
                Program.InitSettingData(ref Program.settingData);
                // Each of the 20 favourites has an empty program list and an empty icon path.
                // Loading must still read every entry after these valueless elements.
                Program.settingData.FavoriteFolder = new Program.FavoriteFolder[20];
                for (int i = 0; i < Program.settingData.FavoriteFolder.Length; i++)
                {
                    Program.settingData.FavoriteFolder[i].sFolderPath = "/f" + i;
                    Program.settingData.FavoriteFolder[i].sFavoriteName = "f" + i;
                    Program.settingData.FavoriteFolder[i].sProgramPath = new string[0];
                    Program.settingData.FavoriteFolder[i].sFavoriteIconFilePath = "";
                }
                Assert.True(clsSettingData.Save(Program.settingData));
                Program.SettingData sd = new Program.SettingData();
                string sErr;
                // sErr is passed as the assertion message, so a failed load shows its error text.
                Assert.True(clsSettingData.Load(ref sd, out sErr), sErr);
                Assert.Equal(20, sd.FavoriteFolder.Length);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", sSaved);
                if (System.IO.Directory.Exists(sHome)) System.IO.Directory.Delete(sHome, true);
            }
        }

        [Fact]
        public void HistoryIsSortedNewestFirst()
        {
            Program.FolderHistory[] fh = new Program.FolderHistory[3];
            for (int i = 0; i < 3; i++)
            {
                fh[i].sProgramPath = "p" + i;
                fh[i].sFolder = "/f" + i;
                fh[i].sUrl = "";
                // Update times are one day apart starting from 2020-01-01, so /f2 is the newest
                // entry.
                fh[i].dtUpdateTime = new DateTime(2020, 1, 1).AddDays(i);
            }
            // The bounds are inclusive indices, so 0 to Length - 1 sorts the whole array. The test
            // expects newest first: /f2, /f1, /f0.
            Program.MargeSortFolderHistoryDate(ref fh, 0, fh.Length - 1);
            Assert.Equal("/f2", fh[0].sFolder);
            Assert.Equal("/f0", fh[2].sFolder);
        }
    }
}
