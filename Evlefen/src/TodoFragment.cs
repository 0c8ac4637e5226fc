using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Evlefen.ORM;
using Evlefen.Lib;
using System.Collections.Generic;
using Evlefen.ORM.Models;

namespace Evlefen
{
    public class TodoFragment : Fragment
    {
        /// <summary>
        /// Receives the completed tasks from the long-press OK action.
        /// </summary>
        GenericDBR<Achivement> achivementDBR = new GenericDBR<Achivement>();
        ListView lstTodo;
        EditText txtTodo;
        /// <summary>
        /// Reloaded together with the adapter, because the long-press handler looks up rows by
        /// position here.
        /// </summary>
        List<Todo> lstTodos = new List<Todo>();
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.Todo, container, false);
            lstTodo = view.FindViewById<ListView>(Resource.Id.lstTodo);
            txtTodo = view.FindViewById<EditText>(Resource.Id.txtTodo);
            Utility.SetFont(txtTodo);
            var btnAdd = view.FindViewById<Button>(Resource.Id.btnAdd);
            Utility.SetFont(btnAdd);
            btnAdd.Click += BtnAdd_Click;
            // Only this first call attaches the long-press handler, so one press opens one dialog.
            FetchTodos(true);
            return view;
        }
        private void BtnAdd_Click(object sender, System.EventArgs e)
        {

            if (txtTodo.Text == "")
            {
                txtTodo.Error = "Todo field can not be empty";
                return;
            }
            var todoDBR = new Evlefen.ORM.TodoDBR();
            todoDBR.InsertRecord(new ORM.Todo()
            {
                Task = txtTodo.Text
            });
            // Reloading after the insert shows the new row, which gets its Id from the database.
            FetchTodos(false);

            txtTodo.Text = "";

            var appWidgetManager = Android.Appwidget.AppWidgetManager.GetInstance(Android.App.Application.Context);
            ComponentName thisWidget = new ComponentName(Android.App.Application.Context.PackageName, Java.Lang.Class.FromType(typeof(TodoWidget)).Name);
            var appWidgetIds = appWidgetManager.GetAppWidgetIds(thisWidget);
            appWidgetManager.NotifyAppWidgetViewDataChanged(appWidgetIds, Resource.Layout.TodoWidget);

            RemoteViews remoteViews = new RemoteViews(Android.App.Application.Context.PackageName, Resource.Layout.TodoWidget);
            remoteViews.SetTextViewText(Resource.Id.widgetSmall, new TodoDBR().GetAllRecordsForWidget());
            appWidgetManager.PartiallyUpdateAppWidget(appWidgetIds, remoteViews);
        }
        private void FetchTodos(bool FirstTime)
        {
            lstTodos = new TodoDBR().GetAllRecords();
            var todoAdapter = new TodoListViewAdapter(this.Activity, lstTodos);
            lstTodo.Adapter = todoAdapter;

            if (FirstTime)
            {

                lstTodo.ItemLongClick += LstTodo_ItemLongClick; ;
            }

        }

        private void LstTodo_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            // Only errors thrown while the dialog is built are swallowed; the button lambdas run
            // later, outside this try.
            try
            {
                Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this.Activity);
                builder.SetMessage("Task Completed? It will be added to achivements");
                builder.SetNeutralButton("Delete", (s, ee) =>
                {
                    // e.Position is the row pressed when the dialog opened, and lstTodos still
                    // holds that list here.
                    new Evlefen.ORM.TodoDBR().RemoveTask(lstTodos[e.Position].Id);
                    FetchTodos(false);

                    // The widget text is rebuilt after the delete, so it no longer shows the
                    // removed task.
                    RemoteViews remoteViews = new RemoteViews(Android.App.Application.Context.PackageName, Resource.Layout.TodoWidget);
                    ComponentName watchWidget = new ComponentName(Android.App.Application.Context, Java.Lang.Class.FromType(typeof(TodoWidget)).Name);
                    remoteViews.SetTextViewText(Resource.Id.widgetSmall, new TodoDBR().GetAllRecordsForWidget());
                    AppWidgetManager.GetInstance(Android.App.Application.Context).PartiallyUpdateAppWidget(AppWidgetManager.GetInstance(Android.App.Application.Context).GetAppWidgetIds(watchWidget), remoteViews);

                });
                builder.SetPositiveButton("OK", (s, ee) =>
                {
                    // The task is removed before it is copied, but lstTodos is not reloaded until
                    // FetchTodos, so the same index still reads its Task.
                    new Evlefen.ORM.TodoDBR().RemoveTask(lstTodos[e.Position].Id);
                    var ach = new Achivement();
                    ach.Task = lstTodos[e.Position].Task;
                    // Only the date is kept, with the time at midnight, e.g. a task finished at
                    // 15:40 is stored at 00:00 that day.
                    ach.Date = System.DateTime.Now.Date;
                    achivementDBR.InsertRecord(ach);
                    FetchTodos(false);
                    // The widget text is refreshed again, now without the completed task.
                    RemoteViews remoteViews = new RemoteViews(Android.App.Application.Context.PackageName, Resource.Layout.TodoWidget);
                    ComponentName watchWidget = new ComponentName(Android.App.Application.Context, Java.Lang.Class.FromType(typeof(TodoWidget)).Name);
                    remoteViews.SetTextViewText(Resource.Id.widgetSmall, new TodoDBR().GetAllRecordsForWidget());
                    AppWidgetManager.GetInstance(Android.App.Application.Context).PartiallyUpdateAppWidget(AppWidgetManager.GetInstance(Android.App.Application.Context).GetAppWidgetIds(watchWidget), remoteViews);
                });
                builder.SetNegativeButton("Cancel", (s, ee) =>
                {
                });

                builder.Create().Show();
            }
            catch (System.Exception) { }
        }
    }
}
