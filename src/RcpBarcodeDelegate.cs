/*
 * Binds a native Objective-C barcode reader callback protocol to C#. The extension methods let C#
 * code send each protocol selector to any object behind the interface by calling objc_msgSend with
 * the selector name and the argument converted to a native value. The internal wrapper class gives
 * a typed view over a native handle that conforms to the protocol. Apps subclass the model class
 * and override its exported methods to receive the callbacks; every base implementation throws, so
 * overrides must not call base.
 */
using System;
using ObjCRuntime;
using Foundation;
using System.ComponentModel;

public static class RcpBarcodeDelegate_Extensions {
	/// <summary>
	/// The byte status is passed by value straight to the selector on the object's native handle,
	/// with no null or range check.
	/// </summary>
	public static void ReaderConnected (this IRcpBarcodeDelegate This, byte status)
	{
		ApiDefinition.Messaging.void_objc_msgSend_byte (This.Handle, Selector.GetHandle ("readerConnected:"), status);
	}

	public static void PluggedBarcode (this IRcpBarcodeDelegate This, bool plug)
	{
		ApiDefinition.Messaging.void_objc_msgSend_bool (This.Handle, Selector.GetHandle ("pluggedBarcode:"), plug);
	}

	public static void BarcodeReceived (this IRcpBarcodeDelegate This, NSData barcode)
	{
		// Rejects null before reading barcode.Handle, so a missing NSData surfaces as an
		// ArgumentNullException instead of a null dereference.
		if (barcode == null)
			throw new ArgumentNullException ("barcode");
		ApiDefinition.Messaging.void_objc_msgSend_IntPtr (This.Handle, Selector.GetHandle ("barcodeReceived:"), barcode.Handle);
	}

	public static void BarcodeStringReceived (this IRcpBarcodeDelegate This, string barcode)
	{
		if (barcode == null)
			throw new ArgumentNullException ("barcode");
		// Makes a native NSString copy of the managed string, sends its pointer, and releases it
		// afterwards, so the native string is meant to live only for the duration of this send.
		var nsbarcode = NSString.CreateNative (barcode);
		ApiDefinition.Messaging.void_objc_msgSend_IntPtr (This.Handle, Selector.GetHandle ("barcodeStringReceived:"), nsbarcode);
		NSString.ReleaseNative (nsbarcode);
	}

	public static void BatteryChargeReceived (this IRcpBarcodeDelegate This, int battery)
	{
		ApiDefinition.Messaging.void_objc_msgSend_int (This.Handle, Selector.GetHandle ("batteryChargeReceived:"), battery);
	}

	public static void StartedReadBarcodes (this IRcpBarcodeDelegate This, byte statusCode)
	{
		ApiDefinition.Messaging.void_objc_msgSend_byte (This.Handle, Selector.GetHandle ("startedReadBarcodes:"), statusCode);
	}

	public static void StoppedReadBarcodes (this IRcpBarcodeDelegate This, byte statusCode)
	{
		ApiDefinition.Messaging.void_objc_msgSend_byte (This.Handle, Selector.GetHandle ("stoppedReadBarcodes:"), statusCode);
	}

	public static void ErrReceived (this IRcpBarcodeDelegate This, byte errCode)
	{
		ApiDefinition.Messaging.void_objc_msgSend_byte (This.Handle, Selector.GetHandle ("errReceived:"), errCode);
	}

	public static void ErrDetailReceived (this IRcpBarcodeDelegate This, NSData errCode)
	{
		if (errCode == null)
			throw new ArgumentNullException ("errCode");
		ApiDefinition.Messaging.void_objc_msgSend_IntPtr (This.Handle, Selector.GetHandle ("errDetailReceived:"), errCode.Handle);
	}
}
// @protocol RcpBarcodeDelegate
[Protocol (Name = "RcpBarcodeDelegate", WrapperType = typeof (RcpBarcodeDelegateWrapper))]
public interface IRcpBarcodeDelegate : INativeObject, IDisposable
{
}

/// <summary>
/// Wraps a native handle that conforms to the protocol so it can be used as IRcpBarcodeDelegate;
/// owns tells the base wrapper whether this wrapper takes ownership of the handle.
/// </summary>
internal sealed class RcpBarcodeDelegateWrapper : BaseWrapper, IRcpBarcodeDelegate {
	/// <summary>
	/// Conditional preservation keeps this constructor when the linker keeps the type, because it
	/// is only reached at run time.
	/// </summary>
	[Preserve (Conditional = true)]
	public RcpBarcodeDelegateWrapper (IntPtr handle, bool owns) : 
		base(handle, owns)
	{
	}
}

[Protocol, Register("RcpBarcodeDelegate", false)]
[Model]
public class RcpBarcodeDelegate : NSObject, IRcpBarcodeDelegate {
	[EditorBrowsable (EditorBrowsableState.Advanced)]
	[Export ("init")]
	public RcpBarcodeDelegate () : 
			base (NSObjectFlag.Empty)
	{
		// Only an instance of exactly this class is a direct binding and sends init to its own
		// handle; a subclass from another assembly sends init to the superclass, so an overridden
		// init is not entered again.
		IsDirectBinding = (GetType ().Assembly == ApiDefinition.Messaging.this_assembly);
		if (IsDirectBinding) {
			InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSend (Handle, Selector.GetHandle ("init")), "init");
		} else {
			InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("init")), "init");
		}
	}

	/// <summary>
	/// Lets subclasses skip the native init call and set up the handle themselves.
	/// </summary>
	[EditorBrowsable (EditorBrowsableState.Advanced)]
	protected RcpBarcodeDelegate (NSObjectFlag t) : 
			base (t)
	{
		IsDirectBinding = (GetType ().Assembly == ApiDefinition.Messaging.this_assembly);
	}

	/// <summary>
	/// Wraps an existing native object by its handle without sending init.
	/// </summary>
	[EditorBrowsable (EditorBrowsableState.Advanced)]
	protected internal RcpBarcodeDelegate (IntPtr handle) : 
			base (handle)
	{
		IsDirectBinding = (GetType ().Assembly == ApiDefinition.Messaging.this_assembly);
	}

	[Export ("barcodeReceived:")]
	public virtual void BarcodeReceived (NSData barcode)
	{
		// Every exported method throws here, so an override that calls base fails at run time.
		throw new You_Should_Not_Call_base_In_This_Method ();
	}

	[Export ("barcodeStringReceived:")]
	public virtual void BarcodeStringReceived (string barcode)
	{
		throw new You_Should_Not_Call_base_In_This_Method ();
	}

	[Export ("batteryChargeReceived:")]
	public virtual void BatteryChargeReceived (int battery)
	{
		throw new You_Should_Not_Call_base_In_This_Method ();
	}

	[Export ("errDetailReceived:")]
	public virtual void ErrDetailReceived (NSData errCode)
	{
		throw new You_Should_Not_Call_base_In_This_Method ();
	}

	[Export ("errReceived:")]
	public virtual void ErrReceived (byte errCode)
	{
		throw new You_Should_Not_Call_base_In_This_Method ();
	}

	[Export ("pluggedBarcode:")]
	public virtual void PluggedBarcode (bool plug)
	{
		throw new You_Should_Not_Call_base_In_This_Method ();
	}

	[Export ("readerConnected:")]
	public virtual void ReaderConnected (byte status)
	{
		throw new You_Should_Not_Call_base_In_This_Method ();
	}

	[Export ("startedReadBarcodes:")]
	public virtual void StartedReadBarcodes (byte statusCode)
	{
		throw new You_Should_Not_Call_base_In_This_Method ();
	}

	[Export ("stoppedReadBarcodes:")]
	public virtual void StoppedReadBarcodes (byte statusCode)
	{
		throw new You_Should_Not_Call_base_In_This_Method ();
	}
}
