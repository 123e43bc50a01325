/*
 * Shows a login popup that callers await through PopupClosedTask. Pressing the button copies the
 * user and password text into strUsuario and strPassword, completes the task with "Autenticar" and
 * pops all popups. Closing the popup any other way completes the task with "Cerrar".
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;

namespace RenvoBex.MRV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupLogin : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Created afresh in OnAppearing, so reading PopupClosedTask before the popup first appears
        /// dereferences null.
        /// </summary>
        TaskCompletionSource<string> taskCompletionSource;

        public Task<string> PopupClosedTask => taskCompletionSource.Task;

        public PopupLogin()
        {
            InitializeComponent();
        }

        private async void btn_Ingresar_Clicked(object sender, EventArgs e)
        {

            Autenticar();
            // TrySetResult keeps only the first outcome, so the later "Cerrar" from OnDisappearing
            // is ignored.
            taskCompletionSource.TrySetResult("Autenticar");
            PopupNavigation.Instance.PopAllAsync();
        }

        public bool Autenticar()
        {
            try
            {
                this.strUsuario = Txt_Usuario.Text;
                this.strPassword = Txt_Clave.Text;
                return true;
            }
            catch
            {
                return false;
            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            taskCompletionSource = new TaskCompletionSource<string>();
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            taskCompletionSource.TrySetResult("Cerrar");   // cerrada sin Autenticar
        }
        public string strUsuario { get; set; }
        public string strPassword { get; set; }
    }
}
