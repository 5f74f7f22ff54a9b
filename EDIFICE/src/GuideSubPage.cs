using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// A guide page of one topic (connection, time reception, target time ...): a guide category
    /// page with the single category Detail and no category bar.
    /// </summary>
    internal abstract class GuideSubPage : GuideCategoryPage
    {
        protected GuideSubPage() : base(GuideCategoryPage.ShowType.Push)
        {
        }

        /// <summary>
        /// The page has no categories to switch, so its watch view keeps the mode it was made in.
        /// </summary>
        protected override WatchView.WatchMode[] WatchModes()
        {
            return new WatchView.WatchMode[] { WatchView.WatchMode.Default };
        }

        /// <summary>
        /// No category bar: its categories are layers of one picture, not topics to pick.
        /// </summary>
        protected override AbsoluteLayout CategoryBarLayout()
        {
            return new AbsoluteLayout();
        }

        protected override double CategoryBarHeight()
        {
            return 0;
        }

        protected override int CategoryBarColumn()
        {
            return 1;
        }

        protected override int CategoryBarRow()
        {
            return 1;
        }

        protected override double CategoryItemHeight()
        {
            return 0;
        }

        protected override double CategoryFontSize()
        {
            return 12;
        }
    }
}
