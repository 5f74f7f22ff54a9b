using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CASIO_UI_Kit
{
    /// <summary>
    /// A page of the CasioNavigationPage stack. The page is not shown as a Forms page: its view
    /// (status bar space, navigation bar and the content set through Content) is placed in the
    /// navigation page's layout while the page is on top.
    /// </summary>
    public class CasioContentPage : ContentPage
    {
        public enum PageState
        {
            UnknownIndex,
            AppearingStartIndex,
            AppearingIndex,
            DisappearingStartIndex,
            DisappearingIndex,
            InvisibleIndex,
            OverlayIndex,
        }

        private readonly AbsoluteLayout mPageView;
        private readonly ContentView mContentHost;
        private readonly CasioNavigationBar mNavigationBar;
        private readonly Dictionary<string, Action> mAnimations = new Dictionary<string, Action>();
        private int mAnimationCount;
        private bool mExpandContentToNavigationBar;
        private bool mStatusBarBackgroundVisible;
        private bool mSettingsNavigationEnabled;
        private bool mIsUserInteractionEnable = true;
        // The alert of a page not in a navigation; in one, the alert is the navigation's (Alert).
        private AlertView mAlert;

        internal CasioNavigationPage mNavigation;

        public CasioContentPage()
        {
            mContentHost = new ContentView();
            mNavigationBar = new CasioNavigationBar(this);
            mPageView = new AbsoluteLayout();
            mPageView.Children.Add(mContentHost);
            mPageView.Children.Add(mNavigationBar);
            mPageView.SizeChanged += (sender, e) => LayoutPageView();
        }

        /// <summary>
        /// The navigation page that holds this page (null before it is pushed).
        /// </summary>
        public new CasioNavigationPage Navigation
        {
            get { return mNavigation; }
        }

        public CasioNavigationBar NavigationBar
        {
            get { return mNavigationBar; }
        }

        public PageState State { get; internal set; } = PageState.UnknownIndex;

        /// <summary>
        /// The page's content, shown under the navigation bar.
        /// </summary>
        public new View Content
        {
            get { return mContentHost.Content; }
            set { mContentHost.Content = value; }
        }

        public View PageContent
        {
            get { return mContentHost; }
        }

        public virtual bool IsVisiblePageContent
        {
            get { return mContentHost.IsVisible; }
            set { mContentHost.IsVisible = value; }
        }

        /// <summary>
        /// The view the navigation page shows for this page.
        /// </summary>
        internal View PageView
        {
            get { return mPageView; }
        }

        public bool ExpandContentToNavigationBar
        {
            get { return mExpandContentToNavigationBar; }
            set
            {
                mExpandContentToNavigationBar = value;
                LayoutPageView();
            }
        }

        public bool StatusBarBackgroundVisible
        {
            get { return mStatusBarBackgroundVisible; }
            set
            {
                mStatusBarBackgroundVisible = value;
                mNavigation?.OnPageStatusBarChanged(this);
            }
        }

        /// <summary>
        /// Shows the settings button on the right of the navigation bar.
        /// </summary>
        public bool SettingsNavigationEnabled
        {
            get { return mSettingsNavigationEnabled; }
            set
            {
                mSettingsNavigationEnabled = value;
                mNavigationBar.ShowSettingsButton(value);
            }
        }

        public bool IsUserInteractionEnable
        {
            get { return mIsUserInteractionEnable; }
            set
            {
                mIsUserInteractionEnable = value;
                mPageView.InputTransparent = !value;
            }
        }

        private void LayoutPageView()
        {
            double width = mPageView.Width;
            double height = mPageView.Height;
            if (width <= 0 || height <= 0)
            {
                return;
            }

            double barTop = CasioViewConstants.STATUS_BAR_HEIGHT;
            double contentTop = mExpandContentToNavigationBar ? 0 : barTop + CasioViewConstants.NAVIGATION_BAR_HEIGHT;
            AbsoluteLayout.SetLayoutBounds(mNavigationBar, new Rectangle(0, barTop, width, CasioViewConstants.NAVIGATION_BAR_HEIGHT));
            AbsoluteLayout.SetLayoutBounds(mContentHost, new Rectangle(0, contentTop, width, height - contentTop));
            Layout(new Rectangle(0, 0, width, height));
            OnSizeChanged();
        }

        #region Hooks

        internal void SendAppearingStarted()
        {
            State = PageState.AppearingStartIndex;
            OnAppearingStarted();
        }

        internal void SendAppearingFinished()
        {
            State = PageState.AppearingIndex;
            OnAppearingFinished();
        }

        internal void SendDisappearingStarted()
        {
            State = PageState.DisappearingStartIndex;
            OnDisappearingStarted();
        }

        internal void SendDisappearingFinished()
        {
            State = PageState.DisappearingIndex;
            OnDisappearingFinished();
        }

        protected virtual void OnAppearingStarted()
        {
        }

        protected virtual void OnAppearingFinished()
        {
        }

        protected virtual void OnDisappearingStarted()
        {
        }

        protected virtual void OnDisappearingFinished()
        {
        }

        /// <summary>
        /// Called when the page view gets a new size.
        /// </summary>
        public virtual void OnSizeChanged()
        {
        }

        /// <summary>
        /// Called when the navigation bar's settings button is tapped.
        /// </summary>
        protected virtual void OnSettingsNavigationClicked()
        {
        }

        internal void SendSettingsNavigationClicked()
        {
            OnSettingsNavigationClicked();
        }

        /// <summary>
        /// Hides the page's alert, if one is shown.
        /// </summary>
        public virtual void HideOverlay()
        {
            DismissAlert();
        }

        /// <summary>
        /// Called by the navigation page when the page leaves the stack.
        /// </summary>
        public virtual void Dispose()
        {
            AbortAllAnimations();
        }

        #endregion

        #region Animations

        /// <summary>
        /// Runs an animation on the page and returns its name, for AbortAnimation.
        /// </summary>
        public string StartAnimation(Animation animation, uint length, Easing easing = null, Action finished = null, uint repeat = 16)
        {
            mAnimationCount++;
            string name = "CasioContentPage_" + GetHashCode() + "_" + mAnimationCount;
            mAnimations[name] = finished;
            animation.Commit(this, name, repeat, length, easing ?? Easing.Linear, (value, cancelled) =>
            {
                if (mAnimations.TryGetValue(name, out Action onFinished))
                {
                    mAnimations.Remove(name);
                    onFinished?.Invoke();
                }
            });
            return name;
        }

        public void AbortAnimation(string name)
        {
            if (name == null || !mAnimations.ContainsKey(name))
            {
                return;
            }
            mAnimations.Remove(name);
            AnimationExtensions.AbortAnimation(this, name);
            OnAnimationAborted(name);
        }

        public void AbortAllAnimations()
        {
            foreach (string name in new List<string>(mAnimations.Keys))
            {
                AbortAnimation(name);
            }
        }

        protected virtual void OnAnimationAborted(string name)
        {
        }

        #endregion

        #region Alerts

        /// <summary>
        /// The alert shown over the navigation: one at a time, whichever of its pages showed it,
        /// so any of them closes it, also after the page that showed it has left the stack.
        /// </summary>
        private AlertView Alert
        {
            get { return mNavigation != null ? mNavigation.mAlert : mAlert; }
            set
            {
                if (mNavigation != null)
                {
                    mNavigation.mAlert = value;
                }
                else
                {
                    mAlert = value;
                }
            }
        }

        /// <summary>
        /// Shows an alert over the page: title, message, an OK button and, when given, a cancel
        /// button. The task gives true for OK.
        /// </summary>
        public Task<bool> ShowAlert(string title, string message, string ok, string cancel = null)
        {
            DismissAlert();
            // The caller goes on once the alert has closed, so an alert it shows then stays up.
            var completion = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            Alert = new AlertView(title, message, ok, cancel, result =>
            {
                completion.TrySetResult(result);
                DismissAlert();
            });
            Alert.Completion = completion;
            if (mNavigation != null)
            {
                mNavigation.ShowOverlay(Alert);
            }
            return completion.Task;
        }

        /// <summary>
        /// Closes the alert, if one is shown; its task gives false.
        /// </summary>
        public void DismissAlert()
        {
            AlertView alert = Alert;
            Alert = null;
            if (alert != null)
            {
                alert.Navigation?.HideOverlay(alert);
                alert.Completion?.TrySetResult(false);
            }
        }

        internal class AlertView : AbsoluteLayout, ICasioOverlay
        {
            public TaskCompletionSource<bool> Completion;
            public new CasioNavigationPage Navigation;
            private readonly Action<bool> mOnClosed;
            private readonly bool mHasCancel;

            public AlertView(string title, string message, string ok, string cancel, Action<bool> onClosed)
            {
                mOnClosed = onClosed;
                mHasCancel = cancel != null;
                BackgroundColor = Color.FromRgba(0, 0, 0, 0.4);
                // The dimmed backdrop takes the touches meant for the page under it.
                GestureRecognizers.Add(new TapGestureRecognizer());

                var panel = new StackLayout { BackgroundColor = Color.White, Padding = new Thickness(20), Spacing = 12 };
                if (!string.IsNullOrEmpty(title))
                {
                    panel.Children.Add(new Label { Text = title, FontAttributes = FontAttributes.Bold, TextColor = Color.Black });
                }
                if (!string.IsNullOrEmpty(message))
                {
                    panel.Children.Add(new Label { Text = message, TextColor = Color.Black });
                }
                var buttons = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.End };
                if (mHasCancel)
                {
                    var cancelButton = new Button { Text = cancel };
                    cancelButton.Clicked += (sender, e) => mOnClosed(false);
                    buttons.Children.Add(cancelButton);
                }
                var okButton = new Button { Text = ok };
                okButton.Clicked += (sender, e) => mOnClosed(true);
                buttons.Children.Add(okButton);
                panel.Children.Add(buttons);

                Children.Add(panel, new Rectangle(0.5, 0.5, 0.8, AbsoluteLayout.AutoSize), AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            }

            public void Show(CasioNavigationPage nav, AbsoluteLayout parent)
            {
                Navigation = nav;
                parent.Children.Add(this, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            }

            public void OnCancel()
            {
                Completion?.TrySetResult(false);
            }

            public bool SendBackButtonPressed()
            {
                if (mHasCancel)
                {
                    mOnClosed(false);
                }
                return true;
            }

            public bool IsCancelAtPop()
            {
                return true;
            }
        }

        #endregion
    }
}
