/*
 * Page where a visit sheet is signed: the Guardar handler takes the pad drawing as a PNG stream,
 * turns it into bytes with Cls_Tools and writes them to sheet iPk_Hoja through Cls_SE_HojaVisita,
 * closing the page on success.
 */
using System;
using System.IO;
using RenvoBex.CapaDatos;
using RenvoBex.Services;
using SignaturePad.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Firmar : ContentPage
    {
        public int iPk_Hoja { get; set; }

        public Firmar()
        {
            InitializeComponent();
        }

        private async void Dxbtn_Guardar_Clicked(object sender, EventArgs e)
        {
            // A null stream is taken to mean nothing was drawn: the user is asked to sign and
            // nothing is written.
            Stream imagen = await PadFirma.GetImageStreamAsync(SignatureImageFormat.Png);

            if (imagen == null)
            {
                await DisplayAlert("Firma", "Debe Firmar la Hoja de Visita", "Aceptar");
                return;
            }

            Cls_Tools cls_Tools = new Cls_Tools();
            Cls_SE_HojaVisita objSE_HV = new Cls_SE_HojaVisita(App.BD.DatabasePath);

            // The update's bool result decides the outcome: true confirms and pops back, false
            // keeps the page open for another try.
            if (objSE_HV.SE_HojaVisitaUpdFirma(iPk_Hoja, cls_Tools.GetImageStreamAsBytes(imagen)))
            {
                await DisplayAlert("Firma", "Firma Guardada Correctamente", "Aceptar");
                await Navigation.PopAsync();
            }
            else
            {
                await DisplayAlert("Firma", "No se Guardó la Firma", "Aceptar");
            }
        }
    }
}
