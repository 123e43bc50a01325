/*
 * Reads and writes answer rows in ROG_HGE_Respuestas for two survey flows. One flow links each
 * answer to a producer profile through i_Fk_NC_PerfilProductor, the other to a diagnostic through
 * i_Fk_PS_Diagnostico. The class also reads response types and diagnostic results. Each flow
 * follows the same pattern: insert with a hand-computed key, update the chosen type and text by
 * that key, and list answers by the linking column. Read methods turn any failure into an empty
 * list, while insert and update let exceptions reach the caller.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenvoBex.CapaDatos
{
    /// <summary>
    /// Each instance is its own sqlite-net connection to the database file at the given path.
    /// </summary>
    public class Cls_ROG_HGE : SQLiteConnection
    {
        public Cls_ROG_HGE(string path) : base(path)
        {

            // CrearTablas has an empty body, so this class creates no tables and queries the
            // schema the file already has.
            CrearTablas();

        }

        void CrearTablas()
        {
        }

        #region HOJA DE GESTION

        /// <summary>
        /// The Where clause is translated by sqlite-net and runs in SQLite. An empty list is
        /// returned both when no type matches the option and when the query fails.
        /// </summary>
        public List<Obj_ROG_HGE_TipoRespuesta> ROG_HGE_TipoRespuestaTO(int i_TipoOpcion)
        {
            try
            {
                return new List<Obj_ROG_HGE_TipoRespuesta>((from t in Table<Obj_ROG_HGE_TipoRespuesta>()
                                               where t.i_Fk_TipoOpcion == i_TipoOpcion
                                                        select t).ToList());
            }
            catch (Exception ex)
            {
                return new List<Obj_ROG_HGE_TipoRespuesta>();
            }
        }

        #endregion HOJA DE GESTION

        #region NUVO CULTIVO

        /// <summary>
        /// Inserts an answer tied to a producer profile and returns its new key, which is also
        /// written back into obj_ROG. The caller can use it later for NC_RespuestasUpd.
        /// </summary>
        public int NC_RespuestasIns(Obj_ROG_HGE_Respuestas obj_ROG)
        {
            try
            {
                // The next key is the current largest i_Pk_HGE_Respuestas plus one. For example, a
                // maximum of 41 gives 42, and an empty table gives 1.
                List<Obj_ROG_HGE_Respuestas> pkRegistro = this.Query<Obj_ROG_HGE_Respuestas>("select * from ROG_HGE_Respuestas where i_Pk_HGE_Respuestas = (select max(i_Pk_HGE_Respuestas) from ROG_HGE_Respuestas)");
                if (pkRegistro.Count > 0)
                {
                    obj_ROG.i_Pk_HGE_Respuestas = pkRegistro[0].i_Pk_HGE_Respuestas + 1;
                }
                else
                {
                    obj_ROG.i_Pk_HGE_Respuestas = 1;
                }

                // Only i_Fk_NC_PerfilProductor is set as the link, so i_Fk_PS_Diagnostico is
                // absent from the column list. That keeps the row in the producer-profile group
                // that the delete in LimpiarDatos selects with > 0.
                string strSQLInsert = "INSERT INTO ROG_HGE_Respuestas (i_Pk_HGE_Respuestas, i_Fk_HGE_Pregunta, i_FK_HGE_TipoRespuesta, vc_Respuesta, i_Fk_NC_PerfilProductor)  ";
                strSQLInsert += "values(?, ?, ?, ?, ?)";
                Execute(strSQLInsert, obj_ROG.i_Pk_HGE_Respuestas, obj_ROG.i_Fk_HGE_Pregunta,
                    obj_ROG.i_FK_HGE_TipoRespuesta, obj_ROG.vc_Respuesta, obj_ROG.i_Fk_NC_PerfilProductor
                    );
                return obj_ROG.i_Pk_HGE_Respuestas;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Changes only the response type and text of the row whose key is i_Pk_HGE_Respuestas. The
        /// question and link columns are left as inserted.
        /// </summary>
        public bool NC_RespuestasUpd(Obj_ROG_HGE_Respuestas obj_ROG)
        {
            try
            {
                string strSQL = "UPDATE ROG_HGE_Respuestas SET i_FK_HGE_TipoRespuesta = ?, vc_Respuesta = ?  ";
                strSQL += " WHERE i_Pk_HGE_Respuestas = ? ";
                Execute(strSQL, obj_ROG.i_FK_HGE_TipoRespuesta, obj_ROG.vc_Respuesta, obj_ROG.i_Pk_HGE_Respuestas);
                // The affected-row count from Execute is ignored, so true is returned even when no
                // row has that key.
                return true;

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads from the vw_NC_DiagnosticoResultado view with a bound parameter. A failure yields
        /// an empty list.
        /// </summary>
        public List<Obj_vw_NC_DiagnosticoResultado> NC_DiagnosticoResultado(int i_Pk_NC_Diagnostico)
        {
            try
            {
                return this.Query<Obj_vw_NC_DiagnosticoResultado>("select * from vw_NC_DiagnosticoResultado where i_Pk_NC_Diagnostico = ?", i_Pk_NC_Diagnostico);
            }
            catch (Exception ex)
            {
                return new List<Obj_vw_NC_DiagnosticoResultado>();
            }
        }


        /// <summary>
        /// Lists every answer of one producer profile. Rows of the other flow have no value in this
        /// column and are not returned.
        /// </summary>
        public List<Obj_ROG_HGE_Respuestas> NC_RespuestasSelNC(int i_Pk_NC_Perfil)
        {
            try
            {
                return this.Query<Obj_ROG_HGE_Respuestas>("select * from ROG_HGE_Respuestas where i_Fk_NC_PerfilProductor = ?", i_Pk_NC_Perfil);
            }
            catch (Exception ex)
            {
                return new List<Obj_ROG_HGE_Respuestas>();
            }
        }
        #endregion NUVO CULTIVO


        #region PRACTICAS SOSTENIBLES
        /// <summary>
        /// Same key computation and return value as NC_RespuestasIns, but the answer is linked
        /// through i_Fk_PS_Diagnostico. Both flows draw keys from one shared sequence in the same
        /// table.
        /// </summary>
        public int PS_TM_RespuestasIns(Obj_ROG_HGE_Respuestas obj_ROG)
        {
            try
            {
                List<Obj_ROG_HGE_Respuestas> pkRegistro = this.Query<Obj_ROG_HGE_Respuestas>("select * from ROG_HGE_Respuestas where i_Pk_HGE_Respuestas = (select max(i_Pk_HGE_Respuestas) from ROG_HGE_Respuestas)");
                if (pkRegistro.Count > 0)
                {
                    obj_ROG.i_Pk_HGE_Respuestas = pkRegistro[0].i_Pk_HGE_Respuestas + 1;
                }
                else
                {
                    obj_ROG.i_Pk_HGE_Respuestas = 1;
                }

                string strSQLInsert = "INSERT INTO ROG_HGE_Respuestas (i_Pk_HGE_Respuestas, i_Fk_HGE_Pregunta, i_FK_HGE_TipoRespuesta, vc_Respuesta, i_Fk_PS_Diagnostico)  ";
                strSQLInsert += "values(?, ?, ?, ?, ?)";
                Execute(strSQLInsert, obj_ROG.i_Pk_HGE_Respuestas, obj_ROG.i_Fk_HGE_Pregunta,
                    obj_ROG.i_FK_HGE_TipoRespuesta, obj_ROG.vc_Respuesta, obj_ROG.i_Fk_PS_Diagnostico
                    );
                return obj_ROG.i_Pk_HGE_Respuestas;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Same statement as NC_RespuestasUpd. The row is found by key alone, so it applies to
        /// answers of either flow.
        /// </summary>
        public bool PS_TM_RespuestasUpd(Obj_ROG_HGE_Respuestas obj_ROG)
        {
            try
            {
                string strSQL = "UPDATE ROG_HGE_Respuestas SET i_FK_HGE_TipoRespuesta = ?, vc_Respuesta = ?  ";
                strSQL += " WHERE i_Pk_HGE_Respuestas = ? ";
                Execute(strSQL, obj_ROG.i_FK_HGE_TipoRespuesta, obj_ROG.vc_Respuesta, obj_ROG.i_Pk_HGE_Respuestas);
                return true;

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Lists the answers of one diagnostic. Failures give an empty list.
        /// </summary>
        public List<Obj_ROG_HGE_Respuestas> PS_TM_RespuestasSelNC(int i_Fk_PS_Diagnostico)
        {
            try
            {
                return this.Query<Obj_ROG_HGE_Respuestas>("select * from ROG_HGE_Respuestas where i_Fk_PS_Diagnostico = ?", i_Fk_PS_Diagnostico);
            }
            catch (Exception ex)
            {
                return new List<Obj_ROG_HGE_Respuestas>();
            }
        }

        #endregion PRACTICAS SOSTENIBLES

    }
}
