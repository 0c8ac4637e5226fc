/*
 * Drives the organizer on a fresh DroidHost phone with the text commands of Phone.Run, each of
 * which gives back the rendered screen. The tests check that text and, where the screen cannot
 * show something, the rows in the ORM repositories. List rows print as #n field: "value", with new
 * rows at #0, so most assertions check both content and order. Rows made in one test never reach
 * another, because each test starts in its own Home folder; a test that needs another kind of
 * start calls Host.Start again on that folder.
 */
using System;
using System.IO;
using System.Linq;
using Android;
using Android.Content;
using DroidHost;
using Evlefen.ORM;
using Evlefen.ORM.Models;
using Xunit;

namespace Evlefen.Droid.Tests
{
	/// Start, Plan, Todo, the widget, Settings.
	public class OrganizerTests : Phone
	{
		[Fact]
		public void StartShowsTheSevenTabsAndActionCallPicksTheFirst()
		{
			Assert.StartsWith("[Plan] Todo Finance Notes Achivement Inventory Settings", Run("show"));

			// Relaunching WelcomeActivity with an ActionCall extra that names a tab selects that
			// tab instead of Plan.
			Device.Launch(new Intent(Device.AppContext, typeof(WelcomeActivity)).PutExtra("ActionCall", "Finance"));
			Assert.StartsWith("Plan Todo [Finance] Notes", Run("show"));
		}

		[Fact]
		public void PlanAddsNewestFirstAndLongPressDeletesOrMovesToTodo()
		{
			// Adding a and then b leaves b at #0.
			Assert.Contains("#0 txtTodo: \"b\"\n    #1 txtTodo: \"a\"", Run("type txtTodo a", "click btnAdd", "type txtTodo b", "click btnAdd"));

			var plan = Run("longclick lstTodo 1", "dialog OK");
			Assert.Contains("lstTodo: 1 rows\n    #0 txtTodo: \"b\"", plan);
			Assert.Contains("#0 txtTodo: \"a\" | btnLock", Run("tab Todo"));

			Assert.Contains("lstTodo: 0 rows", Run("tab Plan", "longclick lstTodo 0", "dialog Delete"));
		}

		[Fact]
		public void TodoCompletesIntoAchivementsAndItsLockMovesTheTappedRowBackToPlan()
		{
			Run("tab Todo", "type txtTodo a", "click btnAdd", "type txtTodo b", "click btnAdd", "type txtTodo c", "click btnAdd");

			// The rows are c, b, a; the lock on row 1 sends b back to Plan, and the database check
			// confirms it.
			var todo = Run("row lstTodo 1 click btnLock");
			Assert.Contains("lstTodo: 2 rows\n    #0 txtTodo: \"c\" | btnLock <lock>\n    #1 txtTodo: \"a\"", todo);
			Assert.Equal("b", new GenericDBR<Plan>().GetAllRecords().Single().Task);

			Run("longclick lstTodo 0", "dialog OK");
			Assert.Contains("#0 txtDate: \"" + DateTime.Now.ToShortDateString() + "\" | txtTodo: \"c\"", Run("tab Achivement"));
			Assert.Equal("a", new TodoDBR().GetAllRecords().Single().Task);
		}

		[Fact]
		public void WidgetShowsTheNumberedTodosAndItsTextOpensTheTodoTab()
		{
			Run("tab Todo", "type txtTodo a", "click btnAdd", "type txtTodo b", "click btnAdd");
			Assert.Contains("widgetSmall:\n    1 - b\n    2 - a", Run("widget"));

			Run("tab Plan", "type txtTodo c", "click btnAdd", "longclick lstTodo 0", "dialog OK");
			Assert.Contains("1 - c\n    2 - b\n    3 - a", Run("widget"));

			// Locking row 0 returns c to Plan, so the widget starts at b again.
			Run("tab Todo", "row lstTodo 0 click btnLock");
			Assert.Contains("widgetSmall:\n    1 - b\n    2 - a\n", Run("widget"));

			Assert.StartsWith("Plan [Todo] Finance", Run("tab Finance", "widget tap"));
		}

		[Fact]
		public void SettingsChangesThePinAndBacksUpAndRestoresTheDatabase()
		{
			// A fresh phone's PIN is 1234, which the refusal test also relies on.
			var pin = Run("tab Settings", "click btnPin", "type txtPassword 1234", "type txtNewPassword 5678", "type txtNewPasswordAgain 5678", "click btnOK");
			Assert.EndsWith("toast: Pin Updated", pin);
			Assert.DoesNotContain("dialog:", pin);
			Assert.Equal("5678", new UserSettingDBR().GetPassword());

			Run("tab Plan", "type txtTodo kept", "click btnAdd");
			Assert.EndsWith("toast: Backup Created In Internal Storage named main_copy.db3", Run("tab Settings", "click btnBackup", "dialog OK"));
			Assert.True(File.Exists(Path.Combine(Home, "sdcard", "main_copy.db3")));

			Run("tab Plan", "type txtTodo lost", "click btnAdd");
			Assert.EndsWith("toast: Backup Restored From Internal Storage named main_copy.db3", Run("tab Settings", "click btnRestore", "dialog OK"));
			// The row "lost" was added after the backup, so it is gone once the copy is restored.
			Assert.Contains("lstTodo: 1 rows\n    #0 txtTodo: \"kept\"", Run("tab Plan"));
		}

		[Fact]
		public void RestoreAlsoTakesTheWriteAheadLogSavedWithTheBackup()
		{
			new TodoDBR().ExecuteScalar<string>("PRAGMA journal_mode=WAL");
			Run("type txtTodo kept", "click btnAdd", "tab Settings", "click btnBackup", "dialog OK");
			Run("tab Plan", "type txtTodo lost", "click btnAdd", "tab Settings", "click btnRestore", "dialog OK");
			Assert.Contains("lstTodo: 1 rows\n    #0 txtTodo: \"kept\"", Run("tab Plan"));
		}

		[Fact]
		public void EmptyFieldsAndADeniedPermissionAreRefused()
		{
			Assert.Contains("txtTodo: \"\" (Task)  ! Todo field can not be empty", Run("click btnAdd"));
			Assert.Contains("! Todo field can not be empty", Run("tab Todo", "click btnAdd"));
			var finance = Run("tab Finance", "click btnAdd");
			Assert.Contains("txtItem: \"\" (Item)  ! Item field can not be empty", finance);
			Assert.Contains("txtAmount: \"ten\"  ! Amount field must be a number", Run("type txtItem tea", "type txtAmount ten", "click btnAdd"));
			Assert.Contains("! Price field must be a number", Run("tab Inventory", "type txtItem tea", "click btnAdd"));
			// Concat<object> lets the three repositories' rows, which have different types, be
			// checked for emptiness at once: none of the refused adds wrote a row.
			Assert.Empty(new GenericDBR<Plan>().GetAllRecords().Concat<object>(new TodoDBR().GetAllRecords()).Concat(new FinanceDBR().GetAllRecords()));

			// Restarting on the same Home with permissions refused shows no tabs, only the toast.
			Host.Start(Home, allowPermissions: false);
			var denied = Run("show");
			Assert.DoesNotContain("Plan", denied);
			Assert.Contains("toast: Permissions are required to run application", denied);
		}

		[Fact]
		public void PinChangeRefusesMissingMismatchedAndWrongPins()
		{
			var missing = Run("tab Settings", "click btnPin", "click btnOK");
			Assert.Contains("! Old Pin is Required", missing);
			Assert.Contains("! New Pin is Required", missing);
			Assert.Contains("! New Pin repeat is Required", missing);

			Assert.EndsWith("toast: Both new Pin mismatch", Run("type txtPassword 1234", "type txtNewPassword 1", "type txtNewPasswordAgain 2", "click btnOK"));
			// txtNewPassword still holds 1 from the step before. With the repeat also set to 1 the
			// new pins agree, so the only thing left to refuse is the wrong old PIN, 4321.
			Assert.EndsWith("toast: Old Pin mismatch", Run("type txtPassword 4321", "type txtNewPasswordAgain 1", "click btnOK"));
			Assert.Equal("1234", new UserSettingDBR().GetPassword());
		}

		[Fact]
		public void RestoreWithoutABackupFails()
		{
			// A fresh Home has no main_copy.db3 to restore from.
			Assert.EndsWith("toast: Unable to restore please create backup first", Run("tab Settings", "click btnRestore", "dialog OK"));
		}
	}
}
