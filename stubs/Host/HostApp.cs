// Part of the host program (stands in for Android starting and running the app): the start sequence,
// the activity stack, and the commands a person gives through the text screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Runtime;
using CASIO_UI_Kit;
using EDIFICE.Droid;

namespace AndroidHost
{
	/// <summary>
	/// Does Android's part and no more: creates MyApplication and runs OnCreate, creates the
	/// activities the app starts (MainActivity first) and runs their lifecycle, and runs the
	/// one main-thread queue. Program and the tests drive the app through this class.
	/// </summary>
	public class HostApp
	{
		public const string Help = "commands: tap N|TEXT | type N TEXT | toggle N|TEXT | scroll N|TEXT | back | wait SECONDS | bluetooth on|off | location on|off | permissions allow|deny | timezone ZONE | calendar ACCOUNT YYYY-MM-DD HH:MM TITLE | quit";

		private static readonly TimeSpan Settle = TimeSpan.FromMilliseconds(500);

		private readonly Dictionary<string, Action<string[]>> mCommands = new Dictionary<string, Action<string[]>>();
		private readonly List<Activity> mActivities = new List<Activity>();
		private readonly HashSet<Activity> mStarted = new HashSet<Activity>();
		private readonly HashSet<Activity> mResumed = new HashSet<Activity>();
		private readonly Dictionary<Activity, int> mAnsweredRequests = new Dictionary<Activity, int>();
		private readonly Dictionary<Activity, int> mAnsweredResults = new Dictionary<Activity, int>();
		private readonly List<(Activity activity, (string[] permissions, int requestCode) request)> mAskedPermissions = new List<(Activity, (string[], int))>();
		private bool mDenyPermissions;
		private readonly StringBuilder mNotes = new StringBuilder();
		private readonly HostScreen mScreen = new HostScreen();

		public HostApp()
		{
			AddCommand("tap", args => Note(mScreen.Tap(Number(args))));
			AddCommand("type", args => Note(mScreen.Type(Number(args), string.Join(" ", args.Skip(2)))));
			AddCommand("toggle", args => Note(mScreen.Toggle(Number(args))));
			AddCommand("scroll", args => mScreen.Scroll(Number(args)));
			AddCommand("back", args => Back());
			AddCommand("wait", args => MainQueue.RunFor(TimeSpan.FromSeconds(args.Length > 1 ? double.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture) : 1)));
			AddCommand("quit", args => Quit());
			AddCommand("bluetooth", args => BluetoothSwitch.Set(args.Length < 2 || args[1].ToLowerInvariant() != "off"));
			AddCommand("location", args => LocationSwitch.Set(args.Length < 2 || args[1].ToLowerInvariant() != "off"));
			// How the user answers the app's permission requests from now on.
			AddCommand("permissions", args => mDenyPermissions = args.Length > 1 && args[1].ToLowerInvariant() == "deny");
			// The phone's date and time settings: its time zone (an IANA id, e.g. Asia/Tokyo).
			AddCommand("timezone", args => Environment.SetEnvironmentVariable("TZ", args.Length > 1 ? args[1] : null));
			AddCommand("calendar", AddCalendarEvent);
		}

		/// <summary>The phone's calendar app: the user adds an event to an account (made if new) on a day at a time.</summary>
		private static void AddCalendarEvent(string[] args)
		{
			if (args.Length < 5 || !DateTime.TryParseExact(args[2] + " " + args[3], "yyyy-MM-dd HH:mm", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime start))
			{
				throw new HostCommandException("calendar needs ACCOUNT YYYY-MM-DD HH:MM TITLE");
			}
			PhoneCalendar.AddEvent(args[1], start, string.Join(" ", args.Skip(4)));
		}

		public MyApplication Application { get; private set; }

		/// <summary>The activity in front, or null once the last one has finished.</summary>
		public Activity Activity => mActivities.LastOrDefault();

		/// <summary>The number of the first item on the screen now whose text holds the given text, or 0.</summary>
		public int Find(string text)
		{
			Render();
			return mScreen.Find(text);
		}

		public bool HasQuit { get; private set; }

		/// <summary>The class of the page on top of the app's page stack (e.g. SplashPage), or null.</summary>
		public string TopPageName
		{
			get
			{
				var navigation = Xamarin.Forms.Application.Current?.MainPage as CasioNavigationPage;
				return navigation?.PageAt(navigation.CountPages - 1)?.GetType().Name;
			}
		}

		/// <summary>Adds a command (e.g. the simulated watch's buttons); the action gets the words of the line.</summary>
		public void AddCommand(string name, Action<string[]> action)
		{
			mCommands[name] = action;
		}

		/// <summary>
		/// The process start: the data folder becomes HOME, where the app keeps its files, then the
		/// app is created and MainActivity launched, as Android does from the launcher.
		/// </summary>
		public void Start(string dataDir)
		{
			dataDir = Path.GetFullPath(dataDir);
			Directory.CreateDirectory(dataDir);
			// The app's Personal folder is then DIR/Documents (.NET on Linux).
			Environment.SetEnvironmentVariable("HOME", dataDir);
			MainQueue.BindToCurrentThread();

			// What Xamarin.Essentials reads from the phone: the package's label and version, the device.
			Xamarin.Essentials.HostPlatform.AppName = Manifest.Label;
			Xamarin.Essentials.HostPlatform.AppVersion = Manifest.VersionName;
			Xamarin.Essentials.HostPlatform.DeviceModel = Android.OS.Build.Model;
			Xamarin.Essentials.HostPlatform.OSVersion = Android.OS.Build.VERSION.Release;

			Application = new MyApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
			Android.App.Application.SetContext(Application);
			Application.OnCreate();
			MainQueue.RunPending();

			Launch(new Intent(Application, typeof(MainActivity)));
			Run(Settle + Settle);
		}

		/// <summary>Runs one command line, lets the app work for half a second, and returns the screen.</summary>
		public string Command(string line)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				return Screen();
			}
			if (!mCommands.TryGetValue(words[0].ToLowerInvariant(), out var command))
			{
				return "unknown command: " + words[0] + "\n" + Help;
			}
			try
			{
				command(words);
				if (!HasQuit)
				{
					AnswerPermissionDialogs();
					Run(Settle);
				}
			}
			catch (HostCommandException e)
			{
				mNotes.AppendLine("! " + e.Message);
			}
			catch (Exception e)
			{
				mNotes.AppendLine("! the app failed: " + e);
			}
			return HasQuit ? "bye" : Screen();
		}

		/// <summary>The screen as text: the front activity's Forms page or dialogs, numbered, then any notes.</summary>
		public string Screen()
		{
			string text = Render() + mNotes;
			mNotes.Clear();
			return text;
		}

		private string Render()
		{
			var text = new StringBuilder();
			Activity front = Activity;
			if (front == null)
			{
				text.AppendLine("(the app is closed)");
			}
			else if (front is Xamarin.Forms.Platform.Android.FormsAppCompatActivity && Xamarin.Forms.Application.Current != null)
			{
				text.AppendLine("page: " + TopPageName);
				text.Append(mScreen.Render(Xamarin.Forms.Application.Current.MainPage, Dialog.Showing));
			}
			else
			{
				text.AppendLine("== " + front.GetType().Name + " ==");
				text.Append(mScreen.Render(null, Dialog.Showing));
			}
			return text.ToString();
		}

		/// <summary>Runs the main queue for the given time, starting and finishing activities as the app asks.</summary>
		public void Run(TimeSpan time)
		{
			DateTime end = DateTime.UtcNow + time;
			do
			{
				MainQueue.RunFor(TimeSpan.FromMilliseconds(20));
				Transitions();
			}
			while (DateTime.UtcNow < end);
		}

		/// <summary>Finishes the activities that called Finish and starts the ones asked for, until nothing changes.</summary>
		private void Transitions()
		{
			bool changed = true;
			while (changed)
			{
				changed = false;
				foreach (Activity activity in mActivities.Where(a => a.IsFinishing).ToList())
				{
					bool front = activity == Activity;
					mActivities.Remove(activity);
					Destroy(activity);
					if (front && Activity != null)
					{
						Resume(Activity);
					}
					changed = true;
				}
				while (Manifest.StartedActivities.TryDequeue(out Intent intent))
				{
					if (intent.ComponentType != null && typeof(Activity).IsAssignableFrom(intent.ComponentType))
					{
						Launch(intent);
					}
					else
					{
						mNotes.AppendLine("(Android opens " + (intent.Data?.ToString() ?? intent.Action) + ")");
						if (intent.Extras.Get("android.intent.extra.INTENT") is Intent shared)
						{
							// A share chooser: the title and the text the chosen app would get.
							mNotes.AppendLine("(share \"" + intent.GetStringExtra("android.intent.extra.TITLE") + "\": " + shared.GetStringExtra(Intent.ExtraText) + ")");
						}
					}
					changed = true;
				}
			}
			AnswerPermissionRequests();
		}

		/// <summary>Creates the activity the intent names and brings it to the front; the one before is paused, then stopped.</summary>
		private void Launch(Intent intent)
		{
			Activity previous = Activity;
			if (previous != null)
			{
				Pause(previous);
			}
			var activity = (Activity)Activator.CreateInstance(intent.ComponentType);
			activity.Attach(Application);
			mActivities.Add(activity);
			activity.PerformCreate(null);
			if (!activity.IsFinishing)
			{
				Resume(activity);
				if (previous != null)
				{
					Stop(previous);
				}
			}
		}

		private void Resume(Activity activity)
		{
			if (mStarted.Add(activity))
			{
				activity.PerformStart();
			}
			if (mResumed.Add(activity))
			{
				activity.PerformResume();
			}
		}

		private void Pause(Activity activity)
		{
			if (mResumed.Remove(activity))
			{
				activity.PerformPause();
			}
		}

		private void Stop(Activity activity)
		{
			Pause(activity);
			if (mStarted.Remove(activity))
			{
				activity.PerformStop();
			}
		}

		private void Destroy(Activity activity)
		{
			Stop(activity);
			activity.PerformDestroy();
			mAnsweredRequests.Remove(activity);
			mAnsweredResults.Remove(activity);
			mAskedPermissions.RemoveAll(asked => asked.activity == activity);
		}

		/// <summary>Shows Android's dialog for each permission request (the user answers it with the next command), and answers the pickers.</summary>
		private void AnswerPermissionRequests()
		{
			foreach (Activity activity in mActivities.ToList())
			{
				mAnsweredRequests.TryGetValue(activity, out int answered);
				var requests = activity.PermissionRequests;
				for (; answered < requests.Count; answered++)
				{
					mAnsweredRequests[activity] = answered + 1;
					mNotes.AppendLine("(the app asks for " + string.Join(", ", requests[answered].permissions) + ")");
					mAskedPermissions.Add((activity, requests[answered]));
				}
				mAnsweredResults.TryGetValue(activity, out answered);
				var results = activity.ResultRequests;
				for (; answered < results.Count; answered++)
				{
					var request = results[answered];
					mAnsweredResults[activity] = answered + 1;
					if (request.intent.Action == Intent.ActionPick && request.intent.Data != null)
					{
						// The phone's picker: the user picks its first item.
						mNotes.AppendLine("(the user picks " + request.intent.Data + "/1)");
						activity.PerformActivityResult(request.requestCode, Result.Ok, new Intent().SetData(Android.Net.Uri.Parse(request.intent.Data + "/1")));
					}
				}
			}
		}

		/// <summary>The user answers the permission dialogs shown: allows, or denies while the phone switch says so.</summary>
		private void AnswerPermissionDialogs()
		{
			foreach (var (activity, request) in mAskedPermissions)
			{
				mNotes.AppendLine(mDenyPermissions ? "(the user denies)" : "(the user allows)");
				activity.PerformRequestPermissionsResult(request.requestCode, request.permissions, !mDenyPermissions);
			}
			mAskedPermissions.Clear();
		}

		/// <summary>Android's back key: a showing dialog is cancelled if it may be, else the front activity takes it.</summary>
		private void Back()
		{
			Dialog dialog = Dialog.Showing.LastOrDefault();
			if (dialog is Xamarin.Forms.Platform.Android.ActionSheetDialog sheet)
			{
				sheet.Cancel();
				return;
			}
			if (dialog != null)
			{
				AlertContent content = (dialog as Android.App.AlertDialog)?.Content ?? (dialog as AndroidX.AppCompat.App.AlertDialog)?.Content;
				if (content == null || content.Cancelable)
				{
					dialog.Dismiss();
				}
				return;
			}
			Activity?.OnBackPressed();
		}

		private void Quit()
		{
			foreach (Activity activity in mActivities.AsEnumerable().Reverse().ToList())
			{
				activity.Finish();
			}
			Transitions();
			HasQuit = true;
		}

		/// <summary>The item a command names: its number, or else the first item whose text holds the rest of the line.</summary>
		/// <summary>Prints a command's note (a touch that a view above the item took) under the next screen.</summary>
		private void Note(string note)
		{
			if (note != null)
			{
				mNotes.AppendLine(note);
			}
		}

		private int Number(string[] args)
		{
			if (args.Length < 2)
			{
				throw new HostCommandException(args[0] + " needs an item number or text");
			}
			if (int.TryParse(args[1], out int number))
			{
				return number;
			}
			number = Find(string.Join(" ", args.Skip(1)));
			if (number == 0)
			{
				throw new HostCommandException("no item shows \"" + string.Join(" ", args.Skip(1)) + "\"");
			}
			return number;
		}
	}
}
