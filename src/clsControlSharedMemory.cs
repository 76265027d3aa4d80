using System;

namespace f_footmark
{
	public static class clsControlSharedMemory
	{
		public static bool WriteSharedMemory(string sName, string sValue) { throw new NotImplementedException("issue 4"); }
		public static bool ReadSharedMemory(string sName, out string sValue) { throw new NotImplementedException("issue 4"); }
	}
}
