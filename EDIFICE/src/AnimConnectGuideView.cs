/*
 * Draws a circle image with a dotted line below it and animates both in on one 1500 ms timeline,
 * optionally fading in a balloon view the caller passes. Create picks a subclass per watch model.
 * The base constructor calls the virtual Initialize, which builds the two images that
 * StartAnimation then drives.
 */
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
	abstract class AnimConnectGuideView : AbsoluteLayout
	{
		private const double TARGET_SIZE = 55;
		private const double POPLINE_WIDTH = 4;
		private const double POPLINE_HEIGHT = 135;

		private const string ANIMATION_HANDLE = "ANIMATION_CONNECT_VIEW";
		private const uint ANIM_MAX_TIME = 1500;

		private CasioImage mConnect;
		private CasioAnimatableImage mPopLine;

		protected AnimConnectGuideView(double aWidth, double aHeight)
		{
			WidthRequest = aWidth;
			HeightRequest = aHeight;

			Initialize();
		}

		/// <summary>
		/// EQWM61 shares the QXMD5 view, EQWB51 shares the QXR500 view, and any other model falls
		/// back to QXMD1.
		/// </summary>
		public static AnimConnectGuideView Create(WatchConstants.WatchModel aWatchModel)
		{
			switch (aWatchModel)
			{
				case WatchConstants.WatchModel.QXMD1:
					return new AnimConnectGuideViewQXMD1();
				case WatchConstants.WatchModel.QXN900:
					return new AnimConnectGuideViewQXN900();
				case WatchConstants.WatchModel.QXMD5:
				case WatchConstants.WatchModel.EQWM61:
					return new AnimConnectGuideViewQXMD5();
				case WatchConstants.WatchModel.QXR500:
				case WatchConstants.WatchModel.EQWB51:
					return new AnimConnectGuideViewQXR500();
				default:
					return new AnimConnectGuideViewQXMD1();
			}
		}


		protected virtual void Initialize()
		{
			// 丸の部分.
			mConnect = new CasioImage { Source = "cmn_figure_attention_connect" };
			SetLayoutFlags(mConnect, AbsoluteLayoutFlags.XProportional);
			SetLayoutBounds(mConnect, new Rectangle(0.5, 0, TARGET_SIZE, TARGET_SIZE));
			Children.Add(mConnect);

			// 点線の部分.
			mPopLine = new CasioAnimatableImage(POPLINE_WIDTH, POPLINE_HEIGHT) { Source = "cmn_figure_attention_disconnect" };
			SetLayoutFlags(mPopLine, AbsoluteLayoutFlags.XProportional);
			// The line's top is at y = 27.5 − 2 = 25.5, so it begins inside the circle.
			SetLayoutBounds(mPopLine, new Rectangle(0.5, TARGET_SIZE / 2 - POPLINE_WIDTH / 2, POPLINE_WIDTH, POPLINE_HEIGHT));
			Children.Add(mPopLine);
		}

		public virtual void StartAnimation(View aBalloon)
		{
			Animation animation = new Animation();
			// Zeroed first so nothing shows before the first sub-animation starts at 100 ms.
			mConnect.Opacity = 0;
			mPopLine.Opacity = 0;

			AnimUtils.AddAnimation(animation, v => mConnect.Scale = v,
				ANIM_MAX_TIME, 100, 200, 0.9, 1, Easing.CubicOut);
			AnimUtils.AddAnimation(animation, v => mConnect.Opacity = v,
				ANIM_MAX_TIME, 100, 200, 0, 1, Easing.Linear);

			// This clip height lets the line reach the view's bottom from its top at 25.5.
			// HeightRequest 200 gives 174.5, revealed from 17.45 up to 174.5 over 300–700 ms.
			double maxH = HeightRequest - TARGET_SIZE / 2 + POPLINE_WIDTH / 2;
			AnimUtils.AddAnimation(animation, v => mPopLine.ClippingRect = new Rectangle(0, 0, POPLINE_WIDTH, v),
				ANIM_MAX_TIME, 300, 400, 0.1 * maxH, maxH, Easing.CubicOut);
			AnimUtils.AddAnimation(animation, v => mPopLine.Opacity = v,
				ANIM_MAX_TIME, 300, 400, 0, 1, Easing.Linear);

			if (aBalloon != null)
			{
				aBalloon.Opacity = 0;
				AnimUtils.AddAnimation(animation, v => aBalloon.Opacity = v,
					ANIM_MAX_TIME, 500, 400, 0, 1, Easing.Linear);
			}

			// Ticks every 20 ms for 1500 ms under ANIMATION_HANDLE, the name AbortAnimation
			// cancels.
			animation.Commit(this, ANIMATION_HANDLE, 20, ANIM_MAX_TIME);
		}

		public virtual void AbortAnimation()
		{
			this.AbortAnimation(ANIMATION_HANDLE);
		}
	}
}
