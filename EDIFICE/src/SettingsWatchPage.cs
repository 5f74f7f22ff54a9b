/*
 * Builds the watch-settings tab as a vertical list of six tappable rows, rebuilding the whole view
 * tree each time the page appears and dropping it when the page disappears. OnAppearingStarted
 * makes each row as a horizontal StackLayout holding a label and an indicator image, wraps it in a
 * CasioSettingLineButton, and attaches a Clicked handler. The first two rows push a new settings
 * page through Navigation.Push. The rows are stacked with separators inside a ScrollView, which
 * becomes the page's Content. OnDisappearingFinished sets Content back to null, so the next
 * appearance starts from fresh views.
 */
using System.Linq;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// 設定タブの腕時計タブ
    /// </summary>
    public class SettingsWatchPage : GshockAppPage
    {
        /// <summary>
        /// Holds the ScrollView from the most recent appearance. It is replaced on every
        /// OnAppearingStarted, and it still points at the old view after OnDisappearingFinished
        /// clears Content.
        /// </summary>
        ScrollView mScrollView;

        /// <summary>
        /// Only the title is set here, and it survives disappearing because it is not part of
        /// Content. The page has no Content until OnAppearingStarted first runs.
        /// </summary>
        public SettingsWatchPage()
        {
            this.Title = "腕時計の設定";

        }

        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();

            
            // 色テーマを取得するための変数
            var theme = App.Model.AppTheme();

            #region CasioSettingButton
            // 1つめのボタンのビューを作成
            var oButtonContentLayout1 = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    new CasioLabel()
                    {
                        //アプリとの接続時間を設定する
                        Text = "アプリとの接続時間を設定する",
                        Style = SettingsStyle.SettingCellNameStyle(),
                    },
                    new CasioImage()
                    {
                        Style = SettingsStyle.SettingCellIndicatorStyle(App.Model.AppTheme())
                    }
                }
            };
            // With AbsoluteLayoutFlags.All, the bounds (0, 0, 1, 1) are read as proportions, so
            // the row content sits at the top-left and takes the full width and height of its
            // parent. For example, a 320×44 button gives it 320×44 at 0,0. These attached
            // properties take effect only if the button lays its children out as an
            // AbsoluteLayout.
            AbsoluteLayout.SetLayoutFlags(oButtonContentLayout1, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(oButtonContentLayout1, new Rectangle(0, 0, 1f, 1f));

            // 1つめのボタン
            var oButton1 = new CasioSettingLineButton()
            {
                Style = SettingsStyle.SettingCellSingleStyle(),
                Children =
                {
                    oButtonContentLayout1,
                }
            };
            // Each tap builds a new SettingsConnectTimePage rather than reusing one, so the page
            // that opens starts from its own initial state every time.
            oButton1.Clicked += (s, a) =>
            {
                var page = new SettingsConnectTimePage();
                Navigation.Push(page);
            };
            #endregion
            #region CasioSettingButton 2
            // 2つめのボタンのビューを作成
            var oButtonContentLayout2 = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    new CasioLabel()
                    {
                        Text = "時刻をスマートフォンと同期する",
                        Style = SettingsStyle.SettingCellNameStyle(),
                    },
                    new CasioImage()
                    {
                        Style = SettingsStyle.SettingCellIndicatorStyle(App.Model.AppTheme())
                    }
                }
            };
            // Same proportional full-size bounds as the first row, so every row's label and
            // indicator fill their button in the same way.
            AbsoluteLayout.SetLayoutFlags(oButtonContentLayout2, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(oButtonContentLayout2, new Rectangle(0, 0, 1f, 1f));

            // 2つめのボタン
            var oButton2 = new CasioSettingLineButton()
            {
                Style = SettingsStyle.SettingCellSingleStyle(),
                Children =
                {
                    oButtonContentLayout2,
                }
            };
            // Like the first row, each tap creates a new SettingsSynchroTimePage and pushes it.
            oButton2.Clicked += (s, a) =>
            {
                var page = new SettingsSynchroTimePage();
                Navigation.Push(page);
            };
            #endregion
            #region CasioSettingButton3
            // 3つめのボタンのビューを作成
            var oButtonContentLayout3 = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    new CasioLabel()
                    {
                        // 針のずれを補正する
                        Text = "針のずれを補正する",
                        Style = SettingsStyle.SettingCellNameStyle(),
                    },
                    new CasioImage()
                    {
                        Style = SettingsStyle.SettingCellIndicatorStyle(App.Model.AppTheme())
                    }
                }
            };
            // The third row repeats the same label, indicator and full-size bounds pattern; only
            // its text differs.
            AbsoluteLayout.SetLayoutFlags(oButtonContentLayout3, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(oButtonContentLayout3, new Rectangle(0, 0, 1f, 1f));

            // 3つめのボタン
            var oButton3 = new CasioSettingLineButton()
            {
                Style = SettingsStyle.SettingCellSingleStyle(),
                Children =
                {
                    oButtonContentLayout3,
                }
            };
            oButton3.Clicked += (s, a) =>
            {
            };
            #endregion
            #region CasioSettingButton4
            // 4つめのボタンのビューを作成
            var oButtonContentLayout4 = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    new CasioLabel()
                    {
                        // ライトの点灯時間を設定する
                        Text = "ライトの点灯時間を設定する",
                        Style = SettingsStyle.SettingCellNameStyle(),
                    },
                    new CasioImage()
                    {
                        Style = SettingsStyle.SettingCellIndicatorStyle(App.Model.AppTheme())
                    }
                }
            };
            // The fourth row uses the same layout flags and bounds as the rows above, so all six
            // rows line up identically.
            AbsoluteLayout.SetLayoutFlags(oButtonContentLayout4, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(oButtonContentLayout4, new Rectangle(0, 0, 1f, 1f));

            // 4つめのボタン
            var oButton4 = new CasioSettingLineButton()
            {
                Style = SettingsStyle.SettingCellSingleStyle(),
                Children =
                {
                    oButtonContentLayout4,
                }
            };
            oButton4.Clicked += (s, a) =>
            {
            };
            #endregion
            #region CasioSettingButton5
            // 5つめのボタンのビューを作成
            var oButtonContentLayout5 = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    new CasioLabel()
                    {
                        // サマータイム設定
                        Text = "ホームタイムのサマータイム設定",
                        Style = SettingsStyle.SettingCellNameStyle(),
                    },
                    new CasioImage()
                    {
                        Style = SettingsStyle.SettingCellIndicatorStyle(App.Model.AppTheme())
                    }
                }
            };
            // The fifth row keeps the same structure, with its own label text and the shared cell
            // styles.
            AbsoluteLayout.SetLayoutFlags(oButtonContentLayout5, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(oButtonContentLayout5, new Rectangle(0, 0, 1f, 1f));

            // 5つめのボタン
            var oButton5 = new CasioSettingLineButton()
            {
                Style = SettingsStyle.SettingCellSingleStyle(),
                Children =
                {
                    oButtonContentLayout5,
                }
            };
            oButton5.Clicked += (s, a) =>
            {
            };
            #endregion
            #region CasioSettingButton6
            // 6つめのボタンのビューを作成
            var oButtonContentLayout6 = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    new CasioLabel()
                    {
                        // 時計内のデータを書き換え
                        Text = "時計内のデータを書き換え",
                        Style = SettingsStyle.SettingCellNameStyle(),
                    },
                    new CasioImage()
                    {
                        Style = SettingsStyle.SettingCellIndicatorStyle(App.Model.AppTheme())
                    }
                }
            };
            // The sixth and last row again uses proportional full-size bounds inside its button.
            AbsoluteLayout.SetLayoutFlags(oButtonContentLayout6, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(oButtonContentLayout6, new Rectangle(0, 0, 1f, 1f));

            // 6つめのボタン
            var oButton6 = new CasioSettingLineButton()
            {
                Style = SettingsStyle.SettingCellSingleStyle(),
                Children =
                {
                    oButtonContentLayout6,
                }
            };
            oButton6.Clicked += (s, a) =>
            {
            };
            #endregion     

            // Spacing 0 makes rows and separators touch with no gap. The order is a BoxView, a
            // default-styled CasioSeparator, then six rows, each followed by a separator. The
            // separators between rows use SettingLineSeparatorStyle, while the first and the last
            // use the default style. To add a row, keep it paired with a following separator in
            // the same way.
            this.mScrollView = new ScrollView()
            {

                Content = new StackLayout()
                {
                    Spacing = 0,
                    Children =
                    {
                        new BoxView()
                        {
                            // This styled BoxView comes first in the stack, ahead of the first
                            // separator and the first row.
                            Style = SettingsStyle.SettingGroupNoTitleStyle(),
                        },
                        new CasioSeparator(),
                        // 1つめ
                        oButton1,
                        new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() },
                        // 2つめ
                        oButton2,
                        new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() },
                        // 3つめ
                        oButton3,
                        new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() },
                        // 4つめ
                        oButton4,
                        new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() },
                        // 5つめ
                        oButton5,
                        new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() },
                        // 6つめ
                        oButton6,
                        new CasioSeparator()
                    }
                }
            };
            // Assigning Content here replaces any earlier tree. Because this method runs on each
            // appearance, new rows, new handlers and a new ScrollView are created every time.
            this.Content = this.mScrollView;
        }

        protected override void OnDisappearingFinished()
        {
            // The base hook runs before Content is cleared.
            base.OnDisappearingFinished();

            // Setting Content to null releases the rows and their Clicked lambdas, which capture
            // this page. OnAppearingStarted builds them again the next time the page appears, so
            // no state kept in the old views carries over.
            this.Content = null;
        }
    }
}
