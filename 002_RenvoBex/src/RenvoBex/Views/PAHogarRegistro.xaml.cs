/*
 * Xamarin.Forms page for adding and deleting household members of the record held in obj_PA,
 * backed by the local database at App.BD.DatabasePath. The constructor fills the pickers once, and
 * each OnAppearing reloads the member grid filtered by obj_PA.i_Pk_PuenteAgro, so obj_PA must be
 * assigned before the page appears. Saving builds obj_H from the form, inserts it, refreshes the
 * grid and clears the text boxes. Deleting removes the grid's selected row after confirmation. A
 * third button copies the producer's data from obj_PA into the form.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PAHogarRegistro : ContentPage
    {
        /// <summary>
        /// Set by the caller before the page appears; CargarHogar and every button handler read its
        /// key or producer fields.
        /// </summary>
        public CapaEntidad.Obj_PA_PuenteAgro obj_PA;
        /// <summary>
        /// Rebuilt by LlenarHogar on every save and passed to PA_HogarIns.
        /// </summary>
        public RenvoBex.CapaEntidad.Obj_Hogar obj_H;

        public PAHogarRegistro()
        {
            InitializeComponent();
            CargarCombos();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Reloaded on each appearance so the grid shows the database's current members for
            // obj_PA.
            CargarHogar();
        }
        private void CargarCombos()
        {
            RenvoBex.CapaDatos.Cls_VariosHogar cls_V = new CapaDatos.Cls_VariosHogar(App.BD.DatabasePath);
            var lstCondicion = cls_V.ObtenerCondicion();
            cmb_CondicionActividad.ItemsSource = lstCondicion;
            cmb_CondicionActividad.ItemDisplayBinding = new Binding("vc_Condicion");
            var lstParentesco = cls_V.ObtenerParentesco();
            cmb_Parentesco.ItemsSource = lstParentesco;
            cmb_Parentesco.ItemDisplayBinding = new Binding("vc_Parentesco");
            // Starts cmb_Trabajo at its first entry so LlenarHogar's Items lookup has a valid
            // index unless the user changes it.
            cmb_Trabajo.SelectedIndex = 0;
            var lstEstadoCivil = cls_V.ObtenerEstadoCivil();
            cmb_EstadoCivil.ItemsSource = lstEstadoCivil;
            cmb_EstadoCivil.ItemDisplayBinding = new Binding("vc_EstadoCivil");

        }
        private void CargarHogar()
        {
            RenvoBex.CapaDatos.Cls_VariosHogar cls_V = new CapaDatos.Cls_VariosHogar(App.BD.DatabasePath);
            var Lst = cls_V.ObtenerHogarVW(obj_PA.i_Pk_PuenteAgro);
            Dxgv_Hogar.ItemsSource = Lst;
        }
        /// <summary>
        /// Copies the form into a new obj_H. An empty or non-numeric age or hours box makes
        /// int.Parse throw, and a picker without a selection makes the cast item null so its key
        /// read throws. Either exception reaches the save handler's catch, and nothing is inserted.
        /// </summary>
        private void LlenarHogar()
        {
            RenvoBex.CapaDatos.Cls_VariosHogar cls_V = new CapaDatos.Cls_VariosHogar(App.BD.DatabasePath);
            obj_H = new CapaEntidad.Obj_Hogar();
            obj_H.b_TrabajaFinca = chk_Trabaja.IsChecked;
            obj_H.i_Edad = int.Parse(txt_Edad.Text);
            var obj_C = (CapaEntidad.obj_CondicionActividad)cmb_CondicionActividad.SelectedItem;
            obj_H.i_Fk_Condicion = obj_C.i_Pk_Condicion;
            var obj_P = (CapaEntidad.Obj_Parentesco)cmb_Parentesco.SelectedItem;
            obj_H.i_Fk_Parentesco = obj_P.i_Pk_Parentesco;
            obj_H.i_Fk_PuenteAgro = obj_PA.i_Pk_PuenteAgro;
            obj_H.i_HoraSemanal = int.Parse(txt_Horas.Text);
            // Stamps the record with the current calendar year.
            obj_H.i_Year = DateTime.Now.Year;
            obj_H.vc_Apellido1 = txt_Apellido1.Text;
            obj_H.vc_Apellido2 = txt_Apellido2.Text;
            obj_H.vc_Identificacion = txt_Identificacion.Text;
            obj_H.vc_Miembro = txt_Nombre.Text;
            // Reads the text of the chosen entry, so cmb_Sexo needs a selection; an index of -1
            // throws.
            obj_H.vc_Sexo = cmb_Sexo.Items[cmb_Sexo.SelectedIndex];
            obj_H.vc_TrabajoRealiza = cmb_Trabajo.Items[cmb_Trabajo.SelectedIndex];
            var obj_EC = (CapaEntidad.Obj_EstadoCivil)cmb_EstadoCivil.SelectedItem;
            obj_H.i_Fk_EstadoCivil = obj_EC.i_Pk_EstadoCivil;
        }
        private void LimpiarDatos()
        {
            txt_Identificacion.Text = "";
            txt_Apellido1.Text="";
            txt_Apellido2.Text = "";
            // Numeric boxes go back to "0" rather than empty so they stay parseable. Pickers and
            // the checkbox keep their selections.
            txt_Horas.Text = "0";
            txt_Edad.Text = "0";
            txt_Nombre.Text = "";
        }

 // Crear nuevo registro o actualizar
        private async void btn_MiembroHogar_Clicked(object sender, EventArgs e)
        {
            try
            {
                LlenarHogar();
                RenvoBex.CapaDatos.Cls_Hogar cls_H = new CapaDatos.Cls_Hogar(App.BD.DatabasePath);
                var rowH = cls_H.PA_HogarIns(obj_H);
                // A positive row count counts as success; only then are the grid refreshed and the
                // inputs cleared.
                if (rowH > 0)
                {
                    await DisplayAlert("Miembro del Hogar", "Registro Actualizado Correctamente", "OK");
                    RenvoBex.CapaDatos.Cls_VariosHogar cls_V = new CapaDatos.Cls_VariosHogar(App.BD.DatabasePath);
                    var lstHogar = cls_V.ObtenerHogarVW(obj_PA.i_Pk_PuenteAgro);
                    Dxgv_Hogar.ItemsSource = lstHogar;
                    LimpiarDatos();
                }
                else
                {
                    await DisplayAlert("Miembro del Hogar", "Error al Actualizar los datos del Jefe de Hogar(Productor)", "OK");
                }

            }
            catch
            {
                await DisplayAlert("Error", "Error al Actualizar", "OK");

            }
        }


   // Eliminar hogar seleccionado
        private async void btn_EliminarHogar_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The two-button DisplayAlert returns true only when "Aceptar" is pressed.
                if (await DisplayAlert("Miembros Hogar", "Desea Eliminar el Regitro Seleccionado", "Aceptar", "Cancelar"))
                {
                    RenvoBex.CapaDatos.Cls_Hogar cls_h = new CapaDatos.Cls_Hogar(App.BD.DatabasePath);
                    // With no row selected, Item is null and reading i_Pk_Hogar throws, which the
                    // catch reports as "Error al Eliminar".
                    var Item = (CapaEntidad.Obj_VWHogar)Dxgv_Hogar.SelectedItem;
                    cls_h.PA_HogarDel(Item.i_Pk_Hogar);
                    RenvoBex.CapaDatos.Cls_VariosHogar cls_V = new CapaDatos.Cls_VariosHogar(App.BD.DatabasePath);
                    var lstHogar = cls_V.ObtenerHogarVW(obj_PA.i_Pk_PuenteAgro);
                    Dxgv_Hogar.ItemsSource = lstHogar;
                }
            }
            catch
            {
                await DisplayAlert("Error", "Error al Eliminar", "OK");
            }





        }

        // cargar los datos del productor a miembros del hogar
        private async void btn_CargarJefe_Clicked(object sender, EventArgs e)
        {

            try
            {
                // The producer's identification must be present, otherwise the user is told to
                // register the producer first.
                if (!string.IsNullOrEmpty(obj_PA.vc_Identificacion))
                {
                    txt_Identificacion.Text = obj_PA.vc_Identificacion.ToString();
                    txt_Nombre.Text = obj_PA.vc_JefeHogar;
                    txt_Apellido1.Text = obj_PA.vc_Apellido1;
                    txt_Apellido2.Text = obj_PA.vc_Apellido2;
                    int iEdad = (System.DateTime.Now.Year - obj_PA.dt_FechaNacimiento.Year);
                    // Subtracts one year if this year's birthday has not arrived. For example,
                    // born in August with today in March and the years 24 apart, the shifted date
                    // falls after the birth date, so iEdad becomes 23.
                    if (obj_PA.dt_FechaNacimiento.Date > System.DateTime.Today.AddYears(-iEdad)) iEdad--;
                    txt_Edad.Text = iEdad.ToString();
                    CapaEntidad.Obj_Parentesco obj_P = new CapaEntidad.Obj_Parentesco();
                    CapaDatos.Cls_VariosHogar cls_V = new CapaDatos.Cls_VariosHogar(App.BD.DatabasePath);

                    // Fetches the kinship entry with key 9 so its text can be matched against the
                    // picker below.
                    obj_P = cls_V.ObtenerParentesco(9);


                    int i = 0;
                    // Compares each picker item's text with vc_Parentesco. A match selects that
                    // index and sets i to Count to end the loop. Without a match the selection
                    // stays unchanged.
                    while (i < cmb_Parentesco.Items.Count)
                    {
                        if (cmb_Parentesco.Items[i].ToString() == obj_P.vc_Parentesco)
                        {
                            cmb_Parentesco.SelectedIndex = i;
                            i = cmb_Parentesco.Items.Count;
                        }
                        else
                        {
                            i++;
                        }

                    }

                    i = 0;


                }
                else
                {
                    await DisplayAlert("Se debe Registrar los Datos del Productor", "Registro de Datos", "Aceptar");
                }

            }
            catch
            {
                await DisplayAlert("Error", "Error al Cargar los Datos del Productor", "OK");
            }


        }
    }
}
