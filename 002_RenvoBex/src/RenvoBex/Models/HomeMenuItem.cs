namespace RenvoBex.Models
{
    public enum MenuItemType
    {
       
        Mapa
    }
    public class HomeMenuItem
    {
        public MenuItemType Id { get; set; }

        public string Title { get; set; }
    }
}
