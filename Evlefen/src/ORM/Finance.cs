/*
 * Table row for one money entry: an item of up to 500 characters, an integer amount, a spent flag
 * and a date, keyed by an auto-numbered ID column.
 */
using System;
using System.ComponentModel;

using SQLite;

namespace Evlefen.ORM
{
	public class Finance
	{
		[PrimaryKey, AutoIncrement, Column("ID")]
		public int Id { get; set; }

		[MaxLength(500)]
		public string Item { get; set; }
		public int Amount { get; set; }
		public Boolean Spent { get; set; }

		[DefaultValue("1-1-2012 00:00:00")]
		public DateTime Date { get; set; }

	}
}
