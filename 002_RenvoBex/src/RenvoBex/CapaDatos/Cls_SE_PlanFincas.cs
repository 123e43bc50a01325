/*
 * Keeps the farm-plan table in the same kind of SQLite connection, with reads by plan, an insert,
 * a send-date stamp and a cascading clear. The constructor creates the table before anything else
 * runs. The clear method also reaches the activities and visit-sheet tables, using a separate
 * Cls_SE_PlanActividades connection on App.BD.DatabasePath to learn which visit sheets to remove
 * first.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;

namespace RenvoBex.CapaDatos
{
    public class Cls_SE_PlanFincas : SQLiteConnection
    {
        // Obtiene la Ruta
        public Cls_SE_PlanFincas(string path) : base(path, true)
        {
            CrearTablas();
        }

        // Permite crear una tabla en caso de que no exista
        private void CrearTablas()
        {
            CreateTable<Obj_SE_PlanFincas>();

        }

        /// <summary>
        /// No try/catch, so a database error propagates to the caller.
        /// </summary>
        public List<Obj_SE_PlanFincas> SE_PlanFincasSel()
        {
            List<Obj_SE_PlanFincas> lItemInicio = Table<Obj_SE_PlanFincas>().ToList();

            return new List<Obj_SE_PlanFincas>(lItemInicio);
        }

        /// <summary>
        /// The plan key is compared with i_Pk_Diagnostico; there is no try/catch here either, so
        /// errors propagate.
        /// </summary>
        public List<Obj_SE_PlanFincas> SE_PlanFincasSel(int iPk_Plan)
        {
            return new List<Obj_SE_PlanFincas>(Table<Obj_SE_PlanFincas>().Where(t => t.i_Pk_Diagnostico == iPk_Plan).ToList());
        }

        /// <summary>
        /// Permite insertar la Plntilla de Finca en la base de datos
        /// </summary>
        /// <param name="obj_SE">Plantilla Objeto</param>
        /// <returns>Objeto Plantilla</returns>
        public int SE_PlanFincasIns(Obj_SE_PlanFincas obj_SE)
        {
            try
            {
                // The key i_Pk_Diagnostico comes from obj_SE rather than being computed; the 18
                // columns must match the 18 Execute arguments in order. Returns the rows inserted,
                // or 0 on error.
                string strQry = "INSERT INTO SE_PlanFinca (i_Pk_Diagnostico, i_Fk_Productor, i_Fk_Finca, d_AreaTotal, d_Latitud, d_Longitud, vc_DirFinca, ";
                strQry += "vc_DescripcionDistrito, vc_DescripcionCanton, vc_DescripcionProvincia, vc_NombreProductor, vc_identificacion, ";
                strQry += "vc_Telefono, vc_Email, iPK_Agencia, vc_NombreAgencia, iPk_Direccion, vc_NombreDireccion) ";
                strQry += " VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";

                return Execute(strQry, obj_SE.i_Pk_Diagnostico, obj_SE.i_Fk_Productor, obj_SE.i_Fk_Finca, obj_SE.d_AreaTotal, obj_SE.d_Latitud, obj_SE.d_Longitud, obj_SE.vc_DirFinca,
                                        obj_SE.vc_DescripcionDistrito, obj_SE.vc_DescripcionCanton, obj_SE.vc_DescripcionProvincia, obj_SE.vc_NombreProductor, obj_SE.vc_identificacion,
                                        obj_SE.vc_Telefono, obj_SE.vc_Email, obj_SE.iPK_Agencia, obj_SE.vc_NombreAgencia, obj_SE.iPk_Direccion, obj_SE.vc_NombreDireccion);
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Deletes a plan and what hangs from it, children first: the visit sheets of each
        /// activity, then the activities, then the plan row. The return value counts only rows
        /// removed from SE_PlanFinca.
        /// </summary>
        public int SE_PlanFincasLimpiar(int iPk_Plan)
        {
            try
            {
                // The activity list is read and its connection disposed before any delete, so the
                // loop works on a fixed list.
                Cls_SE_PlanActividades obj_SE_PlanAct = new Cls_SE_PlanActividades(App.BD.DatabasePath);

                List<Obj_SE_PlanActividades> lPlanActividades = obj_SE_PlanAct.SE_PlanActividadesSel(iPk_Plan);
                obj_SE_PlanAct.Dispose();

                for (int b = 0; b < lPlanActividades.Count; b++)
                {
                    // One delete per activity; an activity with no sheets simply deletes nothing.
                    Execute("delete from SE_HojaVisita where i_Fk_ListaActividad = ?", lPlanActividades[b].i_Pk_ListaActividad);
                }

                // Each delete runs as its own statement, so if a later one throws, the deletes
                // already done stay and the method returns 0.
                Execute("delete from SE_PlanActividades where i_Fk_Diagnostico = ? ", iPk_Plan);

                return Execute("delete from SE_PlanFinca where i_Pk_Diagnostico = ? ", iPk_Plan);

            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Permite actualizar la fecha de enviado en la plantilla
        /// </summary>
        /// <param name="dt_FechaEnviado">Fecha de Transmision</param>
        /// <param name="iPK_Plan">Plantilla Primary Key</param>
        /// <returns>true or false</returns>
        public bool SE_PlanFincasEnviar(DateTime dt_FechaEnviado, int iPK_Plan)
        {
            try
            {
                // Stamps dt_FechaEnviado on the plan; true only means no exception occurred, even
                // if no plan has that key.
                string strQry = "update SE_PlanFinca set dt_FechaEnviado = ? where i_Pk_Diagnostico = ? ";

                Execute(strQry, dt_FechaEnviado, iPK_Plan);

                return true;
            }
            catch
            {
                return false;
            }


        }

    }
}
