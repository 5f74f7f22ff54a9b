using Xamarin.Forms;

namespace CASIO_UI_Kit
{
    /// <summary>
    /// A view shown above the top page by CasioNavigationPage.ShowOverlay.
    /// </summary>
    public interface ICasioOverlay
    {
        /// <summary>
        /// Puts the overlay into parent, the navigation page's overlay layer.
        /// </summary>
        void Show(CasioNavigationPage nav, AbsoluteLayout parent);

        /// <summary>
        /// Called when the page under the overlay is popped and IsCancelAtPop gives true.
        /// </summary>
        void OnCancel();

        bool SendBackButtonPressed();

        bool IsCancelAtPop();
    }
}
