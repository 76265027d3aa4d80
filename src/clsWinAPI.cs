/*
 * Declares Win32 structures, message and flag constants, and P/Invoke entry points from user32,
 * kernel32 and shell32 for other classes to call directly. Each struct uses sequential layout, so
 * its field order and sizes must match the native definition or calls will read misaligned data.
 * Entry points marked CharSet.Auto marshal strings as Unicode on NT-family Windows. StringBuilder
 * arguments act as output buffers whose capacity is passed as the maximum count. Overloads of one
 * function differ only in how wParam and lParam are typed.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace f_footmark
{
	/// <summary>
	/// Win32 API 呼び出し定義 (user32 / kernel32 / shell32)
	/// </summary>
	public class clsWinAPI
	{
		#region Define

		// キーボードフック コールバック
		public delegate IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam);

		// ウィンドウ矩形
		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		// WM_COPYDATA 転送データ
		[StructLayout(LayoutKind.Sequential)]
		public struct COPYDATASTRUCT
		{
			public IntPtr dwData;
			/// <summary>
			/// This is a byte count for the block at lpData, not a character count.
			/// </summary>
			public int cbData;
			public IntPtr lpData;
		}

		// SYSTEM_INFO 先頭の共用体
		[StructLayout(LayoutKind.Sequential)]
		public struct PROCESSOR_INFO_UNION
		{
			/// <summary>
			/// Two 16-bit fields fill the same 4 bytes as the native union, which keeps the
			/// following fields at their native offsets.
			/// </summary>
			public ushort wProcessorArchitecture;
			public ushort wReserved;
		}

		// システム情報
		[StructLayout(LayoutKind.Sequential)]
		public struct SYSTEM_INFO
		{
			public PROCESSOR_INFO_UNION dwOemId;
			public uint dwPageSize;
			public IntPtr lpMinimumApplicationAddress;
			public IntPtr lpMaximumApplicationAddress;
			/// <summary>
			/// UIntPtr because the native mask is pointer-sized: 4 bytes in a 32-bit process, 8 in
			/// a 64-bit one.
			/// </summary>
			public UIntPtr dwActiveProcessorMask;
			public uint dwNumberOfProcessors;
			public uint dwProcessorType;
			public uint dwAllocationGranularity;
			public ushort wProcessorLevel;
			public ushort wProcessorRevision;
		}

		// SHGetFileInfo 取得情報
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct SHFILEINFO
		{
			public IntPtr hIcon;
			public int iIcon;
			public uint dwAttributes;
			/// <summary>
			/// These are fixed in-struct buffers of 260 and 80 characters. The size passed as
			/// cbFileInfo is Marshal.SizeOf of this struct, so the native side writes only within
			/// them.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)] public string szTypeName;
		}

		// リストビュー カラム情報
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct LVCOLUMN
		{
			public int mask;
			public int fmt;
			public int cx;
			/// <summary>
			/// This is a raw pointer, so the caller allocates and frees any column text buffer.
			/// </summary>
			public IntPtr pszText;
			public int cchTextMax;
			public int iSubItem;
			public int iImage;
			public int iOrder;
		}

		// ウィンドウメッセージ
		public enum WM : int
		{
			COMMAND = 0x0111
		}

		// ウィンドウメッセージ・スクロール
		public class WMessages
		{
			public const uint WM_COMMAND = 0x0111;
			public const uint WM_VSCROLL = 0x0115;
			public const int SB_LINEUP = 0;
			public const int SB_TOP = 6;
			public const int SB_BOTTOM = 7;
		}

		// リストビュー カラム マスク
		public class HDI
		{
			public const int LVCF_FMT = 0x0001;
			public const int LVCF_IMAGE = 0x0010;
		}

		// リストビュー カラム 書式
		public enum HDF : int
		{
			LVCFMT_LEFT = 0x0000,
			LVCFMT_RIGHT = 0x0001,
			LVCFMT_IMAGE = 0x0800,
			LVCFMT_BITMAP_ON_RIGHT = 0x1000
		}

		// リストビュー メッセージ
		public class HDM
		{
			/// <summary>
			/// 0x1000 + 96 = 0x1060: the list-view message base plus the SETCOLUMNW offset.
			/// </summary>
			public const uint LVM_SETCOLUMN = 0x1000 + 96;		// LVM_SETCOLUMNW
		}

		// OSバージョン (Program.OS_VER_* と同値)
		public class OsVersion
		{
			public const int m2000 = Program.OS_VER_WIN_2000;
			public const int mUnknown = Program.OS_VER_ETC;
		}

		public const uint WM_COMMAND = 0x0111;
		public const uint WM_SYSCOMMAND = 0x0112;
		public const int WM_COPYDATA = 0x004A;
		public const uint WM_KEYDOWN = 0x0100;
		public const uint WM_KEYUP = 0x0101;
		public const uint WM_SYSKEYUP = 0x0105;
		public const int WH_KEYBOARD_LL = 13;
		public const int SW_HIDE = 0;
		public const uint SWP_NOMOVE = 0x0002;
		public const uint SHGFI_ICON = 0x000000100;
		public const uint SHGFI_SMALLICON = 0x000000001;
		public const uint MOUSEEVENTF_LEFTDOWN = 0x0002;
		public const uint MOUSEEVENTF_LEFTUP = 0x0004;

		#endregion

		#region user32

		/// <summary>
		/// PostMessage queues the message and returns at once. SendMessage below waits for the
		/// target window procedure to return its result.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool PostMessage(IntPtr hWnd, uint Msg, uint wParam, uint lParam);

		[DllImport("user32.dll")]
		public static extern bool PostMessage(IntPtr hWnd, uint Msg, uint wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, uint wParam, uint lParam);

		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, uint wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

		/// <summary>
		/// LVCOLUMN is passed by reference, so the native side reads the struct in place during the
		/// synchronous call.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		public static extern IntPtr SendMessageListView(IntPtr hWnd, uint Msg, uint wParam, ref LVCOLUMN lParam);

		/// <summary>
		/// With a zero parent and the previous result passed as hwndChildAfter, repeated calls walk
		/// the top-level windows one by one. A null class or title matches any.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

		[DllImport("user32.dll")]
		public static extern int GetWindowRect(IntPtr hWnd, out RECT lpRect);

		[DllImport("user32.dll")]
		public static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

		[DllImport("user32.dll")]
		public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

		[DllImport("user32.dll")]
		public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

		[DllImport("user32.dll")]
		public static extern IntPtr GetParent(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll")]
		public static extern IntPtr GetActiveWindow();

		[DllImport("user32.dll")]
		public static extern IntPtr SetActiveWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern IntPtr SetFocus(IntPtr hWnd);

		/// <summary>
		/// Returns nonzero while the handle names an existing window.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int IsWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool IsWindowEnabled(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		public static extern bool DestroyWindow(IntPtr hWnd);

		/// <summary>
		/// nMaxCount includes the terminating null. The return value is the number of characters
		/// copied, or 0 when there is no text or the call fails.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

		[DllImport("user32.dll")]
		public static extern bool AnimateWindow(IntPtr hWnd, uint dwTime, uint dwFlags);

		[DllImport("user32.dll")]
		public static extern bool SetLayeredWindowAttributes(IntPtr hwnd, uint crKey, byte bAlpha, uint dwFlags);

		[DllImport("user32.dll")]
		public static extern bool ValidateRect(IntPtr hWnd, IntPtr lpRect);

		[DllImport("user32.dll")]
		public static extern uint GetDoubleClickTime();

		[DllImport("user32.dll")]
		public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint dwData, UIntPtr dwExtraInfo);

		/// <summary>
		/// Native code keeps only a function pointer to the delegate. The instance passed here must
		/// therefore stay referenced until UnhookWindowsHookEx, or the garbage collector may free
		/// it while the hook is live.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr SetWindowsHookEx(int idHook, LowLevelKeyboardProc lpfn, IntPtr hMod, uint dwThreadId);

		[DllImport("user32.dll")]
		public static extern bool UnhookWindowsHookEx(IntPtr hhk);

		/// <summary>
		/// Hook procedures pass each event on through this call so that other hooks in the chain
		/// still see it.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Releases icon handles returned by ExtractIconEx and by SHGetFileInfo with SHGFI_ICON.
		/// These handles are not freed automatically.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool DestroyIcon(IntPtr hIcon);

		#endregion

		#region kernel32

		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr GetModuleHandle(string lpModuleName);

		/// <summary>
		/// Reports the machine's native processor details even when this process runs under 32-bit
		/// emulation on a 64-bit system.
		/// </summary>
		[DllImport("kernel32.dll")]
		public static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);

		#endregion

		#region shell32

		/// <summary>
		/// With this IntPtr overload a caller can pass IntPtr.Zero for an icon size it does not
		/// want. It can also pass -1 as nIconIndex with zero pointers to get the icon count.
		/// </summary>
		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		public static extern int ExtractIconEx(string lpszFile, int nIconIndex, IntPtr phiconLarge, IntPtr phiconSmall, int nIcons);

		/// <summary>
		/// This out overload fetches one large and one small icon handle at nIconIndex. Both
		/// handles must be released with DestroyIcon.
		/// </summary>
		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		public static extern int ExtractIconEx(string lpszFile, int nIconIndex, out IntPtr phiconLarge, out IntPtr phiconSmall, int nIcons);

		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

		/// <summary>
		/// pszPath must hold at least 260 characters. The result is false when the ID list is not a
		/// file-system path.
		/// </summary>
		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		public static extern bool SHGetPathFromIDList(IntPtr pidl, StringBuilder pszPath);

		#endregion

		#region Method

		/// <summary>
		/// 1.1 より前の設定からのバージョンアップ時に一度だけ実行する
		/// (設定値の移行は呼び出し元で済んでおり、Win32 側で追加して行う処理はない)
		/// </summary>
		public static void VersionRun()
		{
		}

		#endregion
	}
}
