/*
 * Serves the Obj_Cat_ActividadUnidadPecuaria catalogue from SQLite, and constructing the class
 * ensures its table exists. The two readers return either every row or the rows of one
 * iFk_TipoUnidadPecuaria value. Both turn any query error into an empty list, so callers cannot
 * tell a failure from an empty catalogue.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RenvoBex.CapaDatos
{
    public class Cls_Cat_ActividadUnidadPecuaria : SQLiteConnection
    {
        public Cls_Cat_ActividadUnidadPecuaria(string path) : base(path)
        {
            CrearTablas();
        }

        private void CrearTablas()
        {
            CreateTable<Obj_Cat_ActividadUnidadPecuaria>();
        }

        public List<Obj_Cat_ActividadUnidadPecuaria> Cat_ActividadUnidadPecuariaSel()
        {
            try
            {
                return Table<Obj_Cat_ActividadUnidadPecuaria>().ToList();
            }
            catch (Exception)
            {
                return new List<Obj_Cat_ActividadUnidadPecuaria>();
            }
        }
        public List<Obj_Cat_ActividadUnidadPecuaria> Cat_ActividadUnidadPecuariaSelTipo(int iPk_Tipo)
        {
            try
            {
                return Table<Obj_Cat_ActividadUnidadPecuaria>().Where(t => t.iFk_TipoUnidadPecuaria == iPk_Tipo).ToList();
            }
            catch (Exception)
            {
                return new List<Obj_Cat_ActividadUnidadPecuaria>();
            }
        }
    }
}
