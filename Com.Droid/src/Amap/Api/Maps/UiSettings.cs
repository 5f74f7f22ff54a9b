using System;
using System.Linq;
using Android.Runtime;
using Java.Interop;
using Com.Autonavi.Amap.Mapcore.Interfaces;


namespace Com.Amap.Api.Maps
{
    /// <summary>
    /// DoNotGenerateAcw is set because the Java class already exists in the map library, so no Java
    /// callable wrapper is generated for this type.
    /// </summary>
    [global::Android.Runtime.Register ("com/amap/api/maps/UiSettings", DoNotGenerateAcw=true)]
	public sealed class UiSettings : global::Java.Lang.Object {

		/// <summary>
		/// This is the JNI class handle held by _members; callers may read it but must not release
		/// it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType let the binding tell a call on this exact type from a
		/// call on a managed subclass; with a sealed class they always refer to UiSettings itself.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap a Java reference that already exists; transfer
		/// decides whether this wrapper takes ownership of that reference.
		/// </summary>
		internal UiSettings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// All JNI lookups in this class go through this one cached set of members; its class name
		/// must match the Register attribute on the class, or method lookups fail at run time.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/amap/api/maps/UiSettings", typeof (UiSettings));

		//
		// Java documentation:
		//
		//  <summary>Creates a UiSettings object.</summary>
		//
		// Public constructor
		//
		[Register (".ctor", "(Lcom/autonavi/amap/mapcore/interfaces/IUiSettings;)V", "")]
		public unsafe UiSettings (IUiSettings p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means the Java object already exists, so the constructor returns
			// early instead of creating a second Java instance for the same wrapper.
			if (Handle != IntPtr.Zero)
				return;

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null p0 is passed to the Java constructor as a null reference, so the managed side
			// never dereferences it; what Java does with a null IUiSettings is decided on the Java
			// side.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// StartCreateInstance, SetHandle and FinishCreateInstance must stay in this order,
			// because the Java constructor runs in FinishCreateInstance and needs the handle to be
			// set on this wrapper first.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/autonavi/amap/mapcore/interfaces/IUiSettings;)V", GetType (), __args);
			// TransferLocalRef hands the local reference from the creation call to this wrapper,
			// which takes ownership of it, so it must not be deleted separately here.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/autonavi/amap/mapcore/interfaces/IUiSettings;)V", this, __args);
		}


		//
		// Java documentation:
		//
		//  <summary>If true, compass is enabled.</summary>
		//  <returns>If true, compass is enabled.</returns>
		//
		public unsafe bool CompassEnabled {
			[Register ("isCompassEnabled", "()Z", "GetIsCompassEnabledHandler")]
			get {
				// The key is written as method name, a dot, then the JNI signature, and it must
				// match the Java method exactly, because a mismatch is only found at run time when
				// the method cannot be resolved.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isCompassEnabled.()Z", this, null);
			}
			[Register ("setCompassEnabled", "(Z)V", "GetSetCompassEnabled_ZHandler")]
			set {
				// The stackalloc length must equal the number of Java parameters, which is one
				// boolean for every setter in this class.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A C# bool is passed as a JNI boolean, so no conversion is needed.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setCompassEnabled.(Z)V", this, __args);
			}
		}

		//
		// Java documentation:
		//
		//  <summary>If true, scale gesture will be triggered by the center of the Map.</summary>
		//  <returns>If true, scale gesture will be triggered by the center of the Map.</returns>
		//
		// Java documentation:
		//
		//  <summary>Sets whether to allow the scale gestures of the user to be centered on the center
		//  of the map.</summary>
		//  <param name="enabled">If true, scale zoom gestures will be centered where the users gesture
		//  began. Otherwise, gestures will be centered at the map's center</param>
		//
		public unsafe bool GestureScaleByMapCenter {
			[Register ("isGestureScaleByMapCenter", "()Z", "GetIsGestureScaleByMapCenterHandler")]
			get {
				// Per the Java doc, true centres scale gestures on the map centre and false
				// centres them where the user's gesture began.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isGestureScaleByMapCenter.()Z", this, null);
			}
			[Register ("setGestureScaleByMapCenter", "(Z)V", "GetSetGestureScaleByMapCenter_ZHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setGestureScaleByMapCenter.(Z)V", this, __args);
			}
		}

		//
		// Java documentation:
		//
		//  <summary>Returns Whether the switch of the "internal/external map" step button is enabled.</summary>
		//  <returns>Whether the switch of the "internal/external map" step button is enabled.</returns>
		//
		public unsafe bool IndoorSwitchEnabled {
			[Register ("isIndoorSwitchEnabled", "()Z", "GetIsIndoorSwitchEnabledHandler")]
			get {
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isIndoorSwitchEnabled.()Z", this, null);
			}
			[Register ("setIndoorSwitchEnabled", "(Z)V", "GetSetIndoorSwitchEnabled_ZHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setIndoorSwitchEnabled.(Z)V", this, __args);
			}
		}

		public unsafe int LogoPosition {
			[Register ("getLogoPosition", "()I", "GetGetLogoPositionHandler")]
			get {
				// The logo position is an int code that is passed through unchanged; this wrapper
				// has no range check, so any invalid value is left for Java to handle.
				return _members.InstanceMethods.InvokeAbstractInt32Method ("getLogoPosition.()I", this, null);
			}
			[Register ("setLogoPosition", "(I)V", "GetSetLogoPosition_IHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setLogoPosition.(I)V", this, __args);
			}
		}

		//
		// Java documentation:
		//
		//  <summary>Controls whether the my-location upper right corner when the target location
		//  is appropriate button enabled feature.</summary>
		//  <returns>whether the upper right corner of the map for positioning is appropriate target
		//  location is displayed button.</returns>
		//
		public unsafe bool MyLocationButtonEnabled {
			[Register ("isMyLocationButtonEnabled", "()Z", "GetIsMyLocationButtonEnabledHandler")]
			get {
				// This only controls whether the my-location button is shown; it does not turn on
				// location tracking.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isMyLocationButtonEnabled.()Z", this, null);
			}
			[Register ("setMyLocationButtonEnabled", "(Z)V", "GetSetMyLocationButtonEnabled_ZHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setMyLocationButtonEnabled.(Z)V", this, __args);
			}
		}

		//
		// Java documentation:
		//
		//  <summary>If true, rotate consturm by user input gesture.</summary>
		//  <returns>If true, rotate.</returns>
		//
		public unsafe bool RotateGesturesEnabled {
			[Register ("isRotateGesturesEnabled", "()Z", "GetIsRotateGesturesEnabledHandler")]
			get {
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isRotateGesturesEnabled.()Z", this, null);
			}
			[Register ("setRotateGesturesEnabled", "(Z)V", "GetSetRotateGesturesEnabled_ZHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setRotateGesturesEnabled.(Z)V", this, __args);
			}
		}

		//
		// Java documentation:
		//
		//  <summary>Consturm the map scale enable.</summary>
		//  <returns>If true, controls for scale is displayed.</returns>
		//
		public unsafe bool ScaleControlsEnabled {
			[Register ("isScaleControlsEnabled", "()Z", "GetIsScaleControlsEnabledHandler")]
			get {
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isScaleControlsEnabled.()Z", this, null);
			}
			[Register ("setScaleControlsEnabled", "(Z)V", "GetSetScaleControlsEnabled_ZHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setScaleControlsEnabled.(Z)V", this, __args);
			}
		}

		//
		// Java documentation:
		//
		//  <summary>If true, move the map by user input gesture.</summary>
		//  <returns>If true, move the map by user input gesture.</returns>
		//
		// Java documentation:
		//
		//  <summary>Enable the user to drag to move gestures.</summary>
		//  <param name="enabled">If true, drag gesture input to the user enable, users can move the
		//  map.</param>
		//
		public unsafe bool ScrollGesturesEnabled {
			[Register ("isScrollGesturesEnabled", "()Z", "GetIsScrollGesturesEnabledHandler")]
			get {
				// Turning scroll gestures off stops the user from dragging the map, and this
				// setting is independent of the zoom, rotate and tilt flags.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isScrollGesturesEnabled.()Z", this, null);
			}
			[Register ("setScrollGesturesEnabled", "(Z)V", "GetSetScrollGesturesEnabled_ZHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setScrollGesturesEnabled.(Z)V", this, __args);
			}
		}

		//
		// Java documentation:
		//
		//  <summary>If true, allows tilt gestures for user input.</summary>
		//  <returns>If true, allows tilt-scroll gesture for user input.</returns>
		//
		public unsafe bool TiltGesturesEnabled {
			[Register ("isTiltGesturesEnabled", "()Z", "GetIsTiltGesturesEnabledHandler")]
			get {
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isTiltGesturesEnabled.()Z", this, null);
			}
			[Register ("setTiltGesturesEnabled", "(Z)V", "GetSetTiltGesturesEnabled_ZHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setTiltGesturesEnabled.(Z)V", this, __args);
			}
		}

		//
		// Java documentation:
		//
		//  <summary>If true, allows the user can use the map zoom controls +, - to zoom the map.</summary>
		//  <returns>If true, control for zooming is displayed.</returns>
		//
		public unsafe bool ZoomControlsEnabled {
			[Register ("isZoomControlsEnabled", "()Z", "GetIsZoomControlsEnabledHandler")]
			get {
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isZoomControlsEnabled.()Z", this, null);
			}
			[Register ("setZoomControlsEnabled", "(Z)V", "GetSetZoomControlsEnabled_ZHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setZoomControlsEnabled.(Z)V", this, __args);
			}
		}

		//
		// Java documentation:
		//
		//  <summary>If true, zoom gesture will enabled.</summary>
		//  <returns>If true, zoom gesture will enabled.</returns>
		//
		// Java documentation:
		//
		//  <summary>Allow users disabled with zoom gesture.</summary>
		//  <param name="enabled">If true, the zoom gesture input of the user, the user will zoom the
		//  map.</param>
		//
		public unsafe bool ZoomGesturesEnabled {
			[Register ("isZoomGesturesEnabled", "()Z", "GetIsZoomGesturesEnabledHandler")]
			get {
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isZoomGesturesEnabled.()Z", this, null);
			}
			[Register ("setZoomGesturesEnabled", "(Z)V", "GetSetZoomGesturesEnabled_ZHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setZoomGesturesEnabled.(Z)V", this, __args);
			}
		}

		//
		// Java documentation:
		//
		//  <summary>T returns the current zoom controls are displayed location type, upper right, lower
		//  right, lower left or upper left.</summary>
		//  <returns>T returns the current zoom controls are displayed location type.</returns>
		//
		public unsafe int ZoomPosition {
			[Register ("getZoomPosition", "()I", "GetGetZoomPositionHandler")]
			get {
				// Like LogoPosition, this is a raw int code for the corner of the zoom buttons
				// that Java returns as is, with no enum mapping on the managed side.
				return _members.InstanceMethods.InvokeAbstractInt32Method ("getZoomPosition.()I", this, null);
			}
			[Register ("setZoomPosition", "(I)V", "GetSetZoomPosition_IHandler")]
			set {
				// Any int is forwarded, and an unknown code is handled only by the Java
				// implementation.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setZoomPosition.(I)V", this, __args);
			}
		}

		//
		// Java documentation:
		//
		//  <summary>Gets the Logo bit indicates that the position from the left and bottom ratio.
		//   <p>
		//   * <p> Position bit indicates the ratio (x, y), x represents the Logo from the left
		//   ratio (0.0-1.0), y represents the Logo from the bottom ratio (0.0-1.0)
		//   * </p></p></summary>
		//  <returns>ratio</returns>
		//
		[Register ("getLogoMarginRate", "(I)F", "")]
		public unsafe float GetLogoMarginRate (int p0)
		{
			// p0 is forwarded unchanged to choose which ratio to read, and the Java doc gives the
			// result as a ratio from 0.0 to 1.0, for example 0.5 for the middle.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeAbstractSingleMethod ("getLogoMarginRate.(I)F", this, __args);
		}

		//
		// Java documentation:
		//
		//  <summary>Old version of the interface users to support gesture interaction, recommended
		//   <p>
		//   * call setZoomGesturesEnabled (boolean enabled), setScrollGesturesEnabled (boolean
		//   enabled), setRotateGesturesEnabled (boolean enabled), setTiltGesturesEnabled
		//   * (Boolean enabled) Interface.</p></summary>
		//  <param name="enabled">If true, the user using a gesture to the map control operation.</param>
		//
		// Java documentation:
		//
		//  <summary>Sets whether all gestures enabled.</summary>
		//  <param name="enabled">True for gestures enabled, false for all gesture not enabled.</param>
		//  <since version="3.0.0">1</since>
		//
		[Register ("setAllGesturesEnabled", "(Z)V", "")]
		public unsafe void SetAllGesturesEnabled (bool p0)
		{
			// Per the Java doc, one call turns every gesture on or off together; the individual
			// gesture properties are the finer-grained way to set them.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("setAllGesturesEnabled.(Z)V", this, __args);
		}

		//
		// Java documentation:
		//
		//  <summary>Logo display location Offset</summary>
		//  <param name="bottom">Logo location and bottom distance</param>
		//
		[Register ("setLogoBottomMargin", "(I)V", "")]
		public unsafe void SetLogoBottomMargin (int p0)
		{
			// The margin is an int distance passed to Java unchanged; negative values are not
			// rejected here.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setLogoBottomMargin.(I)V", this, __args);
		}

		[Register ("setLogoEnable", "(Z)V", "")]
		protected unsafe void SetLogoEnable (bool p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("setLogoEnable.(Z)V", this, __args);
		}

		[Register ("setLogoLeftMargin", "(I)V", "")]
		public unsafe void SetLogoLeftMargin (int p0)
		{
			// This is the left-side counterpart of SetLogoBottomMargin and forwards its int in the
			// same way.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setLogoLeftMargin.(I)V", this, __args);
		}

		//
		// Java documentation:
		//
		//  <summary>Setting the position of the Logo indicator position ratio.
		//   * <p> Position bit indicates the ratio x, y, x represents</summary>
		//  <param name="x"> Logo from the left ratio (0.0 - 1.0), y position that represents the Logo
		//   * bottom ratio from (0.0 - 1.0).</param>
		//
		[Register ("setLogoMarginRate", "(IF)V", "")]
		public unsafe void SetLogoMarginRate (int p0, float p1)
		{
			// The two slots must follow the (IF) signature: slot 0 holds the int selector and slot
			// 1 holds the float ratio, and swapping them would pass the wrong JNI types.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			// Per the Java doc, p1 is a ratio from 0.0 to 1.0, such as 0.25 for a quarter of the
			// way in; the value is not clamped here.
			__args [1] = new JniArgumentValue (p1);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setLogoMarginRate.(IF)V", this, __args);
		}

		//
		// Java documentation:
		//
		//  <summary>The map zoom gesture trigger sets the location is located in the middle of the
		//  screen.</summary>
		//  <param name="enabled">Gesture zoom map is located in$true: user / false: screen</param>
		//  <since version="4.6.0">null</since>
		//
		[Register ("setZoomInByScreenCenter", "(Z)V", "")]
		public unsafe void SetZoomInByScreenCenter (bool p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// Per the Java doc, true centres zoom gestures on the screen and false centres them
			// where the user's gesture begins.
			_members.InstanceMethods.InvokeAbstractVoidMethod ("setZoomInByScreenCenter.(Z)V", this, __args);
		}
	}
}
