/*
 * Table row for a note with a title, free detail text and a locked flag; NotesDBR leaves locked
 * notes out of non-empty searches.
 */
using System;
using System.ComponentModel;

using SQLite;

namespace Evlefen.ORM.Models
{
	[Table("Notes")]
	public class Notes
	{
		[PrimaryKey, AutoIncrement, Column("ID")]
		public int Id { get; set; }

		[MaxLength(500)]
		public string Title { get; set; }
		public string Detail { get; set; }

		[DefaultValue(false)]
		public Boolean IsLocked { get; set; }
	}
}
