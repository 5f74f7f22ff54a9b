// Stand-in for Mono.Android's Android.App.Dialog and AlertDialog (and AndroidX.AppCompat's AlertDialog):
// a shown dialog is listed in Dialog.Showing for the host to print; tapping a button (PerformClick)
// runs its handler and dismisses the dialog.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Widget;

namespace Android.App
{
	public class Dialog : Java.Lang.Object, IDialogInterface
	{
		private static readonly List<Dialog> mShowing = new List<Dialog>();
		private IDialogInterfaceOnShowListener mOnShowListener;

		public Dialog(Context context)
		{
			Context = context;
		}

		public Context Context { get; }

		/// <summary>The dialogs on the screen, oldest first.</summary>
		public static IReadOnlyList<Dialog> Showing
		{
			get
			{
				lock (mShowing)
				{
					return mShowing.ToArray();
				}
			}
		}

		public bool IsShowing { get; private set; }

		public virtual void SetOnShowListener(IDialogInterfaceOnShowListener listener)
		{
			mOnShowListener = listener;
		}

		public virtual void Show()
		{
			if (IsShowing)
			{
				return;
			}
			IsShowing = true;
			lock (mShowing)
			{
				mShowing.Add(this);
			}
			// The listener runs at once inside Show, while Android posts it as a message to the
			// main thread and runs it after Show returns.
			mOnShowListener?.OnShow(this);
		}

		public virtual void Dismiss()
		{
			IsShowing = false;
			lock (mShowing)
			{
				mShowing.Remove(this);
			}
		}
	}

	/// <summary>The content of an alert dialog: title, message, icon and up to three buttons.</summary>
	public sealed class AlertContent
	{
		private readonly Dictionary<int, Button> mButtons = new Dictionary<int, Button>();

		public string Title { get; internal set; }

		public string Message { get; internal set; }

		public int IconId { get; internal set; }

		/// <summary>
		/// Only recorded: nothing in this stub cancels a dialog, while Android cancels a cancelable
		/// dialog on the back key.
		/// </summary>
		public bool Cancelable { get; internal set; } = true;

		/// <summary>The buttons by DialogButtonType (Positive -1, Negative -2, Neutral -3).</summary>
		public IReadOnlyDictionary<int, Button> Buttons => mButtons;

		internal void SetButton(Context context, IDialogInterface dialog, DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
		{
			var button = new Button(context) { Text = text };
			button.Click += (sender, e) =>
			{
				handler?.Invoke(dialog, new DialogClickEventArgs((int)which));
				dialog.Dismiss();
			};
			mButtons[(int)which] = button;
		}

		internal Button GetButton(int whichButton) => mButtons.TryGetValue(whichButton, out var button) ? button : null;
	}

	public class AlertDialog : Dialog
	{
		protected AlertDialog(Context context) : base(context)
		{
		}

		public AlertContent Content { get; } = new AlertContent();

		public virtual Button GetButton(int whichButton) => Content.GetButton(whichButton);

		public class Builder : Java.Lang.Object
		{
			private readonly AlertDialog mDialog;

			public Builder(Context context)
			{
				mDialog = new AlertDialog(context);
			}

			public virtual Builder SetTitle(string title)
			{
				mDialog.Content.Title = title;
				return this;
			}

			public virtual Builder SetMessage(string message)
			{
				mDialog.Content.Message = message;
				return this;
			}

			public virtual Builder SetCancelable(bool cancelable)
			{
				mDialog.Content.Cancelable = cancelable;
				return this;
			}

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				mDialog.Content.SetButton(mDialog.Context, mDialog, DialogButtonType.Positive, text, handler);
				return this;
			}

			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				mDialog.Content.SetButton(mDialog.Context, mDialog, DialogButtonType.Negative, text, handler);
				return this;
			}

			/// <summary>
			/// Returns the same dialog on every call, so later builder calls change a dialog
			/// already made, unlike Android, where Create and Show each build a new AlertDialog.
			/// </summary>
			public virtual AlertDialog Create() => mDialog;

			public virtual AlertDialog Show()
			{
				mDialog.Show();
				return mDialog;
			}
		}
	}
}

namespace AndroidX.AppCompat.App
{
	public class AppCompatDialog : Android.App.Dialog
	{
		public AppCompatDialog(Context context) : base(context)
		{
		}
	}

	public class AlertDialog : AppCompatDialog
	{
		protected AlertDialog(Context context) : base(context)
		{
		}

		public Android.App.AlertContent Content { get; } = new Android.App.AlertContent();

		public virtual Button GetButton(int whichButton) => Content.GetButton(whichButton);

		public class Builder : Java.Lang.Object
		{
			private readonly AlertDialog mDialog;

			public Builder(Context context)
			{
				mDialog = new AlertDialog(context);
			}

			public virtual Builder SetTitle(string title)
			{
				mDialog.Content.Title = title;
				return this;
			}

			public virtual Builder SetMessage(string message)
			{
				mDialog.Content.Message = message;
				return this;
			}

			public virtual Builder SetIcon(int iconId)
			{
				mDialog.Content.IconId = iconId;
				return this;
			}

			public virtual Builder SetCancelable(bool cancelable)
			{
				mDialog.Content.Cancelable = cancelable;
				return this;
			}

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				mDialog.Content.SetButton(mDialog.Context, mDialog, DialogButtonType.Positive, text, handler);
				return this;
			}

			public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler)
			{
				return SetPositiveButton(mDialog.Context.Resources.GetString(textId), handler);
			}

			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				mDialog.Content.SetButton(mDialog.Context, mDialog, DialogButtonType.Negative, text, handler);
				return this;
			}

			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				mDialog.Content.SetButton(mDialog.Context, mDialog, DialogButtonType.Neutral, text, handler);
				return this;
			}

			public virtual AlertDialog Create() => mDialog;

			public virtual AlertDialog Show()
			{
				mDialog.Show();
				return mDialog;
			}
		}
	}
}
