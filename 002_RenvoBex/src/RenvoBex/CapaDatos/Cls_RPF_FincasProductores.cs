/*
 * Stores farm and producer rows in RPF_FincasProductores and lists them, all rows or by farm key.
 * It also wipes the locally collected survey and estimation data in one call. The constructor
 * creates the farm table through sqlite-net, so the read and insert methods can run on a fresh
 * database file. The insert returns a row count rather than throwing, and the wipe reports success
 * or failure as a boolean.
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
    public class Cls_RPF_FincasProductores:SQLiteConnection
    {
        public Cls_RPF_FincasProductores(string path):base(path)
        {
            
            CrearTablas();

        }

        void CrearTablas()
            {
                // CreateTable builds the table from the Obj_RPF_FincasProductores mapping, or adds
                // missing columns if the table already exists.
                CreateTable<Obj_RPF_FincasProductores>();
            }

        #region FINCAS PRODCUTORES

        /// <summary>
        /// Returns every stored farm. There is no try/catch, so a query failure propagates to the
        /// caller.
        /// </summary>
        public List<Obj_RPF_FincasProductores> RPF_FincasProductoresSel()
        {
            return new List<Obj_RPF_FincasProductores>((from t in Table<Obj_RPF_FincasProductores>()                                              
                                            select t).ToList());
          
        }

        /// <summary>
        /// Filters on iPk_Fincas. The result may hold zero, one or several rows.
        /// </summary>
        public List<Obj_RPF_FincasProductores> RPF_FincasProductoresSel(int iPk_Finca)
        {
            return new List<Obj_RPF_FincasProductores>((from t in Table<Obj_RPF_FincasProductores>()
                                                        where t.iPk_Fincas == iPk_Finca
                                                        select t).ToList());

        }



        /// <summary>
        /// Inserts one farm row and returns the number of affected rows from Execute: 1 on success
        /// and 0 when the insert throws.
        /// </summary>
        public int RPF_FincasProductoresIns(Obj_RPF_FincasProductores obj_SE)
        {
            try
            {
                    // The column list, the 18 placeholders and the 18 arguments below are matched
                    // by position. Adding or reordering a column requires the same change in all
                    // three.
                    string strSQLInsert = "INSERT INTO RPF_FincasProductores (iPk_Fincas, iFk_Productores, vc_Identificacion, vc_NombreProductor, d_Latitud, d_Longitud, d_AreaTotal, vc_DirFinca, ";
                    strSQLInsert += "vc_DescripcionDistrito, vc_DescripcionCanton, vc_DescripcionProvincia, vc_Caserio, vc_NombreAgencia, vc_NombreDireccion, ";
                    strSQLInsert += "i_Celular, vc_Email, iPK_Agencia, iPk_FincaProductor) ";
                    strSQLInsert += " VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
                    return Execute(strSQLInsert, obj_SE.iPk_Fincas, obj_SE.iFk_Productores, obj_SE.vc_Identificacion, obj_SE.vc_NombreProductor,
                        obj_SE.d_Latitud, obj_SE.d_Longitud, obj_SE.d_AreaTotal, obj_SE.vc_DirFinca, obj_SE.vc_DescripcionDistrito,
                        obj_SE.vc_DescripcionCanton, obj_SE.vc_DescripcionProvincia, obj_SE.vc_Caserio, obj_SE.vc_NombreAgencia, obj_SE.vc_NombreDireccion,
                        obj_SE.i_Celular, obj_SE.vc_Email, obj_SE.iPK_Agencia, obj_SE.iPk_FincaProductor
                        );
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        #endregion FINCAS PRODCUTORES

        #region LIMPIAR DATA

        /// <summary>
        /// Deletes stored survey, diagnostic, estimation and farm data. It returns false as soon as
        /// one statement fails.
        /// </summary>
        public bool LimpiarDatos()
        {
            try
            {

                // The answer rows are removed before the rows they point to in NC_Diagnostico and
                // PS_TM_Diagnostico. Likewise, trees and live fences go before
                // NG_EstimacionRemocion, and NG_DatosInicial goes last among the NG tables.
                string strSQLDel = "DELETE FROM ROG_HGE_Respuestas where (i_Fk_NC_PerfilProductor > 0) ";
                Execute(strSQLDel);

                strSQLDel = "DELETE FROM NC_Diagnostico where (i_Pk_NC_Diagnostico > 0) ";
                Execute(strSQLDel);

                strSQLDel = "DELETE FROM ROG_HGE_Respuestas where (i_Fk_PS_Diagnostico > 0) ";
                Execute(strSQLDel);

                strSQLDel = "DELETE FROM PS_TM_Diagnostico where (i_Pk_PS_Diagnostico > 0) ";
                Execute(strSQLDel);

                // The > 0 filters keep rows whose link column is 0 or NULL. For example, an answer
                // with neither i_Fk_NC_PerfilProductor nor i_Fk_PS_Diagnostico set survives both
                // answer deletes.
                strSQLDel = "DELETE FROM NG_ER_Arboles where (i_Fk_EstimacionRemocion > 0)";
                Execute(strSQLDel);

                strSQLDel = "DELETE FROM NG_ER_CercasVivas where (i_Fk_DatosInicial > 0)";
                Execute(strSQLDel);

                strSQLDel = "DELETE FROM NG_EstimacionRemocion where (i_Fk_DatosInicial > 0)";
                Execute(strSQLDel);

                strSQLDel = "DELETE FROM NG_EstimacionFetilizante where (i_Fk_DatosInicial > 0)";
                Execute(strSQLDel);

                strSQLDel = "DELETE FROM NG_ComposicionHato where (i_Fk_DatosInicial > 0)";
                Execute(strSQLDel);

                strSQLDel = "DELETE FROM NG_EstimacionEmision where (i_FK_DatosInicial > 0)";
                Execute(strSQLDel);

                strSQLDel = "DELETE FROM NG_DatosInicial where (i_Pk_DatosInicial > 0)";
                Execute(strSQLDel);

                // Only this statement has no filter, so every farm row is removed.
                strSQLDel = "Delete from RPF_FincasProductores";
                Execute(strSQLDel);

                // The statements run without an enclosing transaction. If one fails, the deletes
                // before it remain applied and false is returned.
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }
        }

        #endregion LIMPIAR DATA


    }
}
