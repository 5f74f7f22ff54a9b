/*
 * Builds and positions the home-time or world-time info card for the QXR550: a caption, city name,
 * date and digital clock over a tinted background box, plus a disclosure icon only in world-time
 * mode. The constructor creates every child once. SetCity and the ICasioClockView Update method
 * push a new time into the date and clock views and then reposition them. SetIsConnected dims the
 * card and lays it out again. All positions are absolute, and home-time content is shifted 156
 * units right within the same layout; date and clock repositioning is skipped unless the date text
 * or the clock text length has changed.
 */
using System;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    ///ホーム時刻およびワールドタイム都市情報表示レイアウト
    /// </summary>
    class HomeWorldtimeCityInfoViewQXR550 : AbsoluteLayout, ICasioClockView
    {
        /// <summary>
        /// Used here as the height of the background box set in LayoutContents.
        /// </summary>
        internal const double HEIGHT = 165; // ビューサイズ高さ
        internal const double INFO_AREA_WIDTH = 148.0; // 都市名・時刻情報の横幅（ビューサイズ全体は 167 x 165dp）

        #region 文字サイズ
        const double CITY_NAME_TEXT_SIZE = 18.0;
        const double DATE_TEXT_SIZE = 15.0;
        const double CLOCK_TEXT_SIZE = 42.0;
        #endregion

        internal CardNavigationControl CardNavigation { get; set; }
        internal CasioLabel Caption { get; private set; }
        internal CasioLabel CityNameLabel { get; private set; }
        internal CasioImage DisclosureIcon { get; private set; }
        internal CasioDateView DateView { get; private set; }
        internal CasioDigitalClockView ClockView { get; private set; }
        internal BoxView BackgroundView { get; private set; }
        /// <summary>
        /// Date text last used to position DateView; UpdateDateViewLayout compares against it so an
        /// unchanged date is not measured and placed again.
        /// </summary>
        string mLastDate = "";
        /// <summary>
        /// Starts at -1, which no string length can equal, so the first UpdateDigitalClockLayout
        /// call after construction measures and places the clock.
        /// </summary>
        internal int mDigitalClockTextLength = -1; // 桁数比較して文字列長もが変わらなければ再レイアウトはしない（最適化）

        /// <summary>
        /// Fixed at construction; selects the colours, automation ids and 156-unit left offset, and
        /// whether the disclosure icon is created.
        /// </summary>
        readonly Boolean mIsHometime;

        #region 定数

        internal static readonly Xamarin.Forms.Color HT_CITY_NAME_COLOR = Xamarin.Forms.Color.White;
        internal static readonly Xamarin.Forms.Color WT_CITY_NAME_COLOR = Xamarin.Forms.Color.FromHex("#3471ea");

        #endregion

        #region 初期化

        /// <summary>
        /// 手動初期化コンストラクタ
        /// </summary>
        public HomeWorldtimeCityInfoViewQXR550(CardNavigationControl cardNavigation, bool isHometime)
        {
            mIsHometime = isHometime;
            BackgroundColor = Color.Transparent;

            // InputTransparent lets touches pass through the tint box to the views behind it; its
            // initial half-transparent black is replaced whenever SetIsConnected runs.
            this.BackgroundView = new BoxView
            {
                BackgroundColor = Color.FromRgba(Color.Black.R, Color.Black.G, Color.Black.B, 0.5),
                InputTransparent = true,
            };
            Children.Add(this.BackgroundView);

            // Caption and city name share one colour, HT_CITY_NAME_COLOR for home time and
            // WT_CITY_NAME_COLOR for world time.
            var color = isHometime ? HT_CITY_NAME_COLOR : WT_CITY_NAME_COLOR;
            var caption = isHometime ? Resx.AppResources.home_time_big : Resx.AppResources.world_time_big;

            this.Caption = new CasioLabel
            {
                AutomationId = isHometime ? "ATLabel_HT":"ATLabel_WT",
                DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                FontAttributes = FontAttributes.Bold | FontAttributes.Italic,
                FontSize = 13,
                TextColor = color,
                Text = caption,
            };
            this.Children.Add(this.Caption);

            this.CityNameLabel = new CasioLabel
            {
                AutomationId = isHometime ? "ATLabel_HTCity" : "ATLabel_WTCity",
                HorizontalTextAlignment = TextAlignment.Center, // サブセッティングの類似行タイトルと位置を揃える
                VerticalTextAlignment = TextAlignment.Start,
                DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
                FontSize = CITY_NAME_TEXT_SIZE,
                TextColor = color,
                Ellipsize = CasioLabel.CasioLabelTruncate.End,
                MaxLines = 1,
                Text = "",
            };
            this.Children.Add(this.CityNameLabel);

            // Only world-time cards get the icon, so LayoutContents and SetIsConnected check
            // DisclosureIcon for null before using it.
            if (!mIsHometime)
            {
                DisclosureIcon = new CasioImage
                {
                    AutomationId = "ATImage_Disclosure",
                    Source = "cmn_cell_disclosure_indicator",
                };
                this.Children.Add(DisclosureIcon);
            }


            // 日付と時刻は AbsoluteLayoutFlags.PositionProportional が使えないので配置は動的に調節する
            DateView = new CasioDateView
            {
                AutomationId = isHometime ? "ATLabel_HTDate" : "ATLabel_WTDate",
                VerticalTextAlignment = TextAlignment.Start,
                TextColor = Color.White,
                DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
                FontSize = DATE_TEXT_SIZE
            };

            Children.Add(DateView);

            // Its x position is computed from the measured clock text in UpdateDigitalClockLayout.
            ClockView = new CasioDigitalClockView
            {
                AutomationId = isHometime ? "ATLabel_HTClock" : "ATLabel_WTClock",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
                TextColor = Color.White,
                FontSize = CLOCK_TEXT_SIZE,
                IsSecondTimeVisible = false,
            };
            Children.Add(ClockView);
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 都市情報を更新する
        /// </summary>
        /// <param name="city">City.</param>
        internal void SetCity(City city)
        {
            this.CityNameLabel.Text = city.CityName;
            // Update runs before LayoutContents so the date and clock already hold the city's time
            // when they are measured for positioning.
            Update(city.CityTimeInfo.DateTime);
            LayoutContents(this.Width);
            // Visibility is set after layout, so a hidden date still has a position ready for when
            // it is shown.
            this.DateView.IsVisible = city.IsVisibleDate;
        }

        internal void SetIsConnected(Boolean isConnected)
        {
            // Disconnected gives a fixed hex background at 0.7 opacity and fades the contents to
            // 0.3; connected restores a transparent background and full opacity.
            BackgroundView.BackgroundColor = isConnected ? Xamarin.Forms.Color.Transparent : Xamarin.Forms.Color.FromHex("#303239");
            BackgroundView.Opacity = isConnected ? 1 : 0.7;
            var opacity = isConnected ? 1.0 : 0.3;
            Caption.Opacity = opacity;
            CityNameLabel.Opacity = opacity;
            DateView.Opacity = opacity;
            ClockView.Opacity = opacity;
            if (DisclosureIcon != null)
            {
                DisclosureIcon.IsVisible = isConnected;
                DisclosureIcon.IsEnabled = isConnected; // オプティマイズが効かないので disable も併せて行う
            }
            // Relayout is needed because showing or hiding the disclosure icon switches the
            // caption between the caption-plus-icon layout and the full-width centred one.
            LayoutContents(this.Width);
        }

        /// <summary>
        /// コンテンツのレイアウト更新
        /// </summary>
        /// <param name="width">Width.</param>
        internal void LayoutContents(double width)
        {
            // Text measurement and font metrics come from the platform implementation resolved
            // through DependencyService.
            IDependencyUtils iDependencyUtils = DependencyService.Get<IDependencyUtils>();

            // The same 156-unit home-time offset is repeated in UpdateDigitalClockLayout and
            // UpdateDateViewLayout.
            double leftMargin = mIsHometime ? 156.0 : 0;

            // AbsoluteLayoutFlags.WidthProportional を使うと Android で水平方向の中央が合わなくなるので AbsoluteLayoutFlags で絶対配置する
            AbsoluteLayout.SetLayoutBounds(BackgroundView, new Rectangle(leftMargin, 0, INFO_AREA_WIDTH, HEIGHT));

            var width1 = iDependencyUtils.GetMeasureText(Caption); // キャプションの横幅
            var lineHeight = iDependencyUtils.GetHeight2(Caption); // キャプションの行の高さ
            Rectangle captionRect, disclosureIconRect;
            // Caption and icon are centred as one unit. Example: a caption 60 wide gives
            // totalWidth 60 + 10 + 10 = 80 and, in world time, centerLayoutX = (148 - 80) / 2 =
            // 34; the caption box spans 34 to 104 and the icon starts at 104.
            if (DisclosureIcon != null && DisclosureIcon.IsVisible)
            {
                const double disclosureIconWidth = 10.0;
                double totalWidth = width1 + 10.0 + disclosureIconWidth;
                double centerLayoutX = leftMargin + ((INFO_AREA_WIDTH - totalWidth) / 2.0);
                captionRect = new Rectangle(centerLayoutX, 23, width1 + 10.0, lineHeight);
                Caption.HorizontalTextAlignment = TextAlignment.Start;

                disclosureIconRect = new Rectangle(captionRect.Right, captionRect.Center.Y - (DATE_TEXT_SIZE / 2), disclosureIconWidth, DATE_TEXT_SIZE); // DATE_TEXT_SIZE は CasioMiscImage の高さがメンバにないので代用
            }
            else
            {
                // Without a visible icon the caption takes the whole info area and centres its own
                // text, and the icon gets Rectangle.Zero.
                captionRect = new Rectangle(leftMargin, 23, INFO_AREA_WIDTH, AbsoluteLayout.AutoSize);
                Caption.HorizontalTextAlignment = TextAlignment.Center;
                disclosureIconRect = Rectangle.Zero;
            }

            // AbsoluteLayoutFlags.HeightProportional は指定しない
            AbsoluteLayout.SetLayoutFlags(Caption, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(Caption, captionRect);

            if (DisclosureIcon != null)
            {
                AbsoluteLayout.SetLayoutFlags(DisclosureIcon, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(DisclosureIcon, disclosureIconRect);
            }

            // ベースラインに配置するためにディセント分だけ引く
            var cityNameLayoutYMargin = 105.0 - iDependencyUtils.GetFontMetricsDescent(CityNameLabel.DesignFont, CityNameLabel.FontSize);
            CityNameLabel.Margin = new Thickness(0, 0, 0, cityNameLayoutYMargin);

            // WidthProportional だと Android んとこで水平方向の中央が合わなくなるので、Flagsを指定しないで位置決めする
            var cityNameRect = new Rectangle(leftMargin, 1, INFO_AREA_WIDTH, AbsoluteLayout.AutoSize);
            // Only the height is proportional; x, y and width stay absolute, so the label keeps
            // the 148-wide area starting at leftMargin.
            AbsoluteLayout.SetLayoutFlags(CityNameLabel, AbsoluteLayoutFlags.HeightProportional);
            AbsoluteLayout.SetLayoutBounds(CityNameLabel, cityNameRect); // CENTER_X だとベースラインの指定ができないかったので手動でやる

            // ベースラインに配置するためにディセント分だけ引く
            var dateLayoutYMargin = 75.0 - iDependencyUtils.GetFontMetricsDescent(DateView.DesignFont, DateView.FontSize);
            DateView.Margin = new Thickness(0, 0, 0, dateLayoutYMargin);

            // Passes the whole view width; the helper does nothing if that width is negative or
            // the date text has not changed.
            UpdateDateViewLayout(width);

            // ベースラインに配置するためにディセント分だけ引く
            var digitalClockLeftMargin = 23.0 - iDependencyUtils.GetFontMetricsDescent(ClockView.DesignFont, ClockView.FontSize);
            ClockView.Margin = new Thickness(0, 0, 0, digitalClockLeftMargin);

            // After a width or connection change the clock moves only if its text length differs
            // from the last measurement.
            UpdateDigitalClockLayout();
        }

        void UpdateDigitalClockLayout()
        {
            var text = ClockView.Text;
            // Only the length is compared, so a new time with the same number of characters keeps
            // the previous position even if its measured width differs.
            if (mDigitalClockTextLength != text.Length)
            {
                mDigitalClockTextLength = text.Length;

                var clockWidth = DependencyService.Get<IDependencyUtils>().GetMeasureText(ClockView.Text, ClockView.DesignFont, ClockView.FontSize);
                // Centres the measured text in the 148-wide area. Example: home time with a clock
                // 100 wide gives (148 - 100) / 2 + 156 = 180.
                double digitalRight = (INFO_AREA_WIDTH - clockWidth) / 2.0 + (mIsHometime ? 156.0 : 0);
                var digitalClockRect = new Rectangle(digitalRight, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize);
                AbsoluteLayout.SetLayoutFlags(ClockView, AbsoluteLayoutFlags.HeightProportional);
                AbsoluteLayout.SetLayoutBounds(ClockView, digitalClockRect);
            }
        }

        void UpdateDateViewLayout(double width)
        {
            // Width is -1 in Xamarin.Forms until the view has been laid out, so earlier calls
            // leave mLastDate untouched and the date is placed on a later call.
            if (width >= 0 && mLastDate != this.DateView.Text) // iPhone で 65 4.1-inch (1136x640) 端末から取得するとラベル文字数が 0 で描画が入りためラベルは左端で表示されるので width >= 0 で弾く必要あり
            {
                double leftMargin = mIsHometime ? 156.0 : 0;
                var dateLabelWidth = DependencyService.Get<IDependencyUtils>().GetMeasureText(DateView);
                // Centres within half the passed width rather than INFO_AREA_WIDTH. Example: width
                // 300 and a date 80 wide in home time gives (150 - 80) / 2 + 156 = 191.
                double dateXMargin = (width / 2 - dateLabelWidth) / 2 + leftMargin;
                var dateLabelRect = new Rectangle(dateXMargin, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize);
                AbsoluteLayout.SetLayoutFlags(DateView, AbsoluteLayoutFlags.HeightProportional); // PositionProportional はバグあんのか知らんけどデバイスの計算とあわないので併用が必要
                AbsoluteLayout.SetLayoutBounds(DateView, dateLabelRect);
                // Recorded only after a placement, so a skipped call is retried on the next Update
                // or LayoutContents.
                mLastDate = DateView.Text;
            }
        }

        #endregion

        #region ICasioClockView 実装

        /// <summary>
        /// 時刻表示を更新する
        /// </summary>
        /// <param name="aDateTime">Date time.</param>
        public void Update(DateTime aDateTime)
        {
            // Both texts are refreshed first because the two layout helpers measure the current
            // text.
            DateView.Update(aDateTime);
            ClockView.Update(aDateTime);

            UpdateDigitalClockLayout();

            UpdateDateViewLayout(Width);
        }
        #endregion
    }
}
