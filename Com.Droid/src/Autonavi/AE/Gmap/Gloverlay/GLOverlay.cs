/*
 * Exposes a Java overlay class to .NET as an abstract managed peer. Every property and method here
 * forwards through JNI to the Java object behind this wrapper's handle. Each overridable Java
 * method gets three parts: a managed entry point that invokes it by "name.signature", a static n_
 * callback for calls coming from Java, and a lazily cached delegate that the runtime finds through
 * the third Register argument when a managed subclass overrides the member. The protected
 * properties read and write Java instance fields directly. A nested enum peer reads its constants
 * from Java static fields and wraps valueOf and values.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Com.Autonavi.AE.Gmap.Glanimation;
using Com.Autonavi.AE.Gmap.Glaction;
using Java.Lang;
using Java.Interop;
using Java.Util.Concurrent;
using Org.Json;
using Java.IO;

namespace Com.Autonavi.AE.Gmap.Gloverlay
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']"
	[global::Android.Runtime.Register ("com/autonavi/ae/gmap/gloverlay/GLOverlay", DoNotGenerateAcw=true)]
	public abstract class GLOverlay : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/field[@name='isNightStyle']"
		[Register ("isNightStyle")]
		protected bool IsNightStyle {
			// Reads the Java boolean field directly through JNI. The ".Z" suffix is the JNI type
			// signature, so the Java field must stay a boolean with this exact name, or no field
			// matches the lookup.
			get {
				return _members.InstanceFields.GetBooleanValue ("isNightStyle.Z", this);
			}
			// Writes straight into the Java field and bypasses any Java setter. Whatever extra
			// work the Java side does in its own methods, such as UseNightStyle, does not happen
			// on this path.
			set {
				_members.InstanceFields.SetValue ("isNightStyle.Z", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/field[@name='mCode']"
		[Register ("mCode")]
		protected int MCode {
			// ".I" selects a 32-bit Java int field. The value passes through unchanged in both
			// directions, with no range check on either side of the boundary.
			get {
				return _members.InstanceFields.GetInt32Value ("mCode.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("mCode.I", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/field[@name='mEngineID']"
		[Register ("mEngineID")]
		protected int MEngineID {
			// Like MCode, this is raw field access to a Java int. Assigning it changes only the
			// Java field and calls no Java method.
			get {
				return _members.InstanceFields.GetInt32Value ("mEngineID.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("mEngineID.I", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/field[@name='mItemPriority']"
		[Register ("mItemPriority")]
		protected int MItemPriority {
			// Reads the "mItemPriority" field directly. SetOverlayItemPriority below is a separate
			// Java method call, and this wrapper does not keep the two in step.
			get {
				return _members.InstanceFields.GetInt32Value ("mItemPriority.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("mItemPriority.I", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/field[@name='mNativeInstance']"
		[Register ("mNativeInstance")]
		protected long MNativeInstance {
			// ".J" is the JNI signature for a Java long, which is why the C# type is 64-bit. The
			// wrapper treats the value as a plain number and never dereferences it.
			get {
				return _members.InstanceFields.GetInt64Value ("mNativeInstance.J", this);
			}
			set {
				_members.InstanceFields.SetValue ("mNativeInstance.J", this, value);
			}
		}

		/// <summary>
		/// Shared JNI metadata for the Java class. It resolves the class reference and looks up the
		/// method and field IDs named by the "name.signature" strings below, keeping them for
		/// reuse, so every member of this type goes through this one static instance.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/autonavi/ae/gmap/gloverlay/GLOverlay", typeof (GLOverlay));
		/// <summary>
		/// Raw JNI handle of the Java class, kept internal for other binding code in the same
		/// assembly that needs the class reference.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning the shared metadata lets the Java.Interop runtime route this object's instance
		/// calls and field access through the same class lookup.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the runtime which Java class and managed type mark
		/// the edge of this binding. Calls on an instance whose runtime type differs are treated as
		/// coming from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. The transfer argument says whether this wrapper takes
		/// over the given reference or only borrows it. The class is abstract and DoNotGenerateAcw
		/// is set, so instances come from the Java side or from concrete subclasses.
		/// </summary>
		protected GLOverlay (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Each cb_ field caches the delegate for one Java-to-managed callback. It stays null until
		/// the runtime first asks for that handler, and later requests get the same delegate.
		/// </summary>
		static Delegate cb_isClickable;
		static Delegate cb_setClickable_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='isClickable' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='setClickable' and count(parameter)=1 and parameter[1][@type='boolean']]"
		public virtual unsafe bool Clickable {
			// The third Register argument names the static method the runtime calls to get the
			// callback delegate when a managed subclass overrides this getter. Renaming
			// GetIsClickableHandler without changing this string breaks that override.
			[Register ("isClickable", "()Z", "GetIsClickableHandler")]
			get  {
				const string __id = "isClickable.()Z";
				
				// InvokeVirtual uses Java's virtual dispatch when the instance is exactly this
				// peer type and a non-virtual call otherwise. That way a managed override that
				// calls base reaches the Java implementation instead of looping back into itself.
				// The argument pointer is null because isClickable takes no parameters.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
			[Register ("setClickable", "(Z)V", "GetSetClickable_ZHandler")]
			set  {
				const string __id = "setClickable.(Z)V";
				// The single JNI argument is built on the stack. That is enough, because the Java
				// call finishes before this setter returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}
		/// <summary>
		/// n_ callbacks run only for Java objects backed by a managed subclass, since only then
		/// does the runtime register them as native methods. The incoming handle is mapped to its
		/// managed wrapper with DoNotTransfer because the reference belongs to the JNI call frame.
		/// Reading the virtual property then runs the subclass override.
		/// </summary>
		static bool n_IsClickable (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Clickable;
		}
		
		/// <summary>
		/// On the first call this wraps n_IsClickable with JNINativeWrapper.CreateDelegate, which
		/// places the runtime's exception handling around the callback. Later calls reuse the
		/// cached delegate.
		/// </summary>
		static Delegate GetIsClickableHandler ()
		{
			if (cb_isClickable == null)
				cb_isClickable = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsClickable);
			return cb_isClickable;
		}
		
		/// <summary>
		/// The setter callback gets p0 already typed as bool by the delegate signature and assigns
		/// it to the virtual property, so a managed override of the setter sees every value Java
		/// passes in.
		/// </summary>
		static void n_SetClickable_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Clickable = p0;
		}
		
		/// <summary>
		/// The getter and setter have separate delegates because Java registers isClickable and
		/// setClickable as two native methods with different signatures.
		/// </summary>
		static Delegate GetSetClickable_ZHandler ()
		{
			if (cb_setClickable_Z == null)
				cb_setClickable_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetClickable_Z);
			return cb_setClickable_Z;
		}
		
		
		static Delegate cb_getCode;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='getCode' and count(parameter)=0]"
		public virtual unsafe int Code {
			// Only getCode is bound, so Code is read-only here. The protected MCode property reads
			// the "mCode" field and does not call this method, so overriding Code does not change
			// what MCode returns.
			[Register ("getCode", "()I", "GetGetCodeHandler")]
			get  {
				const string __id = "getCode.()I";
				
				// The Java int comes back unchanged. No mapping to named constants is done here.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}
		static int n_GetCode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The callback reads the managed property, so Java code that calls getCode on a
			// subclassed object gets the override's value.
			return __this.Code;
		}
		
		static Delegate GetGetCodeHandler ()
		{
			if (cb_getCode == null)
				cb_getCode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetCode);
			return cb_getCode;
		}
		
		
		static Delegate cb_getIsInBundle;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='getIsInBundle' and count(parameter)=0]"
		public virtual unsafe bool IsInBundle {
			// Java's method is getIsInBundle rather than an is-prefixed name. The Register name
			// and the id below must match the Java method exactly, whatever the managed property
			// is called.
			[Register ("getIsInBundle", "()Z", "GetGetIsInBundleHandler")]
			get  {
				const string __id = "getIsInBundle.()Z";
				
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}
		static bool n_GetIsInBundle (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsInBundle;
		}
		
		static Delegate GetGetIsInBundleHandler ()
		{
			if (cb_getIsInBundle == null)
				cb_getIsInBundle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetIsInBundle);
			return cb_getIsInBundle;
		}
		
		
		static Delegate cb_getNativeInstatnce;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='getNativeInstatnce' and count(parameter)=0]"
		public virtual unsafe long NativeInstatnce {
			[Register ("getNativeInstatnce", "()J", "GetGetNativeInstatnceHandler")]
			get  {
				// The JNI lookup uses this exact string, so the Java method name and its "()J"
				// signature must match character for character.
				const string __id = "getNativeInstatnce.()J";
				
				// Unlike MNativeInstance, this goes through the virtual Java method. If a subclass
				// overrides it, the two can return different numbers for the same object.
				var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
				return __rm;
			}
		}
		static long n_GetNativeInstatnce (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.NativeInstatnce;
		}
		
		static Delegate GetGetNativeInstatnceHandler ()
		{
			if (cb_getNativeInstatnce == null)
				cb_getNativeInstatnce = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetNativeInstatnce);
			return cb_getNativeInstatnce;
		}
		
		
		static Delegate cb_getOverlayPriority;
		static Delegate cb_setOverlayPriority_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='getOverlayPriority' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='setOverlayPriority' and count(parameter)=1 and parameter[1][@type='int']]"
		public virtual unsafe int OverlayPriority {
			// Java's getOverlayPriority and setOverlayPriority are joined into one read-write
			// property. Each half keeps its own Register entry and its own callback delegate.
			[Register ("getOverlayPriority", "()I", "GetGetOverlayPriorityHandler")]
			get  {
				const string __id = "getOverlayPriority.()I";
				
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
			[Register ("setOverlayPriority", "(I)V", "GetSetOverlayPriority_IHandler")]
			set  {
				const string __id = "setOverlayPriority.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// The value goes to Java as a 32-bit int. Any limits on priorities are applied in
				// Java, if at all.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}
		static int n_GetOverlayPriority (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.OverlayPriority;
		}
		
		static Delegate GetGetOverlayPriorityHandler ()
		{
			if (cb_getOverlayPriority == null)
				cb_getOverlayPriority = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetOverlayPriority);
			return cb_getOverlayPriority;
		}
		
		static void n_SetOverlayPriority_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Assigning through the virtual property sends a priority set from Java into a managed
			// override, if one exists.
			__this.OverlayPriority = p0;
		}
		
		static Delegate GetSetOverlayPriority_IHandler ()
		{
			if (cb_setOverlayPriority_I == null)
				cb_setOverlayPriority_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetOverlayPriority_I);
			return cb_setOverlayPriority_I;
		}
		
		
		static Delegate cb_getSize;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='getSize' and count(parameter)=0]"
		public virtual unsafe int Size {
			// Only getSize is bound, so Size is read-only from .NET. Its meaning and range are
			// decided entirely by the Java implementation.
			[Register ("getSize", "()I", "GetGetSizeHandler")]
			get  {
				const string __id = "getSize.()I";
				
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}
		static int n_GetSize (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Size;
		}
		
		static Delegate GetGetSizeHandler ()
		{
			if (cb_getSize == null)
				cb_getSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSize);
			return cb_getSize;
		}
		
		
		static Delegate cb_getSubType;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='getSubType' and count(parameter)=0]"
		public virtual unsafe int SubType {
			// SubType, like Type, is read-only and returns the Java int without translation.
			[Register ("getSubType", "()I", "GetGetSubTypeHandler")]
			get  {
				const string __id = "getSubType.()I";
				
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}
		static int n_GetSubType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SubType;
		}
		
		static Delegate GetGetSubTypeHandler ()
		{
			if (cb_getSubType == null)
				cb_getSubType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSubType);
			return cb_getSubType;
		}
		
		
		static Delegate cb_getType;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='getType' and count(parameter)=0]"
		public virtual unsafe int Type {
			// This is the Java getType method and has nothing to do with object.GetType.
			[Register ("getType", "()I", "GetGetTypeHandler")]
			get  {
				const string __id = "getType.()I";
				
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}
		/// <summary>
		/// n_GetType is static and takes JNI parameters, so its signature does not clash with
		/// object.GetType().
		/// </summary>
		static int n_GetType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Type;
		}
		
		static Delegate GetGetTypeHandler ()
		{
			if (cb_getType == null)
				cb_getType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetType);
			return cb_getType;
		}
		
		
		static Delegate cb_isVisible;
		static Delegate cb_setVisible_Z;
		/// <summary>
		/// Declared with the Visible delegates, but it serves only the ClearFocus callback further
		/// down.
		/// </summary>
		static Delegate cb_clearFocus;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='isVisible' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='setVisible' and count(parameter)=1 and parameter[1][@type='boolean']]"
		public virtual unsafe bool Visible {
			[Register ("isVisible", "()Z", "GetIsVisibleHandler")]
			get  {
				const string __id = "isVisible.()Z";
				
				// This reads state through Java's isVisible method. NativeSetVisible below is a
				// separate static entry point and does not pass through this property.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
			[Register ("setVisible", "(Z)V", "GetSetVisible_ZHandler")]
			set  {
				const string __id = "setVisible.(Z)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// setVisible is dispatched virtually, so a Java subclass override of setVisible
				// runs as well.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}
		static bool n_IsVisible (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Visible;
		}
		
		static Delegate GetIsVisibleHandler ()
		{
			if (cb_isVisible == null)
				cb_isVisible = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsVisible);
			return cb_isVisible;
		}
		
		static void n_SetVisible_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A Java call to setVisible on a subclassed object lands in the managed Visible
			// setter.
			__this.Visible = p0;
		}
		
		static Delegate GetSetVisible_ZHandler ()
		{
			if (cb_setVisible_Z == null)
				cb_setVisible_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetVisible_Z);
			return cb_setVisible_Z;
		}
		
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='clearFocus' and count(parameter)=0]"
		[Register ("clearFocus", "()V", "GetClearFocusHandler")]
		public virtual unsafe void ClearFocus ()
		{
			// clearFocus takes no arguments, so no argument buffer is built and null is passed.
			const string __id = "clearFocus.()V";
			
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}
		
		static void n_ClearFocus (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The callback lets Java's clearFocus reach a managed override of ClearFocus.
			__this.ClearFocus ();
		}
		
		static Delegate GetClearFocusHandler ()
		{
			if (cb_clearFocus == null)
				cb_clearFocus = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearFocus);
			return cb_clearFocus;
		}
		
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='nativeSetVisible' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='boolean']]"
		[Register ("nativeSetVisible", "(JZ)V", "")]
		protected static unsafe void NativeSetVisible (long p0, bool p1)
		{
			// NativeSetVisible is static and its Register connector is empty, so no callback
			// exists and nothing can override it. The two arguments must stay in the order that
			// "(JZ)V" declares: the long first, then the boolean.
			const string __id = "nativeSetVisible.(JZ)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			// Static invocation has no target object and no virtual dispatch. It always calls the
			// method declared on the Java class.
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}
		
		static Delegate cb_removeAll;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='removeAll' and count(parameter)=0]"
		[Register ("removeAll", "()V", "GetRemoveAllHandler")]
		public virtual unsafe void RemoveAll ()
		{
			const string __id = "removeAll.()V";
			
			// Forwards to Java's removeAll. Which items exist and what removing them involves
			// stays on the Java side.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}
		
		static void n_RemoveAll (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RemoveAll ();
		}
		
		static Delegate GetRemoveAllHandler ()
		{
			if (cb_removeAll == null)
				cb_removeAll = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RemoveAll);
			return cb_removeAll;
		}
		
		
		static Delegate cb_removeItem_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='removeItem' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("removeItem", "(I)V", "GetRemoveItem_IHandler")]
		public virtual unsafe void RemoveItem (int p0)
		{
			const string __id = "removeItem.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// The index or code in p0 goes through unchanged. What happens for a value that
			// matches no item is decided by the Java implementation.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
		
		static void n_RemoveItem_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RemoveItem (p0);
		}
		
		static Delegate GetRemoveItem_IHandler ()
		{
			if (cb_removeItem_I == null)
				cb_removeItem_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_RemoveItem_I);
			return cb_removeItem_I;
		}
		
		
		static Delegate cb_setMaxCountShown_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='setMaxCountShown' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setMaxCountShown", "(I)V", "GetSetMaxCountShown_IHandler")]
		public virtual unsafe void SetMaxCountShown (int p0)
		{
			const string __id = "setMaxCountShown.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// The count goes to Java as an int with no check here, so zero or negative values
			// reach Java as they are.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
		
		static void n_SetMaxCountShown_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetMaxCountShown (p0);
		}
		
		static Delegate GetSetMaxCountShown_IHandler ()
		{
			if (cb_setMaxCountShown_I == null)
				cb_setMaxCountShown_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMaxCountShown_I);
			return cb_setMaxCountShown_I;
		}
		
		
		static Delegate cb_setMaxDisplayLevel_F;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='setMaxDisplayLevel' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setMaxDisplayLevel", "(F)V", "GetSetMaxDisplayLevel_FHandler")]
		public virtual unsafe void SetMaxDisplayLevel (float p0)
		{
			const string __id = "setMaxDisplayLevel.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// "(F)V" declares a Java float, and JniArgumentValue keeps the value single-precision,
			// matching the C# parameter.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
		
		static void n_SetMaxDisplayLevel_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetMaxDisplayLevel (p0);
		}
		
		static Delegate GetSetMaxDisplayLevel_FHandler ()
		{
			if (cb_setMaxDisplayLevel_F == null)
				cb_setMaxDisplayLevel_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetMaxDisplayLevel_F);
			return cb_setMaxDisplayLevel_F;
		}
		
		
		static Delegate cb_setMinDisplayLevel_F;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='setMinDisplayLevel' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setMinDisplayLevel", "(F)V", "GetSetMinDisplayLevel_FHandler")]
		public virtual unsafe void SetMinDisplayLevel (float p0)
		{
			const string __id = "setMinDisplayLevel.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// Min and max display levels are separate Java calls, and this wrapper does not check
			// that the minimum stays below the maximum.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
		
		static void n_SetMinDisplayLevel_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetMinDisplayLevel (p0);
		}
		
		static Delegate GetSetMinDisplayLevel_FHandler ()
		{
			if (cb_setMinDisplayLevel_F == null)
				cb_setMinDisplayLevel_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetMinDisplayLevel_F);
			return cb_setMinDisplayLevel_F;
		}
		
		
		static Delegate cb_setOverlayItemPriority_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='setOverlayItemPriority' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setOverlayItemPriority", "(I)V", "GetSetOverlayItemPriority_IHandler")]
		public virtual unsafe void SetOverlayItemPriority (int p0)
		{
			const string __id = "setOverlayItemPriority.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// This calls Java's setOverlayItemPriority method. It does not write MItemPriority
			// directly, though the Java method may update that field.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
		
		static void n_SetOverlayItemPriority_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetOverlayItemPriority (p0);
		}
		
		static Delegate GetSetOverlayItemPriority_IHandler ()
		{
			if (cb_setOverlayItemPriority_I == null)
				cb_setOverlayItemPriority_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetOverlayItemPriority_I);
			return cb_setOverlayItemPriority_I;
		}
		
		
		static Delegate cb_setOverlayOnTop_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='setOverlayOnTop' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setOverlayOnTop", "(Z)V", "GetSetOverlayOnTop_ZHandler")]
		public virtual unsafe void SetOverlayOnTop (bool p0)
		{
			const string __id = "setOverlayOnTop.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// A boolean flag passed to Java. Because the call is virtual, a managed override sees
			// it first when one exists.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
		
		static void n_SetOverlayOnTop_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetOverlayOnTop (p0);
		}
		
		static Delegate GetSetOverlayOnTop_ZHandler ()
		{
			if (cb_setOverlayOnTop_Z == null)
				cb_setOverlayOnTop_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetOverlayOnTop_Z);
			return cb_setOverlayOnTop_Z;
		}
		
		
		static Delegate cb_useNightStyle_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay']/method[@name='useNightStyle' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("useNightStyle", "(Z)V", "GetUseNightStyle_ZHandler")]
		public virtual unsafe void UseNightStyle (bool p0)
		{
			const string __id = "useNightStyle.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// Unlike the protected IsNightStyle setter, which writes the Java field, this calls
			// Java's useNightStyle method, so any work that method does runs too.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
		
		static void n_UseNightStyle_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UseNightStyle (p0);
		}
		
		static Delegate GetUseNightStyle_ZHandler ()
		{
			if (cb_useNightStyle_Z == null)
				cb_useNightStyle_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_UseNightStyle_Z);
			return cb_useNightStyle_Z;
		}
		

		// Metadata.xml XPath class reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay.EAMapOverlayTpye']"
		[global::Android.Runtime.Register ("com/autonavi/ae/gmap/gloverlay/GLOverlay$EAMapOverlayTpye", DoNotGenerateAcw=true)]
		public sealed class EAMapOverlayTpye : global::Java.Lang.Enum {

			/// <summary>
			/// Separate metadata for the nested Java enum class. The new modifier hides the
			/// inherited member of the same name, so lookups here resolve against the enum's class
			/// and not its base.
			/// </summary>
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/autonavi/ae/gmap/gloverlay/GLOverlay$EAMapOverlayTpye", typeof (EAMapOverlayTpye));
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so only the binding and the runtime create these wrappers, always around
			/// an existing Java enum constant.
			/// </summary>
			internal EAMapOverlayTpye (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay.EAMapOverlayTpye']/field[@name='AMAPOVERLAY_ARC']"
			[Register ("AMAPOVERLAY_ARC")]
			public static GLOverlay.EAMapOverlayTpye AmapoverlayArc {
				get {
					const string __id = "AMAPOVERLAY_ARC.Lcom/autonavi/ae/gmap/gloverlay/GLOverlay$EAMapOverlayTpye;";

					// Each access asks JNI for the Java static field again, and nothing is cached
					// on the managed side.
					var __v = _members.StaticFields.GetObjectValue (__id);
					// TransferLocalRef hands the local reference to the wrapper machinery, which
					// releases it, so the caller has nothing to free.
					return global::Java.Lang.Object.GetObject<Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay.EAMapOverlayTpye> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay.EAMapOverlayTpye']/field[@name='AMAPOVERLAY_ARROW']"
			[Register ("AMAPOVERLAY_ARROW")]
			public static GLOverlay.EAMapOverlayTpye AmapoverlayArrow {
				get {
					const string __id = "AMAPOVERLAY_ARROW.Lcom/autonavi/ae/gmap/gloverlay/GLOverlay$EAMapOverlayTpye;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					// Same pattern as AmapoverlayArc. Only the field name in the id changes, and
					// it must match the Java constant exactly.
					return global::Java.Lang.Object.GetObject<Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay.EAMapOverlayTpye> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay.EAMapOverlayTpye']/field[@name='AMAPOVERLAY_GROUP']"
			[Register ("AMAPOVERLAY_GROUP")]
			public static GLOverlay.EAMapOverlayTpye AmapoverlayGroup {
				get {
					const string __id = "AMAPOVERLAY_GROUP.Lcom/autonavi/ae/gmap/gloverlay/GLOverlay$EAMapOverlayTpye;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay.EAMapOverlayTpye> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay.EAMapOverlayTpye']/field[@name='AMAPOVERLAY_MODEL']"
			[Register ("AMAPOVERLAY_MODEL")]
			public static GLOverlay.EAMapOverlayTpye AmapoverlayModel {
				get {
					const string __id = "AMAPOVERLAY_MODEL.Lcom/autonavi/ae/gmap/gloverlay/GLOverlay$EAMapOverlayTpye;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay.EAMapOverlayTpye> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay.EAMapOverlayTpye']/field[@name='AMAPOVERLAY_PLANE']"
			[Register ("AMAPOVERLAY_PLANE")]
			public static GLOverlay.EAMapOverlayTpye AmapoverlayPlane {
				get {
					const string __id = "AMAPOVERLAY_PLANE.Lcom/autonavi/ae/gmap/gloverlay/GLOverlay$EAMapOverlayTpye;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					// Each constant reads a Java static field of the enum type, as the type
					// descriptor after the dot shows.
					return global::Java.Lang.Object.GetObject<Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay.EAMapOverlayTpye> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay.EAMapOverlayTpye']/field[@name='AMAPOVERLAY_POINT']"
			[Register ("AMAPOVERLAY_POINT")]
			public static GLOverlay.EAMapOverlayTpye AmapoverlayPoint {
				get {
					const string __id = "AMAPOVERLAY_POINT.Lcom/autonavi/ae/gmap/gloverlay/GLOverlay$EAMapOverlayTpye;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay.EAMapOverlayTpye> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay.EAMapOverlayTpye']/field[@name='AMAPOVERLAY_POLYGON']"
			[Register ("AMAPOVERLAY_POLYGON")]
			public static GLOverlay.EAMapOverlayTpye AmapoverlayPolygon {
				get {
					const string __id = "AMAPOVERLAY_POLYGON.Lcom/autonavi/ae/gmap/gloverlay/GLOverlay$EAMapOverlayTpye;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay.EAMapOverlayTpye> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay.EAMapOverlayTpye']/field[@name='AMAPOVERLAY_POLYLINE']"
			[Register ("AMAPOVERLAY_POLYLINE")]
			public static GLOverlay.EAMapOverlayTpye AmapoverlayPolyline {
				get {
					const string __id = "AMAPOVERLAY_POLYLINE.Lcom/autonavi/ae/gmap/gloverlay/GLOverlay$EAMapOverlayTpye;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay.EAMapOverlayTpye> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay.EAMapOverlayTpye']/field[@name='AMAPOVERLAY_VECTOR']"
			[Register ("AMAPOVERLAY_VECTOR")]
			public static GLOverlay.EAMapOverlayTpye AmapoverlayVector {
				get {
					const string __id = "AMAPOVERLAY_VECTOR.Lcom/autonavi/ae/gmap/gloverlay/GLOverlay$EAMapOverlayTpye;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					// Adding a Java constant needs a new property like these, but Values() returns
					// it even without one.
					return global::Java.Lang.Object.GetObject<Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay.EAMapOverlayTpye> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay.EAMapOverlayTpye']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/autonavi/ae/gmap/gloverlay/GLOverlay$EAMapOverlayTpye;", "")]
			public static unsafe Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay.EAMapOverlayTpye ValueOf (string p0)
			{
				// Creates a Java string from p0 as a local reference. This method owns that
				// reference and deletes it below.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					// Java enum valueOf matches the constant name exactly, so "AMAPOVERLAY_ARC"
					// works but a managed property name such as "AmapoverlayArc" does not. An
					// unknown name makes Java throw.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/autonavi/ae/gmap/gloverlay/GLOverlay$EAMapOverlayTpye;", __args);
					return global::Java.Lang.Object.GetObject<Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay.EAMapOverlayTpye> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Runs even when valueOf throws, so the temporary Java string is always
					// released and never piles up in the local reference table.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.ae.gmap.gloverlay']/class[@name='GLOverlay.EAMapOverlayTpye']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/autonavi/ae/gmap/gloverlay/GLOverlay$EAMapOverlayTpye;", "")]
			public static unsafe Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay.EAMapOverlayTpye[] Values ()
			{
				const string __id = "values.()[Lcom/autonavi/ae/gmap/gloverlay/GLOverlay$EAMapOverlayTpye;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// JNIEnv.GetArray turns the Java array into a new managed array of wrappers and
				// releases the local reference. The order follows Java's values(), which is
				// declaration order.
				return (Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay.EAMapOverlayTpye[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (Com.Autonavi.AE.Gmap.Gloverlay.GLOverlay.EAMapOverlayTpye));
			}

		}
	}
}
