using System;
using System.Collections.Generic;
using System.Linq;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// The home page's card pager: the cards (guide, world time, stopwatch, utility) side by side,
    /// a tab strip at the bottom, a background image and one watch view shared by the cards that
    /// moves to the WatchBounds of the card shown. A swipe or a tap on a tab changes the card:
    /// the old card's hide animation and the swipe animations run, then the new card's show
    /// animation. The subclasses (one per model) build the tabs and the animations; the clock
    /// updater keeps the watch and the cards' clocks on time.
    /// </summary>
    public abstract class CardNavigationControl : AbsoluteLayout
    {
        public const double TAB_HEIGHT = 49;
        public const double TAB_TEXT_SIZE = 12;
        protected static readonly Color FOCUS_COLOR = Color.White;
        protected static readonly Color UNFOCUS_COLOR = Color.FromHex("#7b828f");

        private readonly List<CardAnimation> mSwipeCardAnimations = new List<CardAnimation>();
        private readonly Dictionary<ICasioClockView, ClockOfView> mClocks = new Dictionary<ICasioClockView, ClockOfView>();
        private string mSwipeAnimationName;
        private bool mIsVisibleCardContent = true;
        private double mPanX;

        protected string mCardAnimationName;

        protected CardNavigationControl(GshockAppPage owner, IWatchProvider watchProvider, string backgroundImage, IList<CardItem> cardItems, uint defaultIndex = 0)
        {
            Owner = owner;
            CardItems = cardItems;
            CardIndex = Math.Min(defaultIndex, (uint)Math.Max(0, cardItems.Count - 1));
            PrevCardIndex = CardIndex;

            BackgroundView = new CasioImage { Source = backgroundImage, Aspect = Aspect.AspectFill, InputTransparent = true };
            Children.Add(BackgroundView);

            IWatch watch = watchProvider?.GetWatch();
            WatchView = WatchView.Create(watch?.WatchModel ?? WatchConstants.WatchModel.QXMD1, WatchView.WatchMode.CasioMenu);
            Children.Add(WatchView);

            int firstTab = Children.Count;
            CreateTabs();
            // Tabs: a tap on a tab that takes touches shows its card.
            foreach (View tab in Children.Skip(firstTab).Where((v) => !v.InputTransparent).ToList())
            {
                var tap = new TapGestureRecognizer();
                tap.Tapped += (s, e) => OnTabTapped(tab);
                tab.GestureRecognizers.Add(tap);
            }

            var pan = new PanGestureRecognizer();
            pan.PanUpdated += OnPanUpdated;
            GestureRecognizers.Add(pan);

            ClockUpdater = new CasioClockUpdater(new WatchCityTimeProvider(watchProvider, true), new WatchCityTimeProvider(watchProvider, false));
            ClockUpdater.RegisterWatch(WatchView);
        }

        #region Members of the subclasses

        public GshockAppPage Owner { get; }
        protected IList<CardItem> CardItems { get; }
        protected uint CardIndex { get; set; }
        protected uint PrevCardIndex { get; set; }
        protected View BackgroundView { get; }
        protected CasioClockUpdater ClockUpdater { get; }

        /// <summary>
        /// Position (0..1) of the running swipe.
        /// </summary>
        protected double TransitionAnimPosition { get; private set; }

        /// <summary>
        /// Length of the swipe in ms: the swipe length of the card being shown.
        /// </summary>
        protected uint SwipeAnimDuration => CurrentCard.SwipeAnimDuration;

        /// <summary>
        /// A pan longer than this changes the card.
        /// </summary>
        protected float FlickThreshold { get; set; } = 100;

        public View TabFocus { get; protected set; }
        public View TabFocusBg { get; protected set; }
        public View TabBorder { get; protected set; }

        public WatchView WatchView { get; }

        public double WATCH_WIDTH => WatchView.BODY_WIDTH;
        public double WATCH_HEIGHT => WatchView.BODY_HEIGHT;

        protected abstract void CreateTabs();

        /// <summary>
        /// The tab at the point, or -1.
        /// </summary>
        protected abstract int FindTab(Point point);

        public abstract void ChangeTabOpacity(double aOpacity);

        /// <summary>
        /// Lays out the background, the tabs, the cards and (with init) the watch for the size.
        /// </summary>
        public abstract void InitializeLayout(double width, double height, bool init = true);

        /// <summary>
        /// Shows the card at index at once (with force) or with its show animation.
        /// </summary>
        protected abstract void SetCardIndexImplNoAnim(uint index, bool force = false);

        public abstract void UpdateWatchPosition();

        public abstract void StartWatchMoveAnimationTimer();

        public abstract void StopWatchMoveAnimationTimer();

        /// <summary>
        /// Starts a change of card: the index moves to aCardIndex and the cards get their show and
        /// hide animations; subclasses add their swipe animations.
        /// </summary>
        protected virtual void InitCardIndexAnimated(uint aCardIndex, uint aPrevCardIndex, bool aNotAnimate)
        {
            mSwipeCardAnimations.Clear();
            PrevCardIndex = aPrevCardIndex;
            CardIndex = aCardIndex;
            InitTransitionAnimations(aCardIndex, aPrevCardIndex, !aNotAnimate);
        }

        /// <summary>
        /// The shown card gets its show animations and the card before it its hide animations.
        /// </summary>
        protected void InitTransitionAnimations(uint aCardIndex, uint aPrevCardIndex, bool aAnimate)
        {
            if (aPrevCardIndex != aCardIndex)
            {
                CardItems[(int)aPrevCardIndex].InitTransitionAnimations(false, aAnimate);
            }
            CardItems[(int)aCardIndex].InitTransitionAnimations(true, aAnimate);
        }

        protected void AddSwipeCardAnimation(CardAnimation aAnimation)
        {
            mSwipeCardAnimations.Add(aAnimation);
        }

        /// <summary>
        /// Lays out a card for the page's contents area (the control fills it) and puts its
        /// elements at their bounds.
        /// </summary>
        protected void LayoutContents(CardItem aCard)
        {
            Rectangle area = Owner.Navigation.ContentsArea;
            aCard.LayoutContents(area.Width, area.Height);
            foreach (CardItemElement element in aCard.Elements)
            {
                if (element.View != null && element.Bounds != Rectangle.Zero)
                {
                    AbsoluteLayout.SetLayoutBounds(element.View, element.Bounds);
                }
            }
        }

        protected double MeasureLabelWidth(Label aLabel)
        {
            return aLabel.Measure(double.PositiveInfinity, double.PositiveInfinity).Request.Width;
        }

        #endregion

        #region Cards

        public CardItem CurrentCard => CardItems[(int)CardIndex];

        /// <summary>
        /// The cards' views show (they are hidden while an overlay covers the page).
        /// </summary>
        public bool IsVisibleCardContent
        {
            get => mIsVisibleCardContent;
            set
            {
                mIsVisibleCardContent = value;
                CurrentCard.SetElementVisibilities(value);
            }
        }

        /// <summary>
        /// A swipe may change the card.
        /// </summary>
        public bool IsFlickEnable { get; set; } = true;

        /// <summary>
        /// Shows the card at aIndex: animated (swipe) when it is another card and the control is
        /// laid out, else at once.
        /// </summary>
        public void SetCardIndex(uint aIndex, bool animated = true)
        {
            if (CardItems.Count == 0)
            {
                return;
            }
            aIndex = Math.Min(aIndex, (uint)(CardItems.Count - 1));
            if (!animated || aIndex == CardIndex || Width <= 0)
            {
                SetCardIndexImplNoAnim(aIndex, !animated || Width <= 0);
                return;
            }
            AbortSwipe();
            uint prevIndex = CardIndex;
            InitCardIndexAnimated(aIndex, prevIndex, false);

            var swipe = new Animation((p) =>
            {
                TransitionAnimPosition = p;
                foreach (CardAnimation animation in mSwipeCardAnimations.ToList())
                {
                    animation.Animate(p);
                }
            });
            mSwipeAnimationName = Owner.StartAnimation(swipe, SwipeAnimDuration, Easing.Linear, () =>
            {
                mSwipeAnimationName = null;
                StopWatchMoveAnimationTimer();
                ShowCardAfterSwipe();
            });
        }

        /// <summary>
        /// After the swipe the new card appears with its show animation.
        /// </summary>
        private void ShowCardAfterSwipe()
        {
            CardItem nextCard = CurrentCard;
            nextCard.OnAppearingStarted(false);
            nextCard.SetElementEnabled(true);
            nextCard.AnimatePageCard(0);
            nextCard.SetElementVisibilities(IsVisibleCardContent);
            ClockUpdater.UpdateClocks();
            var show = new Animation((p) => nextCard.AnimatePageCard(p));
            mCardAnimationName = Owner.StartAnimation(show, nextCard.PageShowAnimDuration, Easing.Linear, () =>
            {
                mCardAnimationName = null;
                InitializeLayout(Owner.Navigation.ContentsArea.Width, Owner.Navigation.ContentsArea.Height, false);
                nextCard.OnTransitionAnimationFinished(true);
                nextCard.OnAppearingFinished();
                StartClockUpdater();
            });
        }

        private void AbortSwipe()
        {
            if (mSwipeAnimationName != null)
            {
                string name = mSwipeAnimationName;
                mSwipeAnimationName = null;
                Owner.AbortAnimation(name);
            }
        }

        /// <summary>
        /// Stops the card animations and puts the watch and the cards where they belong.
        /// </summary>
        public void ResetAnimation()
        {
            AbortSwipe();
            if (mCardAnimationName != null)
            {
                string name = mCardAnimationName;
                mCardAnimationName = null;
                Owner.AbortAnimation(name);
            }
            StopWatchMoveAnimationTimer();
            TransitionAnimPosition = 0;
            for (int i = 0; i < CardItems.Count; i++)
            {
                CardItems[i].SetElementVisibilities(i == CardIndex && IsVisibleCardContent);
            }
        }

        /// <summary>
        /// Adds a view under the watch (a card element that the watch covers).
        /// </summary>
        public void AddViewBehindWatch(View aView)
        {
            Children.Insert(Children.IndexOf(WatchView), aView);
        }

        private void OnTabTapped(View aTab)
        {
            int index = FindTab(aTab.Bounds.Center);
            if (index >= 0 && IsFlickEnable)
            {
                SetCardIndex((uint)index);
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
                    if (IsFlickEnable && mSwipeAnimationName == null && Math.Abs(mPanX) > FlickThreshold)
                    {
                        if (mPanX < 0 && CardIndex + 1 < CardItems.Count)
                        {
                            SetCardIndex(CardIndex + 1);
                        }
                        else if (mPanX > 0 && CardIndex > 0)
                        {
                            SetCardIndex(CardIndex - 1);
                        }
                    }
                    mPanX = 0;
                    break;
                case GestureStatus.Canceled:
                    mPanX = 0;
                    break;
            }
        }

        #endregion

        #region Clocks

        public void StartClockUpdater()
        {
            ClockUpdater.UpdateClocks();
            ClockUpdater.Start();
        }

        public void StopClockUpdater()
        {
            ClockUpdater.Stop();
        }

        public bool IsClockUpdaterRunning => ClockUpdater.IsRunning;

        /// <summary>
        /// Keeps a clock view of a card on the time of the city.
        /// </summary>
        public void RegisterClock(ICasioClockView aClockView, City aCity)
        {
            RegisterClock(aClockView, new RawTimeProvider(aCity));
        }

        public void RegisterClock(ICasioClockView aClockView, ICasioTimeProvider aTimeProvider)
        {
            UnregisterClock(aClockView);
            var clock = new ClockOfView(aClockView, aTimeProvider);
            mClocks.Add(aClockView, clock);
            ClockUpdater.RegisterWatch(clock);
            aClockView.Update(aTimeProvider.GetTime());
        }

        public void UnregisterClock(ICasioClockView aClockView)
        {
            if (aClockView != null && mClocks.TryGetValue(aClockView, out ClockOfView clock))
            {
                ClockUpdater.UnregisterWatch(clock);
                mClocks.Remove(aClockView);
            }
        }

        /// <summary>
        /// A clock view updated by the clock updater with the time of its own provider.
        /// </summary>
        private sealed class ClockOfView : ICasioWatchView
        {
            private readonly ICasioClockView mView;
            private readonly ICasioTimeProvider mTimeProvider;

            public ClockOfView(ICasioClockView aView, ICasioTimeProvider aTimeProvider)
            {
                mView = aView;
                mTimeProvider = aTimeProvider;
            }

            public void Update(DateTime home, DateTime world)
            {
                mView.Update(mTimeProvider.GetTime());
            }
        }

        /// <summary>
        /// Time of the home (or world) city of the watch shown, else of the phone's city.
        /// </summary>
        private sealed class WatchCityTimeProvider : ICasioTimeProvider
        {
            private readonly IWatchProvider mWatchProvider;
            private readonly bool mIsHome;

            public WatchCityTimeProvider(IWatchProvider aWatchProvider, bool aIsHome)
            {
                mWatchProvider = aWatchProvider;
                mIsHome = aIsHome;
            }

            public DateTime GetTime()
            {
                IWatch watch = mWatchProvider?.GetWatch();
                City city = null;
                if (watch is ConnectingWatch connecting)
                {
                    city = mIsHome ? connecting.HTCity : connecting.WTCity;
                }
                else if (watch is RegisteredWatch registered)
                {
                    city = mIsHome ? registered.HTCity : registered.WTCity;
                }
                if (city == null)
                {
                    city = CityData.Instance.HTCity;
                }
                return city.CityTimeInfo.DateTime;
            }
        }

        #endregion

        #region Page events

        public void OnAppearingStarted()
        {
            CurrentCard.SetElementEnabled(true);
            CurrentCard.SetElementVisibilities(IsVisibleCardContent);
            CurrentCard.OnAppearingStarted(true);
            ClockUpdater.UpdateClocks();
        }

        public void OnAppearingFinished()
        {
            CurrentCard.OnAppearingFinished();
        }

        public void OnDisappearingStarted()
        {
            CurrentCard.OnDisappearingStarted(true);
        }

        public void OnDisappearingFinished()
        {
            CurrentCard.OnDisappearingFinished();
        }

        public virtual void OnAnimationAborted(string name)
        {
            CurrentCard.OnAnimationAborted(name);
        }

        /// <summary>
        /// The shown card gets the back key first.
        /// </summary>
        public bool OnBackButtonPressed()
        {
            return CurrentCard.OnBackButtonPressed();
        }

        public void Dispose()
        {
            ResetAnimation();
            ClockUpdater.Dispose();
            mClocks.Clear();
            foreach (CardItem card in CardItems)
            {
                card.Dispose();
            }
        }

        #endregion
    }
}
