// Stand-in for the reader itself, a device: a test or the example plugs it, unplugs it and has it
// transmit in the device's place, and reads what the sessions handed to it.
using System.Collections.Generic;
using Foundation;
using ObjCRuntime;

public static class Reader {
	// Every native Eas, as registered for the accessory notifications.
	internal static readonly List<Native.Eas> Sessions = new List<Native.Eas> ();
	// The plugged reader: the protocol it speaks (null while none is plugged) and its model number.
	internal static string Protocol, ModelNumber;

	public static readonly List<byte []> Received = new List<byte []> ();

	public static void Plug (string protocol, string modelNumber)
	{
		Protocol = protocol;
		ModelNumber = modelNumber;
		Notify ("accessoryDidConnectNotification:");
	}

	public static void Unplug ()
	{
		Protocol = null;
		Notify ("accessoryDidDisconnectNotification:");
	}

	public static void Transmit (byte [] bytes)
	{
		foreach (var eas in Sessions.ToArray ()) {
			if (eas.Session == null)
				continue;
			eas.Rx.AddRange (bytes);
			Runtime.Send (eas.Self, "rxBytes");
		}
	}

	static void Notify (string selector)
	{
		foreach (var eas in Sessions.ToArray ())
			Runtime.Send (eas.Self, selector, new NSNotification ());
	}
}
