/*
 * Reads the action and technique catalogs, where each technique points to its action through
 * i_Fk_Accion. No tables are created and no method catches exceptions, so query failures reach the
 * caller.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenvoBex.CapaDatos
{
    public class Cls_SE_Cat:SQLiteConnection
    {
        public Cls_SE_Cat(string path):base(path)
        {
            
            CrearTablas();

        }

        /// <summary>
        /// Public and empty, so calling it has no effect on the schema.
        /// </summary>
        public void CrearTablas()
            {
            }

        #region Cat - SE

        public List<Obj_Cat_SE_Accion> Cat_SE_AccionSel()
        {
            return new List<Obj_Cat_SE_Accion>((from t in Table<Obj_Cat_SE_Accion>()                                              
                                            select t).ToList());
          
        }

        /// <summary>
        /// Returns the techniques of one action.
        /// </summary>
        public List<Obj_Cat_SE_Tecnica> Cat_SE_TecnicaSel(int iPk_Accion)
        {
            return new List<Obj_Cat_SE_Tecnica>((from t in Table<Obj_Cat_SE_Tecnica>()
                                            where t.i_Fk_Accion == iPk_Accion
                                            select t).ToList());

        }

        /// <summary>
        /// Looks up by key but returns a list, which is empty when the key is absent and has one
        /// row when it is found.
        /// </summary>
        public List<Obj_Cat_SE_Tecnica> Cat_SE_TecnicaSeliPK(int iPk_Tecnica)
        {
            return new List<Obj_Cat_SE_Tecnica>((from t in Table<Obj_Cat_SE_Tecnica>()
                                                 where t.i_Pk_Tecnica == iPk_Tecnica
                                                 select t).ToList());

        }


        #endregion Cat - SE

    }
}
