/*
 * Builds a one-card walkthrough screen for a watch model and reports its first appearance to
 * analytics. CreateContents sizes a single ExpandYourWatchCard to the navigation contents area and
 * adds it to the page. The card stacks a full-size black fill, background art, text art, a title
 * and a description, and its next button pops the parent page. The first-run flag passed to the
 * constructor hides the back button and decides whether the next button gets a label.
 */
using static CASIO_UI_Kit.CasioViewConstants;
using static CASIO_UI_Kit.ResXHelper;
using Xamarin.Forms;

using CASIO_UI_Kit;
using CASIO_Lib;
using EDIFICE.Resx;

namespace EDIFICE
{
    // イントロ
    internal class WalkthroughPageQXR550 : WalkthroughPage
    {
        protected override string ScreenNameForAnalytics { get { return ScreenNameResources.sr_walkthrough; } }

        /// <summary>
        /// Set once by the constructor; it decides whether the back button shows and whether the
        /// card's next button gets a label.
        /// </summary>
        private readonly bool mFirstTime;
        public WalkthroughPageQXR550(bool aFirstTime) : base()
        {
            mFirstTime = aFirstTime;
            // mFirstTime is assigned first because CreateContents passes it to the card, so it
            // must already hold the caller's value if Initialize reaches that method.
            Initialize();
        }
        /// <summary>
        /// Separate from mFirstTime: it starts true for every instance and only stops a second
        /// analytics send when the page reappears.
        /// </summary>
        private bool mIsFirstTime = true;

        protected override void CreateContents()
        {
            double width = App.Model.Navigation.ContentsArea.Width;
            double height = App.Model.Navigation.ContentsArea.Height;

            ExpandYourWatchCard expandYourWatchCard = new ExpandYourWatchCard(this, mFirstTime);
            expandYourWatchCard.LayoutContent(width, height);
            AbsoluteLayout.SetLayoutFlags(expandYourWatchCard, AbsoluteLayoutFlags.None);
            // Absolute bounds at the origin make the card fill the whole contents area.
            AbsoluteLayout.SetLayoutBounds(expandYourWatchCard, new Rectangle(0, 0, width, height));
            Elements.Add(expandYourWatchCard);
        }

        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();
            // On first run there is no way back, so the back button is hidden; later visits show
            // it.
            NavigationBar.LeftButton.IsVisible = !mFirstTime;
        }

        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();
            // Analyticsに送信 - 2021/10/20 - G4-19
            if (mIsFirstTime)
            {
                var mAdobeAnalytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
                mAdobeAnalytics.TrackState(AdobeAnalytics.AdobeTrackState.TutorialBluetoothCheck, null);
                mIsFirstTime = false;
            }
        }
        /// <summary>
        /// Gets the parent page so its next button can pop that page, and the first-run flag to
        /// pick its button text.
        /// </summary>
        private class ExpandYourWatchCard : WalkthroughCardItem
        {
            private readonly GshockAppPage mParent;
            private readonly bool mFirstTime;

            public ExpandYourWatchCard(GshockAppPage aParent, bool aFirstTime) : base()
            {
                mParent = aParent;
                mFirstTime = aFirstTime;
            }

            // レイアウトを設定
            public void LayoutContent(double aWidth, double aHeight)
            {
                // Puts the title below the status and navigation bars with a 30-unit gap.
                double topMargin = STATUS_BAR_HEIGHT + NAVIGATION_BAR_HEIGHT + 30;
                CasioImage bg = new CasioImage
                {
                    Source = "qx_r550_walkthrough_bg_01",
                };
                Children.Add(bg);
                // Height grows with width, so the art keeps its proportions; a width of 320 gives
                // 470, and 375 gives about 550.8.
                double bgHeight = 470 * aWidth / 320;
                // Centres the art inside aHeight, below the status bar, then moves it up 12; for
                // width 320 and height 568 this gives STATUS_BAR_HEIGHT + 49 - 12.
                double bgTopMargin = STATUS_BAR_HEIGHT + (aHeight - bgHeight) / 2 - 12;
                AbsoluteLayout.SetLayoutFlags(bg, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(bg, new Rectangle(0, bgTopMargin, aWidth, bgHeight));

                // 黒バック
                CasioImage square = new CasioImage
                {
                    Source = "qx_r500_walkthrough_bg_01_black",
                    Aspect = Aspect.AspectFill
                };
                // Inserted before bg, so this full-size black layer is drawn behind it; child order
                // sets the stacking.
                Children.Insert(0, square);
                // Proportional size 1 by 1 at 0,0 stretches the black layer over the whole card.
                AbsoluteLayout.SetLayoutFlags(square, AbsoluteLayoutFlags.SizeProportional);
                AbsoluteLayout.SetLayoutBounds(square, new Rectangle(0, 0, 1, 1));
                // QR-550用テキストバック
                CasioImage bgText = new CasioImage
                {
                    Source = "qx_r500_walkthrough_bg_01_text"
                };
                Children.Add(bgText);
                AbsoluteLayout.SetLayoutFlags(bgText, AbsoluteLayoutFlags.None);
                // Same bounds as bg, so the text art lies exactly over the background art.
                AbsoluteLayout.SetLayoutBounds(bgText, new Rectangle(0, bgTopMargin, aWidth, bgHeight));
                CasioLabel title = new CasioLabel
                {
                    AutomationId = "ATLabel_Title",
                    Text = AppResources.expand_your_watch_en,
                    HorizontalTextAlignment = TextAlignment.Center,
                    DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
                    FontSize = 20,
                    TextColor = Color.White,
                    FontAttributes = FontAttributes.Italic
                };
                Children.Add(title);
                AbsoluteLayout.SetLayoutFlags(title, AbsoluteLayoutFlags.WidthProportional);
                // A proportional width of 1 spans the full card, so the centred text sits in the
                // middle; the height fits the text.
                AbsoluteLayout.SetLayoutBounds(title, new Rectangle(0, topMargin, 1, AbsoluteLayout.AutoSize));

                // 本文テキスト
                CasioLabel text = new CasioLabel
                {
                    AutomationId = "ATLabel_Description",
                    Text = AppResources.have_fun_using_the_watch_with_a_variety_of_functions,
                    DesignFont = CasioLabel.HIRA_KAKU_PRO_N_W6,
                    FontSize = 12,
                    LineSpacingExtra = 6,
                    TextColor = Color.White,
                    Margin = new Thickness(15.0, 0.0),
                    HorizontalTextAlignment = TextAlignment.Center,
                };
                Children.Add(text);
                // Based on half the card height, not on the art; a height of 568 puts the text top
                // at 464.
                double textTopMargin = aHeight * 0.5 + 180;

                // With XProportional, an X of 0.5 centres the auto-sized label across the card.
                AbsoluteLayout.SetLayoutFlags(text, AbsoluteLayoutFlags.XProportional);
                AbsoluteLayout.SetLayoutBounds(text,
                    new Rectangle(0.5, textTopMargin, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }

            public override void MNextButton_Handler()
            {
                // The card does not move to another card; the next button closes the walkthrough
                // page.
                mParent.Navigation.Pop(false, null, null);
            }

            public override string NextButtonText()
            {
                // Only a first-run page gets the start label; otherwise null is returned.
                if (mFirstTime)
                {
                    return AppResources.start_en;
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
