/*
 * Builds the manual hand-position adjustment screen for the QXR510 watch, supplying the model's
 * hand table and view layout to the AdjustHandsetPage base class. The base class reads hands
 * through HandTupleAt and gets its views from MakeDefaultView, which stores each control in a
 * shared field (watch view, guide image, touch rows, back/forward row, labels, send button) before
 * returning them in one AbsoluteLayout. Most controls are centred horizontally and placed
 * vertically as fixed offsets from the reference Y the caller passes in. Once the page has
 * appeared, it shows a warning alert when the display mode is AdjustHand.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CasioEventLogger;
using CasioEventLogger.Model;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using static CASIO_Lib.WatchConstants;

namespace EDIFICE
{
    /// <summary>
    /// 針位置調整 (手動) 画面（QXR510）
    /// </summary>
	internal class AdjustHandsetPageQXR510 : AdjustHandsetPage
	{
        /// <summary>
        /// Model constant used for the watch view and the send button image, so both always refer
        /// to the same watch.
        /// </summary>
        private const WatchModel WATCH_MODEL = WatchModel.QXR510;

        //--------------------------------------------------------------------------------
        // 対象となる針テーブル
        //--------------------------------------------------------------------------------

        /// <summary>
        /// 対象となる針テーブルの実装
        /// </summary>
        protected override HandTuple HandTupleAt(int aIndex)
        {
            // Valid indexes are 0 to 2, matching the three table entries; any other index throws
            // IndexOutOfRangeException.
            return mHandTable[aIndex];
        }

        /// <summary>
        /// 対象となる針テーブル
        /// </summary>
        private readonly HandTuple[] mHandTable = new HandTuple[] {
           new HandTuple(AppResources.hands_1_2,   HandType.Hour12,   WatchView.WatchMode.AdjustHand_Execute_Hand1_2),
           new HandTuple(AppResources.hands_1_2,   HandType.Minute, WatchView.WatchMode.AdjustHand_Execute_Hand1_2),
           new HandTuple("",                       HandType.Second, WatchView.WatchMode.AdjustHand_Execute_Hand3),
        };

        //--------------------------------------------------------------------------------
        // 画面のビュー構築（イニシャライザ相当の処理）
        //--------------------------------------------------------------------------------

        /// <summary>
        /// 既定の状態でのビュー作成
        /// OnAppearingの前に一度だけ呼び出される
        /// </summary>
        protected override AbsoluteLayout MakeDefaultView(double aReferenceY)
        {
            // Content width minus a 15-point margin on each side, e.g. 375 becomes 345; used as
            // the width of both text labels.
            var vContentWidth = App.Model.Navigation.ContentsArea.Width - 15 - 15; // 画面左右のマージン
            var vTheme = App.Model.AppTheme();

            //--------------------------------------------------------------------------------
            // 時計ビュー
            mWatchView = WatchView.Create(WATCH_MODEL, WatchView.WatchMode.AdjustHand);
            // With XProportional, the X of 0.5 below centres the view horizontally, while Y stays
            // an absolute coordinate.
            AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);
            // Subtracting half the body height centres the watch body vertically on the reference
            // Y.
            var vWatchY = aReferenceY - mWatchView.BODY_HEIGHT * 0.5;
            AbsoluteLayout.SetLayoutBounds(mWatchView, new Rectangle(0.5, vWatchY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            //--------------------------------------------------------------------------------
            // ガイド画像
            mGuideImage = new CasioImage()
            {
                WidthRequest = 235,
                HeightRequest = 260,
                Source = "qx_r510_zure_line"
            };
            AbsoluteLayout.SetLayoutFlags(mGuideImage, AbsoluteLayoutFlags.XProportional);
            // Half of the 260-point image height, so the guide image is also centred on the
            // reference Y.
            var vGuideY = aReferenceY - 130;
            AbsoluteLayout.SetLayoutBounds(mGuideImage, new Rectangle(0.5, vGuideY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            //--------------------------------------------------------------------------------
            // 針固定ボタンと固定用StackLayout
            var vTouch1Button = new CasioImageButton()
            {
                AutomationId = "ATButton_Touch1",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 42,
                HeightRequest = 42,
                Source = "cmn_zure_btn1",
            };
            // The two upper buttons sit side by side, 42 + 62 + 42 = 146 points wide in total,
            // centred horizontally.
            vTouch1Button.Clicked += Touch1Icon_Clicked;
            var vTouch2Button = new CasioImageButton()
            {
                AutomationId = "ATButton_Touch2",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 42,
                HeightRequest = 42,
                Source = "cmn_zure_btn2",
            };
            vTouch2Button.Clicked += Touch2Icon_Clicked;
            mTouchUpper = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 62,
                Children = {
                    vTouch1Button,
                    vTouch2Button,
                }
            };
            AbsoluteLayout.SetLayoutFlags(mTouchUpper, AbsoluteLayoutFlags.XProportional);
            // Subtracting the 42-point button height puts the bottom edge of the upper row 128
            // points above the reference Y.
            var vTouchUpperY = aReferenceY - 128 - 42;
            AbsoluteLayout.SetLayoutBounds(mTouchUpper, new Rectangle(0.5, vTouchUpperY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var vTouch3Button = new CasioImageButton()
            {
                AutomationId = "ATButton_Touch3",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 42,
                HeightRequest = 42,
                Source = "cmn_zure_btn3",
            };
            vTouch3Button.Clicked += Touch3Icon_Clicked;
            mTouchLower = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 62,
                Children = {
                    vTouch3Button
                }
            };
            AbsoluteLayout.SetLayoutFlags(mTouchLower, AbsoluteLayoutFlags.XProportional);
            // The lower row's top edge is 128 points below the reference Y, mirroring the upper
            // row.
            var vTouchLowerY = aReferenceY + 128;
            AbsoluteLayout.SetLayoutBounds(mTouchLower, new Rectangle(0.5, vTouchLowerY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            //--------------------------------------------------------------------------------
            // 進む戻るボタン
            mBackButton = new CasioImageButton()
            {
                AutomationId = "ATButton_Back",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 42,
                HeightRequest = 42,
                ButtonClickDisablePeriod = 0,
            };
            // ButtonClickDisablePeriod is 0, so presses are not throttled; the press goes to a
            // direction-specific handler and the release goes to a handler shared with the forward
            // button.
            mBackButton.Down += BackButton_Down; // 先のタッチ処理
            mBackButton.Clicked += BackForeButton_Up; // 後のタッチ処理
            mForeButton = new CasioImageButton()
            {
                AutomationId = "ATButton_Fore",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 42,
                HeightRequest = 42,
                ButtonClickDisablePeriod = 0,
            };
            mForeButton.Down += ForeButton_Down; // 先のタッチ処理
            mForeButton.Clicked += BackForeButton_Up; // 後のタッチ処理
            // The back/forward row starts hidden; nothing in this class makes it visible.
            mBackFore = new RelativeLayout(){ IsVisible = false };
            var vBackForeSpacing = 100.0; // 進む戻るボタンの間隔
            // The back button's right edge sits 50 points left of the parent's centre, e.g. for
            // width 375: 187.5 - 50 - 42 = 95.5.
            mBackFore.Children.Add(
                mBackButton,
                Constraint.RelativeToParent((parent) => { return parent.Width / 2 - vBackForeSpacing / 2 - mBackButton.WidthRequest; }),
                Constraint.Constant(0));
            // The forward button's left edge sits 50 points right of centre (237.5 for width 375),
            // leaving a symmetric 100-point gap.
            mBackFore.Children.Add(
                mForeButton,
                Constraint.RelativeToParent((parent) => { return parent.Width / 2 + vBackForeSpacing / 2; }),
                Constraint.Constant(0));
            AbsoluteLayout.SetLayoutFlags(mBackFore, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.YProportional);
            var vBackForeBoxHeight = 51 + 42 + 120; // 画面下マージン + ボタン高さ + 説明テキスト領域
            // X, Width and Y are proportional, so the row spans the full width and is
            // bottom-aligned, while its height stays an absolute 213 points.
            AbsoluteLayout.SetLayoutBounds(mBackFore, new Rectangle(0.5, 1, 1, vBackForeBoxHeight));

            //--------------------------------------------------------------------------------
            // メッセージ
            mMessageLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_Message",
                FontSize = 12,
                LineSpacingExtra = 3,
                Text = AppResources.tap_the_illustration,
            };
            AbsoluteLayout.SetLayoutFlags(mMessageLabel, AbsoluteLayoutFlags.None);
            // No proportional flags, so position (15, 45) and width are all absolute points,
            // aligned with the 15-point side margin.
            AbsoluteLayout.SetLayoutBounds(mMessageLabel, new Rectangle(15, 45, vContentWidth, AbsoluteLayout.AutoSize));

            //--------------------------------------------------------------------------------
            // 説明文
            mDescriptionLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_Description",
                IsVisible = false,
                FontSize = 12,
                LineSpacingExtra = 3,
                Text = AppResources.after_using_the_button,
            };
            AbsoluteLayout.SetLayoutFlags(mDescriptionLabel, AbsoluteLayoutFlags.YProportional);
            // Proportional Y of 1 bottom-aligns the hidden description; X, width and the 151-point
            // height stay absolute.
            AbsoluteLayout.SetLayoutBounds(mDescriptionLabel, new Rectangle(15, 1, vContentWidth, 151));

            mSendButton = new CasioButton()
            {
                AutomationId = "ATButton_Send",
                Style = SettingsStyle.SettingButtonStyle(),
                IsVisible = false,
                Spacing = 15,
                BackgroundColor = vTheme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH),
                FontSize = 14,
                TextColor = vTheme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
                Source = GshockAppPage.ImageOfSendWatch(vTheme, WATCH_MODEL),
                Text = AppResources.send_setting_to_watch,
            };
            mSendButton.Clicked += SendButton_Clicked;
            AbsoluteLayout.SetLayoutFlags(mSendButton, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.YProportional);
            // Proportional X 0, Y 1 and width 1 make the hidden send button full width and
            // bottom-aligned, with its natural height.
            AbsoluteLayout.SetLayoutBounds(mSendButton, new Rectangle(0, 1, 1, AbsoluteLayout.AutoSize));

            //--------------------------------------------------------------------------------
            // 全ビューを格納したレイアウト
            var vMainLayout = new AbsoluteLayout {
                Children = {
                    mWatchView,
                    mGuideImage,
                    mTouchUpper,
                    mTouchLower,
                    mBackFore,
                    mMessageLabel,
                    mDescriptionLabel,
                    mSendButton
                }
            };

            // Children are added in this order, so later entries such as the send button are drawn
            // above earlier ones where they overlap.
            return vMainLayout;
        }

        /// <summary>
        /// Because this method is async void, the alert is awaited here only; the caller does not
        /// wait for it to be dismissed.
        /// </summary>
        protected async override void OnAppearingFinished()
        {
            Log.Debug("", "AdjustHandsetPageQXR510.OnAppearingFinished()");
            // Base processing runs first, before the model-specific alert.
            base.OnAppearingFinished();

            // アナログ針位置調整モードの場合、警告メッセージを出す
            if (mDisplayMode == WatchView.WatchMode.AdjustHand)
            {
                await DisplayAlert(null, AppResources.button_operations_of_the_watch_are_disabled_when_adjusting_the_home_positions, AppResources.ok);
            }
        }

    }
}
