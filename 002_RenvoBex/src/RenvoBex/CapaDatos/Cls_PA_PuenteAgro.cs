/*
 * Creates, reads and updates PA_PuenteAgro records, the parent rows of the farms handled in
 * Cls_PA_Fincas. Creating a record also inserts a PA_DATOSFINCA row linked to it, so a successful
 * create leaves a farm ready for the farm updates. Later calls fill the record in sections:
 * header, the vc_JefeHogar group, the vc_PrincipalLimitante group and status. Each section is an
 * UPDATE keyed by i_Pk_PuenteAgro. New keys are the current maximum plus one, and failures become
 * 0 or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using RenvoBex.CapaEntidad;
using SQLite;
using Xamarin.Forms;

namespace RenvoBex.CapaDatos
{
    public class Cls_PA_PuenteAgro : SQLiteConnection 
    {
        public Cls_PA_PuenteAgro(string path) : base(path)
        {
            CrearTablas();
        }

        void CrearTablas()
        {

            CreateTable<Obj_PA_PuenteAgro>();

        }

        /// <summary>
        /// Returns the one record with this key; First throws when none matches, and nothing here
        /// catches it.
        /// </summary>
        public Obj_PA_PuenteAgro ObtenerPA_PuenteAgro(int iPK_PuenteAgro)
        {
            return this.Table<Obj_PA_PuenteAgro>().Where(t => t.i_Pk_PuenteAgro == iPK_PuenteAgro).First();
        }

        /// <summary>
        /// All records, or an empty list on any error.
        /// </summary>
        public List<Obj_PA_PuenteAgro> ObtenerPA_PuenteAgro()
        {
            try
            {
                return this.Table<Obj_PA_PuenteAgro>().ToList();
            }
            catch (Exception ex)
            {
                var x = ex.Message;
                return new List<Obj_PA_PuenteAgro>();
            }
        }

        /// <summary>
        /// Same rows wrapped in a BindingList, which raises list-changed events for data-bound
        /// views; errors are not caught.
        /// </summary>
        public BindingList<Obj_PA_PuenteAgro> ObtenerGridPA_PuenteAgro()
        {
            return new BindingList<Obj_PA_PuenteAgro>(this.Table<Obj_PA_PuenteAgro>().ToList());
        }

        /// <summary>
        /// Returns the new record's key rather than a row count, so the caller can go straight on
        /// to the later updates; 0 means failure.
        /// </summary>
        public int PA_PuenteAgroIns(Obj_PA_PuenteAgro objPA)
        {
            try
            {
                // An empty table starts the key at 1; with a highest key of 41 the new record gets
                // 42.
                var lpk = Query<Obj_PA_PuenteAgro>("select * from PA_PuenteAgro where i_Pk_PuenteAgro = (select max(i_Pk_PuenteAgro) from PA_PuenteAgro)", new string[] { });
                if (lpk.Count > 0)
                    objPA.i_Pk_PuenteAgro = lpk[0].i_Pk_PuenteAgro + 1;
                else
                    objPA.i_Pk_PuenteAgro = 1;

                string strIns = "Insert into PA_PuenteAgro (i_Pk_PuenteAgro, dt_FechaRegistro, dt_FechaSistema, vc_UsuarioRegistra, i_Fk_Agencia, i_Fk_Funcionario, ";
                strIns = strIns + "vc_Dependencia, vc_Estado) ";
                strIns = strIns + "VALUES (?, ?, ?, ?, ?, ?, ?, ?)";
                // Run through Query rather than Execute, and the returned list is discarded.
                // dt_FechaSistema always takes the device's current local time rather than a value
                // from objPA.
                lpk = Query<Obj_PA_PuenteAgro>(strIns, new object[] { objPA.i_Pk_PuenteAgro, objPA.dt_FechaRegistro, DateTime.Now,
                    objPA.vc_UsuarioRegistra, objPA.i_Fk_Agencia, objPA.i_Fk_Funcionario, objPA.vc_Dependencia, objPA.vc_Estado});

                // The farm key is chosen separately, by the same max-plus-one rule over
                // PA_DATOSFINCA, so it need not equal the PuenteAgro key.
                var lF = Query<Obj_PA_Fincas>("select * from PA_DATOSFINCA where i_PK_DatosFinca = (select max(i_PK_DatosFinca) from PA_DATOSFINCA)", new string[] { });
                int i;
                if (lF.Count > 0)
                    i = lF[0].i_PK_DatosFinca + 1;
                else
                    i = 1;
                // Only the key and the parent link are set; the other farm columns keep their
                // defaults until the farm updates write them.
                Execute("insert into PA_DATOSFINCA (i_PK_DatosFinca, i_Fk_PuenteAgro) values (?, ?)", new object[] { i, objPA.i_Pk_PuenteAgro });
                return objPA.i_Pk_PuenteAgro;
            }
            catch (Exception ex)
            {
                // Any failure, including one in the farm insert after the header has been written,
                // returns 0.
                var x = ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Rewrites the header columns and sets dt_FechaSistema to now. It returns true whenever no
        /// exception occurs, even if no row has the key, since the row count is ignored.
        /// </summary>
        public bool PA_PuenteAgroUpd(Obj_PA_PuenteAgro objPA)
        {
            
            try
            {
                string strUpd = "Update PA_PuenteAgro SET " +
                                  " dt_FechaRegistro = ?, dt_FechaSistema = ?, vc_UsuarioRegistra = ?, i_Fk_Agencia = ?, " +
                                  " i_Fk_Funcionario = ?, vc_Dependencia = ?, vc_Estado = ?  where " +
                                  " i_Pk_PuenteAgro = ? ";
                Execute(strUpd, new object[] { objPA.dt_FechaRegistro, DateTime.Now,
                    objPA.vc_UsuarioRegistra, objPA.i_Fk_Agencia, objPA.i_Fk_Funcionario, objPA.vc_Dependencia, objPA.vc_Estado, objPA.i_Pk_PuenteAgro});

                return true;
            }
            catch (Exception ex)
            {
                var x = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Fills the fourteen columns from vc_JefeHogar to i_Fk_IngresoBruto; the fifteenth value
        /// is the key for the WHERE, and the rows changed are returned.
        /// </summary>
        public int PA_PuenteAgroUpdHogar(Obj_PA_PuenteAgro objPA)
        {
            try
            {
               string strIns = "UPDATE PA_PuenteAgro SET vc_JefeHogar = ?, vc_Apellido1 = ?, vc_Apellido2 = ?, ";
                      strIns = strIns + "vc_Identificacion = ?, vc_TipoIdentificacion = ?, dt_FechaNacimiento = ?, ";
                      strIns = strIns + "vc_Telefono = ?, vc_Email = ?, b_Residen = ?, i_Fk_Distrito = ?, vc_Direccion = ?, ";
                      strIns = strIns + "i_Fk_Etnia = ?, i_Fk_NivelAprobado = ?, i_Fk_IngresoBruto = ? ";
                      strIns = strIns + "WHERE(i_Pk_PuenteAgro = ?) ";
                return Execute(strIns, new object[] { objPA.vc_JefeHogar, objPA.vc_Apellido1, objPA.vc_Apellido2, objPA.vc_Identificacion,
                                                      objPA.vc_TipoIdentificacion, objPA.dt_FechaNacimiento, objPA.vc_Telefono, objPA.vc_Email, objPA.b_Residen,
                                                      objPA.i_Fk_Distrito, objPA.vc_Direccion, objPA.i_Fk_Etnia, objPA.i_Fk_NivelAprobado, objPA.i_Fk_IngresoBruto, objPA.i_Pk_PuenteAgro });
            }
            catch (Exception ex)
            {
                var x = ex.Message;
                return 0;
            }

        }

        /// <summary>
        /// Writes the five columns from vc_PrincipalLimitante to vc_Comentarios and returns the
        /// rows changed, or 0 on error.
        /// </summary>
        public int PA_AP_PuenteAgroSer(Obj_PA_PuenteAgro objPA)
        {
            
            try
            {
                string strUpd = "UPDATE PA_PuenteAgro SET vc_PrincipalLimitante = ?, i_Fk_FuenteFinancia = ?, vc_OtraFuenteFinancia = ?, b_BancaDesarrollo = ?, ";
                strUpd = strUpd + "vc_Comentarios = ? where i_Pk_PuenteAgro = ? ";
                return Execute(strUpd, new object[] { objPA.vc_PrincipalLimitante, objPA.i_Fk_FuenteFinancia, objPA.vc_OtraFuenteFinancia, objPA.b_BancaDesarrollo,
                                                      objPA.vc_Comentarios, objPA.i_Pk_PuenteAgro });
            }
            catch (Exception ex)
            {
                var x = ex.Message;
                return 0;
            }
        }
        /// <summary>
        /// Changes only vc_Estado, binding the given value as it is, with no check of which states
        /// are allowed.
        /// </summary>
        public int PA_AP_ActualizarEstado(int iPk_PuenteAgro, string vc_Estado)
        {
            string strUpd = "update PA_PuenteAgro set vc_Estado = ? where i_Pk_PuenteAgro= ? ";
            try
            {
                return Execute(strUpd, new object[] { vc_Estado, iPk_PuenteAgro });
            }
            catch (Exception ex)
            {
                var x = ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Runs the schema change only when strversion is exactly "8.0". Any other value does
        /// nothing and still returns true, while an error in the statement returns false.
        /// </summary>
        public bool ActualizarTabla(string strversion)
        {
            try
            {
                if (strversion == "8.0")
                {
                   CreateCommand(
                      "ALTER TABLE [PA_PuenteAgro] ALTER COLUMN vc_Identificacion varchar(50)").ExecuteNonQuery();
                }
                
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
