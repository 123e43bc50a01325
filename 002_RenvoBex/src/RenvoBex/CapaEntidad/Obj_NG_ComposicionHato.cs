/*
 * Holds one NG_ComposicionHato row. i_Fk_DatosInicial and i_Fk_TipoAnimal link it to other
 * records, i_Peso and i_Cantidad are whole numbers, d_Concetrado is a decimal, and vc_TipoAnimal
 * carries text for the type.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("NG_ComposicionHato")]
    public class Obj_NG_ComposicionHato
    {

        public int i_Pk_ComposicionHato { get; set; }

        public int i_Fk_DatosInicial { get; set; }

        public int i_Fk_TipoAnimal { get; set; }

        public int i_Peso { get; set; }

        public int i_Cantidad { get; set; }

        public decimal d_Concetrado { get; set; }

        public string vc_TipoAnimal { get; set; }
    }

}
