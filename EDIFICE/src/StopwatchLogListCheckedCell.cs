/*
 * Shows one stopwatch log record as a table cell with a title, a date and time, a total time, a
 * lap count, a check mark and a bottom separator. The cell holds its data in two-way bindable
 * properties. When the binding context changes, it copies that data into a private absolute-layout
 * view and lays it out again using the shared container width. After binding, only changes to
 * Checked reach the view, where they swap the check-mark image. A static helper lays out a
 * throwaway view filled with sample values to measure a typical row height.
 */
using Xamarin.Forms;
using CASIO_UI_Kit;
using CASIO_Lib;
using Log = CASIO_Lib.Log;
using System;
using System.Globalization;

namespace EDIFICE {
	/// <summary>
	/// ストップウオッチログの行を表現するセルのクラス
	/// </summary>
	internal class StopwatchLogListCheckedCell : ViewCell {
		/// <summary>
		/// ログ出力に使うタグです。
		/// </summary>
		private const string LOGTAG = "";

		/// <summary>
		/// <see cref="TableView"/>のコンテナー幅を保持するプロパティーです。
		/// </summary>
		internal static double ContainerWidth {
			// Readable only inside this class, where GetHeight and OnBindingContextChanged pass it
			// to Relayout as the available width; outside code can only assign it.
			private get;
			set;
		} = 0;

		/// <summary>
		/// <see cref="TableView"/>のコンテナー高を保持するプロパティーです。
		/// </summary>
		internal static double ContainerHeight {
			// Passed to Relayout as its second argument alongside ContainerWidth; it starts at 0
			// until assigned.
			private get;
			set;
		} = 0;

		/// <summary>
		/// 本クラスにバインディングする<see cref="BindableProperty"/>です。
		/// </summary>
		internal static readonly BindableProperty RecordNumberProperty =
			BindableProperty.Create(nameof(RecordNumber), typeof(int), typeof(StopwatchLogListCheckedCell), defaultValue:0, BindingMode.TwoWay, propertyChanged:null);
		/// <summary>
		/// Like every bindable property here, it is two-way and has no change callback, so setting
		/// it does not touch the display by itself; OnBindingContextChanged copies it across.
		/// </summary>
		internal static readonly BindableProperty IsValidDataProperty =
			BindableProperty.Create(nameof(IsValidData), typeof(bool), typeof(StopwatchLogListCheckedCell), defaultValue:false, BindingMode.TwoWay, propertyChanged:null);
		internal static readonly BindableProperty LogIdentifierProperty =
			BindableProperty.Create(nameof(LogIdentifier), typeof(long), typeof(StopwatchLogListCheckedCell), defaultValue:0L, BindingMode.TwoWay, propertyChanged:null);
		internal static readonly BindableProperty TitleProperty =
			BindableProperty.Create(nameof(Title), typeof(string), typeof(StopwatchLogListCheckedCell), defaultValue:"", BindingMode.TwoWay, propertyChanged:null);
		/// <summary>
		/// Defaults to DateTime.MinValue; OnBindingContextChanged splits the value into its Date
		/// and TimeOfDay parts for the two separate labels.
		/// </summary>
		internal static readonly BindableProperty DateTimeProperty =
			BindableProperty.Create(nameof(DateTime), typeof(DateTime), typeof(StopwatchLogListCheckedCell), defaultValue:DateTime.MinValue, BindingMode.TwoWay, propertyChanged:null);
		/// <summary>
		/// Defaults to TimeSpan.MinValue until a binding supplies a real total.
		/// </summary>
		internal static readonly BindableProperty TotalTimeProperty =
			BindableProperty.Create(nameof(TotalTime), typeof(TimeSpan), typeof(StopwatchLogListCheckedCell), defaultValue:TimeSpan.MinValue, BindingMode.TwoWay, propertyChanged:null);
		internal static readonly BindableProperty TotalLapProperty =
			BindableProperty.Create(nameof(TotalLap), typeof(int), typeof(StopwatchLogListCheckedCell), defaultValue:0, BindingMode.TwoWay, propertyChanged:null);
		/// <summary>
		/// This is the only property that OnPropertyChanged forwards to the view after binding, by
		/// matching its name "Checked".
		/// </summary>
		internal static readonly BindableProperty CheckedProperty =
			BindableProperty.Create(nameof(Checked), typeof(bool), typeof(StopwatchLogListCheckedCell), defaultValue:false, BindingMode.TwoWay, propertyChanged:null);

		/// <summary>
		/// セル表示部のクラス
		/// </summary>
		private class ListItemView : AbsoluteLayout {
			/// <summary>
			/// テキストの概略サイズを求めるインスタンスです。
			/// </summary>
			private static readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();		// テキストの概略サイズを求めるインスタンス

			/// <summary>
			/// 固定で使う、英語-米国の<see cref="CultureInfo"/>です。
			/// </summary>
			private static readonly CultureInfo CULTUREINFO_US = new CultureInfo("en-US");

			/// <summary>
			/// 時刻データ有効色
			/// </summary>
			private readonly Color mValidColor;
			/// <summary>
			/// 時刻データ無効色
			/// </summary>
			private readonly Color mInvalidColor;

			/// <summary>
			/// セル内に配置する項目ラベル一式
			/// </summary>
			private CasioLabel mTitleLabel;		// タイトル
			/// <summary>
			/// Each label's text is written by the matching property setter below, and Relayout
			/// positions it from its measured size.
			/// </summary>
			private CasioLabel mDateLabel;		// 日時(年月日)
			private CasioLabel mTimeLabel;		// 日時(時分秒)
			private CasioLabel mTotalCaption;	// "Total"キャプション
			private CasioLabel mTotalLabel;		// 合計時間
			private CasioLabel mLapCaption;		// "Lap"キャプション
			private CasioLabel mLapLabel;		// ラップ数
			private CasioImage mCheckMark;		// チェックマーク
			private CasioSeparator mSeparator;	// セパレーター

			/// <summary>
			/// セパレーター高
			/// </summary>
			private const double SEPARATOR_HEIGHT = 0.5;

			/// <summary>
			/// 時刻データ有効の有無
			/// </summary>
			private bool mIsValidData;

			/// <summary>
			/// The setter recolours only the title, date and time labels; the total and lap labels
			/// keep the subtext colour fixed in the constructor whether or not the data is valid.
			/// </summary>
			internal bool IsValidData {
				get { return mIsValidData; }
				set {
					mIsValidData = value;
					if( mIsValidData ) {
						mTitleLabel.TextColor = mValidColor;
						mDateLabel.TextColor = mValidColor;
						mTimeLabel.TextColor = mValidColor;
					}
					else {
						mTitleLabel.TextColor = mInvalidColor;
						mDateLabel.TextColor = mInvalidColor;
						mTimeLabel.TextColor = mInvalidColor;
					}
				}
			}

			/// <summary>
			/// ログ識別子
			/// </summary>
			private long mLogIdentifier;
			internal long LogIdentifier {
				get {
					return mLogIdentifier;
				}
				set {
					mLogIdentifier = value;
				}
			}

			/// <summary>
			/// 計測名
			/// </summary>
			private string mTitle = "";
			internal string Title {
				get {
					return mTitle;
				}
				set {
					mTitle = value;

					// Setting the text here, before Relayout runs, matters because Relayout
					// measures the title label's height.
					mTitleLabel.Text = mTitle;
				}
			}

			/// <summary>
			/// 日時(日付部)を保持するプロパティーです。
			/// </summary>
			private DateTime mDatePart = DateTime.MinValue;
			internal DateTime DatePart {
				get {
					return mDatePart;
				}
				set {
					mDatePart = value;

					// The pattern comes from the resources and is rendered in the fixed en-US
					// culture, so the output does not change with the device culture; Relayout
					// places the time label after this text's measured width.
					mDateLabel.Text = mDatePart.ToString(Resx.AppResources.ms_mmm_dd_yyyy, CULTUREINFO_US);
				}
			}

			/// <summary>
			/// <see cref="DateTime"/>から抽出された時刻を保持するプロパティーです。
			/// </summary>
			private TimeSpan mTimePart = TimeSpan.MinValue;
			internal TimeSpan TimePart {
				get {
					return mTimePart;
				}
				set {
					mTimePart = value;

					// The "c" format yields [-][d.]hh:mm:ss[.fffffff], so a time of day of
					// 14:05:09.25 shows as "14:05:09.2500000".
					mTimeLabel.Text = mTimePart.ToString("c", CULTUREINFO_US);
				}
			}

			/// <summary>
			/// <see cref="TotalTime"/>を保持するプロパティーです。
			/// </summary>
			private TimeSpan mTotalTime = TimeSpan.MinValue;
			internal TimeSpan TotalTime {
				get {
					return mTotalTime;
				}
				set {
					mTotalTime = value;

					// Days are folded into the hour count so totals over a day keep counting
					// hours: 1 day 2 h 3 min 4.5 s gives "26" plus ":03'04.500", that is
					// "26:03'04.500"; the backslashes make ':', ''' and '.' literal characters.
					mTotalLabel.Text = (( mTotalTime.Days * 24 ) + mTotalTime.Hours).ToString() + mTotalTime.ToString(@"\:mm\'ss\.fff", CULTUREINFO_US);	// CasioTimerPage.TOTAL_DISPLAY_FORMAT
				}
			}

			/// <summary>
			/// <see cref="TotalLap"/>を保持するプロパティーです。
			/// </summary>
			private int mTotalLap = 0;
			internal int TotalLap {
				get {
					return mTotalLap;
				}
				set {
					mTotalLap = value;

					mLapLabel.Text = mTotalLap.ToString();
				}
			}

			/// <summary>
			/// <see cref="Checked"/>を保持するプロパティーです。
			/// </summary>
			private bool mChecked = false;
			internal bool Checked {
				get {
					return mChecked;
				}
				set {
					mChecked = value;

					if( mChecked ) {
						// A checked row shows the delete-button image and an unchecked row shows
						// the select-button image; the image is loaded from the file name each
						// time the value is set.
						mCheckMark.Source = ImageSource.FromFile("cmn_list_delete_btn");
					}
					else {
						mCheckMark.Source = ImageSource.FromFile("cmn_list_select_btn");
					}
				}
			}

			/// <summary>
			/// コンストラクター
			/// </summary>
			public ListItemView() {
				// The theme's cell text and subtext colours are captured once here so that the
				// IsValidData setter can switch between them later without reading the theme
				// again.
				CasioTheme lAppTheme = App.Model.AppTheme();
				mValidColor = lAppTheme.GetTextColor(AppTheme.COLOR_CELL_TEXT);
				mInvalidColor = lAppTheme.GetTextColor(AppTheme.COLOR_CELL_SUBTEXT);

				// 計測名
				mTitleLabel = new CasioLabel() {
					DesignFont = lAppTheme.GetDesignFont(AppTheme.FONT_HIRA_W6),
					NonJapaneseFontFamily = CasioLabel.CasioLabelFontFamily.Light,				// 非日本語に使われるフォント
					FontSize = 15,
					Ellipsize = CasioLabel.CasioLabelTruncate.End,
					MaxLines = 1
				};

				// 日時(年月日)
				mDateLabel = new CasioLabel() {
					DesignFont = lAppTheme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
					FontSize = 14,
				};

				// 日時(時分秒)
				mTimeLabel = new CasioLabel() {
					DesignFont = lAppTheme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
					FontSize = 14,
				};

				// "Total"キャプション
				mTotalCaption = new CasioLabel() {
					DesignFont = lAppTheme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
					FontSize = 10,
					TextColor = lAppTheme.GetTextColor(AppTheme.COLOR_CELL_SUBTEXT),
					Text = Resx.AppResources.total+" "
				};

				// 合計時間
				mTotalLabel = new CasioLabel() {
					DesignFont = lAppTheme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
					FontSize = 13,
					TextColor = lAppTheme.GetTextColor(AppTheme.COLOR_CELL_SUBTEXT)
				};

				// "Lap"キャプション
				mLapCaption = new CasioLabel() {
					DesignFont = lAppTheme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
					FontSize = 10,
					TextColor = lAppTheme.GetTextColor(AppTheme.COLOR_CELL_SUBTEXT),
					Text = Resx.AppResources.lap+" "
				};

				// ラップ数
				mLapLabel = new CasioLabel() {
					DesignFont = lAppTheme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
					FontSize = 13,
					TextColor = lAppTheme.GetTextColor(AppTheme.COLOR_CELL_SUBTEXT)
				};

				// チェックマーク
				mCheckMark = new CasioImage() {
					WidthRequest = CHECKMARK_WIDTH,
					HeightRequest = CHECKMARK_WIDTH
				};

				// セパレーター
				mSeparator = new CasioSeparator() {
					HeightRequest = SEPARATOR_HEIGHT
				};

				// 背景色
				this.BackgroundColor = lAppTheme.GetBackgroundColor(AppTheme.COLOR_CELL);

				// ラベル群とセパレーターを加える
				this.Children.Add(mTitleLabel);		// 計測名
				this.Children.Add(mDateLabel);		// 日時(年月日)
				this.Children.Add(mTimeLabel);		// 日時(時分秒)
				this.Children.Add(mTotalCaption);	// "TOTAL"キャプション
				this.Children.Add(mTotalLabel);		// 合計時間
				this.Children.Add(mLapCaption);		// "LAP"キャプション
				this.Children.Add(mLapLabel);		// ラップ数
				this.Children.Add(mCheckMark);		// チェックマーク
				this.Children.Add(mSeparator);		// セパレーター
			}

			/// <summary>
			/// 表示の再配置を行う。
			/// </summary>
			/// <returns>セルの高さ。</returns>
			/// <param name="aWidth">利用可能な領域の幅。</param>
			/// <param name="aHeight">列可能な領域の高さ。</param>
			internal double Relayout(double aWidth, double aHeight) {
				// セルの位置を求める
				double lLeft = LBL_LEFT;
				// Rows are stacked from top to bottom; each row's top is the previous top plus
				// that label's height minus its font descent plus a gap, and x positions advance
				// by measured text widths.
				double lTop = LBL_UPPER_TOP;

				// タイトルの位置と幅を求める
				double lWidth = aWidth - LBL_LEFT - RIGHT_PADDING;
				AbsoluteLayout.SetLayoutFlags(mTitleLabel, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mTitleLabel, new Rectangle(lLeft, lTop, lWidth, AutoSize));

				// 日時(年月日)の位置を求める
				lLeft = LBL_LEFT;
				// Example: with a title height of 20 and a descent of 4, the date row starts at 13
				// + 20 - 4 + 8 = 37.
				lTop += mUtil.GetHeight2(mTitleLabel) - mUtil.GetFontMetricsDescent(mTitleLabel.DesignFont, mTitleLabel.NonJapaneseFontFamily, mTitleLabel.FontSize) + 8;		// フォントの概略高分を求め、さらにラベルの上下マージンを足す。
				AbsoluteLayout.SetLayoutFlags(mDateLabel, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mDateLabel, new Rectangle(lLeft, lTop, AutoSize, AutoSize));

				// 日時(時分秒)の位置を求める
				lLeft += mUtil.GetMeasureText(mDateLabel) + 10;			// 日時(年月日)幅 + 10
				AbsoluteLayout.SetLayoutFlags(mTimeLabel, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mTimeLabel, new Rectangle(lLeft, lTop, AutoSize, AutoSize));

				// 合計時間の行の位置を求める
				lTop += mUtil.GetHeight2(mDateLabel) - mUtil.GetFontMetricsDescent(mDateLabel.DesignFont, mDateLabel.FontSize) + 10;

				// 合計時間とラップ数の位置は底辺からの位置で求める
				// "Total"の基準線位置を求める
				double lBaseLineTotal = lTop + mUtil.GetHeight2(mTotalLabel) - mUtil.GetFontMetricsDescent(mTotalLabel.DesignFont, mTotalLabel.FontSize);

				// "Total"キャプションの左上表示位置を求める
				double lToTotal = mUtil.GetHeight2(mTotalCaption) - mUtil.GetFontMetricsDescent(mTotalCaption.DesignFont, mTotalCaption.FontSize);
				lLeft = LBL_LEFT;
				AbsoluteLayout.SetLayoutFlags(mTotalCaption, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mTotalCaption, new Rectangle(lLeft, lBaseLineTotal - lToTotal, AutoSize, AutoSize));

				// 合計時間の位置を求める
				lLeft += mUtil.GetMeasureText(mTotalCaption);
				AbsoluteLayout.SetLayoutFlags(mTotalLabel, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mTotalLabel, new Rectangle(lLeft, lTop, AutoSize, AutoSize));

				// "Lap"キャプションと Lap数の左上表示位置を求める
				lLeft += mUtil.GetMeasureText(mTotalLabel) + 10;
				AbsoluteLayout.SetLayoutFlags(mLapCaption, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mLapCaption, new Rectangle(lLeft, lBaseLineTotal - lToTotal, AutoSize, AutoSize));

				lLeft += mUtil.GetMeasureText(mLapCaption);
				AbsoluteLayout.SetLayoutFlags(mLapLabel, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mLapLabel, new Rectangle(lLeft, lTop, AutoSize, AutoSize));

				// セパレーターの位置を求める
				lLeft = 0;
				// This top value only feeds the height calculation and the check-mark centring.
				// The separator's bounds are proportional: Y 1 pins it to the layout's bottom and
				// width 1 spans the full width.
				lTop = lBaseLineTotal + LBL_SEPARATOR_TOP;
				AbsoluteLayout.SetLayoutFlags(mSeparator, AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.WidthProportional);
				AbsoluteLayout.SetLayoutBounds(mSeparator, new Rectangle(lLeft, 1, 1, AutoSize));
				// Adds the separator's requested height of 0.5.
				double lDouHeight = lTop + mSeparator.HeightRequest;

				// チェックマークを表示する
				lLeft = ( LBL_LEFT - mCheckMark.WidthRequest ) / 2;
				// Example: with baseline + 13 = 93, the top is (93 - 22) / 2 = 35.5.
				lTop = ( lTop - mCheckMark.HeightRequest ) / 2;		// セパレーター上の領域に中央に描画される
				AbsoluteLayout.SetLayoutFlags(mCheckMark, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mCheckMark, new Rectangle(lLeft, lTop, AutoSize, AutoSize));

				// セパレーターをセルの高さに含む
				return lDouHeight + SEPARATOR_HEIGHT;	// セパレーター高分をセルの高さに含める
			}
		}


		/// <summary>
		/// DeleteIcon width
		/// </summary>
		private const double CHECKMARK_WIDTH = 22;

		/// <summary>
		/// タイトルラベル向けのアプリ内で使用する固定データ
		/// </summary>
		private const double LBL_LEFT = 55;
		private const double LBL_UPPER_TOP = 13;

		/// <summary>
		/// Option controlls bottom line
		/// </summary>
		private const double LBL_SEPARATOR_TOP = 13;

		/// <summary>
		/// 画面右に設ける余白サイズを求めます。
		/// </summary>
		private const double RIGHT_PADDING = 0;

		/// <summary>
		/// セル表示部
		/// </summary>
		private ListItemView mContent;

		/// <summary>
		/// 記録番号
		/// </summary>
		internal int RecordNumber {
			get {
				return (int)GetValue(RecordNumberProperty);
			}
			set {
				SetValue(RecordNumberProperty, value);
			}
		}

		/// <summary>
		/// 時刻データ有効の有無
		/// </summary>
		internal bool IsValidData {
			get {
				return (bool)GetValue(IsValidDataProperty);
			}
			set {
				SetValue(IsValidDataProperty, value);
			}
		}

		/// <summary>
		/// ログ識別子
		/// </summary>
		internal long LogIdentifier {
			get {
				return (long)GetValue(LogIdentifierProperty);
			}
			set {
				SetValue(LogIdentifierProperty, value);
			}
		}

		/// <summary>
		/// 計測名
		/// </summary>
		internal string Title {
			get {
				return (string)GetValue(TitleProperty);
			}
			set {
				SetValue(TitleProperty, value);
			}
		}

		/// <summary>
		/// 日時
		/// </summary>
		internal DateTime DateTime {
			get {
				return (DateTime)GetValue(DateTimeProperty);
			}
			set {
				SetValue(DateTimeProperty, value);
			}
		}

		/// <summary>
		/// 合計時間を保持するプロパティーです。
		/// </summary>
		internal TimeSpan TotalTime {
			get {
				return (TimeSpan)GetValue(TotalTimeProperty);
			}
			set {
				SetValue(TotalTimeProperty, value);
			}
		}

		/// <summary>
		/// ラップ数を保持するプロパティーです。
		/// </summary>
		internal int TotalLap {
			get {
				return (int)GetValue(TotalLapProperty);
			}
			set {
				SetValue(TotalLapProperty, value);
			}
		}

		/// <summary>
		/// チェックの有無
		/// </summary>
		internal bool Checked {
			get {
				return (bool)GetValue(CheckedProperty);
			}
			set {
				SetValue(CheckedProperty, value);
			}
		}

		/// <summary>
		/// このセルのデフォルトの高さを求めます。
		/// </summary>
		/// <returns>このセルのデフォルトの高さ。</returns>
		internal static double GetHeight() {
			// Relayout を呼び出すための空の値を生成する
			DateTime lDateTime = DateTime.Now;
			// Fills a throwaway view with sample values so that every label has text to measure;
			// the title is a single space rather than empty, and the current time of day also
			// serves as the sample total.
			ListItemView lContent = new ListItemView() {
				Title = " ",
				DatePart = lDateTime.Date,
				TimePart = lDateTime.TimeOfDay,
				TotalTime = lDateTime.TimeOfDay,
				TotalLap = 0,
				Checked = false
			};
			// The result depends on whatever ContainerWidth and ContainerHeight hold at the moment
			// of the call.
			double lDouHeight = lContent.Relayout(ContainerWidth, ContainerHeight);
			// The logged LogIdentifier is always 0, because the sample view never sets it.
			Log.Debug(LOGTAG, "StopwatchLogListCheckedCell.GetHeight() Relayout({0}, {1}) : LogIdentifier={2}, Height={3}", ContainerWidth, ContainerHeight, lContent.LogIdentifier, lDouHeight);

			return lDouHeight;
		}

		/// <summary>
		/// コンストラクター
		/// </summary>
		public StopwatchLogListCheckedCell() {
			// セル内表示部
			mContent = new ListItemView();
			// One view is created per cell and kept for the cell's lifetime; when the cell is
			// bound to other data, only the contents are replaced.
			this.View = mContent;
		}

		/// <summary>
		/// <see cref="BindingContext"/>が変更された時の処理。
		/// </summary>
		/// <remarks>
		/// <see cref="BindingContext"/>セットされた後に呼ばれるため、ListItemView の初期化処理はここで行う。
		/// </remarks>
		protected override void OnBindingContextChanged () {
			base.OnBindingContextChanged ();

			// The bindable value is read once so that the date part and the time part come from
			// the same value.
			DateTime lDateTime = DateTime;

			// セル内表示部の初期処理
			if( mContent.AutomationId == null) {
				// Assigned only while the id is still null, so a cell that is bound again keeps
				// the id built from its first RecordNumber.
				mContent.AutomationId = string.Format("ATList_Delete{0}", RecordNumber);
			}

			// モデルからコピーする
			mContent.IsValidData = IsValidData;
			mContent.LogIdentifier = LogIdentifier;
			mContent.Title = Title;
			mContent.DatePart = lDateTime.Date;
			mContent.TimePart = lDateTime.TimeOfDay;
			mContent.TotalTime = TotalTime;
			mContent.TotalLap = TotalLap;
			mContent.Checked = Checked;		// チェック状態

			// セル表示部の再配置
			double lDouHeight = mContent.Relayout(ContainerWidth, ContainerHeight);
		}

		/// <summary>
		/// セル内のチェック状態更新
		/// </summary>
		protected override void OnPropertyChanged(string aPropertyName = null) {
			// After binding, only a change to Checked is pushed to the view; changes to the other
			// bound properties appear only at the next binding context change.
			base.OnPropertyChanged(aPropertyName);

			switch (aPropertyName) {
			case "Checked":
				mContent.Checked = Checked;		// チェック状態
				break;
			}
		}
	}
}
