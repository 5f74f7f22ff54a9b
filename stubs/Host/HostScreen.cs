// Part of the host program (stands in for a phone's touch screen): the Forms page as numbered text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using CASIO_UI_Kit;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace AndroidHost
{
	/// <summary>
	/// Prints what the user would see: each visible label, button, entry, switch, image and list
	/// row, numbered, and carries out touches on those numbers.
	/// </summary>
	public class HostScreen
	{
		private readonly List<ScreenItem> mItems = new List<ScreenItem>();
		private StringBuilder mText;
		private Page mRoot;

		/// <summary>
		/// Prints the page, or the Android dialogs over it when any are showing (they take the
		/// touches then). Of several child pages, the last one is on top and only it is shown.
		/// </summary>
		public string Render(Page page, IReadOnlyList<Dialog> dialogs)
		{
			mItems.Clear();
			mText = new StringBuilder();
			mRoot = dialogs.Count > 0 ? null : page;
			if (dialogs.Count > 0)
			{
				foreach (Dialog dialog in dialogs)
				{
					VisitDialog(dialog);
				}
			}
			else if (page == null)
			{
				mText.AppendLine("(no page)");
			}
			else
			{
				Visit(page, 0);
			}
			return mText.ToString();
		}

		public int Count => mItems.Count;

		public int Find(string text)
		{
			return mItems.FindIndex(i => i.Text.Contains(text)) + 1;
		}

		public Element ElementAt(int number)
		{
			return Item(number).Element;
		}

		private void VisitDialog(Dialog dialog)
		{
			if (dialog is ActionSheetDialog sheet)
			{
				Line(0, "== " + (sheet.Title ?? "choose") + " ==");
				for (int i = 0; i < sheet.Choices.Count; i++)
				{
					mItems.Add(new ScreenItem { Sheet = sheet, Row = i, Text = sheet.Choices[i] });
					Line(1, mItems.Count + ". " + sheet.Choices[i]);
				}
				return;
			}
			AlertContent content = (dialog as Android.App.AlertDialog)?.Content ?? (dialog as AndroidX.AppCompat.App.AlertDialog)?.Content;
			Line(0, "== dialog ==");
			if (content == null)
			{
				return;
			}
			if (!string.IsNullOrEmpty(content.Title))
			{
				Line(1, content.Title);
			}
			if (!string.IsNullOrEmpty(content.Message))
			{
				Line(1, content.Message);
			}
			foreach (var button in content.Buttons.OrderBy(b => -b.Key))
			{
				mItems.Add(new ScreenItem { AndroidButton = button.Value, Text = button.Value.Text });
				Line(1, mItems.Count + ". [" + button.Value.Text + "]");
			}
		}

		private void Visit(Element element, int depth)
		{
			if (element is VisualElement visual && (!visual.IsVisible || visual.Opacity <= 0))
			{
				return;
			}

			switch (element)
			{
				case Page page:
					string title = string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.GetType().Name + " \"" + page.Title + "\"";
					Line(depth, "== " + title + " ==");
					break;
				case Label label:
					string text = label.FormattedText?.ToString() ?? label.Text;
					if (!string.IsNullOrWhiteSpace(text))
					{
						Item(depth, element, text.Replace("\n", " / "));
					}
					return;
				case Button button:
					Item(depth, element, "[" + button.Text + "]" + (button.IsEnabled ? string.Empty : " (disabled)"));
					return;
				case Entry entry:
					Item(depth, element, "Entry: " + (string.IsNullOrEmpty(entry.Text) ? "(" + entry.Placeholder + ")" : entry.Text));
					return;
				case Switch toggle:
					Item(depth, element, "Switch: " + (toggle.IsToggled ? "on" : "off"));
					return;
				case Image image:
					string source = SourceName(image.Source);
					if (!string.IsNullOrEmpty(source))
					{
						Item(depth, element, "Image: " + source);
					}
					return;
				case ListView list:
					VisitRows(list, depth);
					return;
				case WebView web:
					Item(depth, element, "Web: " + WebText(web.Source));
					return;
			}

			var children = ((IElementController)element).LogicalChildren;
			var pages = children.OfType<Page>().ToList();
			int listed = mItems.Count;
			foreach (Element child in children)
			{
				if (child is Page && child != pages.Last())
				{
					continue;
				}
				Visit(child, depth + 1);
			}
			// A control that takes taps but shows no text or image of its own (e.g. an image button
			// whose image is missing) is still on the screen, by its name.
			if (mItems.Count == listed && element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
			{
				Item(depth, element, "Button: " + (string.IsNullOrEmpty(view.AutomationId) ? view.GetType().Name : view.AutomationId));
			}
		}

		private void VisitRows(ListView list, int depth)
		{
			var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
			for (int row = 0; row < cells.Count; row++)
			{
				Cell cell = cells[row];
				string text;
				switch (cell)
				{
					case TextCell textCell:
						text = textCell.Text + (string.IsNullOrEmpty(textCell.Detail) ? string.Empty : " / " + textCell.Detail);
						break;
					case ViewCell viewCell when viewCell.View != null:
						text = string.Join(" | ", Texts(viewCell.View));
						break;
					default:
						text = cell.BindingContext?.ToString();
						break;
				}
				mItems.Add(new ScreenItem { Element = cell, List = list, Row = row, Text = text ?? string.Empty });
				Line(depth, mItems.Count + ". row: " + text);
			}
		}

		private static IEnumerable<string> Texts(Element element)
		{
			if (element is VisualElement visual && (!visual.IsVisible || visual.Opacity <= 0))
			{
				yield break;
			}
			if (element is Label label && !string.IsNullOrWhiteSpace(label.FormattedText?.ToString() ?? label.Text))
			{
				yield return label.FormattedText?.ToString() ?? label.Text;
			}
			if (element is Switch toggle)
			{
				yield return "Switch: " + (toggle.IsToggled ? "on" : "off");
			}
			foreach (Element child in ((IElementController)element).LogicalChildren)
			{
				foreach (string text in Texts(child))
				{
					yield return text;
				}
			}
		}

		/// <summary>The start of the page's text, without its markup.</summary>
		private static string WebText(WebViewSource source)
		{
			switch (source)
			{
				case HtmlWebViewSource html:
					string text = Regex.Replace(Regex.Replace(html.Html ?? string.Empty, "<(script|style)[^>]*>.*?</\\1>|<[^>]+>", " ", RegexOptions.Singleline), "\\s+", " ").Trim();
					return text.Length > 80 ? text.Substring(0, 80) + "..." : text;
				case UrlWebViewSource url:
					return url.Url;
				default:
					return string.Empty;
			}
		}

		private static string SourceName(ImageSource source)
		{
			switch (source)
			{
				case FileImageSource file:
					return file.File;
				case UriImageSource uri:
					return uri.Uri?.ToString();
				case null:
					return null;
				default:
					return source.GetType().Name;
			}
		}

		private void Item(int depth, Element element, string text)
		{
			mItems.Add(new ScreenItem { Element = element, Text = text });
			Line(depth, mItems.Count + ". " + text);
		}

		/// <summary>Headers stand at the left, everything inside them one step in.</summary>
		private void Line(int depth, string text)
		{
			mText.Append(' ', depth > 0 ? 2 : 0).AppendLine(text);
		}

		private ScreenItem Item(int number)
		{
			if (number < 1 || number > mItems.Count)
			{
				throw new HostCommandException("no item " + number + " on the screen");
			}
			return mItems[number - 1];
		}

		/// <summary>
		/// A button's click, a list row's tap, a switch's flip, or else the tap gesture of the item or of the
		/// nearest view around it that has one.
		/// </summary>
		/// <returns>A note when the touch reached another view than the item, else null.</returns>
		public string Tap(int number)
		{
			var item = Item(number);
			if (item.AndroidButton != null)
			{
				item.AndroidButton.PerformClick();
				return null;
			}
			if (item.Sheet != null)
			{
				item.Sheet.Choose(item.Row);
				return null;
			}
			// A list row has no place of its own on the screen; the list's is taken.
			Element target = Covering(item.List ?? item.Element) ?? item.Element;
			if (item.List != null && target == item.Element)
			{
				CheckEnabled(item.List);
				CheckEnabled(item.Element);
				item.List.NotifyRowTapped(item.Row, (Cell)item.Element);
				return null;
			}
			string note = target == item.Element ? null : "(item " + number + " is covered; the tap reached " + target.GetType().Name + ")";
			Element handler = target;
			while (handler != null && !TakesTaps(handler))
			{
				handler = handler.Parent;
			}
			if (handler == null)
			{
				throw new HostCommandException("item " + number + " does not take taps");
			}
			CheckEnabled(handler);
			switch (handler)
			{
				case Button button:
					IButtonController controller = button;
					controller.SendPressed();
					controller.SendReleased();
					controller.SendClicked();
					break;
				case Switch toggle:
					toggle.IsToggled = !toggle.IsToggled;
					break;
				default:
					TapOf(handler).SendTapped((View)handler);
					break;
			}
			return note;
		}

		private static bool TakesTaps(Element element)
		{
			return element is Button || element is Switch || TapOf(element) != null;
		}

		private static TapGestureRecognizer TapOf(Element element)
		{
			return (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
		}

		/// <summary>
		/// The view that takes a touch at the item's centre when it is one drawn above the item
		/// (a later child of a layout on the way up), as Android gives the touch to the top view.
		/// </summary>
		private Element Covering(Element element)
		{
			if (!(element is VisualElement visual) || visual.Width <= 0 || visual.Height <= 0 || mRoot == null)
			{
				return null;
			}
			Rectangle bounds = Bounds(visual);
			Element hit = HitTest(mRoot, bounds.Center);
			for (Element e = element; e != null; e = e.Parent)
			{
				if (e == hit)
				{
					return null;
				}
			}
			return hit != null && !((IElementController)hit).Descendants().Contains(element) ? hit : null;
		}

		private static Element HitTest(Element element, Point point)
		{
			bool self = true;
			if (element is VisualElement visual)
			{
				if (!visual.IsVisible || (!(element is Page) && (visual.Width <= 0 || !Bounds(visual).Contains(point))))
				{
					return null;
				}
				if (visual.InputTransparent)
				{
					if (!(element is Layout layout) || layout.CascadeInputTransparent)
					{
						return null;
					}
					self = false;
				}
			}
			var children = ((IElementController)element).LogicalChildren;
			for (int i = children.Count - 1; i >= 0; i--)
			{
				Element hit = HitTest(children[i], point);
				if (hit != null)
				{
					return hit;
				}
			}
			return self && TakesTaps(element) ? element : null;
		}

		/// <summary>The element's bounds on the screen: its place in each parent, moved by translations and scrolling.</summary>
		private static Rectangle Bounds(VisualElement visual)
		{
			double x = 0;
			double y = 0;
			for (Element e = visual; e != null; e = e.Parent)
			{
				if (e is VisualElement v)
				{
					x += v.X + v.TranslationX;
					y += v.Y + v.TranslationY;
				}
				if (e != visual && e is ScrollView scroll)
				{
					x -= scroll.ScrollX;
					y -= scroll.ScrollY;
				}
			}
			return new Rectangle(x, y, visual.Width, visual.Height);
		}

		/// <summary>Scrolls the web page or scroll view the item is in to its end.</summary>
		public void Scroll(int number)
		{
			for (Element e = Item(number).Element; e != null; e = e.Parent)
			{
				if (e is CasioWebView web)
				{
					web.SendScrolled(new Point(0, 1.0));
					return;
				}
				if (e is ScrollView scroll)
				{
					scroll.SetScrolledPosition(0, Math.Max(0, scroll.ContentSize.Height - scroll.Height));
					return;
				}
			}
			throw new HostCommandException("item " + number + " does not scroll");
		}

		/// <returns>The note of the tap when a view above the entry took the touch, else null.</returns>
		public string Type(int number, string text)
		{
			var entry = Item(number).Element as Entry ?? throw new HostCommandException("item " + number + " is not an entry");
			if (Covering(entry) != null)
			{
				return Tap(number);
			}
			CheckEnabled(entry);
			entry.Text = text;
			entry.SendCompleted();
			return null;
		}

		/// <returns>The note of the tap when a view above the switch took the touch, else null.</returns>
		public string Toggle(int number)
		{
			var item = Item(number);
			// A list row's switch is the switch in its view.
			var toggle = (item.Element is ViewCell cell ? SwitchIn(cell.View) : item.Element as Switch) ?? throw new HostCommandException("item " + number + " is not a switch");
			if (Covering(item.List ?? item.Element) != null)
			{
				return Tap(number);
			}
			CheckEnabled(toggle);
			toggle.IsToggled = !toggle.IsToggled;
			return null;
		}

		private static Switch SwitchIn(Element element)
		{
			return element as Switch ?? ((IElementController)element).LogicalChildren.Select(SwitchIn).FirstOrDefault(found => found != null);
		}

		/// <summary>A touch does not reach a view that is disabled, touch-transparent, or under a disabled or touch-transparent parent.</summary>
		private static void CheckEnabled(Element element)
		{
			for (Element e = element; e != null; e = e.Parent)
			{
				bool transparent = e is VisualElement v && v.InputTransparent && (e == element || !(e is Layout layout) || layout.CascadeInputTransparent);
				if ((e is VisualElement visual && (!visual.IsEnabled || transparent)) || (e is Cell cell && !cell.IsEnabled))
				{
					throw new HostCommandException("that item does not take touches now");
				}
			}
		}
	}

	internal class ScreenItem
	{
		public Element Element;
		public ListView List;
		public int Row;
		public Android.Widget.Button AndroidButton;
		public ActionSheetDialog Sheet;
		public string Text;
	}

	public class HostCommandException : Exception
	{
		public HostCommandException(string message) : base(message)
		{
		}
	}
}
