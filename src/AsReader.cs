/*
 * Binds two Objective-C delegate protocols, barcode and RFID, each of which requires receive:
 * (data in, int out) and plugStatusChanged: (a status value). The abstract model classes let
 * managed code subclass and implement both callbacks. The interfaces carry protocol-member
 * metadata and name a wrapper type used when a native object conforming to the protocol must be
 * called from managed code. The RFID wrapper forwards each interface call as an Objective-C
 * message to the handle it holds.
 */
using System;
using System.ComponentModel;

using Foundation;
using ObjCRuntime;

// @protocol UartMgrBarcodeDelegate
[Protocol]
[Register ("UartMgrBarcodeDelegate", false)]
[Model]
public abstract class UartMgrBarcodeDelegate : NSObject, IUartMgrBarcodeDelegate
{
	// @required -(void)plugStatusChanged:(intptr_t)status;
	[Export ("plugStatusChanged:")]
	public abstract void PlugStatusChanged (nint status);

	// @required -(int)receive:(NSData *)data;
	[Export ("receive:")]
	public abstract int Receive (NSData data);

	/// <summary>
	/// Creates the native object. IsDirectBinding must be set first, because it decides where init
	/// is sent.
	/// </summary>
	[EditorBrowsable (EditorBrowsableState.Advanced)]
	[Export ("init")]
	protected UartMgrBarcodeDelegate () : base (NSObjectFlag.Empty)
	{
		// True only when the runtime type is this class itself, from the binding assembly, rather
		// than a subclass declared in another assembly.
		IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
		if (IsDirectBinding) {
			// For the bound type itself, init is messaged straight to the new object's handle.
			InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSend (Handle, Selector.GetHandle ("init")), "init");
			return;
		}
		// For a subclass, init goes to the superclass implementation via objc_msgSendSuper, so the
		// message is not dispatched back into the subclass's own exported init.
		InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("init")), "init");
	}

	[EditorBrowsable (EditorBrowsableState.Advanced)]
	protected UartMgrBarcodeDelegate (NSObjectFlag t) : base (t)
	{
		// Skips native init and only records the binding kind.
		IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
	}

	[EditorBrowsable (EditorBrowsableState.Advanced)]
	protected internal UartMgrBarcodeDelegate (IntPtr handle) : base (handle)
	{
		// Wraps an existing native handle; no init message is sent.
		IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
	}
}

/// <summary>
/// Lets managed code call a native object that conforms to UartMgrRfidDelegate by sending each
/// protocol selector to the wrapped handle, which it may or may not own according to the owns flag
/// passed to the base.
/// </summary>
internal sealed class UartMgrRfidDelegateWrapper : BaseWrapper, IUartMgrRfidDelegate
{
	[Preserve (Conditional = true)]
	public UartMgrRfidDelegateWrapper (IntPtr handle, bool owns) : base (handle, owns)
	{
	}

	[Export ("receive:")]
	public int Receive (NSData data)
	{
		// Rejects null before data.Handle is read; a null argument throws instead of sending a
		// message.
		if (data == null)
			throw new ArgumentNullException ("data");
		// The int the native receive: returns is passed back unchanged.
		return ApiDefinition.Messaging.int_objc_msgSend_IntPtr (Handle, Selector.GetHandle ("receive:"), data.Handle);
	}

	[Export ("plugStatusChanged:")]
	public void PlugStatusChanged (nint status)
	{
		// Status is passed as nint, matching the native intptr_t parameter.
		ApiDefinition.Messaging.void_objc_msgSend_nint (Handle, Selector.GetHandle ("plugStatusChanged:"), status);
	}
}

// @protocol UartMgrRfidDelegate
[Protocol]
[Register ("UartMgrRfidDelegate", false)]
[Model]
public abstract class UartMgrRfidDelegate : NSObject, IUartMgrRfidDelegate
{
	// @required -(void)plugStatusChanged:(intptr_t)status;
	[Export ("plugStatusChanged:")]
	public abstract void PlugStatusChanged (nint status);

	// @required -(int)receive:(NSData *)data;
	[Export ("receive:")]
	public abstract int Receive (NSData data);

	/// <summary>
	/// Same init sequence as the barcode model: set IsDirectBinding, then send init either to the
	/// object or to its superclass.
	/// </summary>
	[EditorBrowsable (EditorBrowsableState.Advanced)]
	[Export ("init")]
	protected UartMgrRfidDelegate () : base (NSObjectFlag.Empty)
	{
		IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
		if (IsDirectBinding) {
			InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSend (Handle, Selector.GetHandle ("init")), "init");
			return;
		}
		InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("init")), "init");
	}

	[EditorBrowsable (EditorBrowsableState.Advanced)]
	protected UartMgrRfidDelegate (NSObjectFlag t) : base (t)
	{
		IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
	}

	[EditorBrowsable (EditorBrowsableState.Advanced)]
	protected internal UartMgrRfidDelegate (IntPtr handle) : base (handle)
	{
		IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
	}
}

// @protocol UartMgrBarcodeDelegate
[Protocol (Name = "UartMgrBarcodeDelegate", WrapperType = typeof (UartMgrBarcodeDelegateWrapper))]
[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "Receive", Selector = "receive:", ReturnType = typeof (int), ParameterType = new Type [] { typeof (NSData) }, ParameterByRef = new bool [] { false })]
[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "PlugStatusChanged", Selector = "plugStatusChanged:", ParameterType = new Type [] { typeof (nint) }, ParameterByRef = new bool [] { false })]
public interface IUartMgrBarcodeDelegate : INativeObject, IDisposable
{
	// @required -(int)receive:(NSData *)data;
	[Export ("receive:")]
	[Preserve (Conditional = true)]
	int Receive (NSData data);

	// @required -(void)plugStatusChanged:(intptr_t)status;
	[Export ("plugStatusChanged:")]
	[Preserve (Conditional = true)]
	void PlugStatusChanged (nint status);
}

// @protocol UartMgrRfidDelegate
[Protocol (Name = "UartMgrRfidDelegate", WrapperType = typeof (UartMgrRfidDelegateWrapper))]
[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "Receive", Selector = "receive:", ReturnType = typeof (int), ParameterType = new Type [] { typeof (NSData) }, ParameterByRef = new bool [] { false })]
[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "PlugStatusChanged", Selector = "plugStatusChanged:", ParameterType = new Type [] { typeof (nint) }, ParameterByRef = new bool [] { false })]
public interface IUartMgrRfidDelegate : INativeObject, IDisposable
{
	// @required -(int)receive:(NSData *)data;
	[Export ("receive:")]
	[Preserve (Conditional = true)]
	int Receive (NSData data);

	// @required -(void)plugStatusChanged:(intptr_t)status;
	[Export ("plugStatusChanged:")]
	[Preserve (Conditional = true)]
	void PlugStatusChanged (nint status);
}
