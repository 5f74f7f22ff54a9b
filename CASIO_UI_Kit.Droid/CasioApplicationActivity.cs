using Android.App;
using Android.OS;

namespace CASIO_UI_Kit.Droid
{
    /// <summary>
    /// The kit's tie to the app's main activity: the activity and the holder of the bundle the
    /// activity was created with, kept until Destroy.
    /// </summary>
    public class CasioApplicationActivity
    {
        /// <summary>
        /// Gives the bundle the activity was last created with (null on a fresh start).
        /// </summary>
        public interface IBundleHolder
        {
            Bundle Bundle { get; }
        }

        private Activity mActivity;

        public CasioApplicationActivity(Activity activity)
        {
            mActivity = activity;
        }

        public IBundleHolder BundleHolder { get; set; }

        /// <summary>
        /// Drops the activity and the bundle holder; called from the activity's OnDestroy.
        /// </summary>
        public void Destroy()
        {
            mActivity = null;
            BundleHolder = null;
        }
    }
}
