using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using System;
using System.Collections.Generic;
using System.Data;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.RPF
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RPF_FincaProductor : ContentPage
    {
        /// <summary>
        /// Replaced by a new list on each search that returns rows, and bound as the list view's
        /// items.
        /// </summary>
        List<Obj_RPF_FincasProductores> lstobj_RPF = new List<Obj_RPF_FincasProductores>();

        public RPF_FincaProductor()
        {
            InitializeComponent();
            // Runs after InitializeComponent because Dxcmb_Busqueda only exists once the XAML is
            // loaded.
            CargarCombo();
        }

        async void Dxbtn_CargarProductor_Clicked(System.Object sender, System.EventArgs e)
        { 
            try
            {
                string vcDato;
                DataSet ds_DataTable = new DataSet();
                vcDato = Dxtxt_Busqueda.Text;

                // Each combo label maps to a search key; only "ID Finca" is sent under a different
                // key, "ID". For any other value, ds_DataTable stays the empty DataSet, which has
                // no tables and so reaches the no-data alert below.
                switch (Dxcmb_Busqueda.SelectedValue.ToString())
                { 
                    case "Identificacion":
                        // Dashes are removed first, so "1-0234-0567" is searched as "102340567".
                        vcDato = vcDato.Replace("-", "");
                        ds_DataTable = await App.TodoManager.RPF_FincasSelStr("Identificacion",vcDato);
                    break;

                case "ID Finca":
                        ds_DataTable  = await App.TodoManager.RPF_FincasSelStr("ID", vcDato);
                        break;

                    case "ID Productor":
                        ds_DataTable = await App.TodoManager.RPF_FincasSelStr("ID Productor", vcDato);
                        break;
                } 

                // A result with no tables and a table with no rows both end in the same alert.
                if (ds_DataTable.Tables.Count == 0)
                { 
                    await this.DisplayAlert("Fincas A Visitar", "No se encotraron datos con la busqueda por: " + Dxcmb_Busqueda.SelectedValue.ToString(), "Aceptar"); 
                    return;
                }

                if (ds_DataTable.Tables[0].Rows.Count > 0)
                {
                    lstobj_RPF = new List<Obj_RPF_FincasProductores>();
                    for (int i = 0; i < ds_DataTable.Tables[0].Rows.Count; i++)
                    {
                        DataRow dRow = ds_DataTable.Tables[0].Rows[i];
                        Obj_RPF_FincasProductores objConsulta = new Obj_RPF_FincasProductores();

                        // Columns are read by position, so the query's column order must not
                        // change. decimal.Parse and int.Parse throw on empty or non-numeric cells,
                        // and the catch shows that message in an alert.
                        objConsulta.d_AreaTotal = decimal.Parse(dRow[7].ToString());
                        objConsulta.d_Latitud = decimal.Parse(dRow[5].ToString());
                        objConsulta.d_Longitud = decimal.Parse(dRow[6].ToString());
                        objConsulta.iFk_Productores = int.Parse(dRow[0].ToString());
                        objConsulta.iPk_Fincas = int.Parse(dRow[1].ToString());
                        // The phone number is the only numeric column that falls back to 0 when
                        // the cell cannot be parsed, for example when it is empty.
                        objConsulta.i_Celular = int.TryParse(dRow[46].ToString(), out int iCelular) ? iCelular : 0;
                        objConsulta.vc_Caserio = dRow[20].ToString();
                        objConsulta.vc_DirFinca = dRow[8].ToString();
                        objConsulta.vc_DescripcionDistrito = dRow[10].ToString();
                        objConsulta.vc_DescripcionCanton = dRow[11].ToString();
                        objConsulta.vc_DescripcionProvincia = dRow[12].ToString();
                        objConsulta.vc_NombreProductor = dRow[35].ToString();
                        objConsulta.vc_Identificacion = dRow[34].ToString();
                        objConsulta.vc_NombreAgencia = dRow[31].ToString();
                        objConsulta.vc_NombreDireccion = dRow[33].ToString();
                        objConsulta.vc_Email = dRow[47].ToString();
                        objConsulta.iPk_FincaProductor = int.Parse(dRow[13].ToString());
                        objConsulta.iPK_Agencia = int.Parse(dRow[28].ToString());
                        lstobj_RPF.Add(objConsulta);
                    }
                    // Set only when rows were found, so a search with no results leaves the
                    // previous list on screen.
                    DXcv_ListadoProductores.ItemsSource = lstobj_RPF;
                }
                else { await this.DisplayAlert("Fincas A Visitar", "No se encotraron datos con la busqueda por: " + Dxcmb_Busqueda.SelectedValue.ToString(), "Aceptar"); }
            }catch (Exception ex) { await this.DisplayAlert("Fincas A Visitar", ex.Message, "Aceptar"); }
        }



        private void CargarCombo()
        {
            try {
                // These strings must match the case labels in the search handler exactly.
                List<string> lstDatos = new List<string> { "Identificacion", "ID Finca", "ID Productor" };
                Dxcmb_Busqueda.ItemsSource = lstDatos;
            }
            catch { }
        }

        async void Dxbtn_CargarLocal_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {

                Cls_RPF_FincasProductores objRPF = new Cls_RPF_FincasProductores(App.BD.DatabasePath);
                // The cast holds because the list's items are the entities built by the search.
                Obj_RPF_FincasProductores objInsert = (Obj_RPF_FincasProductores)DXcv_ListadoProductores.SelectedItem;

                // A positive count from the insert counts as success, after which the page pops
                // back. Any exception here is swallowed with no message.
                if (objRPF.RPF_FincasProductoresIns(objInsert) > 0)
                {
                    await this.DisplayAlert("Cargar Finca Localmente", "Finca del Productor:" + objInsert.vc_NombreProductor + ". Es Almacenado en su Movil Correctamente", "OK");
                    await Navigation.PopAsync();
                }
                else { await DisplayAlert("Error", "Error al Cargar en su Movil la Finca", "OK"); }
            }
            catch { }
        }
    }
}
