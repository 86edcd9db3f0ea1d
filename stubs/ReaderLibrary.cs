// Stand-in for the reader's native library, written from the binding's calls: the string constants
// it exports and its classes Eas (the accessory session) and UartMgr (the shared manager). They
// answer the selectors that the binding sends, on the Reader stand-in in Reader.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using ObjCRuntime;

namespace Native {
	static class Exports {
		public const string PLIST_EXTERNAL_ACCESSORY_PROTOCOLS_KEY = "UISupportedExternalAccessoryProtocols";
		public const string PREFIX_VELVIVEL_PROTOCOLS = "com.example.reader";
		public const string PROTOCOL_BARCODE = PREFIX_VELVIVEL_PROTOCOLS + ".barcode";
		public const string PROTOCOL_RFID = PREFIX_VELVIVEL_PROTOCOLS + ".rfid";
		public const string PROTOCOL_DONGLE_BARCODE = PREFIX_VELVIVEL_PROTOCOLS + ".dongle.barcode";
		public const string PROTOCOL_DONGLE_RFID = PREFIX_VELVIVEL_PROTOCOLS + ".dongle.rfid";
	}

	class Eas : NSObject {
		protected string [] protocols = new string [0];
		// The protocol of the open session, or null.
		internal string Session;
		// What the reader has sent and rxBytes has not yet read.
		internal readonly List<byte> Rx = new List<byte> ();
		readonly List<byte> tx = new List<byte> ();

		public int CurrentBattery { [Export ("getCurrentBattery")] get; [Export ("setCurrentBattery:")] set; }
		public string ModelNumber { [Export ("modelNumber")] get; [Export ("setModelNumber:")] set; }
		public bool IsSendAllowed { [Export ("isSendAllowed")] get; [Export ("setIsSendAllowed:")] set; } = true;

		public bool IsConnected {
			[Export ("isConnected")]
			get { return Session != null; }
		}

		public string Version {
			[Export ("getVersion")]
			get { return "1.0 (stand-in)"; }
		}

		public override IntPtr Init ()
		{
			Reader.Sessions.Add (this);
			return Self;
		}

		[Export ("initWithProtocol:initProtocolSize:")]
		public IntPtr Init (NSMutableArray protocol, nuint protocolSize)
		{
			protocols = protocol.Items.Take ((int) protocolSize).Select (p => p.ToString ()).ToArray ();
			Reader.Sessions.Add (this);
			return Self;
		}

		[Export ("openSessionForProtocol:")]
		public bool OpenSessionForProtocol (string protocol)
		{
			if (Reader.Protocol != protocol || !protocols.Contains (protocol))
				return false;
			Session = protocol;
			return true;
		}

		[Export ("queueTxBytes:")]
		public void QueueTxBytes (NSData buf)
		{
			tx.AddRange (buf.ToArray ());
			Runtime.Send (Self, "txBytes");
		}

		[Export ("txBytes")]
		public void TxBytes ()
		{
			if (Session == null || tx.Count == 0)
				return;
			Reader.Received.Add (tx.ToArray ());
			tx.Clear ();
		}

		[Export ("rxBytes")]
		public void RxBytes ()
		{
			if (Rx.Count == 0)
				return;
			var data = NSData.FromArray (Rx.ToArray ());
			Rx.Clear ();
			Runtime.Send (Self, "readData:", data);
		}

		[Export ("readData:")]
		public virtual int ReadData (NSData data)
		{
			return data.ToArray ().Length;
		}

		[Export ("connectionChanged:")]
		public virtual void ConnectionChanged (nint status)
		{
		}

		[Export ("accessoryDidConnectNotification:")]
		public void AccessoryDidConnectNotification (NSNotification notification)
		{
			if (!protocols.Any (OpenSessionForProtocol))
				return;
			ModelNumber = Reader.ModelNumber;
			Runtime.Send (Self, "connectionChanged:", (nint) 1);
		}

		[Export ("accessoryDidDisconnectNotification:")]
		public virtual void AccessoryDidDisconnectNotification (NSNotification notification)
		{
			Session = null;
			Runtime.Send (Self, "connectionChanged:", (nint) 0);
		}

		[Export ("refresh")]
		public void Refresh ()
		{
			Runtime.Send (Self, Reader.Protocol != null ? "accessoryDidConnectNotification:" : "accessoryDidDisconnectNotification:", new NSNotification ());
		}
	}

	class UartMgr : Eas {
		static IntPtr shared;
		bool barcode, rfid;

		public nint ProtocolType { [Export ("ProtocolType")] get; [Export ("setProtocolType:")] set; }
		// Weak: only the handles are kept.
		public IntPtr BarcodeDelegate { [Export ("barcodeDelegate")] get; [Export ("setBarcodeDelegate:")] set; }
		public IntPtr RfidDelegate { [Export ("rfidDelegate")] get; [Export ("setRfidDelegate:")] set; }

		public bool IsBarcodeOpened {
			[Export ("isBarcodeOpened")]
			get { return barcode; }
		}

		public bool IsRfidOpened {
			[Export ("isRfidOpened")]
			get { return rfid; }
		}

		public bool IsJacket {
			[Export ("isJacket")]
			get { return Session == Exports.PROTOCOL_BARCODE || Session == Exports.PROTOCOL_RFID; }
		}

		[Export ("sharedInstance")]
		public static IntPtr SharedInstance ()
		{
			if (shared == IntPtr.Zero)
				shared = (IntPtr) Runtime.Send (Runtime.Alloc (Class.GetHandle ("UartMgr")), "init");
			return shared;
		}

		public override IntPtr Init ()
		{
			protocols = new [] { Exports.PROTOCOL_BARCODE, Exports.PROTOCOL_RFID, Exports.PROTOCOL_DONGLE_BARCODE, Exports.PROTOCOL_DONGLE_RFID };
			return base.Init ();
		}

		[Export ("openBarcode")]
		public bool OpenBarcode ()
		{
			barcode = OpenSessionForProtocol (Exports.PROTOCOL_BARCODE) || OpenSessionForProtocol (Exports.PROTOCOL_DONGLE_BARCODE);
			return barcode;
		}

		[Export ("openRfid")]
		public bool OpenRfid ()
		{
			rfid = OpenSessionForProtocol (Exports.PROTOCOL_RFID) || OpenSessionForProtocol (Exports.PROTOCOL_DONGLE_RFID);
			return rfid;
		}

		[Export ("closeBarcode")]
		public void CloseBarcode ()
		{
			barcode = false;
			if (!rfid)
				Session = null;
		}

		[Export ("closeRfid")]
		public void CloseRfid ()
		{
			rfid = false;
			if (!barcode)
				Session = null;
		}

		[Export ("send:force:")]
		public bool Send (NSData data, bool force)
		{
			if (!(barcode || rfid) || !(IsSendAllowed || force))
				return false;
			Runtime.Send (Self, "queueTxBytes:", data);
			return true;
		}

		public override int ReadData (NSData data)
		{
			var target = barcode ? BarcodeDelegate : rfid ? RfidDelegate : IntPtr.Zero;
			return (int) (Runtime.Send (target, "receive:", data) ?? 0);
		}

		public override void ConnectionChanged (nint status)
		{
			Runtime.Send (BarcodeDelegate, "plugStatusChanged:", status);
			Runtime.Send (RfidDelegate, "plugStatusChanged:", status);
		}

		// The modules close with the session when the reader goes.
		public override void AccessoryDidDisconnectNotification (NSNotification notification)
		{
			barcode = rfid = false;
			base.AccessoryDidDisconnectNotification (notification);
		}
	}
}
