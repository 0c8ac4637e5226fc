/*
 * Plain holder pairing a summed amount with a date.
 */
using System;

namespace Evlefen.ORM
{
	public class FinanceSummary
	{
		public int Sum { get; set; }
		public DateTime Date { get; set; }
	}
}
