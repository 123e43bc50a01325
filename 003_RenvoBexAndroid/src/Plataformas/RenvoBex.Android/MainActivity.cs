using System;
using System.IO;

using Android.App;
using Android.Content.PM;
using Android.OS;
using RenvoBex.Services;

namespace RenvoBex.Droid
{
    [Activity(Label = "RenvoBex", Icon = "@mipmap/icon", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Rg.Plugins.Popup.Popup.Init(this);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            DevExpress.XamarinForms.Navigation.Droid.Initializer.Init();
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);

            // The database lives in the app's private files folder under a fixed name.
            string dbPath = Path.Combine(FilesDir.AbsolutePath, "RenvoBex.db3");
            // Built only when the file is missing, so data from earlier runs is kept.
            if (!File.Exists(dbPath))
                CrearBaseDatos(dbPath);

            App.TodoManager = new TodoItemManager(new SoapService());
            LoadApplication(new App(dbPath));
        }

        // Primer inicio: la base local se crea con el script que trae la aplicación (Assets/RenvoBex.sql).
        void CrearBaseDatos(string dbPath)
        {
            string script;
            using (var reader = new StreamReader(Assets.Open("RenvoBex.sql")))
                script = reader.ReadToEnd();

            int rc;
            string error;
            // sqlite3_exec runs the script's statements in order, stops at the first that fails
            // and returns its result code with SQLite's error text.
            using (var conn = new SQLite.SQLiteConnection(dbPath))
                rc = SQLitePCL.raw.sqlite3_exec(conn.Handle, script, out error);

            if (rc != SQLitePCL.raw.SQLITE_OK)
            {
                // The partly built file is removed so the next start finds no file and runs the
                // script again; the exception carries SQLite's message.
                File.Delete(dbPath);
                throw new InvalidOperationException("RenvoBex.sql: " + error);
            }
        }
    }
}
