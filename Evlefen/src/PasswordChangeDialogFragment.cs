/*
 * A dialog that changes the stored pin. The user types the old pin, the new pin and the new pin
 * again. OK checks that all three are filled, that the two new entries match and that the old
 * entry equals what UserSettingDBR returns. Only then does it store the new pin and close;
 * otherwise the dialog stays open and shows an error or a toast.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Evlefen.ORM.Models;
using System;

namespace Evlefen
{
    public class PasswordChangeDialogFragment : DialogFragment
    {
        public TextView txtOldPassword;
        public TextView txtNewPassword;
        public TextView txtNewPasswordRepeat;
        Button btnOk;
        /// <summary>
        /// Reads and writes the stored pin for the OK handler.
        /// </summary>
        UserSettingDBR dbr = new UserSettingDBR();
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = inflater.Inflate(Resource.Layout.PasswordChangeDialog, container, false);
            txtOldPassword = view.FindViewById<TextView>(Resource.Id.txtPassword);

            txtNewPassword = view.FindViewById<TextView>(Resource.Id.txtNewPassword);
            txtNewPasswordRepeat = view.FindViewById<TextView>(Resource.Id.txtNewPasswordAgain);
            btnOk = view.FindViewById<Button>(Resource.Id.btnOK);
            btnOk.Click += BtnOk_Click;
            return view;
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // All three empty checks run before any return, so every blank field shows its error
            // at the same time.
            if (txtNewPassword.Text == "") {
                txtNewPassword.Error = "New Pin is Required";
            }
            if (txtNewPasswordRepeat.Text == "") {
                txtNewPasswordRepeat.Error = "New Pin repeat is Required";
            }
            if (txtOldPassword.Text == "") {
                txtOldPassword.Error = "Old Pin is Required";
            }
            // One blank field is enough to stop here, with nothing saved and the dialog still
            // open.
            if (txtNewPassword.Text == "" || txtNewPasswordRepeat.Text == "" || txtOldPassword.Text == "")
                return;

            // The two new entries are compared exactly as typed, so "1234" and "1234 " count as a
            // mismatch.
            if (txtNewPassword.Text != txtNewPasswordRepeat.Text) {
                Toast.MakeText(this.Activity, "Both new Pin mismatch", ToastLength.Long).Show();
                return;
            }

            // The old pin must match the stored value exactly before SetPassword is called, and
            // the dialog closes only after a successful save.
            if(txtOldPassword.Text == dbr.GetPassword())
            {
                dbr.SetPassword(txtNewPassword.Text);
                Toast.MakeText(this.Activity, "Pin Updated", ToastLength.Long).Show();
                this.Dismiss();
                return;
            }
            // Reached only when the old pin did not match, and the dialog stays open so the user
            // can try again.
            if (txtOldPassword.Text != dbr.GetPassword()) {
                Toast.MakeText(this.Activity, "Old Pin mismatch", ToastLength.Long).Show();
            }
        }

    }
}
