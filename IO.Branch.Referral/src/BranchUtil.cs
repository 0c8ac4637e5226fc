/*
 * Exposes the Java class io/branch/referral/BranchUtil and its nested JsonReader and PluginType
 * types to managed code through JNI. Each member builds a JNI id of the form name.signature, puts
 * its arguments in a JniArgumentValue array allocated on the stack, and calls through the type's
 * shared, cached JniPeerMembers table. It then turns the returned local reference into a managed
 * string, wrapper or array, releasing the reference as it does. Managed strings passed in become
 * temporary Java strings that are freed in finally blocks, and managed wrappers passed in are held
 * alive with GC.KeepAlive until the call returns. JsonReader's virtual members also have static
 * callback paths so Java can reach a managed subclass's overrides, while PluginType only reads
 * existing Java enum constants.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Branch.Referral {

	// Metadata.xml XPath class reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil']"
	[global::Android.Runtime.Register ("io/branch/referral/BranchUtil", DoNotGenerateAcw=true)]
	public class BranchUtil : global::Java.Lang.Object {
		/// <summary>
		/// Lookup table for the Java class named by the string. Every static call and constructor
		/// call in BranchUtil resolves its method through this one object, so the string must match
		/// the Java class name exactly or every lookup fails. As a static readonly field it is
		/// built once, before any static member first reads it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/branch/referral/BranchUtil", typeof (BranchUtil));

		/// <summary>
		/// Raw JNI class handle taken from the same lookup table. It hides the base type's member
		/// of the same name, so code asking this type gets this Java class rather than a parent's.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// The handle belongs to the lookup table, so callers use it as is and never delete
				// it.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the shared table to base-class code, so instance operations resolve against this
		/// Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the base class this wrapper's own Java class and
		/// managed type. The base class compares them with an instance's actual type to tell this
		/// exact type from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists, taking or sharing its reference as transfer
		/// says. No Java constructor runs on this path; the runtime uses it when it must surface an
		/// existing Java reference as a BranchUtil.
		/// </summary>
		protected BranchUtil (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil']/constructor[@name='BranchUtil' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe BranchUtil () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the Java no-argument constructor: an empty parameter list and a
			// void return.
			const string __id = "()V";

			// A non-zero handle means the Java object already exists and this managed peer is only
			// being attached to it. Without this return, a second, unrelated Java instance would
			// be created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// StartCreateInstance allocates the Java object for GetType(), which may be a managed
			// subclass rather than BranchUtil itself, and returns a local reference to it.
			var __rm = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// SetHandle has to run before FinishCreateInstance, so the managed peer is already
			// linked when the Java constructor runs. TransferLocalRef gives the local reference to
			// this wrapper, which keeps its own reference and frees the local one.
			SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the allocated object; the null argument list matches
			// the empty signature.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}
		/// <summary>
		/// Each read makes a fresh JNI call to the Java static method. Nothing is cached on the
		/// managed side, so the value always reflects what Java reports at that moment.
		/// </summary>
		public static unsafe bool IsDebugEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil']/method[@name='isDebugEnabled' and count(parameter)=0]"
			[Register ("isDebugEnabled", "()Z", "")]
			get {
				// The id joins the Java method name with its JNI signature. ()Z means no
				// parameters and a boolean return, which is why the Boolean invoke form is used
				// and no argument array is passed.
				return _members.StaticMethods.InvokeBooleanMethod ("isDebugEnabled.()Z", null);
			}
		}

		/// <summary>
		/// Works like IsDebugEnabled: a static ()Z call that is evaluated again on every read.
		/// </summary>
		public static unsafe bool IsTestModeEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil']/method[@name='isTestModeEnabled' and count(parameter)=0]"
			[Register ("isTestModeEnabled", "()Z", "")]
			get {
				// The id must match the Java name and signature exactly, or the lookup fails at
				// the first read, not at build time.
				return _members.StaticMethods.InvokeBooleanMethod ("isTestModeEnabled.()Z", null);
			}
		}

		/// <summary>
		/// Getter and setter map to two separate Java static methods, getPluginVersion and
		/// setPluginVersion. A write followed by a read therefore goes through Java both times.
		/// </summary>
		public static unsafe string PluginVersion {
			[global::Android.Runtime.Register ("getPluginVersion", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getPluginVersion.()Ljava/lang/String;";
				// The result is a local reference to a Java string; a Java null comes back as a
				// zero handle.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetString copies the Java string into a managed string and, because of
				// TransferLocalRef, deletes the local reference. A zero handle gives null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setPluginVersion", "(Ljava/lang/String;)V", "")]
			set {
				// Makes a temporary Java string from the managed value. This method owns that
				// local reference, so it is created before the try and released in the finally.
				IntPtr native_value = JNIEnv.NewString (value);
				const string __id = "setPluginVersion.(Ljava/lang/String;)V";
				try {
					// stackalloc gives a one-slot argument array on the stack, matching the single
					// String parameter in the signature. The slot count must equal the number of
					// parameters the id declares.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					// Void form of the static invoke, since the signature ends in V. A Java
					// exception thrown by the setter surfaces here as a managed exception, and the
					// finally still runs.
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				} finally {
					// Deleting the local reference even when the call throws keeps the thread's
					// limited JNI local reference table from filling up across repeated writes.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil']/method[@name='dpToPx' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("dpToPx", "(Landroid/content/Context;I)I", "")]
		public static unsafe int DpToPx (global::Android.Content.Context? context, int dp)
		{
			// Signature (Landroid/content/Context;I)I: a Context and an int in, an int out. No
			// managed arithmetic happens here; the result is exactly what the Java method returns.
			const string __id = "dpToPx.(Landroid/content/Context;I)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// JniArgumentValue stores only the wrapper's raw handle, not a managed reference
				// to the wrapper. That is why the finally below has to keep the context alive.
				__args [0] = new JniArgumentValue (context);
				// The int goes across by value as a Java int. Both are 32-bit, so no range check
				// or conversion is needed.
				__args [1] = new JniArgumentValue (dp);
				var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
				return __rm;
			} finally {
				// KeepAlive holds the context wrapper reachable until after the JNI call, so its
				// finalizer cannot release the Java reference while the call is still using it.
				GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil']/method[@name='getDeepLinkSchemes' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("getDeepLinkSchemes", "(Landroid/content/Context;)Lorg/json/JSONObject;", "")]
		public static unsafe global::Org.Json.JSONObject? GetDeepLinkSchemes (global::Android.Content.Context? context)
		{
			// One Context in and an org.json.JSONObject out, per the signature.
			const string __id = "getDeepLinkSchemes.(Landroid/content/Context;)Lorg/json/JSONObject;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context);
				// Object form of the invoke, because the return type is a reference type; it
				// yields a local reference.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetObject wraps the local reference in a JSONObject peer and takes ownership of
				// it. A zero handle, meaning Java returned null, gives null.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the context wrapper alive for the reason given in DpToPx.
				GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil']/method[@name='getDrawable' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("getDrawable", "(Landroid/content/Context;I)Landroid/graphics/drawable/Drawable;", "")]
		public static unsafe global::Android.Graphics.Drawables.Drawable? GetDrawable (global::Android.Content.Context? context, int drawableID)
		{
			// A Context and an int resource id in, an android.graphics.drawable.Drawable out;
			// drawableID crosses as a plain Java int.
			const string __id = "getDrawable.(Landroid/content/Context;I)Landroid/graphics/drawable/Drawable;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (context);
				__args [1] = new JniArgumentValue (drawableID);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Ownership of the returned local reference passes to the wrapper, so this method
				// needs no DeleteLocalRef of its own.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil']/method[@name='getPluginType' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getPluginType", "()Lio/branch/referral/BranchUtil$PluginType;", "")]
		public static unsafe global::IO.Branch.Referral.BranchUtil.PluginType? GetPluginType ()
		{
			// No parameters, so null is passed in place of an argument array.
			const string __id = "getPluginType.()Lio/branch/referral/BranchUtil$PluginType;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// A Java null result becomes a managed null, which is why the return type is nullable
			// even though PluginType's constants are not.
			return global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.PluginType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil']/method[@name='isLowOnMemory' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("isLowOnMemory", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool IsLowOnMemory (global::Android.Content.Context? context)
		{
			// The Z at the end of the signature selects InvokeBooleanMethod, and the bool is
			// returned as Java gives it.
			const string __id = "isLowOnMemory.(Landroid/content/Context;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context);
				// Primitive results need no reference cleanup; only the context argument needs
				// care.
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil']/method[@name='readBranchKey' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("readBranchKey", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string? ReadBranchKey (global::Android.Content.Context? context)
		{
			// The String return makes this an object invoke whose reference is then turned into a
			// managed string.
			const string __id = "readBranchKey.(Landroid/content/Context;)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The Java string is copied into managed memory and its local reference freed. A
				// Java null gives null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil']/method[@name='setPluginType' and count(parameter)=1 and parameter[1][@type='io.branch.referral.BranchUtil.PluginType']]"
		[global::Android.Runtime.Register ("setPluginType", "(Lio/branch/referral/BranchUtil$PluginType;)V", "")]
		public static unsafe void SetPluginType (global::IO.Branch.Referral.BranchUtil.PluginType? pluginType)
		{
			// Takes a PluginType wrapper. PluginType's constructor is internal, so callers can
			// only pass values from its constant properties, ValueOf or Values, or null.
			const string __id = "setPluginType.(Lio/branch/referral/BranchUtil$PluginType;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The wrapper's existing handle is passed, so no temporary Java object is created
				// here.
				__args [0] = new JniArgumentValue (pluginType);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// KeepAlive protects the enum wrapper. No temporary Java string was made, so there
				// is nothing to delete.
				GC.KeepAlive (pluginType);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil$JsonReader']"
		[global::Android.Runtime.Register ("io/branch/referral/BranchUtil$JsonReader", DoNotGenerateAcw=true)]
		public class JsonReader : global::Java.Lang.Object {
			/// <summary>
			/// Lookup table for the nested Java class BranchUtil$JsonReader, where $ is the JNI
			/// form for a nested class. It hides the outer _members, so every call inside
			/// JsonReader resolves against the nested class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("io/branch/referral/BranchUtil$JsonReader", typeof (JsonReader));

			/// <summary>
			/// Class handle of the nested Java type; it hides the outer class_ref inside this
			/// scope.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Gives base-class code the nested class's table, not BranchUtil's.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// JsonReader calls its methods with InvokeVirtual*, and the base class uses these
			/// values to compare an instance's actual type with JsonReader.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java JsonReader without running its Java constructor, taking or
			/// sharing the reference as transfer says.
			/// </summary>
			protected JsonReader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil.JsonReader']/constructor[@name='BranchUtil.JsonReader' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
			[Register (".ctor", "(Lorg/json/JSONObject;)V", "")]
			public unsafe JsonReader (global::Org.Json.JSONObject? jsonObject) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The constructor takes one JSONObject and returns void.
				const string __id = "(Lorg/json/JSONObject;)V";

				// Skips Java allocation when the handle is already set, for the same reason as in
				// the outer constructor.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (jsonObject);
					// The same argument array goes to both StartCreateInstance and
					// FinishCreateInstance, so the allocation and the constructor call see the
					// same JSONObject.
					var __rm = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					// The handle is set between the two steps so the peer is linked before the
					// Java constructor body runs.
					SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Keeps jsonObject's wrapper alive across both JNI steps, since the argument
					// array holds only its raw handle.
					GC.KeepAlive (jsonObject);
				}
			}

			/// <summary>
			/// Cached callback delegate for getJsonObject. It stays null until
			/// GetGetJsonObjectHandler first runs and is reused after that.
			/// </summary>
			static Delegate? cb_getJsonObject;
#pragma warning disable 0169
			/// <summary>
			/// Named in the Register attribute on JsonObject's getter. The runtime finds it by that
			/// name when it binds the Java method to a managed override, so renaming it breaks that
			/// link.
			/// </summary>
			static Delegate GetGetJsonObjectHandler ()
			{
				// CreateDelegate wraps n_GetJsonObject so that a managed exception thrown inside
				// it is passed back to Java as a pending Java exception instead of escaping across
				// the native boundary.
				if (cb_getJsonObject is null)
					cb_getJsonObject = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetJsonObject);
				return cb_getJsonObject;
			}

			/// <summary>
			/// Entry point Java uses when getJsonObject is called on an object whose managed peer
			/// is a JsonReader. It maps native__this back to the managed peer, reads the virtual
			/// property so any override runs, and returns the result to Java.
			/// </summary>
			static IntPtr n_GetJsonObject (IntPtr jnienv, IntPtr native__this)
			{
				// DoNotTransfer, because the this reference belongs to the Java caller's frame.
				// The trailing ! asserts that a peer is found.
				global::IO.Branch.Referral.BranchUtil.JsonReader __this = global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.JsonReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// ToLocalJniHandle makes a fresh local reference that the Java caller owns once
				// the callback returns. A null result gives a zero handle, which Java sees as
				// null.
				return JNIEnv.ToLocalJniHandle (__this.JsonObject);
			}
#pragma warning restore 0169

			/// <summary>
			/// Virtual, so a managed subclass can override it. The third Register argument names
			/// the handler above, which is how Java calls reach that override.
			/// </summary>
			public virtual unsafe global::Org.Json.JSONObject? JsonObject {
				// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil.JsonReader']/method[@name='getJsonObject' and count(parameter)=0]"
				[Register ("getJsonObject", "()Lorg/json/JSONObject;", "GetGetJsonObjectHandler")]
				get {
					const string __id = "getJsonObject.()Lorg/json/JSONObject;";
					// The instance form of the invoke passes this as the Java receiver. Together
					// with the threshold values, it chooses between a virtual and a non-virtual
					// JNI call.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The wrapper takes the returned local reference; a Java null gives null.
					return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Cached delegate for has(String), built once by the handler below.
			/// </summary>
			static Delegate? cb_has_Ljava_lang_String_;
#pragma warning disable 0169
			/// <summary>
			/// Handler named in Has's Register attribute; it builds the delegate lazily and returns
			/// the cached one afterwards.
			/// </summary>
			static Delegate GetHas_Ljava_lang_String_Handler ()
			{
				if (cb_has_Ljava_lang_String_ is null)
					cb_has_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_Has_Ljava_lang_String_);
				return cb_has_Ljava_lang_String_;
			}

			/// <summary>
			/// Callback for Java's has(String). It converts the Java key to a managed string, calls
			/// the virtual Has, and returns the bool directly, since a JNI boolean needs no
			/// reference handling.
			/// </summary>
			static bool n_Has_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key)
			{
				global::IO.Branch.Referral.BranchUtil.JsonReader __this = global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.JsonReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// DoNotTransfer leaves the key's local reference with the Java caller, which owns
				// it; a zero key handle becomes null.
				string? key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
				return __this.Has (key);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil.JsonReader']/method[@name='has' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("has", "(Ljava/lang/String;)Z", "GetHas_Ljava_lang_String_Handler")]
			public virtual unsafe bool Has (string? key)
			{
				// The key travels as a temporary Java string made here and deleted in the finally.
				IntPtr native_key = JNIEnv.NewString (key);
				const string __id = "has.(Ljava/lang/String;)Z";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_key);
					// InvokeVirtualBooleanMethod matches the Z return in the id.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
					return __rm;
				} finally {
					// Frees the temporary key string whether the call returns or throws.
					JNIEnv.DeleteLocalRef (native_key);
				}
			}

			/// <summary>
			/// Cached delegate for keys(), built on first request.
			/// </summary>
			static Delegate? cb_keys;
#pragma warning disable 0169
			/// <summary>
			/// Handler named in Keys's Register attribute.
			/// </summary>
			static Delegate GetKeysHandler ()
			{
				if (cb_keys is null)
					cb_keys = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Keys);
				return cb_keys;
			}

			/// <summary>
			/// Callback for keys(): it runs the possibly overridden Keys and hands the iterator to
			/// Java as a new local reference.
			/// </summary>
			static IntPtr n_Keys (IntPtr jnienv, IntPtr native__this)
			{
				global::IO.Branch.Referral.BranchUtil.JsonReader __this = global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.JsonReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Keys ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil.JsonReader']/method[@name='keys' and count(parameter)=0]"
			[Register ("keys", "()Ljava/util/Iterator;", "GetKeysHandler")]
			public virtual unsafe global::Java.Util.IIterator? Keys ()
			{
				// ()Ljava/util/Iterator; returns a Java Iterator. It is exposed through the
				// IIterator interface wrapper, so stepping through keys with HasNext and Next
				// makes one JNI call per step.
				const string __id = "keys.()Ljava/util/Iterator;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetObject on an interface type builds an interface wrapper around the handle and
				// takes its local reference.
				return global::Java.Lang.Object.GetObject<global::Java.Util.IIterator> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Cached delegate for readOut(String).
			/// </summary>
			static Delegate? cb_readOut_Ljava_lang_String_;
#pragma warning disable 0169
			/// <summary>
			/// Handler named in ReadOut's Register attribute.
			/// </summary>
			static Delegate GetReadOut_Ljava_lang_String_Handler ()
			{
				if (cb_readOut_Ljava_lang_String_ is null)
					cb_readOut_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ReadOut_Ljava_lang_String_);
				return cb_readOut_Ljava_lang_String_;
			}

			/// <summary>
			/// Callback for readOut(String). The override returns a general Java.Lang.Object, which
			/// goes back to Java through ToLocalJniHandle.
			/// </summary>
			static IntPtr n_ReadOut_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key)
			{
				global::IO.Branch.Referral.BranchUtil.JsonReader __this = global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.JsonReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
				// A null result from the override becomes a zero handle, which Java receives as
				// null.
				return JNIEnv.ToLocalJniHandle (__this.ReadOut (key));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil.JsonReader']/method[@name='readOut' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("readOut", "(Ljava/lang/String;)Ljava/lang/Object;", "GetReadOut_Ljava_lang_String_Handler")]
			public virtual unsafe global::Java.Lang.Object? ReadOut (string? key)
			{
				IntPtr native_key = JNIEnv.NewString (key);
				// The return type in the id is java.lang.Object, so callers must check or cast the
				// wrapper to reach a concrete value.
				const string __id = "readOut.(Ljava/lang/String;)Ljava/lang/Object;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_key);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wrapped as the base Java.Lang.Object type; ownership of the local reference
					// moves to the wrapper.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deletes the key string made before the try, on success and on failure alike.
					JNIEnv.DeleteLocalRef (native_key);
				}
			}

			/// <summary>
			/// Cached delegate for readOutBoolean(String).
			/// </summary>
			static Delegate? cb_readOutBoolean_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetReadOutBoolean_Ljava_lang_String_Handler ()
			{
				if (cb_readOutBoolean_Ljava_lang_String_ is null)
					cb_readOutBoolean_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_ReadOutBoolean_Ljava_lang_String_);
				return cb_readOutBoolean_Ljava_lang_String_;
			}

			/// <summary>
			/// Callback for readOutBoolean: the primitive bool passes straight back to Java, with
			/// no handle work.
			/// </summary>
			static bool n_ReadOutBoolean_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key)
			{
				global::IO.Branch.Referral.BranchUtil.JsonReader __this = global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.JsonReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
				return __this.ReadOutBoolean (key);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil.JsonReader']/method[@name='readOutBoolean' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("readOutBoolean", "(Ljava/lang/String;)Z", "GetReadOutBoolean_Ljava_lang_String_Handler")]
			public virtual unsafe bool ReadOutBoolean (string? key)
			{
				IntPtr native_key = JNIEnv.NewString (key);
				// Z return, one String parameter.
				const string __id = "readOutBoolean.(Ljava/lang/String;)Z";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_key);
					// InvokeVirtualBooleanMethod matches the Z return.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
					return __rm;
				} finally {
					JNIEnv.DeleteLocalRef (native_key);
				}
			}

			/// <summary>
			/// Cached delegate for the one-argument readOutDouble.
			/// </summary>
			static Delegate? cb_readOutDouble_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetReadOutDouble_Ljava_lang_String_Handler ()
			{
				if (cb_readOutDouble_Ljava_lang_String_ is null)
					cb_readOutDouble_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_D) n_ReadOutDouble_Ljava_lang_String_);
				return cb_readOutDouble_Ljava_lang_String_;
			}

			/// <summary>
			/// Callback for the primitive-double overload; a D return needs no reference
			/// conversion.
			/// </summary>
			static double n_ReadOutDouble_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key)
			{
				global::IO.Branch.Referral.BranchUtil.JsonReader __this = global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.JsonReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
				return __this.ReadOutDouble (key);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil.JsonReader']/method[@name='readOutDouble' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("readOutDouble", "(Ljava/lang/String;)D", "GetReadOutDouble_Ljava_lang_String_Handler")]
			public virtual unsafe double ReadOutDouble (string? key)
			{
				IntPtr native_key = JNIEnv.NewString (key);
				// The one-argument overload returns a primitive double, D in the signature, so it
				// cannot express a missing value as null.
				const string __id = "readOutDouble.(Ljava/lang/String;)D";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_key);
					// InvokeVirtualDoubleMethod matches the D return code.
					var __rm = _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, __args);
					return __rm;
				} finally {
					JNIEnv.DeleteLocalRef (native_key);
				}
			}

			/// <summary>
			/// Cached delegate for the two-argument readOutDouble. It has its own field because the
			/// two overloads have distinct JNI signatures.
			/// </summary>
			static Delegate? cb_readOutDouble_Ljava_lang_String_Ljava_lang_Double_;
#pragma warning disable 0169
			static Delegate GetReadOutDouble_Ljava_lang_String_Ljava_lang_Double_Handler ()
			{
				if (cb_readOutDouble_Ljava_lang_String_Ljava_lang_Double_ is null)
					cb_readOutDouble_Ljava_lang_String_Ljava_lang_Double_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_ReadOutDouble_Ljava_lang_String_Ljava_lang_Double_);
				return cb_readOutDouble_Ljava_lang_String_Ljava_lang_Double_;
			}

			/// <summary>
			/// Callback for the boxed overload. Key and fallback both arrive as references owned by
			/// Java, so both are read with DoNotTransfer, and the boxed Double result goes back as
			/// a new local reference.
			/// </summary>
			static IntPtr n_ReadOutDouble_Ljava_lang_String_Ljava_lang_Double_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key, IntPtr native_fallback)
			{
				global::IO.Branch.Referral.BranchUtil.JsonReader __this = global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.JsonReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
				// A zero fallback handle gives a null Java.Lang.Double.
				global::Java.Lang.Double? fallback = global::Java.Lang.Object.GetObject<global::Java.Lang.Double> (native_fallback, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.ReadOutDouble (key, fallback));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil.JsonReader']/method[@name='readOutDouble' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Double']]"
			[Register ("readOutDouble", "(Ljava/lang/String;Ljava/lang/Double;)Ljava/lang/Double;", "GetReadOutDouble_Ljava_lang_String_Ljava_lang_Double_Handler")]
			public virtual unsafe global::Java.Lang.Double? ReadOutDouble (string? key, global::Java.Lang.Double? fallback)
			{
				IntPtr native_key = JNIEnv.NewString (key);
				// This overload takes and returns a boxed java.lang.Double, so it can return null,
				// which the primitive-double overload cannot.
				const string __id = "readOutDouble.(Ljava/lang/String;Ljava/lang/Double;)Ljava/lang/Double;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_key);
					// fallback passes as its existing handle with no temporary made, so it needs
					// only KeepAlive, while the key string needs DeleteLocalRef.
					__args [1] = new JniArgumentValue (fallback);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// The wrapper takes the returned Double's local reference; null stays null.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Double> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// There are two cleanup steps for two kinds of argument: delete the key string
					// this method created, and keep fallback's wrapper reachable until the call
					// has ended.
					JNIEnv.DeleteLocalRef (native_key);
					GC.KeepAlive (fallback);
				}
			}

			/// <summary>
			/// Cached delegate for the one-argument readOutInt.
			/// </summary>
			static Delegate? cb_readOutInt_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetReadOutInt_Ljava_lang_String_Handler ()
			{
				if (cb_readOutInt_Ljava_lang_String_ is null)
					cb_readOutInt_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_ReadOutInt_Ljava_lang_String_);
				return cb_readOutInt_Ljava_lang_String_;
			}

			static int n_ReadOutInt_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key)
			{
				global::IO.Branch.Referral.BranchUtil.JsonReader __this = global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.JsonReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
				return __this.ReadOutInt (key);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil.JsonReader']/method[@name='readOutInt' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("readOutInt", "(Ljava/lang/String;)I", "GetReadOutInt_Ljava_lang_String_Handler")]
			public virtual unsafe int ReadOutInt (string? key)
			{
				IntPtr native_key = JNIEnv.NewString (key);
				// One String parameter and a primitive int result.
				const string __id = "readOutInt.(Ljava/lang/String;)I";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_key);
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
					return __rm;
				} finally {
					JNIEnv.DeleteLocalRef (native_key);
				}
			}

			/// <summary>
			/// Cached delegate for the boxed readOutInt overload.
			/// </summary>
			static Delegate? cb_readOutInt_Ljava_lang_String_Ljava_lang_Integer_;
#pragma warning disable 0169
			static Delegate GetReadOutInt_Ljava_lang_String_Ljava_lang_Integer_Handler ()
			{
				if (cb_readOutInt_Ljava_lang_String_Ljava_lang_Integer_ is null)
					cb_readOutInt_Ljava_lang_String_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_ReadOutInt_Ljava_lang_String_Ljava_lang_Integer_);
				return cb_readOutInt_Ljava_lang_String_Ljava_lang_Integer_;
			}

			/// <summary>
			/// Same flow as the boxed double callback, with java.lang.Integer for both fallback and
			/// result.
			/// </summary>
			static IntPtr n_ReadOutInt_Ljava_lang_String_Ljava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key, IntPtr native_fallback)
			{
				global::IO.Branch.Referral.BranchUtil.JsonReader __this = global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.JsonReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
				global::Java.Lang.Integer? fallback = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (native_fallback, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.ReadOutInt (key, fallback));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil.JsonReader']/method[@name='readOutInt' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Integer']]"
			[Register ("readOutInt", "(Ljava/lang/String;Ljava/lang/Integer;)Ljava/lang/Integer;", "GetReadOutInt_Ljava_lang_String_Ljava_lang_Integer_Handler")]
			public virtual unsafe global::Java.Lang.Integer? ReadOutInt (string? key, global::Java.Lang.Integer? fallback)
			{
				IntPtr native_key = JNIEnv.NewString (key);
				// Boxed Integer in and out. A call with a key and a second argument, even
				// ReadOutInt(key, null), picks this overload and may return null.
				const string __id = "readOutInt.(Ljava/lang/String;Ljava/lang/Integer;)Ljava/lang/Integer;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_key);
					__args [1] = new JniArgumentValue (fallback);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// The wrapper owns the returned reference; null gives null.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_key);
					// Same paired cleanup as the boxed double overload.
					GC.KeepAlive (fallback);
				}
			}

			/// <summary>
			/// Cached delegate for readOutJsonArray(String).
			/// </summary>
			static Delegate? cb_readOutJsonArray_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetReadOutJsonArray_Ljava_lang_String_Handler ()
			{
				if (cb_readOutJsonArray_Ljava_lang_String_ is null)
					cb_readOutJsonArray_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ReadOutJsonArray_Ljava_lang_String_);
				return cb_readOutJsonArray_Ljava_lang_String_;
			}

			/// <summary>
			/// Callback returning the override's JSONArray to Java as a new local reference.
			/// </summary>
			static IntPtr n_ReadOutJsonArray_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key)
			{
				global::IO.Branch.Referral.BranchUtil.JsonReader __this = global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.JsonReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.ReadOutJsonArray (key));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil.JsonReader']/method[@name='readOutJsonArray' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("readOutJsonArray", "(Ljava/lang/String;)Lorg/json/JSONArray;", "GetReadOutJsonArray_Ljava_lang_String_Handler")]
			public virtual unsafe global::Org.Json.JSONArray? ReadOutJsonArray (string? key)
			{
				IntPtr native_key = JNIEnv.NewString (key);
				// Returns org.json.JSONArray per the signature.
				const string __id = "readOutJsonArray.(Ljava/lang/String;)Lorg/json/JSONArray;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_key);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// The wrapper takes the local reference, and a Java null gives null.
					return global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_key);
				}
			}

			/// <summary>
			/// Cached delegate for readOutLong(String).
			/// </summary>
			static Delegate? cb_readOutLong_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetReadOutLong_Ljava_lang_String_Handler ()
			{
				if (cb_readOutLong_Ljava_lang_String_ is null)
					cb_readOutLong_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_J) n_ReadOutLong_Ljava_lang_String_);
				return cb_readOutLong_Ljava_lang_String_;
			}

			/// <summary>
			/// Primitive long callback, J in the signature.
			/// </summary>
			static long n_ReadOutLong_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key)
			{
				global::IO.Branch.Referral.BranchUtil.JsonReader __this = global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.JsonReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
				return __this.ReadOutLong (key);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil.JsonReader']/method[@name='readOutLong' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("readOutLong", "(Ljava/lang/String;)J", "GetReadOutLong_Ljava_lang_String_Handler")]
			public virtual unsafe long ReadOutLong (string? key)
			{
				IntPtr native_key = JNIEnv.NewString (key);
				// J is the JNI code for long.
				const string __id = "readOutLong.(Ljava/lang/String;)J";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_key);
					// InvokeVirtualInt64Method matches J; a Java long and a C# long are both
					// 64-bit, so values never lose range.
					var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, __args);
					return __rm;
				} finally {
					JNIEnv.DeleteLocalRef (native_key);
				}
			}

			/// <summary>
			/// Cached delegate for the one-argument readOutString.
			/// </summary>
			static Delegate? cb_readOutString_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetReadOutString_Ljava_lang_String_Handler ()
			{
				if (cb_readOutString_Ljava_lang_String_ is null)
					cb_readOutString_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ReadOutString_Ljava_lang_String_);
				return cb_readOutString_Ljava_lang_String_;
			}

			/// <summary>
			/// Callback for readOutString(String). The override's managed string is turned into a
			/// new Java string with NewString, and that local reference goes back to Java, which
			/// then owns it.
			/// </summary>
			static IntPtr n_ReadOutString_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key)
			{
				global::IO.Branch.Referral.BranchUtil.JsonReader __this = global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.JsonReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.ReadOutString (key));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil.JsonReader']/method[@name='readOutString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("readOutString", "(Ljava/lang/String;)Ljava/lang/String;", "GetReadOutString_Ljava_lang_String_Handler")]
			public virtual unsafe string? ReadOutString (string? key)
			{
				IntPtr native_key = JNIEnv.NewString (key);
				// One String in and one String out.
				const string __id = "readOutString.(Ljava/lang/String;)Ljava/lang/String;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_key);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// GetString copies the result and frees its local reference; a Java null
					// returns null.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_key);
				}
			}

			/// <summary>
			/// Cached delegate for the two-argument readOutString.
			/// </summary>
			static Delegate? cb_readOutString_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetReadOutString_Ljava_lang_String_Ljava_lang_String_Handler ()
			{
				if (cb_readOutString_Ljava_lang_String_Ljava_lang_String_ is null)
					cb_readOutString_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_ReadOutString_Ljava_lang_String_Ljava_lang_String_);
				return cb_readOutString_Ljava_lang_String_Ljava_lang_String_;
			}

			/// <summary>
			/// Callback for the overload with a fallback. Both strings arrive owned by Java and are
			/// copied with DoNotTransfer, and the result returns as a fresh Java string.
			/// </summary>
			static IntPtr n_ReadOutString_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key, IntPtr native_fallback)
			{
				global::IO.Branch.Referral.BranchUtil.JsonReader __this = global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.JsonReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
				// The fallback is copied into a managed string; a zero handle gives null.
				string? fallback = JNIEnv.GetString (native_fallback, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.ReadOutString (key, fallback));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil.JsonReader']/method[@name='readOutString' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
			[Register ("readOutString", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "GetReadOutString_Ljava_lang_String_Ljava_lang_String_Handler")]
			public virtual unsafe string? ReadOutString (string? key, string? fallback)
			{
				// Key and fallback each need a temporary Java string, so two local references are
				// created here.
				IntPtr native_key = JNIEnv.NewString (key);
				// The two strings are made before the try, so the finally can release both.
				IntPtr native_fallback = JNIEnv.NewString (fallback);
				const string __id = "readOutString.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_key);
					__args [1] = new JniArgumentValue (native_fallback);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// The result string is copied and its reference freed, as in the one-argument
					// overload.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_key);
					// Both temporaries are released even if the Java call throws.
					JNIEnv.DeleteLocalRef (native_fallback);
				}
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil$PluginType']"
		[global::Android.Runtime.Register ("io/branch/referral/BranchUtil$PluginType", DoNotGenerateAcw=true)]
		public sealed class PluginType : global::Java.Lang.Enum {
			// Metadata.xml XPath field reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil$PluginType']/field[@name='AdobeLaunch']"
			[Register ("AdobeLaunch")]
			public static global::IO.Branch.Referral.BranchUtil.PluginType AdobeLaunch {
				// Reads the Java enum constant from its static field. The id is the field name
				// followed by its JNI type signature.
				get {
					const string __id = "AdobeLaunch.Lio/branch/referral/BranchUtil$PluginType;";
					// GetObjectValue goes through _members, which is declared lower in the class;
					// static field initializers run before any static field is first read, so the
					// table is ready here.
					var __rm = _members.StaticFields.GetObjectValue (__id);
					// The ! asserts a non-null constant; a Java enum constant field holds its
					// constant once the Java class is initialized.
					return global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.PluginType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil$PluginType']/field[@name='AdobeLaunchMobileUI']"
			[Register ("AdobeLaunchMobileUI")]
			public static global::IO.Branch.Referral.BranchUtil.PluginType AdobeLaunchMobileUI {
				// Same static field read as AdobeLaunch; each read is a new JNI call.
				get {
					const string __id = "AdobeLaunchMobileUI.Lio/branch/referral/BranchUtil$PluginType;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.PluginType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil$PluginType']/field[@name='CordovaIonic']"
			[Register ("CordovaIonic")]
			public static global::IO.Branch.Referral.BranchUtil.PluginType CordovaIonic {
				// The id's field name must match the Java constant's spelling exactly.
				get {
					const string __id = "CordovaIonic.Lio/branch/referral/BranchUtil$PluginType;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.PluginType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil$PluginType']/field[@name='Corona']"
			[Register ("Corona")]
			public static global::IO.Branch.Referral.BranchUtil.PluginType Corona {
				// Same pattern; the type part of the id names the enum class itself.
				get {
					const string __id = "Corona.Lio/branch/referral/BranchUtil$PluginType;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.PluginType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil$PluginType']/field[@name='PhoneGap']"
			[Register ("PhoneGap")]
			public static global::IO.Branch.Referral.BranchUtil.PluginType PhoneGap {
				// Same static field read, resolved through the shared table.
				get {
					const string __id = "PhoneGap.Lio/branch/referral/BranchUtil$PluginType;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.PluginType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil$PluginType']/field[@name='ReactNative']"
			[Register ("ReactNative")]
			public static global::IO.Branch.Referral.BranchUtil.PluginType ReactNative {
				// Same pattern as the constants above.
				get {
					const string __id = "ReactNative.Lio/branch/referral/BranchUtil$PluginType;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.PluginType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil$PluginType']/field[@name='Segment']"
			[Register ("Segment")]
			public static global::IO.Branch.Referral.BranchUtil.PluginType Segment {
				// Same pattern as the constants above.
				get {
					const string __id = "Segment.Lio/branch/referral/BranchUtil$PluginType;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.PluginType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil$PluginType']/field[@name='Titanium']"
			[Register ("Titanium")]
			public static global::IO.Branch.Referral.BranchUtil.PluginType Titanium {
				// Same pattern as the constants above.
				get {
					const string __id = "Titanium.Lio/branch/referral/BranchUtil$PluginType;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.PluginType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil$PluginType']/field[@name='Unity']"
			[Register ("Unity")]
			public static global::IO.Branch.Referral.BranchUtil.PluginType Unity {
				// Same pattern as the constants above.
				get {
					const string __id = "Unity.Lio/branch/referral/BranchUtil$PluginType;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.PluginType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil$PluginType']/field[@name='Xamarin']"
			[Register ("Xamarin")]
			public static global::IO.Branch.Referral.BranchUtil.PluginType Xamarin {
				// Same pattern as the constants above.
				get {
					const string __id = "Xamarin.Lio/branch/referral/BranchUtil$PluginType;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.PluginType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil$PluginType']/field[@name='mParticle']"
			[Register ("mParticle")]
			public static global::IO.Branch.Referral.BranchUtil.PluginType MParticle {
				get {
					// The JNI id keeps the Java field's own spelling, with a lower-case first
					// letter, while the property name is capitalized. The id, not the property
					// name, must match Java.
					const string __id = "mParticle.Lio/branch/referral/BranchUtil$PluginType;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.PluginType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Lookup table for the nested Java enum, used by the static field reads above and by
			/// ValueOf and Values.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("io/branch/referral/BranchUtil$PluginType", typeof (PluginType));

			/// <summary>
			/// Class handle for the nested enum type.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Threshold values for this sealed enum wrapper, which no managed type can derive
			/// from.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// internal, so managed code outside this assembly cannot construct a PluginType; every
			/// instance wraps an existing Java enum constant.
			/// </summary>
			internal PluginType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil$PluginType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lio/branch/referral/BranchUtil$PluginType;", "")]
			public static unsafe global::IO.Branch.Referral.BranchUtil.PluginType ValueOf (string? name)
			{
				IntPtr native_name = JNIEnv.NewString (name);
				// valueOf(String) is the standard Java enum lookup by exact constant name. A name
				// that matches no constant makes Java throw IllegalArgumentException, and a null
				// name throws NullPointerException; either surfaces as a managed exception, and
				// the finally still frees the name string.
				const string __id = "valueOf.(Ljava/lang/String;)Lio/branch/referral/BranchUtil$PluginType;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// The wrapper takes the returned constant's local reference.
					return global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.BranchUtil.PluginType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchUtil$PluginType']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lio/branch/referral/BranchUtil$PluginType;", "")]
			public static unsafe global::IO.Branch.Referral.BranchUtil.PluginType?[] Values ()
			{
				// values() is the standard Java enum method: it returns a new Java array of every
				// constant in declaration order.
				const string __id = "values.()[Lio/branch/referral/BranchUtil$PluginType;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetArray copies the Java array into a managed array of PluginType wrappers and,
				// because of TransferLocalRef, frees the array's local reference. The cast is
				// needed because GetArray returns a general Array.
				return (global::IO.Branch.Referral.BranchUtil.PluginType?[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::IO.Branch.Referral.BranchUtil.PluginType));
			}
		}
	}
}
