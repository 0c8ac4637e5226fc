/*
 * Table row for an owned item with its price and purchase date. DisplayString joins the item, the
 * price and the time since purchase, formatted as DateDifference text.
 */
using System;

using Evlefen.Lib;
using SQLite;

namespace Evlefen.ORM.Models
{
	public class Inventory
	{
		[PrimaryKey, AutoIncrement, Column("ID")]
		public int Id { get; set; }

		[MaxLength(500)]
		public string Item { get; set; }
		public int Price { get; set; }
		public DateTime PurchaseDate { get; set; }

		public string DisplayString()
		{
			DateDifference diff = new DateDifference(DateTime.Now, PurchaseDate);
			return this.Item + " " + this.Price + " " + diff.ToString();
		}
	}

}
