/*
 * Supplies the QXR500 details for the Bluetooth-on guidance page: the model, the analytics screen
 * name and the guide texts. Its InitAnimation adds a balloon and an animated guide view to
 * mRootLayout, both positioned relative to the watch body.
 */
using CASIO_Lib;

using Xamarin.Forms;

namespace EDIFICE
{
    class BtOnGuidancePageQXR500 : BtOnGuidancePage
    {
        const WatchConstants.WatchModel WATCH_MODEL = WatchConstants.WatchModel.QXR500;

        /// <summary>
        /// The screen name is the shared prefix followed by this model's short name.
        /// </summary>
        protected override string ScreenNameForAnalytics => Resx.ScreenNameResources.sr_bton_guide_new_ + WatchUtils.GetShortModelName(WATCH_MODEL);

        protected override WatchConstants.WatchModel WatchModel => WATCH_MODEL;

        protected override string GuideTitle => Resx.AppResources.hold_2_s;
        protected override string GuideMessage => Resx.AppResources.to_connect_please_push_this_button_on_the_watch;

        public BtOnGuidancePageQXR500(IWatch aWatch) : base(aWatch)
        {
        }

        protected override void InitAnimation()
        {
            mBalloonView = new CasioBalloonView
            {
                AutomationId = "ATBalloonView_Guide",

                Title = GuideTitle,
                TitleNonJapaneseFontFamily = GuideTitleNonJapaneseFontFamily,

                Message = GuideMessage,
                MessageNonJapaneseFontFamily = GuideMessageNonJapaneseFontFamily
            };
            mBalloonView.UpdateLayout();
            // mWatchTop plus half the body height gives the watch body's center, and the balloon
            // is placed 133 below it.
            double balloonViewPosY = mWatchTop + mWatchView.BODY_HEIGHT / 2 + 133;
            AbsoluteLayout.SetLayoutFlags(mBalloonView, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(mBalloonView, new Rectangle(0.5, balloonViewPosY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            mRootLayout.Children.Add(mBalloonView);

            mAnimConnectGuideView = AnimConnectGuideView.Create(WatchModel);
            // Places the guide view's center 18 left of the balloon's right edge, reading the
            // balloon width only after UpdateLayout has run. Example: a width of 375, a balloon of
            // 300 and a view of 55 give 187.5 + 150 - 27.5 - 18 = 292 as the left edge.
            double animConnectGuideViewPosX = App.Model.Navigation.ContentsArea.Width / 2 + mBalloonView.WidthRequest / 2 - mAnimConnectGuideView.WidthRequest / 2 - 9 * 2;
            // The width is used as the height too, which centers a square view 64 below the watch
            // body's center.
            double animConnectGuideViewPosY = mWatchTop + mWatchView.BODY_HEIGHT / 2 - mAnimConnectGuideView.WidthRequest / 2 + 32 * 2;
            AbsoluteLayout.SetLayoutFlags(mAnimConnectGuideView, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(mAnimConnectGuideView, new Rectangle(animConnectGuideViewPosX, animConnectGuideViewPosY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            mRootLayout.Children.Add(mAnimConnectGuideView);

            // Started only after both views have been added to the layout.
            mAnimConnectGuideView.StartAnimation(mBalloonView);
        }
    }
}
