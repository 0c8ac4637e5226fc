using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Persona.Adapters;
using Evlefen.Lib;
using Evlefen.ORM;
using Evlefen.ORM.Models;
using System.Collections.Generic;

namespace Evlefen
{
    public class PlanFragment : Fragment
    {
        ListView lstTodo;
        EditText txtTodo;
        /// <summary>
        /// Must be reloaded together with the adapter, because the long-press handler looks up rows
        /// by position in this list.
        /// </summary>
        List<Plan> lstPlan = new List<Plan>();
        GenericDBR<Plan> dbr = new GenericDBR<Plan>();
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
            // Passing true here attaches the long-press handler; every later reload passes false,
            // so the handler is attached only once.
            FetchPlans(true);
            return view;
        }
        private void BtnAdd_Click(object sender, System.EventArgs e)
        {

            if (txtTodo.Text == "")
            {
                txtTodo.Error = "Todo field can not be empty";
                return;
            }

            dbr.InsertRecord(new Plan()
            {
                Task = txtTodo.Text
            });
            // Reloading after the insert shows the new row, which gets its Id from the database.
            FetchPlans(false);

            txtTodo.Text = "";

            var appWidgetManager = Android.Appwidget.AppWidgetManager.GetInstance(Android.App.Application.Context);
            ComponentName thisWidget = new ComponentName(Android.App.Application.Context.PackageName, Java.Lang.Class.FromType(typeof(TodoWidget)).Name);
            var appWidgetIds = appWidgetManager.GetAppWidgetIds(thisWidget);
            // The layout resource is passed as the view id that is told its collection data
            // changed.
            appWidgetManager.NotifyAppWidgetViewDataChanged(appWidgetIds, Resource.Layout.TodoWidget);

            RemoteViews remoteViews = new RemoteViews(Android.App.Application.Context.PackageName, Resource.Layout.TodoWidget);
            remoteViews.SetTextViewText(Resource.Id.widgetSmall, new TodoDBR().GetAllRecordsForWidget());
            appWidgetManager.PartiallyUpdateAppWidget(appWidgetIds, remoteViews);
        }
        /// <summary>
        /// Builds a new adapter over all Plan rows each time instead of changing the old one in
        /// place.
        /// </summary>
        private void FetchPlans(bool FirstTime)
        {
            lstPlan = dbr.GetAllRecords();
            var planAdapter = new PlanListViewAdapter(this.Activity, lstPlan);
            lstTodo.Adapter = planAdapter;

            if (FirstTime)
            {

                lstTodo.ItemLongClick += LstTodo_ItemLongClick; ;
            }

        }

        private void LstTodo_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            // Only errors thrown while the dialog is built are swallowed here; the button lambdas
            // run later, outside this try.
            try
            {
                Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this.Activity);
                builder.SetMessage("It is time to do action. You want to add it in Todo List?");
                builder.SetNeutralButton("Delete", (s, ee) =>
                {
                    // e.Position is the row pressed when the dialog opened, and lstPlan still
                    // holds that list, so the Id lookup is correct.
                    dbr.RemoveTask(lstPlan[e.Position].Id);
                    FetchPlans(false);
                });
                builder.SetPositiveButton("OK", (s, ee) =>
                {
                    // The plan is removed first, but lstPlan is not reloaded until FetchPlans, so
                    // the index below still reads the same row's Task.
                    dbr.RemoveTask(lstPlan[e.Position].Id);

                    var todoDBR = new Evlefen.ORM.TodoDBR();
                    todoDBR.InsertRecord(new ORM.Todo()
                    {
                        Task = lstPlan[e.Position].Task
                    });
                    FetchPlans(false);
                    RemoteViews remoteViews = new RemoteViews(Android.App.Application.Context.PackageName, Resource.Layout.TodoWidget);
                    ComponentName watchWidget = new ComponentName(Android.App.Application.Context, Java.Lang.Class.FromType(typeof(TodoWidget)).Name);
                    remoteViews.SetTextViewText(Resource.Id.widgetSmall, new Evlefen.ORM.TodoDBR().GetAllRecordsForWidget());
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
