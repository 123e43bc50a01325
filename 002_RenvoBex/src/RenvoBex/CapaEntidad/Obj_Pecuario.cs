/*
 * Maps PA_AP_Pecuarias rows under the class name Obj_Pecuario. Each row holds i_Macho and i_Hembra
 * integers for a DatosFinca record, plus ids for unidad pecuaria, propósito, destino and canal.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("PA_AP_Pecuarias")]
    public class Obj_Pecuario
    {
        public int i_PK_AP_Pecuarias { get; set; }

        public int i_Fk_DatosFinca { get; set; }

        public int i_Macho { get; set; }

        public int i_Hembra { get; set; }

        public int i_Fk_UnidadPecuaria { get; set; }

        public int i_FK_Proposito { get; set; }

        public int i_Fk_Destino { get; set; }

        public int i_Fk_Canal { get; set; }

    }

}
