/*
 * A settings page with three actions: change the pin, back up the database and restore it. Backup
 * copies main.db3 and, when present, its -shm and -wal files from the app's documents folder to
 * the root of external storage as main_copy.db3. Restore copies those files back the other way.
 * Both ask for confirmation first and report the outcome in a toast; any exception inside the OK
 * handler ends in the failure toast.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Evlefen.Lib;
using System;
using System.IO;
using Java.IO;

namespace Evlefen
{
    public class SettingsFragment : Fragment
    {
        Button btnBackup;
        Button btnRestore;
        Button btnChangePin;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.Settings, container, false);

            btnBackup = view.FindViewById<Button>(Resource.Id.btnBackup);
            btnRestore = view.FindViewById<Button>(Resource.Id.btnRestore);
            btnChangePin = view.FindViewById<Button>(Resource.Id.btnPin);
            btnChangePin.Click += BtnChangePin_Click;
            btnBackup.Click += BtnBackup_Click;
            btnRestore.Click += BtnRestore_Click;
            return view;
        }

        private void BtnChangePin_Click(object sender, EventArgs e)
        {
            FragmentManager fragmentManager = this.Activity.FragmentManager;
            FragmentTransaction fragmentTransaction = fragmentManager.BeginTransaction();
            var passwordChangeDialogFragment = new PasswordChangeDialogFragment();
            // Opens the pin change dialog in a new fragment transaction; the tag only names the
            // fragment in the manager.
            passwordChangeDialogFragment.Show(fragmentTransaction, "Dialog Fragment Password Change");
        }

        private void BtnRestore_Click(object sender, EventArgs e)
        {
            AlertDialog.Builder alertDialog = new AlertDialog.Builder(this.Activity);
            alertDialog.SetMessage("Are you sure you want to restore database? It will overide all your current data");
            // Nothing is touched until OK is chosen; Cancel just closes the dialog.
            alertDialog.SetPositiveButton("OK", (s, ee) =>
            {
                try
                {
                    // The backup is read from the root of external storage, where the backup
                    // action writes it.
                    string copyFilePath = Android.OS.Environment.ExternalStorageDirectory + "/main_copy.db3";
                    Java.IO.File copyFile = new Java.IO.File(copyFilePath);
                    Java.IO.FileInputStream sourceStream = new Java.IO.FileInputStream(copyFile);

                    // MyDocuments and Personal name the same special folder, so this is the same
                    // main.db3 that FinanceDBR opens.
                    string savedFilePath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "main.db3");
                    Java.IO.OutputStream saveStream = new Java.IO.FileOutputStream(savedFilePath);
                    // Copies in 1024-byte chunks; Java's Read returns -1 at the end of the stream,
                    // which stops the loop.
                    byte[] buffer = new byte[1024];
                    int bytesRead;
                    while ((bytesRead = sourceStream.Read(buffer)) > 0)
                    {
                        saveStream.Write(buffer, 0, bytesRead);
                    }
                    // The output is flushed and closed before the input, so all copied bytes are
                    // on disk before the success toast.
                    saveStream.Flush();
                    saveStream.Close();
                    sourceStream.Close();
                    foreach (var log in new[] { "-shm", "-wal" }) // the write-ahead log files that backup saved go with main.db3
                        if (System.IO.File.Exists(copyFilePath + log))
                            System.IO.File.Copy(copyFilePath + log, savedFilePath + log, true);
                    Toast.MakeText(this.Activity, "Backup Restored From Internal Storage named main_copy.db3", ToastLength.Long).Show();
                }
                catch (System.Exception)
                {
                    Toast.MakeText(this.Activity, "Unable to restore please create backup first", ToastLength.Long).Show();
                }
            });
            alertDialog.SetNegativeButton("Cancel", (s, ee) =>
            {
            });

            alertDialog.Create().Show();
        }

        private void BtnBackup_Click(object sender, EventArgs e)
        {
            AlertDialog.Builder alertDialog = new AlertDialog.Builder(this.Activity);
            alertDialog.SetMessage("Are you sure you want to backup database? It will overide all your current any previous backup");
            alertDialog.SetPositiveButton("OK", (s, ee) =>
            {
                try
                {
                    // The live database file is the source of the copy.
                    String dbPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "main.db3");
                    // copyFilePath starts as the database file and is reused below for its -shm
                    // and -wal companions.
                    String copyFilePath = dbPath;
                    Java.IO.File copyFile = new Java.IO.File(copyFilePath);
                    Java.IO.FileInputStream sourceStream = new Java.IO.FileInputStream(copyFile);

                    // FileOutputStream replaces any earlier main_copy.db3.
                    String savedFilePath = Android.OS.Environment.ExternalStorageDirectory + "/main_copy.db3";
                    Java.IO.OutputStream saveStream = new Java.IO.FileOutputStream(savedFilePath);
                    byte[] buffer = new byte[1024];
                    int bytesRead;
                    while ((bytesRead = sourceStream.Read(buffer)) > 0)
                    {
                        saveStream.Write(buffer, 0, bytesRead);
                    }
                    saveStream.Flush();
                    saveStream.Close();
                    sourceStream.Close();

                    // The same variables are reused for the shared-memory file, named by appending
                    // the suffix.
                    copyFilePath = dbPath + "-shm";
                    if (System.IO.File.Exists(copyFilePath)) // only sqlite's WAL mode makes the -shm and -wal files
                    {
                    copyFile = new Java.IO.File(copyFilePath);
                    sourceStream = new Java.IO.FileInputStream(copyFile);

                     savedFilePath = Android.OS.Environment.ExternalStorageDirectory + "/main_copy.db3-shm";
                     saveStream = new Java.IO.FileOutputStream(savedFilePath);
                     buffer = new byte[1024];
                     bytesRead =0;
                    while ((bytesRead = sourceStream.Read(buffer)) > 0)
                    {
                        saveStream.Write(buffer, 0, bytesRead);
                    }
                    saveStream.Flush();
                    saveStream.Close();
                    sourceStream.Close();


                // The -wal copy sits inside the -shm check, so it runs only when -shm exists; if
                // -wal is then missing, FileInputStream throws and the failure toast shows.
                copyFilePath = dbPath + "-wal";
                    copyFile = new Java.IO.File(copyFilePath);
                    sourceStream = new Java.IO.FileInputStream(copyFile);

                     // The copies keep the suffix after main_copy.db3, which is the name restore
                     // looks for.
                     savedFilePath = Android.OS.Environment.ExternalStorageDirectory + "/main_copy.db3-wal";
                     saveStream = new Java.IO.FileOutputStream(savedFilePath);
                     buffer = new byte[1024];
                     bytesRead =0;
                    while ((bytesRead = sourceStream.Read(buffer)) > 0)
                    {
                        saveStream.Write(buffer, 0, bytesRead);
                    }
                    saveStream.Flush();
                    saveStream.Close();
                    sourceStream.Close();
                    }


                    // Shown only after every copy has finished without an exception.
                    Toast.MakeText(this.Activity, "Backup Created In Internal Storage named main_copy.db3", ToastLength.Long).Show();
                }
                catch (System.Exception)
                {
                    Toast.MakeText(this.Activity, "Unable to Create Backup", ToastLength.Long).Show();
                }
            });
            alertDialog.SetNegativeButton("Cancel", (s, ee) =>
            {
            });

            alertDialog.Create().Show();
        }
    }
}
