using System;

namespace ObjCRuntime {
	/// <summary>
	/// Holds the handle of the main program image, opened once through dlopen with a null path and
	/// stored in Handle.
	/// </summary>
	internal static class Libraries {
		public static class __Internal {
			public static readonly IntPtr Handle = Dlfcn.dlopen (null, 0);
		}
	}
}
