using System;
using System.IO;
using System.Linq;
using Android.App;
using RenvoBex.Droid;
using RenvoBex.Stubs.SqlServer;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenvoBex.Tests
{
    /// <summary>El teléfono de las pruebas: el reemplazo de SIDNEA (uno para todas) y un arranque limpio de la app por prueba.</summary>
    public static class Telefono
    {
        static readonly Lazy<SidneaServer> sidnea = new Lazy<SidneaServer>(() =>
        {
            string carpeta = Directory.CreateTempSubdirectory("renvobex-sidnea-").FullName;
            var servidor = SidneaServer.Start(Path.Combine(carpeta, "sidnea.db3"));
            Environment.SetEnvironmentVariable("SIDNEA_CONNECTION", servidor.ConnectionString);
            return servidor;
        });

        public static SidneaServer Sidnea => sidnea.Value;

        /// <summary>Primer inicio de la app en un almacenamiento nuevo, como lo hace Android con la actividad MainLauncher.</summary>
        public static App Arrancar()
        {
            _ = Sidnea;
            Environment.SetEnvironmentVariable("RENVOBEX_DATA", Directory.CreateTempSubdirectory("renvobex-data-").FullName);
            PopupNavigation.Instance.PopAllAsync();
            Dialogs.Shown.Clear();
            Dialogs.Responder = Dialogs.DefaultResponder;
            App.Obj_SysP = null;
            Activity.Launch(typeof(MainActivity));
            return (App)Application.Current;
        }

        public static T Control<T>(this Element pagina, string nombre) where T : class =>
            pagina.FindByName<T>(nombre) ?? throw new InvalidOperationException(nombre + " no está en " + pagina.GetType().Name);
    }
}
