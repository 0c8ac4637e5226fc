using System.Collections.Generic;

using Android.Content;
using Android.Views;
using Android.Widget;

using Evlefen.Adapters;
using Evlefen.Lib;
using Evlefen.ORM;

namespace Evlefen
{
	class TodoListViewAdapter : GenericListViewAdapter<Todo>
	{
		public TodoListViewAdapter(Context context, List<Todo> items) : base(context, items)
		{
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			TextView txtTodo;
			View row = convertView;

			// Rows are recycled, so a row is inflated only when none is passed in; the tag and the
			// text below are reset on every call.
			if (row == null)
			{
				row = LayoutInflater.From(mContext).Inflate(Resource.Layout.TodoRow, null);
			}

			ImageButton btnLock = row.FindViewById<ImageButton>(Resource.Id.btnLock);
			btnLock.Tag = mItems[position].Id;
			// A recycled button keeps its handler, so the handler reads the task id from Tag at
			// click time instead of capturing the position.
			if (!btnLock.HasOnClickListeners)
				btnLock.Click += (sender, e) =>
				{
					var clickedButton = (ImageButton)sender;
					var taskId = (int)clickedButton.Tag;

					TodoDBR todoDBR = new TodoDBR();
					Todo currentRecord = todoDBR.GetTodoByID(taskId);

					// Removes the item from the in-memory list before NotifyDataSetChanged, so the
					// row disappears without a reload.
					mItems.RemoveAll(item => item.Id == taskId);
					new TodoDBR().RemoveTask(currentRecord.Id);

					GenericDBR<Evlefen.ORM.Models.Plan> planDBR = new GenericDBR<Evlefen.ORM.Models.Plan>();
					planDBR.InsertRecord(new Evlefen.ORM.Models.Plan { Task = currentRecord.Task });

					this.NotifyDataSetChanged();

					// The widget lists the todos, so it shows the change too.
					RemoteViews remoteViews = new RemoteViews(Android.App.Application.Context.PackageName, Resource.Layout.TodoWidget);
					remoteViews.SetTextViewText(Resource.Id.widgetSmall, todoDBR.GetAllRecordsForWidget());
					var widgets = Android.Appwidget.AppWidgetManager.GetInstance(Android.App.Application.Context);
					widgets.PartiallyUpdateAppWidget(widgets.GetAppWidgetIds(new ComponentName(Android.App.Application.Context, Java.Lang.Class.FromType(typeof(TodoWidget)).Name)), remoteViews);
				};

			txtTodo = row.FindViewById<TextView>(Resource.Id.txtTodo);
			Utility.SetFont(txtTodo);
			txtTodo.Text = mItems[position].Task;

			return row;
		}
	}
}
