/*
 * Lists a farm plan's activities in a grid and opens the techniques page for the one the user
 * selects. A caller fills the grid through CargarActividades and sets Obj_SE_Plan, which is passed
 * on to that page.
 */
using RenvoBex.CapaEntidad;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SE_ListaActividades : ContentPage
    {
        public Obj_SE_PlanFincas Obj_SE_Plan;
        public SE_ListaActividades()
        {
            InitializeComponent();
        }

        private void Dxbtn_Tecnicas_Clicked(object sender, EventArgs e)
        {
           try
            {
                SE_ListaTecnicas _Tecnicas = new SE_ListaTecnicas();
                _Tecnicas.Obj_SE_Plan = Obj_SE_Plan;
                Obj_SE_PlanActividades Objeto = new Obj_SE_PlanActividades();
                Objeto = (Obj_SE_PlanActividades)Dxgv_Actividades.SelectedItem;
                // With no row selected the cast gives null, so the user is asked to pick an
                // activity and no page opens.
                if (Objeto == null)
                {
                    DisplayAlert("Plan de Finca", "Debe seleccionar la Actividad", "Aceptar");
                    return;
                }
                _Tecnicas.Obj_SE_PlanAct= Objeto;
                // Runs once both the plan and the activity are assigned, so the techniques page
                // loads with them before it is pushed.
                _Tecnicas.CargarDatos();
                Navigation.PushAsync(_Tecnicas);
            }
            catch (Exception ex)
            {
                DisplayAlert("Alerta", ex.Message, "OK");
            }
        }

        public void CargarActividades(List<Obj_SE_PlanActividades> obj_SAs)
        {
            try
            {
                Dxgv_Actividades.ItemsSource = obj_SAs;
            }
            catch (Exception ex)
            {
                
               
            }
        }
    }
}
