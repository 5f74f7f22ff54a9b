using Android.Opengl;
using Android.Runtime;

namespace Com.Amap.Api.Maps {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amap.api.maps']/interface[@name='CustomRenderer']"
	[Register ("com/amap/api/maps/CustomRenderer", "", "Com.Amap.Api.Maps.ICustomRendererInvoker")]
	public partial interface ICustomRenderer : GLSurfaceView.IRenderer, IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps']/interface[@name='CustomRenderer']/method[@name='OnMapReferencechanged' and count(parameter)=0]"
		[Register ("OnMapReferencechanged", "()V", "GetOnMapReferencechangedHandler:Com.Amap.Api.Maps.ICustomRendererInvoker, ObtaRel.Droid")]
		void OnMapReferencechanged ();

	}
}
