/*
 * Shows a full-screen dark popup that lists the registered watches plus a row for connecting a new
 * one, and reports which row was picked. Callers set BehindWatch and ListRegisteredWatch; once
 * both are non-null, Update rebuilds the rows, sizes a bottom sheet to fit them on screen and
 * slides it up. Tapping a watch row stores that watch in SelectWatch, and tapping the new-watch
 * row stores null; either one raises ItemSelected. Tapping the backdrop, the title or the note
 * area, or pressing back, slides the sheet down, waits and cancels the popup. The shared tapCount
 * lets only the first of these taps act until a row click resets it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
    class BtOnOverlay : CasioPopupBase
    {
        //固定値
        private readonly Color TEXTCOLOR = Color.White;
        private readonly Color GRAY = Color.FromRgb(32, 32, 32);
        private readonly Color LINECOLOR = Color.FromRgb(68, 68, 68);
        private const string ANIMATION_HANDLE = "ANIMATION_VIEW";
        /// <summary>
        /// Total length in milliseconds that both slide animations commit with; it is also passed
        /// to AnimUtils.AddAnimation as the full span.
        /// </summary>
        private const uint ANIM_MAX_TIME = 500;
        private const int FONTSIZE = 16;
        /// <summary>
        /// Space kept free above the sheet when the list is too tall to fit; Update subtracts it
        /// from HeightRequest.
        /// </summary>
        private const double TOP_MARGIN = 44;
        /// <summary>
        /// Height of the note area below the list, also reserved when Update computes how much room
        /// the list may take.
        /// </summary>
        private const double BOTTOM_MARGIN = 100;

        /// <summary>
        /// Holds the separators and row buttons; Update clears and refills it, and it is scrolled
        /// inside the sheet.
        /// </summary>
        StackLayout mConnectWatchList;

        //設定値
        RelativeLayout mLayout;
        AbsoluteLayout mAnimItemLayout;
        /// <summary>
        /// Used both as the sheet's height and as its starting TranslationY, so the sheet starts
        /// exactly one full height below its final place and slides by that distance.
        /// </summary>
        double mAnimItemHeight;

        TapGestureRecognizer mTapRecognizer;

        //カレント
        string mBehindWatchIdentifier;
        /// <summary>
        /// Rows are built in list order; the identifier above decides which row shows the check
        /// mark.
        /// </summary>
        List<RegisteredWatch> mRegisteredWatches;

        internal event EventHandler ItemSelected;
        internal string BehindWatch
        {
            // Update runs only when both this and ListRegisteredWatch are non-null, so whichever
            // of the two is set last triggers the first build.
            set {
                mBehindWatchIdentifier = value;
                if(mBehindWatchIdentifier != null && mRegisteredWatches != null) {
                    this.Update();
                }
            }
        }

        internal List<RegisteredWatch> ListRegisteredWatch
        {
            // Same pairing rule as BehindWatch; setting either one again while both are non-null
            // runs Update again, and each run adds a new sheet to Children.
            set {
                mRegisteredWatches = value;
                if(mBehindWatchIdentifier != null && mRegisteredWatches != null) {
                    this.Update();
                }
            }
        }

        IWatch mSelectWatch;
        /// <summary>
        /// Null after the new-watch row is chosen, so ItemSelected handlers read this to tell a
        /// chosen watch from a request for a new one.
        /// </summary>
        internal IWatch SelectWatch
        {
            get { return mSelectWatch; }
        }

        //TestTag設定用
        int TestWatchNum = 1;
        public BtOnOverlay()
        {
            var theme = App.Model.AppTheme();

            // Black at 90% opacity dims whatever lies under the popup.
            this.BackgroundColor = Color.FromRgba(0.0, 0.0, 0.0, 0.9);

            //タイトル領域
            var layoutCanel = new BoxView
            {
                AutomationId = "ATView_Close"
            };
            var btnCanel = new CasioImage
            {
                Source = "cmn_btn_close"
            };

            //設定領域
            //Z-GRIDの設定領域中身
            mConnectWatchList = new StackLayout
            {
                BackgroundColor = GRAY,
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
            };
            AbsoluteLayout.SetLayoutFlags(mConnectWatchList, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(mConnectWatchList, new Rectangle(0, 0, 1, AbsoluteLayout.AutoSize));

            mLayout = new RelativeLayout();

            ////タイトル領域配置
            mLayout.Children.Add(btnCanel, Constraint.Constant(15), Constraint.Constant(TopMargin() + 15));
            // Transparent box covering everything below the top margin; it carries the close tap
            // recognizer, so tapping empty backdrop closes the popup.
            mLayout.Children.Add(layoutCanel, Constraint.Constant(0.0), Constraint.Constant(TopMargin()),
                Constraint.RelativeToParent((RelativeLayout p) => { return p.Width; }),
                Constraint.RelativeToParent((RelativeLayout p) => { return p.Height - TopMargin(); }));

            AbsoluteLayout.SetLayoutFlags(mLayout, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(mLayout,
                new Rectangle(0, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            mTapRecognizer = new TapGestureRecognizer
            {
                AutomationId = "ATRecognizer_Close"
            };
            // The first tap starts the close and later taps only raise tapCount, so the hide
            // sequence and ExecCancel run once even if the user taps repeatedly; tapCount is set
            // back to 0 only by a row click.
            mTapRecognizer.Tapped += async (sender, e) => {
                if(tapCount >= 1) {
                    tapCount ++;
                } else {
                    tapCount += 1;
                    BackButtonPressed(this, new EventArgs());
                }
            };
            // The same recognizer is later added to the title strip, the title label and the note
            // area in Update, so all of them close the popup.
            layoutCanel.GestureRecognizers.Add(mTapRecognizer);
            Children.Add(mLayout);
        }


        /// <summary>
        /// Row rebuilding runs on the main thread; the layout maths that follows runs after it and
        /// appends a new sheet, then awaits the slide-in.
        /// </summary>
        private async void Update()
        {
            IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();
            await Device.InvokeOnMainThreadAsync(() => {
                mConnectWatchList.Children.Clear();
                // Order of children: a full-width separator, then each watch row followed by a
                // separator indented 55, then the new-watch row and a final full-width separator.
                mConnectWatchList.Children.Add(new CasioSeparator { Color = LINECOLOR});
                foreach(var watch in mRegisteredWatches) {
                    mConnectWatchList.Children.Add(CreateLineButton(watch));
                    mConnectWatchList.Children.Add(
                        new CasioSeparator {
                            Margin = new Thickness(55, 0, 0, 0),
                            Color = LINECOLOR
                        });
                }
                mConnectWatchList.Children.Add(CreateAnotherLineButton());
                mConnectWatchList.Children.Add(new CasioSeparator { Color = LINECOLOR });
            });

            // Room the list may take: the popup height minus the status bar, the 44 top margin and
            // the 100 note area.
            var height = HeightRequest - (CasioViewConstants.STATUS_BAR_HEIGHT + TOP_MARGIN + BOTTOM_MARGIN);
            // One 45.5 step per watch plus one for the new-watch row, and 0.5 extra; with 3
            // watches this gives 4 × 45.5 + 0.5 = 182.5.
            var total = ((mRegisteredWatches.Count + 1) * 45.5) + 0.5;

            // If the rows need more than the room available, the list is capped and the ScrollView
            // lets the rest scroll.
            var listHeight = Math.Min(total, height);

            var labelHeight = 31;
            var topMargin = 15;

            var labelTap = new CasioLabel {
                AutomationId = "ATLabel_Close"
            };
            AbsoluteLayout.SetLayoutFlags(labelTap, AbsoluteLayoutFlags.WidthProportional);
            // Invisible strip 46 tall (31 + 15) across the sheet's top, covering the gap above the
            // title and the title itself, so it too closes the popup.
            AbsoluteLayout.SetLayoutBounds(labelTap, new Rectangle(0, 0, 1, labelHeight + 15));
            labelTap.GestureRecognizers.Add(mTapRecognizer);

            var label = new CasioLabel {
                AutomationId = "ATLabel_Text",
                Margin = new Thickness(40, 0, 15, 0),
                HorizontalTextAlignment = TextAlignment.Center,
                DesignFont = CasioLabel.TITLE,
                FontSize = FONTSIZE,
                TextColor = TEXTCOLOR,
                Text = AppResources.previously_registered_watch,
                Ellipsize = CasioLabel.CasioLabelTruncate.Middle
            };
            AbsoluteLayout.SetLayoutFlags(label, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(label, new Rectangle(0, topMargin, 1, labelHeight));
            label.GestureRecognizers.Add(mTapRecognizer);

            var scroll = new ScrollView {
                Content = mConnectWatchList
            };

            // The list starts just under the title, at 15 + 31 = 46.
            double startPos = topMargin + labelHeight;

            AbsoluteLayout.SetLayoutFlags(scroll, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(scroll, new Rectangle(0, startPos, 1, listHeight));

            var labelNote = new CasioLabel {
                AutomationId = "ATLabel_Note",
                Margin = new Thickness(15, 0),
                FontSize = 11,
                TextColor = Color.FromHex("#7B828F"),
                Text = AppResources.select_the_watch_to_connect_and_display_it_in_the_app_screen
            };
            AbsoluteLayout.SetLayoutFlags(labelNote, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(labelNote, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var back = new AbsoluteLayout {
                AutomationId = "ATView_Popup",
                Children = { labelNote }
            };
            // The note area sits directly under the list, whatever height the list got.
            double backStartPos = startPos + listHeight;

            AbsoluteLayout.SetLayoutFlags(back, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(back, new Rectangle(0, backStartPos, 1, BOTTOM_MARGIN));
            back.GestureRecognizers.Add(mTapRecognizer);

            // A short list gives a sheet of exactly title + list + note, e.g. 46 + 182.5 + 100 =
            // 328.5; a long list makes the sheet fill the popup below the status bar and top
            // margin, plus the 46 title height.
            if(total < height) {
                mAnimItemHeight = topMargin + labelHeight + listHeight + BOTTOM_MARGIN;
            }
            else {
                mAnimItemHeight = HeightRequest - (CasioViewConstants.STATUS_BAR_HEIGHT + TOP_MARGIN) + labelHeight + topMargin;
            }
            mAnimItemLayout = new AbsoluteLayout {
                HeightRequest = mAnimItemHeight,
                WidthRequest = WidthRequest,
                TranslationY = mAnimItemHeight,

                Children = { labelTap, label, scroll, back }
            };
            AbsoluteLayout.SetLayoutFlags(mAnimItemLayout, AbsoluteLayoutFlags.None);
            // Placed so its bottom meets the popup's bottom; TranslationY starts equal to its
            // height, so it begins off screen until ShowLayoutAnimation moves it to 0.
            AbsoluteLayout.SetLayoutBounds(mAnimItemLayout, new Rectangle(0, HeightRequest - mAnimItemHeight, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Children.Add(mAnimItemLayout);
            await ShowLayoutAnimation(mAnimItemLayout);
        }

        int tapCount = 0;

        /// <summary>
        /// Uses the same once-only tapCount guard as the close tap and always returns true.
        /// </summary>
        public override bool SendBackButtonPressed()
        {
            if (tapCount >= 1)
            {
                tapCount++;
            }
            else
            {
                tapCount += 1;
                BackButtonPressed(this, new EventArgs());
            }
            return true;
        }

        /// <summary>
        /// Waits for the slide-down, then a further 500 ms, before ExecCancel.
        /// </summary>
        private async void BackButtonPressed(object sender, EventArgs e)
        {
            await HideLayoutAnimation(mAnimItemLayout);
            await Task.Delay(500);
            this.ExecCancel();
        }

        /// <summary>
        /// Base-class hook; fades only the title area (close button and backdrop box) in over 100
        /// ms, separately from the sheet's own slide.
        /// </summary>
        protected override void ShowAnimation()
        {
            mLayout.FadeTo(1, 100U, Easing.Linear);
        }

        /// <summary>
        /// レイアウトアニメーション
        /// </summary>
        /// <param name="aLayout">Layout.</param>
        private async Task ShowLayoutAnimation(AbsoluteLayout aLayout)
        {
            await Device.InvokeOnMainThreadAsync(
                () => {
                    if(aLayout != null) {
                        var animation = new Animation();

                        //背景
                        aLayout.Opacity = 0;
                        Action<double> pAlfaCallback = (double v) => { aLayout.Opacity = v; };
                        // Fades the sheet from 0 to 1 while the next step slides it from
                        // mAnimItemHeight up to 0, both within one Animation committed under
                        // ANIMATION_HANDLE.
                        AnimUtils.AddAnimation(animation, pAlfaCallback, ANIM_MAX_TIME, 50, 200, 0, 1.0, Easing.Linear);

                        // Y軸座標
                        Action<double> pYCallback = (double v) => { aLayout.TranslationY = v; };
                        AnimUtils.AddAnimation(animation, pYCallback, ANIM_MAX_TIME, 50, 200, mAnimItemHeight, 0.0, Easing.Linear);

                        // 動作開始.
                        animation.Commit(this, ANIMATION_HANDLE, 20, ANIM_MAX_TIME);
                    }
                });
        }

        /// <summary>
        /// Base-class hook that fades the title area out over 100 ms.
        /// </summary>
        protected override void HideAnimation()
        {
            mLayout.FadeTo(0, 100U, Easing.Linear);
        }

        private async Task HideLayoutAnimation(AbsoluteLayout aLayout)
        {
            await Device.InvokeOnMainThreadAsync(
                () => {
                    if(aLayout != null) {
                        var animation = new Animation();

                        //背景
                        aLayout.Opacity = 1.0;
                        Action<double> pAlfaCallback = (double v) => { aLayout.Opacity = v; };
                        // Mirror of ShowLayoutAnimation: opacity 1 to 0 and TranslationY 0 to
                        // mAnimItemHeight, committed under the same handle name on this popup.
                        AnimUtils.AddAnimation(animation, pAlfaCallback, ANIM_MAX_TIME, 50, 200, 1.0, 0, Easing.Linear);

                        // Y軸座標
                        Action<double> pYCallback = (double v) => { aLayout.TranslationY = v; };
                        AnimUtils.AddAnimation(animation, pYCallback, ANIM_MAX_TIME, 50, 200, 0.0, mAnimItemHeight, Easing.Linear);

                        // 動作開始.
                        animation.Commit(this, ANIMATION_HANDLE, 20, ANIM_MAX_TIME);
                    }
                });
        }

        CasioSettingLineButton CreateLineButton(RegisteredWatch aRegisteredWatch)
        {
            var layout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Children = {
                    new CasioImage {
                        // Model image, nickname, and a check mark shown only for the watch whose
                        // identifier matches BehindWatch.
                        Source = GshockAppPage.ImageOfWatchModel(aRegisteredWatch.WatchModel),
                        Style = SettingsStyle.SettingCellImageStyle()
                    },
                    new CasioLabel {
                        AutomationId = "ATLabel_Watch"+ TestWatchNum.ToString(),
                        Text = aRegisteredWatch.NickName,
                        Style = SettingsStyle.SettingCellNameStyle(),
                        Margin = new Thickness(5, 0, 0, 0),
                        HeightRequest = 15,
                        TextColor = TEXTCOLOR,
                    },
                    new CasioImage {
                        VerticalOptions = LayoutOptions.Center,
                        Margin = new Thickness(5, 0, 0, 0),
                        Source = "cmn_cell_check",
                        IsVisible = CheckIsVisible(aRegisteredWatch.Identifier)
                    }
                }
            };

            AbsoluteLayout.SetLayoutFlags(layout, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(layout, new Rectangle(0, 0, 1.0, 1.0));

            var buttonLayout = new CasioSettingLineButton {
                AutomationId = "ATButton_Watch" + TestWatchNum.ToString(),
                Style = SettingsStyle.SettingCellSingleStyle(),
                Children = { layout },
                BackgroundColor = GRAY
            };
            // If a close is already under way, tapCount is at least 1, so this click only
            // increments it and selects nothing; otherwise tapCount is held at 1 while
            // ItemSelected handlers run, then set back to 0 so later clicks work again.
            buttonLayout.Clicked += (object sender, EventArgs e) => {
                if(tapCount >= 1){
                    tapCount++;  
                }else{
                    tapCount += 1;
                    mSelectWatch = aRegisteredWatch;
                    ItemSelected?.Invoke(this, new EventArgs());
                    tapCount = 0;
                }
              
            };
            return buttonLayout;
        }

        bool CheckIsVisible(string aRegisteredWatchIdentifier)
        {
            // Ordinal string equality; when mBehindWatchIdentifier is null only a null identifier
            // would match, but Update does not run while it is null.
            if (aRegisteredWatchIdentifier == mBehindWatchIdentifier) {
                return true;
            }
            return false;
        }


        CasioSettingLineButton CreateAnotherLineButton()
        {
            var layout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Children = {
                    new CasioImage {
                        Source = "cmn_cell_icon_add_watch",
                        Style = SettingsStyle.SettingCellImageStyle()
                    },
                    new CasioLabel {
                        AutomationId = "ATLabel_NewWatch",
                        Text = AppResources.connect_to_new_watch,
                        Style = SettingsStyle.SettingCellNameStyle(),
                        Margin = new Thickness(5, 0, 0, 0),
                        HeightRequest = 15,
                        TextColor = TEXTCOLOR,
                    }
                }
            };

            AbsoluteLayout.SetLayoutFlags(layout, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(layout, new Rectangle(0, 0, 1.0, 1.0));

            var buttonLayout = new CasioSettingLineButton {
                AutomationId = "ATButton_NewWatch",
                Style = SettingsStyle.SettingCellSingleStyle(),
                Children = { layout },
                BackgroundColor = GRAY
            };
            // Same guard as the watch rows, but SelectWatch is cleared to null to signal the
            // new-watch choice.
            buttonLayout.Clicked += (object sender, EventArgs e) => {
                if (tapCount >= 1)
                {
                    tapCount++;
                }
                else
                {
                    tapCount += 1;
                    mSelectWatch = null;
                    ItemSelected?.Invoke(this, new EventArgs());
                    tapCount = 0;
                }
            };
            return buttonLayout;
        }


        double TopMargin()
        {
            // Top of the content area: the navigation page's content top margin plus the status
            // bar height.
            return CasioNavigationPage.ContentsAreaMargin.Top + CasioViewConstants.STATUS_BAR_HEIGHT;
        }
    }
}
