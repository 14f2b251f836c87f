/*
 * Exposes the static methods of a Java class to C# as static methods, each returning that Java
 * method's byte array as a managed byte[], along with int constants that mirror the Java class's
 * named fields. Every call follows the same path. First, class_ref resolves and caches the Java
 * class handle. The method then resolves and caches its own JNI method ID on first use, packs its
 * arguments into a stack-allocated JValue array and invokes the static Java method through JNI.
 * Finally, it converts the returned Java array into a new managed array. The only shared state is
 * these cached handles and IDs, which start at zero and are filled lazily. Managed arrays are
 * copied into fresh Java arrays and copied back after the call, while strings become Java strings
 * that are released afterwards.
 */
using System;
using Android.Runtime;

namespace Solmevik.Fenvotro.Javautils
{
	// Metadata.xml XPath class reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']"
	[global::Android.Runtime.Register("solmevik/fenvotro/javautils/WoosimCmd", DoNotGenerateAcw=true)]
	public class WoosimCmd : global::Java.Lang.Object {


		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='ALIGN_CENTER']"
		[Register ("ALIGN_CENTER")]
		public const int AlignCenter = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='ALIGN_LEFT']"
		[Register ("ALIGN_LEFT")]
		public const int AlignLeft = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='ALIGN_RIGHT']"
		[Register ("ALIGN_RIGHT")]
		public const int AlignRight = (int) 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_ARABIC_FARSI']"
		[Register ("CT_ARABIC_FARSI")]
		public const int CtArabicFarsi = (int) 42;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_ARABIC_FORMS_B']"
		[Register ("CT_ARABIC_FORMS_B")]
		public const int CtArabicFormsB = (int) 43;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_AZERBAIJANI']"
		[Register ("CT_AZERBAIJANI")]
		public const int CtAzerbaijani = (int) 24;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_CP437']"
		[Register ("CT_CP437")]
		public const int CtCp437 = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_CP720']"
		[Register ("CT_CP720")]
		public const int CtCp720 = (int) 40;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_CP737']"
		[Register ("CT_CP737")]
		public const int CtCp737 = (int) 8;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_CP775']"
		[Register ("CT_CP775")]
		public const int CtCp775 = (int) 11;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_CP850']"
		[Register ("CT_CP850")]
		public const int CtCp850 = (int) 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_CP852']"
		[Register ("CT_CP852")]
		public const int CtCp852 = (int) 6;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_CP855']"
		[Register ("CT_CP855")]
		public const int CtCp855 = (int) 16;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_CP857']"
		[Register ("CT_CP857")]
		public const int CtCp857 = (int) 7;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_CP858']"
		[Register ("CT_CP858")]
		public const int CtCp858 = (int) 15;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_CP860']"
		[Register ("CT_CP860")]
		public const int CtCp860 = (int) 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_CP862']"
		[Register ("CT_CP862")]
		public const int CtCp862 = (int) 10;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_CP863']"
		[Register ("CT_CP863")]
		public const int CtCp863 = (int) 4;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_CP865']"
		[Register ("CT_CP865")]
		public const int CtCp865 = (int) 5;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_CP866']"
		[Register ("CT_CP866")]
		public const int CtCp866 = (int) 9;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_DBCS']"
		[Register ("CT_DBCS")]
		public const int CtDbcs = (int) 255;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_HINDI_DEVANAGARI']"
		[Register ("CT_HINDI_DEVANAGARI")]
		public const int CtHindiDevanagari = (int) 50;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_IRAN_SYSTEM']"
		[Register ("CT_IRAN_SYSTEM")]
		public const int CtIranSystem = (int) 41;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_ISO8859_15']"
		[Register ("CT_ISO8859_15")]
		public const int CtIso885915 = (int) 13;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_KATAKANA']"
		[Register ("CT_KATAKANA")]
		public const int CtKatakana = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_POLISH']"
		[Register ("CT_POLISH")]
		public const int CtPolish = (int) 12;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_WIN1250']"
		[Register ("CT_WIN1250")]
		public const int CtWin1250 = (int) 18;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_WIN1251']"
		[Register ("CT_WIN1251")]
		public const int CtWin1251 = (int) 17;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_WIN1252']"
		[Register ("CT_WIN1252")]
		public const int CtWin1252 = (int) 14;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_WIN1253']"
		[Register ("CT_WIN1253")]
		public const int CtWin1253 = (int) 19;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_WIN1254']"
		[Register ("CT_WIN1254")]
		public const int CtWin1254 = (int) 20;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_WIN1255']"
		[Register ("CT_WIN1255")]
		public const int CtWin1255 = (int) 21;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_WIN1256']"
		[Register ("CT_WIN1256")]
		public const int CtWin1256 = (int) 41;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_WIN1257']"
		[Register ("CT_WIN1257")]
		public const int CtWin1257 = (int) 23;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_WIN1258']"
		[Register ("CT_WIN1258")]
		public const int CtWin1258 = (int) 22;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CT_WIN874']"
		[Register ("CT_WIN874")]
		public const int CtWin874 = (int) 30;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CUT_FULL']"
		[Register ("CUT_FULL")]
		public const int CutFull = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='CUT_PARTIAL']"
		[Register ("CUT_PARTIAL")]
		public const int CutPartial = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='FONT_LARGE']"
		[Register ("FONT_LARGE")]
		public const int FontLarge = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='FONT_MEDIUM']"
		[Register ("FONT_MEDIUM")]
		public const int FontMedium = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='FONT_SMALL']"
		[Register ("FONT_SMALL")]
		public const int FontSmall = (int) 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='MCU_ARM']"
		[Register ("MCU_ARM")]
		public const int McuArm = (int) 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='MCU_M16C']"
		[Register ("MCU_M16C")]
		public const int McuM16c = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/field[@name='MCU_RX']"
		[Register ("MCU_RX")]
		public const int McuRx = (int) 3;

		/// <summary>
		/// Holds the JNI class reference for the Java class once FindClass has resolved it; it
		/// stays zero until class_ref is first read, and every wrapper method below depends on it
		/// through class_ref.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Passing java_class_handle by ref lets JNIEnv.FindClass hand back the cached handle when
		/// it is already set and look the class up only while it is still zero. Each static method
		/// can therefore read class_ref on every call without repeating the lookup.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("solmevik/fenvotro/javautils/WoosimCmd", ref java_class_handle);
			}
		}

		/// <summary>
		/// Together with ThresholdType, tells the Java.Lang.Object base which Java class and which
		/// managed type this wrapper stands for, so the base can tell an exact instance from one of
		/// a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (WoosimCmd); }
		}

		/// <summary>
		/// Cached method ID of the no-argument Java constructor "&lt;init&gt;" with signature
		/// "()V"; only the exact-type branch of the public constructor fills and uses it.
		/// </summary>
		static IntPtr id_ctor;

		/// <summary>
		/// Wraps a Java object that already exists instead of creating one; transfer states whether
		/// this wrapper takes over the given reference or leaves its ownership with the caller.
		/// </summary>
		protected WoosimCmd (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/constructor[@name='WoosimCmd' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public WoosimCmd () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passed IntPtr.Zero, so a non-zero Handle here means a Java object is
			// already bound to this instance; returning keeps that binding instead of creating a
			// second Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A managed subclass needs its own Java-side counterpart type, so the object is
				// created from GetType() with the no-argument signature rather than from this
				// class's cached constructor ID.
				if (GetType () != typeof (WoosimCmd)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					// Creation is split in two so that SetHandle binds the new Java object to this
					// instance before FinishCreateInstance runs the Java constructor.
					JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// Exact-type branch: the constructor ID is resolved once and reused by every later
				// construction of this exact type.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// TransferLocalRef hands the local reference produced by StartCreateInstance to
				// this instance, which takes over releasing it, so no DeleteLocalRef follows here.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		/// <summary>
		/// Cached JNI method ID for the static Java method of the same name; zero until the first
		/// call, then reused by every later call.
		/// </summary>
		static IntPtr id_Crypto_queryBasekeyIndex;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='Crypto_queryBasekeyIndex' and count(parameter)=0]"
		[Register ("Crypto_queryBasekeyIndex", "()[B", "")]
		public unsafe static byte[] Crypto_queryBasekeyIndex ()
		{
			// The signature "()[B" must match the Java declaration exactly: no parameters and a
			// byte-array result. The lookup runs only while the cached ID is zero.
			if (id_Crypto_queryBasekeyIndex == IntPtr.Zero)
				id_Crypto_queryBasekeyIndex = JNIEnv.GetStaticMethodID (class_ref, "Crypto_queryBasekeyIndex", "()[B");
			try {
				// GetArray copies the returned Java byte array into a new managed byte[] and,
				// because of TransferLocalRef, also releases the local reference the call
				// produced. Each call therefore yields a fresh array that the caller may keep or
				// change freely.
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_Crypto_queryBasekeyIndex), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for Crypto_saveBasekey with signature "(I[B)[B", which takes an int followed
		/// by a byte array and returns a byte array.
		/// </summary>
		static IntPtr id_Crypto_saveBasekey_IarrayB;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='Crypto_saveBasekey' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='byte[]']]"
		[Register ("Crypto_saveBasekey", "(I[B)[B", "")]
		public unsafe static byte[] Crypto_saveBasekey (int p0, byte[] p1)
		{
			if (id_Crypto_saveBasekey_IarrayB == IntPtr.Zero)
				id_Crypto_saveBasekey_IarrayB = JNIEnv.GetStaticMethodID (class_ref, "Crypto_saveBasekey", "(I[B)[B");
			// The managed array is copied into a new Java byte array before the call, so the Java
			// method works on that copy rather than on p1 itself.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				// Two slots, filled in the order the signature lists them: first the int, then the
				// handle of the Java array copy.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// The result is converted the same way as in the parameterless methods and is a
				// new managed array, independent of p1.
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_Crypto_saveBasekey_IarrayB, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// The copy-back and release run only when p1 is non-null. After them, any change
				// the Java method made to its copy is visible in p1. For example, if Java
				// overwrites element 0 of its copy, p1[0] holds the new value once this method
				// returns.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable through the end of the finally block, covering the copy-back
				// above.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Same shape as Crypto_saveBasekey, with its own cached ID. The two share only the
		/// signature "(I[B)[B".
		/// </summary>
		static IntPtr id_Crypto_saveBasekeyList_IarrayB;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='Crypto_saveBasekeyList' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='byte[]']]"
		[Register ("Crypto_saveBasekeyList", "(I[B)[B", "")]
		public unsafe static byte[] Crypto_saveBasekeyList (int p0, byte[] p1)
		{
			// The lookup is by the name "Crypto_saveBasekeyList", so this reaches a different Java
			// method than Crypto_saveBasekey despite the identical signature.
			if (id_Crypto_saveBasekeyList_IarrayB == IntPtr.Zero)
				id_Crypto_saveBasekeyList_IarrayB = JNIEnv.GetStaticMethodID (class_ref, "Crypto_saveBasekeyList", "(I[B)[B");
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_Crypto_saveBasekeyList_IarrayB, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// As in Crypto_saveBasekey, a non-null p1 receives whatever the Java method wrote
				// into its copy, and the Java array's local reference is then deleted.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID for Crypto_setBasekeyIndex, signature "(I)[B". The int argument is forwarded
		/// unchanged, and nothing on the managed side limits its range.
		/// </summary>
		static IntPtr id_Crypto_setBasekeyIndex_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='Crypto_setBasekeyIndex' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("Crypto_setBasekeyIndex", "(I)[B", "")]
		public unsafe static byte[] Crypto_setBasekeyIndex (int p0)
		{
			if (id_Crypto_setBasekeyIndex_I == IntPtr.Zero)
				id_Crypto_setBasekeyIndex_I = JNIEnv.GetStaticMethodID (class_ref, "Crypto_setBasekeyIndex", "(I)[B");
			try {
				// A single JValue slot on the stack holds the one int argument and lives only for
				// this call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_Crypto_setBasekeyIndex_I, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for Crypto_setEncryptionMode, signature "(I)[B". It has its own field, so its
		/// lookup is independent of Crypto_setBasekeyIndex despite the matching signature.
		/// </summary>
		static IntPtr id_Crypto_setEncryptionMode_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='Crypto_setEncryptionMode' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("Crypto_setEncryptionMode", "(I)[B", "")]
		public unsafe static byte[] Crypto_setEncryptionMode (int p0)
		{
			if (id_Crypto_setEncryptionMode_I == IntPtr.Zero)
				id_Crypto_setEncryptionMode_I = JNIEnv.GetStaticMethodID (class_ref, "Crypto_setEncryptionMode", "(I)[B");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// p0 reaches Java as it is, and whatever bytes come back are returned as a new
				// managed array.
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_Crypto_setEncryptionMode_I, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Begins a run of parameterless wrappers that each keep their own cached ID, call the Java
		/// method with no arguments and return its byte array converted to managed form.
		/// </summary>
		static IntPtr id_EMSR_1stTrackMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='EMSR_1stTrackMode' and count(parameter)=0]"
		[Register ("EMSR_1stTrackMode", "()[B", "")]
		public unsafe static byte[] EMSR_1stTrackMode ()
		{
			// The name string here must keep the Java spelling, digit prefix included, or the
			// lookup finds no method.
			if (id_EMSR_1stTrackMode == IntPtr.Zero)
				id_EMSR_1stTrackMode = JNIEnv.GetStaticMethodID (class_ref, "EMSR_1stTrackMode", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_EMSR_1stTrackMode), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for EMSR_2ndTrackMode; same parameterless pattern as EMSR_1stTrackMode.
		/// </summary>
		static IntPtr id_EMSR_2ndTrackMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='EMSR_2ndTrackMode' and count(parameter)=0]"
		[Register ("EMSR_2ndTrackMode", "()[B", "")]
		public unsafe static byte[] EMSR_2ndTrackMode ()
		{
			if (id_EMSR_2ndTrackMode == IntPtr.Zero)
				id_EMSR_2ndTrackMode = JNIEnv.GetStaticMethodID (class_ref, "EMSR_2ndTrackMode", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_EMSR_2ndTrackMode), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for EMSR_3rdTrackMode; same parameterless pattern.
		/// </summary>
		static IntPtr id_EMSR_3rdTrackMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='EMSR_3rdTrackMode' and count(parameter)=0]"
		[Register ("EMSR_3rdTrackMode", "()[B", "")]
		public unsafe static byte[] EMSR_3rdTrackMode ()
		{
			if (id_EMSR_3rdTrackMode == IntPtr.Zero)
				id_EMSR_3rdTrackMode = JNIEnv.GetStaticMethodID (class_ref, "EMSR_3rdTrackMode", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_EMSR_3rdTrackMode), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for EMSR_JISMode; same parameterless pattern, signature "()[B".
		/// </summary>
		static IntPtr id_EMSR_JISMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='EMSR_JISMode' and count(parameter)=0]"
		[Register ("EMSR_JISMode", "()[B", "")]
		public unsafe static byte[] EMSR_JISMode ()
		{
			if (id_EMSR_JISMode == IntPtr.Zero)
				id_EMSR_JISMode = JNIEnv.GetStaticMethodID (class_ref, "EMSR_JISMode", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_EMSR_JISMode), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for EMSR_doubleTrackMode; same parameterless pattern.
		/// </summary>
		static IntPtr id_EMSR_doubleTrackMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='EMSR_doubleTrackMode' and count(parameter)=0]"
		[Register ("EMSR_doubleTrackMode", "()[B", "")]
		public unsafe static byte[] EMSR_doubleTrackMode ()
		{
			if (id_EMSR_doubleTrackMode == IntPtr.Zero)
				id_EMSR_doubleTrackMode = JNIEnv.GetStaticMethodID (class_ref, "EMSR_doubleTrackMode", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_EMSR_doubleTrackMode), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for EMSR_tripleTrackMode; same parameterless pattern.
		/// </summary>
		static IntPtr id_EMSR_tripleTrackMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='EMSR_tripleTrackMode' and count(parameter)=0]"
		[Register ("EMSR_tripleTrackMode", "()[B", "")]
		public unsafe static byte[] EMSR_tripleTrackMode ()
		{
			if (id_EMSR_tripleTrackMode == IntPtr.Zero)
				id_EMSR_tripleTrackMode = JNIEnv.GetStaticMethodID (class_ref, "EMSR_tripleTrackMode", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_EMSR_tripleTrackMode), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Differs from EMSR_1stTrackMode only by its prefix. It has its own cached ID and reaches
		/// its own Java method, so the two are not interchangeable.
		/// </summary>
		static IntPtr id_MSR_1stTrackMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='MSR_1stTrackMode' and count(parameter)=0]"
		[Register ("MSR_1stTrackMode", "()[B", "")]
		public unsafe static byte[] MSR_1stTrackMode ()
		{
			if (id_MSR_1stTrackMode == IntPtr.Zero)
				id_MSR_1stTrackMode = JNIEnv.GetStaticMethodID (class_ref, "MSR_1stTrackMode", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_MSR_1stTrackMode), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for MSR_2ndTrackMode; same parameterless pattern.
		/// </summary>
		static IntPtr id_MSR_2ndTrackMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='MSR_2ndTrackMode' and count(parameter)=0]"
		[Register ("MSR_2ndTrackMode", "()[B", "")]
		public unsafe static byte[] MSR_2ndTrackMode ()
		{
			if (id_MSR_2ndTrackMode == IntPtr.Zero)
				id_MSR_2ndTrackMode = JNIEnv.GetStaticMethodID (class_ref, "MSR_2ndTrackMode", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_MSR_2ndTrackMode), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for MSR_3rdTrackMode; same parameterless pattern.
		/// </summary>
		static IntPtr id_MSR_3rdTrackMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='MSR_3rdTrackMode' and count(parameter)=0]"
		[Register ("MSR_3rdTrackMode", "()[B", "")]
		public unsafe static byte[] MSR_3rdTrackMode ()
		{
			if (id_MSR_3rdTrackMode == IntPtr.Zero)
				id_MSR_3rdTrackMode = JNIEnv.GetStaticMethodID (class_ref, "MSR_3rdTrackMode", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_MSR_3rdTrackMode), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for MSR_doubleTrackMode; same parameterless pattern.
		/// </summary>
		static IntPtr id_MSR_doubleTrackMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='MSR_doubleTrackMode' and count(parameter)=0]"
		[Register ("MSR_doubleTrackMode", "()[B", "")]
		public unsafe static byte[] MSR_doubleTrackMode ()
		{
			if (id_MSR_doubleTrackMode == IntPtr.Zero)
				id_MSR_doubleTrackMode = JNIEnv.GetStaticMethodID (class_ref, "MSR_doubleTrackMode", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_MSR_doubleTrackMode), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for MSR_exit; same parameterless pattern as the other MSR_ wrappers.
		/// </summary>
		static IntPtr id_MSR_exit;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='MSR_exit' and count(parameter)=0]"
		[Register ("MSR_exit", "()[B", "")]
		public unsafe static byte[] MSR_exit ()
		{
			if (id_MSR_exit == IntPtr.Zero)
				id_MSR_exit = JNIEnv.GetStaticMethodID (class_ref, "MSR_exit", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_MSR_exit), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for MSR_tripleTrackMode; same parameterless pattern.
		/// </summary>
		static IntPtr id_MSR_tripleTrackMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='MSR_tripleTrackMode' and count(parameter)=0]"
		[Register ("MSR_tripleTrackMode", "()[B", "")]
		public unsafe static byte[] MSR_tripleTrackMode ()
		{
			if (id_MSR_tripleTrackMode == IntPtr.Zero)
				id_MSR_tripleTrackMode = JNIEnv.GetStaticMethodID (class_ref, "MSR_tripleTrackMode", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_MSR_tripleTrackMode), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for PM_deleteData; same parameterless pattern.
		/// </summary>
		static IntPtr id_PM_deleteData;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='PM_deleteData' and count(parameter)=0]"
		[Register ("PM_deleteData", "()[B", "")]
		public unsafe static byte[] PM_deleteData ()
		{
			if (id_PM_deleteData == IntPtr.Zero)
				id_PM_deleteData = JNIEnv.GetStaticMethodID (class_ref, "PM_deleteData", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_PM_deleteData), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for PM_moveAbsVertical, signature "(I)[B". The single int is forwarded without
		/// a range check.
		/// </summary>
		static IntPtr id_PM_moveAbsVertical_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='PM_moveAbsVertical' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("PM_moveAbsVertical", "(I)[B", "")]
		public unsafe static byte[] PM_moveAbsVertical (int p0)
		{
			if (id_PM_moveAbsVertical_I == IntPtr.Zero)
				id_PM_moveAbsVertical_I = JNIEnv.GetStaticMethodID (class_ref, "PM_moveAbsVertical", "(I)[B");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_PM_moveAbsVertical_I, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for PM_moveRelVertical. Its shape matches PM_moveAbsVertical, but its Java
		/// name, and so its Java method, differs.
		/// </summary>
		static IntPtr id_PM_moveRelVertical_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='PM_moveRelVertical' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("PM_moveRelVertical", "(I)[B", "")]
		public unsafe static byte[] PM_moveRelVertical (int p0)
		{
			if (id_PM_moveRelVertical_I == IntPtr.Zero)
				id_PM_moveRelVertical_I = JNIEnv.GetStaticMethodID (class_ref, "PM_moveRelVertical", "(I)[B");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_PM_moveRelVertical_I, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for PM_printData, looked up under the PM_ name. It is separate from the ID
		/// that PrintData uses.
		/// </summary>
		static IntPtr id_PM_printData;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='PM_printData' and count(parameter)=0]"
		[Register ("PM_printData", "()[B", "")]
		public unsafe static byte[] PM_printData ()
		{
			if (id_PM_printData == IntPtr.Zero)
				id_PM_printData = JNIEnv.GetStaticMethodID (class_ref, "PM_printData", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_PM_printData), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for PM_printStdMode; same parameterless pattern.
		/// </summary>
		static IntPtr id_PM_printStdMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='PM_printStdMode' and count(parameter)=0]"
		[Register ("PM_printStdMode", "()[B", "")]
		public unsafe static byte[] PM_printStdMode ()
		{
			if (id_PM_printStdMode == IntPtr.Zero)
				id_PM_printStdMode = JNIEnv.GetStaticMethodID (class_ref, "PM_printStdMode", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_PM_printStdMode), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for PM_setArea, signature "(IIII)[B" with four int parameters.
		/// </summary>
		static IntPtr id_PM_setArea_IIII;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='PM_setArea' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[Register ("PM_setArea", "(IIII)[B", "")]
		public unsafe static byte[] PM_setArea (int p0, int p1, int p2, int p3)
		{
			if (id_PM_setArea_IIII == IntPtr.Zero)
				id_PM_setArea_IIII = JNIEnv.GetStaticMethodID (class_ref, "PM_setArea", "(IIII)[B");
			try {
				// Four slots are filled in declaration order p0 to p3 to match "(IIII)". Since all
				// four are ints, swapping two of them would pass them to the wrong Java parameters
				// without any error.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_PM_setArea_IIII, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for PM_setDirection, signature "(I)[B". The int passes through unchanged.
		/// </summary>
		static IntPtr id_PM_setDirection_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='PM_setDirection' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("PM_setDirection", "(I)[B", "")]
		public unsafe static byte[] PM_setDirection (int p0)
		{
			if (id_PM_setDirection_I == IntPtr.Zero)
				id_PM_setDirection_I = JNIEnv.GetStaticMethodID (class_ref, "PM_setDirection", "(I)[B");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_PM_setDirection_I, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for PM_setPosition, signature "(II)[B".
		/// </summary>
		static IntPtr id_PM_setPosition_II;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='PM_setPosition' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("PM_setPosition", "(II)[B", "")]
		public unsafe static byte[] PM_setPosition (int p0, int p1)
		{
			if (id_PM_setPosition_II == IntPtr.Zero)
				id_PM_setPosition_II = JNIEnv.GetStaticMethodID (class_ref, "PM_setPosition", "(II)[B");
			try {
				// Two int slots in the order p0, p1, as the "(II)" signature requires.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_PM_setPosition_II, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for PM_setStdMode; same parameterless pattern.
		/// </summary>
		static IntPtr id_PM_setStdMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='PM_setStdMode' and count(parameter)=0]"
		[Register ("PM_setStdMode", "()[B", "")]
		public unsafe static byte[] PM_setStdMode ()
		{
			if (id_PM_setStdMode == IntPtr.Zero)
				id_PM_setStdMode = JNIEnv.GetStaticMethodID (class_ref, "PM_setStdMode", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_PM_setStdMode), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for SCR_enter; same parameterless pattern.
		/// </summary>
		static IntPtr id_SCR_enter;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='SCR_enter' and count(parameter)=0]"
		[Register ("SCR_enter", "()[B", "")]
		public unsafe static byte[] SCR_enter ()
		{
			if (id_SCR_enter == IntPtr.Zero)
				id_SCR_enter = JNIEnv.GetStaticMethodID (class_ref, "SCR_enter", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_SCR_enter), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for SCR_exit; same parameterless pattern.
		/// </summary>
		static IntPtr id_SCR_exit;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='SCR_exit' and count(parameter)=0]"
		[Register ("SCR_exit", "()[B", "")]
		public unsafe static byte[] SCR_exit ()
		{
			if (id_SCR_exit == IntPtr.Zero)
				id_SCR_exit = JNIEnv.GetStaticMethodID (class_ref, "SCR_exit", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_SCR_exit), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for SMSR_enter; same parameterless pattern.
		/// </summary>
		static IntPtr id_SMSR_enter;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='SMSR_enter' and count(parameter)=0]"
		[Register ("SMSR_enter", "()[B", "")]
		public unsafe static byte[] SMSR_enter ()
		{
			if (id_SMSR_enter == IntPtr.Zero)
				id_SMSR_enter = JNIEnv.GetStaticMethodID (class_ref, "SMSR_enter", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_SMSR_enter), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for SMSR_exit; same parameterless pattern.
		/// </summary>
		static IntPtr id_SMSR_exit;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='SMSR_exit' and count(parameter)=0]"
		[Register ("SMSR_exit", "()[B", "")]
		public unsafe static byte[] SMSR_exit ()
		{
			if (id_SMSR_exit == IntPtr.Zero)
				id_SMSR_exit = JNIEnv.GetStaticMethodID (class_ref, "SMSR_exit", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_SMSR_exit), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for SMSR_writeData. Unlike the Crypto_save wrappers, its signature "([BI)[B"
		/// puts the byte array first and the int second.
		/// </summary>
		static IntPtr id_SMSR_writeData_arrayBI;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='SMSR_writeData' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='int']]"
		[Register ("SMSR_writeData", "([BI)[B", "")]
		public unsafe static byte[] SMSR_writeData (byte[] p0, int p1)
		{
			if (id_SMSR_writeData_arrayBI == IntPtr.Zero)
				id_SMSR_writeData_arrayBI = JNIEnv.GetStaticMethodID (class_ref, "SMSR_writeData", "([BI)[B");
			// p0 is copied into a new Java byte array so that the Java method receives an array
			// handle rather than the managed array.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				// Slot 0 holds the array handle and slot 1 the int, in the order of "([BI)".
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_SMSR_writeData_arrayBI, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// For a non-null p0, changes the Java method made to its copy are copied back into
				// p0 before the local reference is deleted.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID for the Java method cutPaper. The managed name is capitalized, but the lookup
		/// string must keep the Java spelling.
		/// </summary>
		static IntPtr id_cutPaper_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='cutPaper' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("cutPaper", "(I)[B", "")]
		public unsafe static byte[] CutPaper (int p0)
		{
			if (id_cutPaper_I == IntPtr.Zero)
				id_cutPaper_I = JNIEnv.GetStaticMethodID (class_ref, "cutPaper", "(I)[B");
			try {
				JValue* __args = stackalloc JValue [1];
				// p0 is forwarded unchanged. CutFull (0) and CutPartial (1) are constants of this
				// class, but no check limits p0 to those values.
				__args [0] = new JValue (p0);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_cutPaper_I, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for feedToMark; same parameterless pattern.
		/// </summary>
		static IntPtr id_feedToMark;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='feedToMark' and count(parameter)=0]"
		[Register ("feedToMark", "()[B", "")]
		public unsafe static byte[] FeedToMark ()
		{
			if (id_feedToMark == IntPtr.Zero)
				id_feedToMark = JNIEnv.GetStaticMethodID (class_ref, "feedToMark", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_feedToMark), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for getTTFcode, signature "(IILjava/lang/String;)[B": two ints followed by a
		/// Java string.
		/// </summary>
		static IntPtr id_getTTFcode_IILjava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='getTTFcode' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String']]"
		[Register ("getTTFcode", "(IILjava/lang/String;)[B", "")]
		public unsafe static byte[] GetTTFcode (int p0, int p1, string p2)
		{
			if (id_getTTFcode_IILjava_lang_String_ == IntPtr.Zero)
				id_getTTFcode_IILjava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getTTFcode", "(IILjava/lang/String;)[B");
			// The managed string is converted into a new Java string local reference before the
			// call, because JNI needs a Java object handle for the String parameter.
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				// The string handle goes in the third slot, after the two ints, matching the
				// signature order.
				__args [2] = new JValue (native_p2);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_getTTFcode_IILjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Unlike the array wrappers, this one copies nothing back. The Java string's local
				// reference is deleted on every path, including when the call throws.
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Cached ID for initPrinter; same parameterless pattern.
		/// </summary>
		static IntPtr id_initPrinter;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='initPrinter' and count(parameter)=0]"
		[Register ("initPrinter", "()[B", "")]
		public unsafe static byte[] InitPrinter ()
		{
			if (id_initPrinter == IntPtr.Zero)
				id_initPrinter = JNIEnv.GetStaticMethodID (class_ref, "initPrinter", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_initPrinter), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for moveAbsPosition, signature "(I)[B". The int passes through unchanged.
		/// </summary>
		static IntPtr id_moveAbsPosition_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='moveAbsPosition' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("moveAbsPosition", "(I)[B", "")]
		public unsafe static byte[] MoveAbsPosition (int p0)
		{
			if (id_moveAbsPosition_I == IntPtr.Zero)
				id_moveAbsPosition_I = JNIEnv.GetStaticMethodID (class_ref, "moveAbsPosition", "(I)[B");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_moveAbsPosition_I, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for moveRelPosition. Its shape matches moveAbsPosition, but it reaches a
		/// different Java method.
		/// </summary>
		static IntPtr id_moveRelPosition_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='moveRelPosition' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("moveRelPosition", "(I)[B", "")]
		public unsafe static byte[] MoveRelPosition (int p0)
		{
			if (id_moveRelPosition_I == IntPtr.Zero)
				id_moveRelPosition_I = JNIEnv.GetStaticMethodID (class_ref, "moveRelPosition", "(I)[B");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_moveRelPosition_I, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for openCashDrawer; same parameterless pattern.
		/// </summary>
		static IntPtr id_openCashDrawer;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='openCashDrawer' and count(parameter)=0]"
		[Register ("openCashDrawer", "()[B", "")]
		public unsafe static byte[] OpenCashDrawer ()
		{
			if (id_openCashDrawer == IntPtr.Zero)
				id_openCashDrawer = JNIEnv.GetStaticMethodID (class_ref, "openCashDrawer", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_openCashDrawer), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Looked up under the Java name printData, without the PM_ prefix, so it reaches a
		/// different method than PM_printData.
		/// </summary>
		static IntPtr id_printData;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='printData' and count(parameter)=0]"
		[Register ("printData", "()[B", "")]
		public unsafe static byte[] PrintData ()
		{
			if (id_printData == IntPtr.Zero)
				id_printData = JNIEnv.GetStaticMethodID (class_ref, "printData", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_printData), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for printDotFeed, signature "(I)[B". p0 passes through without a range check.
		/// </summary>
		static IntPtr id_printDotFeed_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='printDotFeed' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("printDotFeed", "(I)[B", "")]
		public unsafe static byte[] PrintDotFeed (int p0)
		{
			if (id_printDotFeed_I == IntPtr.Zero)
				id_printDotFeed_I = JNIEnv.GetStaticMethodID (class_ref, "printDotFeed", "(I)[B");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_printDotFeed_I, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for printLineFeed, signature "(I)[B". p0 passes through without a range check.
		/// </summary>
		static IntPtr id_printLineFeed_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='printLineFeed' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("printLineFeed", "(I)[B", "")]
		public unsafe static byte[] PrintLineFeed (int p0)
		{
			if (id_printLineFeed_I == IntPtr.Zero)
				id_printLineFeed_I = JNIEnv.GetStaticMethodID (class_ref, "printLineFeed", "(I)[B");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_printLineFeed_I, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for queryStatus. Like every wrapper here, it only returns the bytes the Java
		/// method builds, and the managed side performs no I/O of its own.
		/// </summary>
		static IntPtr id_queryStatus;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='queryStatus' and count(parameter)=0]"
		[Register ("queryStatus", "()[B", "")]
		public unsafe static byte[] QueryStatus ()
		{
			if (id_queryStatus == IntPtr.Zero)
				id_queryStatus = JNIEnv.GetStaticMethodID (class_ref, "queryStatus", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_queryStatus), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for resetLineSpace; same parameterless pattern.
		/// </summary>
		static IntPtr id_resetLineSpace;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='resetLineSpace' and count(parameter)=0]"
		[Register ("resetLineSpace", "()[B", "")]
		public unsafe static byte[] ResetLineSpace ()
		{
			if (id_resetLineSpace == IntPtr.Zero)
				id_resetLineSpace = JNIEnv.GetStaticMethodID (class_ref, "resetLineSpace", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_resetLineSpace), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for resetMacro; same parameterless pattern.
		/// </summary>
		static IntPtr id_resetMacro;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='resetMacro' and count(parameter)=0]"
		[Register ("resetMacro", "()[B", "")]
		public unsafe static byte[] ResetMacro ()
		{
			if (id_resetMacro == IntPtr.Zero)
				id_resetMacro = JNIEnv.GetStaticMethodID (class_ref, "resetMacro", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_resetMacro), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for selectTTF, signature "(Ljava/lang/String;)[B" with a single Java string
		/// parameter.
		/// </summary>
		static IntPtr id_selectTTF_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='selectTTF' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("selectTTF", "(Ljava/lang/String;)[B", "")]
		public unsafe static byte[] SelectTTF (string p0)
		{
			if (id_selectTTF_Ljava_lang_String_ == IntPtr.Zero)
				id_selectTTF_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "selectTTF", "(Ljava/lang/String;)[B");
			// p0 is converted into a Java string local reference, which the finally block below
			// releases.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_selectTTF_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// The string's local reference is deleted on every exit path, so repeated calls do
				// not accumulate local references.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached ID for setCharacterSpace, signature "(I)[B". The int passes through unchanged.
		/// </summary>
		static IntPtr id_setCharacterSpace_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='setCharacterSpace' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setCharacterSpace", "(I)[B", "")]
		public unsafe static byte[] SetCharacterSpace (int p0)
		{
			if (id_setCharacterSpace_I == IntPtr.Zero)
				id_setCharacterSpace_I = JNIEnv.GetStaticMethodID (class_ref, "setCharacterSpace", "(I)[B");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_setCharacterSpace_I, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for setCodeTable, signature "(III)[B" with three int parameters.
		/// </summary>
		static IntPtr id_setCodeTable_III;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='setCodeTable' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("setCodeTable", "(III)[B", "")]
		public unsafe static byte[] SetCodeTable (int p0, int p1, int p2)
		{
			if (id_setCodeTable_III == IntPtr.Zero)
				id_setCodeTable_III = JNIEnv.GetStaticMethodID (class_ref, "setCodeTable", "(III)[B");
			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				// No range check happens here. Any three ints, whether or not they equal one of
				// the Ct* constants above, reach Java unchanged and in the order p0, p1, p2.
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_setCodeTable_III, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for setLeftMargin, signature "(I)[B".
		/// </summary>
		static IntPtr id_setLeftMargin_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='setLeftMargin' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setLeftMargin", "(I)[B", "")]
		public unsafe static byte[] SetLeftMargin (int p0)
		{
			if (id_setLeftMargin_I == IntPtr.Zero)
				id_setLeftMargin_I = JNIEnv.GetStaticMethodID (class_ref, "setLeftMargin", "(I)[B");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_setLeftMargin_I, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for setLineSpace, signature "(I)[B". It is separate from resetLineSpace, which
		/// takes no argument.
		/// </summary>
		static IntPtr id_setLineSpace_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='setLineSpace' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setLineSpace", "(I)[B", "")]
		public unsafe static byte[] SetLineSpace (int p0)
		{
			if (id_setLineSpace_I == IntPtr.Zero)
				id_setLineSpace_I = JNIEnv.GetStaticMethodID (class_ref, "setLineSpace", "(I)[B");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_setLineSpace_I, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for setMacro, signature "([B)[B": one byte array in, one byte array out.
		/// </summary>
		static IntPtr id_setMacro_arrayB;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='setMacro' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setMacro", "([B)[B", "")]
		public unsafe static byte[] SetMacro (byte[] p0)
		{
			if (id_setMacro_arrayB == IntPtr.Zero)
				id_setMacro_arrayB = JNIEnv.GetStaticMethodID (class_ref, "setMacro", "([B)[B");
			// p0 is copied into a new Java byte array before the call. The returned array is a
			// separate object from both p0 and that copy.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_setMacro_arrayB, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// When p0 is non-null, any change Java made to its copy is written back into p0,
				// and the local reference is then deleted.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID for setPageMode; same parameterless pattern.
		/// </summary>
		static IntPtr id_setPageMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='setPageMode' and count(parameter)=0]"
		[Register ("setPageMode", "()[B", "")]
		public unsafe static byte[] SetPageMode ()
		{
			if (id_setPageMode == IntPtr.Zero)
				id_setPageMode = JNIEnv.GetStaticMethodID (class_ref, "setPageMode", "()[B");
			try {
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_setPageMode), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for setPositionFromMark, signature "(I)[B".
		/// </summary>
		static IntPtr id_setPositionFromMark_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='setPositionFromMark' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setPositionFromMark", "(I)[B", "")]
		public unsafe static byte[] SetPositionFromMark (int p0)
		{
			if (id_setPositionFromMark_I == IntPtr.Zero)
				id_setPositionFromMark_I = JNIEnv.GetStaticMethodID (class_ref, "setPositionFromMark", "(I)[B");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_setPositionFromMark_I, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for setPrintingWidth, signature "(I)[B". The int passes through unchanged.
		/// </summary>
		static IntPtr id_setPrintingWidth_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='setPrintingWidth' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setPrintingWidth", "(I)[B", "")]
		public unsafe static byte[] SetPrintingWidth (int p0)
		{
			if (id_setPrintingWidth_I == IntPtr.Zero)
				id_setPrintingWidth_I = JNIEnv.GetStaticMethodID (class_ref, "setPrintingWidth", "(I)[B");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_setPrintingWidth_I, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for setTabPosition, the only wrapper here whose array parameter holds ints,
		/// signature "([I)[B".
		/// </summary>
		static IntPtr id_setTabPosition_arrayI;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='setTabPosition' and count(parameter)=1 and parameter[1][@type='int[]']]"
		[Register ("setTabPosition", "([I)[B", "")]
		public unsafe static byte[] SetTabPosition (int[] p0)
		{
			if (id_setTabPosition_arrayI == IntPtr.Zero)
				id_setTabPosition_arrayI = JNIEnv.GetStaticMethodID (class_ref, "setTabPosition", "([I)[B");
			// Because p0 is an int[], this picks the int-array overload of NewArray, producing the
			// Java int array that "([I)" expects.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_setTabPosition_arrayI, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// For a non-null p0, the Java int array is copied back into p0, so changes made by
				// Java appear there, and then its local reference is released.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID for setTextAlign. AlignLeft, AlignCenter and AlignRight are 0, 1 and 2, but
		/// nothing limits p0 to those values.
		/// </summary>
		static IntPtr id_setTextAlign_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='setTextAlign' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setTextAlign", "(I)[B", "")]
		public unsafe static byte[] SetTextAlign (int p0)
		{
			if (id_setTextAlign_I == IntPtr.Zero)
				id_setTextAlign_I = JNIEnv.GetStaticMethodID (class_ref, "setTextAlign", "(I)[B");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_setTextAlign_I, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for setTextStyle, signature "(ZZZII)[B": three booleans followed by two ints.
		/// </summary>
		static IntPtr id_setTextStyle_ZZZII;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='setTextStyle' and count(parameter)=5 and parameter[1][@type='boolean'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
		[Register ("setTextStyle", "(ZZZII)[B", "")]
		public unsafe static byte[] SetTextStyle (bool p0, bool p1, bool p2, int p3, int p4)
		{
			if (id_setTextStyle_ZZZII == IntPtr.Zero)
				id_setTextStyle_ZZZII = JNIEnv.GetStaticMethodID (class_ref, "setTextStyle", "(ZZZII)[B");
			try {
				// Five slots in declaration order. JValue's bool constructor stores p0, p1 and p2
				// in the three Z positions, and p3 and p4 fill the two int positions.
				JValue* __args = stackalloc JValue [5];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				__args [4] = new JValue (p4);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_setTextStyle_ZZZII, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for setUpsideDown, signature "(Z)[B" with a single boolean.
		/// </summary>
		static IntPtr id_setUpsideDown_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='solmevik.fenvotro.javautils']/class[@name='WoosimCmd']/method[@name='setUpsideDown' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setUpsideDown", "(Z)[B", "")]
		public unsafe static byte[] SetUpsideDown (bool p0)
		{
			if (id_setUpsideDown_Z == IntPtr.Zero)
				id_setUpsideDown_Z = JNIEnv.GetStaticMethodID (class_ref, "setUpsideDown", "(Z)[B");
			try {
				JValue* __args = stackalloc JValue [1];
				// The bool is stored as a JNI boolean in the single slot, matching the "Z" in the
				// signature.
				__args [0] = new JValue (p0);
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_setUpsideDown_Z, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

	}
}
