/*
 * Builds and updates one city's time panel on the home tab: a city name, a date, a digital clock
 * with seconds, a UTC offset label, a DST indicator, and a summer time section with a setting
 * button. The constructor creates every child and places it with fixed estimates inside an
 * AbsoluteLayout. It also sets the panel height from GetViewHeight, which sums the same spacings.
 * ApplyLayout later recomputes the bounds from measured font metrics and text widths. Update runs
 * ApplyLayout only when the hour digit count or the offset text changes. The City setter must
 * provide a city before Update draws anything.
 */
using System;
using System.Globalization;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
	/// <summary>
	/// ホームタブの都市時刻表示用のクラス.
	/// </summary>
	internal class HomeTimeCityView : ContentView, ICasioClockView
	{
		/// <summary>
		/// Font metrics and text measurements from this service drive all vertical alignment.
		/// Examples are the descent values that place labels on baselines and the text widths that
		/// size the clock.
		/// </summary>
		private readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();
		/// <summary>
		/// The setter stores the city that Update reads on every tick. A null value clears it, and
		/// Update then returns early, but the caption text and button visibility keep their
		/// previous values.
		/// </summary>
		internal City City
		{
			set{ 
				mCity = value;
				if (mCity != null)
				{
					mCityCaption.Text = mCity.CityName;
					mSummertimeButton.IsVisible = mCity.EnabledDstSetting;
				}
			}
		}
		/// <summary>
		/// Raised when the summer time button is clicked, with the button itself as sender.
		/// </summary>
		internal event EventHandler DSTButtonClicked;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="aWidth">View の横幅</param>
		/// <param name="isChina">中国モデルか</param>
		public HomeTimeCityView(double aWidth,bool isChina)
		{
			Log.Debug("","HomeTimeCityView.HomeTimeCityView({0})",aWidth);

			// Kept for ApplyLayout, which sizes the clock underline from this width.
			mWidth = aWidth;
			CasioTheme currentTheme = App.Model.AppTheme();
			string designFontStandardText = currentTheme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR);

			// ============================
			// 背景色
			// ============================
			this.BackgroundColor = currentTheme.GetBackgroundColor(AppTheme.COLOR_WORLD_INFO_BACKGROUND);
			
			// ============================
			// 上にある都市時計テーマ色バー
			// ============================
			string imageResName = currentTheme.GetImageString(AppTheme.IMAGE_WORLD_INFO_TOP_BAR);
			// The bar is only created when the theme names an image. Otherwise mBarImage stays
			// null, and both ApplyLayout and GetViewHeight use the smaller top margin.
			if(!string.IsNullOrEmpty(imageResName))
			{
				mBarImage = new CasioImage(){ 
					Aspect = Aspect.Fill,
					WidthRequest = 40,
					HeightRequest = 4,
					Source = imageResName
				};
				Rectangle rectBarImage = new Rectangle(15, 0,AbsoluteLayout.AutoSize,AbsoluteLayout.AutoSize);
				AbsoluteLayout.SetLayoutFlags(mBarImage,AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mBarImage,rectBarImage);
			}
			
			// ============================
			// 都市名ラベル
			// ============================
			double cityNameSize = currentTheme.GetSize(AppTheme.SIZE_WORLD_INFO_CITY_NAME);
			mCityCaption = new CasioLabel()
			{ 
				AutomationId = "ATLabel_CityCaption",
				DesignFont = currentTheme.GetDesignFont(AppTheme.FONT_CITY_VIEW),
				FontSize = cityNameSize,
				TextColor = currentTheme.GetTextColor(AppTheme.COLOR_WORLD_AREA_TEXT),
				MinimumFontSize = CITY_NAME_MIN_HEIGHT,
				MaxLines = 1,
				Ellipsize = CasioLabel.CasioLabelTruncate.End,
			};
			Rectangle rectPlace = new Rectangle(15, 16,AbsoluteLayout.AutoSize,AbsoluteLayout.AutoSize);
			AbsoluteLayout.SetLayoutFlags(mCityCaption,AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mCityCaption,rectPlace);

			// ============================
			// 日付ラベル
			// ============================
			double dateSize = currentTheme.GetSize(AppTheme.SIZE_WORLD_INFO_DATE);
			mDateView = new CasioDateView(){ 
				AutomationId = "ATDate_DateView",
				DesignFont = currentTheme.GetDesignFont(AppTheme.FONT_CITY_VIEW),
				FontSize = dateSize,
				TextColor = currentTheme.GetTextColor(AppTheme.COLOR_WORLD_AREA_TEXT),
			};

			// The date sits 42 below the top of the city name plus its font size. For example, a
			// city size of 20 gives a date top of 16 + 20 + 42 = 78.
			Rectangle rectDate = new Rectangle(15, 16 + cityNameSize + 42, AbsoluteLayout.AutoSize,AbsoluteLayout.AutoSize);
			AbsoluteLayout.SetLayoutFlags(mDateView,AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mDateView,rectDate);
			
			// ============================
			// 時刻ラベル
			// ============================
			double clockSize = currentTheme.GetSize(AppTheme.SIZE_WORLD_INFO_SELECTED_MODE_CLOCK);
			mClockView = new CasioDigitalClockView()
			{ 
				AutomationId = "ATClock_ClockView",
				DesignFont = currentTheme.GetDesignFont(AppTheme.FONT_CITY_VIEW),
				FontSize = clockSize,
				TextColor = currentTheme.GetTextColor(AppTheme.COLOR_WORLD_AREA_TEXT),
				IsSecondTimeVisible = true,
				SecondFontSize = currentTheme.GetSize(AppTheme.SIZE_WORLD_INFO_SELECTED_MODE_CLOCK_SECOND),
			};
			// Initial clock top estimate. It is the date top plus the date size plus 10, raised by
			// 9.2. ApplyLayout replaces this with a value derived from the hour label's real font
			// metrics.
			double y = 16 + cityNameSize + 42 + dateSize + 10 - 9.2;
			Rectangle rectClock = new Rectangle(15, y, AbsoluteLayout.AutoSize,AbsoluteLayout.AutoSize);
			AbsoluteLayout.SetLayoutFlags(mClockView,AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mClockView,rectClock);
			
			// ============================
			// タイムゾーン(UTC+9)
			// ============================
			double utcTextSize = currentTheme.GetSize(AppTheme.SIZE_WORLD_INFO_TIMEZONE);
			mTimezoneLabel = new CasioLabel()
			{ 
				AutomationId = "ATLabel_Timezone",
				DesignFont = currentTheme.GetDesignFont(AppTheme.FONT_CITY_VIEW_UTC),
				FontSize = utcTextSize,
				TextColor = currentTheme.GetTextColor(AppTheme.COLOR_WORLD_HOME_TIMEZONE),
				Text = string.Format("{0}+0",AppResources.utc)
			};
			// The UTC label's top is set so that its box ends where the clock's nominal box ends.
			// That is the clock top plus the clock size minus the label size.
			Rectangle rectUTCLabel = new Rectangle(192, y+clockSize-utcTextSize,AbsoluteLayout.AutoSize,AbsoluteLayout.AutoSize);
			AbsoluteLayout.SetLayoutFlags(mTimezoneLabel,AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mTimezoneLabel,rectUTCLabel);
			
			// ============================
			// DST indicator(DST ON時に表示) 
			// ============================
			string imageDstResName = isChina ? "alb_icon_dst" : currentTheme.GetImageString(AppTheme.IMAGE_DST);
			mDstIndicator = new CasioImage()
			{
				AutomationId = "ATImage_DSTIndicator",
				Aspect = Aspect.Fill,
				WidthRequest = BUTTON_HEIGHT,
				HeightRequest = 12,
				Source = imageDstResName
			};
			Rectangle rectDstIndicator = new Rectangle(242, y+clockSize-utcTextSize, AbsoluteLayout.AutoSize,AbsoluteLayout.AutoSize);
			AbsoluteLayout.SetLayoutFlags(mDstIndicator,AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mDstIndicator,rectDstIndicator);
			
			// SetDstImageEvent で登録されているイベント削除のため、ここを通る.
			mClockView.SetDstImage (mDstIndicator);

			// ============================
			// 時刻ラベルの下線
			// ============================
			mClockUnderLine = new BoxView ()
			{ 
				AutomationId = "ATLable_ClockUnderLine",
				Color = currentTheme.GetBackgroundColor(AppTheme.COLOR_WORLD_DST_BORDER)
			};
			// The underline is half a unit tall and spans the width minus 15 on each side.
			double underLineY = y + clockSize + 10;
			Rectangle rectUnderLine = new Rectangle(15, underLineY, aWidth-30, 0.5);
			AbsoluteLayout.SetLayoutFlags(mClockUnderLine,AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mClockUnderLine,rectUnderLine);
			
			// ============================
			// サマータイム(夏時刻)見出しラベル
			// ============================
			double yDST = y + clockSize + 20;
			mSummertimeCaption = new CasioLabel()
			{
				AutomationId = "ATLable_SummertimeCaption",
				DesignFont =  designFontStandardText,
				FontSize = TEXT_SIZE,
				TextColor = currentTheme.GetTextColor(AppTheme.COLOR_WORLD_HOME_SUMMERTIME),
				Text = AppResources.summer_time_dst
			};
			Rectangle rectSummertimeCaptionLabel = new Rectangle(15, yDST,AbsoluteLayout.AutoSize,AbsoluteLayout.AutoSize);
			AbsoluteLayout.SetLayoutFlags(mSummertimeCaption,AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mSummertimeCaption,rectSummertimeCaptionLabel);

			// ============================
			// サマータイム(夏時刻)期間表示ラベル
			// ============================
			mSummertimeRange = new CasioLabel()
			{
				AutomationId = "ATLabel_SummertimeRange",
				DesignFont =  currentTheme.GetDesignFont(AppTheme.FONT_WORLD_HOME_SUMMERTIME),
				FontSize = TEXT_SIZE,
				TextColor = currentTheme.GetTextColor(AppTheme.COLOR_WORLD_HOME_SUMMERTIME),
				Text = AppResources.no_dst
			};
			double baseDescent = mUtil.GetFontMetricsDescent(designFontStandardText,TEXT_SIZE);
			// The range label starts 15 below the caption's baseline. The baseline is taken as the
			// caption top plus the 11 text size minus the font descent.
			Rectangle rectSummertimeRangeLabel = new Rectangle(15, yDST+TEXT_SIZE-baseDescent + 15, AbsoluteLayout.AutoSize,AbsoluteLayout.AutoSize);
			AbsoluteLayout.SetLayoutFlags(mSummertimeRange,AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mSummertimeRange,rectSummertimeRangeLabel);
			
			// ============================
			// サマータイム(夏時刻)設定ボタン
			// ============================
			mSummertimeButton = new WorldTimeDSTButton()
			{ 
				AutomationId = "ATButton_Summertime"
			};
			mSummertimeButton.Clicked += SummertimeButton_Clicked;

			double baseDescent2 = mUtil.GetFontMetricsDescent(mSummertimeRange.DesignFont,mSummertimeRange.FontSize);
			// The button bottom is placed on the range label's baseline. That is the range top
			// plus the text size minus the range font's descent, moved up by the 28 button height.
			double buttonTop = yDST+TEXT_SIZE-baseDescent + 15 + TEXT_SIZE-baseDescent2-BUTTON_HEIGHT;
			// The right edge lands 15 from the panel edge because the button is treated as 75
			// wide.
			Rectangle rectSummertimeButton = new Rectangle(aWidth-15-75, buttonTop, AbsoluteLayout.AutoSize,AbsoluteLayout.AutoSize);
			AbsoluteLayout.SetLayoutFlags(mSummertimeButton,AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mSummertimeButton,rectSummertimeButton);
			
			var layout = new AbsoluteLayout();
			layout.Children.Add(mCityCaption);
			layout.Children.Add(mDateView);
			layout.Children.Add(mClockView);
			layout.Children.Add(mTimezoneLabel);
			layout.Children.Add(mDstIndicator);
			layout.Children.Add(mClockUnderLine);
			layout.Children.Add(mSummertimeCaption);
			layout.Children.Add(mSummertimeRange);
			layout.Children.Add(mSummertimeButton);

			if (mBarImage != null)
			{
				// Inserted at index 0 so the bar is the first child, drawn beneath the others.
				layout.Children.Insert (0, mBarImage);
			}

			this.Content = layout;
			this.WidthRequest = aWidth;
			// GetViewHeight reads the fonts of the summer time labels, so it must run after they
			// are created.
			this.HeightRequest = GetViewHeight ();

			// For China models the themed text colors set above are overridden with black. The DST
			// indicator and the button keep their theme styling.
			if (isChina)
			{
				mCityCaption.TextColor = Color.Black;
				mDateView.TextColor = Color.Black;
				mClockView.TextColor = Color.Black;
				mTimezoneLabel.TextColor = Color.Black;
				mSummertimeCaption.TextColor = Color.Black;
				mSummertimeRange.TextColor = Color.Black;
			}
		}

		~HomeTimeCityView()
		{
			// Detaches the click handler when the view is finalized.
			mSummertimeButton.Clicked -= SummertimeButton_Clicked;
		}

		/// <summary>
		/// View の高さを取得する
		/// </summary>
		/// <returns>View の高さ</returns>
		private double GetViewHeight()
		{
			CasioTheme currentTheme = App.Model.AppTheme();
			double barHeight = 4;
			double pMargin = 15;
			var imageResName = currentTheme.GetImageString(AppTheme.IMAGE_WORLD_INFO_TOP_BAR);
			// Without a bar, the bar height is zero and the top margin halves to 7.5, matching the
			// margin in ApplyLayout.
			if(string.IsNullOrEmpty(imageResName))
			{
				barHeight = 0;
				pMargin = pMargin/2;
			}
			double cityNameSize = currentTheme.GetSize(AppTheme.SIZE_WORLD_INFO_CITY_NAME);
			double dateSize = currentTheme.GetSize(AppTheme.SIZE_WORLD_INFO_DATE);
			double clockSize = currentTheme.GetSize(AppTheme.SIZE_WORLD_INFO_SELECTED_MODE_CLOCK);
			
			double descent1 = mUtil.GetFontMetricsDescent(mSummertimeCaption.DesignFont,mSummertimeCaption.FontSize);
			
			double descent2 = mUtil.GetFontMetricsDescent(mSummertimeRange.DesignFont,mSummertimeRange.FontSize);
			
			return barHeight
				+ pMargin
				+ cityNameSize + 42 
				+ dateSize + 10 
				+ clockSize + 20 
				+ TEXT_SIZE-descent1 
				+ 15 
				+ TEXT_SIZE-descent2
				+ 15;
		}
		
		/// <summary>
		/// 画面のリサイズ
		/// </summary>
		internal void ApplyLayout()
		{
			Log.Debug("","HomeTimeCityView.ApplyLayout()");

			CasioTheme currentTheme = App.Model.AppTheme();
			Rectangle previousRect = Rectangle.Zero;

			// 7.5 is the margin used when there is no bar; 15 is used below the bar. This mirrors
			// GetViewHeight so the layout fits the requested height.
			double pMargin = 7.5;
			if(mBarImage!=null)
			{
				//Barの部分を求める
				previousRect = new Rectangle(15, 0,40, 4);
				AbsoluteLayout.SetLayoutFlags(mBarImage,AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mBarImage,previousRect);
				pMargin = 15;
			}

			//City名の部分を求める
			Rectangle cityNameRect = new Rectangle(15, previousRect.Bottom + pMargin,AbsoluteLayout.AutoSize,AbsoluteLayout.AutoSize);
			AbsoluteLayout.SetLayoutFlags(mCityCaption,AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mCityCaption,cityNameRect);
			
			double cityNameSize = currentTheme.GetSize(AppTheme.SIZE_WORLD_INFO_CITY_NAME);
			
			//日付の部分を求める
			Rectangle dateRect = new Rectangle(15, cityNameRect.Y + cityNameSize + 42, AbsoluteLayout.AutoSize,AbsoluteLayout.AutoSize);
			AbsoluteLayout.SetLayoutFlags(mDateView,AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mDateView,dateRect);
			
			double dateSize = currentTheme.GetSize(AppTheme.SIZE_WORLD_INFO_DATE);
			
			//時刻表示の部分を求める
			double clockSize = currentTheme.GetSize(AppTheme.SIZE_WORLD_INFO_SELECTED_MODE_CLOCK);
			CasioLabel hourView = mClockView.HourView;
			double fontHeightH = mUtil.GetHeight2(hourView, -1);
			double fontDescentH = mUtil.GetFontMetricsDescent(hourView.DesignFont,hourView.FontSize);
			// Height minus descent gives the distance from the hour label's top to its baseline.
			double baseDescentH = fontHeightH-fontDescentH;
			double clockSub = clockSize-baseDescentH;
			
			// The clock is raised by the gap between the nominal clock size and that baseline
			// distance. For example, with a size of 40, a measured height of 47 and a descent of
			// 10, the baseline distance is 37 and the clock moves up by 3.
			double clockY = dateRect.Y + dateSize + 10 - clockSub;
			// The width comes from fixed test strings, so it stays the same as digits change. Only
			// a change in hour digit count alters it, which Update watches for.
			double maxClockWidth = GetMaxWidth(mClockView);
			Rectangle clockRect = new Rectangle(15, clockY, maxClockWidth, AbsoluteLayout.AutoSize);
			AbsoluteLayout.SetLayoutFlags(mClockView,AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mClockView,clockRect);
			
			//タイムゾーンの部分を求める
			double utcTextWidth = mUtil.GetMeasureText(mTimezoneLabel);
			double fontDescent = GetFontMetricDescent(mClockView);
			double baseDescent = mUtil.GetFontMetricsDescent(mTimezoneLabel.DesignFont,mTimezoneLabel.FontSize);
			double utcTextSize = currentTheme.GetSize(AppTheme.SIZE_WORLD_INFO_TIMEZONE);
			double utcLabelHeight = 12;
			// This sets the UTC label's bottom by the clock's baseline, not its box. The clock
			// descent is removed and the label's own descent is added back. The clock's bottom
			// comes from clockRect and the clock's measured height.
			double utcY = clockRect.Y + mClockView.Measure(maxClockWidth, double.PositiveInfinity).Request.Height - fontDescent + baseDescent - utcLabelHeight;
			// The UTC label starts 15 past the clock's right edge. That is why a wider or narrower
			// clock forces a relayout.
			Rectangle utcLabelRect = new Rectangle(clockRect.Right + 15, utcY, utcTextWidth, utcTextSize);
			AbsoluteLayout.SetLayoutFlags(mTimezoneLabel,AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mTimezoneLabel,utcLabelRect);

			//DstIndicatorの部分を求める
			double iconY = utcY+(utcTextSize-utcLabelHeight)/2;
			Rectangle imageDstRect = new Rectangle(utcLabelRect.Right+5, iconY, BUTTON_HEIGHT, utcLabelHeight);
			AbsoluteLayout.SetLayoutFlags(mDstIndicator,AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mDstIndicator,imageDstRect);

			// Runs after the clock's bounds are set so the seconds margin is based on the current
			// fonts.
			LayoutClockView(mClockView);

			//ClockUnderLineの部分を求める
			double underLineY = clockY + clockSize + 10;
			Rectangle rectUnderLine = new Rectangle(15, underLineY, mWidth-30, 0.5);
			AbsoluteLayout.SetLayoutFlags(mClockUnderLine,AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mClockUnderLine,rectUnderLine);

			//caption と value の部分を求める
			double summerTimeCaptionY = clockY + clockSize + 20;
			Rectangle summerTimeCaptionRect = new Rectangle(15, summerTimeCaptionY, AbsoluteLayout.AutoSize,AbsoluteLayout.AutoSize);
			AbsoluteLayout.SetLayoutFlags(mSummertimeCaption,AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mSummertimeCaption,summerTimeCaptionRect);

			//夏時刻期間ラベルの部分を求める
			double range_baseDescent = mUtil.GetFontMetricsDescent(mSummertimeCaption.DesignFont,mSummertimeCaption.FontSize);
			double summerTimeRangeY = summerTimeCaptionY+TEXT_SIZE-range_baseDescent + 15;
			Rectangle CheckBoxRect1 = new Rectangle(15, summerTimeRangeY, AbsoluteLayout.AutoSize,AbsoluteLayout.AutoSize);
			AbsoluteLayout.SetLayoutFlags(mSummertimeRange,AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mSummertimeRange,CheckBoxRect1);

			double button_baseDescent = mUtil.GetFontMetricsDescent(mSummertimeRange.DesignFont,mSummertimeRange.FontSize);
			// This aligns the button's bottom with the range label's baseline. The label's bottom
			// comes from CheckBoxRect1 and the label's measured height.
			double buttonTop = CheckBoxRect1.Y + mSummertimeRange.Measure(mWidth, double.PositiveInfinity).Request.Height - button_baseDescent - BUTTON_HEIGHT;
			// WidthRequest was set to aWidth in the constructor, so the button keeps the same 15
			// right margin as before.
			Rectangle rectSummertimeButton = new Rectangle(WidthRequest-15-75, buttonTop, AbsoluteLayout.AutoSize,AbsoluteLayout.AutoSize);
			AbsoluteLayout.SetLayoutFlags(mSummertimeButton,AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mSummertimeButton,rectSummertimeButton);
			
			// Applies the new bounds to the children right away.
			UpdateChildrenLayout();
		}

		/// <summary>
		/// Called with the current time. It refreshes the date and clock every time, and refreshes
		/// the offset, DST range and button texts only when they differ. It returns without doing
		/// anything while no city is set or the view is hidden.
		/// </summary>
		public void Update(DateTime aDateTime)
		{
			if (mCity == null || !IsVisible)
			{
				return;
			}
			
			CityTimeInfo time_info = mCity.CityTimeInfo;
			
			mDateView.Update(aDateTime);
			mClockView.IsEnableSummerTime = time_info.Dst;
			mClockView.Update(aDateTime);
			
			// The digit count comes from the city's own time, not from aDateTime. A change between
			// 9 and 10 o'clock changes the clock width and triggers ApplyLayout.
			int hourDigits = (time_info.DateTime.Hour < 10) ? 1 : 2;
			bool isUpdate = (hourDigits != mOldHourDigits);
			mOldHourDigits = hourDigits;
			
			// ============================
			// TimeZone の文字列を作成する
			// ============================
			string timezoneText = "";
			var utcPrefix = AppResources.utc;
			
			// TimeZone is in minutes. The remainder decides whether minutes are shown: 540 gives
			// "+9", 330 gives "+5:30", and -210 gives "-3:30".
			int abs = Math.Abs(time_info.TimeZone%60);
			if (abs == 0)
			{
				// The three sections print a sign before the hour. The third section prints "+0"
				// for zero, so UTC itself reads "+0" rather than an empty string.
				timezoneText = utcPrefix + (time_info.TimeZone/60).ToString("+##;-##;+0", CULTUREINFO_US);
			}
			else
			{
				var hour = time_info.TimeZone/60;
				// The sign is chosen from the full minute value, not the hour. This way -30
				// becomes "-0:30", even though integer division gives an hour of 0.
				if (time_info.TimeZone >= 0)
				{
					timezoneText = utcPrefix + string.Format("+{0:#0}:{1:00}",hour,abs);
				}
				else
				{
					timezoneText = utcPrefix + string.Format("-{0:#0}:{1:00}",-hour,abs);
				}
			}
			
			if (timezoneText != mTimezoneLabel.Text)
			{
				mTimezoneLabel.Text = timezoneText;
				// Offset text of a new length shifts the DST indicator, so it also forces a
				// relayout.
				isUpdate = true;
			}
			
			// ============================
			// サマータイム(夏時刻)期間テキスト作成
			// ============================
			string summertimeRangeText = "";
			// Only a dated period under the Auto setting is shown at full opacity. No DST, always
			// DST, and manual On or Off settings are dimmed to half.
			double rangeOpacity = 0;
			CityConstants.DstPeriodType dstType = mCity.DstPeriod.Type;
			if (dstType == CityConstants.DstPeriodType.NoDst)
			{
				summertimeRangeText = AppResources.no_dst;
				rangeOpacity = 0.5;
			}
			else if (dstType == CityConstants.DstPeriodType.AlwaysDst)
			{
				summertimeRangeText = AppResources.dst;
				rangeOpacity = 0.5;
			}
			else
			{
				var pattern = AppResources.yyyy_mm_dd;
				var start = mCity.DstPeriod.Begin.ToString(pattern, CULTUREINFO_US);
				var end = mCity.DstPeriod.End.ToString(pattern, CULTUREINFO_US);
				//SETもん参照し '/'に修正
				summertimeRangeText = string.Format("{0} {2} {1}",start,end,'/');
				if (mCity.DstSetting == CityConstants.DstSetting.Auto)
				{
					rangeOpacity = 1;
				}
				else
				{
					rangeOpacity = 0.5;
				}
			}
			
			if (summertimeRangeText != mSummertimeRange.Text)
			{
				mSummertimeRange.Text = summertimeRangeText;
			}

			string summertimeButtonText = "";
			// A setting outside these three leaves the text empty, and the button is then cleared.
			switch (mCity.DstSetting)
			{
			case CityConstants.DstSetting.Auto:
				summertimeButtonText = AppResources.auto;
				break;
			case CityConstants.DstSetting.On:
				summertimeButtonText = AppResources.on_a;
				break;
			case CityConstants.DstSetting.Off:
				summertimeButtonText = AppResources.off_a;
				break;
			}
			
			// The range opacity is applied on each update, since the period type can change while
			// the button text stays the same.
			mSummertimeRange.Opacity = rangeOpacity;
			if (summertimeButtonText != mSummertimeButton.Text)
			{
				mSummertimeButton.Text = summertimeButtonText;
			}
			// ============================
			
			if (isUpdate)
			{
				// The relayout is skipped on ticks where nothing changes width, since ApplyLayout
				// measures text and fonts.
				ApplyLayout();
			}
		}

		private void SummertimeButton_Clicked(object sender, EventArgs e)
		{
			DSTButtonClicked?.Invoke(sender, e);
		}

		/// <summary>
		/// Gives the seconds label a bottom margin equal to the hour font's descent minus the
		/// seconds font's descent. For example, descents of 10 and 4 give a margin of 6.
		/// ForceLayout then applies it inside the clock.
		/// </summary>
		private void LayoutClockView(CasioDigitalClockView aClockView)
		{
			CasioLabel hourView = aClockView.HourView;
			CasioLabel secondView = aClockView.SecondView;
			double fontDescentH = mUtil.GetFontMetricsDescent(hourView.DesignFont,hourView.FontSize);
			double fontDescentS = mUtil.GetFontMetricsDescent(secondView.DesignFont,secondView.FontSize);
			double size = fontDescentH-fontDescentS;
			secondView.Margin = new Thickness(0,0,0,size);
			aClockView.ForceLayout();
		}
		
		/// <summary>
		/// mClockViewの幅を算出
		/// </summary>
		/// <param name="aClockView">長さを測る View</param>
		private double GetMaxWidth(CasioDigitalClockView aClockView)
		{
			CasioLabel hourView = aClockView.HourView;
			CasioLabel minuteView = aClockView.MinuteView;
			CasioLabel secondView = aClockView.SecondView;
			CasioLabel separatorView = aClockView.SeparatorView;
			
			var hourTestText = hourView.Text.Length > 1 ? CasioDigitalClockView.TEST_HOUR2 : CasioDigitalClockView.TEST_HOUR1;
			
			double hourWidth = mUtil.GetMeasureText(hourTestText, hourView.DesignFont,hourView.FontSize);
			double separatorWidth = mUtil.GetMeasureText(CasioDigitalClockView.TEST_SEPARATOR, separatorView.DesignFont,separatorView.FontSize);
			double minuteWidth = mUtil.GetMeasureText(CasioDigitalClockView.TEST_MINUTE, minuteView.DesignFont,minuteView.FontSize);
			double secondWidth = mUtil.GetMeasureText(CasioDigitalClockView.TEST_SECOND, secondView.DesignFont,secondView.FontSize);
			return hourWidth + separatorWidth + minuteWidth + secondWidth;
		}

		/// <summary>
		/// 時刻表示の時ラベルのデザインフォントのdescentを算出
		/// </summary>
		/// <param name="aClockView">長さを測る View</param>
		private double GetFontMetricDescent(CasioDigitalClockView aClockView)
		{
			// Only the hour label's descent is used, because the UTC label is aligned against the
			// large hour digits.
			CasioLabel hourView = aClockView.HourView;
			return mUtil.GetFontMetricsDescent(hourView.DesignFont,hourView.FontSize);
		}

		
		// SETもん参照し 左Margin
		const double LEFT_MARGIN = 15;
		// SETもん参照し 右Margin
		const double RIGHT_MARGIN = 15;
		
		/// <summary>
		/// The smallest font size the city name may shrink to before it is truncated at the end.
		/// </summary>
		const double CITY_NAME_MIN_HEIGHT = 20;
		
		/// <summary>
		/// Font size of the summer time caption and range. It also serves as their line height in
		/// the baseline math.
		/// </summary>
		const double TEXT_SIZE = 11;
		const double UNDER_MARGIN = 15;
		
		// チェックボックス等の高さ
		private const double BUTTON_HEIGHT = 28;

		private City mCity;

		private CasioImage mBarImage;
		private CasioLabel mCityCaption;
		private CasioDateView mDateView;
		private CasioDigitalClockView mClockView;
		private CasioLabel mTimezoneLabel;
		private CasioImage mDstIndicator;
		private BoxView mClockUnderLine;
		private CasioLabel mSummertimeCaption;
		private CasioLabel mSummertimeRange;
		private WorldTimeDSTButton mSummertimeButton;
		/// <summary>
		/// Starting at 0, which no hour can produce, makes the first Update always run ApplyLayout.
		/// </summary>
		private int mOldHourDigits = 0;
		/// <summary>
		/// Panel width used for the underline and for measuring the range label.
		/// </summary>
		private double mWidth;

		/// <summary>
		/// Fixed culture so that offset digits and DST dates format the same way on every device
		/// locale.
		/// </summary>
		private static readonly CultureInfo CULTUREINFO_US = new CultureInfo("en-US");
	}
}
