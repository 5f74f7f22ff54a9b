using Android.Locations;
using Android.Runtime;

namespace Com.Amap.Api.Maps {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amap.api.maps']/interface[@name='LocationSource']"
	[Register ("com/amap/api/maps/LocationSource", "", "Com.Amap.Api.Maps.ILocationSourceInvoker")]
	public partial interface ILocationSource : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps']/interface[@name='LocationSource']/method[@name='activate' and count(parameter)=1 and parameter[1][@type='com.amap.api.maps.LocationSource.OnLocationChangedListener']]"
		[Register ("activate", "(Lcom/amap/api/maps/LocationSource$OnLocationChangedListener;)V", "GetActivate_Lcom_amap_api_maps_LocationSource_OnLocationChangedListener_Handler:Com.Amap.Api.Maps.ILocationSourceInvoker, ObtaRel.Droid")]
		void Activate (global::Com.Amap.Api.Maps.ILocationSourceOnLocationChangedListener p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps']/interface[@name='LocationSource']/method[@name='deactivate' and count(parameter)=0]"
		[Register ("deactivate", "()V", "GetDeactivateHandler:Com.Amap.Api.Maps.ILocationSourceInvoker, ObtaRel.Droid")]
		void Deactivate ();

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amap.api.maps']/interface[@name='LocationSource.OnLocationChangedListener']"
	[Register ("com/amap/api/maps/LocationSource$OnLocationChangedListener", "", "Com.Amap.Api.Maps.ILocationSourceOnLocationChangedListenerInvoker")]
	public partial interface ILocationSourceOnLocationChangedListener : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps']/interface[@name='LocationSource.OnLocationChangedListener']/method[@name='onLocationChanged' and count(parameter)=1 and parameter[1][@type='android.location.Location']]"
		[Register ("onLocationChanged", "(Landroid/location/Location;)V", "GetOnLocationChanged_Landroid_location_Location_Handler:Com.Amap.Api.Maps.ILocationSourceOnLocationChangedListenerInvoker, ObtaRel.Droid")]
		void OnLocationChanged (global::Android.Locations.Location p0);

	}
}
