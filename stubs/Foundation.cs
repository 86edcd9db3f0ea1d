// Stand-in for Xamarin.iOS's Foundation and ExternalAccessory: only the members
// that the binding, the example and the tests call. Objects live in ObjCRuntime.Runtime's tables.
using System;
using System.Collections.Generic;
using ObjCRuntime;

namespace Foundation {
	[Register ("NSObject", true)]
	public class NSObject : INativeObject, IDisposable {
		public IntPtr Handle { get; private set; }

		// objc_msgSendSuper here takes the receiver itself: the super send skips its managed peer.
		public IntPtr SuperHandle {
			get { return Handle; }
		}

		protected internal bool IsDirectBinding { get; set; }

		public virtual IntPtr ClassHandle {
			get { return Class.GetHandle ("NSObject"); }
		}

		public NSObject () : this (NSObjectFlag.Empty)
		{
		}

		// Allocates a native instance of ClassHandle's class, which the bound classes override.
		protected NSObject (NSObjectFlag x)
		{
			Handle = Runtime.Alloc (ClassHandle);
			Runtime.AddPeer (Handle, this);
		}

		public NSObject (IntPtr handle)
		{
			Handle = handle;
			Runtime.AddPeer (handle, this);
		}

		protected void InitializeHandle (IntPtr handle, string initSelector)
		{
			Handle = handle;
		}

		// Peers are held until disposed, so there is no managed state to keep alive here.
		protected void MarkDirty ()
		{
		}

		/// <summary>
		/// Dispose here only removes the peer and clears Handle. Xamarin.iOS also releases the
		/// native object.
		/// </summary>
		public void Dispose ()
		{
			Dispose (true);
		}

		protected virtual void Dispose (bool disposing)
		{
			Runtime.RemovePeer (Handle, this);
			Handle = IntPtr.Zero;
		}
	}

	public sealed class NSObjectFlag {
		public static readonly NSObjectFlag Empty = null;
	}

	public class NSData : NSObject {
		byte [] bytes;

		public static NSData FromArray (byte [] buffer)
		{
			return new NSData { bytes = (byte []) buffer.Clone () };
		}

		public byte [] ToArray ()
		{
			return (byte []) bytes.Clone ();
		}
	}

	public class NSString : NSObject {
		readonly string value;

		public NSString (string str)
		{
			value = str;
		}

		public override string ToString ()
		{
			return value;
		}

		public static IntPtr CreateNative (string str)
		{
			return str == null ? IntPtr.Zero : new NSString (str).Handle;
		}

		public static void ReleaseNative (IntPtr handle)
		{
			Runtime.GetNSObject (handle)?.Dispose ();
		}

		public static string FromHandle (IntPtr handle)
		{
			return Runtime.GetNSObject (handle)?.ToString ();
		}
	}

	public class NSMutableArray : NSObject {
		internal readonly List<NSObject> Items = new List<NSObject> ();

		public void Add (NSObject obj)
		{
			Items.Add (obj);
		}
	}

	public class NSNotification : NSObject {
	}

	public interface INSStreamDelegate : INativeObject, IDisposable {
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class RegisterAttribute : Attribute {
		public RegisterAttribute (string name, bool isWrapper)
		{
			Name = name;
			IsWrapper = isWrapper;
		}

		public string Name { get; }
		public bool IsWrapper { get; }
	}

	public sealed class ExportAttribute : Attribute {
		public ExportAttribute (string selector)
		{
			Selector = selector;
		}

		/// <summary>
		/// The semantic argument is dropped here. Xamarin.iOS keeps it in the attribute's
		/// ArgumentSemantic property.
		/// </summary>
		public ExportAttribute (string selector, ArgumentSemantic semantic) : this (selector)
		{
		}

		public string Selector { get; }
	}

	public sealed class ProtocolAttribute : Attribute {
		public string Name { get; set; }
		public Type WrapperType { get; set; }
	}

	[AttributeUsage (AttributeTargets.Interface, AllowMultiple = true)]
	public sealed class ProtocolMemberAttribute : Attribute {
		public bool IsRequired { get; set; }
		public bool IsProperty { get; set; }
		public bool IsStatic { get; set; }
		public string Name { get; set; }
		public string Selector { get; set; }
		public Type ReturnType { get; set; }
		public Type [] ParameterType { get; set; }
		public bool [] ParameterByRef { get; set; }
	}

	public sealed class ModelAttribute : Attribute {
	}

	public sealed class FieldAttribute : Attribute {
		/// <summary>
		/// Both names are ignored here. Xamarin.iOS exposes them as SymbolName and LibraryName.
		/// </summary>
		public FieldAttribute (string symbolName, string libraryName)
		{
		}
	}

	public sealed class PreserveAttribute : Attribute {
		public bool Conditional { get; set; }
	}

	public class You_Should_Not_Call_base_In_This_Method : Exception {
	}
}

namespace ExternalAccessory {
	public interface IEAAccessoryDelegate : ObjCRuntime.INativeObject, IDisposable {
	}
}
