// Stand-in for Android.App's dialogs: AlertDialog with its Builder (the buttons can be pressed through
// Device.Dialogs), TimePickerDialog and DatePickerDialog, and Android.Widget.Toast (recorded in Device.Toasts).
// As on Android, a dialog built on a context that is not an activity has no window, so showing it throws.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.App
{
	public class AlertDialog : Java.Lang.Object
	{
		public const int ThemeHoloLight = 3;

		internal string Message;
		internal View View;
		internal Context Context;
		internal readonly List<(string text, EventHandler<DialogClickEventArgs> handler)> Buttons =
			new List<(string, EventHandler<DialogClickEventArgs>)>();

		public void Show()
		{
			// Android throws WindowManager.BadTokenException for a dialog without an activity
			// window; this stub throws InvalidOperationException instead.
			if (!(Context is Activity))
				throw new InvalidOperationException("Unable to add window -- token null is not valid; is your activity running?");
			Device.Dialogs.Add(this);
		}

		// A button press runs its handler, then the dialog closes.
		internal void Press(string text)
		{
			var button = Buttons.Find(b => b.text == text);
			if (button.text == null)
				throw new ArgumentException("no button " + text);
			button.handler?.Invoke(this, new DialogClickEventArgs());
			Device.Dialogs.Remove(this);
		}

		public class Builder : Java.Lang.Object
		{
			readonly AlertDialog dialog = new AlertDialog();

			public Builder(Context context) { dialog.Context = context; }

			public Builder SetMessage(string message) { dialog.Message = message; return this; }
			public Builder SetView(View view) { dialog.View = view; return this; }
			/// <summary>
			/// Each button call adds another entry and Press takes the first match, unlike Android,
			/// where a second call replaces that kind's one button.
			/// </summary>
			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Add(text, handler);
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Add(text, handler);
			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Add(text, handler);
			public AlertDialog Create() => dialog;

			Builder Add(string text, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.Buttons.Add((text, handler));
				return this;
			}
		}
	}

	public class TimePickerDialog : AlertDialog
	{
		/// <summary>
		/// The callback and the starting time are ignored, so no time-set handler ever runs here,
		/// unlike Android.
		/// </summary>
		public TimePickerDialog(Context context, int themeResId, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) { Context = context; }

		public class TimeSetEventArgs : EventArgs
		{
			public int HourOfDay { get; }
			public int Minute { get; }
		}
	}

	public class DatePickerDialog : AlertDialog
	{
		public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) { Context = context; }

		public Android.Widget.DatePicker DatePicker { get; } = new Android.Widget.DatePicker();

		public class DateSetEventArgs : EventArgs
		{
			public DateTime Date { get; }
		}
	}
}

namespace Android.Widget
{
	public enum ToastLength { Short = 0, Long = 1 }

	public class Toast : Java.Lang.Object
	{
		readonly string text;
		Toast(string text) { this.text = text; }

		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
		public void Show() => Device.Toasts.Add(text);
	}
}
