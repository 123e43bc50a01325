/*
 * Names eight menu destinations, numbered 0 (Inicio) through 7 (Mapa).
 */
namespace RenvoBex.Models
{
    public enum MenuItemType
    {
        Inicio,
        About,
        PuenteAgro,
        MRV,
        PlanFinca,
        Diagnostico,
        Quemas,
        Mapa
    }
}
