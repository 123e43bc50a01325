using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using RenvoBex.CapaEntidad;
using RenvoBex.CapaDatos;
using System.Data;

namespace RenvoBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SE_PlanFinca : ContentPage
	{
        /// <summary>
        /// Plan rows from the latest fetch; this list becomes the list view's ItemsSource.
        /// </summary>
        private List<Obj_SE_PlanFincas> obj_SEs = new List<Obj_SE_PlanFincas>();
        /// <summary>
        /// Activities from the latest fetch, shared by the other two handlers whichever plan is
        /// selected.
        /// </summary>
        private List<Obj_SE_PlanActividades> obj_SAs = new List<Obj_SE_PlanActividades>();
        private List<Obj_SE_HojaVisitaVW> obj_SE_Hoja = new List<Obj_SE_HojaVisitaVW>();


        public SE_PlanFinca ()
		{
			InitializeComponent ();
        }

        private async void Dxbtn_CargarProductor_Clicked(object sender, EventArgs e)
        {
            try
            {
                // A fresh list is made on each click, but the view only shows it once the
                // ItemsSource assignment below runs.
                obj_SEs = new List<Obj_SE_PlanFincas>();

                DataSet Ds = new DataSet();

                // A cancelled prompt gives null and an empty entry gives an empty string, so
                // neither passes the check below; text that int.Parse rejects throws and ends in
                // the catch alert.
                var Pk_Id = await DisplayPromptAsync("Obtener Productor a Visitar", "Indicar #Plan de la Finca a Visitar", "Obtener Datos", "Cancelar", null, -1, Keyboard.Numeric, "");

                if (!string.IsNullOrEmpty(Pk_Id))
                {
                    Ds = await App.TodoManager.SE_PlanFincaSel(int.Parse(Pk_Id));

                    // Only the presence of one table is checked; reading Tables[2] further down
                    // throws when fewer than three come back, and that exception reaches the
                    // catch.
                    if (Ds.Tables.Count > 0)
                    {
                        //Encargado en Cargar el Plan Finca
                        for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
                        {


                            Obj_SE_PlanFincas obj_SE = new Obj_SE_PlanFincas();

                            // Columns are read by fixed position, e.g. 0 for the diagnosis key, 27
                            // for the producer name, 26 for the identification; the direct casts
                            // throw if a cell is DBNull or of another type.
                            obj_SE.i_Pk_Diagnostico = (int)Ds.Tables[0].Rows[i].ItemArray[0];
                            obj_SE.vc_NombreProductor = Ds.Tables[0].Rows[i].ItemArray[27].ToString();
                            obj_SE.vc_identificacion = Ds.Tables[0].Rows[i].ItemArray[26].ToString();
                            obj_SE.d_Latitud = (decimal)Ds.Tables[0].Rows[i].ItemArray[23];
                            obj_SE.d_Longitud = (decimal)Ds.Tables[0].Rows[i].ItemArray[24];
                            obj_SE.d_AreaTotal = (decimal)Ds.Tables[0].Rows[i].ItemArray[25];
                            obj_SE.vc_DirFinca = Ds.Tables[0].Rows[i].ItemArray[19].ToString();
                            obj_SE.vc_Telefono = Ds.Tables[0].Rows[i].ItemArray[43].ToString();
                            obj_SE.vc_Email = Ds.Tables[0].Rows[i].ItemArray[44].ToString();
                            obj_SE.i_Fk_Productor = (int)Ds.Tables[0].Rows[i].ItemArray[48];
                            obj_SE.i_Fk_Finca = (int)Ds.Tables[0].Rows[i].ItemArray[3];
                            obj_SE.vc_DescripcionDistrito = Ds.Tables[0].Rows[i].ItemArray[20].ToString();
                            obj_SE.vc_DescripcionCanton = Ds.Tables[0].Rows[i].ItemArray[21].ToString();
                            obj_SE.vc_DescripcionProvincia = Ds.Tables[0].Rows[i].ItemArray[22].ToString();
                            obj_SE.iPK_Agencia = (int)Ds.Tables[0].Rows[i].ItemArray[29];
                            obj_SE.vc_NombreAgencia = Ds.Tables[0].Rows[i].ItemArray[30].ToString();
                            obj_SE.iPk_Direccion = (int)Ds.Tables[0].Rows[i].ItemArray[31];
                            obj_SE.vc_NombreDireccion = Ds.Tables[0].Rows[i].ItemArray[32].ToString();

                            obj_SEs.Add(obj_SE);

                        }

                        // Assigning the new list object replaces what the list view shows.
                        DXcv_ListadoProductores.ItemsSource = obj_SEs;

                        //Encargado en Cargar las Actividades asociadas al Plan Finca
                        obj_SAs = new List<Obj_SE_PlanActividades>();

                        for (int i = 0; i < Ds.Tables[2].Rows.Count; i++)
                        {
                            Obj_SE_PlanActividades obj_SA = new Obj_SE_PlanActividades();

                            // Column 4 fills both the activity list key and the diagnosis product
                            // key.
                            obj_SA.i_Pk_ListaActividad = (int)Ds.Tables[2].Rows[i].ItemArray[4];
                            obj_SA.i_Fk_Diagnostico = (int)Ds.Tables[2].Rows[i].ItemArray[16];
                            obj_SA.i_FK_DiagnosticoProducto = (int)Ds.Tables[2].Rows[i].ItemArray[4];

                            obj_SA.vc_Actividad = Ds.Tables[2].Rows[i].ItemArray[0].ToString();
                            obj_SA.vc_Tema = Ds.Tables[2].Rows[i].ItemArray[2].ToString();
                            obj_SA.vc_EjeTematico = Ds.Tables[2].Rows[i].ItemArray[3].ToString();
                            obj_SA.vc_Rubro = Ds.Tables[2].Rows[i].ItemArray[1].ToString();
                            obj_SA.vc_Problema = Ds.Tables[2].Rows[i].ItemArray[23].ToString();

                            obj_SAs.Add(obj_SA);
                        }

                        obj_SE_Hoja = new List<Obj_SE_HojaVisitaVW>();
                    }
                }

            }
            catch (Exception ex)
            {
                // The alert is not awaited, so the handler returns while it is still on screen.
                DisplayAlert("Error al consultar", ex.Message, "Aceptar");
            }
        }

        private async void btn_Actividades_Clicked(object sender, EventArgs e)
        {
            try
            {
                Obj_SE_PlanFincas obj = new Obj_SE_PlanFincas();
                // With nothing selected the cast yields null, and that null is what gets handed to
                // the next page.
                obj = (Obj_SE_PlanFincas)DXcv_ListadoProductores.SelectedItem;

                var _Actividades = new SE_ListaActividades();
                _Actividades.Obj_SE_Plan = obj;
                // The whole obj_SAs list is passed, not only activities filtered to the selected
                // plan.
                _Actividades.CargarActividades(obj_SAs);
                await Navigation.PushAsync(_Actividades);
            }
            catch (Exception ex)
            {
                // Failures here only reach the console; the user sees nothing.
                Console.WriteLine(ex.Message);
            }
        }

        private async void Dxbtn_CargarLocal_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Both data classes open the same local database path.
                Cls_SE_PlanFincas ins = new Cls_SE_PlanFincas(App.BD.DatabasePath);
                Cls_SE_PlanActividades insAc = new Cls_SE_PlanActividades(App.BD.DatabasePath);

                int res = 0;

                //cargar el encabezado
                Obj_SE_PlanFincas objr = new Obj_SE_PlanFincas();
                objr = ((Obj_SE_PlanFincas)DXcv_ListadoProductores.SelectedItem);
                // A non-zero result means the header was stored; zero turns into the error alert
                // below.
                res = ins.SE_PlanFincasIns(objr);

                //cargar detalle de Actividades, si se almaceno el encabezado
                for (int i = 0; res != 0 && i < obj_SAs.Count; i++)
                {
                    // The insert result for each activity is not checked, so only the header
                    // result decides the success message.
                    insAc.SE_PlanActividadesIns(obj_SAs[i]);
                }

                //Identificar que se almaceno extramente
                if (res != 0)
                {
                    await DisplayAlert("Cargar Plan de Finca Localmente", "El Plan de Finca #" + objr.i_Pk_Diagnostico.ToString() +
                        " del Productor: " + objr.vc_NombreProductor + " Es Almacenado en su Movil Correctamente", "OK");
                    // After a successful save this page is popped and the user goes back to the
                    // previous one.
                    await Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert("Plan de Finca", "Error al Cargar Localmente el Plan de Finca", "OK");
                }

            }
            catch (Exception ex)
            {
                await DisplayAlert("Plan de Finca", ex.Message, "OK");
            }
        }
    }
}
