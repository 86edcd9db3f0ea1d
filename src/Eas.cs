/*
 * Binds the native Objective-C class registered as "Eas", which adopts the stream and accessory
 * delegate protocols, to a managed NSObject subclass. Every constructor, method and property
 * forwards to a native selector through objc_msgSend, or through objc_msgSendSuper when
 * IsDirectBinding is false. The members cover opening a session for a protocol string, queueing
 * and moving bytes, reading data, connection and send state, battery level, model number and
 * version. Managed arguments are checked for null before any native call, and managed strings are
 * marshalled to temporary native NSStrings around the call.
 */
using System;
using System.ComponentModel;
using ObjCRuntime;
using Foundation;
using ExternalAccessory;
using ApiDefinition;

[Register ("Eas", true)]
public class Eas : NSObject, INSStreamDelegate, IEAAccessoryDelegate {
	/// <summary>
	/// The native class handle is looked up by name once, when the type initializes; ClassHandle
	/// returns it so the runtime creates and matches instances of the "Eas" native class.
	/// </summary>
	static readonly IntPtr class_ptr = Class.GetHandle ("Eas");

	public override IntPtr ClassHandle {
		get { return class_ptr; }
	}

	[Export ("init")]
	[EditorBrowsable (EditorBrowsableState.Advanced)]
	public Eas () : base (NSObjectFlag.Empty)
	{
		// IsDirectBinding is true only when the runtime type is declared in this binding's own
		// assembly. A managed subclass from another assembly gets false, so every call goes
		// through objc_msgSendSuper and reaches the native implementation rather than dispatching
		// back into a managed override.
		IsDirectBinding = GetType().Assembly == Messaging.this_assembly;
		if (IsDirectBinding) {
			// The base constructor ran with NSObjectFlag.Empty, which allocates but does not
			// initialize the native object; InitializeHandle then stores the pointer returned by
			// the native init.
			InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
		} else {
			InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
		}
	}

	/// <summary>
	/// Leaves native initialization to the subclass and only records the dispatch mode.
	/// </summary>
	[EditorBrowsable (EditorBrowsableState.Advanced)]
	protected Eas (NSObjectFlag t) : base (t)
	{
		IsDirectBinding = GetType().Assembly == Messaging.this_assembly;
	}

	/// <summary>
	/// Wraps a native instance that already exists; no init selector is sent.
	/// </summary>
	[EditorBrowsable (EditorBrowsableState.Advanced)]
	protected internal Eas (IntPtr handle) : base (handle)
	{
		IsDirectBinding = GetType().Assembly == Messaging.this_assembly;
	}

	[Export ("initWithProtocol:initProtocolSize:")]
	public Eas (NSMutableArray protocol, nuint protocolSize) : base (NSObjectFlag.Empty)
	{
		// protocolSize is passed through unchanged and is not compared with the array's count.
		if (protocol == null)
			throw new ArgumentNullException ("protocol");
		IsDirectBinding = GetType().Assembly == Messaging.this_assembly;
		if (IsDirectBinding) {
			InitializeHandle (Messaging.IntPtr_objc_msgSend_IntPtr_nuint (this.Handle, Selector.GetHandle ("initWithProtocol:initProtocolSize:"), protocol.Handle, protocolSize), "initWithProtocol:initProtocolSize:");
		} else {
			InitializeHandle (Messaging.IntPtr_objc_msgSendSuper_IntPtr_nuint (this.SuperHandle, Selector.GetHandle ("initWithProtocol:initProtocolSize:"), protocol.Handle, protocolSize), "initWithProtocol:initProtocolSize:");
		}
	}

	[Export ("accessoryDidConnectNotification:")]
	public virtual void AccessoryDidConnectNotification (NSNotification notification)
	{
		if (notification == null)
			throw new ArgumentNullException ("notification");
		if (IsDirectBinding) {
			Messaging.void_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("accessoryDidConnectNotification:"), notification.Handle);
		} else {
			Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("accessoryDidConnectNotification:"), notification.Handle);
		}
	}

	[Export ("accessoryDidDisconnectNotification:")]
	public virtual void AccessoryDidDisconnectNotification (NSNotification notification)
	{
		if (notification == null)
			throw new ArgumentNullException ("notification");
		if (IsDirectBinding) {
			Messaging.void_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("accessoryDidDisconnectNotification:"), notification.Handle);
		} else {
			Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("accessoryDidDisconnectNotification:"), notification.Handle);
		}
	}

	/// <summary>
	/// The status value reaches the native selector unchanged; no range is enforced here.
	/// </summary>
	[Export ("connectionChanged:")]
	public virtual void ConnectionChanged (nint status)
	{
		if (IsDirectBinding) {
			Messaging.void_objc_msgSend_nint (this.Handle, Selector.GetHandle ("connectionChanged:"), status);
		} else {
			Messaging.void_objc_msgSendSuper_nint (this.SuperHandle, Selector.GetHandle ("connectionChanged:"), status);
		}
	}

	[Export ("openSessionForProtocol:")]
	public virtual bool OpenSessionForProtocol (string protocolString)
	{
		if (protocolString == null)
			throw new ArgumentNullException ("protocolString");
		// CreateNative makes a native NSString owned by this method; the ReleaseNative call after
		// the message send balances it once the native side has used it.
		var nsprotocolString = NSString.CreateNative (protocolString);
		bool ret;
		if (IsDirectBinding) {
			ret = Messaging.bool_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("openSessionForProtocol:"), nsprotocolString);
		} else {
			ret = Messaging.bool_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("openSessionForProtocol:"), nsprotocolString);
		}
		NSString.ReleaseNative (nsprotocolString);
		return ret;
	}

	[Export ("queueTxBytes:")]
	public virtual void QueueTxBytes (NSData buf)
	{
		if (buf == null)
			throw new ArgumentNullException ("buf");
		if (IsDirectBinding) {
			Messaging.void_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("queueTxBytes:"), buf.Handle);
		} else {
			Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("queueTxBytes:"), buf.Handle);
		}
	}

	/// <summary>
	/// Returns the native int result unchanged; the binding attaches no meaning to its value.
	/// </summary>
	[Export ("readData:")]
	public virtual int ReadData (NSData data)
	{
		if (data == null)
			throw new ArgumentNullException ("data");
		if (IsDirectBinding) {
			return Messaging.int_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("readData:"), data.Handle);
		} else {
			return Messaging.int_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("readData:"), data.Handle);
		}
	}

	[Export ("refresh")]
	public virtual void Refresh ()
	{
		if (IsDirectBinding) {
			Messaging.void_objc_msgSend (this.Handle, Selector.GetHandle ("refresh"));
		} else {
			Messaging.void_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("refresh"));
		}
	}

	[Export ("rxBytes")]
	public virtual void RxBytes ()
	{
		if (IsDirectBinding) {
			Messaging.void_objc_msgSend (this.Handle, Selector.GetHandle ("rxBytes"));
		} else {
			Messaging.void_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("rxBytes"));
		}
	}

	[Export ("setCurrentBattery:")]
	public virtual void SetCurrentBattery (int bat)
	{
		if (IsDirectBinding) {
			Messaging.void_objc_msgSend_int (this.Handle, Selector.GetHandle ("setCurrentBattery:"), bat);
		} else {
			Messaging.void_objc_msgSendSuper_int (this.SuperHandle, Selector.GetHandle ("setCurrentBattery:"), bat);
		}
	}

	[Export ("txBytes")]
	public virtual void TxBytes ()
	{
		if (IsDirectBinding) {
			Messaging.void_objc_msgSend (this.Handle, Selector.GetHandle ("txBytes"));
		} else {
			Messaging.void_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("txBytes"));
		}
	}
	/// <summary>
	/// This property is read-only and uses the getCurrentBattery selector; the value is written
	/// through the separate SetCurrentBattery method.
	/// </summary>
	public virtual int CurrentBattery {
		[Export ("getCurrentBattery")]
		get {
			if (IsDirectBinding) {
				return Messaging.int_objc_msgSend (this.Handle, Selector.GetHandle ("getCurrentBattery"));
			} else {
				return Messaging.int_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("getCurrentBattery"));
			}
		}
	}
	public virtual bool IsConnected {
		[Export ("isConnected")]
		get {
			if (IsDirectBinding) {
				return Messaging.bool_objc_msgSend (this.Handle, Selector.GetHandle ("isConnected"));
			} else {
				return Messaging.bool_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("isConnected"));
			}
		}
	}

	/// <summary>
	/// Both accessors are bound, so managed code can read the flag and also set it.
	/// </summary>
	public virtual bool IsSendAllowed {
		[Export ("isSendAllowed")]
		get {
			if (IsDirectBinding) {
				return Messaging.bool_objc_msgSend (this.Handle, Selector.GetHandle ("isSendAllowed"));
			} else {
				return Messaging.bool_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("isSendAllowed"));
			}
		}
		[Export ("setIsSendAllowed:")]
		set {
			if (IsDirectBinding) {
				Messaging.void_objc_msgSend_bool (this.Handle, Selector.GetHandle ("setIsSendAllowed:"), value);
			} else {
				Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, Selector.GetHandle ("setIsSendAllowed:"), value);
			}
		}
	}

	public virtual string ModelNumber {
		[Export ("modelNumber", ArgumentSemantic.Retain)]
		get {
			if (IsDirectBinding) {
				// NSString.FromHandle turns a nil native result into a null managed string.
				return NSString.FromHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("modelNumber")));
			} else {
				return NSString.FromHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("modelNumber")));
			}
		}
		[Export ("setModelNumber:", ArgumentSemantic.Retain)]
		set {
			// The setter rejects null even though the getter can return null.
			if (value == null)
				throw new ArgumentNullException ("value");
			// The temporary native string is released right after the setter message, in the same
			// way as in OpenSessionForProtocol.
			var nsvalue = NSString.CreateNative (value);
			if (IsDirectBinding) {
				Messaging.void_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("setModelNumber:"), nsvalue);
			} else {
				Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("setModelNumber:"), nsvalue);
			}
			NSString.ReleaseNative (nsvalue);
		}
	}

	/// <summary>
	/// Read-only and mapped to the getVersion selector; a nil native result comes back as null.
	/// </summary>
	public virtual string Version {
		[Export ("getVersion")]
		get {
			if (IsDirectBinding) {
				return NSString.FromHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("getVersion")));
			} else {
				return NSString.FromHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("getVersion")));
			}
		}
	}
}
