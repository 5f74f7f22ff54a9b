/*
 * Builds a guide balloon: a background shape with a title label, a detail label and, in some
 * variants, an arrow image, arranged by the WinType given to the constructor. The constructor
 * calls one Init method. That method creates the labels, puts them in a StackLayout or directly
 * into this RelativeLayout, and adds a shape sized to follow that content. The owner sets text
 * through the properties, then calls SetWidth with the available width; labels that would overflow
 * get a WidthRequest that makes them wrap. GetWidth and GetHeight then measure the text through
 * IDependencyUtils and add the fixed margins of the chosen variant.
 */
using System;
using System.Globalization;
using CASIO_UI_Kit;
using Xamarin.Forms;
using CASIO_Lib;

namespace EDIFICE
{
    /// <summary>
    /// Each instance is fixed to one WinType at construction. mTitle, mDetail and mBaseLayout are
    /// created only by the Init methods that use them, so a member reading one of these fields only
    /// works for variants that created it.
    /// </summary>
    internal class GuideBalloonView : RelativeLayout
    {

        //バルーン
        private const double OUT_MARGIN = 8;
        //ボタン
        private const double LINK_PADDING = 5;
        //タイトル 説明
        private const double LINE_SPACING = 5;
        //タイトル - 説明
        private const double TITLE_SPACING = 5;
        //ボタン
        private const double ARROW_WIDTH = 6;
        /// <summary>
        /// Besides the arrow height in the titled link row, ARROW_HEIGHT is the FontSize of every
        /// label created here, so changing it changes text size and every measured width and
        /// height. ARROW_WIDTH is both the arrow's width request and the width reserved for it in
        /// GetWidth and SetWidth.
        /// </summary>
        private const double ARROW_HEIGHT = 10;

        /// <summary>
        /// Chooses both the layout and the sizing formulas; the constructor, GetWidth, GetHeight,
        /// SetWidth and SetHeight all switch on it. NoTitle values create no title label,
        /// TitleAndButton creates no detail label, and H_TitleAndLinkNone puts title and detail
        /// side by side.
        /// </summary>
        internal enum WinType
        {
            TitleAndLinkNext,
            TitleAndLinkNone,
            TitleAndLinkBack,
            TitleAndButton,
            NoTitleAndLinkNext,
            NoTitleAndLinkAtBottom,
            H_TitleAndLinkNone
        }

        /// <summary>
        /// Read by every sizing method and by the TitleDetailSpacing setter to pick the matching
        /// formula.
        /// </summary>
        private readonly WinType mWinType;
        /// <summary>
        /// Stack holding title and detail in the TitleAndLink* and H_ variants; GetWidth,
        /// GetHeight, SetWidth and TitleDetailSpacing read its Spacing. The no-title variants build
        /// a local stack instead and leave this field unset.
        /// </summary>
        private StackLayout mBaseLayout;
        private CasioShapeView mShape;
        private CasioLabel mTitle;
        private CasioLabel mDetail;
        /// <summary>
        /// Platform service that measures text (GetMeasureText, GetHeight2, GetFontMetricsDescent);
        /// all width, height and spacing calculations depend on it.
        /// </summary>
        private readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();
        /// <summary>
        /// Extra line spacing applied to detail labels. It starts at 3 and the constructor may set
        /// it to 0. It must be final before the Init methods run, because they copy it into
        /// LineSpacingExtra at creation.
        /// </summary>
        private readonly double mDetailSpacing = 3;

        public GuideBalloonView(WinType win_type)
        {

            mWinType = win_type;

            // Runs before the switch so the Init methods see the adjusted value.
            // TwoLetterISOLanguageName is "ko" or "zh" for any Korean or Chinese UI culture,
            // whatever the region, and only on iOS does detail text lose its extra line spacing.
            if (Device.RuntimePlatform == Device.iOS)
            {
                string lang_code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

                if (lang_code == "ko"   //韓国語
                 || lang_code == "zh")  //中国語
                {
                    mDetailSpacing = 0;
                }
            }

            // There is no default branch, so a value outside the listed ones leaves every child
            // uncreated.
            switch (win_type)
            {
                //---------------------------------------------------
                //タイトル＋説明＋ボタン
                //---------------------------------------------------
                case WinType.TitleAndLinkNext:
                case WinType.TitleAndLinkNone:
                case WinType.TitleAndLinkBack:
                    InitVLayoutWithTitle(win_type);
                    break;
                //---------------------------------------------------
                //タイトル＋ボタン
                //---------------------------------------------------
                case WinType.TitleAndButton:
                    InitVLayoutWithTitleAndButton();
                    break;
                //---------------------------------------------------
                //説明＋ボタン
                //---------------------------------------------------
                case WinType.NoTitleAndLinkNext:
                    InitVLayoutNoTitleAndLinkNext();
                    break;
                //---------------------------------------------------
                //説明＋ボタン(ボタンが下に配置される)
                //---------------------------------------------------
                case WinType.NoTitleAndLinkAtBottom:
                    InitVLayoutNoTitleAndLinkAtBottom();
                    break;
                //---------------------------------------------------
                //タイトル＋説明
                //---------------------------------------------------
                case WinType.H_TitleAndLinkNone:
                    InitHLayoutTitleAndNoLink();
                    break;
            }
        }

        //タイトル＋説明＋ボタン
        private void InitVLayoutWithTitle(WinType link_type)
        {
            // Serves TitleAndLinkNext, TitleAndLinkBack and TitleAndLinkNone: the title sits above
            // the detail. The link variants put the detail and an arrow in a horizontal row over a
            // colored shape with OUT_MARGIN padding. The None variant has a transparent shape and
            // no padding.
            CasioTheme theme = App.Model.AppTheme();

            // Created before the shape, because the shape's size constraints refer to this stack.
            mBaseLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };

            // Added to Children before mBaseLayout, so it lies underneath; its width and height
            // follow the stack's laid-out Width and Height.
            mShape = new CasioShapeView
            {
                BorderWidth = 0
            };
            //サイズ固定にする(RelativeToParentにおけるtitleとdetailの幅が0になるので必要)
            Children.Add(mShape,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToView(mBaseLayout,
                    (parent, view) => {
                        return view.Width;
                    }),
                Constraint.RelativeToView(mBaseLayout,
                    (parent, view) => {
                        return view.Height;
                    }));

            // Title color is assigned in the branch below, because it differs between link and
            // no-link variants.
            mTitle = new CasioLabel
            {
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = ARROW_HEIGHT
            };
            // The TextColor set here is replaced in both branches below.
            mDetail = new CasioLabel
            {
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = ARROW_HEIGHT,
                TextColor = theme.GetTextColor(AppTheme.COLOR_GUIDE_BALLOON_DETAIL),
                LineSpacingExtra = mDetailSpacing
            };
            //Spacingは間隔のため、正しくは間隔を第2つの要素の高さからFontの高さを引く必要あり
            mBaseLayout.Spacing = TITLE_SPACING - mUtil.GetFontMetricsDescent(mTitle.DesignFont, mTitle.FontSize);


            // Spacing was just set to TITLE_SPACING minus the title descent, computed from the
            // title's font and size as they are now. With a descent of 2 it becomes 5 − 2 = 3.
            // Later changes to TitleDesignFont or TitleFontSize do not update it unless
            // TitleDetailSpacing is set again.
            if (link_type != WinType.TitleAndLinkNone)
            {
                mBaseLayout.Padding = new Thickness(OUT_MARGIN);
                mShape.BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_GUIDE_CATE_ON);
                mShape.CornerRadius = 2;
                //説明のラベル余白はバルーンのラベル外余白を期待しているので
                //Padding/Marginでなくサイズ指定で対応
                mTitle.TextColor = theme.GetTextColor(AppTheme.COLOR_GUIDE_BALLOON_TITLE);
                mDetail.TextColor = theme.GetTextColor(AppTheme.COLOR_GUIDE_BALLOON_DETAIL);

                // The order in which detail and arrow are added to this row decides which side the
                // arrow sits on.
                StackLayout li_layout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Spacing = LINE_SPACING
                };

                // Fixed at ARROW_WIDTH by ARROW_HEIGHT, matching the ARROW_WIDTH and LINE_SPACING
                // that GetWidth and SetWidth reserve beside the detail.
                CasioImage arrow = new CasioImage();
                arrow.WidthRequest = ARROW_WIDTH;
                arrow.HeightRequest = ARROW_HEIGHT;

                // Next adds the detail first, so the arrow is on the right; Back adds the arrow
                // first, so it is on the left. Both reserve the same width.
                if (link_type == WinType.TitleAndLinkNext)
                {
                    arrow.Source = "cmn_arrow_guide_prev";
                    li_layout.Children.Add(mDetail);
                    li_layout.Children.Add(arrow);
                }
                else if (link_type == WinType.TitleAndLinkBack)
                {
                    arrow.Source = "cmn_arrow_guide_back";
                    li_layout.Children.Add(arrow);
                    li_layout.Children.Add(mDetail);
                }
                // Title goes in before the row, so it stacks above the detail.
                mBaseLayout.Children.Add(mTitle);
                mBaseLayout.Children.Add(li_layout);
            }
            else  //LinkNoneの時は説明の外余白だけ付ける
            {
                // No padding and no arrow, so GetWidth and GetHeight add no OUT_MARGIN for this
                // variant.
                mBaseLayout.Padding = new Thickness(0);
                mShape.BackgroundColor = Color.Transparent;
                mTitle.TextColor = theme.GetTextColor(AppTheme.COLOR_GUIDE_BALLOON_TITLE_VOID);
                mDetail.TextColor = theme.GetTextColor(AppTheme.COLOR_GUIDE_BALLOON_DETAIL_VOID);
                mBaseLayout.Children.Add(mTitle);
                mBaseLayout.Children.Add(mDetail);
            }

            // Null width and height constraints let the stack size itself from its content. It is
            // added last so it draws over the shape that copies its size.
            Children.Add(mBaseLayout,
                Constraint.Constant(0),
                Constraint.Constant(0),
                null,
                null);
            
        }

        //タイトルと全面ボタン
        private void InitVLayoutWithTitleAndButton()
        {
            // Title only, filling the whole shape; no stack and no detail label are created.
            CasioTheme theme = App.Model.AppTheme();

            // Margin of OUT_MARGIN on every side. GetWidth and GetHeight add it back through
            // GetMarginWidth (16) and GetMarginHeight (16).
            mTitle = new CasioLabel
            {
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(OUT_MARGIN),
                FontSize = ARROW_HEIGHT,
                TextColor = theme.GetTextColor(AppTheme.COLOR_GUIDE_BALLOON_TITLE)
            };

            mShape = new CasioShapeView
            {
                BorderWidth = 0,
                CornerRadius = 2
            };
            mShape.BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_GUIDE_CATE_ON);

            // The bottom margin of the whole view equals the title font's descent, taken from the
            // font and size set just above.
            Margin = new Thickness(0, 0, 0, mUtil.GetFontMetricsDescent(mTitle.DesignFont, mTitle.FontSize));

            // Shape and title are both sized by GetWidth and GetHeight. The lambdas run whenever
            // the relative layout lays out, so they pick up the text and WidthRequest current at
            // that time.
            Children.Add(mShape,
                        Constraint.Constant(0),
                        Constraint.Constant(0),
                        Constraint.RelativeToParent((parent) => {
                            return GetWidth();
                        }),
                        Constraint.RelativeToParent((parent) => {
                            return GetHeight();
                        }));

            Children.Add(mTitle,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToParent((parent) => {
                    return GetWidth();
                }),
                Constraint.RelativeToParent((parent) => {
                    return GetHeight();
                }));
        }

        //説明＋Nextボタン
        private void InitVLayoutNoTitleAndLinkNext()
        {
            // Detail and arrow sit side by side in a local stack with Spacing 0, so only the
            // margins separate them.
            CasioTheme theme = App.Model.AppTheme();

            StackLayout baseLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 0, 0, 0),
                Spacing = 0
            };

            mShape = new CasioShapeView
            {
                BorderWidth = 0,
                CornerRadius = 2
            };
            mShape.BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_GUIDE_CATE_ON);
            //サイズ固定にする(RelativeToParentにおけるtitleとdetailの幅が0になるので必要)
            Children.Add(mShape,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToView(baseLayout,
                    (parent, view) => {
                        return view.Width;
                    }),
                Constraint.RelativeToView(baseLayout,
                    (parent, view) => {
                        return view.Height;
                    }));

            // The right margin is 8 − 3 = 5 because the arrow has no left margin; GetMarginWidth
            // returns 8 + 5 = 13 for this label.
            mDetail = new CasioLabel
            {
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(OUT_MARGIN, OUT_MARGIN, OUT_MARGIN - 3, OUT_MARGIN),
                FontSize = ARROW_HEIGHT,
                TextColor = theme.GetTextColor(AppTheme.COLOR_GUIDE_BALLOON_DETAIL),
                LineSpacingExtra = mDetailSpacing
            };
            // No size is requested for the arrow; GetWidth reserves ARROW_WIDTH plus OUT_MARGIN
            // (its right margin) for it.
            CasioImage arrow = new CasioImage
            {
                Margin = new Thickness(0, OUT_MARGIN, OUT_MARGIN, OUT_MARGIN),
                Source = "cmn_arrow_guide_prev"
            };

            baseLayout.Children.Add(mDetail);
            baseLayout.Children.Add(arrow);

            Children.Add(baseLayout,
                Constraint.Constant(0),
                Constraint.Constant(0),
                null,
                null);

        }

        //説明＋Nextボタン(ボタンが下にある)
        private void InitVLayoutNoTitleAndLinkAtBottom()
        {
            // Same structure as NoTitleAndLinkNext, except that the detail uses the VOID detail
            // color and the arrow is aligned to the bottom.
            CasioTheme theme = App.Model.AppTheme();

            StackLayout baseLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 0, 0, 0),
                Spacing = 0
            };

            mShape = new CasioShapeView
            {
                BorderWidth = 0,
                CornerRadius = 2
            };
            mShape.BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_GUIDE_CATE_ON);
            //サイズ固定にする(RelativeToParentにおけるtitleとdetailの幅が0になるので必要)
            Children.Add(mShape,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToView(baseLayout,
                    (parent, view) => {
                        return view.Width;
                    }),
                Constraint.RelativeToView(baseLayout,
                    (parent, view) => {
                        return view.Height;
                    }));

            mDetail = new CasioLabel
            {
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(OUT_MARGIN, OUT_MARGIN, OUT_MARGIN - 3, OUT_MARGIN),
                FontSize = ARROW_HEIGHT,
                TextColor = theme.GetTextColor(AppTheme.COLOR_GUIDE_BALLOON_DETAIL_VOID),
                LineSpacingExtra = mDetailSpacing
            };
            // VerticalOptions.End puts the arrow at the bottom of the row, which is as tall as the
            // possibly wrapped detail.
            CasioImage arrow = new CasioImage
            {
                Margin = new Thickness(0, OUT_MARGIN, OUT_MARGIN, OUT_MARGIN),
                VerticalOptions = LayoutOptions.End,
                Source = "cmn_arrow_guide_prev"
            };

            baseLayout.Children.Add(mDetail);
            baseLayout.Children.Add(arrow);

            Children.Add(baseLayout,
                Constraint.Constant(0),
                Constraint.Constant(0),
                null,
                null);

        }

        //タイトル＋説明(ボタン無し、テクストフィールドと組み合わせるため)
        private void InitHLayoutTitleAndNoLink()
        {
            // Title and detail share one horizontal row with TITLE_SPACING between them. There is
            // a transparent shape, no margins, no descent correction and no detail line spacing.
            CasioTheme theme = App.Model.AppTheme();

            mBaseLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Spacing = TITLE_SPACING
            };

            // The transparent shape still follows mBaseLayout's size, like in the other variants.
            mShape = new CasioShapeView
            {
                BorderWidth = 0,
                BackgroundColor = Color.Transparent
            };
            //サイズ固定にする(RelativeToParentにおけるtitleとdetailの幅が0になるので必要)
            Children.Add(mShape,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToView(mBaseLayout,
                    (parent, view) => {
                        return view.Width;
                    }),
                Constraint.RelativeToView(mBaseLayout,
                    (parent, view) => {
                        return view.Height;
                    }));

            mTitle = new CasioLabel
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                Padding = new Thickness(0, 0, 0, 0),
                Margin = new Thickness(0, 0, 0, 0),
                FontSize = ARROW_HEIGHT,
                TextColor = theme.GetTextColor(AppTheme.COLOR_GUIDE_BALLOON_TITLE)
            };
            // Unlike the other variants, no LineSpacingExtra is set here, so mDetailSpacing has no
            // effect.
            mDetail = new CasioLabel
            {
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(0),
                FontSize = ARROW_HEIGHT,
                TextColor = theme.GetTextColor(AppTheme.COLOR_GUIDE_BALLOON_DETAIL)
            };

            mBaseLayout.Children.Add(mTitle);
            mBaseLayout.Children.Add(mDetail);

            Children.Add(mBaseLayout,
                Constraint.Constant(0),
                Constraint.Constant(0),
                null,
                null);

        }

        /// <summary>
        /// Text changes do not redo the WidthRequest that SetWidth derived from earlier text; call
        /// SetWidth again after changing text.
        /// </summary>
        internal string Title
        {
            get { return mTitle.Text; }
            set { mTitle.Text = value; }
        }

        /// <summary>
        /// Changes width measurement, but the descent subtracted from mBaseLayout.Spacing is only
        /// recomputed when TitleDetailSpacing is set.
        /// </summary>
        internal string TitleDesignFont
        {
            get { return mTitle.DesignFont; }
            set { mTitle.DesignFont = value; }
        }

        /// <summary>
        /// Same rule as TitleDesignFont: the descent-based spacing keeps using the old size until
        /// TitleDetailSpacing is set again.
        /// </summary>
        internal double TitleFontSize
        {
            get { return mTitle.FontSize; }
            set { mTitle.FontSize = value; }
        }

        internal LayoutOptions TitleHorizontalOptions
        {
            get { return mTitle.HorizontalOptions; }
            set { mTitle.HorizontalOptions = value; }
        }

        internal CasioLabel.CasioLabelFontFamily NonJapaneseFontFamilyForTitle
        {
            get { return mTitle.NonJapaneseFontFamily; }
            set { mTitle.NonJapaneseFontFamily = value; }
        }

        /// <summary>
        /// タイトルの下マージンでなく、タイトルと下要素の間隔
        /// defaltはTITLE_SPACING
        /// </summary>
        internal double TitleDetailSpacing
        {
            // In vertical variants the getter returns the stored, descent-reduced Spacing, not the
            // value last set: set 5 with a descent of 2 and it returns 3.
            get { return mBaseLayout.Spacing; }
            set
            {
                //H_LayoutはTitleDescentの考慮不要
                if (mWinType == WinType.H_TitleAndLinkNone)
                {
                    // The horizontal row needs no descent correction, so the value is the gap
                    // itself.
                    mBaseLayout.Spacing = value;
                }
                else
                {
                    //Spacingは間隔のため、正しくは間隔を第2つの要素の高さからFontの高さを引く必要あり
                    mBaseLayout.Spacing = value - mUtil.GetFontMetricsDescent(mTitle.DesignFont, mTitle.FontSize);
                }
            }
        }

        /// <summary>
        /// Same rule as Title: call SetWidth again after changing text so the wrap width is
        /// recomputed.
        /// </summary>
        internal string Detail
        {
            get { return mDetail.Text; }
            set { mDetail.Text = value; }
        }

        internal double DetailFontSize
        {
            get { return mDetail.FontSize; }
            set { mDetail.FontSize = value; }
        }

        internal LayoutOptions DetailHorizontalOptions
        {
            get { return mDetail.HorizontalOptions; }
            set { mDetail.HorizontalOptions = value; }
        }

        internal TextAlignment DetailHorizontalAlignment
        {
            get { return mDetail.HorizontalTextAlignment; }
            set { mDetail.HorizontalTextAlignment = value; }
        }

        internal CasioLabel.CasioLabelFontFamily NonJapaneseFontFamilyForDetail
        {
            get { return mDetail.NonJapaneseFontFamily; }
            set { mDetail.NonJapaneseFontFamily = value; }
        }

        /// <summary>
        /// Title要素を取得
        /// </summary>
        internal CasioLabel TitleControl
        {
            get { return mTitle; }
        }

        /// <summary>
        /// Detail要素を取得
        /// </summary>
        internal CasioLabel DetailControl
        {
            get { return mDetail; }
        }

        /// <summary>
        /// 自動テスト時にコントロールを特定するためのID(Title)
        /// </summary>
        internal string TitleAutomationId
        {
            get
            {
                return mTitle.AutomationId;
            }
            set
            {
                mTitle.AutomationId = value;
            }
        }

        /// <summary>
        /// 自動テスト時にコントロールを特定するためのID(Detail)
        /// </summary>
        internal string DetailAutomationId
        {
            get
            {
                return mDetail.AutomationId;
            }
            set
            {
                mDetail.AutomationId = value;
            }
        }

        /// <summary>
        /// Returns the width the balloon needs for its current text, adding each variant's margins,
        /// padding and arrow space. The result is capped at this view's WidthRequest once one is
        /// set.
        /// </summary>
        internal double GetWidth()
        {

            double balloon_width = 0;
            double title_width = 0;
            double detail_width = 0;

            switch (mWinType)
            {
                case WinType.TitleAndLinkNext:
                case WinType.TitleAndLinkBack:
                    // Title plus its margins plus padding on both sides: 100 of text with no
                    // margin gives 100 + 16 = 116.
                    title_width = GetLabelWidth(mTitle) + GetMarginWidth(mTitle)
                                + OUT_MARGIN * 2;
                    // Detail plus margins, the gap and the arrow, plus padding: 90 gives 90 + 5 +
                    // 6 + 16 = 117, so the Max is 117.
                    detail_width = GetLabelWidth(mDetail) + GetMarginWidth(mDetail)
                                 + LINE_SPACING + ARROW_WIDTH + OUT_MARGIN * 2;

                    balloon_width = Math.Max(title_width, detail_width);
                    break;

                case WinType.TitleAndLinkNone:
                    // No padding in this variant, so only the label widths and their own margins
                    // count.
                    title_width = GetLabelWidth(mTitle) + GetMarginWidth(mTitle);
                    detail_width = GetLabelWidth(mDetail) + GetMarginWidth(mDetail);

                    balloon_width = Math.Max(title_width, detail_width);
                    break;

                //タイトル＋ボタン
                case WinType.TitleAndButton:
                    // Title, its 16 of margin and a fixed 2: 80 of text gives 80 + 16 + 2 = 98.
                    balloon_width = GetLabelWidth(mTitle) + GetMarginWidth(mTitle) + 2;
                    break;

                //説明＋Nextボタン/説明＋ボタンの下置き
                case WinType.NoTitleAndLinkNext:
                case WinType.NoTitleAndLinkAtBottom:
                    // Detail margins of 13 plus arrow width and its right margin: 200 of text
                    // gives 200 + 13 + 6 + 8 = 227.
                    balloon_width = GetLabelWidth(mDetail) + GetMarginWidth(mDetail)
                                  + ARROW_WIDTH + OUT_MARGIN;
                    break;

                case WinType.H_TitleAndLinkNone:
                    // Labels have zero margins here, so the width is title, gap and detail end to
                    // end.
                    balloon_width = GetLabelWidth(mTitle)
                                  + mBaseLayout.Spacing
                                  + GetLabelWidth(mDetail);
                    break;

                default:
                    balloon_width = 0;
                    break;

            }

            // WidthRequest is -1 until set; after SetWidth(110), a needed width of 117 is returned
            // as 110.
            if (WidthRequest > -1)
            {
                balloon_width = Math.Min(balloon_width, WidthRequest);
            }

            return balloon_width;
        }

        /// <summary>
        /// Uses each label's WidthRequest as the wrap width, passing -1 when none is positive.
        /// Calling SetWidth first makes the height reflect wrapped text.
        /// </summary>
        internal double GetHeight()
        {
            double detail_width = 0;   //詳細幅
            double title_detail_spacing = 0;   //タイトルと詳細間隔
            double balloon_height = 0;     //１．親(Guide)が要求する幅

            switch (mWinType)
            {
                //タイトル＋説明＋ボタン
                case WinType.TitleAndLinkNext:
                case WinType.TitleAndLinkBack:

                    // Only a positive WidthRequest is passed on; 0 or -1 both become -1.
                    double title_width = mTitle.WidthRequest > 0 ? mTitle.WidthRequest : -1;
                    double de_width = mDetail.WidthRequest > 0 ? mDetail.WidthRequest : -1;

                    // Title height plus the descent-reduced Spacing plus detail height; the line
                    // after adds the OUT_MARGIN padding above and below.
                    title_detail_spacing = mUtil.GetHeight2(mTitle, title_width)
                                            + mBaseLayout.Spacing
                                            + mUtil.GetHeight2(mDetail, de_width);
                    balloon_height = title_detail_spacing + OUT_MARGIN * 2;
                    break;

                //タイトル＋説明＋ボタンありません
                case WinType.TitleAndLinkNone:
                    //ラベルは高さ取得時点でのラベル幅がWidthRequestになっていることを期待する

                    double t_width = mTitle.WidthRequest > 0 ? mTitle.WidthRequest : -1;
                    double d_width = mDetail.WidthRequest > 0 ? mDetail.WidthRequest : -1;

                    // Same sum as the link variants, but with no padding added.
                    double title_height = mUtil.GetHeight2(mTitle, t_width);
                    double detail_height = mUtil.GetHeight2(mDetail, d_width);

                    title_detail_spacing = title_height + mBaseLayout.Spacing + detail_height;
                    balloon_height = title_detail_spacing;
                    break;

                //タイトル＋ボタン
                case WinType.TitleAndButton:
                    detail_width = mTitle.WidthRequest > 0 ? mTitle.WidthRequest : -1;
                    // The title's own 16 of vertical margin replaces the padding.
                    balloon_height = mUtil.GetHeight2(mTitle, detail_width) + GetMarginHeight(mTitle);
                    break;

                case WinType.NoTitleAndLinkNext:
                case WinType.NoTitleAndLinkAtBottom:
                    detail_width = mDetail.WidthRequest > 0 ? mDetail.WidthRequest : -1;
                    // The detail's vertical margins, 8 + 8, are added to its measured height.
                    balloon_height = mUtil.GetHeight2(mDetail, detail_width) + GetMarginHeight(mDetail);
                    break;

                case WinType.H_TitleAndLinkNone:
                    double tit_width = mTitle.WidthRequest > 0 ? mTitle.WidthRequest : -1;
                    double deta_width = mDetail.WidthRequest > 0 ? mDetail.WidthRequest : -1;

                    double t_height = mUtil.GetHeight2(mTitle, tit_width);
                    double d_height = mUtil.GetHeight2(mDetail, deta_width);

                    // Title and detail are side by side, so the taller one decides the height.
                    balloon_height = Math.Max(t_height, d_height);
                    break;
            }

            return balloon_height;
        }

        /// <summary>
        /// 幅の設定
        /// </summary>
        /// <param name="balloon_width">親幅</param>
        internal void SetWidth(double balloon_width)
        {
            // WidthRequests set here are never reset, and GetLabelWidth returns them afterwards. A
            // second call therefore measures against the first call's results, not the text.
            double total_width = 0;
            double title_width = 0;
            double detail_width = 0;
            double de_width = 0;

            // Set first so GetWidth caps its result at this value.
            WidthRequest = balloon_width;

            switch (mWinType)
            {
                // Each label is narrowed only if its full line, with margins, padding and (for the
                // detail) gap and arrow, is wider than the balloon.
                case WinType.TitleAndLinkNext:
                case WinType.TitleAndLinkBack:

                    //Title
                    title_width = GetLabelWidth(mTitle) + GetMarginWidth(mTitle)
                                + OUT_MARGIN * 2;
                    //親幅を超える場合
                    if (title_width > balloon_width)
                    {
                        // With a balloon of 110 and a title margin of 0, the title gets 110 − 16 =
                        // 94 and wraps.
                        mTitle.WidthRequest = balloon_width
                                              - GetMarginWidth(mTitle)
                                              - OUT_MARGIN * 2;
                    }
                    //Detail
                    detail_width = GetLabelWidth(mDetail) + GetMarginWidth(mDetail)
                                   + LINE_SPACING + ARROW_WIDTH + OUT_MARGIN * 2;
                    //親幅を超える場合
                    if (detail_width > balloon_width)
                    {
                        // With a balloon of 110, the detail gets 110 − 0 − 5 − 6 − 16 = 83.
                        mDetail.WidthRequest = balloon_width
                                            - GetMarginWidth(mDetail)
                                            - LINE_SPACING
                                            - ARROW_WIDTH
                                            - OUT_MARGIN * 2;
                    }
                    break;

                // Same as above, but with no padding, gap or arrow to subtract.
                case WinType.TitleAndLinkNone:

                    //Title
                    title_width = GetLabelWidth(mTitle) + GetMarginWidth(mTitle);
                    //親幅を超える場合
                    if (title_width > balloon_width)
                    {
                        mTitle.WidthRequest = balloon_width
                                              - GetMarginWidth(mTitle);
                    }

                    //Detail
                    detail_width = GetLabelWidth(mDetail) + GetMarginWidth(mDetail);
                    //親幅を超える場合
                    if (detail_width > balloon_width)
                    {
                        mDetail.WidthRequest = balloon_width
                                            - GetMarginWidth(mDetail);
                    }
                    // Both requests still below 0 means neither label overflowed. The wider one is
                    // then stretched to the full width, so GetWidth and GetHeight measure against
                    // it.
                    if (mTitle.WidthRequest < 0 && mDetail.WidthRequest < 0)
                    {
                        if (balloon_width > title_width && balloon_width > detail_width)
                        {
                            // Balloon 200, title 120, detail 150: detail is wider, so
                            // mDetail.WidthRequest = 200 − its margin (0) = 200. With a tie, the
                            // detail is chosen.
                            if (title_width > detail_width)
                            {
                                mTitle.WidthRequest = balloon_width - GetMarginWidth(mTitle);
                            }
                            else
                            {
                                mDetail.WidthRequest = balloon_width - GetMarginWidth(mDetail);
                            }
                        }
                    }

                    break;

                // Title's WidthRequest becomes the balloon width itself, margins included.
                case WinType.TitleAndButton:
                    //タイトルのみ
                    mTitle.WidthRequest = balloon_width;
                    break;

                case WinType.NoTitleAndLinkNext:
                case WinType.NoTitleAndLinkAtBottom:

                    // Detail margins of 13: text 300 gives 300 + 13 + 6 + 8 = 327; for a balloon
                    // of 250 the detail gets 250 − 27 = 223.
                    detail_width = GetLabelWidth(mDetail) + GetMarginWidth(mDetail)
                                 + ARROW_WIDTH + OUT_MARGIN;
                    if (detail_width > balloon_width)
                    {
                        mDetail.WidthRequest = balloon_width
                                            - (GetMarginWidth(mDetail)
                                            + ARROW_WIDTH + OUT_MARGIN);
                    }
                    break;

                case WinType.H_TitleAndLinkNone:
                    // Only the detail is narrowed. Title 40, Spacing 5, detail 100 gives a total
                    // of 145; for a balloon of 120 the detail gets 100 − 5 − 25 = 70.
                    title_width = GetLabelWidth(mTitle); ;
                    de_width = GetLabelWidth(mDetail);
                    total_width = title_width + mBaseLayout.Spacing + de_width;

                    if (total_width > balloon_width)
                    {
                        mDetail.WidthRequest = de_width - mBaseLayout.Spacing - (total_width - balloon_width);
                       
                    }

                    break;
            }

        }

        /// <summary>
        /// 高さの設定
        /// </summary>
        /// <param name="balloon_height">親高さ</param>
        internal void SetHeight(double balloon_height)
        {
            // Only the no-title variants react; other WinTypes ignore the call.
            switch (mWinType)
            {
                case WinType.NoTitleAndLinkNext:
                case WinType.NoTitleAndLinkAtBottom:
                    // Detail height is the balloon height less top and bottom padding: 60 gives
                    // 44.
                    mDetail.HeightRequest = balloon_height - OUT_MARGIN - OUT_MARGIN;
                    break;
            }
        }

        /// <summary>
        /// ラベルの幅取得
        /// </summary>
        /// <param name="aLabel"></param>
        /// <returns></returns>
        private double GetLabelWidth(CasioLabel aLabel)
        {
            // Returns the widest line of the label's text, each line floored to a whole unit, or
            // the label's WidthRequest when that is above -1 (0 included).
            string design_font = aLabel.DesignFont;
            double font_size = aLabel.FontSize;
            double result = 0;

            //WidthRequestが指定されてる場合はWidthRequestを返す
            if (aLabel.WidthRequest > -1)
            {
                result = aLabel.WidthRequest;
            }
            else
            {
                //改行付き時を考慮する
                string text = aLabel.Text;
                int index = -1;
                // Each pass measures the part before the first "\n" and drops it with the
                // separator. "ab\ncdef" measures "ab", then "cdef" after the loop.
                while ((index = text.IndexOf("\n")) >= 0)
                {
                    string line = text.Substring(0, index);
                    text = text.Substring(index + "\n".Length);
                    double line_width = Math.Floor(mUtil.GetMeasureText(line, design_font, font_size));
                    result = Math.Max(line_width, result);
                }
                // Measures the remaining text after the last separator, or the whole text if there
                // was none.
                double last_line_width = Math.Floor(mUtil.GetMeasureText(text, design_font, font_size));
                result = Math.Max(last_line_width, result);
            }

            return result;
        }

        /// <summary>
        /// ラベルの横マージン取得
        /// </summary>
        /// <param name="aLabel"></param>
        /// <returns></returns>
        private double GetMarginWidth(CasioLabel aLabel)
        {
            // Left plus right margin; 0 for labels created with Thickness(0).
            return aLabel.Margin.Left + aLabel.Margin.Right;
        }

        /// <summary>
        /// ラベルの縦マージン取得
        /// </summary>
        /// <param name="aLabel"></param>
        /// <returns></returns>
        private double GetMarginHeight(CasioLabel aLabel)
        {
            // Top plus bottom margin; 16 for the title in TitleAndButton and for the detail in the
            // no-title variants.
            return aLabel.Margin.Top + aLabel.Margin.Bottom;
        }

    }
}
