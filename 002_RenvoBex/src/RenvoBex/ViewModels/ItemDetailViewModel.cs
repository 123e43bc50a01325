/*
 * Wraps an optional Item for a detail view and copies its Text into Title; with no item, both are
 * null.
 */
using RenvoBex.Models;

namespace RenvoBex.ViewModels
{
    public class ItemDetailViewModel : BaseViewModel
    {
        public Item Item { get; set; }

        public ItemDetailViewModel(Item item = null)
        {
            Title = item?.Text;
            Item = item;
        }
    }
}
