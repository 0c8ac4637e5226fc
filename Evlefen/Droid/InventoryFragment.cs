/*
 * Keeps a list of bought items with their price and purchase time. Adding checks that the item is
 * filled in and the price is a whole number, then inserts the item stamped with the current time.
 * A long press offers to delete an item or reset its date through the DBR. Each action ends in
 * FetchInventory, which reads all records again and gives the list a new adapter, so lstItems
 * matches the rows on screen.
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
    public class InventoryFragment : Fragment
    {
        ListView lstInventory;
        EditText txtItem;
        EditText txtAmount;
        /// <summary>
        /// Source of the current adapter. Long-press positions index into it when a dialog button
        /// is pressed.
        /// </summary>
        List<Inventory> lstItems = new List<Inventory>();
        InventoryDBR dbr = new InventoryDBR();
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.Inventory, container, false);
            txtItem = view.FindViewById<EditText>(Resource.Id.txtItem);
            txtAmount = view.FindViewById<EditText>(Resource.Id.txtAmount);
            lstInventory = view.FindViewById<ListView>(Resource.Id.lstInventory);
            var btnAdd = view.FindViewById<Button>(Resource.Id.btnAdd);
            Utility.SetFont(btnAdd);
            btnAdd.Click += BtnAdd_Click;
            lstInventory.ItemLongClick += LstInventory_ItemLongClick;
            FetchInventory();
            return view;
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            if (txtItem.Text == "")
            {
                txtItem.Error = "Item field can not be empty";
                return;
            }
            // Whole numbers only. The amount field supplies the price here, and a failed parse
            // stops the add with an error on that field.
            if (!int.TryParse(txtAmount.Text, out int price))
            {
                txtAmount.Error = "Price field must be a number";
                return;
            }

            dbr.InsertRecord(new Inventory()
            {
                Item = txtItem.Text,
                Price = price,
                PurchaseDate = DateTime.Now
            });
            txtItem.Text = "";
            txtAmount.Text = "";
            FetchInventory();
        }

        private void FetchInventory()
        {
            lstItems = dbr.GetAllRecords();
            lstInventory.Adapter = new InventoryListViewAdapter(this.Activity, lstItems);
        }

        private void LstInventory_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this.Activity);
            // The dialog has three buttons: Delete removes the record, Reset calls ResetDate for
            // it, and Cancel does nothing.
            builder.SetMessage("Bought " + lstItems[e.Position].Item + " again? Its date will be reset to today");
            builder.SetNeutralButton("Delete", (s, ee) =>
            {
                dbr.RemoveTask(lstItems[e.Position].Id);
                FetchInventory();
            });
            builder.SetPositiveButton("Reset", (s, ee) =>
            {
                // Both dialog actions reload afterwards, so the shown date reflects what ResetDate
                // stored.
                dbr.ResetDate(lstItems[e.Position].Id);
                FetchInventory();
            });
            builder.SetNegativeButton("Cancel", (s, ee) =>
            {
            });
            builder.Create().Show();
        }
    }

    class InventoryListViewAdapter : GenericListViewAdapter<Inventory>
    {
        public InventoryListViewAdapter(Context context, List<Inventory> items) : base(context, items)
        {
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView ?? LayoutInflater.From(mContext).Inflate(Resource.Layout.InventorRow, null);
            var txtItem = row.FindViewById<TextView>(Resource.Id.txtItem);
            Utility.SetFont(txtItem);
            txtItem.Text = mItems[position].DisplayString();
            return row;
        }
    }
}
