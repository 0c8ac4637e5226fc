/*
 * Table row for one achievement: task text of up to 500 characters, a date and a star flag.
 */
using System;

using SQLite;

namespace Evlefen.ORM.Models
{
	[Table("Achivement")]
	public class Achivement
	{
		[PrimaryKey, AutoIncrement, Column("ID")]
		public int Id { get; set; }

		[MaxLength(500)]
		public string Task { get; set; }
		public DateTime Date { get; set; }
		public bool IsStar { get; set; }
	}
}
