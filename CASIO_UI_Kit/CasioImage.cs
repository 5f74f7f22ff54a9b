using System;
using Xamarin.Forms;

namespace CASIO_UI_Kit
{
    /// <summary>
    /// An image from a resource name.
    /// </summary>
    public class CasioImage : Image
    {
        [Flags]
        public enum FitSizeFlags
        {
            Width = 1,
            Height = 2,
        }

        /// <summary>
        /// Which sides the image is fitted to; the other side follows the image's aspect.
        /// </summary>
        public FitSizeFlags FitSize
        {
            get { return mFitSize; }
            set
            {
                mFitSize = value;
                Aspect = value == (FitSizeFlags.Width | FitSizeFlags.Height) ? Aspect.Fill : Aspect.AspectFit;
            }
        }

        private FitSizeFlags mFitSize;
    }

    /// <summary>
    /// An image drawn at a fixed size and shown only inside ClippingRect, for lines that grow.
    /// </summary>
    public class CasioAnimatableImage : CasioImage
    {
        private Rectangle mClippingRect;

        public CasioAnimatableImage(double width, double height)
        {
            DisplayingWidth = width;
            DisplayingHeight = height;
            WidthRequest = width;
            HeightRequest = height;
            Aspect = Aspect.Fill;
            mClippingRect = new Rectangle(0, 0, width, height);
        }

        public double DisplayingWidth { get; private set; }

        public double DisplayingHeight { get; private set; }

        public Rectangle ClippingRect
        {
            get { return mClippingRect; }
            set
            {
                mClippingRect = value;
                Clip = new Xamarin.Forms.Shapes.RectangleGeometry(value);
            }
        }
    }

    /// <summary>
    /// A frame animation over the images source_0 ... source_(count-1).
    /// </summary>
    public class CasioFlipAnimationImage : CasioImage
    {
        private const string ANIMATION_NAME = "CasioFlipAnimationImage";
        private string mSource;

        public CasioFlipAnimationImage()
        {
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(IsVisible) || e.PropertyName == nameof(Parent))
                {
                    Restart();
                }
            };
        }

        public string FlipAnimationSource
        {
            get { return mSource; }
            set
            {
                mSource = value;
                Restart();
            }
        }

        public int FlipAnimationImageCount { get; set; }

        /// <summary>
        /// Milliseconds for one pass over all frames.
        /// </summary>
        public int FlipAnimationDuration { get; set; }

        /// <summary>
        /// Passes to run; 0 repeats for ever.
        /// </summary>
        public int FlipAnimationRepeatCount { get; set; }

        private void Restart()
        {
            this.AbortAnimation(ANIMATION_NAME);
            if (mSource == null || FlipAnimationImageCount <= 0)
            {
                return;
            }
            Source = mSource + "_0";
            if (!IsVisible || Parent == null || FlipAnimationDuration <= 0)
            {
                return;
            }
            int passes = 0;
            var animation = new Animation(v =>
            {
                int frame = Math.Min(FlipAnimationImageCount - 1, (int)(v * FlipAnimationImageCount));
                Source = mSource + "_" + frame;
            }, 0, 1);
            animation.Commit(this, ANIMATION_NAME, 16, (uint)FlipAnimationDuration, Easing.Linear, null,
                () => FlipAnimationRepeatCount == 0 || ++passes < FlipAnimationRepeatCount);
        }
    }
}
