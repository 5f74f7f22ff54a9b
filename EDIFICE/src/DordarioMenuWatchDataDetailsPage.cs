/*
 * A detail page shows one registered watch's display data as a scrolling list of title/contents
 * text cells. The content is built once, in the constructor, from the watch passed in. The title
 * is the watch's nickname. A null data list gives a fixed "no data." cell instead. Both layouts
 * reserve a 35-unit gap under the status bar and a 30-unit gap at the bottom.
 */
using System.Collections.Generic;
using CASIO_UI_Kit;
using CASIO_Lib;
using Xamarin.Forms;

namespace EDIFICE
{
    internal class DordarioMenuWatchDataDetailsPage : GshockAppPage
    {
        /// <summary>
        /// Kept for the page's lifetime; the layout itself is built from the constructor argument.
        /// </summary>
        RegisteredWatch mRegisteredWatch;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DordarioMenuWatchDataDetailsPage(RegisteredWatch aRegisteredWatch)
        {
            Title = aRegisteredWatch.NickName;
            mRegisteredWatch = aRegisteredWatch;

            // Enables the status bar background that the 35-unit top spacer leaves room for.
            StatusBarBackgroundVisible = true;

            InitLayout(aRegisteredWatch);
        }

        private void InitLayout(RegisteredWatch aWatch)
        {
            // Only null selects the "no data." view. An empty list still goes through CreateList
            // and shows just the spacers and the top separator.
            if(aWatch.DisplayDataList != null)
            {
                Content = CreateList(aWatch);
            }
            else
            {
                Content = CreateNoList();
            }
        }

        /// <summary>
        /// （非アニメーション中）ページの表示が開始された後に呼び出されます。 
        /// </summary>
        protected override
        void OnAppearingStarted()
        {
            // The content is not rebuilt here, so data changed after construction is not shown
            // until a new page is created.
            base.OnAppearingStarted();
        }

        protected override
        void OnDisappearingFinished()
        {
            // Content is kept, unlike the list pages, so returning to this page shows the same
            // view.
            base.OnDisappearingFinished();
        }

        public override bool VerifyLayoutCompletion()
        {
            return base.VerifyStackLayoutCompletion();
        }

        private ScrollView CreateList(RegisteredWatch aWatch)
        {
            ICasioTheme theme = App.Model.AppTheme();

            List<WatchDisplayData> aDataList = aWatch.DisplayDataList;

            StackLayout innerLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Every entry is followed by a separator, so the list ends with one under its last
            // cell.
            foreach (WatchDisplayData lData in aDataList)
            {
                innerLayout.Children.Add(CreateData(lData));
                innerLayout.Children.Add(new CasioSeparator());
            }

            StackLayout scrollLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children =
                {
                    // the status bar.
                    new BoxView(){ HeightRequest = 35 },
                    // lower then the status bar.
                    new CasioSeparator(),
                    innerLayout,
                    new BoxView(){ HeightRequest = 30 },
                }
            };
            ScrollView outerLayout = new ScrollView() { Content = scrollLayout };

            return outerLayout;
        }

        private CasioLabel CreateData(WatchDisplayData aData)
        {
            CasioLabel label = new CasioLabel()
            {
                FontSize = 11,
                VerticalTextAlignment = TextAlignment.Center,
                Text = aData.Title + "\r\n" + aData.Contents,
                Margin = new Thickness(15, 5, 15, 5)
            };

            return label;
        }

        private StackLayout CreateNoList()
        {
            StackLayout layout = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                    // the status bar.
                    new BoxView(){ HeightRequest = 35 },
                    // lower then the status bar.
                    new CasioSeparator(),

                    new CasioLabel(){
                        HeightRequest =45,
                        VerticalTextAlignment = TextAlignment.Center,
                        Text = "no data."
                    },

                    new CasioSeparator(),
                    new BoxView(){ HeightRequest = 30 },
                }
            };

            return layout;
        }
    }
}
