/*
 * Shows one circuit row in a list: a bindable ViewCell receives a flag image source, a name and
 * the distance in both kilometres and miles, picks one distance by a shared unit setting, and
 * hands the resulting texts to a nested absolute layout that positions an icon, a title, the
 * distance and a bottom separator. The unit and the row's width and height live in static
 * properties that every cell reads, so the owning list page must set them before cells get their
 * binding context. Values are read once per context change, in OnBindingContextChanged, which then
 * calls Relayout with those static sizes.
 */
using System;
using Xamarin.Forms;
using CASIO_Lib;
using CASIO_UI_Kit;

namespace EDIFICE
{
    /// <summary>
    /// Created by the page's DataTemplate; its one child view is built in the constructor and
    /// refilled for every binding context this cell is given.
    /// </summary>
    internal class StopwatchCircuitListCellQXN900 : ViewCell
    {
        // ********
        // * View *
        // ********
        private ListItemView mContent;

        #region Bindable_Properties
        /// <summary>
        /// Bound to the item's flag by the page template; no property-changed callback is
        /// registered here or on the other three properties, so their values reach the screen only
        /// when OnBindingContextChanged runs.
        /// </summary>
        internal static readonly BindableProperty ImageSourceProperty = BindableProperty.Create("ImageSource", typeof(string), typeof(StopwatchCircuitListCellQXN900), default(string), BindingMode.OneWay);
        internal string ImageSource
        {
            get { return (string)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        internal static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(StopwatchCircuitListCellQXN900), "", BindingMode.OneWay);
        internal string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Both distances are bound, though only the one matching DistanceUnit is shown.
        /// </summary>
        internal static readonly BindableProperty DistanceInKMProperty = BindableProperty.Create("DistanceInKM", typeof(double), typeof(StopwatchCircuitListCellQXN900), 0.0, BindingMode.OneWay);
        internal double DistanceInKM
        {
            get { return (double)GetValue(DistanceInKMProperty); }
            set { SetValue(DistanceInKMProperty, value); }
        }

        internal static readonly BindableProperty DistanceInMiProperty = BindableProperty.Create("DistanceInMi", typeof(double), typeof(StopwatchCircuitListCellQXN900), 0.0, BindingMode.OneWay);
        internal double DistanceInMi
        {
            get { return (double)GetValue(DistanceInMiProperty); }
            set { SetValue(DistanceInMiProperty, value); }
        }
        #endregion

        #region Static_Var
        /// <summary>
        /// Shared by every cell and set by the list page's SizeChanged handler; it stays 0 until
        /// then and is passed to Relayout as the row width.
        /// </summary>
        internal static double ContainerWidth { private get; set; } = 0;

        /// <summary>
        /// The page sets this to the list's row height, not the list's full height, so Relayout can
        /// put the separator at the bottom of one row.
        /// </summary>
        internal static double ContainerHeight { private get; set; } = 0;

        /// <summary>
        /// Shared unit choice, set by the page before it assigns the list's items; a cell already
        /// bound keeps text formatted with the earlier unit until its context changes again.
        /// </summary>
        internal static AppSettings.DistanceUnit DistanceUnit { private get; set; } = AppSettings.DistanceUnit.Km;
        #endregion

        #region Constructor/Destructor
        public StopwatchCircuitListCellQXN900()
        {
            // ***********
            // * 見た目部 *
            // ***********
            mContent = new ListItemView();

            // *********
            // * Build *
            // *********
            View = mContent;
        }
        #endregion

        #region Event_Handling
        /// <summary>
        /// Reads the bound properties after the base call, formats the chosen distance, then pushes
        /// every value into the content view and lays it out.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            // ***********
            // * 親を呼出 *
            // ***********
            base.OnBindingContextChanged();

            // ***************************************
            // * 表示する距離 (km or miles) を用意する *
            // ***************************************
            string distInfo;
            // Any unit other than Km falls to the miles branch.
            if (DistanceUnit == AppSettings.DistanceUnit.Km)
            {
                // Three decimal places are always shown: 5.8074 becomes "5.807", then a space and
                // the localized kilometre text.
                distInfo = string.Format("{0:0.000} {1}", DistanceInKM, EDIFICE.Resx.AppResources.km);
            }
            else
            {
                distInfo = string.Format("{0:0.000} {1}", DistanceInMi, EDIFICE.Resx.AppResources.mi);
            }

            // *****************************
            // * 表示する情報をリスト部に設定 *
            // *****************************
            mContent.ImageSource = ImageSource;
            mContent.Title = Title;
            mContent.Detail = distInfo;
            // Layout is redone on each context change because the detail width depends on the
            // measured size of the new distance text.
            mContent.Relayout(ContainerWidth, ContainerHeight);
        }
        #endregion

        #region Internal_Class
        /// <summary>
        /// Absolute layout holding the row's four views; its properties push text into the children
        /// at once, but positions change only when Relayout is called.
        /// </summary>
        private class ListItemView : AbsoluteLayout
        {
            // ********
            // * View *
            // ********
            private CasioImage mImage;
            private CasioLabel mTitleLabel;
            private CasioLabel mDetailLabel;
            private CasioSeparator mSeparator;

            // ******
            // * 属性 *
            // ******
            internal String ImageSource
            {
                get { return mImageSource; }
                // Setting the property also updates the image view; the backing field serves the
                // getter and the debug log in Relayout.
                set { mImageSource = value; mImage.Source = mImageSource; }
            }
            internal String Title
            {
                get { return mTitle; }
                set { mTitle = value; mTitleLabel.Text = mTitle; }
            }
            internal String Detail
            {
                get { return mDetail; }
                set { mDetail = value; mDetailLabel.Text = mDetail; }
            }
            /// <summary>
            /// The image source starts null; title and detail start empty.
            /// </summary>
            private String mImageSource = null;
            private String mTitle = "";
            private String mDetail = "";

            // ***********
            // * Utility *
            // ***********
            private static readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();

            #region Constructor/Destructor
            /// <summary>
            /// Colours and fonts come from the app theme once, here, and nothing later in this
            /// class restyles them.
            /// </summary>
            public ListItemView()
            {
                // **********
                // * Theme  *
                // **********
                CasioTheme theme = App.Model.AppTheme();

                // *********
                // * View  *
                // *********
                mImage = new CasioImage()
                {
                    FitSize = CasioImage.FitSizeFlags.Height,
                    WidthRequest = 29.0,
                    HeightRequest = 29.0
                };
                // One line, truncated at the end, because Relayout fixes the title width to the
                // space left beside the distance.
                mTitleLabel = new CasioLabel()
                {
                    DesignFont = theme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
                    FontSize = 16.0,
                    TextColor = theme.GetTextColor(AppTheme.COLOR_CELL_TEXT),
                    Ellipsize = CasioLabel.CasioLabelTruncate.End,
                    MaxLines = 1,
                };
                // No truncation here; Relayout sizes this label to its measured text width
                // instead.
                mDetailLabel = new CasioLabel()
                {
                    DesignFont = theme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
                    FontSize = 16.0,
                    TextColor = theme.GetTextColor(AppTheme.COLOR_CELL_SUBTEXT)
                };
                // A 0.5 high line; Relayout reads this HeightRequest to place it on the row's
                // bottom edge.
                mSeparator = new CasioSeparator()
                {
                    HeightRequest = 0.5
                };

                // ************
                // * 属性設定 *
                // ************
                HorizontalOptions = LayoutOptions.FillAndExpand;
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL);

                // *********
                // * Build *
                // *********
                this.Children.Add(mImage);
                // Later children draw above earlier ones, so the separator, added last, is on top.
                this.Children.Add(mTitleLabel);
                this.Children.Add(mDetailLabel);
                this.Children.Add(mSeparator);
            }
            #endregion

            #region Method
            /// <summary>
            /// Places children by fixed offsets from the left and proportional anchors on the
            /// right; aWidth and aHeight are the row size from the cell's static properties, not
            /// measured from this layout.
            /// </summary>
            internal void Relayout(double aWidth, double aHeight)
            {
                // ***********
                // * Log出力 *
                // ***********
                Log.Debug("", "ListItemView.Relayout({0}, {1}) : mImageSource={2}", aWidth, aHeight, mImageSource);

                // ****************
                // * イメージ部分 *
                // ****************
                AbsoluteLayout.SetLayoutFlags(mImage, AbsoluteLayoutFlags.YProportional);
                // The image sits 15 from the left and is vertically centred, since only Y is
                // proportional (0.5).
                AbsoluteLayout.SetLayoutBounds(mImage, new Rectangle(15.0, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

                // **************
                // * 距離の部分 *
                // **************
                double detailLabelWidth = mUtil.GetMeasureText(mDetailLabel) + 14;
                // PositionProportional already covers X and Y, so x 1.0 right-aligns the label and
                // y 0.5 centres it; its width is the measured text width plus 14 padding.
                AbsoluteLayout.SetLayoutFlags(mDetailLabel, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.PositionProportional);
                AbsoluteLayout.SetLayoutBounds(mDetailLabel, new Rectangle(1.0, 0.5, detailLabelWidth, AbsoluteLayout.AutoSize));

                // ****************
                // * テキスト部分 *
                // ****************
                double titleLabelWidth = aWidth - 59.0 - detailLabelWidth - 14.0;
                AbsoluteLayout.SetLayoutFlags(mTitleLabel, AbsoluteLayoutFlags.YProportional);
                // The title starts at 59 and takes what is left: for width 375 and a measured
                // distance of 80, detail width is 94 and title width 375 − 59 − 94 − 14 = 208.
                AbsoluteLayout.SetLayoutBounds(mTitleLabel, new Rectangle(59.0, 0.5, titleLabelWidth, AbsoluteLayout.AutoSize));

                // **************
                // * 区切り線部分 *
                // **************
                double separatorWidth = aWidth - 59.0;
                double separatorY = aHeight - mSeparator.HeightRequest;
                AbsoluteLayout.SetLayoutFlags(mSeparator, AbsoluteLayoutFlags.XProportional);
                // X 1.0 right-aligns a line aWidth − 59 wide, so in a layout aWidth wide its left
                // edge lands at 59, under the title; Y is absolute, e.g. 44 − 0.5 = 43.5 with a 44
                // row height.
                AbsoluteLayout.SetLayoutBounds(mSeparator, new Rectangle(1.0, separatorY, separatorWidth, AbsoluteLayout.AutoSize));
            }
            #endregion
        }
        #endregion
    }
}
