using System;

namespace f_footmark
{
	/// <summary>
	/// ウィンドウメッセージ定数
	/// </summary>
	public class clsWMconstants
	{
		public const uint WM_COMMAND = 0x0111;
	}
}
