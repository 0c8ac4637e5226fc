/*
 * Records income and spending entries and shows them either as the raw list or as the DBR's
 * summary, with weekly, monthly and total spent sums. Adding validates both fields, inserts a
 * record dated to the day, clears the form and returns to the raw list. Every change ends in
 * FetchFinance, which rebuilds the adapter and recomputes the sums. The showSummary flag is shared
 * by the fetch and the long-press handler, which does nothing while summary rows are shown.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Evlefen.Adapters;
using Evlefen.Lib;
using Evlefen.ORM;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evlefen
{
    public class FinanceFragment : Fragment
    {
        ListView lstTodo;
        EditText txtItem;
        EditText txtAmount;
        CheckBox chkSpent;
        TextView txtWeekSum;
        TextView txtMonthSum;
        TextView txtSum;
        /// <summary>
        /// True while the list shows the rows from GetFinanceSummary instead of stored records. The
        /// summary button toggles it, and an add clears it.
        /// </summary>
        bool showSummary;
        List<Finance> lstFinance = new List<Finance>();
        FinanceDBR dbr = new FinanceDBR();
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.Finance, container, false);
            txtItem = view.FindViewById<EditText>(Resource.Id.txtItem);
            txtAmount = view.FindViewById<EditText>(Resource.Id.txtAmount);
            chkSpent = view.FindViewById<CheckBox>(Resource.Id.chkSpent);
            txtWeekSum = view.FindViewById<TextView>(Resource.Id.txtWeekSum);
            txtMonthSum = view.FindViewById<TextView>(Resource.Id.txtMonthSum);
            txtSum = view.FindViewById<TextView>(Resource.Id.txtSum);
            lstTodo = view.FindViewById<ListView>(Resource.Id.lstTodo);
            var btnAdd = view.FindViewById<Button>(Resource.Id.btnAdd);
            Utility.SetFont(btnAdd);
            btnAdd.Click += BtnAdd_Click;
            view.FindViewById<Button>(Resource.Id.btnSummary).Click += BtnSummary_Click;
            lstTodo.ItemLongClick += LstTodo_ItemLongClick;
            FetchFinance();
            return view;
        }
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            if (txtItem.Text == "")
            {
                txtItem.Error = "Item field can not be empty";
                return;
            }
            // Only whole numbers pass, and a leading minus sign is accepted. Decimals, blank text
            // and values beyond the int range set an error, and nothing is saved.
            if (!int.TryParse(txtAmount.Text, out int amount))
            {
                txtAmount.Error = "Amount field must be a number";
                return;
            }

            dbr.InsertRecord(new Finance()
            {
                Item = txtItem.Text,
                Amount = amount,
                Spent = chkSpent.Checked,
                Date = DateTime.Now.Date // the day alone, so that a day's entries sum together in the summary
            });
            txtItem.Text = "";
            txtAmount.Text = "";
            // Leaves summary mode so the new entry appears as its own row.
            showSummary = false;
            FetchFinance();
        }

        private void BtnSummary_Click(object sender, EventArgs e)
        {
            showSummary = !showSummary;
            FetchFinance();
        }

        private void FetchFinance()
        {
            // The sums below always use all stored records, even while the list shows the summary.
            var records = dbr.GetAllRecords();
            lstFinance = showSummary ? dbr.GetFinanceSummary() : records;
            lstTodo.Adapter = new FinanceListViewAdapter(this.Activity, lstFinance);

            var spent = records.Where(x => x.Spent).ToList();
            var today = DateTime.Now.Date;
            // The week starts on Sunday because DayOfWeek counts Sunday as 0. On a Wednesday (3)
            // the cutoff is three days back, and on a Sunday it is today.
            txtWeekSum.Text = "Week: " + spent.Where(x => x.Date >= today.AddDays(-(int)today.DayOfWeek)).Sum(x => x.Amount);
            // Matches the year as well as the month, so the same month of another year is not
            // counted.
            txtMonthSum.Text = "Month: " + spent.Where(x => x.Date.Year == today.Year && x.Date.Month == today.Month).Sum(x => x.Amount);
            txtSum.Text = "Total: " + spent.Sum(x => x.Amount);
        }

        private void LstTodo_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            // Summary rows are not stored records, so no delete is offered for them.
            if (showSummary)
                return;
            AlertDialog.Builder builder = new AlertDialog.Builder(this.Activity);
            builder.SetMessage("Delete " + lstFinance[e.Position].Item + "?");
            builder.SetNeutralButton("Delete", (s, ee) =>
            {
                dbr.RemoveTask(lstFinance[e.Position].Id);
                FetchFinance();
            });
            builder.SetNegativeButton("Cancel", (s, ee) =>
            {
            });
            builder.Create().Show();
        }
    }

    class FinanceListViewAdapter : GenericListViewAdapter<Finance>
    {
        public FinanceListViewAdapter(Context context, List<Finance> items) : base(context, items)
        {
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView ?? LayoutInflater.From(mContext).Inflate(Resource.Layout.FinanceRow, null);
            row.FindViewById<TextView>(Resource.Id.txtDate).Text = mItems[position].Date.ToShortDateString();
            row.FindViewById<TextView>(Resource.Id.txtItem).Text = mItems[position].Item;
            row.FindViewById<TextView>(Resource.Id.txtAmount).Text = mItems[position].Amount + (mItems[position].Spent ? " spent" : "");
            return row;
        }
    }
}
