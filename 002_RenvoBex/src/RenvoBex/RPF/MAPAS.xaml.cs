/*
 * Shows a map page that first centres on the device's last known location and then pins and
 * recentres on the coordinates held in _obj_NG. OnAppearing awaits UbicarMapa before calling
 * UbicarMRV, so the pin's region is the one left on screen. If no location is known, ubicacion is
 * null, the exception is caught and the map is not moved; the pin step still runs.
 */
using RenvoBex.CapaEntidad;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.RPF
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MAPAS : ContentPage
    {
        /// <summary>
        /// Must be assigned by the code that opens the page before it appears, because UbicarMRV
        /// reads d_Latitud and d_Longitud from it.
        /// </summary>
        public Obj_NG_DatosInicial _obj_NG;
        public MAPAS()
        {
            InitializeComponent();


      }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Awaiting here makes the pin's MoveToRegion run after the device-location move, so
            // the pin's position wins.
            await UbicarMapa();
            UbicarMRV();
        }

        private async Task UbicarMapa()
        {
            try
            {
                var ubicacion = await Geolocation.GetLastKnownLocationAsync();

                var center = new Xamarin.Forms.Maps.Position(ubicacion.Latitude, ubicacion.Longitude);
                // The span is 0.01 degrees of latitude and of longitude, a view a little over a
                // kilometre across.
                var mapSpan = new Xamarin.Forms.Maps.MapSpan(new Xamarin.Forms.Maps.Position(center.Latitude, center.Longitude), 0.01, 0.01);

                // Pins are cleared only when a location was found, before UbicarMRV adds the
                // single farm pin.
                map.Pins.Clear();
                map.MoveToRegion(mapSpan);
            }
            catch
            {

            }
        }

        private void UbicarMRV()
        {
            try
            {
                // The decimal coordinates are cast to double because Maps.Position takes doubles.
                var pin = new Xamarin.Forms.Maps.Pin
                {
                    Position = new Xamarin.Forms.Maps.Position((double)_obj_NG.d_Latitud, (double)_obj_NG.d_Longitud),
                    Label = "Finca MRV",
                    Address = "",
                    Type = Xamarin.Forms.Maps.PinType.Place
                };

                map.Pins.Add(pin);



                var center = new Xamarin.Forms.Maps.Position((double)_obj_NG.d_Latitud, (double)_obj_NG.d_Longitud);
                var mapSpan = new Xamarin.Forms.Maps.MapSpan(new Xamarin.Forms.Maps.Position(center.Latitude, center.Longitude), 0.01, 0.01);

                map.MoveToRegion(mapSpan);
            }
            catch (Exception)
            {

            }
        }
    }
}
