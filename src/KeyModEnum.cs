using System;

namespace f_footmark
{
	/// <summary>
	/// キー割り当ての修飾キー (ビットの組み合わせ)
	/// </summary>
	public enum KeyModEnum
	{
		None = 0,
		Shift = 1,
		Ctrl = 2,
		Alt = 4
	}
}
