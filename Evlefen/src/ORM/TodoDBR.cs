using SQLite;

namespace Evlefen.ORM
{
	public class TodoDBR : GenericDBR<Todo>
	{
		public string GetAllRecordsForWidget()
		{
			var tasks = GetAllRecords();
			var taskText = "";

			int count = 1;
			foreach (var current in tasks)
			{
				// Numbering starts at 1 and each line ends in CRLF, so tasks A and B give "1 -
				// A\r\n2 - B\r\n"; an empty table returns "".
				taskText += (count++) + " - " + current.Task + "\r\n";
			}

			return taskText;
		}

		public Todo GetTodoByID(int Id)
		{
			return db.Get<Todo>(Id);
		}
	}
}
