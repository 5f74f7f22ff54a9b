/*
 * Presents the stored circuits as a tappable list and reports the user's choice back to the
 * distance-setting page that opened it. The constructor reads the circuit list from the settings
 * singleton and builds a list view whose rows are StopwatchCircuitListCellQXN900 cells bound to
 * each circuit's flag, name and two distances. On the first appearance the page moves from Initial
 * to Viewing, which copies the watch's distance unit into the cell class and only then assigns the
 * items. Size changes of the list copy its width and row height into the same shared cell
 * properties. A tap stores the circuit in the caller's SelectedCircuit and pops the page, while
 * the back button stores null instead.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using CASIO_Lib;
using CASIO_UI_Kit;

namespace EDIFICE
{
    // ********************************************
    // * サーキットをユーザーが選択する場合のページ *
    // ********************************************
    internal class StopwatchCircuitSelectionPageQXN900 : GshockAppPage
    {
        #region Private_Var
        // ディスプレイモード
        private enum DisplayMode
        {
            /// <summary>
            /// TransitViewMode is only called with Viewing here, so the mode just records whether
            /// the list has been filled.
            /// </summary>
            Initial = 0,    // 初期状態
            Viewing         // 表示中
        }
        private readonly IWatch mWatch; // 対象ウォッチ
        private readonly StopwatchDistanceSettingPageQXN900 mCallerPage;    // 呼び出し元のページ
        private readonly AppSettings mModel;    // アプリケーション設定データ
        /// <summary>
        /// Read once in the constructor; circuit data changed later doesn't reach this list.
        /// </summary>
        private readonly List<AppSettings.CircuitData> mViewContent;    // サーキット・リストの表示データ
        private DisplayMode mDisplayMode;   // ディスプレイモード

        // ********
        // * View *
        // ********
        private CasioListView mViewList;    // 主画面に表示するリスト
        #endregion

        #region GshockAppPage-Override
        /// <summary>
        /// Gives the base page the localized select-circuit screen name for its analytics property.
        /// </summary>
        protected override string ScreenNameForAnalytics { get { return EDIFICE.Resx.ScreenNameResources.select_circuit; } }
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// aCaller may be null; taps and back presses then still close the page but report nothing.
        /// </summary>
        public StopwatchCircuitSelectionPageQXN900(IWatch aWatch, StopwatchDistanceSettingPageQXN900 aCaller)
        {
            Title = EDIFICE.Resx.AppResources.select_circuit;
            mWatch = aWatch;
            mCallerPage = aCaller;
            mModel = AppSettings.Instance;
            mViewContent = mModel.GetCircuitData();
            mDisplayMode = DisplayMode.Initial;

            // *********
            // * Build *
            // *********
            View defContent = MakeDefaultView();

            // ******************
            // * Property Setup *
            // ******************
            AbsoluteLayout.SetLayoutFlags(defContent, AbsoluteLayoutFlags.SizeProportional);
            // With SizeProportional, width and height 1 mean the full size of an AbsoluteLayout
            // parent.
            AbsoluteLayout.SetLayoutBounds(defContent, new Rectangle(0, 0, 1, 1));

            // ********
            // * View *
            // ********
            Content = defContent;
        }

        /// <summary>
        /// Finalizers run off the UI thread, so clearing Content and detaching the list handlers is
        /// posted to the main thread.
        /// </summary>
        ~StopwatchCircuitSelectionPageQXN900()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // ********
                // * View *
                // ********
                Content = null;
                DisposeView();
            });
        }
        #endregion

        #region Method
        /// <summary>
        /// Fills the list only on the first appearance; later appearances keep the items and unit
        /// already set.
        /// </summary>
        protected override void OnAppearingStarted()
        {
            // ***********
            // * Log出力 *
            // ***********
            Log.Debug("", "StopwatchCircuitSelectionPageQXN900.OnAppearingStarted()");

            // ************
            // * 親を呼出 *
            // ************
            base.OnAppearingStarted();

            // **************
            // * 初回を判定 *
            // **************
            if (mDisplayMode == DisplayMode.Initial)
            {
                // ************
                // * 描画状態 *
                // ************
                TransitViewMode(DisplayMode.Viewing);
            }
        }

        protected override void OnAppearingFinished()
        {
            // ***********
            // * Log出力 *
            // ***********
            Log.Debug("", "StopwatchCircuitSelectionPageQXN900.OnAppearingFinished()");

            // ************
            // * 親を呼出 *
            // ************
            base.OnAppearingFinished();
        }

        /// <summary>
        /// Returning true marks the back press as handled, so the page closes itself here instead
        /// of by default navigation; the base result is not used.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // ************
            // * 親を呼出 *
            // ************
            base.OnBackButtonPressed();

            // ***********
            // * Log出力 *
            // ***********
            Log.Debug("", "StopwatchCircuitSelectionPageQXN900.OnBackButtonPressed()");

            // ********************
            // * 選択なしを通知 *
            // ********************
            if (mCallerPage != null)
            {
                // Null tells the caller that no circuit was chosen.
                mCallerPage.SelectedCircuit = null;
            }

            // ************
            // * ページ戻し *
            // ************
            this.Navigation.Pop(true, PageSlideDownAnimation);
            return (true);
        }

        private View MakeDefaultView()
        {
            // ************************
            // * 表示リストのテンプレ化 *
            // ************************
            DataTemplate cellTemplate = new DataTemplate(typeof(StopwatchCircuitListCellQXN900));
            // Each cell property is bound by name to a CircuitData member: NationalFlag,
            // DisplayName, DistanceInKM and DistanceInMile.
            cellTemplate.SetBinding(StopwatchCircuitListCellQXN900.ImageSourceProperty, "NationalFlag");
            cellTemplate.SetBinding(StopwatchCircuitListCellQXN900.TitleProperty, "DisplayName");
            cellTemplate.SetBinding(StopwatchCircuitListCellQXN900.DistanceInKMProperty, "DistanceInKM");
            cellTemplate.SetBinding(StopwatchCircuitListCellQXN900.DistanceInMiProperty, "DistanceInMile");

            // *****************
            // * 表示画面の設定 *
            // *****************
            mViewList = new CasioListView
            {
                AutomationId = "ATList_View",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowHeight = 44,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = cellTemplate
            };

            // **************
            // * イベント登録 *
            // **************
            mViewList.SizeChanged += ViewList_SizeChanged;

            // Both handlers are removed again in DisposeView.
            mViewList.ItemTapped += ViewList_ItemTapped;

            return (mViewList);
        }

        /// <summary>
        /// Only the width comes from the list's size; the height passed on is the fixed 44 row
        /// height, since each cell lays out one row. Cells read these values when they next bind,
        /// so rows already shown keep their earlier layout.
        /// </summary>
        private void ViewList_SizeChanged(object aSender, EventArgs aArg)
        {
            // ***********
            // * Log出力 *
            // ***********
            Log.Debug("", "StopwatchCircuitSelectionPageQXN900.ViewList_SizeChanged() : mViewList.Width={0}, mViewList.Height={1}", mViewList.Width, mViewList.Height);

            // ******************************
            // * 表示リストの幅、高さを通知 *
            // ******************************
            StopwatchCircuitListCellQXN900.ContainerWidth = mViewList.Width;

            StopwatchCircuitListCellQXN900.ContainerHeight = mViewList.RowHeight;
        }

        private void ViewList_ItemTapped(object aSender, ItemTappedEventArgs aArg)
        {
            // ***********
            // * Log出力 *
            // ***********
            Log.Debug("", "StopwatchCircuitSelectionPageQXN900.ViewList_ItemTapped()");

            // ************************************************
            // * タップしたサーキットを呼出御元のページへ通知 *
            // ************************************************
            if (mCallerPage != null)
            {
                // Items come from mViewContent, so the cast matches the list's element type.
                mCallerPage.SelectedCircuit = (AppSettings.CircuitData)aArg.Item;
            }

            // ************
            // * 画面閉じる *
            // ************
            this.Navigation.Pop(true, null);
        }

        /// <summary>
        /// Saves the new mode, then acts on the old one: Initial → Viewing sets the cancel text,
        /// the unit and the items, while Viewing → Viewing only sets the cancel text again. The
        /// unit is assigned before ItemsSource so the cells built for the new items format
        /// distances with it.
        /// </summary>
        private void TransitViewMode(DisplayMode aMode)
        {
            // **************
            // * 以前の状態 *
            // **************
            DisplayMode previous = mDisplayMode;

            // ******************
            // * 新たな状態を保存 *
            // ******************
            mDisplayMode = aMode;

            // **************
            // * アプリテーマ *
            // **************
            CasioTheme theme = App.Model.AppTheme();

            // ************
            // * 状態判定 *
            // ************
            switch (aMode)
            {
                // **********
                // * 表示中 *
                // **********
                case DisplayMode.Viewing:
                    {
                        // ******************
                        // * 左ナビゲーション *
                        // ******************
                        this.NavigationBar.LeftText = EDIFICE.Resx.AppResources.cancel;
                        // **********************
                        // * 以前の状態で場合分け *
                        // **********************
                        switch (previous)
                        {
                            // **********
                            // * 表示中 *
                            // **********
                            case DisplayMode.Viewing:
                                {
                                    // **********
                                    // * 抜ける *
                                    // **********
                                    break;
                                }

                            // ************
                            // * 初期状態 *
                            // ************
                            default:
                                {
                                    // ******************
                                    // * 単位を最新に更新 *
                                    // ******************
                                    StopwatchCircuitListCellQXN900.DistanceUnit = mModel.GetDistanceUnit(mWatch.Identifier);

                                    // **********************
                                    // * ビューの再構築が必要 *
                                    // **********************
                                    mViewList.ItemsSource = mViewContent;

                                    // **********
                                    // * 抜ける *
                                    // **********
                                    break;
                                }
                        }

                        // **********
                        // * 抜ける *
                        // **********
                        break;
                    }
            }
        }

        /// <summary>
        /// Detaches the list handlers added in MakeDefaultView.
        /// </summary>
        private void DisposeView()
        {
            // ********
            // * View *
            // ********
            if (mViewList != null)
            {
                mViewList.SizeChanged -= ViewList_SizeChanged;
                mViewList.ItemTapped -= ViewList_ItemTapped;
            }
        }
        #endregion
    }
}
