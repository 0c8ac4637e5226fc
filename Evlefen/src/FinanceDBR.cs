/*
 * Opens the SQLite file main.db3 in the personal folder, makes sure the Finance table exists, and
 * turns spent amounts into one Finance row per date for a summary view.
 */
using Android.Content;
using Android.Net;
using Android.Widget;
using Java.Util;
using Evlefen.Lib;
using Evlefen.ORM;
using Evlefen.ORM.Models;
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Evlefen
{
    public class FinanceDBR :GenericDBR<ORM.Finance>
    {
        private SQLite.SQLiteConnection db;
        public FinanceDBR()
        {

            string dbPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "main.db3");
            db = new SQLite.SQLiteConnection(dbPath);
            db.CreateTable<Finance>(); 

        }
        public List<ORM.Finance> GetFinanceSummary()
        {
            // Only rows with Spent=1 and a date are counted, and each distinct Date gives one row
            // whose Sum adds its amounts, e.g. 5 and 7 spent on one day give 12.
            var daySums = db.Query<FinanceSummary>("SELECT Sum(Amount) as Sum,Date FROM 'Finance' where Spent=1 and Date IS NOT NULL group by Date");
            List<ORM.Finance> finances = new List<Finance>();
            foreach (var item in daySums)
            {
                ORM.Finance fn = new Finance();
                fn.Amount = item.Sum;
                // Item is reused to hold the weekday name, e.g. Monday.
                fn.Item = item.Date.DayOfWeek.ToString();
                fn.Date = item.Date;
                finances.Add(fn);
            }
            // Flips the order in which the query returned the groups.
            finances.Reverse();
            return finances;
        }

    }
}
