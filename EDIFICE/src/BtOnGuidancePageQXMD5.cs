/*
 * Gives the base guidance page the QXMD5 model, a guide title and message, and an analytics screen
 * name. That name joins a resource prefix with the short model name. InitAnimation builds a
 * balloon holding the title and message and places it relative to the watch body's center, along
 * with an animated connect guide. It adds both to mRootLayout, then starts the guide's animation
 * with the balloon.
 */
using CASIO_Lib;
using Xamarin.Forms;

namespace EDIFICE
{
    class BtOnGuidancePageQXMD5 : BtOnGuidancePage
    {
        const WatchConstants.WatchModel WATCH_MODEL = WatchConstants.WatchModel.QXMD5;

        protected override string ScreenNameForAnalytics => EDIFICE.Resx.ScreenNameResources.sr_bton_guide_new_ + WatchUtils.GetShortModelName(WATCH_MODEL);
        protected override WatchConstants.WatchModel WatchModel => WATCH_MODEL;
        protected override string GuideTitle => EDIFICE.Resx.AppResources.hold_2_s;
        protected override string GuideMessage => EDIFICE.Resx.AppResources.to_connect_the_watch_press_and_hold_r2;

        public BtOnGuidancePageQXMD5(IWatch aWatch) : base(aWatch) { }

        protected override void InitAnimation() {
            // BalloonView
            mBalloonView = new CasioBalloonView {
                AutomationId = "ATBalloonView_Guide",
                Title = GuideTitle,
                TitleNonJapaneseFontFamily = GuideTitleNonJapaneseFontFamily,
                Message = GuideMessage,
                MessageNonJapaneseFontFamily = GuideMessageNonJapaneseFontFamily
            };
            // Runs before the balloon's WidthRequest is read below to place the guide.
            mBalloonView.UpdateLayout();
            // The balloon's top sits 24 + 109 = 133 below the watch body's vertical center.
            var vBalloonY = mWatchTop + mWatchView.BODY_HEIGHT / 2 + 24 + 109;
            AbsoluteLayout.SetLayoutFlags(mBalloonView, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(mBalloonView, new Rectangle(0.5, vBalloonY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            mRootLayout.Children.Add(mBalloonView);

            // AnimConnectGuideView
            mAnimConnectGuideView = AnimConnectGuideView.Create(WatchModel);
            // Puts the guide's center 18 left of the balloon's right edge. For example, width 375,
            // balloon 300 and guide 60 give 187.5 + 150 - 30 - 18 = 289.5.
            var vConnectGuideViewX = App.Model.Navigation.ContentsArea.Width / 2 + mBalloonView.WidthRequest / 2 - mAnimConnectGuideView.WidthRequest / 2 - 18;
            // Uses WidthRequest as the height, so a square guide is centered 64 below the watch
            // body's center.
            var vConnectGuideViewY = mWatchTop + mWatchView.BODY_HEIGHT / 2 - mAnimConnectGuideView.WidthRequest / 2 + (64);
            AbsoluteLayout.SetLayoutFlags(mAnimConnectGuideView, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(mAnimConnectGuideView, new Rectangle(vConnectGuideViewX, vConnectGuideViewY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            // Added after the balloon, so the guide draws over it.
            mRootLayout.Children.Add(mAnimConnectGuideView);

            mAnimConnectGuideView.StartAnimation(mBalloonView);
        }
    }
}
