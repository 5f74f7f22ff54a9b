/*
 * Kit controls built on Xamarin.Forms views, most adding one behaviour through events or property
 * setters. CasioEntry filters its text against a pattern in TextChanged, and CasioKeyboardEntry
 * adds a length cut and announces when it gets the focus. CasioKeyboardView follows one such entry
 * at a time and hides itself when that entry loses focus. CasioGradientView and CasioShapeView
 * rebuild their brush or corner radii from stored fields whenever a property changes. Several
 * constructors read colours by their ThemeKey constants through KitTheme and keep the platform
 * defaults when no theme is available.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace CASIO_UI_Kit
{
    /// <summary>
    /// A text entry whose text must match RegexPattern; a change that doesn't match is undone.
    /// </summary>
    public class CasioEntry : Entry
    {
        public const string ThemeKey = "CasioEntry";

        public static class Alignment
        {
            public const TextAlignment Start = TextAlignment.Start;
            public const TextAlignment Center = TextAlignment.Center;
            public const TextAlignment End = TextAlignment.End;
        }

        public CasioEntry()
        {
            // Theme is null unless the current Application implements ICasioUIKit, so colours are
            // taken from it only when one is there.
            ICasioTheme theme = KitTheme.Theme;
            if (theme != null)
            {
                TextColor = theme.GetTextColor(ThemeKey);
                BackgroundColor = theme.GetBackgroundColor(ThemeKey);
            }
            TextChanged += (sender, e) =>
            {
                // Regex.IsMatch finds a match anywhere in the text unless the pattern is anchored.
                // With the pattern "^[0-9]*$", typing 12a puts the text back to 12. Setting Text
                // raises TextChanged again, this time with the old text.
                if (RegexPattern != null && e.NewTextValue != null && !Regex.IsMatch(e.NewTextValue, RegexPattern))
                {
                    Text = e.OldTextValue;
                }
            };
        }

        public string RegexPattern { get; set; }

        public bool NeedInnerPadding { get; set; }

        /// <summary>
        /// Space between the entry's edge and its text, used when NeedInnerPadding is set.
        /// </summary>
        public Thickness InnerPadding { get; set; }
    }

    /// <summary>
    /// An entry typed through a CasioKeyboardView; it raises OnChangeEntry when it gets the focus.
    /// </summary>
    public class CasioKeyboardEntry : CasioEntry
    {
        public event Action<CasioKeyboardEntry> OnChangeEntry;

        public CasioKeyboardEntry()
        {
            Focused += (sender, e) => OnChangeEntry?.Invoke(this);
            // The base constructor has already subscribed the pattern check, and handlers run in
            // subscription order, so this length cut runs after that check.
            TextChanged += (sender, e) =>
            {
                // A MaxTextLength of 0 or less turns the cut off; with a limit of 4, the text
                // 12345 becomes 1234.
                if (MaxTextLength > 0 && e.NewTextValue != null && e.NewTextValue.Length > MaxTextLength)
                {
                    Text = e.NewTextValue.Substring(0, MaxTextLength);
                }
            };
        }

        public int MaxTextLength
        {
            // The property shares Entry.MaxLength, so the platform's input limit and the cut in
            // TextChanged use one value.
            get { return MaxLength; }
            set { MaxLength = value; }
        }
    }

    /// <summary>
    /// The keyboard area under an entry: shown while an entry is set.
    /// </summary>
    public class CasioKeyboardView : ContentView
    {
        private CasioKeyboardEntry mEntry;

        public CasioKeyboardView()
        {
            IsVisible = false;
        }

        /// <summary>
        /// The handler moves from the old entry to the new one, so only the current entry's loss of
        /// focus hides the view. Passing the same entry again leaves it subscribed once, and
        /// passing null hides the view.
        /// </summary>
        public void SetEntry(CasioKeyboardEntry entry)
        {
            if (mEntry != null)
            {
                mEntry.Unfocused -= OnEntryUnfocused;
            }
            mEntry = entry;
            if (mEntry != null)
            {
                mEntry.Unfocused += OnEntryUnfocused;
            }
            IsVisible = mEntry != null;
        }

        private void OnEntryUnfocused(object sender, FocusEventArgs e)
        {
            // Clearing through SetEntry also removes this handler from the entry that lost focus.
            SetEntry(null);
        }
    }

    /// <summary>
    /// A view filled with a linear gradient: from GradientStartColor to GradientEndColor, or in
    /// multi-color mode through GradientColors at GradientPoints (0..1).
    /// </summary>
    public class CasioGradientView : BoxView
    {
        public enum Direction
        {
            None,
            Horizontal,
            RightToLeft,
            TopToBottom,
            BOTTOM_TO_TOP,
        }

        private Direction mDirection = Direction.TopToBottom;
        private Color mStartColor = Color.Transparent;
        private Color mEndColor = Color.Transparent;
        private bool mMultiColorMode;
        private Color[] mColors;
        private double[] mPoints;

        public CasioGradientView()
        {
            // The box's own fill stays transparent, so the Background brush is what shows.
            Color = Color.Transparent;
            UpdateBrush();
        }

        public Direction GradientDirection
        {
            get { return mDirection; }
            set { mDirection = value; UpdateBrush(); }
        }

        public Color GradientStartColor
        {
            get { return mStartColor; }
            set { mStartColor = value; UpdateBrush(); }
        }

        public Color GradientEndColor
        {
            get { return mEndColor; }
            set { mEndColor = value; UpdateBrush(); }
        }

        public bool GradientMultiColorMode
        {
            get { return mMultiColorMode; }
            set { mMultiColorMode = value; UpdateBrush(); }
        }

        public Color[] GradientColors
        {
            get { return mColors; }
            set { mColors = value; UpdateBrush(); }
        }

        public double[] GradientPoints
        {
            get { return mPoints; }
            set { mPoints = value; UpdateBrush(); }
        }

        /// <summary>
        /// Runs from the constructor and from every setter; each call builds a new stop list and a
        /// new brush from the stored fields.
        /// </summary>
        private void UpdateBrush()
        {
            var stops = new GradientStopCollection();
            // In multi-colour mode with no colour array, the start and end colours are used
            // instead.
            if (mMultiColorMode && mColors != null)
            {
                for (int i = 0; i < mColors.Length; i++)
                {
                    // A missing point falls back to even spacing by index: three colours without
                    // points get 0, 0.5 and 1, and a single colour gets 0. Extra points are
                    // ignored.
                    float offset = mPoints != null && i < mPoints.Length ? (float)mPoints[i] : (mColors.Length > 1 ? (float)i / (mColors.Length - 1) : 0f);
                    stops.Add(new GradientStop(mColors[i], offset));
                }
            }
            else
            {
                stops.Add(new GradientStop(mStartColor, 0f));
                stops.Add(new GradientStop(mEndColor, 1f));
            }

            if (mDirection == Direction.None)
            {
                // None draws one solid colour: the first stop's colour, or transparent when
                // multi-colour mode was given an empty array.
                Background = new SolidColorBrush(stops.Count > 0 ? stops[0].Color : Color.Transparent);
                return;
            }

            Point start;
            Point end;
            // Points are relative to the view, 0..1 on each axis; TopToBottom falls to the default
            // case.
            switch (mDirection)
            {
                case Direction.Horizontal:
                    start = new Point(0, 0);
                    end = new Point(1, 0);
                    break;
                case Direction.RightToLeft:
                    start = new Point(1, 0);
                    end = new Point(0, 0);
                    break;
                case Direction.BOTTOM_TO_TOP:
                    start = new Point(0, 1);
                    end = new Point(0, 0);
                    break;
                default:
                    start = new Point(0, 0);
                    end = new Point(0, 1);
                    break;
            }
            Background = new LinearGradientBrush(stops, start, end);
        }
    }

    /// <summary>
    /// A filled rectangle, or a rectangle whose corners flagged in Corner (top-left, top-right,
    /// bottom-left, bottom-right) are rounded by CornerRadius.
    /// </summary>
    public class CasioShapeView : BoxView
    {
        public enum ShapeType
        {
            Rectangle,
            RoundRectangle,
        }

        private ShapeType mShape = ShapeType.Rectangle;
        private double mCornerRadius;
        private bool[] mCorner = { true, true, true, true };

        public ShapeType Shape
        {
            get { return mShape; }
            set { mShape = value; UpdateCorners(); }
        }

        public double BorderWidth { get; set; }

        public double BorderRadius { get; set; }

        public new double CornerRadius
        {
            get { return mCornerRadius; }
            set { mCornerRadius = value; UpdateCorners(); }
        }

        public bool[] Corner
        {
            get { return mCorner; }
            set { mCorner = value; UpdateCorners(); }
        }

        private void UpdateCorners()
        {
            if (mShape == ShapeType.Rectangle)
            {
                // A plain rectangle ignores both the radius and the corner flags.
                base.CornerRadius = new CornerRadius(0);
                return;
            }
            // The flags map by index to top-left, top-right, bottom-left and bottom-right. A null
            // array rounds every corner, and a short array leaves the missing corners square.
            // Corner {true,false,false,true} with radius 8 gives 8,0,0,8.
            Func<int, double> radius = i => mCorner == null || (i < mCorner.Length && mCorner[i]) ? mCornerRadius : 0;
            // base.CornerRadius is the BoxView property hidden by the double CornerRadius above,
            // and it is the one that is drawn.
            base.CornerRadius = new CornerRadius(radius(0), radius(1), radius(2), radius(3));
        }
    }

    /// <summary>
    /// A thin line.
    /// </summary>
    public class CasioSeparator : BoxView
    {
        public const string ThemeKey = "CasioSeparator";

        public CasioSeparator()
        {
            HeightRequest = 1;
            // The colour is the theme's background colour for the separator key; without a theme,
            // the BoxView default stays.
            ICasioTheme theme = KitTheme.Theme;
            if (theme != null)
            {
                Color = theme.GetBackgroundColor(ThemeKey);
            }
        }
    }

    public class CasioListView : ListView
    {
        public const string ThemeKey = "CasioListView";

        public enum SelectionStyleState
        {
            None,
            Highlighted,
        }

        private SelectionStyleState mSelectionStyle = SelectionStyleState.Highlighted;

        public CasioListView()
        {
        }

        public CasioListView(ListViewCachingStrategy strategy)
            : base(strategy)
        {
        }

        /// <summary>
        /// None shows no selection: a tapped row is not kept selected (ItemTapped still comes).
        /// </summary>
        public SelectionStyleState SelectionStyle
        {
            get { return mSelectionStyle; }
            set
            {
                mSelectionStyle = value;
                // Any value other than None maps to single selection.
                SelectionMode = value == SelectionStyleState.None ? ListViewSelectionMode.None : ListViewSelectionMode.Single;
            }
        }
    }

    public class CasioCell : ViewCell
    {
    }

    public class CasioSwitch : Switch
    {
        public const string ThemeKeyTrackOnKey = "CasioSwitch.TrackOn";
        public const string ThemeKeyTrackOffKey = "CasioSwitch.TrackOff";

        private Color mTrackOffColor = Color.Default;

        public CasioSwitch()
        {
            ICasioTheme theme = KitTheme.Theme;
            if (theme != null)
            {
                OnColor = theme.GetBackgroundColor(ThemeKeyTrackOnKey);
                // Switch has no property for the off colour, so it is kept here and drawn as the
                // background while the switch is off.
                mTrackOffColor = theme.GetBackgroundColor(ThemeKeyTrackOffKey);
            }
            Toggled += (sender, e) => UpdateTrack();
        }

        public Color TrackOnColor
        {
            get { return OnColor; }
            set { OnColor = value; UpdateTrack(); }
        }

        public Color TrackOffColor
        {
            get { return mTrackOffColor; }
            set { mTrackOffColor = value; UpdateTrack(); }
        }

        private void UpdateTrack()
        {
            // When the switch is on, the background clears and the platform shows OnColor; when it
            // is off, the stored off colour fills behind it. This runs on each toggle and whenever
            // either colour is set.
            BackgroundColor = IsToggled ? Color.Transparent : mTrackOffColor;
        }
    }

    public class CasioSwitchCompat : CasioSwitch
    {
        public string ThumbImageSource { get; set; }

        public string TrackImageSource { get; set; }
    }

    /// <summary>
    /// A web view that reports its scroll position.
    /// </summary>
    public class CasioWebView : WebView
    {
        public event Action<Point> Scrolled;

        public Point ScrollPosition { get; private set; }

        /// <summary>
        /// Called by the platform when the page scrolls.
        /// </summary>
        public void SendScrolled(Point position)
        {
            // The position is stored before the event fires, so handlers that read ScrollPosition
            // see the new value.
            ScrollPosition = position;
            Scrolled?.Invoke(position);
        }
    }

    public class CasioSearchBar : SearchBar
    {
        public const string ThemeKey = "CasioSearchBar";
        public const string ThemeIconSearchColorKey = "CasioSearchBar.IconSearchColor";
        public const string ThemePlaceholderColorKey = "CasioSearchBar.PlaceholderColor";
        public const string ThemeCancelButtonImageKey = "CasioSearchBar.CancelButtonImage";
    }

    public class CasioGraphImage : CasioImage
    {
        public const string ThemeKey = "CasioGraphImage";
        public const string ThemeKeyOffset = "CasioGraphImage.Offset";
    }

    public class CasioGraphView : ContentView
    {
        public const string ThemeKeyLine = "CasioGraphView.Line";
        public const string ThemeKeyCurrent = "CasioGraphView.Current";
    }

    public class CasioHomeStatusGraphView : ContentView
    {
        public const string ThemeKey_Label = "CasioHomeStatusGraphView.Label";
        public const string ThemeKey_CurrentLine = "CasioHomeStatusGraphView.CurrentLine";
    }
}
