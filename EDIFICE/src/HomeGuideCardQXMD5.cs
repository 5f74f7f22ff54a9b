/*
 * Builds and runs the guide card on the home page. The card shows a watch-name label, a button
 * that opens the guide category page, and a speech bubble under the watch drawing made of a
 * background, a caption, a description, a triangular pointer and a clipped line image. The
 * constructor creates the views and registers each as a card element. LayoutContents places them
 * around a watch area worked out from the container size, and UpdatePopupLayout then centres the
 * bubble's two texts vertically from their measured heights. OnAppearingStarted picks the texts by
 * connection state before that layout step, and the transition methods fade the views and fix
 * their final opacity.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using AdobeAnalytics;
using CasioEventLogger;
using CASIO_Lib;
using CASIO_UI_Kit;
namespace EDIFICE
{
    /// <summary>
    /// HomePage で表示する Guide 画面を表現するCardItem を提供する。
    /// </summary>
    internal class HomeGuideCardQXMD5 : CardItem
    {
        /// <summary>
        /// 時計のモデル名に使う表示文字のサイズ
        /// </summary>
        private const double WATCH_NAME_TEXT_SIZE = 15;

        /// <summary>
        /// 時計のモデル名に使う表示文字の色
        /// </summary>
        private static readonly Color WATCH_NAME_TEXT_COLOR = Color.White;

        /// <summary>
        /// 吹き出し上部テキストの表示文字のサイズ
        /// </summary>
        private const double POP_CAPTION_TEXT_SIZE = 12;

        /// <summary>
        /// 吹き出し下部テキストの表示文字のサイズ
        /// </summary>
        private const double POP_DESCRIPTION_TEXT_SIZE = 11;

        /// <summary>
        /// 吹き出し下部テキストの横幅
        /// </summary>
        private const double POP_DESCRIPTION_TEXT_WIDTH = 230;

        /// <summary>
        /// 吹き出し下部テキストの色
        /// </summary>
        private static readonly Color POP_DESCRIPTION_TEXT_COLOR = Color.White;

        /// <summary>
        /// 吹き出しのアニメーション名
        /// </summary>
        private const string POP_ANIMATION_NAME = "pop_animation";

        /// <summary>
        /// CardNavigation を使って表示を切り替える時に使うデフォルトのアニメーション時間（ミリ秒）
        /// </summary>
        private const uint SWIPE_ANIM_DURATION = 600;

        /// <summary>
        /// このCardItemが表示される際に使うアニメーション時間（ミリ秒）
        /// </summary>
        private const uint PAGE_SHOW_ANIM_DURATION = 900;

        /// <summary>
        /// このCardItemが非表示になる際に使うアニメーション時間（ミリ秒）
        /// </summary>
        private const uint PAGE_HIDE_ANIM_DURATION = 300;

        /// <summary>
        /// この CardItem を含むページ
        /// </summary>
        readonly GshockAppPage Owner;

        /// <summary>
        /// この CarItem が管理する腕時計
        /// </summary>
        readonly IWatchProvider mWatchProvider;

        /// <summary>
        /// 時計のモデル名を表示するラベル
        /// </summary>
        CasioLabel mWatchNameLabel;

        /// <summary>
        /// 吹き出しの背景を表示する View のインスタンス
        /// </summary>
        View mPopBase;

        /// <summary>
        /// 吹き出しの上部テキストを表示するラベル
        /// </summary>
        CasioLabel mPopCaption;

        /// <summary>
        /// 吹き出しの下部テキストを表示するラベル
        /// </summary>
        CasioLabel mPopDescription;

        /// <summary>
        /// 吹き出しの三角形の指示線を表示するイメージ
        /// </summary>
        CasioImage mPopPointer;

        /// <summary>
        /// 吹き出しの長方形の指示線を表示するイメージ
        /// </summary>
        CasioAnimatableImage mPopLine;

        /// <summary>
        /// 吹き出しのアニメーション
        /// </summary>
        Animation mPopAnimation;

        /// <summary>
        /// 取扱説明書を見るためのボタン
        /// </summary>
        HomeGuideUsageButton mShowGuideButton;
        /// <summary>
        /// この CarItem が管理する腕時計
        /// </summary>
        IWatch Watch
        {
            get
            {
                // Asks the provider on every access instead of keeping a copy, so each check in
                // this class sees the provider's current watch. With no provider the result is
                // null.
                return mWatchProvider?.GetWatch();
            }
        }

        /// <summary>
        /// このカードが表示されている際の腕時計の状態
        /// </summary>
        WatchView.WatchMode CurrentWatchMode
        {
            get
            {
                // This value does not depend on the watch. The page-transition path in
                // OnAppearingStarted and both transition methods switch the watch drawing to this
                // guide-top mode.
                return WatchView.WatchMode.CasioMenu_GuideTop;
            }
        }

        /// <summary>
        /// <see cref="HomeGuideCardQXMD5"/> クラスのインスタンスを生成する。
        /// </summary>
        /// <param name="owner">インスタンス生成要求元の Page</param>
        /// <param name="watchProvider">管理する時計情報</param>
        public HomeGuideCardQXMD5(GshockAppPage owner, IWatchProvider watchProvider)
        {
            // Owner is used only by the button handler, to push the guide category page.
            Owner = owner;
            this.mWatchProvider = watchProvider;

            // タブに表示するタイトル
            TabTitle = Resx.AppResources.guide_a;

            // 現在の画面テーマ
            CasioTheme dordarioTheme = App.Model.AppTheme();

            // アニメーションの時間を設定
            SwipeAnimDuration = SWIPE_ANIM_DURATION;
            // Appearance windows in InitTransitionAnimations are given in milliseconds and divided
            // by PageShowAnimDuration. With 900 ms, the 400 ms watch fade covers 0 to about 0.44
            // of the transition.
            PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
            PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;

            // 時計のモデル名を表示するラベルの作成
            mWatchNameLabel = new CasioLabel
            {
                AutomationId = "ATLabel_Nickname",
                HorizontalTextAlignment = TextAlignment.Center,
                DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
                TextColor = WATCH_NAME_TEXT_COLOR,
                FontSize = WATCH_NAME_TEXT_SIZE,
                Text = ""
            };
            // Each view is wrapped in a CardItemElement so that LayoutContents and
            // UpdatePopupLayout can find it again with FindElement and set its Bounds.
            Elements.Add(new CardItemElement { View = mWatchNameLabel });

            // 取扱説明書を見るためのボタンの作成
            mShowGuideButton = new HomeGuideUsageButton(Resx.AppResources.view_guide)
            {
                AutomationId = "ATButton_Guide"
            };
            // Subscribed here and removed again in DisposeItem.
            mShowGuideButton.Clicked += MShowGuideButton_Clicked;
            Elements.Add(new CardItemElement { View = mShowGuideButton });

            // 吹き出しの背景を表示する ViewItem の作成
            mPopBase = new CasioShapeView
            {
                BackgroundColor = Color.FromRgba(0.2019607843137255, 0.21568627450980393, 0.22941176470588234, 0.2),
                Color = dordarioTheme.GetTextColor(AppTheme.COLOR_GUIDE_POP_TEXT),
                BorderWidth = 1,
                BorderRadius = 0
            };
            Elements.Add(new CardItemElement { View = mPopBase });

            // 吹き出しの上部テキストを表示するラベルの作成
            mPopCaption = new CasioLabel
            {
                AutomationId = "ATLabel_PopText1",
                Text = "",
                TextColor = dordarioTheme.GetTextColor(AppTheme.COLOR_GUIDE_POP_TEXT),
                FontSize = POP_CAPTION_TEXT_SIZE,
                DesignFont = CasioLabel.HIRA_KAKU_PRO_N_W6
            };
            Elements.Add(new CardItemElement { View = mPopCaption });

            // 吹き出しの下部テキストを表示するラベルの作成
            mPopDescription = new CasioLabel
            {
                AutomationId = "ATLabel_PopDescription1",
                Text = "",
                TextColor = POP_DESCRIPTION_TEXT_COLOR,
                FontSize = POP_DESCRIPTION_TEXT_SIZE,
                LineSpacingExtra = 3,
            };
            Elements.Add(new CardItemElement { View = mPopDescription });

            // 吹き出しの三角形の指示線を表示するイメージの作成
            mPopPointer = new CasioImage
            {
                Source = "cmn_figure_attention_connect"
            };
            // LayoutContents centres the pointer and the line on the same point. The pointer is
            // hidden while the watch is connecting, which leaves only the line.
            Elements.Add(new CardItemElement { View = mPopPointer });

            // 吹き出しの長方形の指示線を表示するイメージの作成
            mPopLine = new CasioAnimatableImage(4, 135)
            {
                Source = "cmn_figure_attention_disconnect"
            };
            // The line's visible height is grown later through ClippingRect in
            // InitTransitionAnimations.
            Elements.Add(new CardItemElement { View = mPopLine });
        }

        /// <summary>
        /// 表示状態を開始する時の処理。
        /// </summary>
        /// <param name="isPageTransition">ページ遷移と共にに状態が更新されるかどうか。</param>
        public override void OnAppearingStarted(bool isPageTransition = false)
        {
            // 親クラスのメソッドの実行
            base.OnAppearingStarted(isPageTransition);

            if (isPageTransition)
            {
                // The watch drawing is switched to guide mode here only on a page transition. When
                // isPageTransition is false this step is skipped.
                CardNavigation.WatchView.ChangeCasioMenuMode(CurrentWatchMode);
            }

            // 吹き出しの指示線の種類の設定
            mPopPointer.IsVisible = !(Watch is ConnectingWatch);

            // 時計の表示名の選択
            string modelName = "";
            // Registered and connecting watches show their nickname, and any other watch shows its
            // short model name. With no watch the label stays empty.
            if (Watch != null)
            {
                if (Watch is RegisteredWatch)
                {
                    modelName = (Watch as RegisteredWatch).NickName;
                }
                else if (Watch is ConnectingWatch)
                {
                    modelName = (Watch as ConnectingWatch).NickName;
                }
                else
                {
                    modelName = WatchUtils.GetShortModelName(Watch.WatchModel);
                }
            }
            // 時計のモデル名を表示するラベルの更新
            mWatchNameLabel.Text = modelName;

            // 接続状態に合わせて吹き出し中のメッセージの変更
            mPopDescription.FontSize = POP_DESCRIPTION_TEXT_SIZE;
            // Watch is read from the provider again on each test. While connecting, the bubble
            // asks for a short press to cancel. In every other state it asks for a hold to
            // connect, and only that text is passed to FitFontSize with the 230 description width.
            // The size is first reset to 11 above.
            if (Watch is ConnectingWatch)
            {
                mPopCaption.Text = Resx.AppResources.shortpress;
                mPopDescription.Text = Resx.AppResources.to_cancel_the_connection_please_press_connect_button;
            }
            else
            {
                mPopCaption.Text = Resx.AppResources.hold_2_s;
                mPopDescription.Text = Resx.AppResources.to_connect_the_watch_press_and_hold_r2;
                GshockAppPage.FitFontSize(mPopDescription, POP_DESCRIPTION_TEXT_WIDTH, 3, 8, false);
            }

            // handle log
            AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance;
            var dict = new Dictionary<string, string>
            {
                { "app_watch_model", mWatchNameLabel.Text },
            };
            // The tracked state carries the label text just set, so a missing watch is reported
            // with an empty model. UpdatePopupLayout must run after the text assignments because
            // it measures the current caption and description.
            analytics.TrackState(AdobeTrackState.StateHomeGuidancePopUp, dict);

            // 吹き出しの計算
            UpdatePopupLayout();
        }

        /// <summary>
        /// 表示状態が終了された時の処理。
        /// </summary>
        /// <param name="isPageTransition">ページ遷移と共にに状態が更新されるかどうか。</param>
        public override void OnDisappearingStarted(bool isPageTransition = false)
        {
            // 親クラスのメソッドの実行
            base.OnDisappearingStarted(isPageTransition);

            // 吹き出しアニメーションの中止
            if (mPopAnimation != null)
            {
                CardNavigation.Owner.AbortAnimation(POP_ANIMATION_NAME);
                mPopAnimation = null;
            }
        }

        /// <summary>
        /// コンテンツの配置を行う。
        /// </summary>
        /// <param name="parentWidth">配置先の横幅</param>
        /// <param name="parentHeight">配置先の縦幅</param>
        public override void LayoutContents(double parentWidth, double parentHeight)
        {
            // 親クラスのメソッドの実行
            base.LayoutContents(parentWidth, parentHeight);

            // 時計のサイズ
            double bodyWidth = CardNavigation.WatchView.BODY_WIDTH;
            double bodyHeight = CardNavigation.WatchView.BODY_HEIGHT;

            // 時計の位置
            double centerX = parentWidth / 2;
            // The watch centre sits at 39 % of the content height below the status bar. For
            // example, with a 640 content area and a 20 bar, areaHeight = 620 and centerY = 20 +
            // 241.8 = 261.8. The bubble, pointer and line are all offset from this centre.
            double areaHeight = App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT;
            double centerY = (CasioViewConstants.STATUS_BAR_HEIGHT) + areaHeight * 0.39;

            // 時計の表示領域
            WatchBounds = new Rectangle(centerX - bodyWidth / 2, centerY - bodyHeight / 2, bodyWidth, bodyHeight);

            // 時計のモデル名を表示するラベルの配置
            FindElement(mWatchNameLabel).Bounds = new Rectangle(0, CasioViewConstants.STATUS_BAR_HEIGHT + 50, parentWidth, mWatchNameLabel.FontSize + 10);

            // 吹き出しの背景を表示する ViewItem の配置
            Rectangle popBaseBounds = new Rectangle(centerX - 130, centerY + 133, 260, 77);
            // The bubble is 260 wide and centred on centerX, spanning centerX − 130 to centerX +
            // 130. Its top is 133 below the watch centre and it is 77 high.
            FindElement(mPopBase).Bounds = popBaseBounds;

            // 吹き出しの上部テキストを表示するラベルの配置
            Rectangle popCaptionBounds = new Rectangle(popBaseBounds.X + WATCH_NAME_TEXT_SIZE, popBaseBounds.Y + WATCH_NAME_TEXT_SIZE, popBaseBounds.Width - WATCH_NAME_TEXT_SIZE, WATCH_NAME_TEXT_SIZE);
            // The caption is inset by WATCH_NAME_TEXT_SIZE (15) from the bubble's left and top
            // edges and is 15 high. Its Y is provisional.
            FindElement(mPopCaption).Bounds = popCaptionBounds;

            // 吹き出しの下部テキストを表示するラベルの配置
            double eps = (popCaptionBounds.Y + 13 + 10 - 1.5) / 2;
            // eps is only a provisional top for the description, whose height runs down to the
            // bubble bottom. UpdatePopupLayout, called next, replaces the Y and height of both
            // texts, so on the elements only the X and width set here remain.
            FindElement(mPopDescription).Bounds = new Rectangle(popCaptionBounds.X, eps, POP_DESCRIPTION_TEXT_WIDTH, popBaseBounds.Bottom - eps);

            // 吹き出しの計算
            UpdatePopupLayout();

            // 吹き出しの長方形の指示線を表示するイメージの配置
            double lineRadius = mPopLine.DisplayingWidth / 2;
            // Both images are centred horizontally on bubble right − 18, which is centerX + 112,
            // and placed about centerY + 64. The line is offset by half its displayed width both
            // horizontally and vertically. The pointer is offset by half of its fixed 55 × 55
            // size.
            Rectangle popLineBounds = new Rectangle(popBaseBounds.Right - 18 - lineRadius, (centerY + 64) - lineRadius, mPopLine.DisplayingWidth, mPopLine.DisplayingHeight);
            FindElement(mPopLine).Bounds = popLineBounds;

            // 吹き出しの三角形の指示線を表示するイメージの配置
            Size arrowSize = new Size(55, 55);
            FindElement(mPopPointer).Bounds = new Rectangle(popBaseBounds.Right - 18 - arrowSize.Width / 2, (centerY + 64) - arrowSize.Height / 2, arrowSize.Width, arrowSize.Height);

            bool isTall = (App.ScreenType == App.AppScreenType.ScreenType16_9);

            // 取扱説明書を見るためのボタンの配置
            double buttonWidth = mShowGuideButton.Width;
            double buttonHeight = mShowGuideButton.Height;
            double left = (parentWidth - buttonWidth) / 2;
            // The button is centred horizontally using its current Width. Its top is TAB_HEIGHT +
            // 36 + OffsetBottom above the container bottom.
            double top = parentHeight - CardNavigationControl.TAB_HEIGHT - 36 - mShowGuideButton.OffsetBottom;
            FindElement(mShowGuideButton).Bounds = new Rectangle(left, top, buttonWidth, buttonHeight);
        }

        /// <summary>
        /// 吹き出しの計算
        /// </summary>
        private void UpdatePopupLayout()
        {
            // プラットフォーム依存機能のインスタンス
            IDependencyUtils dependencyUtils = DependencyService.Get<IDependencyUtils>();

            // 吹き出しの背景を表示する ViewItem のサイズ
            Rectangle popBaseBounds = mPopBase.Bounds;

            // 吹き出しの上部テキストを表示するラベルの表示位置
            Rectangle popCaptionBounds = mPopCaption.Bounds;
            // GetHeight2 from the platform service gives the height used for each text at its
            // current width, so the result follows the text and font size chosen in
            // OnAppearingStarted.
            double titleHeight = dependencyUtils.GetHeight2(mPopCaption, popCaptionBounds.Width);

            // 吹き出しの下部テキストを表示するラベルの表示位置
            Rectangle popDescriptionBounds = mPopDescription.Bounds;
            double popDescriptionHeight = dependencyUtils.GetHeight2(mPopDescription, popDescriptionBounds.Width);

            // popCaptionEps splits the bubble's spare height equally above and below the text
            // block, which is the caption height − 1.5, a 10 gap and the description height.
            // Example: bubble 77, caption 15, description 30 gives (77 − 13.5 − 10 − 30) / 2 =
            // 11.75. The caption then starts 11.75 down and the description at 11.75 + 15 + 10 −
            // 1.5 = 35.25, ending at 65.25 with 11.75 left below. Texts taller than the bubble
            // make the value negative, which moves the caption above the bubble top.
            double popCaptionEps = (popBaseBounds.Height - (titleHeight - 1.5) - 10 - popDescriptionHeight) / 2;

            // 吹き出しの上部テキストを表示するラベルの表示位置
            popCaptionBounds.Y = popBaseBounds.Y + popCaptionEps;

            // The caption bounds are written twice: as AbsoluteLayout bounds on the view, and into
            // the card element. On the element only Y changes, so its X, width and height from
            // LayoutContents are kept.
            AbsoluteLayout.SetLayoutFlags(mPopCaption, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(mPopCaption, popCaptionBounds);
            Rectangle captionBounds = FindElement(mPopCaption).Bounds;
            captionBounds.Y = popCaptionBounds.Y;
            FindElement(mPopCaption).Bounds = captionBounds;

            // 吹き出しの下部テキストを表示するラベルの表示位置
            popDescriptionBounds.Y = popBaseBounds.Y + popCaptionEps + titleHeight + 10 - 1.5;
            popDescriptionBounds.Height = popDescriptionHeight;

            // The description gets the same two-step write, but its element also takes the
            // measured height. Its height then follows the text rather than reaching the bubble
            // bottom.
            AbsoluteLayout.SetLayoutFlags(mPopDescription, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(mPopDescription, popDescriptionBounds);
            Rectangle descriptionBounds = FindElement(mPopDescription).Bounds;
            descriptionBounds.Y = popDescriptionBounds.Y;
            descriptionBounds.Height = popDescriptionBounds.Height;
            FindElement(mPopDescription).Bounds = descriptionBounds;
        }

        /// <summary>
        /// このCardItemの解放処理。
        /// </summary>
        protected override void DisposeItem()
        {
            // All view fields are cleared before base.DisposeItem runs. The Clicked handler is
            // removed first so the button no longer calls MShowGuideButton_Clicked on this card.
            mWatchNameLabel = null;

            // 取扱説明書を見るためのボタンの破棄
            mShowGuideButton.Clicked -= MShowGuideButton_Clicked;
            mShowGuideButton = null;

            mPopBase = null;
            mPopCaption = null;
            mPopDescription = null;
            mPopLine = null;
            mPopPointer = null;

            // 親クラスのメソッドの実行
            base.DisposeItem();
        }

        /// <summary>
        /// 表示状態変更時のアニメーションを初期化する
        /// </summary>
        /// <param name="aWillAppear">この CardItem が表示状態になるかどうか</param>
        /// <param name="aAnimate">ページ遷移と共にアニメーションを行うかどうか</param>
        public override void InitTransitionAnimations(bool aWillAppear, bool aAnimate)
        {
            // 親クラスのメソッドの実行
            base.InitTransitionAnimations(aWillAppear, aAnimate);

            // On appearance every view starts at opacity 0 and is faded in its own window. The
            // pointer is in this list so the disappearing fade covers it too.
            View[] views = new View[] { mWatchNameLabel, mShowGuideButton, mPopPointer, mPopLine, mPopBase, mPopCaption, mPopDescription };

            if (aWillAppear)
            {
                // 表示開始時

                // 全てのUI部品を透明に
                foreach (View view in views)
                {
                    view.Opacity = 0;
                }

                // 時計の表示を更新し、0.0～0.4秒でフェードインさせる。
                WatchView.WatchMode watchMode = CurrentWatchMode;
                WatchView watchView = CardNavigation.WatchView;
                // Prepare4Transition sets the drawing up for guide mode before the fade drives it
                // with progress from 0 to 1.
                watchView.Prepare4Transition(watchMode);
                // The first two CardAnimation arguments are the start and end of its window, as
                // fractions of the transition worked out from milliseconds over
                // PageShowAnimDuration.
                CardAnimation watchViewAnimation = new CardAnimation(
                    0, 400.0 / PageShowAnimDuration, (o) =>
                    {
                        watchView.FadeCasioMenuMode(watchMode, o);
                    },
                    0, 1, Easing.Linear
                );
                AddPageCardAnimation(watchViewAnimation);

                // While connecting, no pointer animation is added. The pointer keeps the 0 opacity
                // set above, and OnTransitionAnimationFinished keeps it at 0.
                if (!(Watch is ConnectingWatch))
                {
                    // 吹き出しの指示線を矢印型で表示中（非接続時と接続済時）の場合

                    // 矢印マークの設定
                    // 表示開始から0.0～0.8秒でフェードインさせる。
                    CardAnimation pointerViewAnimation = new CardAnimation(
                        0, 800.0 / PageShowAnimDuration, (o) =>
                        {
                            mPopPointer.Opacity = o;
                        },
                        0, 1, Easing.Linear
                    );
                    AddPageCardAnimation(pointerViewAnimation);
                }

                // 表示開始から0.0～0.4秒でフェードインさせる
                mWatchNameLabel.IsVisible = mShowGuideButton.IsVisible = true;
                // IsVisible is forced true before fading. The label and the button share one 0 to
                // 400 ms window.
                CardAnimation nameLabelViewAnimation = new CardAnimation(
                    0, 400.0 / PageShowAnimDuration, (o) =>
                    {
                        mWatchNameLabel.Opacity = o;
                        mShowGuideButton.Opacity = o;
                    },
                    0, 1, Easing.Linear
                );
                AddPageCardAnimation(nameLabelViewAnimation);

                // 長方形の指示線のアニメーション
                // 表示開始から0.1～0.7秒でフェードインさせる。
                CardAnimation lineFadeViewAnimation = new CardAnimation(
                    100.0 / PageShowAnimDuration, 700.0 / PageShowAnimDuration, (o) =>
                    {
                        mPopLine.Opacity = o;
                    },
                    0, 1, Easing.Linear
                );
                AddPageCardAnimation(lineFadeViewAnimation);

                // max height
                double maxHeight = 6 * 12;
                // 10% height から max height まで伸ばす
                mPopLine.ClippingRect = new Rectangle(0, 0, mPopLine.Width, maxHeight * 0.1);
                // The clip height grows from 10 % to 100 % of 72 (6 × 12), that is from 7.2 to 72,
                // with CubicOut easing over the same 100 to 700 ms window as the line's fade. The
                // starting clip is set first, so the first frame is short rather than full length.
                CardAnimation lineClippingViewAnimation = new CardAnimation(
                    100.0 / PageShowAnimDuration, 700.0 / PageShowAnimDuration, (e) =>
                    {
                        mPopLine.ClippingRect = new Rectangle(0, 0, mPopLine.Width, e);
                    },
                    maxHeight * 0.1, maxHeight, Easing.CubicOut
                );
                AddPageCardAnimation(lineClippingViewAnimation);

                // 吹き出し本体のアニメーション
                // 表示開始から0.5～0.9秒でフェードインさせる。
                CardAnimation balloonFadeViewAnimation = new CardAnimation(
                    500.0 / PageShowAnimDuration, 900.0 / PageShowAnimDuration, (o) =>
                    {
                        mPopBase.Opacity = o;
                        mPopCaption.Opacity = o;
                        mPopDescription.Opacity = o;
                    },
                    0, 1, Easing.Linear
                );
                // The bubble and its texts fade last, from 500/900 ≈ 0.56 of the transition to the
                // end.
                AddPageCardAnimation(balloonFadeViewAnimation);
            }
            else
            {
                // 表示終了時

                // 表示終了から0.0～1.0秒でフェードアウトさせる。
                CardAnimation fadeViewAnimation = new CardAnimation(
                    0, 1, (o) =>
                    {
                        // Math.Min only ever lowers opacity. A view already dimmer than the
                        // progress, such as the pointer at 0 while connecting, never brightens
                        // during the fade-out.
                        foreach (View view in views)
                        {
                            view.Opacity = Math.Min(view.Opacity, o);
                        }
                    },
                    1, 0, Easing.Linear
                );
                AddPageCardAnimation(fadeViewAnimation);
            }
        }

        /// <summary>
        /// ページ遷移に紐づいたアニメーションが終了した際の処理。
        /// </summary>
        /// <param name="willAppear">表示開始時のアニメーションかどうか。</param>
        public override void OnTransitionAnimationFinished(bool willAppear)
        {
            // 親クラスのメソッドの実行
            base.OnTransitionAnimationFinished(willAppear);

            // The pointer is left out because its final opacity depends on the connection state
            // and is set separately. The line's clip is reset to 72, the full height where the
            // clipping animation ends.
            View[] views = new View[] { mWatchNameLabel, mShowGuideButton, mPopLine, mPopBase, mPopCaption, mPopDescription };

            if (willAppear)
            {
                // 表示開始時

                // 全てのUI部品を表示状態に
                foreach (View view in views)
                {
                    view.Opacity = 1;
                }

                // 吹き出しの指示線の表示状態の復帰
                mPopPointer.Opacity = (Watch is ConnectingWatch) ? 0 : 1;

                // 吹き出しの長方形の指示線のクリッピング範囲の復帰
                mPopLine.ClippingRect = new Rectangle(0, 0, mPopLine.Width, 72);

                // 時計の表示を復帰
                CardNavigation.WatchView.ChangeCasioMenuMode(CurrentWatchMode);
            }
            else
            {
                // 表示終了時

                // 表示状態を非表示状態に
                foreach (View view in views)
                {
                    view.Opacity = 0;
                }
                // Disappearing hides the pointer too, whatever the connection state.
                mPopPointer.Opacity = 0;
            }
        }

        /// <summary>
        /// 取扱説明書を見るためのボタンの押下時の処理。
        /// </summary>
        /// <param name="sender">イベントの発行元</param>
        /// <param name="e">状況に応じたイベント引数</param>
        void MShowGuideButton_Clicked(object sender, EventArgs e)
        {
            // log
            AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance;
            // After logging, the guide category page is pushed for the watch that the provider
            // returns at click time.
            analytics.ActionShowGuide();

            // 取説一覧ページへ移動
            Owner.Navigation.Push(
                GuideCategoryPage.Create(this.Watch),
                AppModel.CreateBackgroundView(true)
            );
        }
    }
}
