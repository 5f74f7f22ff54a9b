/*
 * Supplies the Bluetooth-connection guidance page for one watch model: property overrides give the
 * model, the guide title, the message and an analytics screen name built from the model's short
 * name. InitAnimation places a balloon and a guide animation on the root layout. The balloon must
 * be sized first because the animation's x position depends on the balloon's width.
 */
using System.Runtime.CompilerServices;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
	/// <summary>
	/// Bluetooth接続ガイド用ページ(QXR550専用)
	/// </summary>
	internal class BtOnGuidancePageQXR550 : BtOnGuidancePage
	{
        /// <summary>対象モデル</summary>
        private const CASIO_Lib.WatchConstants.WatchModel WATCH_MODEL = CASIO_Lib.WatchConstants.WatchModel.QXR550;


		// 機種専用画面であるため、分析用画面名をモデル名から構築する
		protected override string ScreenNameForAnalytics => ScreenNameResources.sr_bton_guide_new_ + CASIO_Lib.WatchUtils.GetShortModelName(WATCH_MODEL);


        /// <summary>
        ///   基底クラスからの依頼により自身が扱うモデルを返す
        /// </summary>
        /// <returns>自身が扱うモデル</returns>
        protected override CASIO_Lib.WatchConstants.WatchModel WatchModel => WATCH_MODEL;


        /// <summary>
        ///   基底クラスからの依頼によりガイド文に表示するタイトルを返す
        /// </summary>
        /// <returns>ガイド文に表示するタイトル</returns>
        protected override string GuideTitle => AppResources.hold_2_s;


        /// <summary>
        ///   基底クラスからの依頼により QXR550でガイド文に表示するメッセージを返す
        /// </summary>
        /// <returns>QXR550でガイド文に表示するメッセージ</returns>
        protected override string GuideMessage => AppResources.to_connect_the_watch_press_and_hold_r2;


        /// <summary>
        ///   QXR550専用コンストラクタ
        /// </summary>
        /// <param name="aWatch">接続中腕時計</param>
        public BtOnGuidancePageQXR550(CASIO_Lib.IWatch aWatch) : base(aWatch)
		{
		}


        /// <summary>
        ///   ガイド案内アニメーションを初期化する
        /// </summary>
        protected override void InitAnimation()
		{
			// The balloon takes its title and message from the overridden GuideTitle and
			// GuideMessage.
			mBalloonView = new CasioBalloonView
			{
				AutomationId               = "ATBalloonView_Guide",
				Title                      = GuideTitle,
				TitleNonJapaneseFontFamily = GuideTitleNonJapaneseFontFamily,
				Message                    = GuideMessage,
				MessageNonJapaneseFontFamily = GuideMessageNonJapaneseFontFamily,
			};
			// 初期サイズを決定し、その横幅を参照値として配置計算を行う
			mBalloonView.UpdateLayout();

			// 吹き出し
			var balloonY = mWatchTop + mWatchView.BODY_HEIGHT / 2 + 133;		// 腕時計上端 + 腕時計高さの半分 + オフセット
			// The balloon is centred horizontally, with its top 133 below the watch body's centre.
			AbsoluteLayout.SetLayoutFlags(mBalloonView, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(mBalloonView, new Rectangle(0.5, balloonY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			mRootLayout.Children.Add(mBalloonView);

			// ガイドアニメーション
			mAnimConnectGuideView = AnimConnectGuideView.Create(this.WatchModel);
			// The animation's centre lands 18 left of the balloon's right edge; a 375 area, 300
			// balloon and 80 animation give 187.5 + 150 − 40 − 18 = 279.5.
			var animX = App.Model.Navigation.ContentsArea.Width / 2 + mBalloonView.WidthRequest / 2 - mAnimConnectGuideView.WidthRequest / 2 - 18;
			// The animation's width also serves as its vertical extent, placing its centre 64
			// below the watch body's centre.
			var animY = mWatchTop + mWatchView.BODY_HEIGHT / 2 - mAnimConnectGuideView.WidthRequest / 2 + 64;
			AbsoluteLayout.SetLayoutFlags(mAnimConnectGuideView, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mAnimConnectGuideView, new Rectangle(animX, animY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			// Both views are on the layout before StartAnimation receives the balloon to animate
			// with.
			mRootLayout.Children.Add(mAnimConnectGuideView);

			// アニメーション開始
			mAnimConnectGuideView.StartAnimation(mBalloonView);
		}
	}
}
