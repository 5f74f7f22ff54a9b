// Stand-in for the PopupManager of Xamarin.Forms.Platform.Android: Page.DisplayAlert and DisplayActionSheet as Android dialogs.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	internal static class PopupManager
	{
		public static void Subscribe(Activity activity)
		{
			MessagingCenter.Subscribe<Page, AlertArguments>(activity, Page.AlertSignalName, (sender, arguments) =>
			{
				var builder = new AlertDialog.Builder(activity);
				builder.SetTitle(arguments.Title);
				builder.SetMessage(arguments.Message);
				// In this stub the back key cannot close an alert. The library's alert can be
				// cancelled, and cancelling answers the page with false.
				builder.SetCancelable(false);
				if (arguments.Accept != null)
				{
					builder.SetPositiveButton(arguments.Accept, (o, e) => arguments.SetResult(true));
				}
				builder.SetNegativeButton(arguments.Cancel, (o, e) => arguments.SetResult(false));
				builder.Show();
			});
			MessagingCenter.Subscribe<Page, ActionSheetArguments>(activity, Page.ActionSheetSignalName, (sender, arguments) =>
			{
				new ActionSheetDialog(activity, arguments).Show();
			});
		}

		public static void Unsubscribe(Activity activity)
		{
			MessagingCenter.Unsubscribe<Page, AlertArguments>(activity, Page.AlertSignalName);
			MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(activity, Page.ActionSheetSignalName);
		}
	}

	/// <summary>A list of choices under a title; the choice (or Cancel, on back) answers the page.</summary>
	public class ActionSheetDialog : Dialog
	{
		private readonly ActionSheetArguments mArguments;

		internal ActionSheetDialog(Context context, ActionSheetArguments arguments) : base(context)
		{
			mArguments = arguments;
			var choices = new List<string>();
			if (arguments.Destruction != null)
			{
				choices.Add(arguments.Destruction);
			}
			choices.AddRange(arguments.Buttons.Where(b => b != null));
			if (arguments.Cancel != null)
			{
				choices.Add(arguments.Cancel);
			}
			Choices = choices;
		}

		public string Title => mArguments.Title;

		public IReadOnlyList<string> Choices { get; }

		public void Choose(int index)
		{
			Dismiss();
			mArguments.SetResult(Choices[index]);
		}

		public void Cancel()
		{
			Dismiss();
			mArguments.SetResult(mArguments.Cancel);
		}
	}
}
