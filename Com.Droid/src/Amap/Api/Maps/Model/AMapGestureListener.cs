using Android.Runtime;

namespace Com.Amap.Api.Maps.Model {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amap.api.maps.model']/interface[@name='AMapGestureListener']"
	[Register ("com/amap/api/maps/model/AMapGestureListener", "", "Com.Amap.Api.Maps.Model.IAMapGestureListenerInvoker")]
	public partial interface IAMapGestureListener : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model']/interface[@name='AMapGestureListener']/method[@name='onDoubleTap' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='float']]"
		[Register ("onDoubleTap", "(FF)V", "GetOnDoubleTap_FFHandler:Com.Amap.Api.Maps.Model.IAMapGestureListenerInvoker, ObtaRel.Droid")]
		void OnDoubleTap (float p0, float p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model']/interface[@name='AMapGestureListener']/method[@name='onDown' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='float']]"
		[Register ("onDown", "(FF)V", "GetOnDown_FFHandler:Com.Amap.Api.Maps.Model.IAMapGestureListenerInvoker, ObtaRel.Droid")]
		void OnDown (float p0, float p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model']/interface[@name='AMapGestureListener']/method[@name='onFling' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='float']]"
		[Register ("onFling", "(FF)V", "GetOnFling_FFHandler:Com.Amap.Api.Maps.Model.IAMapGestureListenerInvoker, ObtaRel.Droid")]
		void OnFling (float p0, float p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model']/interface[@name='AMapGestureListener']/method[@name='onLongPress' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='float']]"
		[Register ("onLongPress", "(FF)V", "GetOnLongPress_FFHandler:Com.Amap.Api.Maps.Model.IAMapGestureListenerInvoker, ObtaRel.Droid")]
		void OnLongPress (float p0, float p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model']/interface[@name='AMapGestureListener']/method[@name='onMapStable' and count(parameter)=0]"
		[Register ("onMapStable", "()V", "GetOnMapStableHandler:Com.Amap.Api.Maps.Model.IAMapGestureListenerInvoker, ObtaRel.Droid")]
		void OnMapStable ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model']/interface[@name='AMapGestureListener']/method[@name='onScroll' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='float']]"
		[Register ("onScroll", "(FF)V", "GetOnScroll_FFHandler:Com.Amap.Api.Maps.Model.IAMapGestureListenerInvoker, ObtaRel.Droid")]
		void OnScroll (float p0, float p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model']/interface[@name='AMapGestureListener']/method[@name='onSingleTap' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='float']]"
		[Register ("onSingleTap", "(FF)V", "GetOnSingleTap_FFHandler:Com.Amap.Api.Maps.Model.IAMapGestureListenerInvoker, ObtaRel.Droid")]
		void OnSingleTap (float p0, float p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model']/interface[@name='AMapGestureListener']/method[@name='onUp' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='float']]"
		[Register ("onUp", "(FF)V", "GetOnUp_FFHandler:Com.Amap.Api.Maps.Model.IAMapGestureListenerInvoker, ObtaRel.Droid")]
		void OnUp (float p0, float p1);

	}
}
