/*
 * Lists the visit sheets recorded for one plan activity and lets the user add, edit, sign, view
 * the signature of, or send a sheet through WhatsApp. The caller sets the plan and activity
 * fields, and CargarDatos uses them to read that activity's sheets from the local database through
 * Cls_SE_HojaVisita, then fills the grid and the header labels. Each button either opens another
 * page with the plan, the activity and the selected grid row, or pops back to the previous page.
 * The selected row in Dxgv_Tecnicas is the state that the edit, share and signature handlers
 * share.
 */
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.OpenWhatsApp;
using Xamarin.Forms.Xaml;

namespace RenvoBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SE_ListaTecnicas : ContentPage
    {
        #region "Propiedades Pasadas"
        /// <summary>
        /// Set by the page that opens this one. CargarDatos reads it for the plan number and
        /// producer name, and the add and edit handlers pass it on to RegistroAT.
        /// </summary>
        public Obj_SE_PlanFincas Obj_SE_Plan;
        /// <summary>
        /// Set by the caller. Its i_Pk_ListaActividad chooses which sheets are listed, and its text
        /// fields fill the header.
        /// </summary>
        public Obj_SE_PlanActividades Obj_SE_PlanAct;
        #endregion

        public SE_ListaTecnicas()
        {
            InitializeComponent();
            CargarDatos();
        }

        /// <summary>
        /// Reloading here shows the fields assigned after construction. It also shows any sheet
        /// added or edited on a page pushed from this one once the user comes back.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            CargarDatos();
        }

        #region "Botones"
        private void Dxbtn_Tecnicas_Clicked(object sender, EventArgs e)
        {
            try
            {
                // A new, empty sheet object, instead of the selected row, is passed so that
                // RegistroAT starts a new sheet.
                RegistroAT vPagina = new RegistroAT();

                vPagina.Obj_SE_Plan = Obj_SE_Plan;
                vPagina.Obj_SE_PlanAct = Obj_SE_PlanAct;
                vPagina.obj_SE_HojaVw = new Obj_SE_HojaVisitaVW();
                vPagina.strTipo = "PLAN";
                // Called before the push so that the technique and activity data are loaded when
                // the page first shows.
                vPagina.CargarTecnicaActividad();

                Navigation.PushAsync(vPagina);
            }
            catch (Exception Ex)
            {
                Console.WriteLine(Ex.Message);
            }
        }

        private void Dxbtn_Actividades_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Returns to the page that pushed this one.
                Navigation.PopAsync();
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Any failure, including an unset plan or activity, is swallowed and leaves the grid and
        /// labels as they were.
        /// </summary>
        public void CargarDatos()
        {
            try
            {
                Cls_SE_HojaVisita Datos = new Cls_SE_HojaVisita(App.BD.DatabasePath);
                List<Obj_SE_HojaVisitaVW> obj = Datos.SE_HojaVisitaVWSel(Obj_SE_PlanAct.i_Pk_ListaActividad);

                Dxgv_Tecnicas.ItemsSource = obj;

                lb_Actividad.Text = "Actividad: " + Obj_SE_PlanAct.vc_EjeTematico + ", " + Obj_SE_PlanAct.vc_Tema + ", " 
                    + Obj_SE_PlanAct.vc_Actividad;
                lb_Plan.Text = "Plan Finca #: " + Obj_SE_Plan.i_Pk_Diagnostico.ToString();
                lb_Productor.Text = "Productor: " + Obj_SE_Plan.vc_NombreProductor;
                lb_Rubro.Text = "Rubro: " + Obj_SE_PlanAct.vc_Rubro;

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unlike the add button, this passes the selected row and the "Modificar" action to
        /// RegistroAT.
        /// </summary>
        private void Dxbtn_Modificar_Clicked(object sender, EventArgs e)
        {
            try
            {
                Obj_SE_HojaVisitaVW obj = new Obj_SE_HojaVisitaVW();
                obj = (Obj_SE_HojaVisitaVW)Dxgv_Tecnicas.SelectedItem;

                RegistroAT vPagina = new RegistroAT();
                vPagina.Obj_SE_Plan = Obj_SE_Plan;
                vPagina.Obj_SE_PlanAct = Obj_SE_PlanAct;
                vPagina.obj_SE_HojaVw = obj;
                vPagina.strTipo = "PLAN";
                vPagina.__strAccion = "Modificar";

                Navigation.PushAsync(vPagina);
            }
            catch (Exception)
            {
            }
        }

        private async void Dxbtn_Compartir_Clicked(object sender, EventArgs e)
        {
            try
            {
                Obj_SE_HojaVisitaVW obj = new Obj_SE_HojaVisitaVW();
                obj = (Obj_SE_HojaVisitaVW)Dxgv_Tecnicas.SelectedItem;

                var Datos = new Cls_SE_HojaVisita(App.BD.DatabasePath);
                // Only the first row returned for the sheet and for the plan is used in the
                // message.
                var hoja = Datos.SE_HojaVisitaSeliPK(obj.iPk_HojaVisita);

                var DatosPlan = new Cls_SE_PlanFincas(App.BD.DatabasePath);
                var plan = DatosPlan.SE_PlanFincasSel(obj.i_Fk_Diagnostico);

                Cls_NivelFuncionario DatosNivel = new Cls_NivelFuncionario(App.BD.DatabasePath);
                obj_NivelFuncionario Nivel;
                Nivel = DatosNivel.ObtenerNivelFuncionarioUsuario(App.Obj_SysP.vc_UsuarioActual);

                // Builds the message as one line of text. Start and end times are formatted as
                // day/month/year with 24-hour time.
                var strHojaVisita = "HOJA DE VISITA." +
                    "  Direccion Regional: " + plan[0].vc_NombreDireccion +
                    " Agencia Extension: " + plan[0].vc_NombreAgencia +                    
                    " Fecha-Hora Inicio: " + hoja[0].dt_Inicio.ToString("dd/MM/yyyy HH:mm:ss") +
                    " Fecha-Hora Final: " + hoja[0].dt_Final.ToString("dd/MM/yyyy HH:mm:ss") +
                    " Rubro: " + Obj_SE_PlanAct.vc_Rubro +
                    " Actividad: " + Obj_SE_PlanAct.vc_Actividad +
                    " Accion: " + obj.vc_NombreAccion +
                    " Tecnica: " + obj.vc_NombreTecnica +
                    " Observaciones: " + hoja[0].vc_Observaciones +
                    " Recomendaciones: " + hoja[0].vc_Recomendaciones +
                    " Funcionario: " + Nivel.NombreCompleto;

                var Ingreso = "";

                // The prompt accepts at most 8 characters on a numeric keyboard. An empty entry or
                // Cancel sends nothing.
                Ingreso = await DisplayPromptAsync("Enviar Datos", "Digitar # Celular del Productor", "Aceptar", "Cancelar", null, 8, Keyboard.Numeric, "");

                if (!string.IsNullOrEmpty(Ingreso))
                {
                    // Adds the country code, so an entry of 88887777 becomes +50688887777. The
                    // chat then opens with the sheet text filled in.
                    Ingreso = "+506" + Ingreso;
                    Chat.Open(Ingreso, strHojaVisita);
                }
            }
            catch (Exception Ex)
            {
                // Any failure, such as having no selected row, is shown to the user instead of
                // being swallowed.
                await DisplayAlert("Alerta", Ex.Message, "OK");
            }
        }

        private void Dxbtn_Firmar_Clicked(object sender, EventArgs e)
        {
            try
            {
                Obj_SE_HojaVisitaVW obj = (Obj_SE_HojaVisitaVW)Dxgv_Tecnicas.SelectedItem;
                // With no sheet selected, the user is asked to pick one and no page opens.
                if (obj == null)
                {
                    DisplayAlert("Firmar", "Debe seleccionar la Hoja de Visita", "Aceptar");
                    return;
                }
                Firmar Firmar = new Firmar();
                // Firmar receives only the key of the selected sheet.
                Firmar.iPk_Hoja = obj.iPk_HojaVisita;
                Navigation.PushAsync(Firmar);
            }
            catch (Exception)
            {
                // Unlike the other handlers, this one rethrows exceptions instead of hiding them.
                throw;
            }
        }

        private void Dxbtn_VerFirmar_Clicked(object sender, EventArgs e)
        {
            try
            {
                Obj_SE_HojaVisitaVW obj = (Obj_SE_HojaVisitaVW)Dxgv_Tecnicas.SelectedItem;
                FirmaVer FirmaVer = new FirmaVer();
                // FirmaVer receives only the selected sheet's key, and any exception on the way is
                // swallowed.
                FirmaVer.iPk_Hoja = obj.iPk_HojaVisita;
                Navigation.PushAsync(FirmaVer);
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
