/*
 * Static helpers built on Win32 and shell calls: they remove commands from a window's system menu,
 * resolve a path's type description and small and large icons through HKEY_CLASSES_ROOT and
 * SHGetFileInfo, extract icons from a resource file, and find a substring's position. Each method
 * with a body catches any exception and reports failure through its return value (false or -1)
 * instead of throwing. GetDefaultIcon may create an empty temporary file so the shell can supply
 * an icon for a path that does not exist, and deletes it on the normal return path.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace f_footmark
{
	public class clsCommonFunction
	{
		#region Define

		/// <summary>
		/// The values are distinct bits, but GetDefaultIcon only tests nFileType with ==, so any
		/// value other than FILE, including combinations, takes the folder/drive branch.
		/// </summary>
		public class FILE_TYPE
		{
			public  const int DRIVE     = 1;
			public	const int	FOLDER		= 2;
			public	const int	FILE			= 4;
		}

		// SHGetFileInfo SHFILEINFO 構造体
		private struct SHFILEINFO
		{
			public IntPtr hIcon; // icon
			public int    iIcon; // icon列
			public uint   nAttributes;   // SFGAO_ flags
			/// <summary>
			/// These fixed buffer sizes set the struct size that GetDefaultIcon passes to
			/// SHGetFileInfo through Marshal.SizeOf, so changing them changes the layout the shell
			/// writes into.
			/// </summary>
			[ MarshalAs ( UnmanagedType.ByValTStr, SizeConst = 260 ) ] public string sDisplayName; // 表示
			[ MarshalAs ( UnmanagedType.ByValTStr, SizeConst =  80 ) ] public string sTypeName; // 種別
		};

		private const uint SC_RESTORE  = 0xF120;
		private const uint SC_MOVE     = 0xF010;
		private const uint SC_SIZE     = 0xF000;
		private const uint SC_MINIMIZE = 0xF020;
		private const uint SC_MAXIMIZE = 0xF030;
		private const uint SC_CLOSE    = 0xF060;
		private	const uint SC_SEPARATOR= 0xF00F;

		private const int MF_BYPOSITION = 0x00000400;
		private const int MF_REMOVE     = 0x00001000;

		// 取得アイコンサイズ
		private const uint SHGFI_ICON				= 0x000000100;     // get icon
		private const uint SHGFI_LARGEICON			= 0x000000000;     // get large icon
		private const uint SHGFI_SMALLICON			= 0x000000001;     // get small icon
		private const uint SHGFI_DISPLAYNAME		= 0x000000200;     // get display name
		private const uint SHGFI_TYPENAME			= 0x000000400;     // get type name

		#endregion

		#region Method

		[DllImport("USER32.DLL")]
		static extern IntPtr GetSystemMenu(IntPtr hwnd, uint nRevert );

		[DllImport("USER32.DLL")]
		static extern uint RemoveMenu(IntPtr hMenu, uint nPosition, uint nFlags );

		[DllImport("shell32.dll")]
		static extern IntPtr SHGetFileInfo(string pszPath,
			uint dwFileAttributes,
			ref SHFILEINFO psfi,
			uint cbSizeFileInfo,
			uint uFlags);

		[DllImport("shell32.dll", CharSet=CharSet.Auto)]
		public static extern int ExtractIconEx( [MarshalAs(UnmanagedType.LPTStr )] string sPath, int nIndex, out IntPtr hLargeIcon, out IntPtr hSmallIcon, int nIcons );

		[DllImport("User32.dll")]
		private static extern bool DestroyIcon( IntPtr hIcon );
	
		/// <summary>
		/// ウィンドウハンドルよりシステムメニューを無効にする
		/// </summary>
		public static bool DisableSystemMenu( IntPtr hwnd, bool bScRestore, bool bScMove, bool bScSize, bool bScMinimize, bool bScMaximize, bool bScClose )
		{
			try
			{
				if( bScRestore )
				{
					// Flags of 0 make RemoveMenu treat the second argument as a command identifier
					// rather than a position. RemoveMenu's return values are never checked, so a
					// true result only means that no exception was raised.
					RemoveMenu( GetSystemMenu( hwnd, 0 ), SC_RESTORE, 0 );
				}
				if( bScMove )
				{
					RemoveMenu( GetSystemMenu( hwnd, 0 ), SC_MOVE, 0 );
				}
				if( bScSize )
				{
					RemoveMenu( GetSystemMenu( hwnd, 0 ), SC_SIZE, 0 );
				}
				if( bScMinimize )
				{
					RemoveMenu( GetSystemMenu( hwnd, 0 ), SC_MINIMIZE, 0 );
				}
				if( bScMaximize )
				{
					RemoveMenu( GetSystemMenu( hwnd, 0 ), SC_MAXIMIZE, 0 );
				}
				if( bScClose )
				{
					RemoveMenu( GetSystemMenu( hwnd, 0 ), SC_CLOSE, 0 );
				}
			}
			catch(Exception)
			{
				StackTrace objSt = new StackTrace();

				return( false );
			}

			return( true );
		}

		/// <summary>
		/// Windows標準のファイルアイコンを取得する
		/// </summary>
		public static bool GetDefaultIcon( string sFilePath, int nFileType, out Icon iconSmall, out Icon iconLarge, out string sExtName, out bool bDefaultIcon, out string sDisplayName )
		{
			try
			{
				string sExt = "";
				string sWorkFile = "";

				iconSmall = null;
				iconLarge = null;
				sExtName = "";
				bDefaultIcon = false;
				sDisplayName = "";
				string sGroupName = "";

				// ファイルの場合
				if( nFileType == FILE_TYPE.FILE )
				{
					// 拡張子の取得
					sExt = Path.GetExtension( sFilePath );
					sExt = sExt.ToLower();

					// 拡張子がかすでにある場合
					if( sExt.Length > 0 )
					{
						// 拡張子のレジストリを参照する
						RegistryKey objRK = Registry.ClassesRoot.OpenSubKey( Path.DirectorySeparatorChar + sExt );
						if( objRK != null )
						{
							if( objRK.ValueCount >= 1 )
							{
								sGroupName = (string)objRK.GetValue( "" );
								if( sGroupName == null )
								{
									sGroupName = "";
								}
							
								objRK.Close();
							}
						}
					}
				}
				// フォルダ・ドライブの場合
				else
				{
					// ドライブか？
					string sRootPath = Directory.GetDirectoryRoot( sFilePath );
					// A drive is detected when the path equals its own root. For example, "C:\"
					// has root "C:\" and becomes "Drive", while "C:\Work" has root "C:\" and
					// becomes "Folder".
					if( sFilePath.CompareTo( sRootPath ) == 0 )
					{
						// ドライブ
						sGroupName = "Drive";
					}
					else
					{
						// フォルダ
						sGroupName = "Folder";
					}
				}

				// 種別の取得
				if( sGroupName.Length > 0 )
				{
					// 種別のレジストリを参照する
					RegistryKey objRK = Registry.ClassesRoot.OpenSubKey( Path.DirectorySeparatorChar + sGroupName );
					if( ( objRK != null )&&( objRK.ValueCount >= 1 ) )
					{
						object oRet = objRK.GetValue( "" );
						if( oRet != null )
						{
							sExtName = oRet.ToString();
						}
						
						objRK.Close();
					}
				}
				// Fallback when the registry gave no description. ".log" becomes "LOG ファイル". An
				// empty extension or a bare "." becomes "ファイル", and so does a folder or drive
				// whose group key has no description, because sExt stays empty for them.
				if( sExtName.Length == 0 )
				{
					if( sExt.Length >= 2 )
					{
						string v_upper = sExt.ToUpper();

						sExtName = v_upper.Substring( 1 ) + " ファイル";
					}
					else
					{
						sExtName = "ファイル";
					}
				}
					// デフォルトアイコンの存在を参照する
                
				RegistryKey objRK2 = Registry.ClassesRoot.OpenSubKey( Path.DirectorySeparatorChar + sGroupName + Path.DirectorySeparatorChar + "DefaultIcon" );
				// bDefaultIcon is true whenever DefaultIcon has any default value, including one
				// that is not a string. The string "%1" is the only exception; it sets
				// bDefaultIcon back to false.
				if( objRK2 != null )
				{
					object oObject = objRK2.GetValue( "" );
					string sResult = "";
					if( oObject != null )
					{
						// 文字列であるのを確認する
						bDefaultIcon = true;
						if( oObject.GetType() == sResult.GetType() )
						{
							sResult = oObject.ToString();
							if( sResult.CompareTo( "%1" ) == 0 )
							{
								// デフォルトではない
								bDefaultIcon = false;
							}
						}
					}
					objRK2.Close();
				}

				// ファイル・フォルダーアイコンの取得
                
				// ファイルアイコンを指定して、ファイルがない場合

				if( nFileType == FILE_TYPE.FILE )
				{
					// ファイルが存在するかチェックする
					if( File.Exists( sFilePath ) == false )
					{
						// ファイルが存在しないため、空のファイルを作る
						sWorkFile = Path.GetTempFileName();
						if( sExt.Length > 0 )
						{
							// 拡張子を付ける
							File.Move( sWorkFile, sWorkFile + sExt );
							sWorkFile += sExt;
						}
						else
						{
							// 拡張子を空のファイルにする
							string v_path, v_ext;

							v_ext = Path.GetExtension(sWorkFile);
							v_path = sWorkFile.Substring(0, (sWorkFile.Length - v_ext.Length));
							File.Move(sWorkFile, v_path );
							sWorkFile = v_path;
						}
                        
						// ファイルパスを差し替える
						sFilePath = sWorkFile;
					}
				}
					// フォルダの場合
				else if( ( nFileType == FILE_TYPE.FOLDER )&&( ! Directory.Exists( sFilePath ) ) )
				{
					// A folder that does not exist is replaced by the temp directory, so a folder
					// icon is still returned.
					sFilePath = Path.GetTempPath();
				}
                
				SHFILEINFO shfi;

				shfi = new SHFILEINFO();
				// The first call requests the small icon together with the display name. A nonzero
				// result means shfi was filled in; the type name is requested but not read.
				IntPtr hImgSmall = SHGetFileInfo( sFilePath, 0, ref shfi, (uint)Marshal.SizeOf( shfi ), SHGFI_ICON | SHGFI_SMALLICON | SHGFI_DISPLAYNAME | SHGFI_TYPENAME );
                
				if( hImgSmall != IntPtr.Zero )
				{
					// アイコンは破棄してはいけない
					iconSmall = Icon.FromHandle( shfi.hIcon );
					sDisplayName = shfi.sDisplayName;
				}
			
				// SHGFI_LARGEICON is zero, so SHGFI_ICON alone returns the large icon. The same
				// shfi is reused, and its hIcon is overwritten.
				IntPtr hImgLarge = SHGetFileInfo( sFilePath, 0, ref shfi, (uint)Marshal.SizeOf( shfi ), SHGFI_ICON );
                
				if( hImgLarge != IntPtr.Zero )
				{
					// アイコンは破棄してはいけない
					iconLarge = Icon.FromHandle( shfi.hIcon );
				}
                
				if( ( iconSmall == null )||( iconLarge == null ) )
				{
					if( iconSmall == null )
					{
						iconLarge = iconSmall;
					}
					else if( iconLarge == null )
					{
						iconSmall = iconLarge;
					}
				}

				// 一時的に作成したファイルを削除する
				if( sWorkFile.Length > 0 )
				{
					// sWorkFile is non-empty only when a temporary file was created above, so an
					// existing user file is never deleted here.
					File.Delete( sWorkFile );
				}

				return( true );

			}
			catch(Exception)
			{
				StackTrace objSt = new StackTrace();

				// The out parameters are reassigned here because C# requires every out value to be
				// set on the exception path as well.
				iconLarge = null;
				iconSmall = null;
				sExtName = "";
				bDefaultIcon = false;
				sDisplayName = "";


				return( false );
			}
		}
		
		// アイコンをファイルより抽出する
		public static bool GetIconExtract( string sPath, int nIndex, out Icon iconSmall, out Icon iconLarge )
		{
			try
			{
				iconLarge = null;
				iconSmall = null;

				IntPtr hLargeIcon = System.IntPtr.Zero;
				IntPtr hSmallIcon = System.IntPtr.Zero;
				
				// Asking for one icon returns one large handle and one small handle for nIndex.
				// The count that ExtractIconEx returns is ignored, so a failed extraction is
				// caught when Icon.FromHandle rejects the handle, and the method then returns
				// false.
				ExtractIconEx( sPath, nIndex, out hLargeIcon, out hSmallIcon, 1 ); 

				// アイコンは破棄してはいけない
				iconLarge = (Icon)Icon.FromHandle( hLargeIcon ).Clone();
				iconSmall = (Icon)Icon.FromHandle( hSmallIcon ).Clone();
			
				// The clones are what is returned, and the extracted handles are released only
				// after the clones exist.
				DestroyIcon( hLargeIcon );
				DestroyIcon( hSmallIcon );

				return( true );
			}
			catch(Exception)
			{
				StackTrace objSt = new StackTrace();

				iconLarge = null;
				iconSmall = null;

				return( false );
			}
		}

		/// <summary>
		///	対象文字列配列が含まれるか調べる.
		/// </summary>
		/// <param name="sCheckString">対象文字列</param>
		/// <param name="sParts">部分文字列</param>
		/// <returns>含まれている場合には、文字列部分一致位置、含まれていない場合には-1</returns>
		public static int ComparePartsString( string sCheckString, string sParts )
		{
			try
			{
				// 文字列の長さチェック
				if( sCheckString.Length < sParts.Length )
				{
					// A pattern longer than the text cannot match. A null argument throws and is
					// caught below, which also yields -1.
					return( -1 );
				}

				// The window slides over every start position. For example, with "abcde" and "cd",
				// i runs from 0 to 3, and Substring(2, 2) is "cd", so the method returns 2. An
				// empty pattern matches at 0.
				for( int i = 0; i < sCheckString.Length - sParts.Length + 1; i++ )
				{
					string sLoopString = sCheckString.Substring( i, sParts.Length );
					if( sLoopString.CompareTo( sParts ) == 0 )
					{
						// 一致している
						return( i );
					}
				}
				// 一致しなかった
				return( -1 );
			}
			catch(Exception)
			{
				StackTrace objSt = new StackTrace();

				// 一致しなかった
				return( -1 );
			}
		}
		#endregion
	}
}
