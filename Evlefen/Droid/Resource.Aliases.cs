namespace Evlefen
{
	// Names the organizer's code uses for resources that Resource.cs holds under other names (same values).
	public partial class Resource
	{
		public partial class Layout
		{
			public const int fragment_todo = Todo;
			public const int activity_todowidget = TodoWidget;
			public const int fragment_reminder = Reminder;
			public const int fragment_settings = Settings;
			public const int dialog_password = PasswordDialog;
			public const int dialog_password_change = PasswordChangeDialog;
		}

		public partial class Id
		{
			public const int txtTasks = widgetSmall;
			public const int btnChangePin = btnPin;
			public const int btnNext = btnOK;
			public const int txtNewPasswordRepeat = txtNewPasswordAgain;
		}
	}
}
