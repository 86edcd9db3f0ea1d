/*
 * Drives the binding's UartMgr and Eas classes end to end against Reader. Plugging fires the
 * connect and disconnect notifications. Opening a module opens a session for a matching protocol.
 * A send lands in Reader.Received, and bytes the reader transmits come back through readData: to
 * the delegate of the open module. All tests share the one manager that SharedInstance returns, so
 * Dispose, which xUnit runs after each test, resets every field a test may change. Reader.Received
 * is never cleared, so tests read its last entry or compare counts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Foundation;
using ObjCRuntime;
using Xunit;

// Each test leaves the reader unplugged and the modules closed (Dispose).
public class ReaderTests : IDisposable {
	/// <summary>
	/// Each test instance reads this again, but the tests rely on getting the same object each
	/// time, as the shared-manager test asserts, so state carries across tests.
	/// </summary>
	readonly UartMgr manager = UartMgr.SharedInstance;

	class BarcodeListener : UartMgrBarcodeDelegate {
		public readonly List<string> Events = new List<string> ();

		public override int Receive (NSData data)
		{
			Events.Add ("receive " + Encoding.ASCII.GetString (data.ToArray ()));
			return 1;
		}

		public override void PlugStatusChanged (nint status)
		{
			Events.Add ("plug " + status);
		}
	}

	class RfidListener : UartMgrRfidDelegate {
		public readonly List<string> Events = new List<string> ();

		public override int Receive (NSData data)
		{
			Events.Add ("receive " + Encoding.ASCII.GetString (data.ToArray ()));
			return 2;
		}

		public override void PlugStatusChanged (nint status)
		{
			Events.Add ("plug " + status);
		}
	}

	/// <summary>
	/// Overrides two selectors that the native class also sends to itself, so Events records those
	/// sends as well as the test's direct calls. Each override passes on to the base so that the
	/// native behaviour still runs.
	/// </summary>
	class Session : Eas {
		public readonly List<string> Events = new List<string> ();

		public Session (NSMutableArray protocol, nuint protocolSize) : base (protocol, protocolSize)
		{
		}

		public override int ReadData (NSData data)
		{
			Events.Add ("read " + Encoding.ASCII.GetString (data.ToArray ()));
			// The base returns the byte count, so "HELLO" gives 5.
			return base.ReadData (data);
		}

		public override void ConnectionChanged (nint status)
		{
			Events.Add ("connection " + status);
			base.ConnectionChanged (status);
		}
	}

	static NSData Data (string text)
	{
		return NSData.FromArray (Encoding.ASCII.GetBytes (text));
	}

	/// <summary>
	/// The delegates are cleared before Unplug, so the disconnect's plugStatusChanged: 0 reaches no
	/// listener of a finished test. IsSendAllowed goes back to true, its native initial value.
	/// </summary>
	public void Dispose ()
	{
		manager.CloseBarcode ();
		manager.CloseRfid ();
		manager.BarcodeDelegate = null;
		manager.RfidDelegate = null;
		manager.IsSendAllowed = true;
		Reader.Unplug ();
	}

	[Fact]
	public void ConstantsAreTheLibrarysProtocolStrings ()
	{
		Assert.Equal ("UISupportedExternalAccessoryProtocols", Constants.PLIST_EXTERNAL_ACCESSORY_PROTOCOLS_KEY.ToString ());
		var protocols = new HashSet<string> ();
		foreach (var protocol in new [] { Constants.PROTOCOL_BARCODE, Constants.PROTOCOL_RFID, Constants.PROTOCOL_DONGLE_BARCODE, Constants.PROTOCOL_DONGLE_RFID }) {
			Assert.StartsWith (Constants.PREFIX_VELVIVEL_PROTOCOLS.ToString (), protocol.ToString ());
			protocols.Add (protocol.ToString ());
		}
		// Four distinct strings under the shared prefix, so no two protocol constants collide.
		Assert.Equal (4, protocols.Count);
		// Two reads must give the same NSString object, so the property must cache it rather than
		// build a new one.
		Assert.Same (Constants.PROTOCOL_BARCODE, Constants.PROTOCOL_BARCODE);
		// An unknown symbol must give null and not throw.
		Assert.Null (Dlfcn.GetStringConstant (Dlfcn.dlopen (null, 0), "PROTOCOL_NONE"));
	}

	[Fact]
	public void TheSharedManagerFollowsWhatWasSetAndWhichReaderIsPlugged ()
	{
		Assert.Same (manager, UartMgr.SharedInstance);
		Assert.False (manager.IsConnected);
		Reader.Plug (Constants.PROTOCOL_DONGLE_BARCODE.ToString (), "DONGLE-1");
		Assert.True (manager.IsConnected);
		// IsJacket holds only for the two non-dongle protocols, so a dongle connects but is not a
		// jacket.
		Assert.False (manager.IsJacket);
		// The model number is copied from the plugged reader when the session connects.
		Assert.Equal ("DONGLE-1", manager.ModelNumber);
		Reader.Unplug ();
		Assert.False (manager.IsConnected);
		Reader.Plug (Constants.PROTOCOL_RFID.ToString (), "JACKET-1");
		Assert.True (manager.IsJacket);
		manager.ModelNumber = "JACKET-2";
		Assert.Equal ("JACKET-2", manager.ModelNumber);
		manager.SetCurrentBattery (85);
		Assert.Equal (85, manager.CurrentBattery);
		manager.ProtocolType = 3;
		Assert.Equal ((nint) 3, manager.ProtocolType);
		Assert.True (manager.IsSendAllowed);
		manager.IsSendAllowed = false;
		Assert.False (manager.IsSendAllowed);
		Assert.False (string.IsNullOrEmpty (manager.Version));
	}

	[Fact]
	public void TheBarcodeModuleSendsToTheReaderAndHandsOnWhatItReads ()
	{
		var listener = new BarcodeListener ();
		manager.BarcodeDelegate = listener;
		Assert.Same (listener, manager.BarcodeDelegate);
		// The native side keeps only the handle, so reading it back through either property must
		// map to the existing peer.
		Assert.Same (listener, manager.WeakBarcodeDelegate);
		Reader.Plug (Constants.PROTOCOL_BARCODE.ToString (), "JACKET-1");
		// Plugging opens the session but leaves the module closed until OpenBarcode is read.
		Assert.False (manager.IsBarcodeOpened);
		Assert.True (manager.OpenBarcode);
		Assert.True (manager.IsBarcodeOpened);
		Assert.True (manager.Send (Data ("SCAN"), false));
		// Received is never cleared, so the newest entry, [^1], is the one just sent.
		Assert.Equal ("SCAN", Encoding.ASCII.GetString (Reader.Received [^1]));
		Reader.Transmit (Encoding.ASCII.GetBytes ("4901234567894"));
		// With rfid closed, CloseBarcode also drops the session, so IsConnected turns false while
		// the reader is still plugged.
		manager.CloseBarcode ();
		Assert.False (manager.IsBarcodeOpened);
		Assert.False (manager.IsConnected);
		Reader.Unplug ();
		// connectionChanged: goes to both delegates whether or not their modules are open, so
		// "plug 0" still arrives after the close.
		Assert.Equal (new [] { "plug 1", "receive 4901234567894", "plug 0" }, listener.Events);
	}

	[Fact]
	public void TheRfidModuleGetsWhatTheReaderSendsWhileTheBarcodeModuleIsClosed ()
	{
		var barcode = new BarcodeListener ();
		var rfid = new RfidListener ();
		manager.BarcodeDelegate = barcode;
		manager.RfidDelegate = rfid;
		Assert.Same (rfid, manager.RfidDelegate);
		Assert.Same (rfid, manager.WeakRfidDelegate);
		Reader.Plug (Constants.PROTOCOL_DONGLE_RFID.ToString (), "DONGLE-2");
		// Only the dongle RFID protocol is plugged, so both barcode protocols fail to open.
		Assert.False (manager.OpenBarcode);
		Assert.True (manager.OpenRfid);
		Assert.True (manager.IsRfidOpened);
		Assert.True (manager.Send (Data ("INVENTORY"), false));
		Assert.Equal ("INVENTORY", Encoding.ASCII.GetString (Reader.Received [^1]));
		// readData: goes to the barcode delegate only while barcode is open. With it closed, the
		// RFID delegate gets the bytes.
		Reader.Transmit (Encoding.ASCII.GetBytes ("E200"));
		manager.CloseRfid ();
		Assert.False (manager.IsRfidOpened);
		Reader.Unplug ();
		Assert.Equal (new [] { "plug 1", "receive E200", "plug 0" }, rfid.Events);
		// The barcode listener still sees both plug events, because connection changes reach both
		// delegates.
		Assert.Equal (new [] { "plug 1", "plug 0" }, barcode.Events);
	}

	[Fact]
	public void ASessionOpensOnlyForItsPluggedProtocolAndCarriesBytesBothWays ()
	{
		var protocols = new NSMutableArray ();
		protocols.Add (Constants.PROTOCOL_DONGLE_BARCODE);
		protocols.Add (Constants.PROTOCOL_BARCODE);
		// A protocolSize of 1 keeps only the first item, so this session speaks the dongle barcode
		// protocol alone.
		var session = new Session (protocols, 1);
		// Nothing is plugged yet, so Reader.Protocol is null and no open can match.
		Assert.False (session.OpenSessionForProtocol (Constants.PROTOCOL_DONGLE_BARCODE.ToString ()));
		// Without a session, txBytes returns early and the bytes stay queued until a later run.
		session.QueueTxBytes (Data ("KEPT"));
		Reader.Plug (Constants.PROTOCOL_BARCODE.ToString (), "JACKET-1");
		Assert.False (session.IsConnected);
		// The reader speaks the barcode protocol, but that protocol is past the protocolSize cut.
		Assert.False (session.OpenSessionForProtocol (Constants.PROTOCOL_BARCODE.ToString ()));
		// The disconnect always sends connectionChanged: 0, which gives the first "connection 0"
		// even though this session never connected.
		Reader.Unplug ();

		Reader.Plug (Constants.PROTOCOL_DONGLE_BARCODE.ToString (), "DONGLE-1");
		Assert.True (session.IsConnected);
		Assert.Equal ("DONGLE-1", session.ModelNumber);
		// Now that a session is open, the queued "KEPT" goes out.
		session.TxBytes ();
		Assert.Equal ("KEPT", Encoding.ASCII.GetString (Reader.Received [^1]));
		session.QueueTxBytes (Data ("PING"));
		// With a session open, QueueTxBytes delivers at once.
		Assert.Equal ("PING", Encoding.ASCII.GetString (Reader.Received [^1]));
		Reader.Transmit (Encoding.ASCII.GetBytes ("PONG"));
		// Transmit already drained Rx through readData:, so this call finds nothing and records no
		// event.
		session.RxBytes ();
		Assert.Equal (5, session.ReadData (Data ("HELLO")));

		session.AccessoryDidDisconnectNotification (new NSNotification ());
		Assert.False (session.IsConnected);
		// The reader is still plugged, so Refresh sends the connect notification again and reopens
		// the session, giving "connection 1".
		session.Refresh ();
		Assert.True (session.IsConnected);
		Reader.Unplug ();
		// With Reader.Protocol null, no protocol opens, so the call returns before any
		// connectionChanged:.
		session.AccessoryDidConnectNotification (new NSNotification ());
		Assert.False (session.IsConnected);
		Assert.Equal (new [] { "connection 0", "connection 1", "read PONG", "read HELLO", "connection 0", "connection 1", "connection 0" }, session.Events);
	}

	[Fact]
	public void NullsAreRejectedAndSendsNeedAnOpenModuleAndPermission ()
	{
		var session = new Eas ();
		// ParamName shows that the check names the constructor's protocol parameter.
		Assert.Equal ("protocol", Assert.Throws<ArgumentNullException> (() => new Eas (null, 1)).ParamName);
		Assert.Throws<ArgumentNullException> (() => session.AccessoryDidConnectNotification (null));
		Assert.Throws<ArgumentNullException> (() => session.AccessoryDidDisconnectNotification (null));
		Assert.Throws<ArgumentNullException> (() => session.OpenSessionForProtocol (null));
		Assert.Throws<ArgumentNullException> (() => session.QueueTxBytes (null));
		Assert.Throws<ArgumentNullException> (() => session.ReadData (null));
		Assert.Throws<ArgumentNullException> (() => session.ModelNumber = null);
		Assert.Throws<ArgumentNullException> (() => manager.Send (null, true));
		Assert.Throws<ArgumentNullException> (() => Runtime.GetINativeObject<IUartMgrBarcodeDelegate> (session.Handle, false).Receive (null));
		Assert.Throws<ArgumentNullException> (() => Runtime.GetINativeObject<IUartMgrRfidDelegate> (session.Handle, false).Receive (null));
		IRcpBarcodeDelegate events = new Rcp ();
		Assert.Throws<ArgumentNullException> (() => events.BarcodeReceived (null));
		Assert.Throws<ArgumentNullException> (() => events.BarcodeStringReceived (null));
		Assert.Throws<ArgumentNullException> (() => events.ErrDetailReceived (null));

		var data = Data ("SCAN");
		Reader.Plug (Constants.PROTOCOL_BARCODE.ToString (), "JACKET-1");
		// Plugged but not opened: force only overrides IsSendAllowed, not the need for an open
		// module.
		Assert.False (manager.Send (data, true));
		Assert.True (manager.OpenBarcode);
		manager.IsSendAllowed = false;
		var sent = Reader.Received.Count;
		Assert.False (manager.Send (data, false));
		// The count is unchanged, so nothing reached the reader.
		Assert.Equal (sent, Reader.Received.Count);
		Assert.True (manager.Send (data, true));
		Assert.Equal (sent + 1, Reader.Received.Count);
	}

	/// <summary>
	/// Overrides nothing, so the null asserts reach the model's own methods. Their null checks must
	/// throw before the base body throws its own exception.
	/// </summary>
	class Rcp : RcpBarcodeDelegate {
	}
}
