/*
 * Runs a Xamarin.Forms page that records an initial entry for one farm. The constructor fills
 * three DevExpress combo boxes from the local database and preselects values held in App.Obj_SysP.
 * The register handler reads those selections plus the date, year and numeric editors into an
 * Obj_NC_DatoInicial, inserts it, and closes the page on success. The caller must set _objRPF
 * before registering.
 */
using DevExpress.XamarinForms.Editors;
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.CaldaNex
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NC_DatoInicial : ContentPage
	{
        /// <summary>
        /// Its iPk_Fincas becomes the new record's farm key; if it is null, registration throws and
        /// shows the error alert.
        /// </summary>
        public Obj_RPF_FincasProductores _objRPF;
        public NC_DatoInicial ()
		{
			InitializeComponent ();
            CargarCombo();
		}

        void CargarCombo()
        {
            // Any failure is swallowed, so combos may be left empty or only partly filled.
            try
            {
                Dxcmb_Direccion.ItemsSource = new Cls_DireccionRegional(App.BD.DatabasePath).ObtenerDireccionRegional();
                Dxcmb_Direccion.ValueMember = "iPk_Direccion";
                Dxcmb_Direccion.DisplayMember = "vc_NombreDireccion";
                Dxcmb_Direccion.SelectedValue = App.Obj_SysP.i_Fk_DireccionActual;

                // Agencies are filtered by the stored current direction, not by the direction
                // combo's selection.
                Dxcmb_Agencia.ItemsSource = new Cls_Agencia(App.BD.DatabasePath).ObtenerAgencia(App.Obj_SysP.i_Fk_DireccionActual);
                Dxcmb_Agencia.ValueMember = "iPk_Agencia";
                Dxcmb_Agencia.DisplayMember = "vc_NombreAgencia";
                Dxcmb_Agencia.SelectedValue = App.Obj_SysP.i_Fk_AgenciaActual;

                Dxcmb_Funcionario.ItemsSource = new Cls_NivelFuncionario(App.BD.DatabasePath).ObtenerNivelFuncionario();
                Dxcmb_Funcionario.ValueMember = "i_Fk_Funcionario";
                Dxcmb_Funcionario.DisplayMember = "NombreCompleto";
                Dxcmb_Funcionario.SelectedValue = App.Obj_SysP.i_Fk_UsuarioActual;
            }
            catch (Exception)
            {
            }
        }

        async void Dxbtn_Registrar_Clicked(object sender, EventArgs e)
        {
            try
            {
                Obj_NC_DatoInicial obj_NC = new Obj_NC_DatoInicial();
                obj_NC.i_Fk_Finca = _objRPF.iPk_Fincas;
                // Reading .Value on an empty editor, or casting a null SelectedItem below, throws
                // and lands in the catch's error alert.
                obj_NC.dt_FechaRegistro = Dxde_FechaInicio.Date.Value;
                obj_NC.i_Fk_Agencia = ((Obj_Agencia)Dxcmb_Agencia.SelectedItem).iPk_Agencia;
                obj_NC.i_Fk_Funcionario = ((obj_NivelFuncionario)Dxcmb_Funcionario.SelectedItem).i_Fk_Funcionario;
                // The cast truncates, so 2023.9 becomes 2023.
                obj_NC.i_Year = (int)Dxne_Year.Value.Value;
                obj_NC.d_Fanegas = Dxne_Fanegas.Value.Value;

                Cls_NC_DatoInicial objCls = new Cls_NC_DatoInicial(App.BD.DatabasePath);
                // Only a positive result from the insert counts as success.
                if (objCls.NC_DatoInicialIns(obj_NC) > 0)
                {
                    await DisplayAlert("Registro Inicial CaldaNex", "Registro Ingresado Correctamente", "Aceptar");
                    await Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert("Error", "Error al Registrar", "Aceptar");
                }
            }
            catch (Exception)
            {
                await DisplayAlert("Error", "Error al Registrar", "Aceptar");
            }
        }
	}
}
