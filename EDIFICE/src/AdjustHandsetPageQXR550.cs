/*
 * Builds the hand-adjustment screen for one watch model: HandTupleAt answers per-hand lookups from
 * a fixed nine-entry table indexed 0 to 8, so any other index throws IndexOutOfRangeException, and
 * MakeDefaultView assembles every control into one AbsoluteLayout. All vertical positions derive
 * from aReferenceY, with the watch, guide image and both button rows arranged around it and the
 * back/fore band, description and send button anchored to the bottom. The fields assigned here
 * (mWatchView, mTouchUpper, mBackFore, mSendButton and the rest) are what the wired click and
 * press handlers work with. The back/fore band, description label and send button start hidden,
 * and nothing in this method shows them.
 */
using System.Runtime.CompilerServices;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
	/// <summary>
	/// QXR550用ハンドセット調整ページ
	/// </summary>
	internal class AdjustHandsetPageQXR550 : AdjustHandsetPage
	{
        /// <summary>対象モデル</summary>
        private const CASIO_Lib.WatchConstants.WatchModel WATCH_MODEL = CASIO_Lib.WatchConstants.WatchModel.QXR550;


        /// <summary>
        ///   針に対応したHandTupleを返す
        /// </summary>
        /// <remarks>
        ///   基底クラスからの依頼により針のインデックスに対応するHandTupleを返す。
        /// </remarks>
        /// <param name="aIndex">針のインデックス(0～8: 針1～針9)</param>
        /// <returns>針に対応したHandTuple</returns>
        protected override HandTuple HandTupleAt(int aIndex) => mHandTable[aIndex];

        /// <summary>VIEW構築テーブル</summary>
        /// <remarks>
        ///   針1～針9に対応するHandTupleのテーブル(針7は使用しない)
        /// </remarks>
        private readonly HandTuple[] mHandTable =
		{	new HandTuple(AppResources.hands_1_2_6, CASIO_Lib.HandType.HomeTimeHour12,  WatchView.WatchMode.AdjustHand_Execute_Hand1_2_6),
			new HandTuple(AppResources.hands_1_2_6, CASIO_Lib.HandType.HomeTimeMinute,WatchView.WatchMode.AdjustHand_Execute_Hand1_2_6),
			new HandTuple(AppResources.hands_3_4_5, CASIO_Lib.HandType.WorldTimeHour12,  WatchView.WatchMode.AdjustHand_Execute_Hand3_4_5),
			new HandTuple(AppResources.hands_3_4_5, CASIO_Lib.HandType.WorldTimeMinute,WatchView.WatchMode.AdjustHand_Execute_Hand3_4_5),
			new HandTuple(AppResources.hands_3_4_5, CASIO_Lib.HandType.HandSubSec,    WatchView.WatchMode.AdjustHand_Execute_Hand3_4_5),
			new HandTuple(AppResources.hands_1_2_6, CASIO_Lib.HandType.HomeTimeSecond,    WatchView.WatchMode.AdjustHand_Execute_Hand1_2_6),
			new HandTuple("",                       CASIO_Lib.HandType.None,       WatchView.WatchMode.AdjustHand_Execute_Hand7    ),
			new HandTuple(AppResources.hands_8_9,   CASIO_Lib.HandType.HandMeasure,WatchView.WatchMode.AdjustHand_Execute_Hand8    ),
			new HandTuple(AppResources.hands_8_9,   CASIO_Lib.HandType.HandProcess,WatchView.WatchMode.AdjustHand_Execute_Hand9    ),
		};


        /// <summary>
        ///   初期の針部位に表示するVIEW
        /// </summary>
        /// <param name="aReferenceY"></param>
        /// <returns>初期の針部位に表示するVIEW</returns>
        protected override AbsoluteLayout MakeDefaultView(double aReferenceY)
		{
			// 文言のラベル幅
			var labelWidth = App.Model.Navigation.ContentsArea.Width - 15 - 15;
			// The theme is only read for the send button's background and text colours further
			// down.
			var theme      = App.Model.AppTheme();

			// ナビゲーションコントロールに表示するコンポーネントを生成
			mWatchView = WatchView.Create(WATCH_MODEL, WatchView.WatchMode.AdjustHand);
			// XProportional with an X of 0.5 centres the watch horizontally, while Y stays an
			// absolute coordinate.
			AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);
			// Subtracting half the body height centres the watch body on the reference line; for
			// example, aReferenceY 400 and BODY_HEIGHT 300 give a top of 250.
			var watchY = aReferenceY - mWatchView.BODY_HEIGHT / 2;
			AbsoluteLayout.SetLayoutBounds(mWatchView, new Rectangle(0.5, watchY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

			// ガイド画像
			mGuideImage = new CasioImage()
			{
				WidthRequest  = 235,                // ガイド画像幅
				HeightRequest = 260,                // ガイド画像高さ
				Source        = "qx_r550_zure_line",
			};
			AbsoluteLayout.SetLayoutFlags(mGuideImage, AbsoluteLayoutFlags.XProportional);
			// 130 is half the 260 guide image height, so the image is centred on the reference
			// line too; aReferenceY 400 puts its top at 270.
			var imgY = aReferenceY - 130;
			AbsoluteLayout.SetLayoutBounds(mGuideImage, new Rectangle(0.5, imgY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

			// ボタン 1～5
			var uCtrl1 = new CasioImageButton
			{
				AutomationId          = "ATButton_Touch1",
				VerticalOptions       = LayoutOptions.Center,
				WidthRequest          = 42,
				HeightRequest         = 42,
				Source                = "cmn_zure_btn1",
			};
			// Each of the nine buttons has its own handler, and its position in its StackLayout
			// fixes its left-to-right place on screen.
			uCtrl1.Clicked          += this.Touch1Icon_Clicked;

			var uCtrl2 = new CasioImageButton
			{
				AutomationId    = "ATButton_Touch2",
				VerticalOptions = LayoutOptions.Center,
				WidthRequest    = 42,
				HeightRequest   = 42,
				Source          = "cmn_zure_btn2",
			};
			uCtrl2.Clicked   += this.Touch2Icon_Clicked;

			var uCtrl3 = new CasioImageButton
			{
				AutomationId    = "ATButton_Touch3",
				VerticalOptions = LayoutOptions.Center,
				WidthRequest    = 42,
				HeightRequest   = 42,
				Source          = "cmn_zure_btn3",
			};
			uCtrl3.Clicked   += this.Touch3Icon_Clicked;

			var uCtrl4 = new CasioImageButton
			{
				AutomationId    = "ATButton_Touch4",
				VerticalOptions = LayoutOptions.Center,
				WidthRequest    = 42,
				HeightRequest   = 42,
				Source          = "cmn_zure_btn4",
			};
			uCtrl4.Clicked   += this.Touch4Icon_Clicked;

			var uCtrl5 = new CasioImageButton
			{
				AutomationId    = "ATButton_Touch5",
				VerticalOptions = LayoutOptions.Center,
				WidthRequest    = 42,
				HeightRequest   = 42,
				Source          = "cmn_zure_btn5",
			};
			uCtrl5.Clicked   += this.Touch5Icon_Clicked;

			// ボタン 1～5を水平に配置するレイアウト
			mTouchUpper = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Spacing     = 15.0,
				Children    = { uCtrl1, uCtrl2, uCtrl3, uCtrl4, uCtrl5, },
			};
			// Both rows come out 270 wide, 5 × 42 + 4 × 15 here and 4 × 42 + 3 × 34 below, so the
			// centred rows line up at both ends.
			AbsoluteLayout.SetLayoutFlags(mTouchUpper, AbsoluteLayoutFlags.XProportional);
			// The row's top sits 170 above the reference, so its 42-high buttons end 128 above it;
			// aReferenceY 400 gives a top of 230.
			var upperY = aReferenceY - 128 - 42;	// TOUCHボタンの引出し量 - 時刻修正ボタン高さ
			AbsoluteLayout.SetLayoutBounds(mTouchUpper, new Rectangle(0.5, upperY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

			// ボタン 6～9
			var lCtrl6 = new CasioImageButton
			{
				AutomationId          = "ATButton_Touch6",
				VerticalOptions       = LayoutOptions.Center,
				WidthRequest          = 42,
				HeightRequest         = 42,
				Source                = "cmn_zure_btn6",
			};
			lCtrl6.Clicked         += this.Touch6Icon_Clicked;

			var lCtrl7 = new CasioImageButton
			{
				AutomationId          = "ATButton_Touch7",
				VerticalOptions       = LayoutOptions.Center,
				WidthRequest          = 42,
				HeightRequest         = 42,
				Source                = "cmn_zure_btn7",
			};
			lCtrl7.Clicked         += this.Touch7Icon_Clicked;

			var lCtrl8 = new CasioImageButton
			{
				AutomationId          = "ATButton_Touch8",
				VerticalOptions       = LayoutOptions.Center,
				WidthRequest          = 42,
				HeightRequest         = 42,
				Source                = "cmn_zure_btn8",
			};
			lCtrl8.Clicked         += this.Touch8Icon_Clicked;

			var lCtrl9 = new CasioImageButton
			{
				AutomationId          = "ATButton_Touch9",
				VerticalOptions       = LayoutOptions.Center,
				WidthRequest          = 42,
				HeightRequest         = 42,
				Source                = "cmn_zure_btn9",
			};
			lCtrl9.Clicked         += this.Touch9Icon_Clicked;

			// ボタン 6～9を水平に配置するレイアウト
			mTouchLower = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Spacing     = 34.0,
				Children    = { lCtrl6, lCtrl7, lCtrl8, lCtrl9 },
			};
			AbsoluteLayout.SetLayoutFlags(mTouchLower, AbsoluteLayoutFlags.XProportional);
			// The lower row starts 128 below the reference, mirroring the upper row's bottom edge,
			// which ends 128 above it.
			var lowerY = aReferenceY + 128;         // 基準位置Y + TOUCHボタンの引出し量
			AbsoluteLayout.SetLayoutBounds(mTouchLower, new Rectangle(0.5, lowerY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

			// 背面画像左
			mBackButton = new CasioImageButton
			{
				AutomationId         = "ATButton_Back",
				VerticalOptions      = LayoutOptions.Center,
				WidthRequest         = 42,
				HeightRequest        = 42,
				ButtonClickDisablePeriod = 0, // 連続操作を抑止しない
			};
			// A press goes to the direction-specific Down handler, while the release arrives as
			// Clicked, which both buttons route to the shared BackForeButton_Up.
			mBackButton.Down        += this.BackButton_Down;
			mBackButton.Clicked     += this.BackForeButton_Up;
			// 背面画像右
			mForeButton = new CasioImageButton
			{
				AutomationId         = "ATButton_Fore",
				VerticalOptions      = LayoutOptions.Center,
				WidthRequest         = 42,
				HeightRequest        = 42,
				ButtonClickDisablePeriod = 0, // 連続操作を抑止しない
			};
			mForeButton.Down        += this.ForeButton_Down;
			mForeButton.Clicked     += this.BackForeButton_Up;

			// 背面画像レイアウト
			mBackFore = new RelativeLayout
			{
				IsVisible = false,          // 他要素レイアウト完了まで非表示
			};
			// 振り分け画像を水平に配置する
			{
				// hSpacing is the gap left between the two buttons around the band's centre,
				// narrower in the oblong layout.
				var hSpacing = (mOblong ? 100.0 : 190.0);   // 左右の背面画像幅 + (空き)
				var vSpacing = 0.0;
				// The back button's right edge sits at the band's centre minus half the gap; a
				// 375-wide band with the 190 gap gives x = 187.5 − 95 − 42 = 50.5, and the fore
				// button starts at 282.5.
				mBackFore.Children.Add
				(
					mBackButton,
					xConstraint: Constraint.RelativeToParent((parent) => parent.Width  / 2 - hSpacing / 2 - mBackButton.WidthRequest),
					yConstraint: Constraint.Constant(vSpacing)
				);
				mBackFore.Children.Add
				(
					mForeButton,
					xConstraint: Constraint.RelativeToParent((parent) => parent.Width  / 2 + hSpacing / 2),
					yConstraint: Constraint.Constant(vSpacing)
				);
			}
			// Together with the bounds below, this makes the band span the full width and sit
			// flush with the bottom, while its height stays absolute.
			AbsoluteLayout.SetLayoutFlags(mBackFore, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.WidthProportional);
			// The non-oblong height is 65 + 66 + 10 + 42 = 183 and the oblong height is 65 + 86 +
			// 20 + 42 = 213; the buttons are placed at y 0 inside, so they sit at the top of this
			// band.
			var backForeH = 65 + (mOblong ? 86 : 66) + (mOblong ? 20 : 10) + 42;    // 時刻修正ボタンEND～TOUCHボタン + TOUCHボタン + TOUCHボタンEND～背面画像 + 背面画像幅
			AbsoluteLayout.SetLayoutBounds(mBackFore,  new Rectangle(0.5, 1, 1.0, backForeH));

			// メッセージ文言
			mMessageLabel = new CasioLabel
			{
				AutomationId         = "ATLabel_Message",
				Text                 = AppResources.tap_the_illustration,
				FontSize             = 12,
				LineSpacingExtra     = 3,
			};
			// With no proportional flags, the label uses plain coordinates: 15 from the left, 45
			// from the top, and labelWidth, which removes 15 from each side of the content width.
			AbsoluteLayout.SetLayoutFlags(mMessageLabel, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mMessageLabel, new Rectangle(15, 45, labelWidth, AbsoluteLayout.AutoSize));

			// 説明文言
			mDescriptionLabel = new CasioLabel
			{
				AutomationId         = "ATLabel_Description",
				Text                 = AppResources.after_using_the_button,
				FontSize             = 12,
				LineSpacingExtra     = 3,
				IsVisible            = false,           // 他要素レイアウト完了まで非表示
			};
			// Only Y is proportional, so 1.0 anchors the label's 151-high area to the bottom while
			// x stays 15 and the width stays labelWidth.
			AbsoluteLayout.SetLayoutFlags(mDescriptionLabel, AbsoluteLayoutFlags.YProportional);
			AbsoluteLayout.SetLayoutBounds(mDescriptionLabel, new Rectangle(15, 1.0, labelWidth, 151)); // 文言表示領域(151.0)

			// 送信ボタン
			mSendButton = new CasioButton
			{
				AutomationId    = "ATButton_Send",
				Style           = SettingsStyle.SettingButtonStyle(),
				Spacing         = 15.0,
				BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH),
				FontSize        = 14,
				TextColor       = theme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
				Source          = GshockAppPage.ImageOfSendWatch(theme, CASIO_Lib.WatchConstants.WatchModel.QXR550),
				Text            = AppResources.send_setting_to_watch,
				IsVisible       = false,            // 他要素レイアウト完了まで非表示
			};
			// The send button is also anchored to the bottom across the full width, with an
			// automatic height.
			mSendButton.Clicked += this.SendButton_Clicked;
			AbsoluteLayout.SetLayoutFlags(mSendButton, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.WidthProportional);
			AbsoluteLayout.SetLayoutBounds(mSendButton, new Rectangle(0, 1.0, 1.0, AbsoluteLayout.AutoSize));

			// 全てのコンポーネントをレイアウトに登録
			AbsoluteLayout defaultView = new AbsoluteLayout
			{
				Children =
				{
					mWatchView, mGuideImage, mTouchUpper, mTouchLower, mBackFore, mMessageLabel,
					mDescriptionLabel, mSendButton
				}
			};
			// Later entries in Children are drawn over earlier ones, so the bottom-anchored send
			// button is drawn above the description label it shares space with.
			return defaultView;
		}
	}
}
