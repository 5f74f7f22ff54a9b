/*
 * Builds a card walkthrough: Initialize gets the cards from the subclass through CreateContents,
 * stacks them in one AbsoluteLayout and adds a bottom button and, for more than one card, a row of
 * tappable dots. Dot taps and completed horizontal pans both go through ShowPage, which checks the
 * index, calls OnPageChanging, then has UpdatePage show only the current card, highlight its dot
 * and take the button text from that card. Initialize must run before any page change, because it
 * creates mNextButton and the gesture handlers.
 */
using System;
using System.Collections.Generic;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// Tutorial pages shown as cards one at a time: a swipe (or a tap on a page dot) turns the
    /// page, the button at the bottom does what the card shown says (NextButtonText /
    /// MNextButton_Handler). A card without a button text has no button.
    /// </summary>
    internal abstract class WalkthroughPage : GshockAppPage
    {
        private const double BUTTON_HEIGHT = 44;
        private const double BUTTON_MARGIN = 30;
        private const double DOT_SIZE = 8;
        /// <summary>
        /// A completed pan must pass this many points to turn the page; a TotalX of -60 goes
        /// forward, while -40 does nothing.
        /// </summary>
        private const double SWIPE_DISTANCE = 50;

        private readonly List<View> mDots = new List<View>();
        private CasioButton mNextButton;
        private int mPageIndex;
        /// <summary>
        /// Holds the last TotalX of the running pan, because the Completed case reads this field
        /// and not the event's values.
        /// </summary>
        private double mPanX;

        /// <summary>
        /// The cards, in page order (added by CreateContents).
        /// </summary>
        protected List<WalkthroughCardItem> Elements { get; } = new List<WalkthroughCardItem>();

        protected abstract void CreateContents();

        protected WalkthroughPage()
        {
            ExpandContentToNavigationBar = true;
        }

        /// <summary>
        /// Builds the page from the cards of CreateContents; the first card is shown.
        /// </summary>
        protected void Initialize()
        {
            // Clearing first lets Initialize run again without doubling the cards or dots.
            Elements.Clear();
            mDots.Clear();
            CreateContents();

            var layout = new AbsoluteLayout();
            foreach (WalkthroughCardItem card in Elements)
            {
                layout.Children.Add(card);
            }

            mNextButton = new CasioButton
            {
                AutomationId = "ATButton_Next",
                Style = SettingsStyle.SettingButtonStyle(),
                FontSize = 14,
                TextColor = Color.White,
                BackgroundColor = Color.FromHex("#3471ea"),
            };
            mNextButton.Clicked += NextButton_Clicked;
            // The button is centred at the bottom at full width, in a band 74 high (44 + 30).
            layout.Children.Add(mNextButton,
                new Rectangle(0.5, 1, 1, BUTTON_HEIGHT + BUTTON_MARGIN),
                AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);

            // With a single card mDots stays empty, so the dot loop in UpdatePage does nothing.
            if (Elements.Count > 1)
            {
                var dots = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = DOT_SIZE };
                for (int i = 0; i < Elements.Count; i++)
                {
                    // A copy of i, so each tap handler keeps its own index and not the loop's
                    // final value.
                    int index = i;
                    var dot = new BoxView { WidthRequest = DOT_SIZE, HeightRequest = DOT_SIZE, CornerRadius = DOT_SIZE / 2, AutomationId = "ATView_Page" + i };
                    var tap = new TapGestureRecognizer();
                    tap.Tapped += (s, e) => ShowPage(index);
                    dot.GestureRecognizers.Add(tap);
                    dots.Children.Add(dot);
                    mDots.Add(dot);
                }
                // The dots band is 104 high (44 + 60) and bottom-aligned, so the dots sit above
                // the button's band.
                layout.Children.Add(dots,
                    new Rectangle(0.5, 1, AbsoluteLayout.AutoSize, BUTTON_HEIGHT + BUTTON_MARGIN * 2),
                    AbsoluteLayoutFlags.PositionProportional);
            }

            var pan = new PanGestureRecognizer();
            pan.PanUpdated += OnPanUpdated;
            layout.GestureRecognizers.Add(pan);

            Content = layout;
            // The index is set directly, not through ShowPage, so OnPageChanging is not raised for
            // the first card.
            mPageIndex = 0;
            UpdatePage();
        }

        /// <summary>
        /// Called before the page shown changes from prevPageIndex to nextPageIndex.
        /// </summary>
        protected virtual void OnPageChanging(int prevPageIndex, int nextPageIndex)
        {
        }

        private void ShowPage(int aIndex)
        {
            // Swiping past either end or tapping the current dot is ignored here, without calling
            // OnPageChanging.
            if (aIndex < 0 || aIndex >= Elements.Count || aIndex == mPageIndex)
            {
                return;
            }
            OnPageChanging(mPageIndex, aIndex);
            mPageIndex = aIndex;
            UpdatePage();
        }

        private void UpdatePage()
        {
            for (int i = 0; i < Elements.Count; i++)
            {
                Elements[i].IsVisible = (i == mPageIndex);
            }
            for (int i = 0; i < mDots.Count; i++)
            {
                mDots[i].BackgroundColor = (i == mPageIndex) ? Color.White : Color.Gray;
            }
            // With no cards the text is null, which hides the button and avoids indexing an empty
            // list.
            string text = (Elements.Count > 0) ? Elements[mPageIndex].NextButtonText() : null;
            mNextButton.Text = text;
            mNextButton.IsVisible = !string.IsNullOrEmpty(text);
        }

        private void NextButton_Clicked(object sender, EventArgs e)
        {
            if (mPageIndex < Elements.Count)
            {
                Elements[mPageIndex].MNextButton_Handler();
            }
        }

        private void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Running:
                    mPanX = e.TotalX;
                    break;
                case GestureStatus.Completed:
                    // A leftward drag (negative TotalX) moves to the next card and a rightward one
                    // to the previous card.
                    if (mPanX < -SWIPE_DISTANCE)
                    {
                        ShowPage(mPageIndex + 1);
                    }
                    else if (mPanX > SWIPE_DISTANCE)
                    {
                        ShowPage(mPageIndex - 1);
                    }
                    mPanX = 0;
                    break;
                default:
                    // Other states, such as Started or Canceled, reset the distance so that an old
                    // pan cannot turn the page.
                    mPanX = 0;
                    break;
            }
        }
    }
}
