using System;

namespace Evlefen.Lib
{
	public class DateDifference
	{
		private DateTime fromDate;
		private DateTime toDate;

		public DateDifference(DateTime d1, DateTime d2)
		{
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

			int day = 0;
			if (this.fromDate.Day > this.toDate.Day)
				day = this.monthDay[this.fromDate.Month - 1];
			if (day == -1)
			{if (DateTime.IsLeapYear(this.fromDate.Year))
					day = 29;
				else
					day = 28;
			}

			if (day != 0)
			{
				this.day = this.toDate.Day + day - this.fromDate.Day;
				day = 1;
			}
			else
			{
				this.day = this.toDate.Day - this.fromDate.Day;
			}

			if (this.fromDate.Month + day > this.toDate.Month)
			{
				this.month = this.toDate.Month + 12 - (this.fromDate.Month + day);
				day = 1;
			}
			else
			{
				this.month = this.toDate.Month - (this.fromDate.Month + day);
				day = 0;
			}

			this.year = this.toDate.Year - (this.fromDate.Year + day);
		}

		private int year;
		private int month;
		private int day;

		private int[] monthDay = {31, -1, 31, 30, 31, 30, 31,
							 31, 30, 31, 30, 31};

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
