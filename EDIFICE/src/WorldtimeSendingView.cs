/*
 * Runs a two-phase "sending" animation over a world map, which ends by setting the world time from
 * one city to another. The constructor builds the overlay and hides most of it. StartView then
 * cross-fades the map and fades in the marker, the date and clock, and the wait message. When both
 * StartView's animation has ended and FinishView has been called, in either order, FinishAnimation
 * moves the map to the destination city and rolls the clock to its time. It then swaps the wait
 * message for the "set" message and finally invokes the callback given to FinishView. mCityCoord
 * is chosen during the first phase and reused in the second to re-place the marker.
 */
using System;
using CASIO_UI_Kit;
using Xamarin.Forms;
using Realms;
using CASIO_Lib;
using Xamarin.Essentials;
using EDIFICE.Resx;
using System.Linq;

namespace EDIFICE
{
    class WorldtimeSendingView : ContentView, IDisposable
    {
        /// <summary>
        /// Full length of the sending phase; StartView subtracts the clamped start offset from it,
        /// so that phase lasts 2300 to 3300 for any non-negative offset.
        /// </summary>
        private const uint ANIM_SENDING_MAX_TIME = 3300;
        /// <summary>
        /// Fixed length of the completion phase; every step in FinishAnimation is scheduled inside
        /// this span.
        /// </summary>
        private const uint ANIM_COMPLETE_MAX_TIME = 7400;
        private const int MAP_SELECT_WIDTH = 72;
        private const int MAP_SELECT_HEIGHT = 72;

        private readonly CasioContentPage mOwner;
        private readonly City mFromCity;
        private readonly bool mIsFromPointerVisible;
        private readonly City mToCity;
        private readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();
        private readonly LocationManager mLocationManager = LocationManager.Instance;

        private Action mFinishAction;
        /// <summary>
        /// Handshake flag shared by StartView's end callback and FinishView: whichever arrives
        /// first only sets it, and the second one sees it set and calls FinishAnimation.
        /// </summary>
        private bool mWaitFinishAnimation;

        private View mMapImage;

        private CasioDateView mDateView;
        private CasioDigitalClockView mClockView;
        private CasioLabel mSendingMessageLabel;
        private CasioLabel mSentMessageLabel;

        private AnimLoadingView mLoadingView;
        private StackLayout mDateTimeLayout;
        private AbsoluteLayout mMapPoint;
        private CasioLabel mMapPointLabel;
        private View mCoverView;
        private Image mMapPointLabelBaseLeft;
        private Image mMapPointLabelBaseRight;
        private BoxView mMapPointLabelBaseCenter;

        private IWorldtimeMapView mMapView;
        private float mVerticalOffset;
        /// <summary>
        /// Point.Zero means no marker position has been chosen yet; the first tick of the sending
        /// animation fills it in.
        /// </summary>
        private Point mCityCoord = Point.Zero;

        private bool mIsChina;
        public bool IsSendingAnimationFinished { get; private set; }

        /// <summary>
        /// The view is fully built and in its starting pose once this returns, so StartView can
        /// animate every field without null checks, except for the optional label base pieces.
        /// </summary>
        public WorldtimeSendingView(CasioContentPage owner, View mapCoverView, City fromCity, bool isFromPointerVisible, City toCity, bool isChina)
        {
            mOwner = owner;
            mFromCity = fromCity;
            mIsFromPointerVisible = isFromPointerVisible;
            mToCity = toCity;
            mMapImage = mapCoverView;
            mIsChina = isChina;
            Content = MakeSendView();

            // The date and clock first show the source city's time; FinishAnimation later rolls
            // them toward the destination city's time.
            DateTime fromCityData = mFromCity.CityTimeInfo.DateTime;
            mDateView.Update(fromCityData);
            mClockView.Update(fromCityData);

            // Both messages start 10 units above their resting place and fully transparent; the
            // animations slide them down while fading them in.
            mSendingMessageLabel.Opacity = 0;
            mSendingMessageLabel.TranslationY = -10;
            mSentMessageLabel.Opacity = 0;
            mSentMessageLabel.TranslationY = -10;
            mDateTimeLayout.Opacity = 0;
            mMapPoint.Opacity = 0;
            mMapPointLabel.Opacity = 0;
            mCoverView.Opacity = 0;
            // The three base pieces are created together or not at all, so checking the left one
            // is enough to guard all three.
            if (mMapPointLabelBaseLeft != null)
            {
                mMapPointLabelBaseLeft.Opacity = 0;
                mMapPointLabelBaseRight.Opacity = 0;
                mMapPointLabelBaseCenter.Opacity = 0;
            }
            // The spinning loading dial is the only element visible from the start.
            mLoadingView.Opacity = 1;
        }

        /// <summary>
        /// endAnim sets mLoadingView to null after aborting it, so the null check avoids a second
        /// abort and a crash when Dispose runs after the completion phase.
        /// </summary>
        public void Dispose()
        {
            if (mLoadingView != null)
            {
                mLoadingView.AbortAnimation();
            }
            mMapImage = null;
        }

        /// <summary>
        /// startOffset shortens the first phase and shifts every step in it earlier by the same
        /// amount, so a caller that has already spent time can keep the overall timing.
        /// </summary>
        public void StartView(long startOffset, IWorldtimeMapView mapView, float verticalOffset)
        {
            IsSendingAnimationFinished = false;

            mMapView = mapView;
            mVerticalOffset = verticalOffset;

            // Worked example: with startOffset 400, totalTime is 2900, the map fade is given 600
            // and 600, and the UI fade 1400 and 300; with startOffset 2500 the offset clamps to
            // 1000, giving totalTime 2300 and a map slot starting at 0.
            long offset = Math.Min(startOffset, 1000);
            uint totalTime = (uint)(ANIM_SENDING_MAX_TIME - offset);

            mLoadingView.StartAnimation();

            Animation animation = new Animation();
            View mapViewView = mMapView as View;

            double alpha = App.Model.AppTheme().GetSize(AppTheme.SIZE_WORLD_LOADING_COVER_ALPHA);

            // Cross-fades from the static map image to the live map view and darkens it with the
            // cover, scaled by the theme's cover alpha.
            Action<double> mapViewAnim = (v) =>
            {
                // The marker position is resolved on the first tick and kept for FinishAnimation;
                // a coordinate that happens to equal (0,0) is resolved again on every tick.
                if (mCityCoord == Point.Zero)
                {
                    // A hidden source pointer, or a source city with CityNo 0, puts the marker at
                    // the map view's horizontal centre, 120 units from the top; otherwise it goes
                    // where the map view last moved.
                    if (mIsFromPointerVisible == false || mFromCity.CityNo == 0)
                    {
                        mCityCoord = new Point(mapViewView.Width / 2, 120);
                        LayoutMapPoint(mCityCoord);
                    }
                    else
                    {
                        mCityCoord = mMapView.LastMovedCoord;
                        LayoutMapPoint(mCityCoord);
                    }
                }
                // At v = 1 the cover reaches the theme alpha, the old image is invisible and the
                // live map is fully opaque.
                mCoverView.Opacity = v * alpha;
                mMapImage.Opacity = 1 - v;
                mapViewView.Opacity = v;
            };
            AnimUtils.AddAnimation(animation, mapViewAnim, totalTime, 1000 - offset, 600, 0, 1);

            Action<double> uiAnim = (v) =>
            {
                mDateTimeLayout.Opacity = v;
                mMapPoint.Opacity = v;
                // The city-name label and its base only fade in when the source pointer is shown;
                // the label text is empty otherwise.
                if (mIsFromPointerVisible)
                {
                    mMapPointLabel.Opacity = v;
                    if (mMapPointLabelBaseLeft != null)
                    {
                        mMapPointLabelBaseLeft.Opacity = v;
                        mMapPointLabelBaseRight.Opacity = v;
                        mMapPointLabelBaseCenter.Opacity = v;
                    }
                }
                mSendingMessageLabel.Opacity = v;
            };
            AnimUtils.AddAnimation(animation, uiAnim, totalTime, 1800 - offset, 300, 0, 1);

            Action<double> movingAnim = (v) =>
            {
                mSendingMessageLabel.TranslationY = -10 * (1 - v);
            };
            // Runs in the same slot as the wait message's fade, so the label slides from -10 to 0
            // while it appears.
            AnimUtils.AddAnimation(animation, movingAnim, totalTime, 1800 - offset, 300, 0, 1, Easing.CubicOut);


            // Runs when the first phase ends: it records completion and takes part in the
            // handshake with FinishView.
            Action startFinish = () =>
            {
                IsSendingAnimationFinished = true;
                if (mWaitFinishAnimation)
                {
                    FinishAnimation();
                }
                else
                {
                    mWaitFinishAnimation = true;
                }
            };

            mOwner.StartAnimation(animation, totalTime, null, startFinish);
        }

        /// <summary>
        /// Stores the callback before the handshake check, so FinishAnimation can see it whichever
        /// side arrives second.
        /// </summary>
        public void FinishView(Action finish)
        {
            mFinishAction = finish;
            if (mWaitFinishAnimation)
            {
                FinishAnimation();
            }
            else
            {
                mWaitFinishAnimation = true;
            }
        }

        /// <summary>
        /// Runs only once both the first phase and FinishView are done; every step below is placed
        /// on one fixed 7400 timeline.
        /// </summary>
        private void FinishAnimation()
        {
            // When the page is not in the AppearingIndex state, nothing is animated and mFinishAction is never
            // invoked.
            if (mOwner.State != CasioContentPage.PageState.AppearingIndex)
            {
                return;
            }

            Animation animation = new Animation();

            // The flag makes the map move start only once, on the first tick of this step, while
            // the step keeps fading the wait message out.
            bool mapAnimStarted = false;
            Action<double> mapAnim = (v) =>
            {
                if (!mapAnimStarted)
                {
                    mapAnimStarted = true;
                    // DstSetting is changed on the value returned by Clone and then passed to
                    // MoveTo, not on mToCity itself.
                    City city = mToCity.Clone;
                    city.DstSetting = CityConstants.DstSetting.NEW_APPLY;
                    double lat, lon;
                    // A destination with CityNo 0 uses fixed coordinates instead of its own
                    // latitude and longitude.
                    if (city.CityNo != 0)
                    {
                        lat = city.Latitude;
                        lon = city.Longitude;
                    }
                    else
                    {
                        lat = 50;
                        lon = -11;
                    }
                    mMapView.MoveTo(lat, lon, mVerticalOffset, true, 1300, city.CityTimeInfo.TimeZone);
                }
                mSendingMessageLabel.Opacity = v;
            };
            AnimUtils.AddAnimation(animation, mapAnim, ANIM_COMPLETE_MAX_TIME, 400, 900, 1, 0);

            Action<double> messageMovingAnim = (v) =>
            {
                mSendingMessageLabel.TranslationY = v;
            };
            // Slides the wait message down from 0 to 10 while the step above fades it out,
            // mirroring how it entered.
            AnimUtils.AddAnimation(animation, messageMovingAnim, ANIM_COMPLETE_MAX_TIME, 400, 900, 0, 10, Easing.CubicOut);

            Action<double> pointAnim = (v) =>
            {
                mMapPointLabel.Opacity = v;
                if (mMapPointLabelBaseLeft != null)
                {
                    mMapPointLabelBaseLeft.Opacity = v;
                    mMapPointLabelBaseRight.Opacity = v;
                    mMapPointLabelBaseCenter.Opacity = v;
                }
            };
            // Fades out the source city's name and base before any destination name is shown.
            AnimUtils.AddAnimation(animation, pointAnim, ANIM_COMPLETE_MAX_TIME, 400, 300, 1, 0);

            // For a destination with CityNo 0 no name is shown, so the label stays faded out.
            if (mToCity.CityNo != 0)
            {
                bool setCityName = false;
                Action<double> labelAnim = (v) =>
                {
                    if (!setCityName)
                    {
                        setCityName = true;
                        // The label width depends on its text, so the marker and base are laid out
                        // again at the stored coordinate after the text changes.
                        mMapPointLabel.Text = mToCity.CityName;
                        LayoutMapPoint(mCityCoord);
                    }
                    mMapPointLabel.Opacity = v;
                    if (mMapPointLabelBaseLeft != null)
                    {
                        mMapPointLabelBaseLeft.Opacity = v;
                        mMapPointLabelBaseRight.Opacity = v;
                        mMapPointLabelBaseCenter.Opacity = v;
                    }
                };
                AnimUtils.AddAnimation(animation, labelAnim, ANIM_COMPLETE_MAX_TIME, 1700, 300, 0, 1);
            }

            {
                DateTime fromCityData = mFromCity.CityTimeInfo.DateTime;
                var toCityData = mToCity.CityTimeInfo.DateTime;
                // The offset is captured once; a negative difference makes the clock run backward.
                TimeSpan timeDifference = toCityData - fromCityData;
                Action<double> timeAnim = (v) =>
                {
                    // The source time is read again on each tick instead of reusing fromCityData.
                    // Example: with a 5.5-hour difference, v = 0.5 adds 2.75 hours, so 10:00 shows
                    // 12:45.
                    DateTime nowData = mFromCity.CityTimeInfo.DateTime;
                    double movedHours = timeDifference.TotalHours * v;
                    DateTime timeMovingData = nowData.AddHours(movedHours);
                    mDateView.Update(timeMovingData);
                    mClockView.Update(timeMovingData);
                };
                AnimUtils.AddAnimation(animation, timeAnim, ANIM_COMPLETE_MAX_TIME, 2000, 500, 0, 1);
            }

            Action<double> endMovingAnim = (v) =>
            {
                mLoadingView.Opacity = v;
            };
            // Shares the clock roll's 2000 to 2500 slot, fading the dial out as the time changes.
            AnimUtils.AddAnimation(animation, endMovingAnim, ANIM_COMPLETE_MAX_TIME, 2000, 500, 1, 0);
            Action<double> scaleAnim = (v) =>
            {
                mLoadingView.Scale = v;
            };
            // The dial grows from 1 to 6 times its size while fading, with an accelerating ease.
            AnimUtils.AddAnimation(animation, scaleAnim, ANIM_COMPLETE_MAX_TIME, 2000, 500, 1, 6, Easing.CubicIn);

            Action<double> compMessageFadeIn = (v) =>
            {
                mSentMessageLabel.Opacity = v;
            };
            // The "set" message appears at 3000, after the wait message, dial and clock roll are
            // all finished.
            AnimUtils.AddAnimation(animation, compMessageFadeIn, ANIM_COMPLETE_MAX_TIME, 3000, 300, 0, 1);

            Action<double> compMessageFadeInMove = (v) =>
            {
                mSentMessageLabel.TranslationY = v;
            };
            AnimUtils.AddAnimation(animation, compMessageFadeInMove, ANIM_COMPLETE_MAX_TIME, 3000, 300, -10, 0, Easing.CubicOut);

            // Runs at the end of the completion phase, after every step has finished.
            Action endAnim = () =>
            {
                AbsoluteLayout layout = (AbsoluteLayout)Content;
                // Stops the dial and drops the reference, so a later Dispose does nothing to it.
                mLoadingView.AbortAnimation();
                mLoadingView = null;
                // The callback comes from FinishView, which always runs before this phase begins.
                mFinishAction?.Invoke();
            };

            mOwner.StartAnimation(animation, ANIM_COMPLETE_MAX_TIME, null, endAnim);
        }

        /// <summary>
        /// Builds the overlay's layers on one full-size AbsoluteLayout; child order sets the
        /// drawing order, with the cover at the back and the messages in front.
        /// </summary>
        private Layout<View> MakeSendView()
        {
            CasioTheme theme = App.Model.AppTheme();

            mCoverView = new BoxView
            {
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_WORLD_LOADING_COVER)
            };
            AbsoluteLayout.SetLayoutFlags(mCoverView, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(mCoverView, new Rectangle(0, 0, 1, 1));

            // The marker group holds the small select image and the larger loading dial, both
            // centred, so LayoutMapPoint can move them as one unit.
            mMapPoint = new AbsoluteLayout();
            CasioImage mapPointBase = new CasioImage()
            {
                Source = theme.GetImageString(AppTheme.IMAGE_WORLD_SELECT_BASE)
            };
            AbsoluteLayout.SetLayoutFlags(mapPointBase, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(mapPointBase, new Rectangle(0.5, 0.5, 40, 40));
            mMapPoint.Children.Add(mapPointBase);

            mLoadingView = new AnimLoadingView(theme.GetImageString(AppTheme.IMAGE_WORLD_LOADING_DIAL), 125, 125);
            AbsoluteLayout.SetLayoutFlags(mLoadingView, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(mLoadingView, new Rectangle(0.5, 0.5, 125, 125));
            mMapPoint.Children.Add(mLoadingView);

            mMapPointLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_MapPoint",
                Text = mIsFromPointerVisible ? mFromCity.CityName : "",
            };
            String leftImg = theme.GetImageString(AppTheme.IMAGE_WORLD_CITY_NAME_BASE_LEFT);
            String rightImg = theme.GetImageString(AppTheme.IMAGE_WORLD_CITY_NAME_BASE_RIGHT);
            // The label base is built only when the theme gives both end-cap images; otherwise the
            // three base fields stay null, which every later use checks.
            if (!string.IsNullOrEmpty(rightImg) && !string.IsNullOrEmpty(leftImg))
            {
                double width = 7;
                double height = 15;
                // The centre strip starts at the measured width of the initial label text;
                // LayoutMapPoint sets all real positions later.
                double centerWidth = mUtil.GetMeasureText(mMapPointLabel);

                mMapPointLabelBaseLeft = new Image()
                {
                    Source = leftImg,
                    Aspect = Aspect.Fill,
                    Opacity = 0
                };
                AbsoluteLayout.SetLayoutBounds(mMapPointLabelBaseLeft, new Rectangle(0, 0, width, height));

                mMapPointLabelBaseCenter = new BoxView()
                {
                    InputTransparent = true,
                    BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_WORLD_MAP_SELECTED_CITY_BASE),
                    Opacity = 0
                };
                AbsoluteLayout.SetLayoutBounds(mMapPointLabelBaseCenter, new Rectangle(0, 0, centerWidth, height));

                mMapPointLabelBaseRight = new Image()
                {
                    Source = rightImg,
                    Aspect = Aspect.Fill,
                    Opacity = 0
                };
                AbsoluteLayout.SetLayoutBounds(mMapPointLabelBaseRight, new Rectangle(0, 0, width, height));
            }

            mDateView = new CasioDateView()
            {
                AutomationId = "ATLabel_Date",
                DesignFont = theme.GetDesignFont(AppTheme.FONT_WORLD_SENDING_DATE),
                FontSize = 15,
                TextColor = theme.GetTextColor(AppTheme.COLOR_WORLD_SENDING_TEXT),
                HorizontalOptions = LayoutOptions.Center
            };

            mClockView = new CasioDigitalClockView()
            {
                AutomationId = "ATLabel_Clock",
                DesignFont = theme.GetDesignFont(AppTheme.FONT_WORLD_SENDING_TIME),
                FontSize = theme.GetSize(AppTheme.SIZE_WORLD_SENDING_TIME),
                IsSecondTimeVisible = false,
                TextColor = theme.GetTextColor(AppTheme.COLOR_WORLD_SENDING_TEXT),
            };

            mDateTimeLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 10
            };
            mDateTimeLayout.Children.Add(mDateView);
            mDateTimeLayout.Children.Add(mClockView);
            AbsoluteLayout.SetLayoutFlags(mDateTimeLayout, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(mDateTimeLayout, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            mSendingMessageLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_Wait",
                FontSize = 13,
                TextColor = theme.GetTextColor(AppTheme.COLOR_WORLD_SENDING_TEXT),
                HorizontalOptions = LayoutOptions.Center,
                Text = AppResources.please_wait,
                Margin = new Thickness(0, 0, 0, 160),
                Opacity = 0
            };
            AbsoluteLayout.SetLayoutFlags(mSendingMessageLabel, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(mSendingMessageLabel, new Rectangle(0.5, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            mSentMessageLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_Set",
                FontSize = 13,
                TextColor = theme.GetTextColor(AppTheme.COLOR_WORLD_SENDING_TEXT),
                HorizontalOptions = LayoutOptions.Center,
                Text = AppResources.world_time_was_set,
                Margin = new Thickness(0, 0, 0, 160)
            };
            AbsoluteLayout.SetLayoutFlags(mSentMessageLabel, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(mSentMessageLabel, new Rectangle(0.5, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // For mIsChina the marker image is replaced and enlarged to 50 by 50, and the label
            // takes the theme's selected-city font and size; LayoutMapPoint matches the 50-unit
            // box.
            if (mIsChina)
            {
                mapPointBase.Source = "alb_map_select";
                AbsoluteLayout.SetLayoutBounds(mapPointBase, new Rectangle(0.5, 0.5, 50, 50));

                mMapPointLabel.FontSize = theme.GetSize(AppTheme.SIZE_WORLD_SELECTED_CITY_NAME);
                mMapPointLabel.DesignFont = theme.GetDesignFont(AppTheme.FONT_WORLD_SENDING_CITY_NAME);
            }

            AbsoluteLayout layout = new AbsoluteLayout
            {
                BackgroundColor = Color.Transparent,
                Children =
                {
                    mCoverView,
                    mMapPoint,
                    mMapPointLabel,
                    mDateTimeLayout,
                    mSendingMessageLabel,
                    mSentMessageLabel,
                }
            };
            // Inserting each piece at index 2 in turn gives the order centre, right, left right
            // after the marker, so all three are drawn behind the city-name label.
            if (mMapPointLabelBaseLeft != null)
            {
                layout.Children.Insert(2, mMapPointLabelBaseLeft);
                layout.Children.Insert(2, mMapPointLabelBaseRight);
                layout.Children.Insert(2, mMapPointLabelBaseCenter);
            }
            AbsoluteLayout.SetLayoutFlags(layout, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(layout, new Rectangle(0, 0, 1, 1));
            return layout;
        }

        /// <summary>
        /// Switches the marker and label from proportional to absolute placement around a map
        /// coordinate. Example: at (200,120) the 72-by-72 marker box spans 164 to 236 horizontally,
        /// and a 60-wide label starts at x 170, y 77.
        /// </summary>
        private void LayoutMapPoint(Point aPosCityCoord)
        {
            AbsoluteLayout.SetLayoutFlags(mMapPoint, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(mMapPoint, new Rectangle(aPosCityCoord.X - 36, aPosCityCoord.Y - 36, 72, 72));

            double width = mUtil.GetMeasureText(mMapPointLabel);
            AbsoluteLayout.SetLayoutFlags(mMapPointLabel, AbsoluteLayoutFlags.None);
            var bounds = new Rectangle(aPosCityCoord.X - width / 2, aPosCityCoord.Y - 43, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize);
            AbsoluteLayout.SetLayoutBounds(mMapPointLabel, bounds);
            if (mMapPointLabelBaseLeft != null)
            {
                // On Android the centre strip grows one unit on each side, overlapping the end
                // caps.
                double pendingPx = 0;
                if (Device.RuntimePlatform == Device.Android)
                {
                    pendingPx = 1;
                }
                double leftWidth = 7;
                double rightWidth = 7;
                double centerWidth = width + pendingPx * 2;
                // With empty text the whole base collapses to zero width, so nothing shows under a
                // blank label.
                if (string.IsNullOrEmpty(mMapPointLabel.Text))
                {
                    leftWidth = 0;
                    rightWidth = 0;
                    centerWidth = 0;
                }
                double totalWidth = leftWidth + rightWidth + centerWidth;
                double height = mMapPointLabelBaseCenter.Height;
                // Example on other platforms: a 60-wide label gives a total of 74, x = 163; the
                // left cap spans 163 to 170, the centre 170 to 230 and the right cap 230 to 237,
                // centred on 200.
                double x = aPosCityCoord.X - totalWidth / 2;
                // Vertically centres the base on the label's font size using the centre strip's
                // current rendered height; with font 13, height 15 and label y 77, the base sits
                // at 76.
                double y = bounds.Y + (mMapPointLabel.FontSize - height) / 2;
                AbsoluteLayout.SetLayoutBounds(mMapPointLabelBaseLeft, new Rectangle(x, y, leftWidth, height));
                AbsoluteLayout.SetLayoutBounds(mMapPointLabelBaseCenter, new Rectangle(x + leftWidth - pendingPx, y, centerWidth, height));
                AbsoluteLayout.SetLayoutBounds(mMapPointLabelBaseRight, new Rectangle(x + leftWidth + width + pendingPx, y, rightWidth, height));
            }

            // For mIsChina the marker box is set again at 50 by 50, centred on the coordinate, to
            // match the enlarged image.
            if (mIsChina)
            {
                AbsoluteLayout.SetLayoutBounds(mMapPoint, new Rectangle(aPosCityCoord.X - 25, aPosCityCoord.Y - 25, 50, 50));
                AbsoluteLayout.SetLayoutBounds(mMapPointLabel, new Rectangle(aPosCityCoord.X - width / 2, aPosCityCoord.Y - 43, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
        }

        /// <summary>
        /// Places the label centred horizontally over the coordinate, with its bottom 20 units
        /// above it, using the measured height instead of a fixed 43 offset; it does not touch the
        /// marker or base.
        /// </summary>
        private void LayoutMapPointAlternative(Point aPosCityCoord)
        {
            double width = mUtil.GetMeasureText(mMapPointLabel);
            double height = mUtil.GetHeight2(mMapPointLabel, -1);
            AbsoluteLayout.SetLayoutFlags(mMapPointLabel, AbsoluteLayoutFlags.None);
            var bounds = new Rectangle(aPosCityCoord.X - width / 2, aPosCityCoord.Y - height - 20, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize);
            AbsoluteLayout.SetLayoutBounds(mMapPointLabel, bounds);
        }
    }
}
