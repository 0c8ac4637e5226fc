/*
 * Lists the notes that match the search box and lets the user add, edit, delete, lock and unlock
 * them. Tapping a title runs OpenNote, and tapping the lock icon runs ToggleLock. For a locked
 * note, both first ask for the PIN in a PasswordDialogFragment, and the action runs only if the
 * PIN equals the stored password. Saving, locking and deleting each write through NotesDBR and
 * then call FetchNotes, which queries again with the current search text and replaces the adapter.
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
    public class NotesFragment : Fragment
    {
        ListView lstTodo;
        EditText txtSearch;
        List<Notes> lstNotes = new List<Notes>();
        NotesDBR dbr = new NotesDBR();
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.NotesList, container, false);
            txtSearch = view.FindViewById<EditText>(Resource.Id.txtSearch);
            // Each keystroke re-runs the database search, so the list follows the current text.
            txtSearch.TextChanged += (s, e) => FetchNotes();
            lstTodo = view.FindViewById<ListView>(Resource.Id.lstTodo);
            lstTodo.ItemLongClick += LstTodo_ItemLongClick;
            var btnAdd = view.FindViewById<Button>(Resource.Id.btnAdd);
            Utility.SetFont(btnAdd);
            // EditNote inserts a note whose Id is 0 and updates any other, so a fresh note is
            // inserted when saved.
            btnAdd.Click += (s, e) => EditNote(new Notes());
            FetchNotes();
            return view;
        }

        private void FetchNotes()
        {
            lstNotes = dbr.GetAllRecordsMatched(txtSearch.Text);
            lstTodo.Adapter = new NotesListViewAdapter(this.Activity, lstNotes, OpenNote, ToggleLock);
        }

        private void OpenNote(Notes note)
        {
            if (note.IsLocked)
                AskPin(note, EditNote);
            else
                EditNote(note);
        }

        private void ToggleLock(Notes note)
        {
            if (note.IsLocked)
            {
                // Unlocking needs the PIN; locking needs none.
                AskPin(note, n => SetLocked(n, false));
                return;
            }
            SetLocked(note, true);
        }

        private void SetLocked(Notes note, bool locked)
        {
            // Changes the record taken from the list, saves it, then reloads so the lock icon
            // matches the stored value.
            note.IsLocked = locked;
            dbr.UpdateRecord(note);
            FetchNotes();
        }

        /// A locked note opens or unlocks only with the user's PIN
        private void AskPin(Notes note, Action<Notes> then)
        {
            var passwordDialogFragment = new PasswordDialogFragment(note);
            // Runs when the dialog reports a PIN. The PIN is compared with the password read at
            // that moment, and a mismatch only shows a toast, leaving the note unchanged.
            passwordDialogFragment.mOnPasswordCompleteEvent += (s, e) =>
            {
                if (e.Pin == new UserSettingDBR().GetPassword())
                    then(e.Notes);
                else
                    Toast.MakeText(this.Activity, "Wrong Pin", ToastLength.Long).Show();
            };
            passwordDialogFragment.Show(this.Activity.FragmentManager.BeginTransaction(), "Dialog Fragment Password");
        }

        private void EditNote(Notes note)
        {
            var view = LayoutInflater.From(this.Activity).Inflate(Resource.Layout.NewNotes, null);
            var txtTitle = view.FindViewById<EditText>(Resource.Id.txtTitle);
            var txtDetail = view.FindViewById<EditText>(Resource.Id.txtDetail);
            // The fields start from the note's current values, which are unset for a new note.
            txtTitle.Text = note.Title;
            txtDetail.Text = note.Detail;

            AlertDialog.Builder builder = new AlertDialog.Builder(this.Activity);
            builder.SetView(view);
            builder.SetPositiveButton("Save", (s, ee) =>
            {
                note.Title = txtTitle.Text;
                note.Detail = txtDetail.Text;
                // Decides between insert and update by the Id, so the same dialog serves both
                // adding and editing.
                if (note.Id == 0)
                    dbr.InsertRecord(note);
                else
                    dbr.UpdateRecord(note);
                FetchNotes();
            });
            builder.SetNegativeButton("Cancel", (s, ee) =>
            {
            });
            builder.Create().Show();
        }

        private void LstTodo_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this.Activity);
            builder.SetMessage("Delete " + lstNotes[e.Position].Title + "?");
            builder.SetNeutralButton("Delete", (s, ee) =>
            {
                // Indexes lstNotes as it stands when Delete is pressed, which is the list the long
                // press came from unless the search text changed in between.
                dbr.RemoveTask(lstNotes[e.Position].Id);
                FetchNotes();
            });
            builder.SetNegativeButton("Cancel", (s, ee) =>
            {
            });
            builder.Create().Show();
        }
    }

    class NotesListViewAdapter : GenericListViewAdapter<Notes>
    {
        private Action<Notes> onOpen;
        private Action<Notes> onLock;
        public NotesListViewAdapter(Context context, List<Notes> items, Action<Notes> onOpen, Action<Notes> onLock) : base(context, items)
        {
            this.onOpen = onOpen;
            this.onLock = onLock;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView ?? LayoutInflater.From(mContext).Inflate(Resource.Layout.NotesRow, null);
            var txtNote = row.FindViewById<TextView>(Resource.Id.txtNote);
            var btnLock = row.FindViewById<ImageButton>(Resource.Id.btnLock);
            Utility.SetFont(txtNote);
            txtNote.Text = mItems[position].Title;
            btnLock.SetImageResource(mItems[position].IsLocked ? Resource.Drawable.@lock : Resource.Drawable.unlocked);

            // Both views carry the row position in Tag, so a reused row reports the position it
            // now shows.
            txtNote.Tag = btnLock.Tag = position;
            // The lock button's listener stands in for both handlers, since both are attached
            // together and only once per row view. This keeps reuse from stacking handlers.
            if (!btnLock.HasOnClickListeners)
            {
                txtNote.Click += (sender, e) => onOpen(mItems[(int)((View)sender).Tag]);
                btnLock.Click += (sender, e) => onLock(mItems[(int)((View)sender).Tag]);
            }
            return row;
        }
    }
}
