/*
 * Installs and serves a low-level keyboard hook for folder-list windows, switches a program's
 * URL-fetch setting, and rebuilds the shared small, large and thumbnail image lists that folder
 * entries draw from. SetUrlProgram writes the setting, flags every folder-list manager for that
 * program and posts IDM_SETTING to the folder-list window. The hook callback finds the folder-list
 * manager tied to the foreground window, forwards configured key releases to its parts window and
 * marks its dialog on Enter. InitIconList fills the three lists in a fixed order, records where
 * each icon group starts in static index fields, then renumbers the icons of cached folder lists.
 * GetItemTitle reads those indexes and the special-folder table to label a path and pick its icon,
 * so it depends on InitIconList having run first.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Windows.Forms;


namespace f_footmark
{
	public partial class frmFolderList : Form
	{

        /// <summary>
        /// Finds the first program setting whose path matches sTargetProgramPath and stores
        /// GET_URL_YES or GET_URL_NO in its nGetUrl. If the stored value already equals the new
        /// one, it stops: no manager is touched and no message is posted. Otherwise every
        /// folder-list manager for that program gets the new bUrlRuleCheck and a raised
        /// bCheckUrlFlag, and IDM_SETTING is posted to the folder-list window. An unknown path
        /// changes nothing. Exceptions end the method silently, so the caller gets no sign that an
        /// update stopped part way.
        /// </summary>
        public static void SetUrlProgram(bool bGetUrl, string sTargetProgramPath)
		{
            try
            {
                int i;
                for (i = 0; i < Program.settingData.ProgramSetting.Length; i++)
                {
                    // Both sides are upper-cased before CompareTo, so the match ignores case:
                    // "c:\tools\app.exe" matches "C:\TOOLS\APP.EXE". A null sTargetProgramPath
                    // throws here and lands in the catch.
                    if (Program.settingData.ProgramSetting[i].sProgramPath.ToUpper().CompareTo(sTargetProgramPath.ToUpper()) == 0)
                    {

                        int nValue;
                        if (bGetUrl)
                        {
                            nValue = Program.GET_URL_YES;
                        }
                        else
                        {
                            nValue = Program.GET_URL_NO;
                        }

                        // This early exit keeps a repeated call with the same flag from posting a
                        // redundant IDM_SETTING message.
                        if (nValue == Program.settingData.ProgramSetting[i].nGetUrl)
                        {
                            break;
                        }
                        Program.settingData.ProgramSetting[i].nGetUrl = nValue;

                        int j;
                        // The inner loop does not break on a match, so each manager entry that
                        // shares this program path receives the new flag, not only the first.
                        for (j = 0; j < folderListManager.Length; j++)
                        {
                            if (folderListManager[j].sProgramPath.ToUpper().CompareTo(sTargetProgramPath.ToUpper()) == 0)
                            {
                                folderListManager[j].bUrlRuleCheck = bGetUrl;
                                folderListManager[j].fFolderListParts.bCheckUrlFlag = true;
                            }
                        }
                        // PostMessage only queues the command. It is handled later on the
                        // folder-list window's own thread, and this method does not wait for it.
                        clsWinAPI.PostMessage(Program.hFolderList, clsWinAPI.WM_COMMAND, (UInt32)IDM_SETTING, 0);

                        // Only the first matching program setting is processed. A later entry with
                        // the same path keeps its old nGetUrl.
                        break;
                    }
                }
            }
            catch (System.Exception e)
            {
                // The handler records nothing and returns normally. Changes already made to the
                // settings or managers before the failure are not rolled back.
                StackTrace st = new StackTrace();
            }
        }

        /// <summary>
        /// Installs procKeyboard as a WH_KEYBOARD_LL hook. The module handle comes from the current
        /// process's main module, and thread id 0 makes the hook watch keyboard input for all
        /// threads on the desktop. It returns the hook handle, or IntPtr.Zero if the module handle
        /// cannot be found, SetWindowsHookEx fails or an exception occurs. The delegate passed in
        /// must stay referenced for as long as the hook is installed, or the garbage collector can
        /// reclaim it while Windows still calls it.
        /// </summary>
        static IntPtr InitKeyboardHook(clsWinAPI.LowLevelKeyboardProc procKeyboard)
        {
            Process proc;
            ProcessModule mod;

            try
            {
                // The using blocks release the Process and ProcessModule wrappers once the name
                // has been read. A handle from GetModuleHandle does not add a module reference, so
                // nothing else needs releasing.
                using (proc = Process.GetCurrentProcess())
                {
                    using (mod = proc.MainModule)
                    {
                        IntPtr hMod = clsWinAPI.GetModuleHandle(mod.ModuleName);
                        // Without a module handle the hook is not attempted, and the zero handle
                        // tells the caller that no hook is active.
                        if (hMod == IntPtr.Zero)
                        {
                            return IntPtr.Zero;
                        }

                        // SetWindowsHookEx itself returns zero on failure, and that value is
                        // passed straight back.
                        IntPtr ret =clsWinAPI.SetWindowsHookEx(clsWinAPI.WH_KEYBOARD_LL, procKeyboard, hMod, 0);

                        return ret;
                    }
                }
            }
            catch (System.Exception e)
            {
                StackTrace st = new StackTrace();
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// Called by Windows for each low-level keyboard event while the hook is installed. It
        /// reacts only when at least one folder-list manager exists. On a key release (WM_KEYUP or
        /// WM_SYSKEYUP) it sends the key to the foreground manager's parts window if the key and
        /// modifiers match a KeyAssign entry. On an Enter key-down in a manager's dialog it marks
        /// that dialog. In the normal path the event then goes on to the next hook unchanged, so
        /// the hook never swallows keys.
        /// </summary>
        static IntPtr procKeyboardHookCallback(
          int nCode, IntPtr wParam, IntPtr lParam)
        {
            try
            {
                // A negative nCode means the event must be passed on without processing. Such
                // events skip straight to CallNextHookEx.
                if (nCode >= 0)
                {
                    if (folderListManager.Length > 0)
                    {
                        // WM_SYSKEYUP is included so that releases of keys typed while Alt is held
                        // are also matched against the assignments.
                        if (wParam == (IntPtr)clsWinAPI.WM_KEYUP || wParam == (IntPtr)clsWinAPI.WM_SYSKEYUP)
                        {
                            // lParam points to a KBDLLHOOKSTRUCT whose first field is the
                            // virtual-key code, so reading one Int32 gives that code.
                            int keyCode = Marshal.ReadInt32(lParam);
                            IntPtr hActiveWnd = clsWinAPI.GetForegroundWindow();
                            if (hActiveWnd != IntPtr.Zero)
                            {
                                // Only a non-negative result counts as a match. Keys pressed in
                                // windows that belong to no folder-list manager are ignored.
                                int nFolderListWnd = SearchFolderListWnd(folderListManager, hActiveWnd, IntPtr.Zero, IntPtr.Zero);
                                if (nFolderListWnd >= 0)
                                {
                                    // keyMod encodes the current modifiers as a bit mask to
                                    // compare with nKeyModCode: Shift = 1, Ctrl = 2, Alt = 4. For
                                    // example, Ctrl+Shift gives 1 + 2 = 3.
                                    int keyMod = 0;
                                    Keys lParams = Keys.None;
                                    if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                                    {
                                        keyMod += 1;
                                        lParams = lParams & Keys.Shift;
                                    }
                                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                                    {
                                        keyMod += 2;
                                        lParams = lParams & Keys.Control;

                                    }
                                    if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
                                    {
                                        keyMod += 4;
                                        lParams = lParams & Keys.Alt;

                                    }
                                    int i;
                                    // The first KeyAssign entry whose key code and modifier mask
                                    // both match wins. If none matches, the release is not
                                    // forwarded.
                                    for (i = 0; i < Program.settingData.KeyAssign.Length; i++)
                                    {
                                        if (Program.settingData.KeyAssign[i].nKeyCode == keyCode && Program.settingData.KeyAssign[i].nKeyModCode == keyMod)
                                        {
                                            // A manager whose parts form is null gets no message.
                                            // The loop stops here rather than trying later
                                            // assignments.
                                            if (folderListManager[nFolderListWnd].fFolderListParts==null)
                                            {
                                                break;
                                            }
                                            // SendMessage is synchronous, so the parts window
                                            // handles this WM_KEYUP while the hook call is still
                                            // in progress. Slow work in that handler delays every
                                            // keystroke on the desktop.
                                            clsWinAPI.SendMessage(folderListManager[nFolderListWnd].fFolderListParts.Handle, clsWinAPI.WM_KEYUP, (UInt32)keyCode, (UInt32)lParams);
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                        else if (wParam == (IntPtr)clsWinAPI.WM_KEYDOWN)
                        {
                            int keyCode = Marshal.ReadInt32(lParam);

                            // Among key-downs, only Enter is handled. Every other key-down passes
                            // through untouched.
                            if (keyCode == (int)Keys.Enter)
                            {
                                IntPtr hActiveWnd = clsWinAPI.GetForegroundWindow();
                                if (hActiveWnd != IntPtr.Zero)
                                {
                                    int nFolderListWnd = SearchFolderListWnd(folderListManager, hActiveWnd, IntPtr.Zero, IntPtr.Zero);
                                    if (nFolderListWnd >= 0)
                                    {
                                        // The mark applies only when the foreground window is the
                                        // manager's dialog itself. Enter pressed in the manager's
                                        // main window does nothing here.
                                        if (hActiveWnd == folderListManager[nFolderListWnd].hDialog)
                                        {
                                            // nDialogStatus becomes 1 and dtUpdateTime is set one
                                            // second before now. A later check of the form "now
                                            // minus dtUpdateTime" therefore already sees at least
                                            // a second elapsed.
                                            folderListManager[nFolderListWnd].nDialogStatus = 1;
                                            folderListManager[nFolderListWnd].dtUpdateTime = DateTime.Now.AddSeconds(-1.0);
                                        }

                                    }
                                }
                            }

                        }
                    }
                }

                // pKeyboardHookID is used as the handle for forwarding, so the event reaches the
                // remaining hooks and the target window.
                return clsWinAPI.CallNextHookEx(pKeyboardHookID, nCode, wParam, lParam);
            }
            catch (System.Exception e)
            {
                StackTrace st = new StackTrace();

                // When an exception occurs, the method returns IntPtr.Zero instead of the next
                // hook's result.
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// Rebuilds the image lists from scratch in a fixed order. First come the eight folder
        /// colours, then the ignore icon, the eight favourite colours, the sort glyphs and a NoIcon
        /// entry. After those come one entry per distinct special folder, the file-based group
        /// icons and the file-based favourite icons. Each step adds exactly one image to every
        /// list, so one index addresses the same picture in all three. It returns true when the
        /// whole rebuild finishes and false on any exception. The finally block releases the icons
        /// and bitmap the shared locals last held.
        /// </summary>
        static bool InitIconList()
        {
            Icon iconSmall = null;
            Icon iconLarge = null;
            Icon iconThumb = null;
            Bitmap bmpThumb = null;

            try
            {
              
                string sIconExePath = "";
                bool bIconThread = false;
                bool bMarge = false;
                string sDisplayTitle = "";

                // The small and large lists use fixed 16 and 32 pixel sizes, while the thumbnail
                // list takes nThumbSize: a setting of 48 gives 48x48 thumbnails. A 32-bit colour
                // depth keeps each icon's alpha channel.
                imageSmallIcon.Images.Clear();
                imageSmallIcon.ImageSize = new Size(16, 16);
                imageSmallIcon.TransparentColor = Color.Transparent;
                imageSmallIcon.ColorDepth = ColorDepth.Depth32Bit;
                imageLargeIcon.Images.Clear();
                imageLargeIcon.ImageSize = new Size(32, 32);
                imageLargeIcon.TransparentColor = Color.Transparent;
                imageLargeIcon.ColorDepth = ColorDepth.Depth32Bit;
                imageThumbIcon.Images.Clear();
                imageThumbIcon.ImageSize = new Size(Program.settingData.nThumbSize, Program.settingData.nThumbSize);
                imageThumbIcon.TransparentColor = Color.Transparent;
                imageThumbIcon.ColorDepth = ColorDepth.Depth32Bit;

                // The cached thumbnail images are emptied along with the three lists.
                Array.Resize<Program.CacheThumbImage>(ref Program.cacheThumbImage, 0);

                Icon iconSP = null;
                Icon iconLP = null;
                Bitmap bmpSP = null;

                bMarge = false;
                // The temp directory's icon becomes the plain folder icon. When a large icon is
                // available, bMarge is set so that an ignore icon can be built from it further
                // down.
                if (clsCommonFunction.GetDefaultIcon(Path.GetTempPath(), 2, out iconSP, out iconLP, out sIconExePath, out bIconThread, out sDisplayTitle))
                {
                    if (iconLP != null)
                    {
                        bMarge = true;
                        // bmpSP is the thumbnail-sized rendering of the temp-folder icon. If
                        // drawing fails, the unscaled large bitmap is used instead.
                        if (!DrawThumbIconBitmap(Program.settingData.nThumbSize, iconLP.ToBitmap(), out bmpSP))
                        {
                            bmpSP = iconLP.ToBitmap();
                        }
                    }
                }
                else
                {
                    // When no default icon can be read, the yellow resource icons stand in and
                    // bMarge stays false. The ignore icon then falls back to the white folder.
                    iconSP = MainResource.IconFolderYellow_16;
                    iconLP = MainResource.IconFolderYellow;
                    if (!DrawThumbIconBitmap(Program.settingData.nThumbSize, iconLP.ToBitmap(), out bmpSP))
                    {
                        bmpSP = iconLP.ToBitmap();
                    }
                }

                // nIconFolderIndex gets eight slots, one per colour constant. An index equal to
                // none of the named constants takes the default branch and the temp-folder icon.
                // Other code uses nIconFolderIndex[0] as the generic folder icon.
                Array.Resize<int>(ref nIconFolderIndex, 8);
                int i;
                for (i = 0; i < 8; i++)
                {
                    switch (i)
                    {
                        case Program.FOLDER_ICON_WHITE:
                            iconSmall = MainResource.IconFolderWhite_16;
                            iconLarge = MainResource.IconFolderWhite;
                            break;
                        case Program.FOLDER_ICON_BLUE:
                            iconSmall = MainResource.IconFolderBlue_16;
                            iconLarge = MainResource.IconFolderBlue;
                            break;
                        case Program.FOLDER_ICON_CYAN:
                            iconSmall = MainResource.IconFolderCyan_16;
                            iconLarge = MainResource.IconFolderCyan;
                            break;
                        case Program.FOLDER_ICON_GREEN:
                            iconSmall = MainResource.IconFolderGreen_16;
                            iconLarge = MainResource.IconFolderGreen;
                            break;
                        case Program.FOLDER_ICON_MAGENTA:
                            iconSmall = MainResource.IconFolderMagenta_16;
                            iconLarge = MainResource.IconFolderMagenta;
                            break;
                        case Program.FOLDER_ICON_PURPLE:
                            iconSmall = MainResource.IconFolderPurple_16;
                            iconLarge = MainResource.IconFolderPurple;
                            break;
                        case Program.FOLDER_ICON_RED:
                            iconSmall = MainResource.IconFolderRed_16;
                            iconLarge = MainResource.IconFolderRed;
                            break;
                        default:
                            iconSmall = iconSP;
                            iconLarge = iconLP;
                            break;
                    }

                    imageSmallIcon.Images.Add(iconSmall);
                    imageLargeIcon.Images.Add(iconLarge);

                    bmpThumb = null;
                    // A clone is stored because bmpThumb is disposed at the end of each iteration.
                    if (DrawThumbIconBitmap(Program.settingData.nThumbSize, iconLarge.ToBitmap(), out bmpThumb))
                    {
                        imageThumbIcon.Images.Add((Bitmap)bmpThumb.Clone());
                    }
                    else
                    {
                        // When the thumbnail cannot be drawn, the large icon is added to the
                        // thumbnail list instead.
                        imageThumbIcon.Images.Add(iconLarge);
                    }

                    // Count minus one is the index of the image just added. It is valid in the
                    // large and thumbnail lists too, because each list grew by one in this
                    // iteration.
                    nIconFolderIndex[i] = imageSmallIcon.Images.Count - 1;

                    if (bmpThumb != null)
                    {
                        bmpThumb.Dispose();
                        bmpThumb = null;
                    }
                }

                // GetIgnoreIcon combines the temp-folder icons into small, large and thumbnail
                // ignore images. If it fails, bMarge is cleared so that the white folder is added
                // instead. In both cases nIgnoreIconFolderIndex ends up on the last image added.
                if (bMarge)
                {
                    Bitmap tmpSmall = null;
                    Bitmap tmpLarge = null;
                    Bitmap tmpThumb = null;
                    if (GetIgnoreIcon(iconSP.ToBitmap(), iconLP.ToBitmap(), bmpSP, out tmpSmall, out tmpLarge, out tmpThumb))
                    {
                        // Clones are stored because the three temporaries are disposed immediately
                        // afterwards, whatever the outcome.
                        imageSmallIcon.Images.Add((Bitmap)tmpSmall.Clone());
                        imageLargeIcon.Images.Add((Bitmap)tmpLarge.Clone());
                        imageThumbIcon.Images.Add((Bitmap)tmpThumb.Clone());
                    }
                    else
                    {
                        bMarge = false;
                    }
                    if (tmpSmall != null)
                    {
                        tmpSmall.Dispose();
                    }
                    tmpSmall = null;
                    if (tmpLarge != null)
                    {
                        tmpLarge.Dispose();
                    }
                    tmpLarge = null;
                    if (tmpThumb != null)
                    {
                        tmpThumb.Dispose();
                    }
                    tmpThumb = null;
                }
                if (!bMarge)
                {
                    imageSmallIcon.Images.Add(MainResource.IconFolderWhite_16);
                    imageLargeIcon.Images.Add(MainResource.IconFolderWhite);
                    iconLP = MainResource.IconFolderWhite;
                    // This step uses DrawThumbIcon, which returns an Icon, rather than the bitmap
                    // variant used above.
                    if (!DrawThumbIcon(Program.settingData.nThumbSize, iconLP, out iconThumb))
                    {
                        iconThumb = iconLP;
                    }
                    imageThumbIcon.Images.Add(iconThumb);
                }

                // Whichever branch ran, the ignore image is the last one added, so this index is
                // correct for both.
                nIgnoreIconFolderIndex = (imageSmallIcon.Images.Count - 1);

                if (iconSP != null)
                {
                    iconSP.Dispose();
                }
                iconSP = null;
                if (iconLP != null)
                {
                    iconLP.Dispose();
                }
                iconLP = null;
                if (bmpSP != null)
                {
                    bmpSP.Dispose();
                }
                bmpSP = null;

                // The favourite loop fills eight slots the same way as the folder loop. On Windows
                // 2000 the yellow slot takes a separate icon set, and any index not named by a
                // constant falls back to the normal yellow icon.
                Array.Resize<int>(ref nFavoriteIconIndex, 8);
                int j;
                for (j = 0; j < 8; j++)
                {
                    switch (j)
                    {
                        case Program.FAVORITE_ICON_YELLOW:
                            if (Program.nOsVersion == clsWinAPI.OsVersion.m2000)
                            {
                                iconSmall = MainResource.IconFavoriteFolder2000Yellow_16;
                                iconLarge = MainResource.IconFavoriteFolder2000Yellow;
                            }
                            else
                            {
                                iconSmall = MainResource.IconFavoriteFolderYellow_16;
                                iconLarge = MainResource.IconFavoriteFolderYellow;
                            }
                            break;
                        case Program.FAVORITE_ICON_WHITE:
                            iconSmall = MainResource.IconFavoriteFolderWhite_16;
                            iconLarge = MainResource.IconFavoriteFolderWhite;
                            break;
                        case Program.FAVORITE_ICON_BLUE:
                            iconSmall = MainResource.IconFavoriteFolderBlue_16;
                            iconLarge = MainResource.IconFavoriteFolderBlue;
                            break;
                        case Program.FAVORITE_ICON_CYAN:
                            iconSmall = MainResource.IconFavoriteFolderCyan_16;
                            iconLarge = MainResource.IconFavoriteFolderCyan;
                            break;
                        case Program.FAVORITE_ICON_GREEN:
                            iconSmall = MainResource.IconFavoriteFolderGreen_16;
                            iconLarge = MainResource.IconFavoriteFolderGreen;
                            break;
                        case Program.FAVORITE_ICON_MAGENTA:
                            iconSmall = MainResource.IconFavoriteFolderMagenta_16;
                            iconLarge = MainResource.IconFavoriteFolderMagenta;
                            break;
                        case Program.FAVORITE_ICON_PURPLE:
                            iconSmall = MainResource.IconFavoriteFolderPurple_16;
                            iconLarge = MainResource.IconFavoriteFolderPurple;
                            break;
                        case Program.FAVORITE_ICON_RED:
                            iconSmall = MainResource.IconFavoriteFolderRed_16;
                            iconLarge = MainResource.IconFavoriteFolderRed;
                            break;
                        default:
                            iconSmall = MainResource.IconFavoriteFolderYellow_16;
                            iconLarge = MainResource.IconFavoriteFolderYellow;
                            break;
                    }

                    imageSmallIcon.Images.Add(iconSmall);
                    imageLargeIcon.Images.Add(iconLarge);

                    if (DrawThumbIcon(Program.settingData.nThumbSize, iconLarge, out iconThumb))
                    {
                        imageThumbIcon.Images.Add(iconThumb);
                    }
                    else
                    {
                        // As in the folder loop, a failed thumbnail adds the large icon to the
                        // thumbnail list instead.
                        imageThumbIcon.Images.Add(iconLarge);
                    }

                    // Recorded after all three lists have grown by one. nFavoriteIconIndex[j]
                    // therefore refers to the favourite image just added.
                    nFavoriteIconIndex[j] = (imageSmallIcon.Images.Count - 1);
                }

                // The ascending and descending sort glyphs and the NoIcon image are each added to
                // all three lists, so their saved indexes stay aligned with the rest.
                imageSmallIcon.Images.Add(MainResource.SortGlyphAsc);
                imageLargeIcon.Images.Add(MainResource.SortGlyphAsc);
                imageThumbIcon.Images.Add(MainResource.SortGlyphAsc);
                nImageSortAscIndex = (imageSmallIcon.Images.Count - 1);

                imageSmallIcon.Images.Add(MainResource.SortGlyphDesc);
                imageLargeIcon.Images.Add(MainResource.SortGlyphDesc);
                imageThumbIcon.Images.Add(MainResource.SortGlyphDesc);
                nImageSortDescIndex = (imageSmallIcon.Images.Count - 1);

                imageSmallIcon.Images.Add(MainResource.NoIcon);
                imageLargeIcon.Images.Add(MainResource.NoIcon);
                imageThumbIcon.Images.Add(MainResource.NoIcon);
                nImageNull = (imageSmallIcon.Images.Count - 1);

                // The table holds room for 100 entries, 23 are filled, and it is trimmed to that
                // count below. Order matters: when two entries resolve to the same path, only the
                // earlier one is kept. MyDocuments and Personal are the same enum value, so
                // Personal is always dropped as a duplicate. When Desktop and DesktopDirectory
                // resolve to the same path, the Desktop entry is the one kept.
                int nFolderNum = 0;
                Environment.SpecialFolder[] arrSpFolder = new Environment.SpecialFolder[100];
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.ApplicationData;
                nFolderNum++;
                //* Common ApplicationData
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.CommonApplicationData;
                nFolderNum++;
                //* Common Files
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.CommonProgramFiles;
                nFolderNum++;
                //* Cookies
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.Cookies;
                nFolderNum++;
                //* Desktop()
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.Desktop;
                nFolderNum++;
                //* DesktopDirectory
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.DesktopDirectory;
                nFolderNum++;
                //* Favorites()
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.Favorites;
                nFolderNum++;
                //* History(INTERNET
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.History;
                nFolderNum++;
                //* InternetCache
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.InternetCache;
                nFolderNum++;
                //* Local ApplicationData()
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.LocalApplicationData;
                nFolderNum++;
                //* Computer(?)
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.MyComputer;
                nFolderNum++;
                //* My Documents
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.MyDocuments;
                nFolderNum++;
                //* My Music
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.MyMusic;
                nFolderNum++;
                //* My Pictures
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.MyPictures;
                nFolderNum++;
                //* My Documents()
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.Personal;
                nFolderNum++;
                //* Program Files
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.ProgramFiles;
                nFolderNum++;
                //* Programs()
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.Programs;
                nFolderNum++;
                //* Recent
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.Recent;
                nFolderNum++;
                //* SendTo
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.SendTo;
                nFolderNum++;
                //* Start Menu
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.StartMenu;
                nFolderNum++;
                //* StartUp
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.Startup;
                nFolderNum++;
                //* System folder
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.System;
                nFolderNum++;
                //* Templates
                arrSpFolder[nFolderNum] = Environment.SpecialFolder.Templates;
                nFolderNum++;

                // This trims the array to the 23 entries actually filled, so the loop below never
                // reads an unset slot.
                Array.Resize<Environment.SpecialFolder>(ref arrSpFolder, nFolderNum);
                Array.Resize<SpecialFolderList>(ref specialFolderList, 0);
                int k;
                for (k = 0; k < nFolderNum; k++)
                {
                    // GetFolderPath returns an empty string for a folder without a file-system
                    // path, such as MyComputer. Directory.Exists then rejects it, and no entry is
                    // made.
                    string sItemPath = Environment.GetFolderPath(arrSpFolder[k]);
                    if (Directory.Exists(sItemPath))
                    {
                        bool bFind = false;
                        int l;
                        for (l = 0; l < specialFolderList.Length; l++)
                        {
                            // The duplicate test is an exact, case-sensitive string comparison.
                            // Two spellings of one path that differ only in case would both be
                            // added.
                            if (sItemPath.CompareTo(specialFolderList[l].sFolderPath) == 0)
                            {
                                bFind = true;
                                break;
                            }
                        }
                        // Because of short-circuit evaluation, duplicates never reach
                        // GetDefaultIcon. A successful call supplies both the icons and the title
                        // later shown by GetItemTitle.
                        if (!bFind && clsCommonFunction.GetDefaultIcon(sItemPath, 2, out iconSmall, out iconLarge, out sIconExePath, out bIconThread, out sDisplayTitle))
                        {
                            if (iconSmall != null)
                            {
                                // On Windows 2000 or an unknown OS, the Desktop, Personal,
                                // MyPictures and MyMusic folders take icons from shell32.dll at
                                // the fixed positions below. Any other folder, or a failed
                                // extraction, keeps the icon from GetDefaultIcon.
                                if (Program.nOsVersion == clsWinAPI.OsVersion.m2000 || Program.nOsVersion == clsWinAPI.OsVersion.mUnknown)
                                {
                                    int nIconPos = -1;
                                    if (arrSpFolder[k].CompareTo(Environment.SpecialFolder.Desktop) == 0)
                                    {
                                        nIconPos = 34;
                                    }
                                    else if (arrSpFolder[k].CompareTo(Environment.SpecialFolder.Personal) == 0)
                                    {
                                        nIconPos = 126;
                                    }
                                    else if (arrSpFolder[k].CompareTo(Environment.SpecialFolder.MyPictures) == 0)
                                    {
                                        nIconPos = 127;
                                    }
                                    else if (arrSpFolder[k].CompareTo(Environment.SpecialFolder.MyMusic) == 0)
                                    {
                                        nIconPos = 128;
                                    }

                                    if (nIconPos >= 0)
                                    {
                                        // The path is built from the SystemRoot variable. If that
                                        // variable is unset, the path does not exist, File.Exists
                                        // fails and the default icon stays.
                                        string sIconPath = Environment.GetEnvironmentVariable("SystemRoot") + Path.DirectorySeparatorChar + "system32" + Path.DirectorySeparatorChar + "shell32.dll";
                                        if (File.Exists(sIconPath) && clsCommonFunction.GetIconExtract(sIconPath, nIconPos, out var iconSmallClone, out var iconLargeClone))
                                        {
                                            // The extracted icons are cloned and the originals
                                            // disposed right away, so only the clones are kept
                                            // past this block.
                                            iconSmall = (Icon)iconSmallClone.Clone();
                                            iconLarge = (Icon)iconLargeClone.Clone();
                                            if (iconSmallClone != null)
                                            {
                                                iconSmallClone.Dispose();
                                                iconSmallClone = null;
                                            }
                                            if (iconLargeClone != null)
                                            {
                                                iconLargeClone.Dispose();
                                                iconLargeClone = null;
                                            }
                                        }
                                    }
                                }
                                // Each special folder contributes one image to every list. That
                                // position is stored in nIconIndex below, so GetItemTitle and the
                                // cache pass can find it.
                                imageSmallIcon.Images.Add(iconSmall);
                                imageLargeIcon.Images.Add(iconLarge);
                                if (!DrawThumbIconBitmap(Program.settingData.nThumbSize, iconLarge.ToBitmap(), out bmpThumb))
                                {
                                    bmpThumb = iconLarge.ToBitmap();
                                }
                                imageThumbIcon.Images.Add((Bitmap)bmpThumb.Clone());

                                if (bmpThumb != null)
                                {
                                    bmpThumb.Dispose();
                                    bmpThumb = null;
                                }

                                // The table grows by one per accepted folder. Its order follows
                                // arrSpFolder with duplicates and missing folders left out.
                                int nPos = specialFolderList.Length;
                                Array.Resize<SpecialFolderList>(ref specialFolderList, nPos + 1);
                                specialFolderList[nPos].sFolderPath = sItemPath;
                                specialFolderList[nPos].sDisplayTitle = sDisplayTitle;
                                specialFolderList[nPos].nIconIndex = (imageSmallIcon.Images.Count - 1);
                            }
                        }
                    }
                }

                // Only groups whose icon type is FOLDER_GROUP_ICON_TYPE_FILE have bitmaps in the
                // icon data file. Their count sizes the blank 16x16 and 32x32 ARGB bitmaps that
                // clsIconListFile.Load fills in order.
                int nGroupIconNum = 0;
                int nGP;
                for (nGP = 0; nGP < Program.settingData.FolderGroupList.Length; nGP++)
                {
                    if (Program.settingData.FolderGroupList[nGP].nGroupIconType == Program.FOLDER_GROUP_ICON_TYPE_FILE)
                    {
                        nGroupIconNum++;
                    }
                }
                Bitmap[] bmpGroupIconSmall = new Bitmap[nGroupIconNum];
                Bitmap[] bmpGroupIconLarge = new Bitmap[nGroupIconNum];
                int nG;
                for (nG = 0; nG < nGroupIconNum; nG++)
                {
                    bmpGroupIconSmall[nG] = new Bitmap(16, 16, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    bmpGroupIconLarge[nG] = new Bitmap(32, 32, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                }
                // If Load returns false, no group images are added and nFolderGroupIconIndex keeps
                // its previous size and contents.
                if (clsIconListFile.Load(0, Program.sIconDataFileName, Program.sSettingKey, nGroupIconNum, ref bmpGroupIconSmall, ref bmpGroupIconLarge))
                {
                    int nGG = 0;
                    Array.Resize<int>(ref nFolderGroupIconIndex, Program.settingData.FolderGroupList.Length);
                    for (nGP = 0; nGP < Program.settingData.FolderGroupList.Length; nGP++)
                    {
                        if (Program.settingData.FolderGroupList[nGP].nGroupIconType == Program.FOLDER_GROUP_ICON_TYPE_FILE)
                        {
                            // Count is read before the Add, so the value equals Count minus one
                            // afterwards. nGG advances only for file-type groups, matching the
                            // order in which Load filled the bitmaps.
                            nFolderGroupIconIndex[nGP] = imageSmallIcon.Images.Count;
                            imageSmallIcon.Images.Add((Bitmap)bmpGroupIconSmall[nGG].Clone());
                            imageLargeIcon.Images.Add((Bitmap)bmpGroupIconLarge[nGG].Clone());

                            bmpThumb = null;
                            // If the thumbnail cannot be drawn, a clone of the large bitmap is
                            // used. That way the dispose below never frees the loaded bitmap
                            // itself.
                            if (!DrawThumbIconBitmap(Program.settingData.nThumbSize, bmpGroupIconLarge[nGG], out bmpThumb))
                            {
                                bmpThumb = (Bitmap)bmpGroupIconLarge[nGG].Clone();
                            }
                            imageThumbIcon.Images.Add((Bitmap)bmpThumb.Clone());

                            if (bmpThumb != null)
                            {
                                bmpThumb.Dispose();
                                bmpThumb = null;
                            }

                            nGG++;
                        }
                        else if (Program.settingData.FolderGroupList[nGP].nGroupIconType == Program.FOLDER_GROUP_ICON_TYPE_RESOURCE)
                        {
                            // A resource-type group stores nGroupIconResourceIndex as an
                            // image-list index exactly as saved. Every other type gets the plain
                            // folder icon.
                            nFolderGroupIconIndex[nGP] = Program.settingData.FolderGroupList[nGP].nGroupIconResourceIndex;
                        }
                        else
                        {
                            nFolderGroupIconIndex[nGP] = nIconFolderIndex[0];
                        }
                    }
                }
                // The loaded bitmaps are freed here, because the lists now hold clones of them.
                for (nG = 0; nG < bmpGroupIconSmall.Length; nG++)
                {
                    if (bmpGroupIconSmall[nG] != null)
                    {
                        bmpGroupIconSmall[nG].Dispose();
                        bmpGroupIconSmall[nG] = null;
                    }
                    if (bmpGroupIconLarge[nG] != null)
                    {
                        bmpGroupIconLarge[nG].Dispose();
                        bmpGroupIconLarge[nG] = null;
                    }
                }

                // The same steps repeat for favourite folders, with the file-type count reusing
                // the two arrays. Their old elements were already nulled, so the fresh bitmaps
                // below replace nothing still in use.
                nGroupIconNum = 0;
                for (nGP = 0; nGP < Program.settingData.FavoriteFolder.Length; nGP++)
                {
                    if (Program.settingData.FavoriteFolder[nGP].nFavoriteIconType == Program.FAVORITE_FOLDER_ICON_TYPE_FILE)
                    {
                        nGroupIconNum++;
                    }
                }
                Array.Resize<Bitmap>(ref bmpGroupIconSmall, nGroupIconNum);
                Array.Resize<Bitmap>(ref bmpGroupIconLarge, nGroupIconNum);
                for (nG = 0; nG < nGroupIconNum; nG++)
                {
                    bmpGroupIconSmall[nG] = new Bitmap(16, 16, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    bmpGroupIconLarge[nG] = new Bitmap(32, 32, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                }
                if (clsIconListFile.Load(1, Program.sIconDataFileName, Program.sSettingKey, nGroupIconNum, ref bmpGroupIconSmall, ref bmpGroupIconLarge))
                {
                    int nGG = 0;
                    Array.Resize<int>(ref nFavariteFolderIconIndex, Program.settingData.FavoriteFolder.Length);
                    for (nGP = 0; nGP < Program.settingData.FavoriteFolder.Length; nGP++)
                    {
                        if (Program.settingData.FavoriteFolder[nGP].nFavoriteIconType == Program.FAVORITE_FOLDER_ICON_TYPE_FILE)
                        {
                            nFavariteFolderIconIndex[nGP] = imageSmallIcon.Images.Count;
                            imageSmallIcon.Images.Add((Bitmap)bmpGroupIconSmall[nGG].Clone());
                            imageLargeIcon.Images.Add((Bitmap)bmpGroupIconLarge[nGG].Clone());

                            bmpThumb = null;
                            if (!DrawThumbIconBitmap(Program.settingData.nThumbSize, bmpGroupIconLarge[nGG], out bmpThumb))
                            {
                                bmpThumb = bmpGroupIconLarge[nGG];
                            }
                            imageThumbIcon.Images.Add((Bitmap)bmpThumb.Clone());

                            if (bmpThumb != null)
                            {
                                bmpThumb.Dispose();
                                bmpThumb = null;
                            }
                            nGG++;
                        }
                        else
                        {
                            // A favourite that is not file-based maps its
                            // nFavoriteIconResourceIndex through the eight-slot
                            // nFavoriteIconIndex. That resource index must therefore lie between 0
                            // and 7.
                            nFavariteFolderIconIndex[nGP] = nFavoriteIconIndex[Program.settingData.FavoriteFolder[nGP].nFavoriteIconResourceIndex];
                        }
                    }
                }
                for (nG = 0; nG < bmpGroupIconSmall.Length; nG++)
                {
                    if (bmpGroupIconSmall[nG] != null)
                    {
                        bmpGroupIconSmall[nG].Dispose();
                        bmpGroupIconSmall[nG] = null;
                    }
                    if (bmpGroupIconLarge[nG] != null)
                    {
                        bmpGroupIconLarge[nG].Dispose();
                        bmpGroupIconLarge[nG] = null;
                    }
                }

                Array.Resize<Bitmap>(ref bmpGroupIconSmall, 0);
                Array.Resize<Bitmap>(ref bmpGroupIconLarge, 0);

                // The icon indexes held by cached folder lists refer to the lists as they were
                // before clearing, so each entry is reassigned. Entries whose nIconType is not 9
                // are first reclassified. A folder-group match gives type 4 with the group's icon,
                // a special-folder match gives type 3 with that folder's icon, and anything else
                // gets the plain folder icon with its type unchanged.
                int nL;
                for (nL = 0; nL < cacheFolderList.Length; nL++)
                {
                    for (nG = 0; nG < cacheFolderList[nL].sflData.Length; nG++)
                    {
                        if (cacheFolderList[nL].sflData[nG].nIconType != 9)
                        {
                            // The group check runs before the special-folder check, so a folder
                            // that is both takes the group icon.
                            int nFolderGroupPos = GetFolderGroupPos(cacheFolderList[nL].sflData[nG].sFolder);
                            if (nFolderGroupPos >= 0)
                            {
                                cacheFolderList[nL].sflData[nG].nFolderType = 4;
                                cacheFolderList[nL].sflData[nG].nIconType = 4;
                                cacheFolderList[nL].sflData[nG].nIconIndex = nFolderGroupIconIndex[nFolderGroupPos];
                            }
                            else
                            {
                                cacheFolderList[nL].sflData[nG].nIconIndex = nIconFolderIndex[0];
                                int z;
                                for (z = 0; z < specialFolderList.Length; z++)
                                {
                                    if (cacheFolderList[nL].sflData[nG].sFolder.CompareTo(specialFolderList[z].sFolderPath) == 0)
                                    {
                                        cacheFolderList[nL].sflData[nG].nIconType = 3;
                                        cacheFolderList[nL].sflData[nG].nIconIndex = specialFolderList[z].nIconIndex;
                                        break;
                                    }
                                }
                            }
                        }

                        // The second step picks the final index by type. Type 4 entries keep the
                        // index set above. Type 9 entries look up nFavariteFolderIconIndex through
                        // nFolderHistoryPos, which must be within the FavoriteFolder count. Type 1
                        // entries take the ignore icon, type 3 entries are matched against the
                        // special folders again, and any other type takes the plain folder icon.
                        if (cacheFolderList[nL].sflData[nG].nIconType != 4)
                        {
                            if (cacheFolderList[nL].sflData[nG].nIconType == 9)
                            {
                                int nHPos = cacheFolderList[nL].sflData[nG].nFolderHistoryPos;
                                cacheFolderList[nL].sflData[nG].nIconIndex = nFavariteFolderIconIndex[nHPos];
                            }
                            else if (cacheFolderList[nL].sflData[nG].nIconType == 1)
                            {
                                cacheFolderList[nL].sflData[nG].nIconIndex = nIgnoreIconFolderIndex;
                            }
                            else if (cacheFolderList[nL].sflData[nG].nIconType == 4)
                            {
                                int nFolderGroupPos = GetFolderGroupPos(cacheFolderList[nL].sflData[nG].sFolder);
                                if (nFolderGroupPos >= 0)
                                {
                                    cacheFolderList[nL].sflData[nG].nIconIndex = nFolderGroupIconIndex[nFolderGroupPos];
                                }
                                else
                                {
                                    cacheFolderList[nL].sflData[nG].nIconIndex = nIconFolderIndex[0];
                                }
                            }
                            else if (cacheFolderList[nL].sflData[nG].nIconType == 3)
                            {
                                // The plain folder icon is set first as a fallback, so a type 3
                                // entry whose path is no longer a special folder still gets a
                                // valid image.
                                cacheFolderList[nL].sflData[nG].nIconIndex = nIconFolderIndex[0];
                                int z;
                                for (z = 0; z < specialFolderList.Length; z++)
                                {
                                    if (cacheFolderList[nL].sflData[nG].sFolder.CompareTo(specialFolderList[z].sFolderPath) == 0)
                                    {
                                        cacheFolderList[nL].sflData[nG].nIconIndex = specialFolderList[z].nIconIndex;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                cacheFolderList[nL].sflData[nG].nIconIndex = nIconFolderIndex[0];
                            }
                        }
                    }
                }
                return true;
            }
            catch (System.Exception e)
            {
                StackTrace st = new StackTrace();
                return false;
            }
            finally
            {
                // This runs on both the true and false returns and releases whatever the shared
                // locals last held. Exceptions from the disposal are caught here, so the result
                // from the try or catch block stands.
                try
                {
                    if (iconSmall != null)
                    {
                        iconSmall.Dispose();
                        iconSmall = null;
                    }
                    if (iconLarge != null)
                    {
                        iconLarge.Dispose();
                        iconLarge = null;
                    }
                    if (iconThumb != null)
                    {
                        iconThumb.Dispose();
                        iconThumb = null;
                    }
                    if (bmpThumb != null)
                    {
                        bmpThumb.Dispose();
                    }
                }
                catch (System.Exception e)
                {
                    StackTrace st2 = new StackTrace();
                }
            }
        }

        /// <summary>
        /// This overload gives only the title. It discards the icon index, icon type and no-history
        /// flag from the full overload.
        /// </summary>
        public static bool GetItemTitle(string sFolderPath, bool bDisplayFolderPath, bool bDisplaySpecialFolder, bool bShortPath, int nShortPathLen, out string sItemTitle)
        {

            int nIconIndex = 0;
            int nIconType = 0;
            bool bNoHistory = false;

            return GetItemTitle(sFolderPath, bDisplayFolderPath, bDisplaySpecialFolder, bShortPath, nShortPathLen, out sItemTitle, out nIconIndex, out nIconType, out bNoHistory);

        }
		/// <summary>
		/// Works out a display title and icon for a folder path. The first check is a folder-group
		/// match, which also reports bNoHistory. After that comes an exact special-folder match,
		/// then a path inside a special folder when both display flags are set, and last a plain
		/// folder. It returns false only on an exception. The outputs then keep the values they
		/// held: sItemTitle starts as the given path and the numbers start at zero.
		/// </summary>
		public static bool GetItemTitle(string sFolderPath, bool bDisplayFolderPath, bool bDisplaySpecialFolder, bool bShortPath, int nShortPathLen, out string sItemTitle, out int nIconIndex, out int nIconType, out bool bNoHistory)
		{
            sItemTitle = sFolderPath;
            nIconIndex = 0;
            nIconType = 0;
            bNoHistory = false;

            try
			{
				int nGroupPos;
				string sGroupName;
                if (sFolderPath.Length > 0)
                {
                    // A trailing separator is removed except from a three-character path.
                    // "D:\Work\" becomes "D:\Work", while a drive root such as "C:\" stays as it
                    // is. An empty path skips the check.
                    if (sFolderPath.Substring(sFolderPath.Length - 1, 1).CompareTo(Path.DirectorySeparatorChar.ToString())==0 && sFolderPath.Length != 3)
                    {
						sFolderPath = sFolderPath.Substring(0, sFolderPath.Length - 1);
					}
				}
				// Groups are checked before special folders, so a folder inside a group always
				// shows the group's name and icon.
				nGroupPos = GetFolderGroupPos(sFolderPath);
                if (nGroupPos >= 0)
				{
					if (bDisplayFolderPath)
					{
						sGroupName = Program.settingData.FolderGroupList[nGroupPos].sGroupName;
						// When the group path is a drive root such as "D:\", the remainder has no
						// leading separator, so one is added. Group "Data" on "D:\" turns
						// "D:\Work" into "Data\Work". Group "Data" on "D:\Proj" turns
						// "D:\Proj\src" into "Data\src". The Substring assumes the group path is
						// no longer than sFolderPath.
						if (sFolderPath.Length > 3 && Program.settingData.FolderGroupList[nGroupPos].sGroupPath.Length == 3 && Program.settingData.FolderGroupList[nGroupPos].sGroupPath.Substring(2, 1).CompareTo("\\") == 0)
						{
							sGroupName += "\\";
						}
						sItemTitle = MainForm.GetFolderMenuLabel(sGroupName + sFolderPath.Substring(Program.settingData.FolderGroupList[nGroupPos].sGroupPath.Length), bShortPath, nShortPathLen);
					}
					else
					{
						sItemTitle = MainForm.GetFolderTitle(sFolderPath);
					}
					// bNoHistory is set only on this path. Special and plain folders always report
					// false.
					bNoHistory = Program.settingData.FolderGroupList[nGroupPos].bNoHistory;
					nIconType = FOLDER_TYPE_GROUP;
					nIconIndex = nFolderGroupIconIndex[nGroupPos];

                    return true;
				}
                int nSPPos;
                for (nSPPos = 0; nSPPos < specialFolderList.Length; nSPPos++)
                {
                    // The exact match is case-sensitive. It compares the trimmed path with the
                    // path stored when InitIconList built the table.
                    if (sFolderPath.CompareTo(specialFolderList[nSPPos].sFolderPath) == 0)
                    {
                        if (bDisplaySpecialFolder)
                        {
                            sItemTitle = specialFolderList[nSPPos].sDisplayTitle;
                        }
                        else if (bDisplayFolderPath)
                        {
                            sItemTitle = sFolderPath;
                        }
                        else
                        {
                            sItemTitle = MainForm.GetFolderTitle(sFolderPath);
                        }
                        nIconIndex = specialFolderList[nSPPos].nIconIndex;
                        nIconType = FOLDER_TYPE_SPECIAL;

                        return true;
                    }
                    if (bDisplaySpecialFolder)
                    {
                        if (bDisplayFolderPath && sFolderPath.Length > specialFolderList[nSPPos].sFolderPath.Length && sFolderPath.Substring(0, specialFolderList[nSPPos].sFolderPath.Length).CompareTo(specialFolderList[nSPPos].sFolderPath) == 0)
                        {
                            sItemTitle = MainForm.GetFolderMenuLabel(specialFolderList[nSPPos].sDisplayTitle + sFolderPath.Substring(specialFolderList[nSPPos].sFolderPath.Length), bShortPath, nShortPathLen);
                            // A subfolder shown under a special folder's title still gets the
                            // plain folder icon and the local type, not the special folder's own
                            // icon.
                            nIconIndex = nIconFolderIndex[0];
                            nIconType = FOLDER_TYPE_LOCAL;

                            return true;
                        }
                    }
                }
                // When no group or special folder applies, the title is either the full path or
                // just the folder name, shortened according to the path settings.
                if (bDisplayFolderPath)
                {
                    sItemTitle = MainForm.GetFolderMenuLabel(sFolderPath, bShortPath, nShortPathLen);
                }
                else
                {
                    sItemTitle = MainForm.GetFolderTitle(sFolderPath);
                }
                nIconIndex = nIconFolderIndex[0];
                nIconType = FOLDER_TYPE_LOCAL;

                return true;
            }
            catch (System.Exception e)
			{
                StackTrace st = new StackTrace();

                return false;

            }

        }

        /// <summary>
        /// Draws iconSrc at its own size, centred on a transparent nIconSize square, and returns
        /// the result as an Icon. With nIconSize 48 and a 32x32 icon, the offset is (48 - 1 - 32) /
        /// 2 = 7 in integer division. A light grey frame is added when the configured thumbnail
        /// size is not 32. It returns false, with a null iconThumb, on any exception.
        /// </summary>
        public static bool DrawThumbIcon(int nIconSize, Icon iconSrc, out Icon iconThumb)
        {
            try
            {
                iconThumb = null;
                Bitmap canvas = new Bitmap(nIconSize, nIconSize);
                Graphics g = Graphics.FromImage(canvas);
                g.DrawIcon(iconSrc, new Rectangle(new Point((nIconSize - 1 - iconSrc.Width) / 2, (nIconSize - 1 - iconSrc.Height) / 2), new Size(iconSrc.Width, iconSrc.Height)));
                // The frame test and its size read Program.settingData.nThumbSize rather than
                // nIconSize. Callers in InitIconList pass that same setting, so the frame fits the
                // canvas there.
                if (Program.settingData.nThumbSize != 32)
                {
                    Pen p = new Pen(Color.LightGray, 1);
                    g.DrawRectangle(p, 0, 0, Program.settingData.nThumbSize - 1, Program.settingData.nThumbSize - 1);
                }

                // The canvas becomes an HICON through GetHicon, and Icon.FromHandle wraps that
                // handle in the returned Icon.
                iconThumb = Icon.FromHandle(canvas.GetHicon());

                if (g != null)
                {
                    g.Dispose();
                    g = null;
                }
                return true;
            }
            catch (System.Exception e)
            {
                StackTrace st = new StackTrace();
                iconThumb = null;
                return false;
            }
        }
    }
	
}
