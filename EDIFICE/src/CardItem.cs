using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// One card of the home page's card navigation (guide, world time, stopwatch, utility). The
    /// card's views are its Elements; the navigation control places them at their Bounds after
    /// LayoutContents and moves the shared watch view to WatchBounds. The card's show and hide
    /// animations are CardAnimations over 0..1 of PageShowAnimDuration / PageHideAnimDuration,
    /// added in InitTransitionAnimations and run by AnimatePageCard.
    /// </summary>
    public abstract class CardItem
    {
        private readonly List<CardAnimation> mPageCardAnimations = new List<CardAnimation>();

        public IList<CardItemElement> Elements { get; } = new List<CardItemElement>();

        /// <summary>
        /// Where the watch view stands while this card is shown.
        /// </summary>
        public Rectangle WatchBounds { get; set; } = Rectangle.Zero;

        public string TabTitle { get; set; }

        /// <summary>
        /// Measured size of the tab title, set by the navigation control when it builds the tabs.
        /// </summary>
        public double TabTitleWidth { get; set; }

        public double TabTitleHeight { get; set; }

        public uint PageShowAnimDuration { get; set; } = 300;

        public uint PageHideAnimDuration { get; set; } = 300;

        public uint SwipeAnimDuration { get; set; } = 600;

        public virtual CardNavigationControl CardNavigation { get; set; }

        public CardItemElement FindElement(View aView)
        {
            return Elements.FirstOrDefault((e) => e.View == aView);
        }

        /// <summary>
        /// Sets WatchBounds and the Bounds of the elements for a control of the given size.
        /// </summary>
        public virtual void LayoutContents(double aParentWidth, double aParentHeight)
        {
        }

        #region Transition animations

        /// <summary>
        /// Starts a new set of show (aWillAppear) or hide animations; subclasses add theirs with
        /// AddPageCardAnimation.
        /// </summary>
        public virtual void InitTransitionAnimations(bool aWillAppear, bool aAnimate)
        {
            mPageCardAnimations.Clear();
        }

        protected void AddPageCardAnimation(CardAnimation aAnimation)
        {
            mPageCardAnimations.Add(aAnimation);
        }

        /// <summary>
        /// Puts the show or hide animations at aPosition (0..1).
        /// </summary>
        public void AnimatePageCard(double aPosition)
        {
            foreach (CardAnimation animation in mPageCardAnimations.ToList())
            {
                animation.Animate(aPosition);
            }
        }

        public virtual void OnTransitionAnimationFinished(bool aWillAppear)
        {
        }

        #endregion

        #region Lifecycle

        /// <param name="isPageTransition">true when the card appears with its page, false when it is swiped in.</param>
        public virtual void OnAppearingStarted(bool isPageTransition = false)
        {
        }

        public virtual void OnAppearingFinished()
        {
        }

        public virtual void OnDisappearingStarted(bool isPageTransition = false)
        {
        }

        public virtual void OnDisappearingFinished()
        {
        }

        public virtual void OnAnimationAborted(string name)
        {
        }

        /// <summary>
        /// Returns true when the card handled the back key.
        /// </summary>
        public virtual bool OnBackButtonPressed()
        {
            return false;
        }

        public void Dispose()
        {
            DisposeItem();
        }

        protected virtual void DisposeItem()
        {
            mPageCardAnimations.Clear();
            CardNavigation = null;
        }

        #endregion

        #region Elements

        public void SetElementVisibilities(bool aVisible, bool aAnimated = false)
        {
            foreach (CardItemElement element in Elements)
            {
                if (element.View == null)
                {
                    continue;
                }
                if (aAnimated && aVisible)
                {
                    element.View.Opacity = 0;
                    element.View.IsVisible = true;
                    element.View.FadeTo(1);
                }
                else
                {
                    element.View.IsVisible = aVisible;
                }
            }
        }

        /// <summary>
        /// Lets the elements take touches or not (during a swipe they don't).
        /// </summary>
        public void SetElementEnabled(bool aEnabled)
        {
            foreach (CardItemElement element in Elements)
            {
                if (element.View != null)
                {
                    element.View.IsEnabled = aEnabled;
                }
            }
        }

        #endregion
    }
}
