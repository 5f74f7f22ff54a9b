using Android.Runtime;

namespace Com.Amap.Api.Location {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amap.api.location']/interface[@name='APSServiceBase']"
	[Register ("com/amap/api/location/APSServiceBase", "", "Com.Amap.Api.Location.IAPSServiceBaseInvoker")]
	public partial interface IAPSServiceBase : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.location']/interface[@name='APSServiceBase']/method[@name='onBind' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
		[Register ("onBind", "(Landroid/content/Intent;)Landroid/os/IBinder;", "GetOnBind_Landroid_content_Intent_Handler:Com.Amap.Api.Location.IAPSServiceBaseInvoker, ObtaRel.Droid")]
		global::Android.OS.IBinder OnBind (global::Android.Content.Intent p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.location']/interface[@name='APSServiceBase']/method[@name='onCreate' and count(parameter)=0]"
		[Register ("onCreate", "()V", "GetOnCreateHandler:Com.Amap.Api.Location.IAPSServiceBaseInvoker, ObtaRel.Droid")]
		void OnCreate ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.location']/interface[@name='APSServiceBase']/method[@name='onDestroy' and count(parameter)=0]"
		[Register ("onDestroy", "()V", "GetOnDestroyHandler:Com.Amap.Api.Location.IAPSServiceBaseInvoker, ObtaRel.Droid")]
		void OnDestroy ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.location']/interface[@name='APSServiceBase']/method[@name='onStartCommand' and count(parameter)=3 and parameter[1][@type='android.content.Intent'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("onStartCommand", "(Landroid/content/Intent;II)I", "GetOnStartCommand_Landroid_content_Intent_IIHandler:Com.Amap.Api.Location.IAPSServiceBaseInvoker, ObtaRel.Droid")]
		int OnStartCommand (global::Android.Content.Intent p0, int p1, int p2);

	}
}
