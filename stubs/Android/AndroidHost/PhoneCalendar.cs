// Part of the host (stands in for the phone's calendar provider, which the phone's calendar app fills):
// one calendar per account and its events, kept as JSON in the data folder beside the app's own files.
// ContentResolver.Query answers CalendarContract's calendars and instances from it; the host's
// calendar command adds an event, as the user would in the phone's calendar app.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.Database;
using Android.Provider;

namespace AndroidHost
{
	public static class PhoneCalendar
	{
		private static readonly object mLock = new object();

		private static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "calendar.json");

		/// <summary>Adds an event of an hour from the phone's local time to the account's calendar, making the calendar if the account has none.</summary>
		public static void AddEvent(string account, DateTime localStart, string title)
		{
			lock (mLock)
			{
				var data = Load();
				var calendar = data.Calendars.Find(c => c.AccountName == account);
				if (calendar == null)
				{
					calendar = new CalendarRow { Id = data.Calendars.Count + 1, AccountName = account };
					data.Calendars.Add(calendar);
				}
				long start = new DateTimeOffset(localStart, TimeZoneInfo.Local.GetUtcOffset(localStart)).ToUnixTimeMilliseconds();
				data.Events.Add(new EventRow { Id = data.Events.Count + 1, CalendarId = calendar.Id, Title = title, DtStart = start, DtEnd = start + 3600000 });
				File.WriteAllText(FilePath, JsonSerializer.Serialize(data));
			}
		}

		/// <summary>
		/// The projection's columns of the rows a calendar URI names: calendars, or the instances of
		/// events that overlap instances/when/BEGIN/END (ms since 1970), by begin. Null for another authority.
		/// </summary>
		internal static ICursor Query(Android.Net.Uri uri, string[] projection)
		{
			var parts = new Uri(uri.ToString());
			if (parts.Host != CalendarContract.Authority)
			{
				return null;
			}
			string[] path = parts.AbsolutePath.Trim('/').Split('/');
			Data data;
			lock (mLock)
			{
				data = Load();
			}
			IEnumerable<Dictionary<string, object>> rows;
			if (path.Length == 1 && path[0] == "calendars")
			{
				rows = data.Calendars.Select(c => new Dictionary<string, object> { ["_id"] = c.Id, ["account_name"] = c.AccountName });
			}
			else if (path.Length == 4 && path[0] == "instances" && path[1] == "when")
			{
				long begin = long.Parse(path[2]), end = long.Parse(path[3]);
				rows = data.Events.Where(e => e.DtStart < end && e.DtEnd > begin).OrderBy(e => e.DtStart).Select(e => new Dictionary<string, object>
				{
					["event_id"] = e.Id, ["calendar_id"] = e.CalendarId, ["title"] = e.Title, ["begin"] = e.DtStart, ["end"] = e.DtEnd,
				});
			}
			else
			{
				throw new Java.Lang.IllegalArgumentException("Unknown URL " + uri);
			}
			var cursor = new MatrixCursor(projection);
			foreach (var row in rows)
			{
				cursor.AddRow(projection.Select(column => row.TryGetValue(column, out var value) ? value : throw new Java.Lang.IllegalArgumentException("Invalid column " + column)));
			}
			return cursor;
		}

		private static Data Load()
		{
			return File.Exists(FilePath) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(FilePath)) : new Data();
		}

		private sealed class Data
		{
			public List<CalendarRow> Calendars { get; set; } = new List<CalendarRow>();

			public List<EventRow> Events { get; set; } = new List<EventRow>();
		}

		private sealed class CalendarRow
		{
			public long Id { get; set; }

			public string AccountName { get; set; }
		}

		private sealed class EventRow
		{
			public long Id { get; set; }

			public long CalendarId { get; set; }

			public string Title { get; set; }

			public long DtStart { get; set; }

			public long DtEnd { get; set; }
		}
	}
}
