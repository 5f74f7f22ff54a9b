/*
 * Supplies QXR510-specific content to the Bluetooth pairing guidance page: the analytics screen
 * name, the model, the guide title and message, and the animation layout. InitAnimation adds a
 * guidance balloon and a connection animation to the base class's root layout. Both are positioned
 * relative to the watch view's vertical centre, taken from mWatchTop and the body height, and the
 * animation is then started against the balloon.
 */
using System;
using CASIO_Lib;
using static CASIO_Lib.WatchConstants;
using CasioEventLogger.Model;
using CasioEventLogger;
using Xamarin.Forms;
using CASIO_UI_Kit;
using Xamarin.Forms.PlatformConfiguration;
using EDIFICE.Resx;

namespace EDIFICE
{
    /// <summary>
    /// Bluetoothペアリング案内画面
    /// 特定の時計専用の処理
    /// </summary>
    internal class BtOnGuidancePageQXR510 : BtOnGuidancePage
    {
        private const WatchModel WATCH_MODEL = WatchModel.QXR510;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BtOnGuidancePageQXR510(IWatch aWatch)
            : base(aWatch)
        {
        }

        /// <summary>
        /// アナリティクス用スクリーンネーム
        /// </summary>
        protected override String ScreenNameForAnalytics
        {
            // Screen name is the shared prefix followed by the watch's short model name.
            get { return ScreenNameResources.sr_bton_guide_new_ + WatchUtils.GetShortModelName(WATCH_MODEL); }
        }

        /// <summary>
        /// コントロールセンターガイダンスの対象となる時計
        /// </summary>
        protected override WatchModel WatchModel
        {
            get { return WATCH_MODEL; }
        }

        /// <summary>
        /// 案内表示タイトル
        /// </summary>
        protected override String GuideTitle
        {   
            get { return AppResources.hold_2_s; }
        }

        /// <summary>
        /// 案内表示メッセージ
        /// </summary>
        protected override String GuideMessage
        {   
            get { return AppResources.to_connect_please_push_this_button_on_the_watch; }
        }


        //--------------------------------------------------------------------------------
        // アニメーションの構築

        /// <summary>
        /// アニメーションの構築（時計モデル固有の処理）
        /// </summary>
        protected override void InitAnimation()
        {
            //--------------------------------------------------------------------------------
            // ガイダンス吹き出し
            mBalloonView = new CasioBalloonView()
            {
                AutomationId = "ATBalloonView_Guide",
                Title = GuideTitle,
                TitleNonJapaneseFontFamily = GuideTitleNonJapaneseFontFamily,
                Message = GuideMessage,
                MessageNonJapaneseFontFamily = GuideMessageNonJapaneseFontFamily,
            };
            // Called before the balloon's WidthRequest is read below to place the animation.
            mBalloonView.UpdateLayout();
            // Places the balloon's top edge 133 points below the watch body's vertical centre,
            // centred horizontally.
            var vBalloonY = mWatchTop + mWatchView.BODY_HEIGHT / 2 + 133;
            AbsoluteLayout.SetLayoutFlags(mBalloonView, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(mBalloonView, new Rectangle(0.5, vBalloonY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            mRootLayout.Children.Add(mBalloonView);

            mAnimConnectGuideView = AnimConnectGuideView.Create(WatchModel);
            // The balloon is centred at half the content width, so this puts the animation's
            // centre 25 points left of the balloon's right edge.
            var vAnimX = App.Model.Navigation.ContentsArea.Width / 2
                + mBalloonView.WidthRequest / 2 - mAnimConnectGuideView.WidthRequest / 2 - 25;
            // Uses half the animation's width as its vertical offset, so the animation's top edge
            // sits 64 points below the watch centre minus that half-width.
            var vAnimY = mWatchTop + mWatchView.BODY_HEIGHT / 2 - mAnimConnectGuideView.WidthRequest / 2 + 64;
            AbsoluteLayout.SetLayoutFlags(mAnimConnectGuideView, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(mAnimConnectGuideView, new Rectangle(vAnimX, vAnimY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            mRootLayout.Children.Add(mAnimConnectGuideView);

            // Both views are added to the root layout before the animation starts, and the balloon
            // is passed to the animation when it starts.
            mAnimConnectGuideView.StartAnimation(mBalloonView);
        }
    }
}
