/*
 * Despite its class name, maps Cat_TipoProducionAgropecuaria rows: an id, text and an active flag.
 */
using System;
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_TipoProducionAgropecuaria")]
    public class Obj_Periodo
    {
        public int iPk_TipoProducion { get; set; }

        public string vc_TipoProduccion { get; set; }

        public Boolean b_Activo { get; set; }

    }

}
