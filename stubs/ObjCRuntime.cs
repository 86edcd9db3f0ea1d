// Stand-in for Xamarin.iOS's ObjCRuntime and the Objective-C runtime under it: handles, classes,
// selectors and the dispatch of every message that libobjc.c hands on. A native class is a class
// of the namespace Native below with the same name; its [Export] methods answer its selectors.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Loader;
using Foundation;

namespace ObjCRuntime {
	public interface INativeObject {
		IntPtr Handle { get; }
	}

	public abstract class BaseWrapper : NSObject {
		public BaseWrapper (IntPtr handle, bool owns) : base (handle)
		{
		}
	}

	public enum ArgumentSemantic {
		Weak,
		Retain,
	}

	public static class Selector {
		public static IntPtr GetHandle (string name)
		{
			return Runtime.GetSelector (name);
		}
	}

	public static class Class {
		// The handle of the named class's class object; zero (nil) for a class that does not exist.
		public static IntPtr GetHandle (string name)
		{
			return Runtime.GetClass (name);
		}
	}

	public static class Dlfcn {
		static readonly IntPtr program = (IntPtr) 1;

		public static IntPtr dlopen (string path, int mode)
		{
			return path == null ? program : IntPtr.Zero;
		}

		// The program's string constants are the constants of the class Native.Exports.
		public static NSString GetStringConstant (IntPtr handle, string symbol)
		{
			var value = handle == program ? typeof (Dlfcn).Assembly.GetType ("Native.Exports")?.GetField (symbol)?.GetValue (null) : null;
			return value == null ? null : new NSString ((string) value);
		}
	}

	public static unsafe class Runtime {
		static readonly Dictionary<IntPtr, object> natives = new Dictionary<IntPtr, object> ();
		static readonly Dictionary<IntPtr, NSObject> peers = new Dictionary<IntPtr, NSObject> ();
		static readonly Dictionary<string, IntPtr> classes = new Dictionary<string, IntPtr> ();
		// A selector's handle is its place in selectors, counted from 1.
		static readonly List<string> selectors = new List<string> ();
		static readonly Dictionary<string, IntPtr> selector_handles = new Dictionary<string, IntPtr> ();
		static long last_handle = 0x1000;

		[DllImport ("/usr/lib/libobjc.dylib")]
		static extern void objc_set_dispatcher (delegate* unmanaged<IntPtr, IntPtr, IntPtr, IntPtr, int, IntPtr> dispatcher);

		static Runtime ()
		{
			var library = Path.Combine (Path.GetDirectoryName (typeof (Runtime).Assembly.Location), "libobjc.so");
			AssemblyLoadContext.Default.ResolvingUnmanagedDll += (assembly, name) => name == "/usr/lib/libobjc.dylib" ? NativeLibrary.Load (library) : IntPtr.Zero;
			objc_set_dispatcher (&Dispatch);
		}

		internal static IntPtr GetSelector (string name)
		{
			if (!selector_handles.TryGetValue (name, out var handle)) {
				selectors.Add (name);
				selector_handles [name] = handle = selectors.Count;
			}
			return handle;
		}

		internal static IntPtr GetClass (string name)
		{
			if (!classes.TryGetValue (name, out var handle)) {
				var type = typeof (Runtime).Assembly.GetType ("Native." + name);
				handle = type == null ? IntPtr.Zero : Register (type);
				classes [name] = handle;
			}
			return handle;
		}

		static IntPtr Register (object native)
		{
			var handle = (IntPtr) (++last_handle);
			natives [handle] = native;
			return handle;
		}

		internal static IntPtr Alloc (IntPtr classHandle)
		{
			var native = (Native.NSObject) Activator.CreateInstance ((Type) natives [classHandle]);
			native.Self = Register (native);
			return native.Self;
		}

		internal static void AddPeer (IntPtr handle, NSObject peer)
		{
			peers.TryAdd (handle, peer);
		}

		internal static void RemovePeer (IntPtr handle, NSObject peer)
		{
			((ICollection<KeyValuePair<IntPtr, NSObject>>) peers).Remove (new KeyValuePair<IntPtr, NSObject> (handle, peer));
		}

		public static NSObject GetNSObject (IntPtr handle)
		{
			if (peers.TryGetValue (handle, out var peer) || handle == IntPtr.Zero)
				return peer;
			for (var type = natives [handle].GetType (); ; type = type.BaseType) {
				var bound = BoundTypes ().FirstOrDefault (t => t.GetCustomAttribute<RegisterAttribute> (false).Name == type.Name);
				if (bound != null)
					return Wrap (bound, handle);
			}
		}

		public static T GetNSObject<T> (IntPtr handle) where T : NSObject
		{
			if (peers.TryGetValue (handle, out var peer) || handle == IntPtr.Zero)
				return peer as T;
			return (T) Wrap (typeof (T), handle);
		}

		// A new peer for the handle, made through the type's IntPtr constructor.
		static NSObject Wrap (Type type, IntPtr handle)
		{
			return (NSObject) Activator.CreateInstance (type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object [] { handle }, null);
		}

		// The peer where it implements T, else a new instance of T's protocol wrapper.
		public static T GetINativeObject<T> (IntPtr handle, bool owns) where T : class, INativeObject
		{
			if (peers.GetValueOrDefault (handle) is T peer)
				return peer;
			if (handle == IntPtr.Zero)
				return null;
			return (T) Activator.CreateInstance (typeof (T).GetCustomAttribute<ProtocolAttribute> ().WrapperType, handle, owns);
		}

		// The classes that bindings bind, [Register (name, true)], in the assemblies built on this one.
		static IEnumerable<Type> BoundTypes ()
		{
			var name = typeof (Runtime).Assembly.GetName ().Name;
			return AppDomain.CurrentDomain.GetAssemblies ()
				.Where (a => a == typeof (Runtime).Assembly || a.GetReferencedAssemblies ().Any (r => r.Name == name))
				.SelectMany (a => a.GetTypes ())
				.Where (t => t.GetCustomAttribute<RegisterAttribute> (false)?.IsWrapper == true);
		}

		[UnmanagedCallersOnly]
		static IntPtr Dispatch (IntPtr receiver, IntPtr selector, IntPtr arg1, IntPtr arg2, int super)
		{
			return ToNative (Send (receiver, selectors [(int) selector - 1], super != 0, arg1, arg2));
		}

		// Sends from the native stand-ins, with managed values.
		internal static object Send (IntPtr receiver, string selector, params object [] args)
		{
			return Send (receiver, selector, false, args);
		}

		// The peer's own method answers unless it is declared in a bound class or the send is to
		// super; then the native instance's (or, for a class object, the class's static) method.
		static object Send (IntPtr receiver, string selector, bool super, params object [] args)
		{
			if (receiver == IntPtr.Zero)
				return null;
			object target = null;
			NSObject peer = null;
			var method = super || !peers.TryGetValue (receiver, out peer) ? null : Find (peer.GetType (), selector, BindingFlags.Instance);
			if (method != null && method.DeclaringType.GetCustomAttribute<RegisterAttribute> (false)?.IsWrapper != true) {
				target = peer;
			} else if (natives [receiver] is Type type) {
				method = Find (type, selector, BindingFlags.Static | BindingFlags.FlattenHierarchy);
			} else {
				target = natives [receiver];
				method = Find (target.GetType (), selector, BindingFlags.Instance);
			}
			if (method == null)
				throw new InvalidOperationException ($"unrecognized selector sent to instance 0x{receiver:x}: {selector}");
			var parameters = method.GetParameters ();
			var values = parameters.Select ((p, i) => FromNative (args [i], p.ParameterType)).ToArray ();
			return method.Invoke (target, BindingFlags.DoNotWrapExceptions, null, values, null);
		}

		static MethodInfo Find (Type type, string selector, BindingFlags flags)
		{
			return type.GetMethods (flags | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault (m => m.GetCustomAttribute<ExportAttribute> (true)?.Selector == selector);
		}

		// A raw argument converted by the parameter's type; a managed value passes as it is.
		static object FromNative (object value, Type type)
		{
			if (value is not IntPtr raw || type == typeof (IntPtr))
				return value;
			if (type == typeof (bool))
				return (byte) raw != 0;
			if (type == typeof (byte))
				return (byte) raw;
			if (type == typeof (int))
				return (int) raw;
			if (type == typeof (nuint))
				return (nuint) raw;
			if (type == typeof (string))
				return NSString.FromHandle (raw);
			return GetNSObject (raw);
		}

		static IntPtr ToNative (object value)
		{
			switch (value) {
			case null:
				return IntPtr.Zero;
			case bool b:
				return b ? 1 : 0;
			case int i:
				return i;
			case NSObject o:
				return o.Handle;
			case string s:
				return new NSString (s).Handle;
			default:
				return (IntPtr) value;
			}
		}
	}
}

namespace Native {
	// The native root class: init answers self.
	class NSObject {
		internal IntPtr Self;

		[Export ("init")]
		public virtual IntPtr Init ()
		{
			return Self;
		}
	}
}
