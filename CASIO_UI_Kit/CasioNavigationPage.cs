/*
 * Keeps a stack of CasioContentPages and shows the top one over its background, beneath a
 * status-bar strip and an overlay layer. Push, Pop and PopTo change the stack first and then call
 * Transition. Transition puts the entering view into the page layer, raises the pages' lifecycle
 * calls and, after an optional animation, removes the leaving view. InsertPage and RemovePage
 * change only the stack below the top. A running transition is held in mFinishTransition, and
 * Push, Pop and PopTo each call FinishTransition first, so the previous transition is settled
 * before the stack changes again. Overlays live in their own layer, may take the user's input and
 * receive the back key before any page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace CASIO_UI_Kit
{
    /// <summary>
    /// Builds the animation of a page transition from the view of the page that comes on top and
    /// the view of the page that leaves (either may be null); isPop tells a pop from a push.
    /// </summary>
    public delegate Animation PageTransitionAnimationCreator(View enteringPage, View leavingPage, bool isPop);

    /// <summary>
    /// Restorable record of one stacked page: its class name.
    /// </summary>
    public class CasioContentPageSaveData
    {
        public string ClassName { get; set; }
    }

    /// <summary>
    /// The app's navigation: a stack of CasioContentPages, each with a background view. Its
    /// Content is one layout holding the background of the top page, the top page's view, the
    /// status bar background and the overlays, in that order.
    /// </summary>
    public class CasioNavigationPage : ContentPage
    {
        public delegate void OnBackgroundChangedHandler(View background);

        public event OnBackgroundChangedHandler OnBackgroundChanged;
        public event Action<bool> OnStatusBarBackgroundChanged;

        /// <summary>
        /// Transitions are committed under this name so FinishTransition can abort the running one;
        /// each lasts TRANSITION_LENGTH, which is 250 ms.
        /// </summary>
        private const string TRANSITION_ANIMATION = "CasioNavigationPage_Transition";
        private const uint TRANSITION_LENGTH = 250;

        /// <summary>
        /// A stack entry holds the page, the background shown under it, and whether the user's back
        /// (key or bar button) may pop it.
        /// </summary>
        private class StackEntry
        {
            public CasioContentPage Page;
            public View Background;
            public bool NoPopable;
        }

        private readonly List<StackEntry> mStack = new List<StackEntry>();
        /// <summary>
        /// A log of stack operations in order, as text such as "push PageType" or "pop to
        /// PageType", returned by DumpPageStackHistory.
        /// </summary>
        private readonly List<string> mHistory = new List<string>();
        private readonly List<ICasioOverlay> mOverlays = new List<ICasioOverlay>();
        // The alert over the pages, whichever page showed it (CasioContentPage.ShowAlert).
        internal CasioContentPage.AlertView mAlert;
        // Overlays whose Show took the user's input (a loading cover); hiding one gives it back.
        private readonly HashSet<ICasioOverlay> mInputTakers = new HashSet<ICasioOverlay>();
        private readonly AbsoluteLayout mRootLayout;
        private readonly ContentView mBackgroundLayer;
        private readonly AbsoluteLayout mPageLayer;
        private readonly BoxView mStatusBarBackground;
        private readonly AbsoluteLayout mOverlayLayer;
        private View mCurrentBackground;
        /// <summary>
        /// Completes the current transition when called and is null when none is running;
        /// Transition, the delayed pop in PopTo and FinishTransition all share it.
        /// </summary>
        private Action mFinishTransition;
        private bool mIsUserInteractionEnable = true;
        /// <summary>
        /// Holds the user-interaction state saved when the first overlay is shown, and is checked
        /// when the last one is hidden.
        /// </summary>
        private bool mInteractionBeforeOverlays = true;
        /// <summary>
        /// Holds the last value passed to OnStatusBarBackgroundChanged, so the event fires only on
        /// a change; since it starts false, the first top page with a visible strip raises it.
        /// </summary>
        private bool mLastStatusBarVisible;

        public CasioNavigationPage(CasioContentPage root, View background, bool animated = false)
            : this()
        {
            Push(root, background, animated);
        }

        /// <summary>
        /// Rebuilds the stack from saved class names, bottom first, without animation. Names the
        /// app cannot create are skipped, and a null list or an application that is not an
        /// ICasioUIKit gives an empty stack. Only the first page created gets the background; later
        /// pages inherit it through Push's fallback to the current background.
        /// </summary>
        public CasioNavigationPage(List<CasioContentPageSaveData> saved, View background)
            : this()
        {
            var kit = Application.Current as ICasioUIKit;
            foreach (CasioContentPageSaveData data in saved ?? new List<CasioContentPageSaveData>())
            {
                CasioContentPage page = kit?.CreateInstance(data.ClassName);
                if (page != null)
                {
                    if (mStack.Count == 0)
                    {
                        Push(page, background, false);
                    }
                    else
                    {
                        Push(page, null, false);
                    }
                }
            }
        }

        /// <summary>
        /// The order in which layers are added is their drawing order: background, pages,
        /// status-bar strip, then overlays. The overlay layer starts input-transparent, so touches
        /// reach the pages until an overlay is shown.
        /// </summary>
        private CasioNavigationPage()
        {
            mBackgroundLayer = new ContentView();
            mPageLayer = new AbsoluteLayout();
            mStatusBarBackground = new BoxView { IsVisible = false, Color = Color.Transparent };
            mOverlayLayer = new AbsoluteLayout { InputTransparent = true };
            mRootLayout = new AbsoluteLayout();
            mRootLayout.Children.Add(mBackgroundLayer, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            mRootLayout.Children.Add(mPageLayer, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            // Only the width is proportional, so the strip is STATUS_BAR_HEIGHT units high at the
            // top.
            mRootLayout.Children.Add(mStatusBarBackground, new Rectangle(0, 0, 1, CasioViewConstants.STATUS_BAR_HEIGHT), AbsoluteLayoutFlags.WidthProportional);
            mRootLayout.Children.Add(mOverlayLayer, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            Content = mRootLayout;
            IsForeground = true;
        }

        #region Properties

        /// <summary>
        /// Space above a page's content: the status bar and the navigation bar.
        /// </summary>
        public static Thickness ContentsAreaMargin
        {
            get { return new Thickness(0, CasioViewConstants.STATUS_BAR_HEIGHT + CasioViewConstants.NAVIGATION_BAR_HEIGHT, 0, 0); }
        }

        /// <summary>
        /// The area under the status and navigation bars, in the navigation page's coordinates.
        /// </summary>
        public Rectangle ContentsArea
        {
            get
            {
                // Uses this page's own size once it has been laid out, and the device's scaled
                // screen size before that; the height is clamped so a screen shorter than the bars
                // gives 0 rather than a negative value.
                Size size = ScreenSize;
                double top = ContentsAreaMargin.Top;
                return new Rectangle(0, top, size.Width, Math.Max(0, size.Height - top));
            }
        }

        private Size ScreenSize
        {
            get
            {
                if (Width > 0 && Height > 0)
                {
                    return new Size(Width, Height);
                }
                return Device.Info != null ? Device.Info.ScaledScreenSize : Size.Zero;
            }
        }

        public int CountPages
        {
            get { return mStack.Count; }
        }

        /// <summary>
        /// Milliseconds an animated pop waits before its transition starts.
        /// </summary>
        public int PopDelay { get; set; }

        public bool IsForeground { get; set; }

        public bool IsUserInteractionEnable
        {
            get { return mIsUserInteractionEnable; }
            set
            {
                mIsUserInteractionEnable = value;
                // Disabling interaction makes only the page layer input-transparent; the overlay
                // layer is left as it is.
                mPageLayer.InputTransparent = !value;
            }
        }

        public Color StatusBarBackgroundColor
        {
            get { return mStatusBarBackground.Color; }
            set { mStatusBarBackground.Color = value; }
        }

        private CasioContentPage TopPage
        {
            get { return mStack.Count > 0 ? mStack[mStack.Count - 1].Page : null; }
        }

        #endregion

        #region Stack

        public CasioContentPage PageAt(int index)
        {
            // An index out of range returns null instead of throwing.
            return index >= 0 && index < mStack.Count ? mStack[index].Page : null;
        }

        public int PageIndex(CasioContentPage page)
        {
            // Returns -1 when the page is not in the stack.
            return mStack.FindIndex(e => e.Page == page);
        }

        public void Push(CasioContentPage page, bool animated, PageTransitionAnimationCreator animCreator = null, Action postPageAction = null, bool noPopable = false)
        {
            Push(page, null, animated, animCreator, postPageAction, noPopable);
        }

        /// <summary>
        /// Puts the page on top. A null background keeps the background shown now.
        /// </summary>
        public void Push(CasioContentPage page, View background = null, bool animated = true, PageTransitionAnimationCreator animCreator = null, Action postPageAction = null, bool noPopable = false)
        {
            // Any running transition is settled first, so the page now on top really is the
            // leaving page.
            FinishTransition();
            CasioContentPage leaving = TopPage;
            // The entry stores the background actually used, so a later pop back to this page
            // restores it.
            var entry = new StackEntry { Page = page, Background = background ?? mCurrentBackground, NoPopable = noPopable };
            page.mNavigation = this;
            mStack.Add(entry);
            mHistory.Add("push " + PageName(page));
            Transition(page, entry.Background, leaving, false, animated, animCreator, postPageAction);
        }

        public void Pop(bool animated = true, PageTransitionAnimationCreator animCreator = null, Action postPageAction = null)
        {
            FinishTransition();
            // With one page or none there is nothing below to pop to; otherwise the page just
            // under the top becomes the target.
            if (mStack.Count < 2)
            {
                return;
            }
            PopTo(mStack[mStack.Count - 2].Page, animated, animCreator, postPageAction, true);
        }

        /// <summary>
        /// Pops every page above the given one, a page pushed as not popable too: that only
        /// keeps the user's back from it.
        /// </summary>
        public void PopTo(CasioContentPage page, bool animated, PageTransitionAnimationCreator animCreator = null, Action postPageAction = null, bool forcePop = false)
        {
            FinishTransition();
            int index = PageIndex(page);
            // A page that is not in the stack is ignored.
            if (index < 0)
            {
                return;
            }
            // When the target is already on top there is nothing to pop, but postPageAction still
            // runs.
            if (index == mStack.Count - 1)
            {
                postPageAction?.Invoke();
                return;
            }

            // Overlays that cancel at pop are closed before the stack changes.
            CancelOverlaysAtPop();
            CasioContentPage leaving = TopPage;
            // For example, with stack A, B, C, D and PopTo(B), both C and D are removed. C is
            // disposed at once, while D, the leaving top, is disposed only after its transition so
            // its view can still animate.
            List<StackEntry> removed = mStack.GetRange(index + 1, mStack.Count - index - 1);
            mStack.RemoveRange(index + 1, removed.Count);
            mHistory.Add("pop to " + PageName(page));
            foreach (StackEntry e in removed)
            {
                if (e.Page != leaving)
                {
                    DisposePage(e.Page, this);
                }
            }

            // The target page's stored background comes back with it.
            View background = mStack[index].Background;
            Action afterTransition = () =>
            {
                DisposePage(leaving, this);
                postPageAction?.Invoke();
            };
            if (animated && PopDelay > 0)
            {
                // The transition starts after PopDelay; a push or pop in between settles it at once.
                bool started = false;
                mFinishTransition = () =>
                {
                    started = true;
                    mFinishTransition = null;
                    Transition(page, background, leaving, true, false, animCreator, afterTransition);
                };
                // The timer runs once, because its callback returns false. It starts the animated
                // transition only if FinishTransition has not already run it unanimated; the
                // shared started flag keeps both paths from running.
                Device.StartTimer(TimeSpan.FromMilliseconds(PopDelay), () =>
                {
                    if (!started)
                    {
                        started = true;
                        mFinishTransition = null;
                        Transition(page, background, leaving, true, true, animCreator, afterTransition);
                    }
                    return false;
                });
            }
            else
            {
                Transition(page, background, leaving, true, animated, animCreator, afterTransition);
            }
        }

        /// <summary>
        /// Puts a page into the stack below the top without showing it (0 is the bottom).
        /// </summary>
        public void InsertPage(CasioContentPage page, uint index, View background = null)
        {
            // The index is clamped to Count - 1, so the page always goes below the current top;
            // with 3 pages, index 10 gives 2, right under the top page.
            int at = (int)Math.Min(index, (uint)Math.Max(0, mStack.Count - 1));
            if (mStack.Count == 0)
            {
                at = 0;
            }
            // Without a background, the page takes that of the entry now at its index, which ends
            // up just above it; on an empty stack it takes the current background.
            View pageBackground = background ?? (at < mStack.Count ? mStack[at].Background : mCurrentBackground);
            page.mNavigation = this;
            // The page stays off screen, and its view joins the page layer only when a later
            // transition makes it the top.
            page.State = CasioContentPage.PageState.InvisibleIndex;
            mStack.Insert(at, new StackEntry { Page = page, Background = pageBackground });
            mHistory.Add("insert " + PageName(page) + " at " + at);
        }

        /// <summary>
        /// Removes a page below the top from the stack.
        /// </summary>
        public void RemovePage(uint index)
        {
            // The top page and indexes past it are ignored. Because the comparison is done as
            // long, Count - 1 is -1 on an empty stack, so every index returns early.
            if (index >= mStack.Count - 1)
            {
                return;
            }
            CasioContentPage page = mStack[(int)index].Page;
            mStack.RemoveAt((int)index);
            mHistory.Add("remove " + PageName(page));
            // The page is disposed only if it is not still in the stack at another index.
            DisposePage(page, this);
        }

        public void RemoveAllBackgroundPages()
        {
            RemoveAllBackgroundPages(null);
        }

        /// <summary>
        /// Removes every page but the top one, then calls onDone.
        /// </summary>
        public void RemoveAllBackgroundPages(Action onDone)
        {
            // Each round removes the bottom page, so with n pages, n - 1 rounds leave only the top
            // one; onDone runs even when nothing was removed.
            while (mStack.Count > 1)
            {
                RemovePage(0);
            }
            onDone?.Invoke();
        }

        public string DumpPageStack()
        {
            // Joins the pages' type names from bottom to top, separated by commas.
            return string.Join(",", mStack.Select(e => PageName(e.Page)));
        }

        public string DumpPageStackHistory()
        {
            return string.Join(",", mHistory);
        }

        private static string PageName(CasioContentPage page)
        {
            return page == null ? "null" : page.GetType().Name;
        }

        /// <summary>
        /// Only a page no longer anywhere in this stack is disposed, so a page that is still
        /// present at another index survives.
        /// </summary>
        private static void DisposePage(CasioContentPage page, CasioNavigationPage nav)
        {
            if (page != null && nav.PageIndex(page) < 0)
            {
                page.Dispose();
            }
        }

        #endregion

        #region Transition

        private void Transition(CasioContentPage entering, View background, CasioContentPage leaving, bool isPop, bool animated, PageTransitionAnimationCreator animCreator, Action postPageAction)
        {
            View enteringView = entering.PageView;
            View leavingView = leaving?.PageView;

            SetBackground(background);
            // A view already in the page layer is reused where it is. On a pop, the entering view
            // goes under the others so the leaving page can fade out over it; on a push, it goes
            // on top.
            if (!mPageLayer.Children.Contains(enteringView))
            {
                enteringView.IsVisible = true;
                if (isPop)
                {
                    mPageLayer.Children.Insert(0, enteringView);
                    AbsoluteLayout.SetLayoutBounds(enteringView, new Rectangle(0, 0, 1, 1));
                    AbsoluteLayout.SetLayoutFlags(enteringView, AbsoluteLayoutFlags.All);
                }
                else
                {
                    mPageLayer.Children.Add(enteringView, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
                }
            }
            // By now the stack has already changed, so TopPage is the entering page.
            UpdateStatusBar();

            // The Started calls are made now, and the matching Finished calls run in the finishing
            // action below.
            leaving?.SendDisappearingStarted();
            entering.SendAppearingStarted();

            bool finished = false;
            // The finishing action removes the leaving view, resets the opacity and translation an
            // animation may have changed on both views, then sends the Finished calls and runs
            // postPageAction. The finished flag makes it run at most once, whether it is triggered
            // by the animation's end, by FinishTransition or by the unanimated path.
            mFinishTransition = () =>
            {
                if (finished)
                {
                    return;
                }
                finished = true;
                mFinishTransition = null;
                if (leavingView != null)
                {
                    mPageLayer.Children.Remove(leavingView);
                    leavingView.Opacity = 1;
                    leavingView.TranslationX = 0;
                    leavingView.TranslationY = 0;
                }
                enteringView.Opacity = 1;
                enteringView.TranslationX = 0;
                enteringView.TranslationY = 0;
                leaving?.SendDisappearingFinished();
                entering.SendAppearingFinished();
                postPageAction?.Invoke();
            };

            // Without animation, the transition completes before this method returns.
            if (!animated)
            {
                mFinishTransition();
                return;
            }

            Animation animation = (animCreator ?? DefaultAnimation)(enteringView, leavingView, isPop);
            // The animation steps every 16 ms over TRANSITION_LENGTH, and when it ends the
            // finishing action runs unless FinishTransition has already run it.
            animation.Commit(this, TRANSITION_ANIMATION, 16, TRANSITION_LENGTH, Easing.Linear, (v, c) => mFinishTransition?.Invoke());
        }

        /// <summary>
        /// Completes a running transition at once, so a new one starts from a settled stack.
        /// </summary>
        private void FinishTransition()
        {
            if (mFinishTransition != null)
            {
                // The action is copied before aborting. If the abort ends the committed animation
                // and clears the field, the copy still runs, and its own flag keeps it from
                // running twice.
                Action finish = mFinishTransition;
                this.AbortAnimation(TRANSITION_ANIMATION);
                finish();
            }
        }

        /// <summary>
        /// The default transition: the entering page fades in over the leaving one (push), or
        /// the leaving page fades out over the entering one (pop).
        /// </summary>
        private static Animation DefaultAnimation(View enteringPage, View leavingPage, bool isPop)
        {
            // A pop with no leaving view falls back to fading the entering view in.
            if (isPop && leavingPage != null)
            {
                return new Animation(v => leavingPage.Opacity = v, 1, 0);
            }
            return new Animation(v => enteringPage.Opacity = v, 0, 1);
        }

        private void SetBackground(View background)
        {
            // A null background keeps the current one, and the event fires only when the shown
            // background actually changes.
            if (background == null || background == mCurrentBackground)
            {
                return;
            }
            mCurrentBackground = background;
            mBackgroundLayer.Content = background;
            OnBackgroundChanged?.Invoke(background);
        }

        internal void OnPageStatusBarChanged(CasioContentPage page)
        {
            // Status changes on pages below the top are ignored until those pages come to the top.
            if (page == TopPage)
            {
                UpdateStatusBar();
            }
        }

        private void UpdateStatusBar()
        {
            bool visible = TopPage != null && TopPage.StatusBarBackgroundVisible;
            mStatusBarBackground.IsVisible = visible;
            if (visible != mLastStatusBarVisible)
            {
                mLastStatusBarVisible = visible;
                OnStatusBarBackgroundChanged?.Invoke(visible);
            }
        }

        #endregion

        #region Overlays

        /// <summary>
        /// Shows the overlay above the top page.
        /// </summary>
        public void ShowOverlay(ICasioOverlay overlay)
        {
            // A null overlay, or one that is already shown, is ignored.
            if (overlay == null || mOverlays.Contains(overlay))
            {
                return;
            }
            // The first overlay records whether the pages were taking input, for use when the last
            // overlay goes.
            if (mOverlays.Count == 0)
            {
                mInteractionBeforeOverlays = mIsUserInteractionEnable;
            }
            mOverlays.Add(overlay);
            // While any overlay is shown, the overlay layer receives touches instead of passing
            // them through.
            mOverlayLayer.InputTransparent = false;
            // If Show turned user interaction off, this overlay is recorded as the one that gives
            // it back in HideOverlay.
            bool enabled = mIsUserInteractionEnable;
            overlay.Show(this, mOverlayLayer);
            if (enabled && !mIsUserInteractionEnable)
            {
                mInputTakers.Add(overlay);
            }
            // An appearing top page is marked as covered, and HideOverlay reverses this when the
            // last overlay goes.
            if (TopPage != null && TopPage.State == CasioContentPage.PageState.AppearingIndex)
            {
                TopPage.State = CasioContentPage.PageState.OverlayIndex;
            }
        }

        public void HideOverlay(ICasioOverlay overlay)
        {
            // Remove returns false for an overlay that is not shown, so a second hide does
            // nothing.
            if (overlay == null || !mOverlays.Remove(overlay))
            {
                return;
            }
            // Only overlays that are Views are taken out of the layer here.
            if (overlay is View view)
            {
                mOverlayLayer.Children.Remove(view);
            }
            if (mInputTakers.Remove(overlay))
            {
                IsUserInteractionEnable = true;
            }
            if (mOverlays.Count == 0)
            {
                // An overlay may have blocked the pages under it (LoadingOverlay.Show); with the
                // last one gone they take touches again.
                IsUserInteractionEnable = true;
                mOverlayLayer.InputTransparent = true;
                // An overlay that blocked the pages (LoadingOverlay.Show) gives them back when the last one goes.
                if (mInteractionBeforeOverlays)
                {
                    IsUserInteractionEnable = true;
                }
                if (TopPage != null && TopPage.State == CasioContentPage.PageState.OverlayIndex)
                {
                    TopPage.State = CasioContentPage.PageState.AppearingIndex;
                }
            }
        }

        private void CancelOverlaysAtPop()
        {
            // A copy of the list is iterated because HideOverlay removes items from mOverlays;
            // each overlay gets OnCancel before it is hidden.
            foreach (ICasioOverlay overlay in mOverlays.ToList())
            {
                if (overlay.IsCancelAtPop())
                {
                    overlay.OnCancel();
                    HideOverlay(overlay);
                }
            }
        }

        #endregion

        /// <summary>
        /// Android's back key: the top overlay first, then the top page, then a pop.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Only the newest overlay receives the key, and the key counts as handled whatever
            // that overlay returns.
            if (mOverlays.Count > 0)
            {
                mOverlays[mOverlays.Count - 1].SendBackButtonPressed();
                return true;
            }
            // While user interaction is off, the key is swallowed.
            if (!mIsUserInteractionEnable)
            {
                return true;
            }
            CasioContentPage top = TopPage;
            if (top == null)
            {
                return false;
            }
            if (top.SendBackButtonPressed())
            {
                return true;
            }
            // A page pushed as not popable keeps the back key from popping it; returning false
            // leaves the key to the platform.
            if (mStack.Count > 1 && !mStack[mStack.Count - 1].NoPopable)
            {
                Pop();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The navigation bar's back button on a page that does not handle it itself.
        /// </summary>
        internal void BackFrom(CasioContentPage page)
        {
            // Only the top page's bar may pop, and not when that page was pushed as not popable.
            if (page == TopPage && mStack.Count > 1 && !mStack[mStack.Count - 1].NoPopable)
            {
                Pop();
            }
        }
    }
}
