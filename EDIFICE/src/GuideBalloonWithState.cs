/*
 * Builds a vertical guide balloon: a title view first, then one row per detail string, where the
 * row at the marked index puts an arrow image to the left of its label. The width and height
 * methods measure the title and labels through a dependency service, so callers can size and place
 * the balloon. MaximumWidthRequest clamps the title and the layout after construction. mMarked is
 * set at the end of the constructor, and the later measuring methods depend on it.
 */
using CASIO_UI_Kit;
using System;
using System.Linq;

using Xamarin.Forms;

namespace EDIFICE
{
    class GuideBalloonWithState : StackLayout
    {
        //framework
        const double LINE_SPACING = 10;
        const double ARROW_PADDING = 5;
        const double ARROW_WIDTH = 6;
        const double ARROW_HEIGHT = 7;

        readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();

        //app
        GuideBalloonView mTitle;
        /// <summary>
        /// Holds one label per detail string, in input order. For the marked entry it holds the
        /// inner label of the arrow row, not the row itself.
        /// </summary>
        readonly CasioLabel[] mDetails;

        //var
        int mMarked;

        //アクセサ
        internal string TitleAutomationId
        {
            get
            {
                return mTitle.TitleAutomationId;
            }
            set
            {
                mTitle.TitleAutomationId = value;
            }
        }

        internal string DetailAutomationId
        {
            set
            {
                for (int i = 0; i < mDetails.Length; i++)
                {
                    // Each label's id is the given value plus its index, so "detail" gives
                    // "detail0", "detail1" and so on.
                    mDetails[i].AutomationId = value + i;
                }
            }
        }

        internal LayoutOptions TitleHorizontalOptions
        {
            get
            {
                return mTitle.HorizontalOptions;
            }
            set
            {
                mTitle.HorizontalOptions = value;
            }
        }

        internal LayoutOptions DetailHorizontalOptions
        {
            get
            {
                // The constructor adds the title view first, so Children[0] is the title and this
                // returns the title's options.
                return Children[0].HorizontalOptions;
            }
            set
            {
                // This applies to every direct child, including the title view and the arrow row,
                // not to the label inside that row.
                foreach (View label in Children)
                {
                    label.HorizontalOptions = value;
                }
            }
        }

        /// <summary>
        /// A value of -1 means no maximum has been set.
        /// </summary>
        double mMaxWidth = -1;

        internal double MaximumWidthRequest
        {
            get
            {
                return mMaxWidth;
            }
            set
            {
                mMaxWidth = value;

                double titleWidth = mTitle.GetWidth();
                double detailsWidth = GetDetailWidth(mDetails);

                // The title and the details are clamped separately. For example, with a maximum of
                // 200, a title of 250 and details of 180, only the title is set to 200 and
                // WidthRequest stays unchanged.
                if (titleWidth > mMaxWidth)
                    mTitle.SetWidth(mMaxWidth);

                if (detailsWidth > mMaxWidth)
                    WidthRequest = mMaxWidth;
            }
        }


        public GuideBalloonWithState( string aTitle, string[] aDetails, int aMarked )
        {
            //テーマ
            CasioTheme theme = App.Model.AppTheme();

            //画面
            mTitle = new GuideBalloonView( GuideBalloonView.WinType.TitleAndButton );
            Children.Add( mTitle );
            mTitle.Title = aTitle;

            mDetails = new CasioLabel[aDetails.Length];
            for ( int i = 0; i < aDetails.Length; i++ )
            {
                // If aMarked is outside the range of indices, every detail gets a plain indented
                // label and no arrow row is built.
                if ( i != aMarked )
                {
                    CasioLabel detail = new CasioLabel
                    {
                        Style = GuideStyle.GuideLabelStyle(),
                        Margin = new Thickness( 11, 0, 0, 0 ),
                        TextColor = theme.GetTextColor( AppTheme.COLOR_GUIDE_BALLOON_DETAIL_VOID ),
                        Text = aDetails[i]
                    };
                    Children.Add( detail );
                    mDetails[i] = detail;
                }
                else
                {
                    CasioImage image = new CasioImage
                    {
                        WidthRequest = ARROW_WIDTH,
                        HeightRequest = ARROW_HEIGHT,
                        VerticalOptions = LayoutOptions.Center,
                        Source = "qx_md1_guide_arrow"
                    };
                    CasioLabel label = new CasioLabel
                    {
                        VerticalOptions = LayoutOptions.Center,
                        Style = GuideStyle.GuideLabelStyle(),
                        TextColor = theme.GetTextColor( AppTheme.COLOR_GUIDE_BALLOON_DETAIL_VOID ),
                        Text = aDetails[i]
                    };
                    StackLayout layout = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Spacing = ARROW_PADDING,
                        Children = { image, label }
                    };
                    Children.Add( layout );
                    mDetails[i] = label;
                }
            }
            mMarked = aMarked;

            Orientation = StackOrientation.Vertical;
            VerticalOptions = LayoutOptions.Center;
            // The gap is LINE_SPACING minus the title font's descent. For example, a descent of 3
            // gives a spacing of 7.
            Spacing = LINE_SPACING - mUtil.GetFontMetricsDescent(mTitle.TitleDesignFont, mTitle.TitleFontSize);
        }


        //タイトルと詳細テキストの最大幅にサイズを設定する．
        internal void SetWidth (  double aWidth )
        {
            WidthRequest = aWidth;
        }


        //タイトルと詳細テキストの最大横幅を返す．
        internal double GetWidth ()
        {
            double titleWidth = mTitle.GetWidth();
            double detailsWidth = GetDetailWidth( mDetails );

            double width = Math.Max( titleWidth, detailsWidth );
            // Xamarin.Forms gives WidthRequest a default of -1, so this clamp applies only after
            // SetWidth or MaximumWidthRequest has set it. For example, a title of 120, details of
            // 150 and a request of 100 return 100.
            if ( WidthRequest > -1 )
                width = Math.Min( width, WidthRequest );

            return width;
        }


        //タイトルの横幅を返す．
        internal double GetTitleWidth ()
        {
            return mTitle.GetWidth();
        }


        //タイトルの縦幅を返す．
        internal double GetTitleHeight()
        {
            return mTitle.GetHeight();
        }


        //タイトルと詳細テキストの縦幅を返す．
        internal double GetHeight ()
        {
            double height = mTitle.GetHeight();
            for ( int i = 0; i < mDetails.Length; i++ )
            {
                // Each detail adds LINE_SPACING plus its measured height. For example, a title of
                // 20 and two details of 15 give 20 + 25 + 25 = 70.
                height += LINE_SPACING + mUtil.GetHeight2( mDetails[i], -1 );
            }
            return height;
        }

        double GetDetailWidth(CasioLabel[] aLabels)
        {
            double width = 0;
            for (int i = 0; i < aLabels.Length; i++)
            {
                CasioLabel label = aLabels[i];
                // Plain labels include their left margin of 11. The marked label has no margin and
                // instead adds 5 + 6 for the arrow, so a text width of 100 measures 111 in both
                // cases.
                double labelWidth = mUtil.GetMeasureText(label) + label.Margin.Left + label.Margin.Right;
                if (i == mMarked)
                {
                    labelWidth += ARROW_PADDING + ARROW_WIDTH;
                }
                width = Math.Max(labelWidth, width);
            }
            return width;
        }
    }
}
