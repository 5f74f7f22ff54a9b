/*
 * An abstract popup that tells the user a new watch was found and offers to register it, with the
 * brand logo and model name coming from model-specific subclasses chosen by Create. Nothing is
 * built in the constructor. The view tree is built by Update, which runs whenever either the
 * ShowEvent or HideEvent setter leaves both overlay events non-null. Update fades the black panel
 * in and raises OnShowOverlay. The close button, OK button, back button and ExecErased all lead to
 * OnHideOverlay, and all but ExecErased first fade the panel out and report to the base class.
 */
using System;
using CASIO_UI_Kit;
using Xamarin.Forms;
using CASIO_Lib;

namespace EDIFICE
{
	/// <summary>
	/// Subclasses can override BrandLogName, ModelName and TopMaginOfImage to change the logo, the
	/// model label, the analytics argument and the image offset.
	/// </summary>
	abstract class DetectWatchPopup : CasioPopupBase
	{
		protected virtual string BrandLogName => "cmn_edifice_title_logo_pop.png";

		/// <summary>
		/// The same value is used as the label text and as the argument to the analytics call in
		/// DoOK.
		/// </summary>
		protected virtual string ModelName => WatchUtils.GetShortModelName(WatchConstants.WatchModel.QXMD1);

		/// <summary>
		/// This stays null until Update assigns it, and the fade animations act on whatever it
		/// holds at the time.
		/// </summary>
		private RelativeLayout mPopupLayout;		// 黒地部分全体のView

		/// <summary>
		/// 画像の上端位置（ライフコンパスオーバーレイは青帯があるので少しずらす）
		/// </summary>
		protected virtual double TopMaginOfImage => 35;

		public event EventHandler OnShowOverlay;
		/// <summary>
		/// A null value clears every show handler, and any other value is appended. For example, if
		/// ShowEvent is set and then HideEvent is set, Update runs on the second assignment.
		/// </summary>
		public EventHandler ShowEvent
		{
			set
			{
				if (value == null)
				{
					OnShowOverlay = null;
				}
				else
				{
					OnShowOverlay += value;
				}
				// The view is built only once both callbacks exist, because Update ends by raising
				// OnShowOverlay and every close path raises OnHideOverlay.
				if (OnShowOverlay != null && OnHideOverlay != null)
				{
					Update();
				}
			}
		}

		public event EventHandler OnHideOverlay;
		/// <summary>
		/// This setter mirrors ShowEvent for the hide handlers and applies the same rule for
		/// building the view.
		/// </summary>
		public EventHandler HideEvent
		{
			set
			{
				if (value == null)
				{
					OnHideOverlay = null;
				}
				else
				{
					OnHideOverlay += value;
				}
				if (OnShowOverlay != null && OnHideOverlay != null)
				{
					Update();
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:EDIFICE.DetectWatchPopup"/> class.
		/// </summary>
		public DetectWatchPopup()
		{
			// Color.FromUint reads ARGB, so this background is black with an alpha of 1 out of
			// 255, which is almost fully transparent.
			BackgroundColor = Color.FromUint(0x01000000);
		}

		/// <summary>
		/// ポップアップレイアウト生成
		/// </summary>
		/// <param name="aWatchModel"></param>
		/// <returns></returns>
		public static DetectWatchPopup Create(WatchConstants.WatchModel aWatchModel)
		{
			// Any model without a case here, including one added to the enum later, falls back to
			// the QXMD1 popup.
			switch (aWatchModel)
			{
				case WatchConstants.WatchModel.QXMD1:
					return new DetectWatchPopupQXMD1();
				case WatchConstants.WatchModel.QXN900:
					return new DetectWatchPopupQXN900();
				case WatchConstants.WatchModel.QXMD5:
					return new DetectWatchPopupQXMD5();
				case WatchConstants.WatchModel.QXR500:
					return new DetectWatchPopupQXR500();
				case WatchConstants.WatchModel.QXR550:
					return new DetectWatchPopupQXR550();
				case WatchConstants.WatchModel.QXR510:
					return new DetectWatchPopupQXR510();
				default:
					return new DetectWatchPopupQXMD1();
			}
		}

		private void Update()
		{
			// ThemeColor
			CasioTheme theme = App.Model.AppTheme();
		
			// The close button sits outside the centered panel and is placed at the top-left of
			// the popup.
			CasioImageButton cancelButton = new CasioImageButton()
			{
				AutomationId = "ATButton_Close",
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Start,
				Padding = new Thickness(15),
				Source = "cmn_btn_close",
			};

			// ウォッチ検知ポップアップ上部の枠
			CasioShapeView mTopBoxFrame = new CasioShapeView()
			{
				Shape = CasioShapeView.ShapeType.RoundRectangle,
				BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_POPUP),
				BorderWidth = 0,
				Corner = new[] { true, true, false, false },
				CornerRadius = 4
			};

			// 新しいウォッチを検出しました
			CasioLabel detectPhoneInfo = new CasioLabel()
			{
				AutomationId = "ATLabel_Text",
				Margin = new Thickness(15, 0, 15, 0),
				HorizontalTextAlignment = TextAlignment.Center,
				FontSize = 12,
				LineSpacingExtra = 3,
				Text = Resx.AppResources.a_new_watch_was_found,
			};

			// ブランドロゴ画像
			CasioImage mPhoneImage = new CasioImage()
			{
				HorizontalOptions = LayoutOptions.Center,
				Margin = new Thickness(0, 0, 0, 0),
				Source = BrandLogName,
			};

			// モデル名
			CasioLabel productName = new CasioLabel()
			{
				AutomationId = "ATLabel_ModelName",
				Margin = new Thickness(15, 0, 15, 0),
				HorizontalTextAlignment = TextAlignment.Center,
				FontSize = 15,
				Text = ModelName,
			};

			// ウォッチ検知ポップアップ下部の白枠
			CasioShapeView mBottomBoxFrame = new CasioShapeView()
			{
				Shape = CasioShapeView.ShapeType.RoundRectangle,
				BorderWidth = 0,
				Corner = new[] { false, false, true, true },
				CornerRadius = 4,
				BackgroundColor = Color.FromRgb(0xff, 0xff, 0xff),
			};

			// 登録ボタン
			CasioImageButton okButton = new CasioImageButton()
			{
				AutomationId = "ATButton_RegistWatch",
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				BackgroundColor = theme.GetBackgroundColor(CasioButton.ThemeKey),
				Children = {
					new CasioLabel()
					{
						AutomationId = "ATLabel_RegistWatch",
						Text = Resx.AppResources.register_the_watch_to_the_app,
						HeightRequest = 65,
						WidthRequest = 250,
						HorizontalOptions = LayoutOptions.CenterAndExpand,
						VerticalOptions = LayoutOptions.CenterAndExpand,
						HorizontalTextAlignment = TextAlignment.Center,
						VerticalTextAlignment = TextAlignment.Center,
						FontSize = 14,
					},
				},
			};

			//---------------------------
			//	Layout設定
			//---------------------------
			// Cancelボタン
			AbsoluteLayout.SetLayoutFlags(cancelButton, AbsoluteLayoutFlags.None);
			// The button is placed with an x of 0, a y of TopMargin(), and its natural size.
			AbsoluteLayout.SetLayoutBounds(cancelButton, new Rectangle(0, TopMargin(), AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

			mPopupLayout = new RelativeLayout();
			// The top frame is 250 wide and 200 high and is centered horizontally; with a parent
			// width of 400, x = 200 - 125 = 75. The value 132.5 is half of 200 + 65, so the joined
			// top and bottom frames are centered vertically in the height that remains after the
			// status bar.
			mPopupLayout.Children.Add(
				mTopBoxFrame,
				xConstraint: Constraint.RelativeToParent((p) => { return p.Width / 2 - 250 / 2; }),
				yConstraint: Constraint.RelativeToParent((p) => { return (p.Height - CasioViewConstants.STATUS_BAR_HEIGHT) / 2 - 132.5; }),
				widthConstraint: Constraint.Constant(250),
				heightConstraint: Constraint.Constant(200)
			);

			mPopupLayout.Children.Add(
				detectPhoneInfo,
				xConstraint: Constraint.RelativeToView(mTopBoxFrame, (relativeLayout, view) =>
				{
					return view.X;
				}),
				yConstraint: Constraint.RelativeToView(mTopBoxFrame, (relativeLayout, view) =>
				{
					// The message text starts 50 units below the top edge of the frame.
					return view.Y + 50;
				}),
				widthConstraint: Constraint.RelativeToParent((parent) => { return mTopBoxFrame.Width; })
			);

			mPopupLayout.Children.Add(
				mPhoneImage,
				xConstraint: Constraint.RelativeToView(mTopBoxFrame, (relativeLayout, view) =>
				{
					return view.X;
				}),
				yConstraint: Constraint.RelativeToView(detectPhoneInfo, (relativeLayout, view) =>
				{
					// The logo sits below the message, separated by TopMaginOfImage, so it moves
					// down when the message wraps onto more lines.
					return view.Y + view.Height + TopMaginOfImage;
				}),
				widthConstraint: Constraint.RelativeToParent((parent) => { return mTopBoxFrame.Width; })
			);


			mPopupLayout.Children.Add(
				productName,
				xConstraint: Constraint.RelativeToView(mTopBoxFrame, (relativeLayout, view) =>
				{
					return view.X;
				}),
				yConstraint: Constraint.RelativeToView(mPhoneImage, (relativeLayout, view) =>
				{
					// The model name is placed 20 units below the bottom of the logo.
					return view.Y + view.Height + 20;
				}),
				widthConstraint: Constraint.RelativeToParent((parent) => { return mTopBoxFrame.Width; })
			);


			mPopupLayout.Children.Add(
				mBottomBoxFrame,
				xConstraint: Constraint.RelativeToView(mTopBoxFrame, (relativeLayout, view) =>
				{
					return view.X;
				}),
				yConstraint: Constraint.RelativeToView(mTopBoxFrame, (relativeLayout, view) =>
				{
					// The white bottom frame starts exactly where the top frame ends. Only its
					// bottom corners are rounded, so the two frames read as a single rounded box
					// 265 high.
					return view.Y + view.Height;
				}),
				widthConstraint: Constraint.RelativeToParent((parent) => { return mTopBoxFrame.Width; }),
				heightConstraint: Constraint.Constant(65)
			);

			// The register button fills the bottom frame exactly, with the same position and size.
			mPopupLayout.Children.Add(
				okButton,
				xConstraint: Constraint.RelativeToView(mBottomBoxFrame, (relativeLayout, view) =>
				{
					return view.X;
				}),
				yConstraint: Constraint.RelativeToView(mBottomBoxFrame, (relativeLayout, view) =>
				{
					return view.Y;
				}),
				widthConstraint: Constraint.RelativeToParent((parent) => { return mBottomBoxFrame.Width; }),
				heightConstraint: Constraint.RelativeToParent((parent) => { return mBottomBoxFrame.Height; })
			);

			// With PositionProportional, the bounds 0.5 and 0.5 center the auto-sized panel within
			// the popup.
			AbsoluteLayout.SetLayoutFlags(mPopupLayout, AbsoluteLayoutFlags.PositionProportional);
			AbsoluteLayout.SetLayoutBounds(
				mPopupLayout,
				new Rectangle(
					0.5,
					0.5,
					AbsoluteLayout.AutoSize,
					AbsoluteLayout.AutoSize
				)
			);

			// キャンセルボタン
			cancelButton.Clicked += DoCancel;
			okButton.Clicked += DoOK;

			okButton.IsVisible = true;
			Children.Add(cancelButton);
			Children.Add(mPopupLayout);

			// The fade-in runs first, and then the overlay owner is told that the popup is
			// showing.
			ShowLayoutAnimation(mPopupLayout);
			ExecShowOverlay();
		}

		private void DoCancel(object sender, EventArgs e)
		{
			// Each close path uses the same order: fade out, notify the base class, then raise the
			// hide overlay.
			HideLayoutAnimation(mPopupLayout);

			//親へエベント送信
			base.ExecCancel();
			//オーバーレイ
			ExecHideOverlay();
		}

		private void DoOK(object sender, EventArgs e)
		{
			// Analytics - ウォッチ接続
			AdobeAnalytics.AdobeMobileAnalytics analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
			// The first-connection analytics event is recorded with ModelName before the popup
			// closes.
			analytics.ActionFirstClockConnection(ModelName);

			HideLayoutAnimation(mPopupLayout);

			//親へエベント送信
			base.ExecOk();
			//オーバーレイ
			ExecHideOverlay();
		}

		private void ShowLayoutAnimation(View aLayout)
		{
			// Every caller passes mPopupLayout, so this check skips the 100 ms fade when Update
			// has not built the panel yet.
			if (aLayout != null)
			{
				mPopupLayout.FadeTo(1, 100, Easing.Linear);
			}
		}

		private void HideLayoutAnimation(View aLayout)
		{
			if (aLayout != null)
			{
				mPopupLayout.FadeTo(0, 100, Easing.Linear);
			}
		}

		public override bool SendBackButtonPressed()
		{
			HideLayoutAnimation(mPopupLayout);

			//親へエベント送信
			base.ExecCancel();
			//オーバーレイ
			ExecHideOverlay();

			// The back press is handled like the close button.
			return false;
		}

		public void ExecShowOverlay()
		{
			if (OnShowOverlay != null)
			{
				// The popup itself is passed as the sender to the overlay handlers.
				OnShowOverlay(this, new EventArgs());
			}
		}

		public void ExecHideOverlay()
		{
			if (OnHideOverlay != null)
			{
				OnHideOverlay(this, new EventArgs());
			}
		}

		protected override void ExecErased()
		{
			base.ExecErased();
			// The hide overlay is also raised when the base class erases the popup, so the overlay
			// is hidden even if neither button was pressed.
			ExecHideOverlay();
		}

		/// <summary>
		/// 上からの余白を計算して返す
		/// </summary>
		/// <returns></returns>
		private double TopMargin()
		{
			// The margin is the navigation content top margin plus the status bar height, which
			// keeps the close button below the status bar.
			return CasioNavigationPage.ContentsAreaMargin.Top + CasioViewConstants.STATUS_BAR_HEIGHT;
		}
	}
}
