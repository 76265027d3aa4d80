/*
 * Exchanges one length-prefixed string through a named memory-mapped region shared with another
 * process. GetSharedMemory opens or creates each region once per name under a lock and caches it
 * in a dictionary, so later writes and reads reuse the same mapping. WriteSharedMemory stores the
 * character count at offset 0 and the characters from offset 4. ReadSharedMemory checks that count
 * before copying that many characters back. Both return false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.MemoryMappedFiles;

namespace f_footmark
{
	/// <summary>
	/// フックDLLとの共有メモリ ("FF_SHARED_MEMORY") の読み書き
	/// </summary>
	/// <remarks>
	/// 名前付きのMemoryMappedFile (容量 SHARED_MEMORY_SIZE バイト) をプログラム終了まで開いたままにする。
	/// レイアウト: 先頭 Int32 (リトルエンディアン) = 文字数、オフセット4から その文字数分の UTF-16LE 文字列。
	/// 書込みは文字数→文字列の順、読込みは文字数 (0～SHARED_MEMORY_MAX_CHARS) を確認してから文字列を読む。
	/// </remarks>
	public static class clsControlSharedMemory
	{
		public const int SHARED_MEMORY_SIZE = 65536;
		/// <summary>
		/// (65536 - 4) / 2 = 32766 characters, so the 4-byte count plus two bytes per UTF-16 char
		/// fits the region.
		/// </summary>
		public const int SHARED_MEMORY_MAX_CHARS = (SHARED_MEMORY_SIZE - 4) / 2;

		// 開いた共有メモリ (名前ごと)
		static Dictionary<string, MemoryMappedFile> dicSharedMemory = new Dictionary<string, MemoryMappedFile>();

		#region 共有メモリ取得
		static MemoryMappedFile GetSharedMemory(string sName)
		{
			lock (dicSharedMemory)
			{
				MemoryMappedFile mmf;
				// Cached mappings stay open, which keeps the named region alive for the other
				// process as well.
				if (!dicSharedMemory.TryGetValue(sName, out mmf))
				{
					mmf = MemoryMappedFile.CreateOrOpen(sName, SHARED_MEMORY_SIZE);
					dicSharedMemory[sName] = mmf;
				}
				return mmf;
			}
		}
		#endregion

		#region 共有メモリ書込み
		/// <summary>
		/// 共有メモリに文字列を書き込む
		/// </summary>
		public static bool WriteSharedMemory(string sName, string sValue)
		{
			try
			{
				if (sValue == null || sValue.Length > SHARED_MEMORY_MAX_CHARS)
				{
					return false;
				}
				using (MemoryMappedViewAccessor view = GetSharedMemory(sName).CreateViewAccessor())
				{
					char[] chValue = sValue.ToCharArray();
					// Example: "abc" writes 3 at bytes 0-3 and the characters at bytes 4-9. Bytes
					// past them keep older data, which the reader ignores because of the count.
					view.Write(0, chValue.Length);
					view.WriteArray<char>(4, chValue, 0, chValue.Length);
				}
				return true;
			}
			catch (Exception)
			{
				new StackTrace();
				return false;
			}
		}
		#endregion

		#region 共有メモリ読込み
		/// <summary>
		/// 共有メモリから文字列を読み込む
		/// </summary>
		public static bool ReadSharedMemory(string sName, out string sValue)
		{
			sValue = "";
			try
			{
				using (MemoryMappedViewAccessor view = GetSharedMemory(sName).CreateViewAccessor())
				{
					int nLength = view.ReadInt32(0);
					// A negative or oversize count means the region holds no usable string, and
					// sValue stays empty.
					if (nLength < 0 || nLength > SHARED_MEMORY_MAX_CHARS)
					{
						return false;
					}
					char[] chValue = new char[nLength];
					view.ReadArray<char>(4, chValue, 0, nLength);
					sValue = new string(chValue);
				}
				return true;
			}
			catch (Exception)
			{
				new StackTrace();
				return false;
			}
		}
		#endregion
	}
}
