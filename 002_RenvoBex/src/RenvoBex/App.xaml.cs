/*
 * Starts the Xamarin.Forms app: registers a mock data store with DependencyService, shows
 * MainPage, then opens a data object on the given database path. Its static properties hold
 * app-wide state that other code reads through App.
 */
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using RenvoBex.Services;
using RenvoBex.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex
{
    public partial class App : Application
    {
        /// <summary>
        /// Shared by all code through App.BD; it stays null until the constructor runs.
        /// </summary>
        public static Cls_DireccionRegional BD;
        
        public App(string dbPath)
        {
            InitializeComponent();

            DependencyService.Register<MockDataStore>();
            MainPage = new MainPage();

            BD = new Cls_DireccionRegional(dbPath);
            // Each new App resets this static selection to 0.
            I_PK_PuenteAgroSel = 0;
        }
        public static TodoItemManager TodoManager { get; set; }
        public static int I_PK_PuenteAgroSel { get; set; }
        public static Obj_SysParametros Obj_SysP { get; set; }
        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
