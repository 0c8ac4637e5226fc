// Stand-in for the user in front of the phone: runs one command (a tap, typing, a tab, a dialog button, the
// home-screen widget, an alarm going off) on the Android stand-in and shows the screen as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Android;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace DroidHost
{
	public static class Host
	{
		public const string Help = "commands: show | tab <name> | type <id> <text> | click <id> | longclick <list id> <row> | " +
			"row <list id> <row> click <id> | dialog <button> | widget | widget tap [<id>] | " +
			"alarm | alarm fire [<message>] | alarm press <notification id> <action> | quit";

		static int toastsShown;

		// A fresh phone keeping its data under home: HOME (the documents folder holds main.db3) and external storage.
		public static void Start(string home, bool allowPermissions = true)
		{
			Environment.SetEnvironmentVariable("HOME", home);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, ".config"));
			Directory.CreateDirectory(Path.Combine(home, "Documents"));
			var storage = Directory.CreateDirectory(Path.Combine(home, "sdcard")).FullName;
			Device.Install(typeof(Evlefen.WelcomeActivity).Assembly, storage);
			Device.AllowPermissions = allowPermissions;
			toastsShown = 0;
			Device.Launch(Device.PackageManager.GetLaunchIntentForPackage(Device.Package));
		}

		public static string Run(string line)
		{
			var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string Rest(int from) => string.Join(" ", words.Skip(from));
			string output;
			try
			{
				switch (words[0])
				{
					case "show": output = Screen(); break;
					case "tab": SelectTab(Rest(1)); output = Screen(); break;
					case "type": ((TextView)Find(words[1])).Text = Rest(2); output = Screen(); break;
					case "click": Find(words[1]).PerformClick(); output = Screen(); break;
					case "longclick": List(words[1]).PerformItemLongClick(int.Parse(words[2])); output = Screen(); break;
					case "row" when words.Length == 5 && words[3] == "click":
						List(words[1]).GetChildAt(int.Parse(words[2])).FindViewById<View>(Id(words[4])).PerformClick();
						output = Screen();
						break;
					case "dialog": Dialog().Press(Rest(1)); output = Screen(); break;
					case "widget" when words.Length == 1: output = Widget(); break;
					case "widget" when words[1] == "tap": output = TapWidget(words.Length > 2 ? words[2] : "widgetSmall"); break;
					case "alarm" when words.Length == 1: output = Alarms(); break;
					case "alarm" when words[1] == "fire": FireAlarm(Rest(2)); output = Alarms(); break;
					case "alarm" when words[1] == "press":
						Device.Notifications.Posted[int.Parse(words[2])].Actions.Find(a => a.title == Rest(3)).intent.Send();
						output = Alarms();
						break;
					default: output = Help; break;
				}
			}
			catch (Exception e)
			{
				output = "error: " + e.Message;
			}
			return output + Toasts();
		}

		static int Id(string name) => Device.ResourceId("Id", name);

		// The views on top: the open dialog's, else the activity's.
		static View Find(string name)
		{
			var top = Device.Dialogs.LastOrDefault() switch
			{
				DialogFragment fragment => fragment.View,
				AlertDialog alert => alert.View,
				_ => Device.Activity?.ContentView
			};
			return top?.FindViewById<View>(Id(name)) ?? throw new ArgumentException("no view " + name + " on the screen");
		}

		static ListView List(string name) => Find(name) as ListView ?? throw new ArgumentException(name + " is not a list");

		static AlertDialog Dialog() => Device.Dialogs.LastOrDefault() as AlertDialog ?? throw new ArgumentException("no dialog with buttons is open");

		static void SelectTab(string name)
		{
			var bar = Device.Activity.ActionBar;
			var tab = Enumerable.Range(0, bar.TabCount).Select(bar.GetTabAt).FirstOrDefault(t => t.Text == name)
				?? throw new ArgumentException("no tab " + name);
			bar.SelectTab(tab);
		}

		static string TapWidget(string name)
		{
			var widget = Device.Widgets.Placed.Values.First();
			if (!widget.views.Clicks.TryGetValue(Id(name), out var intent))
				return "the tap on " + name + " did nothing\n" + Widget();
			intent.Send();
			return Screen();
		}

		// Delivers the earliest armed alarm, or, given a message, a reminder that is due (as a reminder armed
		// earlier would arrive: title "Persona Reminder" and a new notification id).
		static void FireAlarm(string message)
		{
			if (message == "")
			{
				if (!Device.Alarms.FireNext())
					throw new ArgumentException("no alarm is armed");
				return;
			}
			var intent = new Intent(Device.AppContext, typeof(Evlefen.AlarmReceiver));
			intent.PutExtra("message", message);
			intent.PutExtra("title", "Persona Reminder");
			intent.PutExtra("Id", Evlefen.NotificationID.GetID());
			PendingIntent.GetBroadcast(Device.AppContext, 0, intent, PendingIntentFlags.UpdateCurrent).Send();
		}

		public static string Screen()
		{
			var text = new StringBuilder();
			var activity = Device.Activity;
			if (activity == null)
				return "(home screen)";
			var bar = activity.ActionBar;
			text.AppendLine(string.Join(" ", Enumerable.Range(0, bar.TabCount).Select(bar.GetTabAt)
				.Select(t => t == bar.SelectedTab ? "[" + t.Text + "]" : t.Text)));
			Render(activity.ContentView, text, "  ");
			foreach (var dialog in Device.Dialogs)
			{
				text.AppendLine("dialog:");
				if (dialog is AlertDialog alert)
				{
					if (alert.Message != null)
						text.AppendLine("  " + alert.Message);
					if (alert.View != null)
						Render(alert.View, text, "  ");
					text.AppendLine("  " + string.Join(" ", alert.Buttons.Select(b => "(" + b.text + ")")));
				}
				else
					Render(((DialogFragment)dialog).View, text, "  ");
			}
			return text.ToString().TrimEnd();
		}

		static void Render(View view, StringBuilder text, string indent)
		{
			if (view is ListView list)
			{
				text.AppendLine(indent + list.IdName + ": " + list.ChildCount + " rows");
				for (int i = 0; i < list.ChildCount; i++)
				{
					var cells = new List<string>();
					Cells(list.GetChildAt(i), cells);
					text.AppendLine(indent + "  #" + i + " " + string.Join(" | ", cells));
				}
			}
			else if (view is ViewGroup group)
			{
				for (int i = 0; i < group.ChildCount; i++)
					Render(group.GetChildAt(i), text, indent);
			}
			else
				text.AppendLine(indent + Describe(view));
		}

		static void Cells(View view, List<string> cells)
		{
			if (view is ViewGroup group)
				for (int i = 0; i < group.ChildCount; i++)
					Cells(group.GetChildAt(i), cells);
			else
				cells.Add(Describe(view));
		}

		static string Describe(View view)
		{
			var name = view.IdName ?? "(no id)";
			switch (view)
			{
				case CheckBox box: return name + " [" + (box.Checked ? "x" : " ") + "] " + box.Text;
				case Button button: return name + " (" + button.Text + ")";
				case ImageButton image: return name + " <" + Device.ResourceName("Drawable", image.ImageResource) + (image.Alpha < 1 ? ", faded" : "") + ">";
				case TextView field:
					return name + ": \"" + field.Text.Replace("\r\n", "\\n") + "\""
						+ (field.Text == "" && field.Hint != null ? " (" + field.Hint + ")" : "")
						+ (field.Error != null ? "  ! " + field.Error : "");
				default: return name;
			}
		}

		public static string Widget()
		{
			var text = new StringBuilder();
			foreach (var widget in Device.Widgets.Placed)
			{
				text.AppendLine("widget #" + widget.Key + " (" + widget.Value.provider + ")");
				foreach (var shown in widget.Value.views.Texts)
					text.AppendLine("  " + Device.ResourceName("Id", shown.Key) + ":\n    " + shown.Value.TrimEnd().Replace("\r\n", "\n    "));
				text.AppendLine("  taps: " + string.Join(", ", widget.Value.views.Clicks.Keys.Select(id => Device.ResourceName("Id", id))));
			}
			return text.ToString().TrimEnd();
		}

		public static string Alarms()
		{
			var text = new StringBuilder("alarms armed: " + Device.Alarms.Armed.Count);
			foreach (var (at, operation) in Device.Alarms.Armed.OrderBy(a => a.at))
				text.Append("\n  in " + (at - Android.OS.SystemClock.ElapsedRealtime()) / 1000 + " s: " + operation.Intent.GetStringExtra("message"));
			text.Append("\nnotifications: " + Device.Notifications.Posted.Count);
			foreach (var (id, notification) in Device.Notifications.Posted)
				text.Append("\n  #" + id + " " + notification.Title + ": " + notification.Text + "  "
					+ string.Join(" ", notification.Actions.Select(a => "(" + a.title + ")")));
			return text.ToString();
		}

		static string Toasts()
		{
			var text = new StringBuilder();
			for (; toastsShown < Device.Toasts.Count; toastsShown++)
				text.Append("\ntoast: " + Device.Toasts[toastsShown]);
			return text.ToString();
		}
	}
}
