/*
 * Runs the settings dialog's side of three command codes that arrive as WM_COMMAND messages. Code
 * 3 refreshes the update-check status text, code 4 opens the edit dialog for the program whose
 * path is in MainForm.sSettingProgramPath, and code 5 adds a URL rule. It also builds the
 * key-assignment list from the key code map and applies or discards settings when the form closes.
 * InitKeyCodeMap has to fill keyCodeMap before SetKeyAssignList runs, because the list takes its
 * key labels from that table. The program-edit path hands data through the shared
 * sEdit/nEdit/bEdit/dtEdit fields and writes results back into programSettingWork.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace f_footmark
{
    sealed partial class frmSettingDailog : Form
    {
        #region ウィンドウメッセージ処理

        /// <summary>
        /// The base handler runs first, so the form's normal message processing is never skipped;
        /// the custom command codes are then handled on top of it.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            // Any exception in the handler is caught and not rethrown, so a failure in one command
            // does not stop the window from processing messages.
            try
            {
                //基本のメッセージ処理
                base.WndProc(ref msg);

                //WM_COMMAND メッセージ
                if (msg.Msg == clsWinAPI.WM_COMMAND)
                {
                    // The command code is read from WParam. Only the values 3, 4 and 5 are acted
                    // on, and any other WM_COMMAND passes through with only the base handling.
                    int nLParam = (int)msg.WParam;
                    switch (nLParam)
                    {
                        //アップデートチェック
                        case 3:
                            // A zero nWebUpdateCheck means no check has run, so only the "not run"
                            // message is shown and no timestamp.
                            if (Program.settingData.nWebUpdateCheck == 0)
                            {//アップデート未実行
                                this.txtWebUpdStatus.Text = "アップデートチェックは実行していません";
                            }
                            else
                            {//アップデート実行直後
                                // The status line starts with the time of the last check, and the
                                // outcome text is appended after it, e.g. "<dtBeforeCheck>
                                // アップデートチェックに失敗しました" when nWebCheckStatus is 2.
                                this.txtWebUpdStatus.Text = Program.settingData.dtBeforeCheck.ToString();
                                if (Program.settingData.nWebCheckStatus == 2)
                                {//アップデート失敗
                                    this.txtWebUpdStatus.Text += " アップデートチェックに失敗しました";
                                }
                                else if (Program.settingData.nWebCheckStatus == 3)
                                {
                                    // Status 3 replaces the whole text, timestamp included, with
                                    // the "not run" message instead of appending to it.
                                    this.txtWebUpdStatus.Text = "アップデートチェックは実行していません";
                                }
                                else
                                {//アップデート成功
                                    // Every status other than 2 and 3 falls into this branch and
                                    // is shown as a completed check.
                                    this.txtWebUpdStatus.Text += " アップデートチェック";
                                }
                            }
                            break;

                        //プログラム設定編集
                        case 4:
                            // Stays -1 when no entry matches, which makes the code below skip
                            // opening the edit dialog.
                            int nProgramIdex = -1;
                            // The loop count comes from the list view but the data is read from
                            // programSettingWork, so both must hold the same entries in the same
                            // order.
                            for (int i = 0; i < this.lvProgramSetting.Items.Count; ++i)
                            {
                                // Paths are upper-cased before comparing, so "C:\App.exe" and
                                // "c:\app.exe" count as the same program. The first match wins and
                                // the loop stops.
                                if (MainForm.sSettingProgramPath.ToUpper().CompareTo(programSettingWork[i].sProgramPath.ToUpper()) == 0)
                                {
                                    nProgramIdex = i;
                                    // Copies every field of the matched entry into the shared edit
                                    // fields, which is where the edit dialog's values are
                                    // exchanged.
                                    sEditProgramPath = programSettingWork[nProgramIdex].sProgramPath;
                                    sEditClassName = programSettingWork[nProgramIdex].sClassName;
                                    sEditProgramTitle = programSettingWork[nProgramIdex].sProgramTitle;
                                    nEditIntervalTime = programSettingWork[nProgramIdex].nIntervalTime;
                                    bEditIgnore = programSettingWork[nProgramIdex].bIgnore;
                                    bEditNoResize = programSettingWork[nProgramIdex].bNoResize;
                                    nEditGetUrl = programSettingWork[nProgramIdex].nGetUrl;
                                    dtEditRegistTime = programSettingWork[nProgramIdex].dtRegistTime;
                                    dtEditLastUseTime = programSettingWork[nProgramIdex].dtLastUseTime;
                                    // Selecting the row highlights in the list the program being
                                    // edited.
                                    this.lvProgramSetting.Items[nProgramIdex].Selected = true;
                                    break;
                                }
                            }

                            // The edit dialog opens only when a matching program was found.
                            if (nProgramIdex >= 0)
                            {
                                frmProgramEdit frmChild = new frmProgramEdit();

                            //子画面の表示位置は親画面中央
                            frmChild.Left = (this.Width - frmChild.Width) / 2 + this.Left;
                                // Centres the child dialog on this form. For example, with Left
                                // 100, Width 600 and a child Width of 400, the child's Left is
                                // (600 - 400) / 2 + 100 = 200.
                                frmChild.Top = (this.Height - frmChild.Height) / 2 + this.Top;


                                // Changes are written back only when the dialog returns OK, so
                                // Cancel leaves programSettingWork untouched.
                                if (frmChild.ShowDialog() == DialogResult.OK)
                                {
                                    // Only five fields are copied back: title, interval, ignore,
                                    // no-resize and URL mode. Path, class name and both timestamps
                                    // keep their stored values.
                                    programSettingWork[nProgramIdex].sProgramTitle =sEditProgramTitle;
                                    programSettingWork[nProgramIdex].nIntervalTime = nEditIntervalTime;
                                    programSettingWork[nProgramIdex].bIgnore = bEditIgnore;
                                    programSettingWork[nProgramIdex].bNoResize = bEditNoResize;
                                    programSettingWork[nProgramIdex].nGetUrl = nEditGetUrl;

                                    // Refresh redraws the list so the edited values appear.
                                    this.lvProgramSetting.Refresh();

                                    // Enabling Apply lets the pending changes in
                                    // programSettingWork be committed later.
                                    this.btnApply.Enabled = true;
                                }

                            }
                            break;
                        //URLルール追加
                        case 5:
                            // Adds a URL rule seeded with the default URL held in
                            // MainForm.sSettingDefaultUrl.
                            AddUrlRule(MainForm.sSettingDefaultUrl);
                            break;
                    }
                }       
            }
            catch (Exception)
            {
                // The exception is dropped here, and the message is treated as handled with no
                // error shown.
                StackTrace objStackTrace = new StackTrace();
            }
        }

        #endregion

        #region キー割り当て表示

        /// <summary>
        /// Rebuilds lvKeyAssign with one row per function: the function name and its key label with
        /// modifier prefixes. Returns true on success and false if any exception occurred. The key
        /// codes come from keyAssignWork at the same index as functionKeyDefine, so keyAssignWork
        /// must have at least as many entries.
        /// </summary>
        private bool SetKeyAssignList(Program.FunctionKeyDefine[] functionKeyDefine)
        {
            try
            {
                // The current scroll position is saved before clearing, so the list does not jump
                // back to the top after a rebuild.
                int nTopItem = 0;
                if (lvKeyAssign.Items.Count > 0)
                { //トップの座標を記憶
                    nTopItem = lvKeyAssign.TopItem.Index;
                }

                // Clearing removes all rows, so the list always reflects only the array passed in.
                lvKeyAssign.Items.Clear();

                // Both columns start empty, so a key code with no entry in keyCodeMap shows a
                // blank key label.
                for (int i = 0; i < functionKeyDefine.Length; i++)
                {
                    string[] sRecord = new string[] { "", "" };
                    sRecord[0] = functionKeyDefine[i].sFunctionName;

                    //キーラベル検索
                    int j;
                    // A linear search through keyCodeMap takes the first matching label. Code 0
                    // matches the "(なし)" entry.
                    for (j = 0; j < keyCodeMap.Length; ++j)
                    {
                       
                        // Matches on the virtual-key code only. The modifiers are added separately
                        // below.
                        if (keyAssignWork[i].nKeyCode == keyCodeMap[j].nKeyCode)
                        {
                            sRecord[1] = keyCodeMap[j].sKeyLabel;
                            break;
                        }
                    }
                    //修飾キー検索
                    if (keyAssignWork[i].nKeyCode != 0)
                    {

                        // Bit 1 of nKeyModCode is Shift, bit 2 is Ctrl and bit 4 is Alt. Modifiers
                        // are skipped when no key is assigned (code 0).
                        if ((keyAssignWork[i].nKeyModCode & 1) == 1)
                        {
                            sRecord[1] = "Shift + " + sRecord[1];
                        }
                        // Each prefix goes in front of what is already there, so Ctrl lands before
                        // Shift. For example, mod code 3 with key 65 gives "Ctrl + Shift + A".
                        if ((keyAssignWork[i].nKeyModCode & 2) == 2)
                        {
                            sRecord[1] = "Ctrl + " + sRecord[1];
                        }
                        // Alt is applied last, so it always ends up first. Mod code 7 gives "Alt +
                        // Ctrl + Shift + <key>".
                        if ((keyAssignWork[i].nKeyModCode & 4) == 4)
                        {
                            sRecord[1] = "Alt + " + sRecord[1];
                        }
                    }

                    //行を追加
                    ListViewItem lvi = new ListViewItem(sRecord);
                    // Rows are added in the same order as functionKeyDefine, so a row's index
                    // matches its function's index.
                    this.lvKeyAssign.Items.Add(lvi);
                }

                //座標を復元
                if (nTopItem > 0 && nTopItem < lvKeyAssign.Items.Count - 1)
                {
                    // The saved index is restored only if it lies strictly between the first and
                    // the last row. Above 3 it is moved one row further down; for example, a saved
                    // 5 sets the top row to 6.
                    if (nTopItem > 3)
                    {
                        nTopItem++;
                    }
                   
                    // Setting TopItem scrolls the list so that row is at the top of the visible
                    // area.
                    lvKeyAssign.TopItem = lvKeyAssign.Items[nTopItem];
                }
                // Returns true even when the input array is empty, leaving an empty list.
                return true;
            }
            catch (Exception)
            {
                StackTrace objStackTrace = new StackTrace();
                // Any exception, such as keyAssignWork being shorter than functionKeyDefine, is
                // reported only as a false result.
                return false;
            }
        }

        #endregion

        #region キーコードマップ

        /// <summary>
        /// Fills keyCodeMap with pairs of display label and Windows virtual-key code, used to turn
        /// stored key codes into text. Returns false if filling fails.
        /// </summary>
        private bool InitKeyCodeMap()
        {
            try
            {
                // The array is first made 200 long so that entries can be written by a running
                // index. Writing more than 200 entries would throw and make the method return
                // false.
                Array.Resize<KeyCodeMap>(ref keyCodeMap, 200);

                int i = 0; //インデックスカウンタ
                
                // Entry 0 pairs code 0 with "(なし)", so an unassigned key shows that label.
                keyCodeMap[i].sKeyLabel = "(なし)";
                keyCodeMap[i].nKeyCode = 0;
                i++;

                // Letters use the virtual-key codes 65 to 90, which match the ASCII codes of the
                // upper-case letters.
                keyCodeMap[i].sKeyLabel = "A";
                keyCodeMap[i].nKeyCode = 65;
                i++;
                keyCodeMap[i].sKeyLabel = "B";
                keyCodeMap[i].nKeyCode = 66;
                i++;
                keyCodeMap[i].sKeyLabel = "C";
                keyCodeMap[i].nKeyCode = 67;
                i++;
                keyCodeMap[i].sKeyLabel = "D";
                keyCodeMap[i].nKeyCode = 68;
                i++;
                keyCodeMap[i].sKeyLabel = "E";
                keyCodeMap[i].nKeyCode = 69;
                i++;
                keyCodeMap[i].sKeyLabel = "F";
                keyCodeMap[i].nKeyCode = 70;
                i++;
                keyCodeMap[i].sKeyLabel = "G";
                keyCodeMap[i].nKeyCode = 71;
                i++;
                keyCodeMap[i].sKeyLabel = "H";
                keyCodeMap[i].nKeyCode = 72;
                i++;
                keyCodeMap[i].sKeyLabel = "I";
                keyCodeMap[i].nKeyCode = 73;
                i++;
                keyCodeMap[i].sKeyLabel = "J";
                keyCodeMap[i].nKeyCode = 74;
                i++;
                keyCodeMap[i].sKeyLabel = "K";
                keyCodeMap[i].nKeyCode = 75;
                i++;
                keyCodeMap[i].sKeyLabel = "L";
                keyCodeMap[i].nKeyCode = 76;
                i++;

                keyCodeMap[i].sKeyLabel = "M";
                keyCodeMap[i].nKeyCode = 77;
                i++;
                keyCodeMap[i].sKeyLabel = "N";
                keyCodeMap[i].nKeyCode = 78;
                i++;
                keyCodeMap[i].sKeyLabel = "O";
                keyCodeMap[i].nKeyCode = 79;
                i++;
                keyCodeMap[i].sKeyLabel = "P";
                keyCodeMap[i].nKeyCode = 80;
                i++;
                keyCodeMap[i].sKeyLabel = "Q";
                keyCodeMap[i].nKeyCode = 81;
                i++;
                keyCodeMap[i].sKeyLabel = "R";
                keyCodeMap[i].nKeyCode = 82;
                i++;
                keyCodeMap[i].sKeyLabel = "S";
                keyCodeMap[i].nKeyCode = 83;
                i++;
                keyCodeMap[i].sKeyLabel = "T";
                keyCodeMap[i].nKeyCode = 84;
                i++;
                keyCodeMap[i].sKeyLabel = "U";
                keyCodeMap[i].nKeyCode = 85;
                i++;
                keyCodeMap[i].sKeyLabel = "V";
                keyCodeMap[i].nKeyCode = 86;
                i++;
                keyCodeMap[i].sKeyLabel = "W";
                keyCodeMap[i].nKeyCode = 87;
                i++;
                keyCodeMap[i].sKeyLabel = "X";
                keyCodeMap[i].nKeyCode = 88;
                i++;
                keyCodeMap[i].sKeyLabel = "Y";
                keyCodeMap[i].nKeyCode = 89;
                i++;
                keyCodeMap[i].sKeyLabel = "Z";
                keyCodeMap[i].nKeyCode = 90;
                i++;
                // Function keys use the virtual-key codes starting at 112 for F1.
                keyCodeMap[i].sKeyLabel = "F1";
                keyCodeMap[i].nKeyCode = 112;
                i++;
                keyCodeMap[i].sKeyLabel = "F2";
                keyCodeMap[i].nKeyCode = 113;
                i++;
                keyCodeMap[i].sKeyLabel = "F3";
                keyCodeMap[i].nKeyCode = 114;
                i++;
                keyCodeMap[i].sKeyLabel = "F4";
                keyCodeMap[i].nKeyCode = 115;
                i++;
                keyCodeMap[i].sKeyLabel = "F5";
                keyCodeMap[i].nKeyCode = 116;
                i++;
                keyCodeMap[i].sKeyLabel = "F6";
                keyCodeMap[i].nKeyCode = 117;
                i++;
                keyCodeMap[i].sKeyLabel = "F7";
                keyCodeMap[i].nKeyCode = 118;
                i++;
                keyCodeMap[i].sKeyLabel = "F8";
                keyCodeMap[i].nKeyCode = 119;
                i++;
                keyCodeMap[i].sKeyLabel = "F9";
                keyCodeMap[i].nKeyCode = 120;
                i++;
                keyCodeMap[i].sKeyLabel = "F11";
                keyCodeMap[i].nKeyCode = 122;
                i++;
                keyCodeMap[i].sKeyLabel = "F12";
                keyCodeMap[i].nKeyCode = 123;
                i++;
                keyCodeMap[i].sKeyLabel = "F13";
                keyCodeMap[i].nKeyCode = 124;
                i++;
                keyCodeMap[i].sKeyLabel = "F14";
                keyCodeMap[i].nKeyCode = 125;
                i++;
                keyCodeMap[i].sKeyLabel = "F15";
                keyCodeMap[i].nKeyCode = 126;
                i++;
                keyCodeMap[i].sKeyLabel = "F16";
                keyCodeMap[i].nKeyCode = 127;
                i++;
                // The top-row digits use codes 48 to 57, with "0" listed after "9", in keyboard
                // order.
                keyCodeMap[i].sKeyLabel = "1";
                keyCodeMap[i].nKeyCode = 49;
                i++;
                keyCodeMap[i].sKeyLabel = "2";
                keyCodeMap[i].nKeyCode = 50;
                i++;
                keyCodeMap[i].sKeyLabel = "3";
                keyCodeMap[i].nKeyCode = 51;
                i++;
                keyCodeMap[i].sKeyLabel = "4";
                keyCodeMap[i].nKeyCode = 52;
                i++;
                keyCodeMap[i].sKeyLabel = "5";
                keyCodeMap[i].nKeyCode = 53;
                i++;
                keyCodeMap[i].sKeyLabel = "6";
                keyCodeMap[i].nKeyCode = 54;
                i++;
                keyCodeMap[i].sKeyLabel = "7";
                keyCodeMap[i].nKeyCode = 55;
                i++;
                keyCodeMap[i].sKeyLabel = "8";
                keyCodeMap[i].nKeyCode = 56;
                i++;
                keyCodeMap[i].sKeyLabel = "9";
                keyCodeMap[i].nKeyCode = 57;
                i++;
                keyCodeMap[i].sKeyLabel = "0";
                keyCodeMap[i].nKeyCode = 48;
                i++;
                keyCodeMap[i].sKeyLabel = "Space";
                keyCodeMap[i].nKeyCode = 32;
                i++;
                keyCodeMap[i].sKeyLabel = "←";
                keyCodeMap[i].nKeyCode = 37;
                i++;
                keyCodeMap[i].sKeyLabel = "↑";
                keyCodeMap[i].nKeyCode = 38;
                i++;
                keyCodeMap[i].sKeyLabel = "→";
                keyCodeMap[i].nKeyCode = 39;
                i++;
                keyCodeMap[i].sKeyLabel = "↓";
                keyCodeMap[i].nKeyCode = 40;
                i++;
                keyCodeMap[i].sKeyLabel = "PageUp";
                keyCodeMap[i].nKeyCode = 33;
                i++;
                keyCodeMap[i].sKeyLabel = "PageDown";
                keyCodeMap[i].nKeyCode = 34;
                i++;
                keyCodeMap[i].sKeyLabel = "Home";
                keyCodeMap[i].nKeyCode = 36;
                i++;
                keyCodeMap[i].sKeyLabel = "End";
                keyCodeMap[i].nKeyCode = 35;
                i++;
                keyCodeMap[i].sKeyLabel = "Ins";
                keyCodeMap[i].nKeyCode = 45;
                i++;
                keyCodeMap[i].sKeyLabel = "Del";
                keyCodeMap[i].nKeyCode = 46;
                i++;
                keyCodeMap[i].sKeyLabel = "Help";
                keyCodeMap[i].nKeyCode = 47;
                i++;
                // Numeric keypad digits use the separate virtual-key codes 96 to 105, so they stay
                // distinct from the top-row digits.
                keyCodeMap[i].sKeyLabel = "テンキー0";
                keyCodeMap[i].nKeyCode = 96;
                i++;
                keyCodeMap[i].sKeyLabel = "テンキー1";
                keyCodeMap[i].nKeyCode = 97;
                i++;
                keyCodeMap[i].sKeyLabel = "テンキー2";
                keyCodeMap[i].nKeyCode = 98;
                i++;
                keyCodeMap[i].sKeyLabel = "テンキー3";
                keyCodeMap[i].nKeyCode = 99;
                i++;
                keyCodeMap[i].sKeyLabel = "テンキー4";
                keyCodeMap[i].nKeyCode = 100;
                i++;
                keyCodeMap[i].sKeyLabel = "テンキー5";
                keyCodeMap[i].nKeyCode = 101;
                i++;
                keyCodeMap[i].sKeyLabel = "テンキー6";
                keyCodeMap[i].nKeyCode = 102;
                i++;
                keyCodeMap[i].sKeyLabel = "テンキー7";
                keyCodeMap[i].nKeyCode = 103;
                i++;
                keyCodeMap[i].sKeyLabel = "テンキー8";
                keyCodeMap[i].nKeyCode = 104;
                i++;
                keyCodeMap[i].sKeyLabel = "テンキー9";
                keyCodeMap[i].nKeyCode = 105;
                i++;
                // Keypad operators: 106 multiply, 107 add, 109 subtract, 110 decimal, 111 divide.
                keyCodeMap[i].sKeyLabel = "*";
                keyCodeMap[i].nKeyCode = 106;
                i++;
                keyCodeMap[i].sKeyLabel = "+";
                keyCodeMap[i].nKeyCode = 107;
                i++;
                keyCodeMap[i].sKeyLabel = "-";
                keyCodeMap[i].nKeyCode = 109;
                i++;
                keyCodeMap[i].sKeyLabel = ".";
                keyCodeMap[i].nKeyCode = 110;
                i++;
                keyCodeMap[i].sKeyLabel = "/";
                keyCodeMap[i].nKeyCode = 111;
                i++;

                //配列要素数を最終値に変更する
                Array.Resize<KeyCodeMap>(ref keyCodeMap, i);

                // By this point the array has been shrunk to exactly i entries, so no blank slots
                // are left for the lookups to scan.
                return true;
            }
            catch (Exception)
            {
                StackTrace objStackTrace = new StackTrace();
                // On failure the array may still be its 200-slot working size with only part of it
                // filled.
                return false;
            }
        }

        #endregion

        #region 設定編集

        /// <summary>
        /// Handles the form closing. It saves the window position every time, then applies or
        /// discards the edits depending on how the dialog was closed.
        /// </summary>
        private void frmSettingDailog_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                bool bApply = false;

                // Only an OK result applies the edits; closing any other way, including Cancel or
                // the title-bar button, passes false.
                if (this.DialogResult == DialogResult.OK)
                {
                    bApply = true;
                }


                // The position is stored before ApplySettingData is called, so it is kept whether
                // or not the edits are applied.
                Program.settingData.nSettingLeft = this.Left;
                Program.settingData.nSettingTop = this.Top;

                // Whether changes are committed or discarded depends only on the flag passed in
                // here.
                ApplySettingData(bApply);
            }
            catch (Exception)
            {
                // The exception is swallowed and the close is not cancelled, so the form still
                // closes even if applying the settings failed.
                StackTrace objStackTrace = new StackTrace();
            }
        }
        #endregion


    }
}
