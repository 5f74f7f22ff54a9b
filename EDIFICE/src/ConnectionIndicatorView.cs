/*
 * Navigation-bar icon that shows watch connection state with two stacked images: a base that
 * switches between connected and unconnected art, and a blink layer on top that is visible only
 * while connected. StartAnimationIfNecessary runs a repeating 4-second fade of the blink layer
 * while connected; StopAnimation ends it and restores full opacity.
 */
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    internal class ConnectionIndicatorView : CasioNavigationBarButton
    {
        private const string ANIMATION_HANDLE = "ANIMATION_CONNECT_INDICATOR";
        private const uint ANIMATION_DURATION = 4000;

        private const double ICON_SIZE = 45;

        private CasioImage mBase;
        private CasioImage mBlink;

        /// <summary>
        /// Read by the animation's repeat callback; the loop continues only while this is true.
        /// </summary>
        private bool mRepeat = false;

        private bool mIsConnected = false;

        internal bool IsConnected
        {
            get
            {
                return mIsConnected;
            }

            set
            {
                // Equal values are ignored, so images are reassigned only on an actual change.
                if (value != mIsConnected)
                {
                    mIsConnected = value;
                    if (mIsConnected)
                    {
                        mBase.Source = "cmn_cell_icon_watch_connected";
                        mBlink.IsVisible = true;
                        mBlink.Opacity = 1;
                    }
                    else
                    {
                        mBase.Source = "cmn_cell_icon_watch_noconnected";
                        mBlink.IsVisible = false;
                    }
                }
            }
        }

        public ConnectionIndicatorView()
        {
            mBase = new CasioImage();
            AbsoluteLayout.SetLayoutFlags(mBase, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(mBase, new Rectangle(0, 0, ICON_SIZE, ICON_SIZE));

            mBlink = new CasioImage() { Source = "cmn_cell_icon_watch_connectedanime" };
            AbsoluteLayout.SetLayoutFlags(mBlink, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(mBlink, new Rectangle(0, 0, ICON_SIZE, ICON_SIZE));

            Children.Add(mBase);
            Children.Add(mBlink);

            // The field starts false, so setting true here passes the change check and assigns the
            // base image; setting false would change nothing and leave the base image without a
            // source.
            IsConnected = true;
        }

        internal void StartAnimationIfNecessary()
        {
            // Aborting first keeps repeated calls from stacking parallel animations.
            this.AbortAnimation(ANIMATION_HANDLE);

            if (mIsConnected)
            {
                mRepeat = true;

                // The value runs linearly from -1 to 1, and its absolute value fades opacity from
                // 1 to 0 and back to 1; at -0.5 the opacity is 0.5.
                Animation aAnimation = new Animation((double v) => {
                    mBlink.Opacity = System.Math.Abs(v);
                },
                -1.0, 1.0, Easing.Linear);

                // Ticks every 16 ms over 4000 ms and restarts while mRepeat remains true.
                aAnimation.Commit(this, ANIMATION_HANDLE, 16, ANIMATION_DURATION, Easing.Linear, null, () => { return mRepeat; });
            }
        }

        internal void StopAnimation()
        {
            // Acts only after a started animation, so calls while idle leave the opacity
            // untouched.
            if (mRepeat)
            {
                mRepeat = false;
                this.AbortAnimation(ANIMATION_HANDLE);
                mBlink.Opacity = 1;
            }
        }
    }
}
