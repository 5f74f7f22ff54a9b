/*
 * Builds a page for editing one saved stopwatch log: its title, its distance, a target time split
 * into hour, minute, second and millisecond fields, and a list of laps that can be checked and
 * deleted. At construction the log's cumulative split times are turned into per-lap durations held
 * in LapTimeData items. The list shows these through StopwatchDataListCell rows bound to LapNo,
 * LapTime and Checked. Tapping a row toggles Checked, and SendButtonIfNeed slides a delete footer
 * in or out and resizes the list. Pressing delete folds each checked lap's time into the following
 * lap, removes the checked rows and rebuilds cumulative splits into mUpdateData. Nothing is
 * written to the log until the done button copies the pending splits, title, distance and target
 * time into it, persists it and pops the page, while the text-changed handlers validate every edit
 * and put back the old text when it is refused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

using Xamarin.Forms;

using CASIO_UI_Kit;
using CASIO_Lib;

namespace EDIFICE
{
	/// <summary>
	/// 拡張Stopwatchログ 編集 ページクラス(QXMD1用)
	/// </summary>
	class StopwatchEditPageQXMD1 : GshockAppPage
	{
		/// <summary>
		/// LapタイムのSwitch間隔
		/// </summary>
		public class LapTimeData : INotifyPropertyChanged
		{
			/// <summary>
			/// Duration of this lap alone, not the cumulative split. MakeLapTimeData derives it and
			/// DeleteButton_Clicked adds removed laps into it. Its setter raises no change
			/// notification, so the list only shows a new value after ItemsSource is reset.
			/// </summary>
			public TimeSpan LapTime { get; set; }
			bool mChecked;
			/// <summary>
			/// Raising PropertyChanged here is what lets a row tap reach the bound cell. The
			/// template binds CheckedProperty to this name, so the cell's OnPropertyChanged swaps
			/// the mark image without a list refresh.
			/// </summary>
			public bool Checked
			{
				get
				{
					return mChecked;
				}
				set
				{
					mChecked = value;
					if( PropertyChanged != null ) PropertyChanged( this, new PropertyChangedEventArgs( "Checked" ) );
				}
			}
			/// <summary>
			/// Three-digit display number from CreateLapNo. It is rebuilt after every deletion and,
			/// like LapTime, is not observed by the list.
			/// </summary>
			public string LapNo { get; set; } = "";

			public LapTimeData()
			{
				Checked = false;
			}

			public event PropertyChangedEventHandler PropertyChanged;
		}

		/// <summary>
		/// 削除ボタン用フッターコントロール
		/// </summary>
		class FooterControl : AbsoluteLayout
		{
			/// <summary>
			/// Click target that OnAppearingStarted subscribes to and OnDisappearingFinished
			/// unsubscribes from.
			/// </summary>
			public CasioCompoundControl DeleteButton { get; set; }

			public FooterControl()
			{
				// 初期状態の生成なので、テーマが変更することはないはず。
				CasioTheme theme = App.Model.AppTheme();
				// The button spans the full content-area width; the page itself stretches the
				// footer to full width and pins it to the bottom.
				double aWidth = App.Model.Navigation.ContentsArea.Width;

				// アイコン用のテキスト
				var label = new CasioLabel
				{
					Text = Resx.AppResources.delete,
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					TextColor = Color.FromHex( "ffffff" ),
					FontSize = 14
				};

				// The label is centred inside the button by proportional position at its natural
				// size.
				AbsoluteLayout.SetLayoutFlags( label, AbsoluteLayoutFlags.PositionProportional );
				AbsoluteLayout.SetLayoutBounds( label, new Rectangle( 0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize ) );

				// ボタンにテキストを埋め込む
				DeleteButton = new CasioCompoundControl {
					AutomationId = "ATButton_SW_Edit_FooterCenter",
				};

				DeleteButton.Children.Add( label );
				DeleteButton.WidthRequest = aWidth;
				// Height 60 equals the distance the hide path moves the footer down, so a hidden
				// footer sits wholly below its own bottom-pinned slot.
				DeleteButton.HeightRequest = DELETE_BUTTON_HEIGHT;

				this.Children.Add( DeleteButton );
			}

			/// <summary>
			/// サイズ指定
			/// WidthRequestもHeightRequestも変更なくFooterControlが移動していたため、
			/// 再レイアウト直前にレイアウトフラグとレイアウトバウンドを再設定する。
			/// </summary>
			/// <param name="aWidth">ダイアログコンテナに与えられた幅</param>
			/// <param name="aHeight">ダイアログコンテナに与えられた高さ</param>
			public void LayoutContent( double aWidth, double aHeight )
			{
				IDependencyUtils util = DependencyService.Get<IDependencyUtils>();

				// Called once from InitLayout before the footer is first hidden. It places the
				// button at the footer's top-left, using the button's own requested width and
				// height as its bounds.
				AbsoluteLayout.SetLayoutFlags( DeleteButton, AbsoluteLayoutFlags.None );
				AbsoluteLayout.SetLayoutBounds( DeleteButton, new Rectangle( 0, 0, DeleteButton.WidthRequest, DeleteButton.HeightRequest ) );
			}
		}

		/// <summary>
		/// Lap タイムリストビューのセル
		/// </summary>
		class StopwatchDataListCell : CasioCell
		{
			//--------------------------------------------
			// Lap番号
			//--------------------------------------------
			internal static readonly BindableProperty LapNoProperty =
				BindableProperty.Create( "LapNo", typeof( string ), typeof( StopwatchDataListCell ), "" );
			/// <summary>
			/// Bound from LapTimeData.LapNo by the template in MakeLapTimeListView and copied into
			/// the view in OnBindingContextChanged.
			/// </summary>
			internal string LapNo
			{
				get { return ( string )GetValue( LapNoProperty ); }
				set { SetValue( LapNoProperty, value ); }
			}

			//--------------------------------------------
			// LapTime
			//--------------------------------------------
			internal static readonly BindableProperty LapTimeProperty =
				BindableProperty.Create( "LapTime", typeof( TimeSpan ), typeof( StopwatchDataListCell ), default( TimeSpan ) );
			internal TimeSpan LapTime
			{
				get { return ( TimeSpan )GetValue( LapTimeProperty ); }
				set { SetValue( LapTimeProperty, value ); }
			}

			//--------------------------------------------
			// Checked
			//--------------------------------------------
			internal static readonly BindableProperty CheckedProperty =
				BindableProperty.Create( "Checked", typeof( bool ), typeof( StopwatchLogListCheckedCell ), false );
			/// <summary>
			/// The only bound property whose later changes are forwarded to the view, through
			/// OnPropertyChanged.
			/// </summary>
			internal bool Checked
			{
				get { return ( bool )GetValue( CheckedProperty ); }
				set { SetValue( CheckedProperty, value ); }
			}
			
			//--------------------------------------------
			// etc
			//--------------------------------------------
			static internal double ContainerWidth { private get; set; } = 0;
			/// <summary>
			/// These are static, so every cell shares the same values. They default to 0 and are
			/// only handed on to Relayout.
			/// </summary>
			static internal double ContainerHeight { private get; set; } = 0;
			static internal AppSettings.DistanceUnit DistanceUnit { private get; set; } = AppSettings.DistanceUnit.Km;


			//----------------------------------------------------------------------------------------------------
			private ListItemView mContent;

			//----------------------------------------------------------------------------------------------------
			public StopwatchDataListCell()
			{
				// Each cell owns one ListItemView as its view.
				this.mContent = new ListItemView();
				this.View = mContent;
			}

			protected override void OnBindingContextChanged()
			{
				base.OnBindingContextChanged();

				// The bound values are copied into the view when the cell gets its item, and then
				// the view lays out its children.
				mContent.No = LapNo;
				mContent.LapTime = LapTime;
				mContent.Checked = Checked;

				mContent.Relayout( ContainerWidth, ContainerHeight );
			}

			protected override void OnPropertyChanged( string aPropertyName = null )
			{
				base.OnPropertyChanged( aPropertyName );

				// Only Checked is mirrored after the first bind. LapNo and LapTime reach the view
				// only through OnBindingContextChanged, which runs again when the list rebuilds
				// its rows.
				switch( aPropertyName )
				{
					case "Checked":
						mContent.Checked = Checked;
						break;

					default:
						break;
				}
			}

			//------------------------------------------------
			// セルビューコンテンツ
			//------------------------------------------------
			class ListItemView : AbsoluteLayout
			{
				private CasioLabel mNoLabel;
				private ColoredTimeLabel mLapTimeLabel;
				private CasioImage mCheckMark;
				private CasioSeparator mSeparator;

				private string mNo = "";
				internal string No
				{
					get
					{
						return mNo;
					}
					set
					{
						// Setting No also updates the label text, which Relayout measures for
						// width and appends to the automation id.
						mNo = value;
						mNoLabel.Text = mNo;
					}
				}

				private TimeSpan mLapTime;
				internal TimeSpan LapTime
				{
					get
					{
						return mLapTime;
					}
					set
					{
						mLapTime = value;
						// The time label is given the lap duration directly; its own formatting
						// decides how it is shown.
						mLapTimeLabel.Time = mLapTime;
					}
				}

				private bool mChecked;
				internal bool Checked
				{
					get
					{
						return mChecked;
					}
					set
					{
						mChecked = value;
						// Checked rows show the delete image and unchecked rows the select image;
						// both strings are image resource names.
						if( mChecked )
						{
							mCheckMark.Source = "cmn_list_delete_btn";
						}
						else
						{
							mCheckMark.Source = "cmn_list_select_btn";
						}
					}
				}

				/// <summary>
				/// Text-measuring service resolved once and shared by every row view.
				/// </summary>
				private static readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();

				public ListItemView()
				{
					CasioTheme theme = App.Model.AppTheme();

					// ラップ番号
					mNoLabel = new CasioLabel
					{
						DesignFont = theme.GetDesignFont( AppTheme.FONT_ALPHA_REGULAR ),
						FontSize = IMAGE_VERTICAL_MARGIN,
						TextColor = theme.GetTextColor( AppTheme.COLOR_CELL_TEXT ),
						Ellipsize = CasioLabel.CasioLabelTruncate.End,
						MaxLines = 1,
					};

					// ラップタイム
					mLapTimeLabel = new ColoredTimeLabel
					{
						DesignFont = theme.GetDesignFont( AppTheme.FONT_ALPHA_REGULAR ),
						FontSize = IMAGE_VERTICAL_MARGIN,
						HeadColor = Color.FromHex( "333333" ),
						TailColor = theme.GetTextColor( AppTheme.COLOR_CELL_TEXT ),
					};

					// Fixed 22 by 22 mark; Relayout centres it in the 55-wide left column.
					mCheckMark = new CasioImage
					{
						WidthRequest = 22,
						HeightRequest = 22,
					};

					// Half-unit-high line drawn along the bottom of each 42-high row.
					mSeparator = new CasioSeparator
					{
						HeightRequest = 0.5,
						BackgroundColor = theme.GetBackgroundColor( CasioSeparator.ThemeKey ),
					};

					HorizontalOptions = LayoutOptions.FillAndExpand;
					BackgroundColor = theme.GetBackgroundColor( AppTheme.COLOR_CELL );
					this.Children.Add( mNoLabel );
					this.Children.Add( mLapTimeLabel );
					this.Children.Add( mCheckMark );
					this.Children.Add( mSeparator );
				}

				internal void Relayout( double aWidth, double aHeight )
				{
					double contentWidth = App.Model.Navigation.ContentsArea.Width;

					//----------------------------------------------------------
					// Noラベル
					//----------------------------------------------------------
					mNoLabel.HorizontalTextAlignment = TextAlignment.Center;
					// Width is the measured text plus 10. x = 55 places the number right of the
					// check-mark column, and y = 0.5 with YProportional centres it vertically.
					double labelWidth = mUtil.GetMeasureText( mNoLabel ) + VERTICAL_MARGIN;
					AbsoluteLayout.SetLayoutFlags( mNoLabel, AbsoluteLayoutFlags.YProportional );
					AbsoluteLayout.SetLayoutBounds( mNoLabel, new Rectangle( 55, 0.5, labelWidth, AbsoluteLayout.AutoSize ) );

					//----------------------------------------------------------
					// 走行時間
					//----------------------------------------------------------
					labelWidth = mLapTimeLabel.MinimumWidthRequest;
					AbsoluteLayout.SetLayoutFlags( mLapTimeLabel, AbsoluteLayoutFlags.YProportional );
					// The time label starts at x = 111 and uses its minimum width request as its
					// width, centred vertically like the number.
					AbsoluteLayout.SetLayoutBounds( mLapTimeLabel, new Rectangle( 111, 0.5, labelWidth, AbsoluteLayout.AutoSize ) );

					//----------------------------------------------------------
					// チェック
					//----------------------------------------------------------
					double checkLocation = (55 - mCheckMark.WidthRequest)/2;
					// Centres the 22-wide mark in the first 55 units: (55 − 22) / 2 = 16.5.
					AbsoluteLayout.SetLayoutFlags( mCheckMark, AbsoluteLayoutFlags.YProportional );

					AbsoluteLayout.SetLayoutBounds( mCheckMark, new Rectangle( checkLocation, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize ) );

					//----------------------------------------------------------
					// セパレータ
					//----------------------------------------------------------
					AbsoluteLayout.SetLayoutFlags( mSeparator, AbsoluteLayoutFlags.WidthProportional );
					// The separator starts at x = 55 and y = 41.5, the bottom 0.5 of the 42-high
					// row, with its width proportional to the row.
					AbsoluteLayout.SetLayoutBounds( mSeparator, new Rectangle( 55, 41.5, 1, AbsoluteLayout.AutoSize ) );

					//----------------------------------------------------------
					//----------------------------------------------------------
					if( AutomationId == null )
					{
						// Assigned only while AutomationId is still null, so the id keeps the lap
						// number seen at the first layout of this view.
						this.AutomationId = "ATListView_SW_Edit_" + mNoLabel.Text;
					}
				}
			}

		}


		/////////////////////////////////////////////////////////////////////////////
		// Constant
		/////////////////////////////////////////////////////////////////////////////
		private const int DELETE_BUTTON_HEIGHT = 60;
		/// <summary>
		/// Current UI culture, captured once when the type initialises. Every culture-aware parse
		/// on this page uses it, so its decimal separator decides whether '.' or ',' parses
		/// directly.
		/// </summary>
		private static readonly CultureInfo CULTUREINFO = CultureInfo.CurrentUICulture;
		/// <summary>
		/// Floor for the target-time row height; MakeTargetTimeView raises a smaller measured entry
		/// height to this.
		/// </summary>
		private const int ENTRY_HEIGHT = 42;
		private const int CELL_HEIGHT = 42;
		private const double LEFT_MARGIN = 15;

		private const double RIGHT_MARGIN = 20;
		private const double VERTICAL_MARGIN = 10;
		/// <summary>
		/// Used as a width: the distance unit label gets a 50-wide column at the right edge of its
		/// row.
		/// </summary>
		private const double SWITCH_LAYOUT_HEIGHT = 50;
		private const double IMAGE_VERTICAL_MARGIN = 17;
		private const int ENTRY_TOP_MARGIN = 20;
		private const int ENTRY_BOTTOM_MARGIN = 20;
		/// <summary>
		/// Placeholder texts that CheckNumberEntry accepts as they stand. They fail integer
		/// parsing, so the unfocus handler leaves them alone and FinishButton_Clicked reads them as
		/// 0.
		/// </summary>
		private const string INVALID_ENTRY_TWO_DIGIT = "--";
		private const string INVALID_ENTRY_THREE_DIGIT = "---";

		private const int NUMBER_DIGIT_TWO = 2;
		private const int NUMBER_DIGIT_THREE = 3;
		private const int TARGET_TIME_SETTING_LIMIT_IN_MILLIS = 30000;

		/////////////////////////////////////////////////////////////////////////////
		// Variable
		/////////////////////////////////////////////////////////////////////////////
		private List<CasioEntry> mTargetTimeEntries = new List<CasioEntry>();
		/// <summary>
		/// MakeTargetTimeView fills both lists. FindCasioEntry searches the entry list to recognise
		/// the sender of an event.
		/// </summary>
		private List<CasioLabel> mTargetTimeSeparators = new List<CasioLabel>();

		// Footer animation
		private Animation mFooterAnimations = new Animation();

		// モデルデータ
		private IWatch mWatch;
		
		/// <summary>
		/// Log being edited; only FinishButton_Clicked writes to it.
		/// </summary>
		private AppSettings.StopwatchLog mStopwatchLog;
		
		// 更新前データ
		private List<TimeSpan> mUpdateData;

		// View表示内容
		private List<LapTimeData> mViewContent;

		/// <summary>
		/// Updated by OnNumberEntryChanged whenever a target-time field holds a valid integer.
		/// Milliseconds are stored scaled to three digits.
		/// </summary>
		private int mChangeTargetTimeHours = 0;
		private int mChangeTargetTimeMinutes = 0;
		private int mChangeTargetTimeSeconds = 0;
		private int mChangeTargetTimeMillis = 0;

		/////////////////////////////////////////////////////////////////////////////
		// View
		/////////////////////////////////////////////////////////////////////////////
		// タイトルラベル?
		private CasioEntry mTitleEntry;

		// 合計距離
		private CasioEntry mDistanceEntry;

		// リストビュー
		private CasioListView mViewList;

		// 目標時間 確認ビュー
		private CasioLabel mTargetTimeLabel;

		/// <summary>
		/// Kept apart from mTargetTimeEntries because the validation and padding code chooses
		/// limits and digit counts by identity with these fields.
		/// </summary>
		private CasioEntry mTargetTimeHourEntry;
		private CasioEntry mTargetTimeMinuteEntry;
		private CasioEntry mTargetTimeSecondEntry;
		private CasioEntry mTargetTimeMilliEntry;

		private Layout mTimeLayout;

		/// <summary>
		/// Delete footer, kept so its translation can be animated and its button subscribed and
		/// unsubscribed.
		/// </summary>
		private FooterControl mFooterControl;

		/// <summary>
		/// Name of the running footer animation, or null when none runs. Each animation's finish
		/// callback clears it, and OnAnimationAborted compares against it.
		/// </summary>
		private string mFooterAnimationName;

		/// <summary>
		/// Logical footer state. It flips at the start of a show or hide rather than at its end, so
		/// repeated requests in the same direction return early.
		/// </summary>
		private bool mFooterVisible;

		/////////////////////////////////////////////////////////////////////////////
		// Interface
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="aWatch">Watch情報</param>
		/// <param name="aStopwatchLog">表示対象ログ</param>
		public StopwatchEditPageQXMD1( IWatch aWatch, AppSettings.StopwatchLog aStopwatchLog )
		{
			// Log and watch are stored first because MakeLapTimeData reads the log and InitLayout
			// reads both. The list built in InitLayout binds to mViewContent, so the data must
			// exist before the layout.
			mStopwatchLog = aStopwatchLog;
			mWatch = aWatch;

			// LapTimeViewListに表示するデータを作成
			mViewContent = MakeLapTimeData();

			// Initialize layout
			InitLayout();

			// Initialize NavigationBar
			InitNavigationBar();
		}

		protected override void OnAppearingStarted()
		{
			base.OnAppearingStarted();
			// Subscribed on appearing and removed in OnDisappearingFinished, so a page that
			// appears again holds exactly one handler.
			mFooterControl.DeleteButton.Clicked += DeleteButton_Clicked;
		}


		protected override void OnDisappearingStarted()
		{
			// Focus is taken from every text entry before the base disappearing steps run.
			mTitleEntry.Unfocus();
			mDistanceEntry.Unfocus();
			mTargetTimeHourEntry.Unfocus();
			mTargetTimeMinuteEntry.Unfocus();
			mTargetTimeSecondEntry.Unfocus();
			mTargetTimeMilliEntry.Unfocus();

			base.OnDisappearingStarted();
		}
		
		protected override void OnDisappearingFinished()
		{
			mFooterControl.DeleteButton.Clicked -= DeleteButton_Clicked;
			base.OnDisappearingFinished();
		}

		/// <summary>
		/// ビュー初期化
		/// </summary>
		private void InitLayout()
		{
			// テキストフォント計測用
			IDependencyUtils util = DependencyService.Get<IDependencyUtils>();

			// 「タイトル」のラベル
			ICasioTheme theme = App.Model.AppTheme();

			// The entry widths below are computed once from this width and from the measured label
			// text.
			double aContentsWidth = App.Model.Navigation.ContentsArea.Width;

			CasioLabel titleLabel = new CasioLabel
			{
				AutomationId = "ATLabel_SW_Edit_Title",
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness( LEFT_MARGIN, VERTICAL_MARGIN, RIGHT_MARGIN, VERTICAL_MARGIN ),
				Text = Resx.AppResources.title,
				FontSize = 13,
				MinimumFontSize = 10,
				WidthRequest = 100,
				HorizontalTextAlignment = TextAlignment.Start,
				TextColor = Color.FromHex( "7fffffff" ),
				Ellipsize = CasioLabel.CasioLabelTruncate.End,
				MaxLines = 1,
			};


			// 実際表示するタイトルボックス
			mTitleEntry = new CasioEntry
			{
				FontSize = 13,
				WidthRequest = aContentsWidth - LEFT_MARGIN - RIGHT_MARGIN - util.GetMeasureText( titleLabel ) - 30 ,
				HeightRequest = 45,
				TextColor = App.Model.AppTheme().GetTextColor( CasioEntry.ThemeKey ),
				Text = mStopwatchLog.Title,
				Margin = new Thickness( VERTICAL_MARGIN, 0, VERTICAL_MARGIN, 0 ),
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalTextAlignment = TextAlignment.Start,
				AutomationId = "ATEntry_SW_Edit_Title",
				VerticalTextAlignment = CasioEntry.Alignment.Center,
			};
			// Wraps the title entry in a rounded background with corner radius 3.
			AbsoluteLayout title =  CreateEntryLayout( mTitleEntry, 3 );

			var titleInnerLayout = new RelativeLayout
			{
				HeightRequest = 45,
				Margin = new Thickness( 0, 0, 0, 0 ),
			};
			// The label takes the first 100 units at row height 45 + 2·10 = 65. The entry box
			// starts at x = 130, 10 down, and fills the rest of the row less 10.
			titleInnerLayout.Children.Add( titleLabel,
										Constraint.Constant( 0 ),
										Constraint.Constant( 0 ),
										Constraint.Constant( 100 ),
										Constraint.Constant( 45+VERTICAL_MARGIN*2 ) );

			titleInnerLayout.Children.Add( title,
										Constraint.Constant( 130 ),
										Constraint.Constant( VERTICAL_MARGIN ),
										Constraint.RelativeToParent( ( p ) => { return p.Width - 130 - VERTICAL_MARGIN; } ),
										Constraint.Constant( 45 ) );


			CasioSeparator titleSeparator = new CasioSeparator() {
				BackgroundColor = App.Model.AppTheme().GetBackgroundColor( CasioSeparator.ThemeKey ),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 0.5,
				VerticalOptions = LayoutOptions.End,
				Margin = new Thickness( VERTICAL_MARGIN, 0, 0, 0 )
			};

			// A height of 65 fits the 45-high box with 10 above and below it; Spacing 0 keeps the
			// separator directly under the row.
			StackLayout titleContainer = new StackLayout()
			{
				HeightRequest = 45+VERTICAL_MARGIN*2,
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Spacing = 0 
			};
			titleContainer.Children.Add( titleInnerLayout );
			titleContainer.Children.Add( titleSeparator );


			CasioLabel distanceLabel = new CasioLabel
			{
				AutomationId = "ATLabel_SW_Edit_Distance",
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness( LEFT_MARGIN, VERTICAL_MARGIN, RIGHT_MARGIN, VERTICAL_MARGIN ),
				Padding = new Thickness( 0, 0, 0, 0 ),
				Text = Resx.AppResources.distance_setting,
				FontSize = 13,
				MinimumFontSize = 10,
				WidthRequest = 100,
				HorizontalTextAlignment = TextAlignment.Start,
				TextColor = Color.FromHex( "7fffffff" ),
				Ellipsize = CasioLabel.CasioLabelTruncate.End,
				MaxLines = 1,
			};


			//「距離"」の右に表示する実際の入力ボックス
			mDistanceEntry = new CasioEntry
			{
				AutomationId = "ATEntry_SW_Edit_Distance",
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				WidthRequest = aContentsWidth - LEFT_MARGIN - RIGHT_MARGIN - util.GetMeasureText( distanceLabel ) ,
				HeightRequest = 45,
				Margin = new Thickness( VERTICAL_MARGIN, 0, VERTICAL_MARGIN, 0 ),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = CasioEntry.Alignment.Center,
				FontSize = 13,
				TextColor = App.Model.AppTheme().GetTextColor( CasioEntry.ThemeKey ),
				Text = mStopwatchLog.Distance.ToString( "F3" ),
				Keyboard = Keyboard.Numeric,
				RegexPattern = "^\\d{0,3}[,.]?\\d{0,3}$"
			};
			// The initial text is the distance formatted with three decimals in the current
			// culture, so 5 becomes "5.000" or "5,000". The entry's pattern allows at most three
			// digits, one '.' or ',' and at most three more digits. The wrapper gives the box the
			// same rounded background as the title.
			AbsoluteLayout distance =  CreateEntryLayout( mDistanceEntry, 3 );
			// The change handler checks every edit, and the unfocus handler restores "0" for an
			// emptied box.
			mDistanceEntry.TextChanged += OnDistanceEntryChanged;
			mDistanceEntry.Unfocused += OnDistanceEntryUnfocused;
			
			//「距離」の右の単位表記
			AppSettings settings = AppSettings.Instance;

			// Chooses the km or mi text by comparing this watch's stored distance unit with Km as
			// integers.
			CasioLabel distanceUnitLabel = new CasioLabel
			{
				AutomationId = "ATLabel_SW_Edit_DistanceUnit",
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(LEFT_MARGIN/2, 0, VERTICAL_MARGIN, 0 ),
				//標準アプリに寄せる
				Text = ( ( int )settings.GetDistanceUnit( mWatch.Identifier ) == ( int )AppSettings.DistanceUnit.Km ) ? Resx.AppResources.km : Resx.AppResources.mi,
				FontSize = 13,
				WidthRequest = 25,
				HorizontalTextAlignment = TextAlignment.Start,
				TextColor = Color.FromHex( "7fffffff" ),
			};

			var distanceInnerLayout = new RelativeLayout
			{
				HeightRequest = 45,
				Margin = new Thickness( 0, 0, 0, 0 ),
			};
			// The label column here is 130 wide. The box runs from x = 130 to 50 short of the
			// right edge, which leaves that 50 for the unit label.
			distanceInnerLayout.Children.Add( distanceLabel,
										Constraint.Constant( 0 ),
										Constraint.Constant( 0 ),
										Constraint.Constant( 130 ),
										Constraint.Constant( 45+VERTICAL_MARGIN*2 ) );

			distanceInnerLayout.Children.Add( distance,
										Constraint.Constant( 130 ),
										Constraint.Constant( VERTICAL_MARGIN ),
										Constraint.RelativeToParent( ( p ) => { return p.Width - 130 - VERTICAL_MARGIN - SWITCH_LAYOUT_HEIGHT; } ),
										Constraint.Constant( 45 ) );

			distanceInnerLayout.Children.Add( distanceUnitLabel,
										Constraint.RelativeToParent( ( p ) => { return p.Width - SWITCH_LAYOUT_HEIGHT; } ),
										Constraint.Constant( 0 ),
										Constraint.Constant( SWITCH_LAYOUT_HEIGHT ),
										Constraint.Constant( 45+VERTICAL_MARGIN*2 ) );

			//line
			CasioSeparator distanceSeparator = new CasioSeparator() {
				BackgroundColor = App.Model.AppTheme().GetBackgroundColor( CasioSeparator.ThemeKey ),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.End,
				HeightRequest = 0.5,
				Margin = new Thickness( VERTICAL_MARGIN, -5, 0, 0 )
			};

			StackLayout distanceContainer = new StackLayout()
			{
				HeightRequest = 45+VERTICAL_MARGIN*2,
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
			};
			distanceContainer.Children.Add( distanceInnerLayout );
			distanceContainer.Children.Add( distanceSeparator );

			//「目標時間」ラベル
			mTargetTimeLabel = new CasioLabel
			{
				AutomationId = "ATLabel_SW_Edit_TargetTime",
				Padding = new Thickness( LEFT_MARGIN, 0, 0, 0 ),
				Margin = new Thickness( 0, VERTICAL_MARGIN, 0, VERTICAL_MARGIN),
				Text = Resx.AppResources.target_time_settings,
				FontSize = 13,
				HorizontalTextAlignment = TextAlignment.Start,
				TextColor = Color.FromHex( "7fffffff" ),
			};


			// 目標時間確認ビュー
			mTimeLayout = MakeTargetTimeView();

			// LapTimeリストのビュー
			mViewList = MakeLapTimeListView();

			// Footer
			mFooterControl = new FooterControl { BackgroundColor = Color.FromHex( "787878" ) };
			mFooterControl.LayoutContent( App.Model.Navigation.ContentsArea.Width, DELETE_BUTTON_HEIGHT );
			// The footer is pinned to the bottom (y proportional 1), stretched to full width and
			// 60 high.
			AbsoluteLayout.SetLayoutFlags( mFooterControl, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional );
			AbsoluteLayout.SetLayoutBounds( mFooterControl, new Rectangle( 0, 1, 1, DELETE_BUTTON_HEIGHT ) );
			// Moves the footer down by its own height without animating, so the page opens with it
			// out of view and mFooterVisible false.
			HideFooterAnimation( false );

			var stackLayout = new StackLayout() {
				Orientation = StackOrientation.Vertical, 
				HorizontalOptions = LayoutOptions.FillAndExpand, 
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = App.Model.AppTheme().GetBackgroundColor( AppTheme.COLOR_CELL ),
				Spacing = 0,
				Children = {
					titleContainer,
					distanceContainer,
					mTargetTimeLabel,
					mTimeLayout
				}
			};
			AbsoluteLayout.SetLayoutFlags( stackLayout, AbsoluteLayoutFlags.WidthProportional );
			// The header stack of title, distance and target time has a fixed height of 230 at the
			// top.
			AbsoluteLayout.SetLayoutBounds( stackLayout, new Rectangle( 0, 0, 1, 230 ) );
			var screenHeight = App.Model.Navigation.ContentsArea.Height;
			AbsoluteLayout.SetLayoutFlags( mViewList, AbsoluteLayoutFlags.WidthProportional );
			// The list starts at 235, and its height subtracts those 230 plus 48 and 12 from the
			// content height, so a height of 600 gives 310. SendButtonIfNeed reapplies this rule
			// when the footer comes and goes.
			AbsoluteLayout.SetLayoutBounds( mViewList, new Rectangle( 0, 235, 1, screenHeight - 230 - 48 - 12 ) );

			// Children are drawn in the order added, so the footer added last draws above the list
			// when it slides in.
			var panel = new AbsoluteLayout {
				WidthRequest = App.Model.Navigation.ContentsArea.Width,
				Children = {
					stackLayout,
					mViewList,
					mFooterControl,
				}
			};

			Content = panel;
		}

		/// <summary>
		/// LapTimeーリストビューのセルに表示するデータ作成
		/// </summary>
		/// <returns>LapTimeーリストビューのセルに表示するデータ</returns>
		private List<LapTimeData> MakeLapTimeData()
		{
			// LapTime表示用リスト作成
			List<LapTimeData> data = new List<LapTimeData>();
			// Null until the first split is read, so the first lap equals its split.
			TimeSpan? preSplitTime = null;

			// ログに保存されているSplitTimeListをData要素にして格納　ログの順が昇順
			List<TimeSpan> aSplitTimeList;
			// In demo mode the demo split list is used when present. FinishButton_Clicked writes
			// back to whichever list this same rule picks.
			if ( App.Model.IsDemoMode ){
				if ( mStopwatchLog.SplitTimeListForDemoMode != null ){
					aSplitTimeList = mStopwatchLog.SplitTimeListForDemoMode;
				}else{
					aSplitTimeList = mStopwatchLog.SplitTimeList;
				}
			}else{
				aSplitTimeList = mStopwatchLog.SplitTimeList;
			}
			// Splits are cumulative and ascending, and each lap is the difference from the
			// previous split. Splits 1:00, 2:30 and 4:00 give laps 001 = 1:00, 002 = 1:30 and 003
			// = 1:30. An empty split list yields an empty list.
			for(int i = 0; i < aSplitTimeList.Count; i ++ ){
				// 外部データを複製して管理用のListに追加 外部データを直接使用しないのは、表示情報管理用の項目を追加するから。要・実装精査
				TimeSpan splitTime = aSplitTimeList[i];
				LapTimeData item = new LapTimeData();

				item.LapNo = CreateLapNo( i + 1 );

				// LapTimeは事前に登録されたSplitから直前のSplitを減算した時間で更新する
				item.LapTime = preSplitTime.HasValue ?  splitTime - preSplitTime.Value : splitTime;

				data.Add( item );

				// 次に処理するデータでLapTimeを算出するために、処理したSplitTimeを保存しておく
				preSplitTime = splitTime;
			}

			return data;
		}

		/// <summary>
		/// 昇順の数字から3桁のゼロ埋めの文字列を作成
		/// </summary>
		/// <param name="aNo">ゼロ埋めする数字を格納した数字</param>
		/// <returns>ゼロ埋めした文字列</returns>
		private string CreateLapNo( int aNo )
		{
			//3桁の表記が出来るよう、ゼロ埋めする。（ e.g. 10 → 010 ）
			string lapNo = aNo.ToString();
			// Pads on the left to at least three characters: 7 becomes "007" and 10 becomes "010".
			// 1000 stays "1000", since the loop never shortens.
			while( lapNo.Length < 3 ){
				lapNo = "0" + lapNo;
			}
			return lapNo;
		}

		/// <summary>
		/// CasioListViewに表示データをセットして返す
		/// </summary>
		/// <returns>表示に使うListViewをradio button付きで返す</returns>
		private CasioListView MakeLapTimeListView()
		{
			//2019/07/16 TimeSpan Edit対応に伴う対応
			DataTemplate dataTemplate = new DataTemplate( typeof( StopwatchDataListCell ) );
			// Each row binds by property name to LapTimeData. Only Checked raises change
			// notifications, so it is the only binding that updates a row after creation.
			dataTemplate.SetBinding( StopwatchDataListCell.LapNoProperty, "LapNo" );
			dataTemplate.SetBinding( StopwatchDataListCell.LapTimeProperty, "LapTime" );
			dataTemplate.SetBinding( StopwatchDataListCell.CheckedProperty, "Checked" );

			CasioListView viewList = new CasioListView
			{
				AutomationId = "ATListView_SW_Edit",
				HorizontalOptions = LayoutOptions.FillAndExpand,
				RowHeight = 42,
				SeparatorVisibility = SeparatorVisibility.None,
				ItemTemplate = dataTemplate,
				SelectionStyle = CasioListView.SelectionStyleState.None
			};
			// ItemsSource is the same list instance that DeleteButton_Clicked edits and
			// SendButtonIfNeed casts back to List<LapTimeData>, so it must stay that type.
			viewList.ItemsSource = mViewContent;
			// A tap toggles the row's mark instead of selecting it.
			viewList.ItemTapped += DeleteList_ItemTapped;

			return viewList;
		}
		
		
		/// <summary>
		/// LapTimeviewListのセルが選択されたときに呼ばれる
		/// </summary>
		/// <param name="aSender"></param>
		/// <param name="aArg"></param>
		void DeleteList_ItemTapped( object aSender, ItemTappedEventArgs aArg )
		{
			// CasioListViewのセルが選択状態になってしまうのを解除
			mViewList.SelectedItem = null;
					
			// チェックマークをオンオフ
			LapTimeData target = (LapTimeData)aArg.Item;
			// Toggling Checked updates the row through its binding. SendButtonIfNeed then shows or
			// hides the footer from the state of the whole list, not just this item.
			target.Checked = !target.Checked;
			SendButtonIfNeed();
		}


		/// <summary>
		/// 目標時間確認ビュー作成
		/// </summary>
		/// <returns></returns>
		private RelativeLayout MakeTargetTimeView()
		{
			var inputLayout = new StackLayout {
				Spacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
			};

			// 時間 時
			string targetTime = mStopwatchLog.TargetTime.Hours.ToString();
			// TimeSpan.Hours is the hour component 0–23, so whole days in a longer target time are
			// not shown. Each component is padded, so 1:05:07.045 shows 01, 05, 07 and 045.
			while( targetTime.Length < 2 ){
				targetTime = "0" + targetTime;
			}
			CasioEntry targetTimeHourEntry = CreateNumberEntry( "ATEntry_SW_Edit_TargetTimeHour", targetTime );
			mTargetTimeHourEntry = targetTimeHourEntry;
			// Each entry is held in its own field for limit checks and also in mTargetTimeEntries
			// for sender lookup; radius 5 rounds its background.
			mTargetTimeEntries.Add( targetTimeHourEntry );
			AbsoluteLayout targetTimeHourLayout =  CreateEntryLayout( targetTimeHourEntry, 5 );


			// 時間 分
			targetTime = mStopwatchLog.TargetTime.Minutes.ToString();
			while( targetTime.Length < 2 ){
				targetTime = "0" + targetTime;
			}
			CasioEntry targetTimeMinuteEntry = CreateNumberEntry( "ATEntry_SW_Edit_TargetTimeMinute", targetTime );
			mTargetTimeMinuteEntry = targetTimeMinuteEntry;
			mTargetTimeEntries.Add( targetTimeMinuteEntry );
			AbsoluteLayout targetTimeMinuteLayout =  CreateEntryLayout( targetTimeMinuteEntry, 5 );


			// 時間 秒
			targetTime = mStopwatchLog.TargetTime.Seconds.ToString();
			while( targetTime.Length < 2 ){
				targetTime = "0" + targetTime;
			}
			CasioEntry targetTimeSecondEntry = CreateNumberEntry( "ATEntry_SW_Edit_TargetTimeSecond", targetTime );
			mTargetTimeSecondEntry = targetTimeSecondEntry;
			mTargetTimeEntries.Add( targetTimeSecondEntry );
			AbsoluteLayout targetTimeSecondLayout =  CreateEntryLayout( targetTimeSecondEntry, 5 );


			// 時間 ミリ秒
			// F3形式でdisplayされているので、3桁ゼロ埋めで出力必要。
			targetTime = mStopwatchLog.TargetTime.Milliseconds.ToString();
			// Milliseconds pad to three digits, so 45 ms shows "045" rather than "45".
			while( targetTime.Length < 3 ){
				targetTime = "0" + targetTime;
			}
			CasioEntry targetTimeMilliEntry = CreateNumberEntry( "ATEntry_SW_Edit_TargetTimeMilli", targetTime );
			mTargetTimeMilliEntry = targetTimeMilliEntry;
			mTargetTimeEntries.Add( targetTimeMilliEntry );
			AbsoluteLayout targetTimeMilliLayout =  CreateEntryLayout( targetTimeMilliEntry, 5 );



			// A ':' goes between hour and minute, a '’' between minute and second, and a '.'
			// before milliseconds, each 16 wide.
			CasioLabel colon = CreateNumberLabel( ":", "ATLabel_SW_Edit_Hour" );
			mTargetTimeSeparators.Add( colon  );
			CasioLabel longSlash = CreateNumberLabel( "’", "ATLabel_SW_Edit_Minute" );
			mTargetTimeSeparators.Add( longSlash );
			CasioLabel dot = CreateNumberLabel( ".", "ATLabel_SW_Edit_Second" );
			mTargetTimeSeparators.Add( dot );

			// A throwaway entry with the same settings is measured to find the row height.
			CasioEntry dummy = CreateNumberEntry( "ATEntry_SW_Edit_Dummy", "0" );
			IDependencyUtils util = DependencyService.Get<IDependencyUtils>();
			var entryHeight = util.GetEntryHeight( dummy, 100 );
			// A measured height below 42 is raised to 42.
			entryHeight = entryHeight < ENTRY_HEIGHT ? ENTRY_HEIGHT : entryHeight;

			//コントロールを中央に配置する。
			var innerLayout = new RelativeLayout
			{
				HeightRequest = entryHeight,
				Margin = new Thickness( 0, 0, 0, 0 ),
				VerticalOptions = LayoutOptions.Center
			};
			// 18.4 × 3 + 21.2 = 76.4, so the three two-digit boxes and the millisecond box divide
			// the parent width less 83 in exact proportion. With a parent width of 375 that leaves
			// 292: about 70.3 per two-digit box and 81.0 for milliseconds. Adding the 15 left
			// margin and three 16-wide separators, the row ends 20 short of the right edge.
			double areaWidth = 76.4;
			double twoDigitEntryWidthRatio = 18.4 / areaWidth;
			double threeDigitEntryWidthRatio = 21.2 / areaWidth;
			double sideMargin = 83;
			//右にラップ番号を配置するために、左端にひとつマージンをつくる。
			innerLayout.Children.Add( targetTimeHourLayout,
										Constraint.Constant( LEFT_MARGIN ),
										Constraint.Constant( 0 ),
										Constraint.RelativeToParent( ( p ) => { return ( p.Width - sideMargin ) * twoDigitEntryWidthRatio; } ),
										Constraint.RelativeToParent( ( p ) => { return p.Height; } ) );

			// Each later view is placed at the right edge of the one before it through
			// RelativeToView. Views must therefore be added left to right, each after the view it
			// refers to.
			innerLayout.Children.Add( colon,
										Constraint.RelativeToView( targetTimeHourLayout, ( relativeLayout, view ) => {
											return view.X + view.Width;
										} ),
										Constraint.Constant( 0 ),
										Constraint.Constant( 16 ),
										Constraint.RelativeToParent( ( p ) => { return p.Height; } ) );

			innerLayout.Children.Add( targetTimeMinuteLayout,
										Constraint.RelativeToView( colon, ( relativeLayout, view ) => {
											return view.X + view.Width;
										} ),
										Constraint.Constant( 0 ),
										Constraint.RelativeToParent( ( p ) => { return ( p.Width - sideMargin ) * twoDigitEntryWidthRatio; } ),
										Constraint.RelativeToParent( ( p ) => { return p.Height; } ) );

			innerLayout.Children.Add( longSlash,
										Constraint.RelativeToView( targetTimeMinuteLayout, ( relativeLayout, view ) => {
											return view.X + view.Width;
										} ),
										Constraint.Constant( 0 ),
										Constraint.Constant( 16 ),
										Constraint.RelativeToParent( ( p ) => { return p.Height; } ) );

			innerLayout.Children.Add( targetTimeSecondLayout,
										Constraint.RelativeToView( longSlash, ( relativeLayout, view ) => {
											return view.X + view.Width;
										} ),
										Constraint.Constant( 0 ),
										Constraint.RelativeToParent( ( p ) => { return ( p.Width - sideMargin ) * twoDigitEntryWidthRatio; } ),
										Constraint.RelativeToParent( ( p ) => { return p.Height; } ) );

			innerLayout.Children.Add( dot,
										Constraint.RelativeToView( targetTimeSecondLayout, ( relativeLayout, view ) => {
											return view.X + view.Width;
										} ),
										Constraint.Constant( 0 ),
										Constraint.Constant( 16 ),
										Constraint.RelativeToParent( ( p ) => { return p.Height; } ) );

			innerLayout.Children.Add( targetTimeMilliLayout,
										Constraint.RelativeToView( dot, ( relativeLayout, view ) => {
											return view.X + view.Width;
										} ),
										Constraint.Constant( 0 ),
										Constraint.RelativeToParent( ( p ) => { return ( p.Width - sideMargin ) * threeDigitEntryWidthRatio; } ),
										Constraint.RelativeToParent( ( p ) => { return p.Height; } ) );

			// Also stores the layout in mTimeLayout; InitLayout assigns the same value from the
			// return.
			mTimeLayout = innerLayout;
			return innerLayout;
		}

		/// <summary>
		/// entry作成メソッド
		/// </summary>
		/// <param name="automationId"></param>
		/// <param name="text"></param>
		/// <returns></returns>
		private CasioEntry CreateNumberEntry( string automationId, string text )
		{
			CasioEntry entryElement = new CasioEntry {
				FontSize = 26,
				TextColor = App.Model.AppTheme().GetTextColor( CasioEntry.ThemeKey ),
				Margin = new Thickness( 0, 0, 0, 0 ),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				AutomationId = automationId,
				Text = text,
				Keyboard = Keyboard.Numeric,
				NeedInnerPadding = true,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				InnerPadding = new Thickness( VERTICAL_MARGIN, RIGHT_MARGIN, VERTICAL_MARGIN, RIGHT_MARGIN )
			};

			// Every target-time entry and the measuring dummy get the same unfocus and change
			// handlers. Through FindCasioEntry they ignore any sender not held in the known
			// fields, which includes the dummy.
			entryElement.Unfocused += OnNumberEntryUnfocused;
			entryElement.TextChanged += OnNumberEntryChanged;
			return entryElement;
		}
		
		/// <summary>
		/// label作成メソッド
		/// </summary>
		/// <param name="text"></param>
		/// <param name="automationId"></param>
		/// <returns></returns>
		private CasioLabel CreateNumberLabel( String text, String automationId ){
			// Fixed 16-wide separator label at the same font size as the entries.
			CasioLabel entryElement = new CasioLabel {
				WidthRequest = 16,
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				Text = text,
				FontSize = 26,
				AutomationId = automationId,
			};
			return entryElement;
		}

		/// <summary>
		/// entry入力欄作成
		/// </summary>
		/// <param name="entry"></param>
		/// <returns></returns>
		private AbsoluteLayout CreateEntryLayout( CasioEntry entry, int radius )
		{
			var area = new CasioShapeView
			{
				BackgroundColor = App.Model.AppTheme().GetBackgroundColor( AppTheme.COLOR_STOPWATCH_TIME_ENTRY ),
				Margin = new Thickness(0,0,0,0),
				BorderWidth = 0,
				CornerRadius = radius,
				Shape = CasioShapeView.ShapeType.RoundRectangle
			};
			var layout = new AbsoluteLayout();
			// The background shape is added first so that the entry, added second, draws over it.
			// Both fill the layout through size-proportional bounds of 1 by 1.
			layout.Children.Add( area );
			AbsoluteLayout.SetLayoutFlags( area, AbsoluteLayoutFlags.SizeProportional );
			AbsoluteLayout.SetLayoutBounds( area, new Rectangle( 0, 0, 1, 1 ) );
			layout.Children.Add( entry );
			AbsoluteLayout.SetLayoutFlags( entry, AbsoluteLayoutFlags.SizeProportional );
			AbsoluteLayout.SetLayoutBounds( entry, new Rectangle( 0, 0, 1, 1 ) );

			return layout;
		}

		/// <summary>
		/// 渡されたEntryと保存しているフィールドを照合
		/// </summary>
		/// <param name="sender"></param>
		/// <returns></returns>
		private CasioEntry FindCasioEntry( Object sender )
		{
			// Matches by reference and returns null for any other sender, which every handler
			// takes as a cue to do nothing.
			foreach( CasioEntry entry in this.mTargetTimeEntries ){
				if( entry == sender ) return entry;
			}

			if( this.mDistanceEntry == sender ) return this.mDistanceEntry;

			return null;
		}

		/// <summary>
		/// unfoucus時Entryの文字列が空だったら初期表示に戻す（Distance）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnDistanceEntryUnfocused( object sender, FocusEventArgs e )
		{
			CasioEntry entry = FindCasioEntry( sender );
			if( entry == null ) return;

			// An emptied box becomes "0" when focus leaves it; any other text is kept as typed.
			if( entry.Text.Length == 0 ){
				string DEFAULT_STRING_DISTANCE = "0";
				entry.Text = DEFAULT_STRING_DISTANCE;
			}
		}

		/// <summary>
		/// 文字列入力時TextBoxに入力可能な文字列かを検査する（Distance）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnDistanceEntryChanged( object sender, TextChangedEventArgs e )
		{
			CasioEntry entry = FindCasioEntry( sender );
			if( entry == null ) return;

			// Dist表示部分で入力したケースを考慮して、入力した値を数字として TryParse する。
			string textValue = e.NewTextValue;
			double dist = 0;
			// Tries the captured UI culture's number format first.
			var isValidText = DoubleTryParse( textValue, out dist );

			if( !isValidText )
			{
				string convertedStr = null;
				if( textValue.Contains( "." ) )
				{
					// On failure the separator is swapped, so "1.5" is retried as "1,5" and the
					// reverse. Text with neither separator is retried as null, which TryParse
					// rejects.
					convertedStr = textValue.Replace( '.', ',' );
				}
				else if( textValue.Contains( "," ) )
				{
					convertedStr = textValue.Replace( ',', '.' );
				}
				isValidText = DoubleTryParse( convertedStr, out dist );
				if( !isValidText )
				{
					//編集中ではない場合は入力エラー時にテキストボックスを元に戻す。
					if( e.NewTextValue.Length > 0 )
					{
						// An empty box is allowed while editing; any other text that still won't
						// parse reverts to the previous text.
						entry.Text = e.OldTextValue;
					}
					return;
				}
			}

			//小数部分は 3桁までなので、小数点位置から後が3桁を超えたときの対応
			if( textValue.IndexOf( '.' ) < e.NewTextValue.Length - 4 && textValue.IndexOf( ',' ) < e.NewTextValue.Length - 4 ){
				//編集中ではない場合は入力エラー時にテキストボックスを元に戻す。
				if( e.NewTextValue.Length > 0 ){
					// Refuses the edit when the text is longer than three characters and each
					// separator is either absent (IndexOf −1) or followed by more than three
					// characters. "1.234" is kept (1 is not below 5 − 4), "1.2345" reverts (1 <
					// 2), "123" is kept and "1234" reverts (−1 < 0).
					entry.Text = e.OldTextValue;
				}
				return;
			}
		}


		/// <summary>
		/// unfoucus時Entryの文字列が空だったら初期表示に戻す 0埋め(Time)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnNumberEntryUnfocused( object sender, FocusEventArgs e )
		{
			CasioEntry entry = FindCasioEntry( sender );
			if( entry == null ) return;

			int time = 0;
			// Parses with the same integer rules as the change handler.
			var isValidText = IntTryParse( entry.Text, out time );

			if( entry.Text.Length == 0 | isValidText )
			{
				string finalText = PaddingZero( entry ); // ゼロパディング
				// Empty or integer text is normalised by PaddingZero: "" becomes "00", "7" becomes
				// "07" and milliseconds "5" become "005". Text that doesn't parse, such as "--",
				// is left unchanged.
				entry.Text = finalText;
			}
		}

		/// <summary>
		/// 文字列入力時TextBoxに入力可能な文字列かを検査する(Time)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnNumberEntryChanged( object sender, TextChangedEventArgs e )
		{
			CasioEntry entry = FindCasioEntry( sender );
			if( entry == null ) return;
			
			// Milliseconds allow three digits and the other fields two.
			int digit = NUMBER_DIGIT_TWO;
			if( entry == this.mTargetTimeMilliEntry )
			{
				digit = NUMBER_DIGIT_THREE;
			}

			var isOk = CheckNumberEntry( e.NewTextValue, digit, entry );
			if( !isOk ){
				// A refused edit reverts to the previous text, and that write raises this handler
				// again with the old value.
				entry.Text = e.OldTextValue;
				return;
			}

			// 検査OKの場合、数値かどうか
			int value = 0;
			var isValidText = IntTryParse( e.NewTextValue, out value );
			if( isValidText )
			{
				if( entry == this.mTargetTimeHourEntry )
				{
					// The hour, minute and second values are stored as parsed.
					mChangeTargetTimeHours = value;
				}
				else if( entry == this.mTargetTimeMinuteEntry )
				{
					mChangeTargetTimeMinutes = value;
				}
				else if( entry == this.mTargetTimeSecondEntry )
				{
					mChangeTargetTimeSeconds = value;
				}
				else if( entry == this.mTargetTimeMilliEntry )
				{
					// 2桁でも3桁分のmillisに相当させます
					var millis = e.NewTextValue;
					if( millis.Length == 1 )
					{
						// Digits typed so far count as the leading digits of the milliseconds: "5"
						// gives 500, "12" gives 120 and "123" gives 123.
						value = value * 100;
					}
					else if( millis.Length == 2 )
					{
						value = value * 10;
					}
					mChangeTargetTimeMillis = value;
				}
			}
		}

		/// <summary>
		/// TryParse from String to int
		/// </summary>
		/// <param name="aText"></param>
		/// <param name="aValue"></param>
		/// <returns></returns>
		private static bool IntTryParse(string aText, out int aValue)
		{
			// Integer style allows leading and trailing white space and a leading sign, read with
			// the captured UI culture.
			return int.TryParse(aText, NumberStyles.Integer, CULTUREINFO, out aValue);
		}

		/// <summary>
		/// TryParse from string to double
		/// </summary>
		/// <param name="aText"></param>
		/// <param name="aValue"></param>
		/// <returns></returns>
		private static bool DoubleTryParse(string aText, out double aValue)
		{
			// Float style accepts a sign, a decimal point in the captured culture's form and an
			// exponent, but no group separators. Whether '.' or ',' parses first therefore depends
			// on that culture.
			return double.TryParse(aText, NumberStyles.Float, CULTUREINFO, out aValue);
		}

		/// <summary>
		/// 入力された文字列が設定可能な時刻かを検査する
		/// ダイヤル入力時のようなチェックをする
		/// Hour : 2桁、Minute : 2桁、Second : 2桁、Millis : 3桁
		/// </summary>
		/// <param name="text"></param>
		/// <param name="digit"></param>
		/// <param name="entry"></param>
		/// <returns></returns>
		private bool CheckNumberEntry( string text, int digit, CasioEntry entry )
		{
			// Empty text passes so a field can be cleared while typing.
			if( text == null || text.Length == 0 ) return true;// －とか0.0の状態に
			// The dash placeholders pass unchanged.
			if( text == INVALID_ENTRY_TWO_DIGIT || text == INVALID_ENTRY_THREE_DIGIT ) return true;

			var value = 0;
			var isValidText = IntTryParse( text, out value );
			if( !isValidText ) return false;

			// Length is checked after parsing, so "123" in an hour field fails here even though it
			// parses.
			if( text.Length > digit ) return false;

			// Upper limits per field are 23 for the hour, 59 for minute and second and 999 for
			// milliseconds, so "24" in the hour field is refused. An entry matching none of these
			// fields passes.
			if( entry == this.mTargetTimeHourEntry )
			{
				if( value > 23 )
				{
					return false;
				}
			}
			else if( entry == this.mTargetTimeMinuteEntry || entry == this.mTargetTimeSecondEntry )
			{
				if( value > 59 )
				{
					return false;
				}
			}
			else if( entry == this.mTargetTimeMilliEntry && value > 999 ){
				return false;
			}
			return true;
		}
		/// <summary>
		/// LapTimeViewListでチェックマークがオンオフされたかにに応じて、削除ボタン用フッターを表示
		/// 若干手書きだがブリンク描写を実現する。
		/// アニメーション指定を切り替えてブリンクの表示を制御
		/// レイアウトを取り直して、リストビューの大きさ、描写位置を調節する
		/// </summary>
		private void SendButtonIfNeed()
		{
			// Scans the whole list, so the footer stays up while any row is checked.
			bool checkOn = false;
			// 更新用のlistを作成
			List<LapTimeData> contents = (List< LapTimeData>)mViewList.ItemsSource;
			foreach(LapTimeData item in contents )
			{
				if( item.Checked)
				{
					checkOn = true;
				}
			}
			if( checkOn )
			{
				ShowFooterAnimation( true );
				var screenHeight = App.Model.Navigation.ContentsArea.Height;
				AbsoluteLayout.SetLayoutFlags( mViewList, AbsoluteLayoutFlags.WidthProportional );
				// With the footer up the list also gives up the footer's 60, so a content height
				// of 600 gives 250 instead of 310. The top stays at 235.
				AbsoluteLayout.SetLayoutBounds( mViewList, new Rectangle( 0, 235, 1, screenHeight - 230 -48-DELETE_BUTTON_HEIGHT - 12 ) );
			}
			else
			{
				HideFooterAnimation( true );
				var screenHeight = App.Model.Navigation.ContentsArea.Height;
				AbsoluteLayout.SetLayoutFlags( mViewList, AbsoluteLayoutFlags.WidthProportional );
				// With no row checked the list returns to the height InitLayout gave it.
				AbsoluteLayout.SetLayoutBounds( mViewList, new Rectangle( 0, 235, 1, screenHeight - 230 - 48 - 12 ) );
			}
		}
		/// <summary>
		/// 2桁、3桁の場合ゼロ埋め作業
		/// </summary>
		/// <param name="entry"></param>
		/// <returns></returns>
		private string PaddingZero( CasioEntry entry )
		{
			var value = 0;
			var isValidText = false; 
			int digit = 2;

			// Only the millisecond field pads to three; any other entry pads to two.
			if( entry == this.mTargetTimeHourEntry )
			{
				isValidText = IntTryParse( entry.Text, out value );
			}
			else if( entry == this.mTargetTimeMinuteEntry )
			{
				isValidText = IntTryParse( entry.Text, out value );
			}
			else if( entry == this.mTargetTimeSecondEntry )
			{
				isValidText = IntTryParse( entry.Text, out value );
			}
			else if( entry == this.mTargetTimeMilliEntry )
			{
				isValidText = IntTryParse( entry.Text, out value );
				digit = 3;
			}

			// Unparseable text becomes "0" before padding, so "" gives "00" or "000". PadLeft
			// never shortens, so a longer value is returned whole.
			string text = isValidText ? value.ToString() : "0";
			return text.PadLeft( digit, '0' );
		}
		/// <summary>
		/// ナビゲーションバーを初期化
		/// </summary>
		protected void InitNavigationBar()
		{
			// 「編集」のタイトルラベル作成
			var titleLabel = new CasioLabel {
				Text = Resx.AppResources.edit,
				DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
				AutomationId = "ATLabel_SW_Edit_NavigationCenter",
				FontSize = 16,
				Margin = new Thickness( 0, 0, 15, 0 )
			};
			// The centre title shows the edit caption.
			NavigationBar.PushTitleView( titleLabel );

			// 「完了」ボタン用のlayout作製
			var rightNavButtonLayout = new CasioCompoundControl {
				AutomationId = "ATButton_SW_Edit_NavigationRight",
				Margin = new Thickness( 0, 0, LEFT_MARGIN, 0 ),
				Children = {												// ボタンにラベルを表示
					new CasioLabel {
						AutomationId = "ATLabel_SW_Edit_NavigationRight",
						DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
						Text = Resx.AppResources.done,
						FontSize = IMAGE_VERTICAL_MARGIN,
						TextColor = Color.White
					}
				}
			};
			// The done button commits every edit to the log.
			rightNavButtonLayout.Clicked += FinishButton_Clicked;
			NavigationBar.PushRightView( rightNavButtonLayout );

			
			// 「取り消し」ボタン用のlayout作製
			var leftNavButtonLayout = new CasioCompoundControl {
				AutomationId = "ATButton_SW_Edit_NavigationLeft",
				Margin = new Thickness( LEFT_MARGIN, 0, 0, 0 ),
				Children = {												// ボタンにラベルを表示
					new CasioLabel {
						AutomationId = "ATLabel_SW_Edit_NavigationLeft",
						DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
						Text = Resx.AppResources.cancel,
						FontSize = 13,
						TextColor = Color.White
					}
				}
			};
			// The cancel button leaves without saving.
			leftNavButtonLayout.Clicked += CancelButton_Clicked;
			NavigationBar.PushLeftView( leftNavButtonLayout );
		}


		/// <summary>
		/// Finishボタンクリックイベント
		/// チェックマークがしてされているLapTimeを削除してから戻り値としてわたす
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FinishButton_Clicked( object sender, EventArgs e )
		{
			//SplitTimeを書き換え
			if( mUpdateData != null ){

				// 元データの保存されている先に保存
				if( App.Model.IsDemoMode ){
					// Pending splits exist only after a delete. They go to the same list
					// MakeLapTimeData read, chosen by the same demo-mode rule.
					if( mStopwatchLog.SplitTimeListForDemoMode != null ){
						mStopwatchLog.SplitTimeListForDemoMode = mUpdateData;
					}else{
						mStopwatchLog.SplitTimeList = mUpdateData;
					}
				}else{
					mStopwatchLog.SplitTimeList = mUpdateData;
				}
			}

			// タイトル設定
			mStopwatchLog.Title = mTitleEntry.Text;

			// 距離設定
			// Dist表示部分で入力したケースを考慮して、入力した値を数字として TryParse する。
			double fromString = -1;
			// The distance uses the same parse-then-swap-separator steps as
			// OnDistanceEntryChanged.
			bool isParsed = DoubleTryParse( mDistanceEntry.Text, out fromString );
			if( !isParsed )
			{
				string inputText = null;
				if( mDistanceEntry.Text.Contains( "." ) )
				{
					inputText = mDistanceEntry.Text.Replace( '.', ',' );
				}
				else if( mDistanceEntry.Text.Contains( "," ) )
				{
					inputText = mDistanceEntry.Text.Replace( ',', '.' );
				}
				isParsed = DoubleTryParse( inputText, out fromString );
			}
			// A failed TryParse leaves 0 in its out value, so text that fails both attempts stores
			// a distance of 0. Only a parsed negative number leaves the old distance in place.
			if( fromString >= 0 ){
				mStopwatchLog.Distance = fromString;
			}


			int hourfromString = -1;
			// int.TryParse writes 0 on failure, so "--" or empty text becomes 0 here. These calls
			// use the current culture rather than IntTryParse.
			int.TryParse( mTargetTimeHourEntry.Text, out hourfromString );

			int minutefromString = -1;
			int.TryParse( mTargetTimeMinuteEntry.Text, out minutefromString );

			int secondfromString = -1;
			int.TryParse( mTargetTimeSecondEntry.Text, out secondfromString );

			int millifromString = -1;
			int.TryParse( mTargetTimeMilliEntry.Text, out millifromString );

			if( hourfromString >= 0 && minutefromString >= 0 && secondfromString >= 0 && millifromString >= 0 ){
				// Days are 0 and the millisecond text counts whole milliseconds, so "01", "30",
				// "00" and "500" give 1 h 30 min 0.5 s.
				TimeSpan targetTime = new TimeSpan( 0, hourfromString, minutefromString, secondfromString, millifromString );
				mStopwatchLog.TargetTime = targetTime;
			}
			
			// 編集情報を永続化
			AppSettings appSettings = AppSettings.Instance;
			// Persists the edited log through the settings singleton, then leaves the page.
			appSettings.UpdateStopWatchLog( mStopwatchLog );

			this.Navigation.Pop();
		}


		/// <summary>
		/// Cancelボタンクリックイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CancelButton_Clicked( object sender, EventArgs e )
		{
			// Leaves without writing anything. Title, distance, target time and deletions exist
			// only in the page's own entries and lists.
			this.Navigation.Pop();
		}

		
		/// <summary>
		/// 削除ボタンクリックイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DeleteButton_Clicked( object sender, EventArgs e )
		{
			// チェックが入っているデータは削除するが、チェックが入っているデータは集計してチェックが入っていないデータに集計させる
			//　検索方法はそっちのほうが楽

			for( int i = 0 ; i < mViewContent.Count ; i++ ){
				LapTimeData data = mViewContent[i];
				if( data.Checked ){
					//最後のデータでなければ次の要素に集計させる
					if( i!= (mViewContent.Count-1 )){
						LapTimeData nextdata = mViewContent[i + 1];
						// A checked lap's time is added to the next lap before removal, so the
						// following split times stay the same. Runs of checked laps carry forward:
						// with laps 1:00, 1:30, 1:30 and 2:00 and the second and third checked,
						// the fourth becomes 5:00. A checked last lap has no successor, so its
						// time is dropped and the total shrinks.
						nextdata.LapTime = nextdata.LapTime + data.LapTime;
					}
				}
			}

			// チェックが入っているSplitTimeを削除
			mViewContent.RemoveAll( item => item.Checked );

			// 残っているLap TimeのNoを作り直し
			for( int i = 0 ; i < mViewContent.Count ; i++ )
			{
				LapTimeData data = mViewContent[i];
				// The remaining laps are renumbered from 001 in list order.
				data.LapNo = CreateLapNo( i + 1 );
			}

			// 更新
			mViewList.BeginRefresh();
			// List<T> raises no collection-change events, so the source is cleared and set again
			// to make the list rebuild its rows with the new numbers and times.
			mViewList.ItemsSource = null;
			mViewList.ItemsSource = mViewContent;
			mViewList.EndRefresh();
			// Every checked row is gone, so the footer is hidden. The pending splits are then
			// rebuilt from the remaining laps and held until the done button.
			HideFooterAnimation( true );

			// 戻り値用
			mUpdateData = MakeSplitTimeList( mViewContent );
		}

		/// <summary>
		/// リストからチェックがついているデータを削除した、新たなリストを作成し、
		/// 表示しているデータに上書きする
		/// </summary>
		/// <param name="list"></param>
		/// <returns></returns>
		private List<TimeSpan> MakeSplitTimeList( List<LapTimeData> list )
		{
			List<TimeSpan> data = new List<TimeSpan>();

			// 再作成
			for( int i = 0 ; i < list.Count ; i++ )
			{

				if( i == 0 )	//先頭データ
				{
					data.Add( list[i].LapTime );
				}
				else //2番目以降
				{
					// A running sum of lap times turns laps back into cumulative splits: laps 1:00
					// and 5:00 give splits 1:00 and 6:00. An empty list gives an empty split list.
					data.Add( data[i - 1] + list[i].LapTime );
				}
			}
			return data;
		}

		/// <summary>
		/// Footer表示アニメーション起動
		/// FooterControlの移動
		/// </summary>
		/// <param name="aAnimation">animationを使うかどうか</param>
		private void ShowFooterAnimation( bool aAnimation )
		{
			if( aAnimation )
			{
				double finalYPos = 0;
				// Animates over 200 toward translation 0.
				ShowFooterAnimation( mFooterControl, 200, finalYPos );
			}	
			else
			{
				// Without animation the footer jumps straight to translation 0 and is marked
				// visible.
				mFooterControl.TranslationY = 0;
				mFooterVisible = true;
			}	
		}
		
		/// <summary>
		/// Footer表示アニメーション起動
		/// </summary>
		/// <param name="aFooter">Footerビュー</param>
		/// <param name="aAnimLength">アニメーション時間</param>
		/// <param name="aFinalYPos">下方向への移動量</param>
		private void ShowFooterAnimation( View aFooter, uint aAnimLength, double aFinalYPos )
		{
			// Returns at once when the footer is already visible; the flag is set before the
			// animation starts.
			if( mFooterVisible )
			{
				return;
			}

			mFooterVisible = true;

			// 既にアニメーションが動作中であればそれを停止する
			if( mFooterAnimationName != null )
			{
				// Any running footer animation is stopped before a new one starts.
				AbortAnimation( mFooterAnimationName );
			}
			
			double startX = ( aFooter.TranslationX );
			double startY = ( aFooter.TranslationY );

			Action<double> update = (double v) =>
			{
				// The update scales the translation present at the start by the animated factor. A
				// factor of 1 leaves the footer where it was and 0 brings it to rest at
				// translation 0, so a footer hidden at 60 slides up from 60 to 0.
				aFooter.TranslationX = v * startX;
				aFooter.TranslationY = v * startY;
			};

			mFooterAnimations = new Animation();
			CasioAnimUtils.AddAnimation( mFooterAnimations, update, aAnimLength, 0, aAnimLength, 1, 0, Easing.CubicOut );

			// The finish callback clears the stored name, so a later show or hide aborts only an
			// animation that is still running.
			mFooterAnimationName = StartAnimation( mFooterAnimations, aAnimLength, null, () =>
			{
				mFooterAnimationName = null;
			} );
		}
		
		/// <summary>
		/// Footer非表示アニメーション起動
		/// </summary>
		/// <param name="aAnimation">Animationを使用するか</param>
		private void HideFooterAnimation( bool aAnimation )
		{
			if( aAnimation )
			{
				// 2017/10/31 Footerアニメーションを下にスライドさせる
				double finalYPos = DELETE_BUTTON_HEIGHT;
				// Animates over 200 toward a translation of 60, the footer's own height.
				HideFooterAnimation( mFooterControl, 200, finalYPos );
			}
			else
			{
				// 2017/10/31 Footerアニメーションを下にスライドさせる
				mFooterControl.TranslationY = DELETE_BUTTON_HEIGHT;
				// Without animation the footer jumps to translation 60 and is marked hidden.
				mFooterVisible = false;
			}
		}

		/// <summary>
		/// Footer非表示アニメーション起動
		/// </summary>
		/// <param name="aFooter">アニメーションさせるFootet</param>
		/// <param name="aAnimLength">アニメーション時間</param>
		/// <param name="aFinalYPos">Footerのy画位置</param>
		private void HideFooterAnimation( View aFooter, uint aAnimLength, double aFinalYPos )
		{
			// Returns at once when the footer is already hidden.
			if( !mFooterVisible )
			{
				return;
			}

			mFooterVisible = false;

			// 既にアニメーションが動作中であればそれを停止する
			if( mFooterAnimationName != null )
			{
				AbortAnimation( mFooterAnimationName );
			}

			Action<double> update = (double v) =>
			{
				// A factor of 0 leaves the footer at translation 0, and 1 puts it aFinalYPos
				// lower: 60 here, wholly below its bottom-pinned slot.
				aFooter.TranslationY = v * aFinalYPos;
			};
			
			mFooterAnimations = new Animation();
			CasioAnimUtils.AddAnimation( mFooterAnimations, update, aAnimLength, 0, aAnimLength, 0, 1, Easing.CubicIn );

			// As with showing, the finish callback clears the stored name.
			mFooterAnimationName = StartAnimation( mFooterAnimations, aAnimLength, null, () =>
			{
				mFooterAnimationName = null;
			} );
		}
		/// <summary>
		/// Animation中断（例外）処理
		/// </summary>
		/// <param name="name">取り消し対象</param>
		protected override void OnAnimationAborted( string name )
		{
			base.OnAnimationAborted( name );
			// フッター表示アニメーションの場合は、最終状態を適用
			// 2017/10/31 Footerアニメーションを下にスライドさせる
			if( name == mFooterAnimationName ){
				// Applies the end state that matches mFooterVisible, so an interrupted slide never
				// leaves the footer half shown.
				mFooterControl.TranslationY = mFooterVisible ? 0 : DELETE_BUTTON_HEIGHT;
			}
		}
	}
}
