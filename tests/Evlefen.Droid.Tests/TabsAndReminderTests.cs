/*
 * Each test drives one screen through Phone.Run and reads the result from the rendered text. Where
 * the screen cannot show a result, the test turns to the repositories or to what Device recorded:
 * dialogs, posted notifications and armed alarms. Some tests set up their state directly rather
 * than through commands, such as the Inventory row and the reminder fragment.
 */
using System;
using System.Linq;
using Android;
using Evlefen.ORM;
using Evlefen.ORM.Models;
using Xunit;

namespace Evlefen.Droid.Tests
{
	/// The Finance, Notes, Achivement and Inventory tabs, and reminders.
	public class TabsAndReminderTests : Phone
	{
		[Fact]
		public void FinanceAddsSumsSummarisesPerDayAndDeletes()
		{
			// The box is clicked on before lunch and stays on for bus, so the two spent entries
			// make 12 + 3 = 15 in the week, month and total sums. Salary is added after the box is
			// clicked again and leaves every sum at 15.
			Run("tab Finance", "type txtItem lunch", "type txtAmount 12", "click chkSpent", "click btnAdd");
			Run("type txtItem bus", "type txtAmount 3", "click btnAdd");
			var finance = Run("click chkSpent", "type txtItem salary", "type txtAmount 100", "click btnAdd");
			Assert.Contains("txtWeekSum: \"Week: 15\"\n  txtMonthSum: \"Month: 15\"\n  txtSum: \"Total: 15\"", finance);
			Assert.Contains("#0 txtDate: \"" + DateTime.Now.ToShortDateString() + "\" | txtItem: \"salary\" | txtAmount: \"100\"", finance);

			// Summary shows one row per day: today's date, its weekday name and that day's 15.
			Assert.Contains("lstTodo: 1 rows\n    #0 txtDate: \"" + DateTime.Now.ToShortDateString() + "\" | txtItem: \"" + DateTime.Now.DayOfWeek + "\" | txtAmount: \"15\"", Run("click btnSummary"));

			// A second click on Summary brings back the entries: salary #0, bus #1, lunch #2.
			// Deleting lunch leaves a total of 3.
			Assert.Contains("txtSum: \"Total: 3\"", Run("click btnSummary", "longclick lstTodo 2", "dialog Delete"));
		}

		[Fact]
		public void NotesAreWrittenSearchedEditedAndDeleted()
		{
			Run("tab Notes", "click btnAdd", "type txtTitle Bank", "type txtDetail code 42", "dialog Save");
			Run("click btnAdd", "type txtTitle Shopping", "type txtDetail eggs", "dialog Save");
			// "EGG" finds Shopping through its detail "eggs", so the search ignores case and looks
			// into the details as well as the titles.
			Assert.Contains("lstTodo: 1 rows\n    #0 txtNote: \"Shopping\"", Run("type txtSearch EGG"));

			Assert.Contains("txtDetail: \"eggs\"", Run("row lstTodo 0 click txtNote"));
			Run("type txtDetail eggs, milk", "dialog Save");
			Assert.Equal("eggs, milk", new NotesDBR().GetAllRecordsMatched("shop").Single().Detail);

			// The search for EGG still filters the list, so 0 rows means Shopping is gone; Bank is
			// simply not shown.
			Assert.Contains("lstTodo: 0 rows", Run("longclick lstTodo 0", "dialog Delete"));
		}

		[Fact]
		public void ALockedNoteIsHiddenFromSearchAndOpensOrUnlocksOnlyWithThePin()
		{
			Run("tab Notes", "click btnAdd", "type txtTitle Bank", "type txtDetail code 42", "dialog Save");
			Assert.Contains("#0 txtNote: \"Bank\" | btnLock <lock>", Run("row lstTodo 0 click btnLock"));
			// A locked note drops out of the search results.
			Assert.Contains("lstTodo: 0 rows", Run("type txtSearch bank"));

			// Typing an empty search brings Bank back; OK with no PIN typed is refused.
			Assert.Contains("! Pin is Required", Run("type txtSearch ", "row lstTodo 0 click txtNote", "click btnOK"));
			var refused = Run("type txtPassword 1111", "click btnOK");
			Assert.EndsWith("toast: Wrong Pin", refused);
			// After a wrong PIN the dialog closes and only the toast remains.
			Assert.DoesNotContain("dialog:", refused);

			Assert.Contains("txtDetail: \"code 42\"", Run("row lstTodo 0 click txtNote", "type txtPassword 1234", "click btnOK"));
			// Cancel closes the note. The lock then needs the same PIN to unlock it.
			Assert.Contains("btnLock <unlocked>", Run("dialog Cancel", "row lstTodo 0 click btnLock", "type txtPassword 1234", "click btnOK"));
		}

		[Fact]
		public void AchivementsAreStarredUnstarredAndDeleted()
		{
			Run("tab Todo", "type txtTodo run", "click btnAdd", "longclick lstTodo 0", "dialog OK");
			Assert.Contains("txtTodo: \"run\" | btnStar <star, faded>", Run("tab Achivement"));
			Assert.Contains("txtTodo: \"run\" | btnStar <star>", Run("row lstTodo 0 click btnStar"));
			Assert.Contains("btnStar <star, faded>", Run("row lstTodo 0 click btnStar"));
			Assert.Contains("lstTodo: 0 rows", Run("longclick lstTodo 0", "dialog Delete"));
		}

		[Fact]
		public void InventoryShowsEachItemsAgeResetsItAndDeletes()
		{
			// The row is inserted a year back so that the age text starts with "1 yr, "; the rest
			// depends on the day. Reset clears the age.
			new InventoryDBR().InsertRecord(new Inventory { Item = "lamp", Price = 30, PurchaseDate = DateTime.Now.AddYears(-1) });
			Assert.Contains("#0 txtItem: \"lamp 30 1 yr, ", Run("tab Inventory"));
			Assert.Contains("#0 txtItem: \"lamp 30 \"", Run("longclick lstInventory 0", "dialog Reset"));

			var added = Run("type txtItem kettle", "type txtAmount 25", "click btnAdd");
			Assert.Contains("lstInventory: 2 rows\n    #0 txtItem: \"kettle 25 \"", added);
			// The new kettle row is #0, so row 1 is the lamp.
			Assert.Contains("lstInventory: 1 rows\n    #0 txtItem: \"kettle 25 \"", Run("longclick lstInventory 1", "dialog Delete"));
		}

		[Fact]
		public void TheReminderTimeAndDateFieldsOpenTheirPickers()
		{
			// The reminder screen is placed in fragmentContainer by a fragment transaction before
			// any click is sent.
			Device.Activity.FragmentManager.BeginTransaction().Replace(Resource.Id.fragmentContainer, new ReminderFragment()).Commit();
			Run("click txtTime");
			Assert.IsType<Android.App.TimePickerDialog>(Device.Dialogs.Single());
			// Clearing the dialogs lets the next Single see only the date picker.
			Device.Dialogs.Clear();
			Run("click txtDate");
			Assert.IsType<Android.App.DatePickerDialog>(Device.Dialogs.Single());
		}

		[Fact]
		public void ADueReminderIsNotifiedAndSnoozeRearmsItTenMinutesLater()
		{
			Assert.Contains("Persona Reminder: It is time to call mom  (Snooze)", Run("alarm fire It is time to call mom"));
			// The notification's id is the only key posted, and it is used to press Snooze on it.
			int first = Device.Notifications.Posted.Keys.Single();

			var snoozed = Run("alarm press " + first + " Snooze");
			Assert.Contains("notifications: 0", snoozed);
			Assert.EndsWith("toast: You will be reminded again in 10 Minutes", snoozed);
			var (at, _) = Device.Alarms.Armed.Single();
			// The alarm time is in elapsed-realtime milliseconds, so a ten-minute delay gives
			// 600000 less the little time the run took, which the test allows up to one second.
			Assert.InRange(at - Android.OS.SystemClock.ElapsedRealtime(), 599000, 600000);

			// Firing the rearmed alarm with no text still shows the same message, under a new
			// notification id.
			Assert.Contains("Persona Reminder: It is time to call mom  (Snooze)", Run("alarm fire"));
			Assert.NotEqual(first, Device.Notifications.Posted.Keys.Single());
		}
	}
}
