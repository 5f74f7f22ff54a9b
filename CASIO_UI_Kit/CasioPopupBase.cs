/*
 * A base for popups shown through CasioNavigationPage.ShowOverlay. Show stores the navigation page
 * and lays the popup over the whole overlay layer, and Close hands the popup back through
 * HideOverlay. Subclasses can hook ShowAnimation and HideAnimation.
 */
using System;
using Xamarin.Forms;

namespace CASIO_UI_Kit
{
    /// <summary>
    /// A popup shown as an overlay of the navigation page. ExecOk and ExecCancel raise OnOK and
    /// OnCancel and close it; ExecErased closes it without either.
    /// </summary>
    public class CasioPopupBase : AbsoluteLayout, ICasioOverlay
    {
        public event EventHandler OnOK;
        public event EventHandler OnCancel;

        private CasioNavigationPage mNavigation;

        protected CasioNavigationPage NavigationPage
        {
            get { return mNavigation; }
        }

        protected virtual void ExecOk()
        {
            OnOK?.Invoke(this, EventArgs.Empty);
            Close();
        }

        protected virtual void ExecCancel()
        {
            OnCancel?.Invoke(this, EventArgs.Empty);
            Close();
        }

        protected virtual void ExecErased()
        {
            Close();
        }

        private void Close()
        {
            // mNavigation is cleared before HideOverlay, so a second Close, such as OK right after
            // cancel, does nothing.
            if (mNavigation != null)
            {
                HideAnimation();
                CasioNavigationPage navigation = mNavigation;
                mNavigation = null;
                navigation.HideOverlay(this);
            }
        }

        /// <summary>
        /// Back key: cancels the popup. Returns true when handled.
        /// </summary>
        public virtual bool SendBackButtonPressed()
        {
            ExecCancel();
            return true;
        }

        protected virtual void ShowAnimation()
        {
        }

        protected virtual void HideAnimation()
        {
        }

        void ICasioOverlay.Show(CasioNavigationPage nav, AbsoluteLayout parent)
        {
            mNavigation = nav;
            parent.Children.Add(this, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            ShowAnimation();
        }

        /// <summary>
        /// Called by the navigation page when a pop cancels the popup, before it hides it; clearing
        /// mNavigation keeps a later Close from hiding it again.
        /// </summary>
        void ICasioOverlay.OnCancel()
        {
            OnCancel?.Invoke(this, EventArgs.Empty);
            mNavigation = null;
        }

        bool ICasioOverlay.SendBackButtonPressed()
        {
            return SendBackButtonPressed();
        }

        /// <summary>
        /// Every popup is closed when a page is popped beneath it.
        /// </summary>
        bool ICasioOverlay.IsCancelAtPop()
        {
            return true;
        }
    }
}
