using System;
using System.Text;
using Foundation;

/// <summary>
/// What an app does with the binding, here on the stand-ins: it takes the shared manager, listens
/// to the barcode module, plugs a barcode reader, opens the module, sends a command and prints the
/// barcode that the reader transmits (the first argument).
/// </summary>
class Program {
	class BarcodeListener : UartMgrBarcodeDelegate {
		public override int Receive (NSData data)
		{
			var bytes = data.ToArray ();
			Console.WriteLine ("barcode: " + Encoding.ASCII.GetString (bytes));
			return bytes.Length;
		}

		public override void PlugStatusChanged (nint status)
		{
			Console.WriteLine ("plug status: " + status);
		}
	}

	static int Main (string [] args)
	{
		var manager = UartMgr.SharedInstance;
		manager.BarcodeDelegate = new BarcodeListener ();
		Reader.Plug (Constants.PROTOCOL_BARCODE.ToString (), "stand-in reader");
		if (!manager.OpenBarcode) {
			Console.Error.WriteLine ("the barcode module did not open");
			return 1;
		}
		// A made-up trigger command: the stand-in reader keeps what it is sent and does not read it.
		var command = Encoding.ASCII.GetBytes ("SCAN");
		Console.WriteLine ("sent: " + manager.Send (NSData.FromArray (command), false));
		Reader.Transmit (Encoding.ASCII.GetBytes (args.Length > 0 ? args [0] : "4901234567894"));
		manager.CloseBarcode ();
		Reader.Unplug ();
		return 0;
	}
}
