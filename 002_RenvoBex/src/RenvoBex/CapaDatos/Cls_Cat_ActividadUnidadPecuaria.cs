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
                List<Obj_Cat_ActividadUnidadPecuaria> List = Table<Obj_Cat_ActividadUnidadPecuaria>().ToList();
                return List;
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
                List<Obj_Cat_ActividadUnidadPecuaria> List = Table<Obj_Cat_ActividadUnidadPecuaria>().Where(t => t.iFk_TipoUnidadPecuaria == iPk_Tipo).ToList();
                return List;
            }
            catch (Exception)
            {
                return new List<Obj_Cat_ActividadUnidadPecuaria>();
            }
        }
    }
}
