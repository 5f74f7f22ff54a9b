/*
 * Draws one city panel, home time or world time as chosen by isHometime, on an AbsoluteLayout. The
 * panel holds a caption, the city name, a date, a digital clock without seconds and a background
 * box, all placed in a 148-wide strip that starts at x 156 for home time and at x 0 otherwise.
 * SetCity fills in the name and time and then runs LayoutContents. Update is the clock tick that
 * pushes a DateTime into the date and clock views. The date and clock positions are cached by
 * their last text, so a tick only measures again when that text changes. SetIsConnected dims the
 * panel and runs the layout again.
 */
using System;
using Xamarin.Forms;
using CasioEventLogger;
using AdobeAnalytics;
using CASIO_UI_Kit;
using CASIO_Lib;

namespace EDIFICE
{
    internal class HomeWorldtimeCityInfoViewQXMD5 : AbsoluteLayout, ICasioClockView
    {
        #region 子要素
        internal CardNavigationControl CardNavigation { get; set; }
        internal CasioLabel Caption { get; private set; }
        internal CasioLabel CityNameLabel { get; private set; }
        internal CasioImage DisclosureIcon { get; private set; }
        internal CasioDateView DateView { get; private set; }
        internal CasioDigitalClockView ClockView { get; private set; }
        internal BoxView BackgroundView { get; private set; }
        #endregion

        #region 定数
        /// <summary>
        /// Fixed size of the info strip; the background, caption and city name are placed in a
        /// rectangle this wide and tall, whatever width the view itself gets.
        /// </summary>
        internal const double HEIGHT = 165;
        internal const double INFO_AREA_WIDTH = 148;
        internal static readonly Color HT_CITY_NAME_COLOR = Color.White;
        internal static readonly Color WT_CITY_NAME_COLOR = Color.FromHex("#3471ea");
        private const double CITY_NAME_TEXT_SIZE = 18;
        private const double DATE_TEXT_SIZE = 15;
        private const double CLOCK_TEXT_SIZE = 42;
        #endregion

        #region メンバ変数
        /// <summary>
        /// Set once in the constructor; it decides the x offset (156 or 0), the text colour, the
        /// automation IDs and whether a disclosure icon exists.
        /// </summary>
        private readonly bool mIsHometime;
        /// <summary>
        /// Date text at the last date layout; UpdateDateViewLayout measures again only when
        /// DateView.Text differs from it.
        /// </summary>
        private string mLastDate = "";
        /// <summary>
        /// Clock text length at the last clock layout; -1 never equals a string length, so the
        /// first UpdateDigitalClockLayout call always measures.
        /// </summary>
        internal int mDigitalClockTextLength = -1;
        #endregion

        #region 表示内容反映
        /// <summary>
        /// Update runs first so the date and clock views hold the city's time before LayoutContents
        /// measures their text.
        /// </summary>
        internal void SetCity(City city)
        {
            // 都市名
            CityNameLabel.Text = city.CityName;
            // 時刻
            Update(city.CityTimeInfo.DateTime);
            // 日付、時刻の表示位置
            LayoutContents(Width);
            // 日付の表示
            DateView.IsVisible = city.IsVisibleDate;
        }
        #endregion

        #region コンストラクタ
        public HomeWorldtimeCityInfoViewQXMD5(CardNavigationControl cardNavigation, bool isHometime)
        {
            // テーマ
            mIsHometime = isHometime;

            // 背景色
            BackgroundColor = Color.Transparent;

            // 背景色領域
            BackgroundView = new BoxView() { BackgroundColor = Color.FromRgba(0, 0, 0, 127), InputTransparent = true };
            // Added first, so it is drawn beneath the other children; InputTransparent lets taps
            // pass through it.
            this.Children.Add(BackgroundView);

            Color cityNameColor = isHometime ? HT_CITY_NAME_COLOR : WT_CITY_NAME_COLOR;

            // キャプション
            Caption = new CasioLabel()
            {
                DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                FontAttributes = FontAttributes.Bold | FontAttributes.Italic,
                FontSize = 13,
                TextColor = cityNameColor,
                AutomationId = isHometime ? "ATLabel_HT" : "ATLabel_WT",
                Text = isHometime ? Resx.AppResources.home_time_big : Resx.AppResources.world_time_big
            };
            this.Children.Add(Caption);

            // 都市名
            CityNameLabel = new CasioLabel()
            {
                Text = string.Empty,
                DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
                FontSize = CITY_NAME_TEXT_SIZE,
                TextColor = cityNameColor,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start,
                Ellipsize = CasioLabel.CasioLabelTruncate.End,
                MaxLines = 1,
                AutomationId = isHometime ? "ATLabel_HTCity" : "ATLabel_WTCity"
            };
            this.Children.Add(CityNameLabel);

            // Only the world-time panel gets the icon; for home time DisclosureIcon stays null,
            // which is why SetIsConnected and LayoutContents check it for null.
            if (!mIsHometime)
            {
                // ディスクロージャ
                DisclosureIcon = new CasioImage() { AutomationId = "ATImage_Disclosure", Source = "cmn_cell_disclosure_indicator" };
                this.Children.Add(DisclosureIcon);
            }

            // 日付
            DateView = new CasioDateView()
            {
                TextColor = Color.White,
                DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
                FontSize = DATE_TEXT_SIZE,
                VerticalTextAlignment = TextAlignment.Start,
                AutomationId = isHometime ? "ATLabel_HTDate" : "ATLabel_WTDate"
            };
            this.Children.Add(DateView);

            // 時刻
            ClockView = new CasioDigitalClockView()
            {
                TextColor = Color.White,
                DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
                FontSize = CLOCK_TEXT_SIZE,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                IsSecondTimeVisible = false,
                AutomationId = isHometime ? "ATLabel_HTClock" : "ATLabel_WTClock",
            };
            this.Children.Add(ClockView);
        }
        #endregion

        #region 接続状態反映
        internal void SetIsConnected(bool isConnected)
        {
            // When disconnected, a dark grey box at 70% opacity replaces the background and the
            // text views drop to 30% opacity; connecting restores a transparent background and
            // full opacity.
            BackgroundView.BackgroundColor = isConnected ? Color.Transparent : Color.FromHex("#303239");
            BackgroundView.Opacity = isConnected ? 1 : 0.7;
            if (DisclosureIcon != null)
            {
                DisclosureIcon.IsVisible = isConnected;
                DisclosureIcon.IsEnabled = isConnected;
            }
            var controlOpacity = isConnected ? 1 : 0.3;
            Caption.Opacity = controlOpacity;
            CityNameLabel.Opacity = controlOpacity;
            DateView.Opacity = controlOpacity;
            ClockView.Opacity = controlOpacity;

            // Showing or hiding the icon switches the caption between measured, start-aligned
            // placement and full-width centring, so the layout has to run again.
            LayoutContents(Width);
        }
        #endregion

        #region レイアウト
        internal void LayoutContents(double width)
        {
            // 情報表示エリアのX座標
            double infoAreaX = mIsHometime ? 156 : 0;

            // 背景色領域
            SetLayoutBounds(BackgroundView, new Rectangle(infoAreaX, 0, INFO_AREA_WIDTH, HEIGHT));

            // キャプション
            var captionSize = new Size(DependencyService.Get<IDependencyUtils>().GetMeasureText(Caption), Caption.FontSize);
            Rectangle captionRect;
            var disclosureIconSize = new Size(10, DATE_TEXT_SIZE);
            Rectangle disclosureIconRect;
            // With the icon shown, the caption plus 10 padding plus the 10-wide icon are centred
            // as one block. A caption measuring 80 gives a 100-wide block starting at infoAreaX +
            // (148 - 100) / 2 = infoAreaX + 24. The icon sits at the caption's right edge, centred
            // on its middle: y = 23 + 13 / 2 - 15 / 2 = 22.
            if (DisclosureIcon != null && DisclosureIcon.IsVisible)
            {
                double loc_x = infoAreaX + (INFO_AREA_WIDTH - (captionSize.Width + 10 + disclosureIconSize.Width)) / 2;
                captionRect = new Rectangle(loc_x, 23, captionSize.Width + 10, captionSize.Height);
                disclosureIconRect = new Rectangle(captionRect.Right, captionRect.Center.Y - (disclosureIconSize.Height / 2), disclosureIconSize.Width, disclosureIconSize.Height);
                Caption.HorizontalTextAlignment = TextAlignment.Start;
            }
            else
            {
                // Without a visible icon the caption spans the whole strip and is centred by text
                // alignment; the icon gets a zero rectangle.
                captionRect = new Rectangle(infoAreaX, 23, INFO_AREA_WIDTH, Caption.FontSize);
                disclosureIconRect = Rectangle.Zero;
                Caption.HorizontalTextAlignment = TextAlignment.Center;
            }
            SetLayoutBounds(Caption, captionRect);
            if (DisclosureIcon != null)
            {
                SetLayoutBounds(DisclosureIcon, disclosureIconRect);
            }

            // 都市名
            double descent = DependencyService.Get<IDependencyUtils>().GetFontMetricsDescent(CityNameLabel.DesignFont, CityNameLabel.FontSize);
            // With YProportional and y = 1 the label is anchored to the panel's bottom. The bottom
            // margin, less the font's descent, lifts the text's baseline to about 105 above that
            // edge. The date (75) and clock (23) use the same scheme.
            CityNameLabel.Margin = new Thickness(0, 0, 0, 105 - descent);
            var cityNameRect = new Rectangle(infoAreaX, 1, INFO_AREA_WIDTH, AbsoluteLayout.AutoSize);
            AbsoluteLayout.SetLayoutFlags(CityNameLabel, AbsoluteLayoutFlags.YProportional);
            SetLayoutBounds(CityNameLabel, cityNameRect);

            // 日付
            descent = DependencyService.Get<IDependencyUtils>().GetFontMetricsDescent(DateView.DesignFont, DateView.FontSize);
            DateView.Margin = new Thickness(0, 0, 0, 75 - descent);
            UpdateDateViewLayout(width);

            // 時刻
            descent = DependencyService.Get<IDependencyUtils>().GetFontMetricsDescent(ClockView.DesignFont, ClockView.FontSize);
            ClockView.Margin = new Thickness(0, 0, 0, 23 - descent);
            UpdateDigitalClockLayout();
        }

        // デジタル時計のレイアウトを更新する
        private void UpdateDigitalClockLayout()
        {
            // デジタル時計の表示桁数が変わった時は座標を計算しなおす
            var format = ClockView.Text;
            // Compared by length only: a text that grows from four to five characters is centred
            // again, while a change that keeps the length keeps the previous x.
            if (mDigitalClockTextLength != format.Length)
            {
                mDigitalClockTextLength = format.Length;
                // 測定
                var clockWidth = DependencyService.Get<IDependencyUtils>().GetMeasureText(ClockView.Text, ClockView.DesignFont, ClockView.FontSize);

                // 表示開始X座標
                var x = (INFO_AREA_WIDTH - clockWidth) / 2 + (mIsHometime ? 156 : 0);

                // 描画領域設定
                var clockRect = new Rectangle(x, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize);
                AbsoluteLayout.SetLayoutFlags(ClockView, AbsoluteLayoutFlags.YProportional);
                SetLayoutBounds(ClockView, clockRect);
            }
        }

        // 日付のレイアウトを更新する
        private void UpdateDateViewLayout(double width)
        {
            // Width is -1 until the view is sized, so before then nothing is placed and mLastDate
            // is left as it is, which leaves a later call to do the work.
            if (width >= 0 && mLastDate != DateView.Text)
            {
                var halfWidth = width / 2;
                // 情報表示エリアのX座標
                double infoAreaX = mIsHometime ? 156 : 0;

                // 日付（デジタル）
                // 測定
                var dateWidth = DependencyService.Get<IDependencyUtils>().GetMeasureText(DateView);

                // 表示開始X座標
                var x = ((halfWidth) - dateWidth) / 2 + infoAreaX;

                // 描画領域設定
                var dateRect = new Rectangle(x, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize);
                AbsoluteLayout.SetLayoutFlags(DateView, AbsoluteLayoutFlags.YProportional);
                SetLayoutBounds(DateView, dateRect);

                // 最新の日付を保持
                mLastDate = DateView.Text;
            }
        }
        #endregion

        #region ICasioClockView
        /// <summary>
        /// The text is updated before the two layout helpers run, since both compare against the
        /// new text.
        /// </summary>
        public void Update(DateTime aDateTime)
        {
            DateView.Update(aDateTime);
            ClockView.Update(aDateTime);
            UpdateDigitalClockLayout();
            UpdateDateViewLayout(Width);
        }
        #endregion
    }
}
