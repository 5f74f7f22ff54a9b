/*
 * Shows one account as a list row, with the account name on the left, a toggle switch on the right
 * and a separator line along the bottom. The cell holds the bindable values and hands them to a
 * private ListItemView, which owns the actual controls. When the binding context changes, the cell
 * copies every value into that view and lays it out using the static container size. After that,
 * only changes to the toggled and switch-enabled values are pushed across one at a time. When the
 * user flips the switch, the new state is written back into the cell's two-way IsToggled property.
 */
using System.Globalization;
using CasioEventLogger;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    internal class ScheduleTimerAccountCheckedCell : ViewCell
    {
        #region values
        private ListItemView mContent;
        #endregion

        #region Bindable Properies

        /// <summary>
        /// RecordNumber has no effect on the layout; it is only used to build the AutomationIds of
        /// the row, the switch and the label.
        /// </summary>
        internal static readonly BindableProperty RecordNumberProperty =
            BindableProperty.Create("RecordNumber", typeof(int), typeof(ScheduleTimerAccountCheckedCell), default(int), BindingMode.TwoWay);

        /// <summary>
        /// RecordNumber
        /// </summary>
        internal int RecordNumber
        {
            get { return (int)GetValue(RecordNumberProperty); }
            set { SetValue(RecordNumberProperty, value); }
        }


        internal static readonly BindableProperty AccountIDProperty =
            BindableProperty.Create("AccountID", typeof(string), typeof(ScheduleTimerAccountCheckedCell), string.Empty, BindingMode.TwoWay);

        /// <summary>
        /// AccountId
        /// </summary>
        internal string AccountID
        {
            get { return (string)GetValue(AccountIDProperty); }
            set { SetValue(AccountIDProperty, value); }
        }


        internal static readonly BindableProperty AccountNameProperty =
            BindableProperty.Create("AccountName", typeof(string), typeof(ScheduleTimerAccountCheckedCell), string.Empty, BindingMode.TwoWay);

        internal string AccountName
        {
            get { return (string)GetValue(AccountNameProperty); }
            set { SetValue(AccountNameProperty, value); }
        }



        internal static readonly BindableProperty IsLastCellProperty =
            BindableProperty.Create("IsLastCell", typeof(bool), typeof(ScheduleTimerAccountCheckedCell), false, BindingMode.TwoWay);

        internal bool IsLastCell
        {
            get { return (bool)GetValue(IsLastCellProperty); }
            set { SetValue(IsLastCellProperty, value); }
        }
        

        /// <summary>
        /// The registered name is "IsToggledProperty", not "IsToggled", and OnPropertyChanged
        /// matches on exactly this string, so both must be renamed together.
        /// </summary>
        internal static readonly BindableProperty IsToggledProperty =
            BindableProperty.Create("IsToggledProperty", typeof(bool), typeof(ScheduleTimerAccountCheckedCell), false, BindingMode.TwoWay);

        internal bool IsToggled
        {
            get { return (bool)GetValue(IsToggledProperty); }
            set { SetValue(IsToggledProperty, value); }
        }


        /// <summary>
        /// Defaults to true, so the switch is usable unless a binding sets this to false; as with
        /// IsToggled, OnPropertyChanged matches the registered string "IsEnabledSwitchProperty".
        /// </summary>
        internal static readonly BindableProperty IsEnabledSwitchProperty =
            BindableProperty.Create("IsEnabledSwitchProperty", typeof(bool), typeof(ScheduleTimerAccountCheckedCell), true, BindingMode.TwoWay);

        internal bool IsEnabledSwitch
        {
            get { return (bool)GetValue(IsEnabledSwitchProperty); }
            set { SetValue(IsEnabledSwitchProperty, value); }
        }

        #endregion

        #region instance method
        /// <summary>
        /// セルに表示する筐体画像や背景画像の大きさを決定する.
        /// </summary>
        internal static double ContainerWidth { private get; set; } = 0.0;

        /// <summary>
        /// セルに表示する筐体画像や背景画像の大きさを決定する.
        /// </summary>
        internal static double ContainerHeight { private get; set; } = 0.0;

        /// <summary>
        /// return cell height
        /// </summary>
        /// <returns></returns>
        internal static double GetHeight()
        {
            // Relayout also uses this value to put the separator on the bottom edge, so changing
            // it moves the separator as well as the row height.
            return 43; // sdk=38+space=5
        }
        #endregion

        /// <summary>
        /// The back-reference must be set here, because the switch's Toggled handler in
        /// ListItemView writes straight into this cell through it.
        /// </summary>
        public ScheduleTimerAccountCheckedCell()
        {
            this.mContent = new ListItemView();
            this.mContent.ViewCell = this;
            this.View = mContent;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Ids are assigned only while still null, so a later binding change with another
            // RecordNumber keeps the first ones; for example, a cell first bound with RecordNumber
            // 3 stays "ATList_View3".
            if (mContent.AutomationId == null)
                mContent.AutomationId = string.Format("ATList_View{0}", RecordNumber);
            if (mContent.Switch.AutomationId == null)
                mContent.Switch.AutomationId = string.Format("ATList_Switch{0}", RecordNumber);
            if (mContent.AccountNameLabel.AutomationId == null)
                mContent.AccountNameLabel.AutomationId = string.Format("ATList_Name{0}", RecordNumber);

            // These copies must come before Relayout, which sets the label text from AccountName
            // and picks the visible separator from IsLastCell; the IsLastCell setter itself
            // changes no control.
            mContent.AccountName = AccountName;
            mContent.IsLastCell = IsLastCell;
            mContent.IsToggled = IsToggled;
            mContent.IsEnabledSwitch = IsEnabledSwitch;
            // ContainerWidth and ContainerHeight are static and start at 0.0, so they have to be
            // set before any cell is bound, because every cell lays out with the same values.
            mContent.Relayout(ContainerWidth, ContainerHeight);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            
            // Only the switch state follows later property changes; a new AccountName or
            // IsLastCell reaches the view only on the next binding context change.
            if (propertyName == "IsEnabledSwitchProperty")
            {
                mContent.IsEnabledSwitch = IsEnabledSwitch;
            }
            else if (propertyName == "IsToggledProperty")
            {
                mContent.IsToggled = IsToggled;
            }
        }

        /// <summary>
        /// An AbsoluteLayout holding the name label, the switch and two separators; each setter
        /// stores its value in a field and then updates the matching control if that control
        /// exists.
        /// </summary>
        private class ListItemView : AbsoluteLayout
        {
            private static readonly CultureInfo CULTUREINFO_US = new CultureInfo("en-US");

            private static readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();

            #region values
            private CasioLabel mAccountNameLabel;
            private CasioSeparator mSeparatorShort, mSeparatorLong;
            private CasioSwitchCompat mAccountSwitch;

            private int mRecordNumber;
            private string mAccountName = string.Empty;
            private bool mIsLastCell;
            private bool mIsEnabledSwitch = true;
            private bool mIsToggled;

            private ScheduleTimerAccountCheckedCell mViewCell;
            internal ScheduleTimerAccountCheckedCell ViewCell
            {
                get { return mViewCell; }
                set { this.mViewCell = value; }
            }
            internal CasioSwitchCompat Switch
            {
                get { return mAccountSwitch; }
            }
            internal CasioLabel AccountNameLabel
            {
                get { return mAccountNameLabel; }
            }
            internal string AccountName
            {
                get { return mAccountName; }
                set
                {
                    mAccountName = value;
                    if (mAccountNameLabel != null) { mAccountNameLabel.Text = value; }
                }
            }
            internal bool IsLastCell
            {
                get { return mIsLastCell; }
                set { mIsLastCell = value; }
            }
            internal bool IsToggled
            {
                get { return mIsToggled; }
                set
                {
                    mIsToggled = value;
                    if (mAccountSwitch != null) { mAccountSwitch.IsToggled = value; }
                }
            }
            internal bool IsEnabledSwitch
            {
                get { return mIsEnabledSwitch; }
                set
                {
                    mIsEnabledSwitch = value;
                    if (mAccountSwitch != null)
                    {
                        // A disabled switch is drawn at half opacity and an enabled one at full
                        // opacity, besides being made non-interactive.
                        mAccountSwitch.Opacity = mIsEnabledSwitch ? 1.0 : 0.5;
                        mAccountSwitch.IsEnabled = value;
                    }
                }
            }
            #endregion

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public ListItemView()
            {
                CasioTheme lTheme = App.Model.AppTheme();

                this.mAccountNameLabel = new CasioLabel() { Style = SettingsStyle.SettingRadioLabelStyle(), TextColor = Color.White };
                
                this.mAccountSwitch = new CasioSwitchCompat()
                {
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(5, 0, 15, 0),
                    TrackOnColor = lTheme.GetBackgroundColor(CasioSwitch.ThemeKeyTrackOnKey),
                    TrackOffColor = lTheme.GetBackgroundColor(CasioSwitch.ThemeKeyTrackOffKey),
                    TrackImageSource = lTheme.GetImageString(AppTheme.IMAGE_SWITCH_TRACK),
                    ThumbImageSource = lTheme.GetImageString(AppTheme.IMAGE_SWITCH_THUMB)
                };
                // The local field is updated before the cell's property. Setting the cell's
                // IsToggled triggers OnPropertyChanged, which writes the same value back to the
                // switch; because the value is unchanged, the bindable property raises no further
                // change and the loop stops there.
                this.mAccountSwitch.Toggled += (object s, ToggledEventArgs e) =>
                {
                    this.mIsToggled = e.Value;
                    this.mViewCell.IsToggled = this.mIsToggled;
                };

                this.mSeparatorShort = new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() };
                // Unlike the short separator, the long one gets no style, so its look and
                // HeightRequest come from CasioSeparator's defaults.
                this.mSeparatorLong = new CasioSeparator();

                this.BackgroundColor = lTheme.GetBackgroundColor(AppTheme.COLOR_CELL);

                // Both separators are placed at the same position, and Relayout makes exactly one
                // of them visible.
                base.Children.Add(this.mAccountNameLabel);
                base.Children.Add(this.mAccountSwitch);
                base.Children.Add(this.mSeparatorShort);
                base.Children.Add(this.mSeparatorLong);
            }

            /// <summary>
            /// WatchCell の表示サイズを調整する.
            /// </summary>
            /// <param name="aWidth">表示サイズ 幅</param>
            /// <param name="aHeight">表示サイズ 高さ</param>
            /// <returns>セルの高さを返す</returns>
            internal double Relayout(double aWidth, double aHeight)
            {
                // This is the fixed cell height, and it is also the return value, whatever aHeight
                // is.
                double lCell = ScheduleTimerAccountCheckedCell.GetHeight();

                // Label
                this.mAccountNameLabel.Text = this.AccountName;
                // 75 points are kept clear on the right for the switch; for example, a width of
                // 375 leaves a 300-point label at x=0, centred vertically by the 0.5 proportional
                // Y.
                var w = aWidth - (15 + 60);
                AbsoluteLayout.SetLayoutFlags(this.mAccountNameLabel, AbsoluteLayoutFlags.YProportional);
                AbsoluteLayout.SetLayoutBounds(this.mAccountNameLabel, new Rectangle(0, 0.5, w, AutoSize));

                // With proportional position (1, 0.5), the switch's right edge sits on the cell's
                // right edge and the switch is centred vertically; its 15-point right margin gives
                // the gap.
                AbsoluteLayout.SetLayoutFlags(this.mAccountSwitch, AbsoluteLayoutFlags.PositionProportional);
                AbsoluteLayout.SetLayoutBounds(this.mAccountSwitch, new Rectangle(1, 0.5, AutoSize, AutoSize));

                // The separator's top is placed at cell height minus separator height, so it sits
                // flush on the bottom; for example, a HeightRequest of 1 gives y = 43 - 1 = 42.
                // The short separator's height is used for both lines.
                var y = ScheduleTimerAccountCheckedCell.GetHeight() - mSeparatorShort.HeightRequest;
                // The last row shows the long separator and every other row shows the short one.
                // Both span the full width, so they differ only in styling.
                this.mSeparatorShort.IsVisible = !this.IsLastCell;
                AbsoluteLayout.SetLayoutFlags(this.mSeparatorShort, AbsoluteLayoutFlags.WidthProportional);
                AbsoluteLayout.SetLayoutBounds(this.mSeparatorShort, new Rectangle(0, y, 1, this.mSeparatorShort.HeightRequest));

                this.mSeparatorLong.IsVisible = this.IsLastCell;
                AbsoluteLayout.SetLayoutFlags(this.mSeparatorLong, AbsoluteLayoutFlags.WidthProportional);
                AbsoluteLayout.SetLayoutBounds(this.mSeparatorLong, new Rectangle(0, y, 1, this.mSeparatorLong.HeightRequest));

                return lCell;
            }
        }

    }

}
