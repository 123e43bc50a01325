/*
 * Stores and reads activity-plan rows in a local SQLite database through a connection subclass.
 * The constructor makes sure the Obj_SE_PlanActividades table exists. Callers can then read all
 * rows, read the rows for one diagnostic key, or insert one row with parameterized SQL.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;

namespace RenvoBex.CapaDatos
{
    public class Cls_SE_PlanActividades : SQLiteConnection
    {
        // Obtiene la Ruta
        public Cls_SE_PlanActividades(string path) : base(path, true)
        {
            // The table is created here, so it exists before any query runs on this connection.
            CrearTablas();
        }

        // Permite crear una tabla en caso de que no exista
        private void CrearTablas()
        {
            CreateTable<Obj_SE_PlanActividades>();

        }

        /// <summary>
        /// Returns every row as a new list; nothing is caught, so database errors reach the caller.
        /// </summary>
        public List<Obj_SE_PlanActividades> SE_PlanActividadesSel()
        {
            List<Obj_SE_PlanActividades> lItemInicio = Table<Obj_SE_PlanActividades>().ToList();

            return new List<Obj_SE_PlanActividades>(lItemInicio);
        }

        public List<Obj_SE_PlanActividades> SE_PlanActividadesSel(int iPk_PlanFinca)
        {
            try
            {
                // Matches on i_Fk_Diagnostico, whatever the parameter name suggests.
                List<Obj_SE_PlanActividades> lItemInicio2 = Table<Obj_SE_PlanActividades>().Where(t => t.i_Fk_Diagnostico == iPk_PlanFinca).ToList();

                return new List<Obj_SE_PlanActividades>(lItemInicio2);

            }
            catch (Exception ex)
            {
                string strMensajeError = ex.Message;
                // Any failure yields an empty list, so callers cannot tell an error apart from no
                // matching rows.
                return new List<Obj_SE_PlanActividades>();
            }

        }


        public int SE_PlanActividadesIns(Obj_SE_PlanActividades obj_SE)
        {
            try
            {
                string strQry = "INSERT INTO SE_PlanActividades (i_Pk_ListaActividad, i_Fk_Diagnostico, i_FK_DiagnosticoProducto, vc_Actividad, vc_Tema, vc_EjeTematico, vc_Rubro, vc_Problema) ";
                      strQry += " VALUES(?, ?, ?, ?, ?, ?, ?, ?)";

                // Values bind positionally to the ? markers, so their order must follow the column
                // list above; the result is the affected row count, 1 for a successful insert.
                return Execute(strQry, obj_SE.i_Pk_ListaActividad, obj_SE.i_Fk_Diagnostico, obj_SE.i_FK_DiagnosticoProducto,
                                       obj_SE.vc_Actividad, obj_SE.vc_Tema, obj_SE.vc_EjeTematico, obj_SE.vc_Rubro, obj_SE.vc_Problema);
            }
            catch (Exception ex)
            {
                // Any failure returns 0, so a nonzero result is the only sign of success.
                return 0;
            }
        }


    }
}
