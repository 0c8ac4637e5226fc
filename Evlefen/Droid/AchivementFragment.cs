/*
 * Shows the stored achievements in a list. Tapping a row's star toggles that record's star flag,
 * and a long press offers to delete the record. Every change goes through the DBR, and then
 * FetchAchivements reads all records again and builds a new adapter, so the list on screen and
 * lstAchivement come from the same fetch. The long-press handler relies on that when it indexes
 * lstAchivement by row position.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Evlefen.Adapters;
using Evlefen.Lib;
using Evlefen.ORM;
using Evlefen.ORM.Models;
using System;
using System.Collections.Generic;

namespace Evlefen
{
    public class AchivementFragment : Fragment
    {
        ListView lstTodo;
        /// <summary>
        /// Holds the records the current adapter shows. Positions from list events index into it,
        /// so it must be replaced together with the adapter.
        /// </summary>
        List<Achivement> lstAchivement = new List<Achivement>();
        AchivementDBR dbr = new AchivementDBR();
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.Achivement, container, false);
            lstTodo = view.FindViewById<ListView>(Resource.Id.lstTodo);
            lstTodo.ItemLongClick += LstTodo_ItemLongClick;
            FetchAchivements();
            return view;
        }

        private void FetchAchivements()
        {
            lstAchivement = dbr.GetAllRecords();
            // The star callback receives the row's record. After toggling, the whole list is read
            // again rather than patched, so the star's alpha reflects the stored value.
            lstTodo.Adapter = new AchivementListViewAdapter(this.Activity, lstAchivement, ach =>
            {
                dbr.ToggleStar(ach.Id);
                FetchAchivements();
            });
        }

        private void LstTodo_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this.Activity);
            builder.SetMessage("Delete this achivement?");
            builder.SetNeutralButton("Delete", (s, ee) =>
            {
                // Indexes lstAchivement as it stands when Delete is pressed. Only a fetch replaces
                // that list, and the fetch runs after the removal.
                dbr.RemoveTask(lstAchivement[e.Position].Id);
                FetchAchivements();
            });
            builder.SetNegativeButton("Cancel", (s, ee) =>
            {
            });
            builder.Create().Show();
        }
    }

    class AchivementListViewAdapter : GenericListViewAdapter<Achivement>
    {
        private Action<Achivement> onStar;
        public AchivementListViewAdapter(Context context, List<Achivement> items, Action<Achivement> onStar) : base(context, items)
        {
            this.onStar = onStar;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView ?? LayoutInflater.From(mContext).Inflate(Resource.Layout.AchivementRow, null);
            row.FindViewById<TextView>(Resource.Id.txtDate).Text = mItems[position].Date.ToShortDateString();
            var txtTodo = row.FindViewById<TextView>(Resource.Id.txtTodo);
            Utility.SetFont(txtTodo);
            txtTodo.Text = mItems[position].Task;

            var btnStar = row.FindViewById<ImageButton>(Resource.Id.btnStar);
            btnStar.Alpha = mItems[position].IsStar ? 1f : 0.3f;
            // Rows are reused for other positions, so the position goes in Tag and the click
            // handler reads it at click time instead of capturing it.
            btnStar.Tag = position;
            // A reused row already has its handler, so one is attached only once per row view.
            // Without this check each reuse would add another handler and fire onStar several
            // times per tap.
            if (!btnStar.HasOnClickListeners)
                btnStar.Click += (sender, e) => onStar(mItems[(int)((View)sender).Tag]);
            return row;
        }
    }
}
