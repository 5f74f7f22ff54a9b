// Part of the host program (stands in for a phone's touch screen): the Forms page as numbered text.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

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

		/// <summary>
		/// Prints the page, or the Android dialogs over it when any are showing (they take the
		/// touches then). Of several child pages, the last one is on top and only it is shown.
		/// </summary>
		public string Render(Page page, IReadOnlyList<Dialog> dialogs)
		{
			mItems.Clear();
			mText = new StringBuilder();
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
					Item(depth, element, "Image: " + SourceName(image.Source));
					return;
				case ListView list:
					VisitRows(list, depth);
					return;
			}

			var children = ((IElementController)element).LogicalChildren;
			var pages = children.OfType<Page>().ToList();
			foreach (Element child in children)
			{
				if (child is Page && child != pages.Last())
				{
					continue;
				}
				Visit(child, depth + 1);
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
			foreach (Element child in ((IElementController)element).LogicalChildren)
			{
				foreach (string text in Texts(child))
				{
					yield return text;
				}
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
					return "(none)";
				default:
					return source.GetType().Name;
			}
		}

		private void Item(int depth, Element element, string text)
		{
			mItems.Add(new ScreenItem { Element = element, Text = text });
			Line(depth, mItems.Count + ". " + text);
		}

		private void Line(int depth, string text)
		{
			mText.Append(' ', depth * 2).AppendLine(text);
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
		public void Tap(int number)
		{
			var item = Item(number);
			if (item.AndroidButton != null)
			{
				item.AndroidButton.PerformClick();
				return;
			}
			if (item.List != null)
			{
				CheckEnabled(item.List);
				CheckEnabled(item.Element);
				item.List.NotifyRowTapped(item.Row, (Cell)item.Element);
				return;
			}
			CheckEnabled(item.Element);
			if (item.Element is Button button)
			{
				IButtonController controller = button;
				controller.SendPressed();
				controller.SendReleased();
				controller.SendClicked();
				return;
			}
			if (item.Element is Switch toggle)
			{
				toggle.IsToggled = !toggle.IsToggled;
				return;
			}
			for (Element e = item.Element; e != null; e = e.Parent)
			{
				if (e is View view)
				{
					var tap = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
					if (tap != null)
					{
						tap.SendTapped(view);
						return;
					}
				}
			}
			throw new HostCommandException("item " + number + " does not take taps");
		}

		public void Type(int number, string text)
		{
			var entry = Item(number).Element as Entry ?? throw new HostCommandException("item " + number + " is not an entry");
			CheckEnabled(entry);
			entry.Text = text;
			entry.SendCompleted();
		}

		public void Toggle(int number)
		{
			var toggle = Item(number).Element as Switch ?? throw new HostCommandException("item " + number + " is not a switch");
			CheckEnabled(toggle);
			toggle.IsToggled = !toggle.IsToggled;
		}

		/// <summary>A touch does not reach a view that is disabled or under a disabled or touch-transparent parent.</summary>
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
		public string Text;
	}

	public class HostCommandException : System.Exception
	{
		public HostCommandException(string message) : base(message)
		{
		}
	}
}
