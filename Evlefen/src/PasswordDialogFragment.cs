/*
 * A dialog that asks for a pin but does not check it itself. On OK it raises
 * mOnPasswordCompleteEvent with the typed pin and the Notes given to the constructor, then closes.
 * The subscriber decides what the pin unlocks.
 */
using Android.App;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Evlefen.ORM.Models;
using System;

namespace Evlefen
{
    public class PasswordDialogFragment : DialogFragment
    {
        /// <summary>
        /// Handlers must be attached before OK is pressed; with none attached, the pin is dropped
        /// and the dialog still closes.
        /// </summary>
        public event EventHandler<OnPasswordCompleteEvent> mOnPasswordCompleteEvent;
     
        public TextView txtPassword;
        Button btnOk;
        Notes Note;
        /// <summary>
        /// Carries the typed pin together with the note, so the handler knows which note the pin
        /// was entered for.
        /// </summary>
        public class OnPasswordCompleteEvent : EventArgs
        {
            public string Pin { get; set; }
            public Notes Notes { get; set; }

            public OnPasswordCompleteEvent(string pin, Notes note)
            {
                this.Pin = pin;
                this.Notes = note;
            }

        }


        public PasswordDialogFragment(Notes note)
        {
            Note = note;
        }

        /// <summary>
        /// With this constructor Note stays null, so the event's Notes is null too.
        /// </summary>
        public PasswordDialogFragment()
        {
        }


        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = inflater.Inflate(Resource.Layout.PasswordDialog, container, false);

            txtPassword = view.FindViewById<TextView>(Resource.Id.txtPassword);

            btnOk = view.FindViewById<Button>(Resource.Id.btnOK);
            // Focus goes to the pin field so the user can type at once.
            txtPassword.RequestFocus();
            btnOk.Click += BtnOk_Click;
            return view;
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // An empty pin keeps the dialog open and raises no event.
            if (txtPassword.Text == "")
            {
                txtPassword.Error = "Pin is Required";
                return;
            }

            this.mOnPasswordCompleteEvent?.Invoke(this, new OnPasswordCompleteEvent(txtPassword.Text,Note));
            this.Dismiss();

        }


    }
}
