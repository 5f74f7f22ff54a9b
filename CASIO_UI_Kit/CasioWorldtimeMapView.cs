/*
 * Pans an equirectangular world image inside an AbsoluteLayout so that a given latitude and
 * longitude sit at the view's centre, raised by a vertical offset. MoveTo either jumps straight to
 * the target or animates toward it from the stored place. Every step, and every size change, goes
 * through SetPlace and UpdatePosition, which compute the image's translation from the stored place
 * and the current size. The image fills the view exactly, so each degree maps to a fixed share of
 * the view's width or height.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace CASIO_UI_Kit
{
    public interface IWorldtimeMapView
    {
        /// <summary>
        /// Where on the view the place of the last MoveTo is.
        /// </summary>
        Point LastMovedCoord { get; }

        void MoveTo(double latitude, double longitude, float verticalOffset, bool animated, int durationMs, object timeZone);
    }

    /// <summary>
    /// The world map (an equirectangular image) with the cities on it; MoveTo centres a place.
    /// </summary>
    public class CasioWorldtimeMapView : AbsoluteLayout, IWorldtimeMapView
    {
        private const string ANIMATION_NAME = "CasioWorldtimeMapView_Move";

        public class CityInfo
        {
            public int Group;
            public int CityNo;
            public string CityName;
            public int Timezone;
            public double Latitude;
            public double Longitude;
        }

        private readonly CasioImage mMap;
        private double mLatitude;
        private double mLongitude;
        private float mVerticalOffset;

        public CasioWorldtimeMapView()
        {
            mMap = new CasioImage { Aspect = Aspect.Fill };
            // The proportional bounds 0,0,1,1 make the image the same size as the view, which the
            // position maths assume; clipping hides the parts moved outside the view.
            Children.Add(mMap, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            IsClippedToBounds = true;
            SizeChanged += (sender, e) => UpdatePosition();
        }

        public List<CityInfo> Cities { get; set; } = new List<CityInfo>();

        /// <summary>
        /// The time zone of the place last moved to.
        /// </summary>
        private object mTimeZone;

        public Point LastMovedCoord { get; private set; }

        /// <summary>
        /// Moves the map so that the place is at the view's centre, raised by verticalOffset.
        /// </summary>
        public void MoveTo(double latitude, double longitude, float verticalOffset, bool animated, int durationMs, object timeZone)
        {
            mTimeZone = timeZone;
            // Any move still running stops first, so two animations never write the place at once.
            this.AbortAnimation(ANIMATION_NAME);
            if (!animated || durationMs <= 0)
            {
                SetPlace(latitude, longitude, verticalOffset);
                return;
            }
            double fromLat = mLatitude;
            double fromLon = mLongitude;
            float fromOffset = mVerticalOffset;
            // Latitude, longitude and offset are interpolated together from the stored values in
            // 16 ms frames; the finish callback then sets the exact target.
            new Animation(v => SetPlace(fromLat + (latitude - fromLat) * v, fromLon + (longitude - fromLon) * v, (float)(fromOffset + (verticalOffset - fromOffset) * v)))
                .Commit(this, ANIMATION_NAME, 16, (uint)durationMs, Easing.CubicInOut, (v, c) => SetPlace(latitude, longitude, verticalOffset));
        }

        private void SetPlace(double latitude, double longitude, float verticalOffset)
        {
            mLatitude = latitude;
            mLongitude = longitude;
            mVerticalOffset = verticalOffset;
            UpdatePosition();
        }

        private void UpdatePosition()
        {
            // Before layout gives the view a size, the place is stored but nothing moves; the
            // SizeChanged handler applies it later.
            if (Width <= 0 || Height <= 0)
            {
                return;
            }
            // Longitude -180..180 maps to 0..Width, and latitude 90..-90 maps to 0..Height. In a
            // 360 by 180 view, latitude 45 and longitude 90 give x 270 and y 45, so the image
            // moves by -90 horizontally and 45 vertically.
            double x = (mLongitude + 180) / 360 * Width;
            double y = (90 - mLatitude) / 180 * Height;
            mMap.TranslationX = Width / 2 - x;
            mMap.TranslationY = Height / 2 - mVerticalOffset - y;
            // The recorded point is the view's centre less the offset, whatever place was moved
            // to.
            LastMovedCoord = new Point(Width / 2, Height / 2 - mVerticalOffset);
        }
    }
}
