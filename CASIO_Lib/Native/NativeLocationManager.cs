using Xamarin.Forms;

namespace CASIO_Lib.Native
{
    /// <summary>
    /// The platform's location service under LocationManager: whether it is on. A platform subclass
    /// reports its state when created and on each change, from any thread; the reports reach the
    /// library on the main thread.
    /// </summary>
    public abstract class NativeLocationManager
    {
        protected void ReportState(bool aEnabled)
        {
            Device.BeginInvokeOnMainThread(() => LocationManager.Instance.StateChanged(aEnabled ? LocationManagerState.ON : LocationManagerState.OFF));
        }
    }
}
