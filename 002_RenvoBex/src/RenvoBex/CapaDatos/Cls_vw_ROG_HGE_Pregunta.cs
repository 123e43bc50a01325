/*
 * Reads Obj_vw_ROG_HGE_Pregunta rows from a local SQLite database whose path is given at
 * construction, keeping those whose i_Pk_Cat_Gestion matches the argument. The class is itself the
 * connection, and any query exception is rethrown unchanged.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenvoBex.CapaDatos
{
    public class Cls_vw_ROG_HGE_Pregunta : SQLiteConnection
    {
        public Cls_vw_ROG_HGE_Pregunta(string path) : base(path, true)
        {
            CrearTablas();
        }
        private void CrearTablas()
        {
            
        }

        public List<Obj_vw_ROG_HGE_Pregunta> vw_ROG_HGE_Pregunta(int i_Pk_Cat_Gestion)
        {
            try
            {
                return Table<Obj_vw_ROG_HGE_Pregunta>().Where(t => t.i_Pk_Cat_Gestion == i_Pk_Cat_Gestion).ToList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
