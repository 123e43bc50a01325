using System;
using System.ComponentModel;
using RenvoBex.Views;
using Xamarin.Forms;
using RenvoBex.Models;
using RenvoBex.ViewModels;
using Xamarin.Essentials;
using RenvoBex.MRV;
using RenvoBex.CapaEntidad;
using RenvoBex.CapaDatos;
using System.Threading.Tasks;
using RenvoBex.CapaDatosQUARITEC;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using System.Collections.Generic;

namespace RenvoBex.Views
{
    [DesignTimeVisible(false)]
    public partial class ItemsPage : ContentPage
    {
        /// <summary>
        /// Same instance as the BindingContext, kept so OnAppearing can check Items.Count and run
        /// LoadItemsCommand.
        /// </summary>
        ItemsViewModel viewModel;
       

        public ItemsPage()
        {
            InitializeComponent();

            BindingContext = viewModel = new ItemsViewModel();
            lb_Version.Text = "Versión APP: " + VersionTracking.CurrentVersion;
            lb_Year.Text = System.DateTime.Now.Year.ToString();
        }

        async void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            var item = args.SelectedItem as Item;
            // Clearing SelectedItem below raises this event again with a null item, and this
            // return stops that second call from navigating.
            if (item == null)
                return;

            // The deselect after the push lets the same row be tapped again once the user comes
            // back.
            await Navigation.PushAsync(new ItemDetailPage(new ItemDetailViewModel(item)));

            // Manually deselect item.
            ItemsListView.SelectedItem = null;
        }

        async void AddItem_Clicked(object sender, EventArgs e)
        {
            // Wrapping the page in a NavigationPage gives the modal its own navigation bar and
            // stack.
            await Navigation.PushModalAsync(new NavigationPage(new NewItemPage()));
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Loading only when empty keeps a return from the detail or new-item page from
            // reloading the list.
            if (viewModel.Items.Count == 0)
                viewModel.LoadItemsCommand.Execute(null);

            // Not awaited, so OnAppearing returns before login finishes. It runs on every
            // appearance, so the parameters table is read again each time the page shows.
            PrimerIngresoAsync();
        }
        
        private async Task PrimerIngresoAsync()
        {
            try
            {

                Obj_SysParametros obj_Sys = new Obj_SysParametros();
                Cls_SysParametros cls_Sys = new Cls_SysParametros(App.BD.DatabasePath);

                obj_NivelFuncionario obj_Nivel = new obj_NivelFuncionario();
                Cls_NivelFuncionario cls_Nivel = new Cls_NivelFuncionario(App.BD.DatabasePath);


                // Only the first row is used. An empty list means no user has been stored yet.
                List<Obj_SysParametros> lst_Sys = cls_Sys.ObtenerSysParametros();

                if (lst_Sys.Count > 0)
                {
                    App.Obj_SysP = lst_Sys[0];
                    // The stored user name is the key for the level lookup. An exception here,
                    // such as a null NombreCompleto, goes to the outer catch, which only writes to
                    // the console.
                    obj_Nivel = cls_Nivel.ObtenerNivelFuncionarioUsuario(lst_Sys[0].vc_UsuarioActual);
                    lb_Usuario.Text = "Usuario: " + obj_Nivel.NombreCompleto.ToString();
                }
                else
                {
                    try
                    {
                        // Without a connection the user only sees an alert, and the next
                        // appearance of the page tries again.
                        bool blnConn = ValidarInternetConex();

                        if (blnConn)
                        {
                            PopupLogin pLogin = new PopupLogin();
                            await PopupNavigation.Instance.PushAsync(pLogin, true);
                            // Only the "Autenticar" result goes on. Any other result leaves
                            // without saving anything, so the popup is shown again on the next
                            // appearance.
                            string result = await pLogin.PopupClosedTask;

                            if (result == "Autenticar")
                            {
                                // The trimmed name is used for Loguear, for the level lookups and
                                // as the stored vc_UsuarioActual.
                                pLogin.strUsuario = pLogin.strUsuario.Trim();
                                bool blnResult = await App.TodoManager.Loguear(pLogin.strUsuario, pLogin.strPassword);

                                if (blnResult == false)
                                {
                                    await DisplayAlert("Autenticación", "Error al verificar su Usuario y Clave", "Aceptar");

                                    return;
                                }

                                obj_Nivel = cls_Nivel.ObtenerNivelFuncionarioUsuario(pLogin.strUsuario);

                                // A zero i_Fk_Funcionario is taken to mean the level is not in the
                                // local table.
                                if (obj_Nivel.i_Fk_Funcionario == 0)
                                {
                                    // LlenarObjNivel replaces obj_Nivel through ref, so the ids
                                    // read below come from the fetched record.
                                    if (!this.LlenarObjNivel(ref obj_Nivel, pLogin.strUsuario))
                                    {
                                        await DisplayAlert("Nivel de Usuario", "No se tiene el Nivel de usuario en la base de datos de la QUARITEC, Favor Comunicarse con el Administrador.", "Aceptar");
                                        return;
                                    }
                                }

                                // Copies the user's funcionario, agencia and direccion ids into
                                // the new parameters row.
                                obj_Sys.i_Fk_UsuarioActual = obj_Nivel.i_Fk_Funcionario;
                                obj_Sys.i_Fk_AgenciaActual = obj_Nivel.i_Fk_ValorAgencia;
                                obj_Sys.i_Fk_DireccionActual = obj_Nivel.i_Fk_ValorDireccion;
                                obj_Sys.vc_UsuarioActual = pLogin.strUsuario;

                                // Once this row is stored, later appearances find it and skip the
                                // login.
                                cls_Sys.SysParametros_Ins(obj_Sys);

                                App.Obj_SysP = obj_Sys;
                                // Reads the level again by the stored name to fill the user label.
                                obj_Nivel = cls_Nivel.ObtenerNivelFuncionarioUsuario(obj_Sys.vc_UsuarioActual);
                                lb_Usuario.Text = "Usuario: " + obj_Nivel.NombreCompleto.ToString();
                            }
                        }
                        else
                        {
                            await DisplayAlert("Autenticación", "Debes de Tener Conectividad a Internet Activa", "Aceptar");
                        }

                    }
                    catch (Exception ex)
                    {
                        // This inner catch shows the message to the user. The outer catch below
                        // only writes to the console.
                        System.Console.WriteLine(ex.Message);
                        await DisplayAlert("Autenticación", ex.Message, "Aceptar");
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Same login sequence as the first login, but with no connectivity check, and it always
        /// opens the popup. On success it inserts another parameters row and replaces App.Obj_SysP.
        /// </summary>
        private async void btn_Cambiarusuario_Clicked(object sender, EventArgs e)
        {
            try
            {
                Obj_SysParametros obj_Sys = new Obj_SysParametros();
                Cls_SysParametros cls_Sys = new Cls_SysParametros(App.BD.DatabasePath);

                obj_NivelFuncionario obj_Nivel = new obj_NivelFuncionario();
                Cls_NivelFuncionario cls_nivel = new Cls_NivelFuncionario(App.BD.DatabasePath);

                PopupLogin pLogin = new PopupLogin();
                await PopupNavigation.Instance.PushAsync(pLogin, true);
                string result = await pLogin.PopupClosedTask;

                if (result == "Autenticar")
                {
                    pLogin.strUsuario = pLogin.strUsuario.Trim();
                    bool blnResult = await App.TodoManager.Loguear(pLogin.strUsuario, pLogin.strPassword);

                    if (blnResult == false)
                    {
                        await DisplayAlert("Autenticación", "Error al verificar su Usuario y Clave", "Aceptar");

                        return;
                    }

                    obj_Nivel = cls_nivel.ObtenerNivelFuncionarioUsuario(pLogin.strUsuario);
                    if (obj_Nivel.i_Fk_Funcionario == 0)
                    {
                        if (!this.LlenarObjNivel(ref obj_Nivel, pLogin.strUsuario))
                        {
                            await DisplayAlert("Nivel de Usuario", "No se tiene el Nivel de usuario en la base de datos de la QUARITEC, Favor Comunicarse con el Administrador.", "Aceptar");
                            return;
                        }
                    }

                    obj_Sys.i_Fk_UsuarioActual = obj_Nivel.i_Fk_Funcionario;
                    obj_Sys.i_Fk_AgenciaActual = obj_Nivel.i_Fk_ValorAgencia;
                    obj_Sys.i_Fk_DireccionActual = obj_Nivel.i_Fk_ValorDireccion;
                    obj_Sys.vc_UsuarioActual = pLogin.strUsuario;

                    cls_Sys.SysParametros_Ins(obj_Sys);

                    App.Obj_SysP = obj_Sys;
                    obj_Nivel = cls_nivel.ObtenerNivelFuncionarioUsuario(obj_Sys.vc_UsuarioActual);
                    lb_Usuario.Text = "Usuario: " + obj_Nivel.NombreCompleto.ToString();
                }

            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                // Any exception in the sequence, including one thrown again by LlenarObjNivel,
                // ends here as an alert.
                await DisplayAlert("Autenticación", ex.Message, "Aceptar");
            }
        }

        private bool ValidarInternetConex()
        {
            try
            {
                // Any exception from the connectivity plugin is treated as no connection.
                return CrossConnectivity.Current.IsConnected;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the QUARITEC query gives a record with a positive
        /// i_Pk_NivelFuncionario and the local insert reports success. A lookup with no positive
        /// key returns false and leaves obj_Nivel unchanged.
        /// </summary>
        private bool LlenarObjNivel(ref obj_NivelFuncionario obj_Nivel, string strUsuario)
        {
            try
            {
                Cls_SYS_DatosQUARITEC cl_ConsultaDatos = new Cls_SYS_DatosQUARITEC();
                Cls_NivelFuncionario cls_Nivel = new Cls_NivelFuncionario(App.BD.DatabasePath);

                obj_NivelFuncionario obj_Consulta = cl_ConsultaDatos.SYS_NivelFuncionarioSelUser(strUsuario);

                if (obj_Consulta.i_Pk_NivelFuncionario > 0)
                {
                    obj_Nivel = obj_Consulta;
                    return cls_Nivel.IngresarNivelFuncionario(obj_Nivel);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // Rethrown so the caller's catch shows the error to the user.
                throw;
            }
        }

    }
}
