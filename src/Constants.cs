/*
 * Provides native string constants exported from the app's own linked binary (the "__Internal"
 * library) as managed NSString properties. Each property looks up its symbol with
 * Dlfcn.GetStringConstant on the first read and caches the result in a static backing field, so
 * later reads skip the lookup. The properties do not depend on each other and may be read in any
 * order.
 */
using ObjCRuntime;
using Foundation;

public static class Constants { 

	/// <summary>
	/// Backing fields stay null until their property is first read.
	/// </summary>
	static NSString _PLIST_EXTERNAL_ACCESSORY_PROTOCOLS_KEY;
	[Field ("PLIST_EXTERNAL_ACCESSORY_PROTOCOLS_KEY", "__Internal")]
	public static NSString PLIST_EXTERNAL_ACCESSORY_PROTOCOLS_KEY {
		get {
			// If the lookup itself yields null, the field stays null, so each later read repeats
			// the lookup until a non-null value comes back.
			if (_PLIST_EXTERNAL_ACCESSORY_PROTOCOLS_KEY == null){
				_PLIST_EXTERNAL_ACCESSORY_PROTOCOLS_KEY = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "PLIST_EXTERNAL_ACCESSORY_PROTOCOLS_KEY");
			}
			return _PLIST_EXTERNAL_ACCESSORY_PROTOCOLS_KEY;
		}
	}

	static NSString _PREFIX_VELVIVEL_PROTOCOLS;
	[Field ("PREFIX_VELVIVEL_PROTOCOLS", "__Internal")]
	public static NSString PREFIX_VELVIVEL_PROTOCOLS {
		get {
			if (_PREFIX_VELVIVEL_PROTOCOLS == null){
				_PREFIX_VELVIVEL_PROTOCOLS = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "PREFIX_VELVIVEL_PROTOCOLS");
			}
			return _PREFIX_VELVIVEL_PROTOCOLS;
		}
	}

	static NSString _PROTOCOL_BARCODE;
	[Field ("PROTOCOL_BARCODE", "__Internal")]
	public static NSString PROTOCOL_BARCODE {
		get {
			if (_PROTOCOL_BARCODE == null){
				_PROTOCOL_BARCODE = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "PROTOCOL_BARCODE");
			}
			return _PROTOCOL_BARCODE;
		}
	}

	static NSString _PROTOCOL_DONGLE_BARCODE;
	[Field ("PROTOCOL_DONGLE_BARCODE", "__Internal")]
	public static NSString PROTOCOL_DONGLE_BARCODE {
		get {
			if (_PROTOCOL_DONGLE_BARCODE == null){
				_PROTOCOL_DONGLE_BARCODE = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "PROTOCOL_DONGLE_BARCODE");
			}
			return _PROTOCOL_DONGLE_BARCODE;
		}
	}

	static NSString _PROTOCOL_DONGLE_RFID;
	[Field ("PROTOCOL_DONGLE_RFID", "__Internal")]
	public static NSString PROTOCOL_DONGLE_RFID {
		get {
			if (_PROTOCOL_DONGLE_RFID == null){
				_PROTOCOL_DONGLE_RFID = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "PROTOCOL_DONGLE_RFID");
			}
			return _PROTOCOL_DONGLE_RFID;
		}
	}

	static NSString _PROTOCOL_RFID;
	[Field ("PROTOCOL_RFID", "__Internal")]
	public static NSString PROTOCOL_RFID {
		get {
			if (_PROTOCOL_RFID == null){
				_PROTOCOL_RFID = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "PROTOCOL_RFID");
			}
			return _PROTOCOL_RFID;
		}
	}

}
