/*
 * Drives the UI kit's navigation page on the test thread. Each test builds a CasioNavigationPage
 * over a root page, then pushes, pops, inserts or removes pages and overlays. It then checks the
 * page stack, each page's State, the visible labels found by walking the element tree, and the
 * hook order written to a shared log. The constructor binds the main queue and initialises
 * Xamarin.Forms before any page exists. Animated steps and delayed pops only finish when a test
 * runs that queue with MainQueue.RunFor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AndroidHost;
using CASIO_UI_Kit;
using Xamarin.Forms;
using Xunit;

namespace EDIFICE.Tests
{
    /// <summary>
    /// The rules of the UI kit's page stack (CasioNavigationPage): push, pop, pop-to, insert,
    /// remove, overlays, back, and the order of the pages' appearing hooks.
    /// </summary>
    [Collection("MainQueue")]
    public class UiKitTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this log starts empty in every test, and
        /// every LoggingPage made through Page appends to it.
        /// </summary>
        private readonly List<string> mLog = new List<string>();

        public UiKitTests()
        {
            MainQueue.BindToCurrentThread();
            Xamarin.Forms.Forms.Init(new Android.App.Activity(), null);
        }

        /// <summary>
        /// Writes each hook as Name.Hook to the shared log and shows its name in a Label, so Texts
        /// can tell which page is visible.
        /// </summary>
        private class LoggingPage : CasioContentPage
        {
            private readonly string mName;
            private readonly List<string> mLog;

            public LoggingPage(string name, List<string> log)
            {
                mName = name;
                mLog = log;
                Content = new Label { Text = name };
            }

            public bool Disposed { get; private set; }

            protected override void OnAppearingStarted() { mLog.Add(mName + ".AppearingStarted"); }

            protected override void OnAppearingFinished() { mLog.Add(mName + ".AppearingFinished"); }

            protected override void OnDisappearingStarted() { mLog.Add(mName + ".DisappearingStarted"); }

            protected override void OnDisappearingFinished() { mLog.Add(mName + ".DisappearingFinished"); }

            /// <summary>
            /// Disposed is set before the base runs so tests can see which pages the navigation
            /// page disposed when they left the stack.
            /// </summary>
            public override void Dispose()
            {
                Disposed = true;
                base.Dispose();
            }
        }

        /// <summary>
        /// Counts cancels and back presses. Show adds it to the given parent so Tree can find it,
        /// SendBackButtonPressed returns true to mark the press as handled, and IsCancelAtPop
        /// returns true.
        /// </summary>
        private class TestOverlay : AbsoluteLayout, ICasioOverlay
        {
            public int Cancels;
            public int Backs;

            public void Show(CasioNavigationPage nav, AbsoluteLayout parent) { parent.Children.Add(this); }

            public void OnCancel() { Cancels++; }

            public bool SendBackButtonPressed() { Backs++; return true; }

            public bool IsCancelAtPop() { return true; }
        }

        private LoggingPage Page(string name)
        {
            return new LoggingPage(name, mLog);
        }

        /// <summary>
        /// Every element under the navigation page's content, as the host walks them.
        /// </summary>
        private static List<Element> Tree(CasioNavigationPage nav)
        {
            // Walks depth first with an explicit stack from Content through LogicalChildren,
            // including the root; callers only search the result, so the reversed sibling order
            // does not matter.
            var all = new List<Element>();
            var pending = new Stack<Element>();
            pending.Push(nav.Content);
            while (pending.Count > 0)
            {
                Element e = pending.Pop();
                all.Add(e);
                foreach (Element child in ((IElementController)e).LogicalChildren)
                {
                    pending.Push(child);
                }
            }
            return all;
        }

        private static List<string> Texts(CasioNavigationPage nav)
        {
            // Only visible labels with non-null text count, so labels of pages hidden under the
            // top page drop out.
            return Tree(nav).OfType<Label>().Where(l => l.IsVisible).Select(l => l.Text).Where(t => t != null).ToList();
        }

        [Fact]
        public void Push_hooks_run_in_order_and_only_the_top_page_is_shown()
        {
            var a = Page("A");
            var b = Page("B");
            var nav = new CasioNavigationPage(a, new BoxView(), false);
            nav.Push(b, false);

            // Even without animation the full sequence runs: the constructor gives A both
            // appearing hooks, and during the push B starts appearing before A finishes
            // disappearing.
            Assert.Equal(new[]
            {
                "A.AppearingStarted", "A.AppearingFinished",
                "A.DisappearingStarted", "B.AppearingStarted", "A.DisappearingFinished", "B.AppearingFinished",
            }, mLog);
            Assert.Equal(CasioContentPage.PageState.AppearingIndex, b.State);
            Assert.Equal(CasioContentPage.PageState.DisappearingIndex, a.State);
            Assert.Contains("B", Texts(nav));
            Assert.DoesNotContain("A", Texts(nav));
        }

        [Fact]
        public void Animated_push_finishes_hooks_and_post_action_only_after_the_animation()
        {
            var a = Page("A");
            var nav = new CasioNavigationPage(a, new BoxView(), false);
            bool posted = false;
            // With animation on, only the starting hooks run at once; A's DisappearingFinished,
            // B's AppearingFinished and the posted action wait until the queue has run for 600 ms.
            nav.Push(Page("B"), null, true, null, () => posted = true);

            Assert.Equal("B.AppearingStarted", mLog.Last());
            Assert.False(posted);

            MainQueue.RunFor(TimeSpan.FromMilliseconds(600));

            Assert.Equal(new[] { "A.DisappearingFinished", "B.AppearingFinished" }, mLog.Skip(mLog.Count - 2));
            Assert.True(posted);
        }

        [Fact]
        public void Pop_and_pop_to_remove_the_pages_above_and_dispose_them()
        {
            var a = Page("A");
            var b = Page("B");
            var c = Page("C");
            var d = Page("D");
            var nav = new CasioNavigationPage(a, new BoxView(), false);
            nav.Push(b, false);
            nav.Push(c, false);
            nav.Push(d, false);

            // Popping D leaves three pages, with C on top at index 2 and the root at 0.
            nav.Pop(false);
            Assert.Equal(3, nav.CountPages);
            Assert.True(d.Disposed);
            Assert.Same(c, nav.PageAt(2));

            mLog.Clear();
            bool appeared = false;
            // The callback reads B's State when it is invoked, so appeared proves B is already
            // appearing when PopTo reports completion.
            nav.PopTo(b, false, null, () => appeared = b.State == CasioContentPage.PageState.AppearingIndex);
            Assert.Equal(2, nav.CountPages);
            Assert.Same(b, nav.PageAt(nav.CountPages - 1));
            Assert.Equal(-1, nav.PageIndex(c));
            Assert.True(c.Disposed);
            Assert.False(b.Disposed);
            Assert.True(appeared);
            // Pop-to logs the same interleaved order as push: the leaving page starts
            // disappearing, the target starts appearing, then both finish.
            Assert.Equal(new[] { "C.DisappearingStarted", "B.AppearingStarted", "C.DisappearingFinished", "B.AppearingFinished" }, mLog);
        }

        [Fact]
        public void Page_pushed_not_popable_is_kept_from_the_back_button_only()
        {
            var a = Page("A");
            var nav = new CasioNavigationPage(a, new BoxView(), false);
            // The final true keeps B from the back button, which returns false and leaves both
            // pages; PopTo still removes B.
            nav.Push(Page("B"), null, false, null, null, true);

            Assert.False(nav.SendBackButtonPressed());
            Assert.Equal(2, nav.CountPages);

            nav.PopTo(a, false);
            Assert.Equal(1, nav.CountPages);
        }

        [Fact]
        public void Insert_remove_and_remove_all_background_pages_leave_the_top_page_alone()
        {
            var top = Page("Top");
            var nav = new CasioNavigationPage(top, new BoxView(), false);
            mLog.Clear();
            var below = Page("Below");
            var root = Page("Root");

            // Both the int and uint overloads are used, and each insert at 0 goes to the bottom,
            // so Root ends below Below; inserts run no hooks and leave the page invisible.
            nav.InsertPage(below, 0);
            nav.InsertPage(root, 0u);
            Assert.Equal(new CasioContentPage[] { root, below, top }, Enumerable.Range(0, nav.CountPages).Select(nav.PageAt));
            Assert.Equal(CasioContentPage.PageState.InvisibleIndex, root.State);
            Assert.Empty(mLog);
            Assert.DoesNotContain("Below", Texts(nav));

            // With Root at 0, index 1 is Below; removing it disposes it.
            nav.RemovePage(1);
            Assert.Equal(-1, nav.PageIndex(below));
            Assert.True(below.Disposed);

            bool done = false;
            // The completion callback has already run when the call returns, only the top page is
            // left, and still no hooks are logged.
            nav.RemoveAllBackgroundPages(() => done = true);
            Assert.True(done);
            Assert.Equal(1, nav.CountPages);
            Assert.Same(top, nav.PageAt(0));
            Assert.Empty(mLog);
        }

        [Fact]
        public void Overlay_is_shown_above_the_page_and_cancelled_by_a_pop()
        {
            var a = Page("A");
            var b = Page("B");
            var nav = new CasioNavigationPage(a, new BoxView(), false);
            nav.Push(b, false);
            var overlay = new TestOverlay();

            nav.ShowOverlay(overlay);
            Assert.Contains(overlay, Tree(nav));
            Assert.Equal(CasioContentPage.PageState.OverlayIndex, b.State);

            // Back reaches the overlay first, and because it returns true the press counts as
            // handled and no page is popped.
            Assert.True(nav.SendBackButtonPressed());
            Assert.Equal(1, overlay.Backs);
            Assert.Equal(2, nav.CountPages);

            // Popping B cancels the overlay once and removes it from the tree.
            nav.Pop(false);
            Assert.Equal(1, overlay.Cancels);
            Assert.DoesNotContain(overlay, Tree(nav));

            // Show then Hide on the new top page A returns A to AppearingIndex.
            nav.ShowOverlay(overlay);
            nav.HideOverlay(overlay);
            Assert.DoesNotContain(overlay, Tree(nav));
            Assert.Equal(CasioContentPage.PageState.AppearingIndex, a.State);
        }

        [Fact]
        public void Back_without_overlay_pops_the_top_page()
        {
            var nav = new CasioNavigationPage(Page("A"), new BoxView(), false);
            // PopDelay is zeroed and the queue run for 600 ms so the pop started by back has
            // finished before the count is checked.
            nav.PopDelay = 0;
            nav.Push(Page("B"), false);

            Assert.True(nav.SendBackButtonPressed());
            MainQueue.RunFor(TimeSpan.FromMilliseconds(600));
            Assert.Equal(1, nav.CountPages);
            Assert.Contains("A", Texts(nav));
        }

        [Fact]
        public void Alert_shows_title_message_and_buttons_and_ok_gives_true()
        {
            var a = Page("A");
            var nav = new CasioNavigationPage(a, new BoxView(), false);

            // The alert's title, message and buttons appear in the navigation page's tree.
            // Clicking OK completes the task at once with true and takes the labels away.
            Task<bool> answer = a.ShowAlert("Title", "Message", "OK", "Cancel");
            Assert.Contains("Title", Texts(nav));
            Assert.Contains("Message", Texts(nav));
            Button ok = Tree(nav).OfType<Button>().Single(x => x.Text == "OK");

            ((IButtonController)ok).SendClicked();
            Assert.True(answer.IsCompleted && answer.Result);
            Assert.DoesNotContain("Title", Texts(nav));
        }

        [Fact]
        public void Null_background_keeps_the_shown_one_and_a_new_one_is_reported_once()
        {
            var first = new BoxView();
            var nav = new CasioNavigationPage(Page("A"), first, false);
            var changes = new List<View>();
            // The event fires only when the shown background changes. Pushing B with null keeps
            // the first view, pushing C reports the second view once, and popping back to B
            // reports the first view again.
            nav.OnBackgroundChanged += changes.Add;

            nav.Push(Page("B"), null, false);
            Assert.Empty(changes);
            var second = new BoxView();
            nav.Push(Page("C"), second, false);
            Assert.Equal(new View[] { second }, changes);
            nav.Pop(false);
            Assert.Equal(new View[] { second, first }, changes);
        }
    }
}
