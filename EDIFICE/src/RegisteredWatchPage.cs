/*
 * Shows a registered watch's name as a label above a button labelled to unregister the watch,
 * built once when the page is constructed.
 */
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// 登録された時計の設定を変更するなどの操作をするページ
    /// </summary>
    class RegisteredWatchPage : GshockAppPage
    {
        public readonly string WatchName;

        public RegisteredWatchPage(string watchName)
        {
            // The name must be stored before InitContent runs, because the label built there reads
            // WatchName; if the two lines were swapped, the label would get null.
            this.WatchName = watchName;
            Title = "(35)登録済みの時計";
            Content = InitContent();
        }


        private Layout InitContent()
        {
            // CenterAndExpand centres the label and button together vertically on the page,
            // instead of leaving them at the top.
            var mStackLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            mStackLayout.Children.Add(new CasioLabel()
            {
                Text = this.WatchName,
            });

            var mButton = new CasioButton()
            {
                Text = "登録を解除する",
            };
            mButton.Clicked += (sender, e) => { };

            mStackLayout.Children.Add(mButton);

            return mStackLayout;
        }
    }
}
