/*
 * Keeps the current user, agency and address keys and the user name in the SYS_Parametros table of
 * a local SQLite database. The constructor creates the table when missing. ObtenerSysParametros
 * reads the stored rows, and SysParametros_Ins replaces them with one new row.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;

namespace RenvoBex.CapaDatos
{
   public class Cls_SysParametros : SQLiteConnection
    {
        // Obtiene la Ruta
        public Cls_SysParametros(string path) : base(path, true)
        {
            CrearTablas();
        }

        // Permite crear una tabla en caso de que no exista
        private void CrearTablas()
        {
            CreateTable<Obj_SysParametros>();
        }

        public List<Obj_SysParametros> ObtenerSysParametros()
        {

            try
            {
                // Any error is swallowed and yields an empty list.
                List<Obj_SysParametros> lItemInicio = Table<Obj_SysParametros>().ToList();

                return new List<Obj_SysParametros>(lItemInicio);

            }
            catch (Exception ex)
            {
                string strMensajeError = ex.Message;
                return new List<Obj_SysParametros>();
            }

        }

        public int SysParametros_Ins(Obj_SysParametros objP)
        {
            // Every existing row is deleted before the insert, so after success the table holds
            // only the new values; if the insert then fails, the table is left empty and 0 is
            // returned.
            try
            {
                //Borrando Login
                Execute("Delete from  SYS_Parametros");

                //Registro
                return Execute("INSERT INTO SYS_Parametros (i_Fk_UsuarioActual, i_Fk_AgenciaActual, i_Fk_DireccionActual, vc_UsuarioActual) VALUES(?, ?, ?, ?)", objP.i_Fk_UsuarioActual, objP.i_Fk_AgenciaActual, objP.i_Fk_DireccionActual, objP.vc_UsuarioActual);
            }
            catch
            {
                return 0;
            }
        }
    }
}
