/*
 * Shows a connection icon whose centre sits on the top edge of the view, with a thin vertical line
 * below it, and animates both in one named animation. First the icon scales and fades in, then the
 * line grows downward, and an optional caller-supplied view fades in last. StartAnimation uses the
 * images created in Initialize, so it must run after Initialize. AbortAnimation cancels by the
 * same handle name that StartAnimation commits under.
 */
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
    internal sealed class AnimConnectGuideViewQXMD1 : AnimConnectGuideView
    {
        private CasioImage mConnect;
        private CasioAnimatableImage mPopLine;

        private const double BALLOON_WIDTH  = 55d;
        private const double BALLOON_HEIGHT = 55d;
        private const double POPLINE_WIDTH  = 4d;
        private const double POPLINE_HEIGHT = 135d;

        public AnimConnectGuideViewQXMD1() : base(BALLOON_WIDTH, POPLINE_HEIGHT)
        {
        }

		private const uint ANIM_MAX_TIME = 1500;
        private static string ANIMATION_HANDLE = "ANIMATION_CONNECT_VIEW";

        private const double mOffsetX = 11d;
        private double mBalloonX;
        private double mBalloonY;

        protected override void Initialize()
        {
            CasioTheme theme = App.Model.AppTheme();
            // X is 5.5 + 11 = 16.5. Y is -27.5, which is half of the 55-unit icon height, so the
            // icon's centre lands on y = 0, where the line begins.
            mBalloonX = 5.5 + mOffsetX;
            mBalloonY = -27.5;

            mConnect = new CasioImage()
            {
                Source = "cmn_figure_attention_connect"
            };
            AbsoluteLayout.SetLayoutFlags(mConnect, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(mConnect, new Rectangle( mBalloonX, mBalloonY, BALLOON_WIDTH, BALLOON_HEIGHT));
            Children.Add(mConnect);

            mPopLine = new CasioAnimatableImage(POPLINE_WIDTH, POPLINE_HEIGHT)
            {
                Source = "cmn_figure_attention_disconnect",
            };
            AbsoluteLayout.SetLayoutFlags(mPopLine, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(mPopLine, new Rectangle(0d, 0d, POPLINE_WIDTH, POPLINE_HEIGHT));
            Children.Add(mPopLine);
        }

        public override void StartAnimation( View aBalloon )
        {
            Animation animation = new Animation();

            // Both images start invisible so nothing shows before their own steps begin.
            mConnect.Opacity = 0;
            mPopLine.Opacity = 0;

            System.Action<double> action1 = (double v) => { mConnect.Scale = v; };
            // Scales the icon from 0.9 up to 1 with a cubic ease-out, alongside a linear fade from
            // 0 to 1 in the next step.
            animation.AddAnimation(action1, ANIM_MAX_TIME, 100, 200, 0.9, 1, Easing.CubicOut);

            System.Action<double> action2 = (double v) => { mConnect.Opacity = v; };
            animation.AddAnimation(action2, ANIM_MAX_TIME, 100, 200, 0, 1, Easing.Linear);

            // This centres the 4-unit line under the 55-unit icon: 16.5 + 27.5 - 2 = 42.
            var lineX = mBalloonX + ( BALLOON_WIDTH / 2 ) - ( POPLINE_WIDTH / 2 );
            System.Action<double> action3 = (double v) => {
                // Each tick re-applies the bounds, and the height runs from 0.1 to 1 of 135, that
                // is, from 13.5 to 135 units.
                AbsoluteLayout.SetLayoutFlags(mPopLine, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(mPopLine, new Rectangle(lineX, 0, POPLINE_WIDTH, POPLINE_HEIGHT * v));
            };
            animation.AddAnimation(action3, ANIM_MAX_TIME, 300, 400, 0.1, 1, Easing.CubicOut);

            System.Action<double> action4 = (double v) => { mPopLine.Opacity = v; };
            // A constant 1 keeps the line fully visible for the whole step in which it grows.
            animation.AddAnimation(action4, ANIM_MAX_TIME, 300, 400, 1, 1, Easing.Linear);

            // With a null balloon, no fade step is added and the caller's view is left untouched.
            // Otherwise it is hidden at once and then faded in.
            if (aBalloon != null)
            {
                aBalloon.Opacity = 0;
                System.Action<double> action5 = (double v) => { aBalloon.Opacity = v; };
                animation.AddAnimation(action5, ANIM_MAX_TIME, 500, 400, 0, 1, Easing.Linear);
            }

            // Frames run every 20 ms over 1500 ms, under a fixed name on this view.
            animation.Commit(
                owner: this,
                name: ANIMATION_HANDLE,
                rate: 20,
                length: ANIM_MAX_TIME
            );
        }

        public override void AbortAnimation()
        {
            this.AbortAnimation(ANIMATION_HANDLE);
        }
    }
}
