using RenvoBex.CapaEntidad;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.CaldaNex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NC_ListaCaldaNex : ContentPage
    {
        public Obj_RPF_FincasProductores _objRPF;
        public NC_ListaCaldaNex()
        {
            InitializeComponent();
        }

        private void Dxbtn_Nuevo_Clicked(object sender, EventArgs e)
        {
            Page1 _Nav = new Page1();
            Navigation.PushAsync(_Nav);
        }

        private void Dxbtn_Encalados_Clicked(object sender, EventArgs e)
        {
            NC_Encalados _pEncalados = new NC_Encalados();
            Navigation.PushAsync(_pEncalados);
        }

        private void Dxbtn_Ciclos_Clicked(object sender, EventArgs e)
        {
            NC_CicloFertilizacion _pCiclos = new NC_CicloFertilizacion();
            Navigation.PushAsync(_pCiclos);
        }

        private void Dxbtn_Arboles_Clicked(object sender, EventArgs e)
        {
            NC_Arboles _pArboles = new NC_Arboles();
            Navigation.PushAsync(_pArboles);
        }

        private void Dxbtn_Transmitir_Clicked(object sender, EventArgs e)
        {

        }

        private void Dxbtn_BPAs_Clicked(object sender, EventArgs e)
        {
            NC_BPAs _pBPAs = new NC_BPAs();
            Navigation.PushAsync(_pBPAs);
        }
    }


}
