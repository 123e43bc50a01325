/*
 * View model for the start list: LoadItemsCommand refills Items from the inherited DataStore and
 * sets IsBusy while the load runs.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using RenvoBex.Models;
using Xamarin.Forms;

namespace RenvoBex.ViewModels
{
    public class ItemsViewModel : BaseViewModel
    {
        public ObservableCollection<Item> Items { get; set; }
        public Command LoadItemsCommand { get; set; }

        public ItemsViewModel()
        {
            Title = "Inicio";
            Items = new ObservableCollection<Item>();
            // Command takes a synchronous action, so the async lambda starts the load without the
            // command awaiting it.
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
        }

        async Task ExecuteLoadItemsCommand()
        {
            IsBusy = true;
            // Cleared first so a reload replaces the rows instead of appending a second copy.
            Items.Clear();
            foreach (var item in await DataStore.GetItemsAsync(true))
                Items.Add(item);
            IsBusy = false;
        }
    }
}
