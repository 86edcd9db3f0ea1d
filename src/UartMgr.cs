/*
 * Binds the native Objective-C class UartMgr so managed code can open and close a barcode reader
 * and an RFID reader, send raw bytes, and receive callbacks through two delegates. Every member
 * sends a selector to the native object, using objc_msgSend when the managed type is this
 * binding's own class and objc_msgSendSuper when it is a subclass from another assembly. The two
 * weak delegate properties keep a managed reference in a private field alongside the native weak
 * pointer, and Dispose drops those references once the native handle is gone.
 * UartMgrBarcodeDelegateWrapper goes the other way, letting managed code call a native object that
 * implements the barcode delegate methods.
 */
using System;
using System.ComponentModel;
using Foundation;
using ObjCRuntime;


[Register ("UartMgr", true)]
public class UartMgr : Eas {
	/// <summary>
	/// Returns the native class handle looked up by name in class_ptr, so the runtime knows which
	/// Objective-C class this type maps to.
	/// </summary>
	public override IntPtr ClassHandle { get { return class_ptr; } }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export ("init")]
        public UartMgr () : base (NSObjectFlag.Empty)
        {
                // True only when the runtime type is defined in the binding assembly; a managed
                // subclass from elsewhere gets false, so its calls go to the superclass
                // implementation instead of dispatching back into its own overrides.
                IsDirectBinding = (GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly);

                if (IsDirectBinding) {
                        // The base constructor was given NSObjectFlag.Empty so it skips native
                        // initialisation; this line sends init itself and hands the result to
                        // InitializeHandle, which uses "init" to name the failing selector.
                        InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
                } else {
                        InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
                }
        }

        /// <summary>
        /// For subclasses that perform their own native initialisation after the base object is set
        /// up without one.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected UartMgr (NSObjectFlag t) : base (t)
        {
                IsDirectBinding = (GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly);
        }

        /// <summary>
        /// Wraps a native UartMgr that already exists, such as the one returned by SharedInstance.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected internal UartMgr (IntPtr handle) : base (handle)
        {
                IsDirectBinding = (GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly);
        }

        [Export ("closeBarcode")]
        public virtual void CloseBarcode ()
        {
                if (IsDirectBinding) {
                        global::ApiDefinition.Messaging.void_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("closeBarcode"));
                } else {
                        global::ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("closeBarcode"));
                }
        }

        [Export ("closeRfid")]
        public virtual void CloseRfid ()
        {
                if (IsDirectBinding) {
                        global::ApiDefinition.Messaging.void_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("closeRfid"));
                } else {
                        global::ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("closeRfid"));
                }
        }

        [Export ("send:force:")]
        public virtual bool Send (NSData data, bool force)
        {
                // Checked before data.Handle is read, so a null argument raises a managed
                // exception rather than a null reference.
                if (data == null)
                        throw new ArgumentNullException ("data");
                // Passes the NSData handle and the force flag to send:force: and returns the
                // native bool result unchanged.
                if (IsDirectBinding) {
                        return global::ApiDefinition.Messaging.bool_objc_msgSend_IntPtr_bool (this.Handle, global::ObjCRuntime.Selector.GetHandle ("send:force:"), data.Handle, force);
                } else {
                        return global::ApiDefinition.Messaging.bool_objc_msgSendSuper_IntPtr_bool (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("send:force:"), data.Handle, force);
                }
        }

	/// <summary>
	/// Typed view over WeakBarcodeDelegate; the as cast yields null when the stored delegate is not
	/// a UartMgrBarcodeDelegate, even if the native side holds one.
	/// </summary>
	public UartMgrBarcodeDelegate BarcodeDelegate {
		get {
			return WeakBarcodeDelegate as UartMgrBarcodeDelegate;
		}
		set {
			WeakBarcodeDelegate = value;
		}
	}

        public virtual bool IsBarcodeOpened {
                [Export ("isBarcodeOpened")]
                get {
                        if (IsDirectBinding) {
                                return global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("isBarcodeOpened"));
                        } else {
                                return global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("isBarcodeOpened"));
                        }
                }
        }

        public virtual bool IsJacket {
                [Export ("isJacket")]
                get {
                        if (IsDirectBinding) {
                                return global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("isJacket"));
                        } else {
                                return global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("isJacket"));
                        }
                }
        }

        public virtual bool IsRfidOpened {
                [Export ("isRfidOpened")]
                get {
                        if (IsDirectBinding) {
                                return global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("isRfidOpened"));
                        } else {
                                return global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("isRfidOpened"));
                        }
                }
        }

        /// <summary>
        /// Although exposed as a property, each read sends openBarcode to the native object and
        /// returns its bool result, so every read asks the native side to open the reader again.
        /// </summary>
        public virtual bool OpenBarcode {
                [Export ("openBarcode")]
                get {
                        if (IsDirectBinding) {
                                return global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("openBarcode"));
                        } else {
                                return global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("openBarcode"));
                        }
                }
        }

        /// <summary>
        /// Like OpenBarcode, each read sends openRfid and returns the native result.
        /// </summary>
        public virtual bool OpenRfid {
                [Export ("openRfid")]
                get {
                        if (IsDirectBinding) {
                                return global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("openRfid"));
                        } else {
                                return global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("openRfid"));
                        }
                }
        }

        /// <summary>
        /// Reads and writes a native integer through the ProtocolType getter and the
        /// setProtocolType: setter; nint matches the platform word size.
        /// </summary>
        public virtual nint ProtocolType {
                [Export ("ProtocolType")]
                get {
                        if (IsDirectBinding) {
                                return global::ApiDefinition.Messaging.nint_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("ProtocolType"));
                        } else {
                                return global::ApiDefinition.Messaging.nint_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("ProtocolType"));
                        }
                }
                [Export ("setProtocolType:")]
                set {
                        if (IsDirectBinding) {
                                global::ApiDefinition.Messaging.void_objc_msgSend_nint (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setProtocolType:"), value);
                        } else {
                                global::ApiDefinition.Messaging.void_objc_msgSendSuper_nint (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setProtocolType:"), value);
                        }
                }
        }

	/// <summary>
	/// Typed view over WeakRfidDelegate, returning null when the stored object is not a
	/// UartMgrRfidDelegate.
	/// </summary>
	public UartMgrRfidDelegate RfidDelegate {
		get {
			return WeakRfidDelegate as UartMgrRfidDelegate;
		}
		set {
			WeakRfidDelegate = value;
		}
	}

        /// <summary>
        /// Resolved once when the type is initialised and shared by ClassHandle and SharedInstance.
        /// </summary>
        static readonly IntPtr class_ptr = Class.GetHandle ("UartMgr");

        public static UartMgr SharedInstance {
                [Export ("sharedInstance")]
                get {
                        // The message goes to the class handle rather than an instance;
                        // GetNSObject<UartMgr> turns the returned pointer into a managed UartMgr.
                        return Runtime.GetNSObject<UartMgr> (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (class_ptr, global::ObjCRuntime.Selector.GetHandle ("sharedInstance")));
                }
        }

        /// <summary>
        /// Holds a managed reference to the last barcode delegate seen, because the native property
        /// is weak and does not keep the object alive.
        /// </summary>
        object __mt_WeakBarcodeDelegate_var; 

        public virtual NSObject WeakBarcodeDelegate {
                [Export ("barcodeDelegate", ArgumentSemantic.Weak)]
                get {
                        NSObject ret__;
                        if (IsDirectBinding) {
                                ret__ = Runtime.GetNSObject (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("barcodeDelegate")));
                        } else {
                                ret__ = Runtime.GetNSObject (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("barcodeDelegate")));
                        }
                        // MarkDirty flags this object as carrying managed state, and the value
                        // read back is cached in the field, so even a delegate set on the native
                        // side is held from managed code.
                        MarkDirty ();__mt_WeakBarcodeDelegate_var = ret__;
                        return ret__;
                }
                [Export ("setBarcodeDelegate:", ArgumentSemantic.Weak)]
                set {
                        if (IsDirectBinding) {
                                // A null value is sent as IntPtr.Zero, which clears the native
                                // delegate; the cache field then becomes null as well.
                                global::ApiDefinition.Messaging.void_objc_msgSend_IntPtr (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setBarcodeDelegate:"), value == null ? IntPtr.Zero : value.Handle);
                        } else {
                                global::ApiDefinition.Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setBarcodeDelegate:"), value == null ? IntPtr.Zero : value.Handle);
                        }
                        MarkDirty ();__mt_WeakBarcodeDelegate_var = value;
                }
        }

        /// <summary>
        /// Same role as __mt_WeakBarcodeDelegate_var, for the RFID delegate.
        /// </summary>
        object __mt_WeakRfidDelegate_var; 

        public virtual NSObject WeakRfidDelegate {
                [Export ("rfidDelegate", ArgumentSemantic.Weak)]
                get {
                        NSObject ret__;
                        if (IsDirectBinding) {
                                ret__ = Runtime.GetNSObject (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("rfidDelegate")));
                        } else {
                                ret__ = Runtime.GetNSObject (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("rfidDelegate")));
                        }
                        // Caches the value read from the native rfidDelegate property in the same
                        // way as the barcode getter.
                        MarkDirty ();__mt_WeakRfidDelegate_var = ret__;
                        return ret__;
                }
                [Export ("setRfidDelegate:", ArgumentSemantic.Weak)]
                set {
                        if (IsDirectBinding) {
                                // Null is passed as IntPtr.Zero to clear the native delegate
                                // before the cache is updated.
                                global::ApiDefinition.Messaging.void_objc_msgSend_IntPtr (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setRfidDelegate:"), value == null ? IntPtr.Zero : value.Handle);
                        } else {
                                global::ApiDefinition.Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setRfidDelegate:"), value == null ? IntPtr.Zero : value.Handle);
                        }
                        MarkDirty ();__mt_WeakRfidDelegate_var = value;
                }
        }

	/// <summary>
	/// Base disposal runs first; only if that leaves Handle at zero are the cached delegates
	/// released, so a disposal that keeps the native object keeps its delegates referenced too.
	/// </summary>
	protected override void Dispose (bool disposing) {
		base.Dispose (disposing);
		if (Handle == IntPtr.Zero) {
			__mt_WeakBarcodeDelegate_var = null;
			__mt_WeakRfidDelegate_var = null;
		}
	}
}
/// <summary>
/// Lets managed code call the barcode delegate methods on a native object it did not create,
/// through the IUartMgrBarcodeDelegate interface.
/// </summary>
internal sealed class UartMgrBarcodeDelegateWrapper : BaseWrapper, IUartMgrBarcodeDelegate 
{
/// <summary>
/// Conditional preservation keeps this constructor when the type itself is kept, since the runtime
/// creates the wrapper from a native handle rather than by a direct call.
/// </summary>
[Preserve (Conditional=true)]
public UartMgrBarcodeDelegateWrapper (IntPtr handle, bool owns)
	: base (handle, owns)
{
}

/// <summary>
/// Unlike UartMgr, the wrapper always uses objc_msgSend on Handle, with no superclass path.
/// </summary>
[Export ("receive:")]
public int Receive (NSData data)
{
        // Rejects null before data.Handle is read.
        if (data == null)
                throw new ArgumentNullException ("data");
	// Forwards the bytes to the native receive: method and returns its int result unchanged.
	return global::ApiDefinition.Messaging.int_objc_msgSend_IntPtr (Handle, global::ObjCRuntime.Selector.GetHandle ("receive:"), data.Handle);
}

[Export ("plugStatusChanged:")]
public void PlugStatusChanged (nint status)
{
	// Passes status through as a native-sized integer to plugStatusChanged:, which returns
	// nothing.
	global::ApiDefinition.Messaging.void_objc_msgSend_nint (Handle, global::ObjCRuntime.Selector.GetHandle ("plugStatusChanged:"), status);
}

} /* class UartMgrBarcodeDelegateWrapper */
