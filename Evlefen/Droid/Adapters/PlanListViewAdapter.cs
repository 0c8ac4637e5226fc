/*
 * Binds each plan to a PlanRow layout and shows only its task text in the app's typeface. The item
 * count and indexing come from the generic base adapter.
 */
using System.Collections.Generic;

using Android.Content;
using Android.Views;
using Android.Widget;

using Evlefen;
using Evlefen.Adapters;
using Evlefen.Lib;
using Evlefen.ORM.Models;

namespace Persona.Adapters
{
	class PlanListViewAdapter : GenericListViewAdapter<Plan>
	{
		public PlanListViewAdapter(Context context, List<Plan> items) : base(context, items)
		{
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// Inflates a new row only when the list offers no view to reuse.
			View row = convertView ?? LayoutInflater.From(mContext).Inflate(Resource.Layout.PlanRow, null);

			TextView txtTodo = row.FindViewById<TextView>(Resource.Id.txtTodo);
			Utility.SetFont(txtTodo);
			txtTodo.Text = mItems[position].Task;

			return row;
		}
	}
}
