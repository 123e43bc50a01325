/*
 * Page that shows the signature saved for one visit sheet: on each appearance it reads the sheet
 * iPk_Hoja from the local database and shows either its image bytes or a message that it has none.
 */
using System.Collections.Generic;
using System.IO;
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FirmaVer : ContentPage
    {
        /// <summary>
        /// Must be set before the page appears; OnAppearing reads it on every appearance.
        /// </summary>
        public int iPk_Hoja { get; set; }

        public FirmaVer()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            Cls_SE_HojaVisita objSE_HV = new Cls_SE_HojaVisita(App.BD.DatabasePath);
            List<Obj_SE_HojaVisita> lstHoja = objSE_HV.SE_HojaVisitaSeliPK(iPk_Hoja);

            // One message covers three cases: no row for the key, a null image column, or an empty
            // byte array.
            if (lstHoja.Count == 0 || lstHoja[0].img_Firma == null || lstHoja[0].img_Firma.Length == 0)
            {
                lb_Firma.Text = "La Hoja de Visita no tiene Firma";
                return;
            }

            byte[] firma = lstHoja[0].img_Firma;
            lb_Firma.Text = "Firma de la Hoja " + iPk_Hoja;
            // The factory builds a new MemoryStream over the same bytes each time the image source
            // asks for a stream.
            img_Firma.Source = ImageSource.FromStream(() => new MemoryStream(firma));
        }
    }
}
