/*
 * Builds a page's top bar from three slots side by side on an absolute layout, plus a thin
 * separator along its bottom edge. Each slot shows the top view of its own stack. The constructor
 * pushes a default left button, a title label bound to the page's Title, and a right button, so
 * popping a stack back to its bottom restores these defaults. Button taps are raised as events,
 * and when nothing handles the left tap, the left button asks the page's navigation to go back.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace CASIO_UI_Kit
{
    /// <summary>
    /// The bar at the top of a page: a left, a title and a right slot, each a stack of views
    /// (the top one shown), and a separator line at the bottom. Content is the bar's layout.
    /// </summary>
    public class CasioNavigationBar : ContentView
    {
        /// <summary>
        /// These keys are looked up in KitTheme.Theme; the constructor and ShowSettingsButton read
        /// ThemeKey, ThemeLeftImageKey and ThemeSettingsImageKey.
        /// </summary>
        public const string ThemeKey = "CasioNavigationBar";
        public const string ThemeIndicatorColor = "CasioNavigationBar.Indicator";
        public const string ThemeLeftImageKey = "CasioNavigationBar.LeftImage";
        public const string ThemeRightImageKey = "CasioNavigationBar.RightImage";
        public const string ThemeSettingsImageKey = "IMAGE_BARBUTTON_SETTING";
        public const string ThemeCancelTextKey = "CasioNavigationBar.CancelText";

        /// <summary>
        /// A LeftButtonTapped subscriber replaces the default back navigation, while
        /// RightButtonTapped is raised even after the settings notification.
        /// </summary>
        public event EventHandler LeftButtonTapped;
        public event EventHandler RightButtonTapped;

        private readonly CasioContentPage mPage;
        private readonly AbsoluteLayout mLayout;
        private readonly ContentView mLeftSlot;
        private readonly ContentView mTitleSlot;
        private readonly ContentView mRightSlot;
        private readonly BoxView mSeparator;
        /// <summary>
        /// There is one stack per slot, and a slot's Content is the top view of its stack, or null
        /// once that stack has been emptied.
        /// </summary>
        private readonly Stack<View> mLeftViews = new Stack<View>();
        private readonly Stack<View> mTitleViews = new Stack<View>();
        private readonly Stack<View> mRightViews = new Stack<View>();
        private readonly CasioNavigationBarButton mLeftButton;
        private readonly CasioNavigationBarButton mRightButton;
        private readonly CasioLabel mLeftLabel;
        private readonly CasioLabel mRightLabel;
        private readonly CasioImage mLeftImage;
        private readonly CasioImage mRightImage;
        private readonly CasioLabel mTitleLabel;
        /// <summary>
        /// True while the right button shows the settings image; RightText clears it, and while it
        /// is set OnRightTapped also notifies the page.
        /// </summary>
        private bool mSettingsMode;

        internal CasioNavigationBar(CasioContentPage page)
        {
            mPage = page;
            ICasioTheme theme = KitTheme.Theme;

            // The left image and label fill the same button area, and the label starts hidden, so
            // the themed image shows until LeftText is set.
            mLeftImage = new CasioImage { Source = theme?.GetImageString(ThemeLeftImageKey) };
            mLeftLabel = new CasioLabel { VerticalTextAlignment = TextAlignment.Center, IsVisible = false };
            mLeftButton = new CasioNavigationBarButton();
            mLeftButton.Children.Add(mLeftImage, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            mLeftButton.Children.Add(mLeftLabel, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            mLeftButton.Clicked += (sender, e) => OnLeftTapped();

            mRightLabel = new CasioLabel { VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.End };
            // The right button starts hidden and appears only after RightText gets a non-null
            // value or ShowSettingsButton(true) is called.
            mRightButton = new CasioNavigationBarButton { IsVisible = false };
            mRightImage = new CasioImage { IsVisible = false };
            mRightButton.Children.Add(mRightImage, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            mRightButton.Children.Add(mRightLabel, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            mRightButton.Clicked += (sender, e) => OnRightTapped();

            mTitleLabel = new CasioLabel { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            // Binding to the page's Title means the title text follows later changes to it.
            mTitleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Page.Title), source: page));
            // Without a theme, the bar keeps the default background and text colours.
            if (theme != null)
            {
                BackgroundColor = theme.GetBackgroundColor(ThemeKey);
                mTitleLabel.TextColor = theme.GetTextColor(ThemeKey);
                mLeftLabel.TextColor = theme.GetTextColor(ThemeKey);
                mRightLabel.TextColor = theme.GetTextColor(ThemeKey);
            }

            mLeftSlot = new ContentView();
            mTitleSlot = new ContentView();
            mRightSlot = new ContentView();
            mSeparator = new BoxView { Color = Color.Transparent };

            mLayout = new AbsoluteLayout();
            // The bounds are proportional: the title spans the middle 60% of the width (from 0.2
            // to 0.8), and each side slot takes 20% at its own edge.
            mLayout.Children.Add(mTitleSlot, new Rectangle(0.5, 0, 0.6, 1), AbsoluteLayoutFlags.All);
            mLayout.Children.Add(mLeftSlot, new Rectangle(0, 0, 0.2, 1), AbsoluteLayoutFlags.All);
            mLayout.Children.Add(mRightSlot, new Rectangle(1, 0, 0.2, 1), AbsoluteLayoutFlags.All);
            mLayout.Children.Add(mSeparator, new Rectangle(0, 1, 1, 1), AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            base.Content = mLayout;

            // These pushes form the bottom of each stack, so PopLeftView and its siblings return
            // to these default views.
            PushLeftView(mLeftButton);
            PushTitleView(mTitleLabel);
            PushRightView(mRightButton);
        }

        /// <summary>
        /// This hides ContentView.Content with a getter only, so through this type the layout can
        /// be read but not replaced.
        /// </summary>
        public new View Content
        {
            get { return mLayout; }
        }

        public CasioNavigationBarButton LeftButton
        {
            get { return mLeftButton; }
        }

        public CasioNavigationBarButton RightButton
        {
            get { return mRightButton; }
        }

        /// <summary>
        /// The property is write-only, and a null value hides the image.
        /// </summary>
        public string LeftImage
        {
            set
            {
                mLeftImage.Source = value;
                mLeftImage.IsVisible = value != null;
            }
        }

        /// <summary>
        /// A non-null text shows the label in place of the image; a null text brings the image
        /// back.
        /// </summary>
        public string LeftText
        {
            set
            {
                mLeftLabel.Text = value;
                mLeftLabel.IsVisible = value != null;
                mLeftImage.IsVisible = value == null;
            }
        }

        /// <summary>
        /// Switches the right button to text mode, and a null text hides the whole button.
        /// </summary>
        public string RightText
        {
            set
            {
                mSettingsMode = false;
                mRightImage.IsVisible = false;
                mRightLabel.Text = value;
                mRightButton.IsVisible = value != null;
            }
        }

        public Color SeparatorColor
        {
            set { mSeparator.Color = value; }
        }

        /// <summary>
        /// Shows the themed settings image on the right button, or hides the button when visible is
        /// false; any right text is cleared in both cases.
        /// </summary>
        internal void ShowSettingsButton(bool visible)
        {
            mSettingsMode = visible;
            mRightLabel.Text = null;
            mRightImage.Source = visible ? KitTheme.Theme?.GetImageString(ThemeSettingsImageKey) : null;
            mRightImage.IsVisible = visible;
            mRightButton.IsVisible = visible;
        }

        /// <summary>
        /// With no subscriber, the tap falls back to BackFrom, which pops only when this bar's page
        /// is on top and was not pushed as not popable.
        /// </summary>
        private void OnLeftTapped()
        {
            if (LeftButtonTapped != null)
            {
                LeftButtonTapped(this, EventArgs.Empty);
            }
            else
            {
                mPage.Navigation?.BackFrom(mPage);
            }
        }

        /// <summary>
        /// In settings mode the page is told first, and RightButtonTapped is then still raised for
        /// any subscriber.
        /// </summary>
        private void OnRightTapped()
        {
            if (mSettingsMode)
            {
                mPage.SendSettingsNavigationClicked();
            }
            RightButtonTapped?.Invoke(this, EventArgs.Empty);
        }

        public void PushLeftView(View view)
        {
            Push(mLeftViews, mLeftSlot, view);
        }

        public void PopLeftView()
        {
            Pop(mLeftViews, mLeftSlot);
        }

        public void PushRightView(View view)
        {
            Push(mRightViews, mRightSlot, view);
        }

        public void PopRightView()
        {
            Pop(mRightViews, mRightSlot);
        }

        public void PushTitleView(View view)
        {
            Push(mTitleViews, mTitleSlot, view);
        }

        public void PopTitleView()
        {
            Pop(mTitleViews, mTitleSlot);
        }

        private static void Push(Stack<View> views, ContentView slot, View view)
        {
            views.Push(view);
            slot.Content = view;
        }

        /// <summary>
        /// Popping an empty stack is allowed and leaves the slot blank; for example, after one push
        /// over the default view, two pops empty the slot.
        /// </summary>
        private static void Pop(Stack<View> views, ContentView slot)
        {
            if (views.Count > 0)
            {
                views.Pop();
            }
            slot.Content = views.Count > 0 ? views.Peek() : null;
        }
    }
}
