/*
 * Checks the protocol side of the binding. GetINativeObject wraps any object's handle in the
 * protocol's wrapper class, and that wrapper's methods send the matching selectors to the object
 * behind the handle. The Rcp subclass of the model class checks that interface calls land in its
 * overrides. Scanner implements none of the interfaces and only exports selectors, so the wrappers
 * can reach it only through message sends.
 */
using System.Collections.Generic;
using System.Text;
using Foundation;
using ObjCRuntime;
using Xunit;

// The stand-ins hold process-wide state: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class DelegateTests {
	// An app object that answers the protocols' selectors without being one of the binding's classes.
	class Scanner : NSObject {
		public readonly List<string> Events = new List<string> ();

		[Export ("receive:")]
		public int Receive (NSData data)
		{
			Events.Add ("receive " + Encoding.ASCII.GetString (data.ToArray ()));
			// 42 differs from every byte count in these tests, so the asserts show that the
			// wrapper returns the callee's value rather than computing one.
			return 42;
		}

		[Export ("plugStatusChanged:")]
		public void PlugStatusChanged (nint status)
		{
			Events.Add ("plug " + status);
		}

		[Export ("barcodeStringReceived:")]
		public void BarcodeStringReceived (string barcode)
		{
			Events.Add ("string " + barcode);
		}
	}

	class Rcp : RcpBarcodeDelegate {
		public readonly List<string> Events = new List<string> ();

		public override void ReaderConnected (byte status)
		{
			Events.Add ("connected " + status);
		}

		public override void PluggedBarcode (bool plug)
		{
			Events.Add ("plugged " + plug);
		}

		public override void BarcodeReceived (NSData barcode)
		{
			Events.Add ("barcode " + Encoding.ASCII.GetString (barcode.ToArray ()));
		}

		public override void BarcodeStringReceived (string barcode)
		{
			Events.Add ("string " + barcode);
		}

		public override void BatteryChargeReceived (int battery)
		{
			Events.Add ("battery " + battery);
		}

		public override void StartedReadBarcodes (byte statusCode)
		{
			Events.Add ("started " + statusCode);
		}

		public override void StoppedReadBarcodes (byte statusCode)
		{
			Events.Add ("stopped " + statusCode);
		}

		public override void ErrDetailReceived (NSData errCode)
		{
			Events.Add ("detail " + errCode.ToArray () [0]);
		}
	}

	[Fact]
	public void ProtocolWrappersForwardToTheObjectBehindAHandle ()
	{
		var scanner = new Scanner ();
		// Scanner is the registered peer but does not implement the interface, so GetINativeObject
		// skips it and builds the protocol's wrapper around the same handle.
		var barcode = Runtime.GetINativeObject<IUartMgrBarcodeDelegate> (scanner.Handle, false);
		var rfid = Runtime.GetINativeObject<IUartMgrRfidDelegate> (scanner.Handle, false);
		var rcp = Runtime.GetINativeObject<IRcpBarcodeDelegate> (scanner.Handle, false);
		Assert.Equal ("UartMgrBarcodeDelegateWrapper", barcode.GetType ().Name);
		Assert.Equal ("UartMgrRfidDelegateWrapper", rfid.GetType ().Name);
		Assert.Equal ("RcpBarcodeDelegateWrapper", rcp.GetType ().Name);

		Assert.Equal (42, barcode.Receive (NSData.FromArray (Encoding.ASCII.GetBytes ("4901234567894"))));
		barcode.PlugStatusChanged (1);
		Assert.Equal (42, rfid.Receive (NSData.FromArray (Encoding.ASCII.GetBytes ("E200"))));
		rfid.PlugStatusChanged (0);
		rcp.BarcodeStringReceived ("123");
		Assert.Equal (new [] { "receive 4901234567894", "plug 1", "receive E200", "plug 0", "string 123" }, scanner.Events);
		// Building the three wrappers did not replace the peer: AddPeer uses TryAdd, so the handle
		// still maps to scanner.
		Assert.Same (scanner, Runtime.GetNSObject (scanner.Handle));
	}

	[Fact]
	public void RcpEventsReachTheOverridesAndAnUnoverriddenOneThrows ()
	{
		var rcp = new Rcp ();
		IRcpBarcodeDelegate events = rcp;
		events.ReaderConnected (200);
		events.PluggedBarcode (true);
		events.BarcodeReceived (NSData.FromArray (Encoding.ASCII.GetBytes ("4901234567894")));
		events.BarcodeStringReceived ("4901234567894");
		// -1 shows that the battery value passes through signed and unchanged.
		events.BatteryChargeReceived (-1);
		events.StartedReadBarcodes (1);
		events.StoppedReadBarcodes (2);
		// The override reads element [0], so this data must hold at least one byte.
		events.ErrDetailReceived (NSData.FromArray (new byte [] { 9 }));
		Assert.Equal (new [] { "connected 200", "plugged True", "barcode 4901234567894", "string 4901234567894",
			"battery -1", "started 1", "stopped 2", "detail 9" }, rcp.Events);
		// Rcp does not override ErrReceived, and the model's own body throws this exception.
		Assert.Throws<You_Should_Not_Call_base_In_This_Method> (() => events.ErrReceived (3));
	}
}
