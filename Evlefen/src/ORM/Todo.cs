using SQLite;

namespace Evlefen.ORM
{
	[Table("Todo")]
	public class Todo
	{
		[PrimaryKey, AutoIncrement, Column("ID")]
		public int Id { get; set; }

		[MaxLength(500)]
		public string Task { get; set; }

		public int Mode { get; set; } // 0 - low, 1 - medium , 2- important
	}
}
