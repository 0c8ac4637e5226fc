/*
 * Computes the calendar gap between two dates as years, months and days, borrowing days from the
 * earlier date's month and months from a year, the way subtraction by hand borrows digits. The
 * constructor does all the work once, using only the day, month and year parts. ToString and the
 * three properties only read the stored results.
 */
using System;

namespace Evlefen.Lib
{
	public class DateDifference
	{
		private DateTime fromDate;
		private DateTime toDate;

		public DateDifference(DateTime d1, DateTime d2)
		{
			// Orders the pair so that the result does not depend on argument order.
			if (d1 > d2)
			{
				this.fromDate = d2;
				this.toDate = d1;
			}
			else
			{
				this.fromDate = d1;
				this.toDate = d2;
			}

			int increment = 0;
			// Example: from 15 Jan to 10 Mar borrows January's 31 days, so day = 10 + 31 - 15 =
			// 26; then month = 3 - (1 + 1) = 1 and year 0.
			if (this.fromDate.Day > this.toDate.Day)
				increment = this.monthDay[this.fromDate.Month - 1];
			// February's -1 entry is resolved here from the earlier date's year.
			if (increment == -1)
			{if (DateTime.IsLeapYear(this.fromDate.Year))
					increment = 29;
				else
					increment = 28;
			}

			if (increment != 0)
			{
				this.day = this.toDate.Day + increment - this.fromDate.Day;
				increment = 1;
			}
			else
			{
				this.day = this.toDate.Day - this.fromDate.Day;
			}

			// If the borrowed month passes the later month, twelve months are borrowed from the
			// year; 5 Nov to 10 Feb of the next year gives 2 + 12 - 11 = 3 months and year 0.
			if (this.fromDate.Month + increment > this.toDate.Month)
			{
				this.month = this.toDate.Month + 12 - (this.fromDate.Month + increment);
				increment = 1;
			}
			else
			{
				this.month = this.toDate.Month - (this.fromDate.Month + increment);
				increment = 0;
			}

			this.year = this.toDate.Year - (this.fromDate.Year + increment);
		}

		private int year;
		private int month;
		private int day;

		/// <summary>
		/// Days per month, indexed by month minus one; the constructor replaces February's -1 with
		/// 28 or 29.
		/// </summary>
		private int[] monthDay = {31, -1, 31, 30, 31, 30, 31,
							 31, 30, 31, 30, 31};

		/// <summary>
		/// Zero parts are left out, so equal dates give an empty string.
		/// </summary>
		public override string ToString()
		{
			var ans = "";
			if (this.year > 0)
				ans += this.year + " yr, ";
			if (this.month > 0)
				ans += this.month + " mon, ";
			if (this.day > 0)
				ans += this.day + " day";

			return ans;
		}


		public int Years
		{
			get { return this.year; }
		}

		public int Months
		{
			get { return this.month; }
		}

		public int Days
		{
			get { return this.day; }
		}
	}
}
