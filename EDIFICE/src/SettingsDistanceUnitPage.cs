/*
 * Lets the user pick kilometres or miles as the distance unit for the current watch. Each time the
 * page starts appearing it rebuilds its content: a description label and a radio group with one
 * checkbox container per unit. The stored unit is read for the connected watch, or for the last
 * connected watch when none is connected. Unknown values fall back to kilometres, and the matching
 * radio is preselected. On selection, the radio index is mapped back to a unit through the
 * parallel arrays, and the unit is saved only if it differs from the current one.
 */
using System;
using CASIO_Lib;

namespace EDIFICE
{
    using CASIO_UI_Kit;
    using EDIFICE.Resx;
    using Xamarin.Forms;

    public class SettingsDistanceUnitPage : GshockAppPage
    {
        /// <summary>
        /// Parallel to DISTANCE_UNIT_CAPTIONS and RADIOGROUP_INDEXES, so entry i of each describes
        /// the same unit.
        /// </summary>
        private readonly AppSettings.DistanceUnit[] DISTANCE_UNIT_VALUES = { AppSettings.DistanceUnit.Km, AppSettings.DistanceUnit.Mile };
        private readonly string[] DISTANCE_UNIT_CAPTIONS = { AppResources.km, AppResources.mi };
        /// <summary>
        /// 1 and 3 match the child positions of the Km and Mile checkbox containers in mRadioGroup;
        /// separators sit at positions 0, 2 and 4.
        /// </summary>
        private readonly int[] RADIOGROUP_INDEXES = { 1, 3 };
        private CasioRadioGroupContainer mRadioGroup = null;

        /// <summary>
        /// mSelectDistanceUnit holds the unit currently stored. mChangeDistanceUnit holds the unit
        /// just picked and is compared against it before saving.
        /// </summary>
        AppSettings.DistanceUnit mSelectDistanceUnit, mChangeDistanceUnit;

        protected override string ScreenNameForAnalytics
        {
            get
            {
                return ScreenNameResources.unit_setting;
            }
        }

        public SettingsDistanceUnitPage()
        {
            Title = AppResources.unit_setting;
        }

        /// <summary>
        /// The layout is built here, so every appearance reflects the setting stored for whichever
        /// watch is current.
        /// </summary>
        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();
            CasioTheme appTheme = App.Model.AppTheme();

            var captionLabel = new CasioLabel
            {
                AutomationId = "ATLabel_Description", //自動テスト用に追加
                Style = SettingsStyle.DescriptionTextStyle(),
                Text = AppResources.units_for_distance_setting,
                Margin = new Thickness(15, 45, 15, 30)
            };
            AbsoluteLayout.SetLayoutFlags(captionLabel, AbsoluteLayoutFlags.PositionProportional);
            // The label is pinned to the top-left at its natural size, and its margin provides the
            // spacing around it.
            AbsoluteLayout.SetLayoutBounds(captionLabel, new Rectangle(0, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var imgChecked = new CasioImage() { Style = SettingsStyle.SettingRadioImageStyle() };
            AbsoluteLayout.SetLayoutFlags(imgChecked, AbsoluteLayoutFlags.PositionProportional);
            // Proportional position (1, 0.5) puts the radio image at the right edge, centred
            // vertically in its row.
            AbsoluteLayout.SetLayoutBounds(imgChecked, new Rectangle(1, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var labelKm = new CasioLabel
            {
                AutomationId = "ATLabel_Km", //自動テスト用に追加
                Style = SettingsStyle.SettingRadioLabelStyle(),
                Text = DISTANCE_UNIT_CAPTIONS[0]
            };
            // Proportional position (0, 0.5) puts the caption at the left edge, centred vertically
            // opposite the image.
            AbsoluteLayout.SetLayoutBounds(labelKm, new Rectangle(0, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(labelKm, AbsoluteLayoutFlags.PositionProportional);

            var imgChecked2 = new CasioImage() { Style = SettingsStyle.SettingRadioImageStyle() };
            AbsoluteLayout.SetLayoutFlags(imgChecked2, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(imgChecked2, new Rectangle(1, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            var labelMile = new CasioLabel
            {
                AutomationId = "ATLabel_Mile", //自動テスト用に追加
                Style = SettingsStyle.SettingRadioLabelStyle(),
                Text = DISTANCE_UNIT_CAPTIONS[1]
            };
            AbsoluteLayout.SetLayoutBounds(labelMile, new Rectangle(0, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(labelMile, AbsoluteLayoutFlags.PositionProportional);

            var parentContainer = this;
            mRadioGroup = new CasioRadioGroupContainer { Orientation = StackOrientation.Vertical, Margin = new Thickness(0, 0, 0, 0), Spacing = 0, BackgroundColor = appTheme.GetBackgroundColor(AppTheme.COLOR_CELL) }
            .AddLayout(new CasioSeparator())
            .AddLayout(
                        new CasioCheckboxContainer
                        {
                            AutomationId = "ATCheckbox_Km", //自動テスト用に追加
                            Style = SettingsStyle.SettingRadioContainerStyle(appTheme),
                            CheckedSource = App.Model.AppTheme().GetImageString(AppTheme.IMAGE_CELL_CHECK),
                            UncheckedSource = "sheen_radiobutton_sh1",
                            CheckboxImage = imgChecked
                        }
                        .AddLayout(imgChecked)
                        .AddLayout(labelKm)
            )
            .AddLayout(new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() })
            .AddLayout(
                        new CasioCheckboxContainer
                        {
                            AutomationId = "ATCheckbox_Mile", //自動テスト用に追加
                            Style = SettingsStyle.SettingRadioContainerStyle(appTheme),
                            CheckedSource = App.Model.AppTheme().GetImageString(AppTheme.IMAGE_CELL_CHECK),
                            UncheckedSource = "sheen_radiobutton_sh1",
                            CheckboxImage = imgChecked2
                        }
                        .AddLayout(imgChecked2)
                        .AddLayout(labelMile)
            )
            .AddLayout(new CasioSeparator());
            // Width is proportional and set to 1, so the group spans the full width; its height
            // follows its content.
            AbsoluteLayout.SetLayoutFlags(mRadioGroup, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(mRadioGroup, new Rectangle(0, 0, 1, AbsoluteLayout.AutoSize));

            //RadioContainer内のラジオボタンが選択された場合の挙動
            mRadioGroup.OnSelected += (s, e) =>
                {
                    int no = mRadioGroup.SelectRadioIndex;
                    // For example, choosing Mile gives no = 3, IndexOf(RADIOGROUP_INDEXES, 3) = 1,
                    // and DISTANCE_UNIT_VALUES[1] = Mile.
                    mChangeDistanceUnit = DISTANCE_UNIT_VALUES[Array.IndexOf(RADIOGROUP_INDEXES, no)];
                    // The unit is saved only when it changes. The field is then updated, so
                    // tapping the already-selected unit again writes nothing.
                    if (mSelectDistanceUnit != mChangeDistanceUnit)
                    {
                        AppSettings.Instance.SetDistanceUnit(CreateWatchIdentifier(), mChangeDistanceUnit);
                        mSelectDistanceUnit = mChangeDistanceUnit;
                    }
                };

            mSelectDistanceUnit = AppSettings.Instance.GetDistanceUnit(CreateWatchIdentifier());
            // Any stored value other than Km or Mile falls back to Km, so the lookup on the next
            // line always finds an index.
            if (Array.IndexOf(DISTANCE_UNIT_VALUES, mSelectDistanceUnit) == -1)
            {
                mSelectDistanceUnit = DISTANCE_UNIT_VALUES[0];
            }
            // For example, a stored Mile gives IndexOf = 1 and RADIOGROUP_INDEXES[1] = 3, which
            // selects the Mile container.
            mRadioGroup.InitRadioButton(RADIOGROUP_INDEXES[Array.IndexOf(DISTANCE_UNIT_VALUES, mSelectDistanceUnit)]);


            // The inner stack's width is fixed to the navigation contents area, so the
            // proportional-width radio group fills that width.
            Content = new AbsoluteLayout()
                .AddLayout(new StackLayout { WidthRequest = App.Model.Navigation.ContentsArea.Width, Spacing = 0 }
                    .AddLayout(captionLabel)
                    .AddLayout(mRadioGroup));
        }

        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();
        }

        public override bool VerifyLayoutCompletion()
        {
            return VerifyStackLayoutCompletion();
        }

        /// <summary>
        /// The setting is keyed per watch: the connected watch's identifier is used while
        /// connected, otherwise the last connected watch's.
        /// </summary>
        string CreateWatchIdentifier()
        {
            if (App.Model.IsConnected)
            {
                return BLEManager.Instance.ConnectingWatch.Identifier;
            }
            else
            {
                return BLEManager.Instance.LastConnectedWatch.Identifier;
            }
        }
    }
}
