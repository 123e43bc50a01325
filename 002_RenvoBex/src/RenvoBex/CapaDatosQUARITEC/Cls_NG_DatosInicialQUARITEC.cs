/*
 * Uploads farm survey data to SQL Server through stored procedures. Each method opens and closes
 * its own connection using the string from Cls_Conexion. NG_DatosInicialIns first reads the
 * Obj_RPF_FincasProductores list for the farm from the local SQLite database at
 * App.BD.DatabasePath, sends that entry's key instead of the passed farm id, and returns the
 * procedure's result table. The other methods send emission and removal updates and rows for
 * trees, herd composition, live fences and fertilizer. No exception reaches the caller: a failure
 * comes back as false or as an empty DataTable.
 */
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace RenvoBex.CapaDatosQUARITEC
{
    public class Cls_NG_DatosInicialQUARITEC
    {
        public Cls_Conexion clsDB;

        public Cls_NG_DatosInicialQUARITEC()
        {
            clsDB = new Cls_Conexion();
        }

        /// <summary>
        /// Returns the rows of usp_NG_DatosInicialInsAPP. An empty result and any exception both
        /// give a new, empty DataTable, so the return value alone can't tell a failure from a
        /// result with no rows.
        /// </summary>
        public DataTable NG_DatosInicialIns(Obj_NG_DatosInicial obj_NG)
        {
            try
            {
                // The local lookup runs before any SQL Server work. If it finds no rows, the [0]
                // index below throws ArgumentOutOfRangeException before the connection is opened,
                // and the catch returns an empty table.
                Cls_RPF_FincasProductores cls_Productores = new Cls_RPF_FincasProductores(App.BD.DatabasePath);
                List<Obj_RPF_FincasProductores> lst_ValidarProductores = cls_Productores.RPF_FincasProductoresSel(obj_NG.i_Fk_Finca);

                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                {
                    using (SqlCommand cmd = new SqlCommand("usp_NG_DatosInicialInsAPP", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Only the first matching entry's iPk_FincaProductor is sent as
                        // @i_Fk_Finca. obj_NG.i_Fk_Finca is used only for the lookup, and any
                        // further matches are ignored.
                        cmd.Parameters.Add("@i_Fk_Finca", SqlDbType.Int).Value = lst_ValidarProductores[0].iPk_FincaProductor;
                        cmd.Parameters.Add("@i_Fk_Agencia", SqlDbType.Int).Value = obj_NG.i_Fk_Agencia;
                        cmd.Parameters.Add("@i_Fk_Funcionario", SqlDbType.Int).Value = obj_NG.i_Fk_Funcionario;
                        cmd.Parameters.Add("@i_Year", SqlDbType.Int).Value = obj_NG.i_Year;
                        cmd.Parameters.Add("@dt_FechaEvaluacion", SqlDbType.DateTime).Value = obj_NG.dt_FechaEvaluacion;
                        cmd.Parameters.Add("@i_Fk_ActividadPecuaria", SqlDbType.Int).Value = obj_NG.i_Fk_ActividadPecuaria;
                        cmd.Parameters.Add("@i_YearPlanificacion", SqlDbType.Int).Value = obj_NG.i_YearPlanificacion;
                        cmd.Parameters.Add("@d_LatitudAPP", SqlDbType.Decimal).Value = obj_NG.d_Latitud;
                        cmd.Parameters.Add("@d_LongitudAPP", SqlDbType.Decimal).Value = obj_NG.d_Longitud;

                        conn.Open();
                        SqlDataReader dr = cmd.ExecuteReader();
                        DataTable dt = new DataTable();
                        dt.Load(dr);
                        conn.Close();

                        // When the result has no rows, a fresh table is returned instead of the
                        // loaded one; either way the caller gets a table with no rows.
                        if (dt.Rows.Count > 0)
                        {
                            return dt;
                        }
                        else
                        {
                            return new DataTable();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return new DataTable();
            }
        }

        /// <summary>
        /// Runs usp_NG_EmisicionesUpd with the fields of obj_EE. It returns true once
        /// ExecuteNonQuery finishes, whatever the number of affected rows, and false on any
        /// exception, such as a connection or procedure error.
        /// </summary>
        public bool NG_EmisicionesUpd(Obj_NG_EstimacionEmision obj_EE)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                {
                    using (SqlCommand cmd = new SqlCommand("usp_NG_EmisicionesUpd", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@i_Pk_EstimacionEmision", SqlDbType.Int).Value = obj_EE.i_Pk_EstimacionEmision;
                        cmd.Parameters.Add("@i_FK_DatosInicial", SqlDbType.Int).Value = obj_EE.i_FK_DatosInicial;
                        cmd.Parameters.Add("@i_VLP_Peso", SqlDbType.Int).Value = obj_EE.i_VLP_Peso;
                        cmd.Parameters.Add("@i_VLP_Produccion", SqlDbType.Int).Value = obj_EE.i_VLP_Produccion;
                        cmd.Parameters.Add("@i_VLP_Cantidad", SqlDbType.Int).Value = obj_EE.i_VLP_Cantidad;
                        cmd.Parameters.Add("@i_Fk_CP_Especie", SqlDbType.Int).Value = obj_EE.i_Fk_CP_Especie;
                        cmd.Parameters.Add("@i_CP_EspecieOtra", SqlDbType.VarChar).Value = obj_EE.i_CP_EspecieOtra;
                        cmd.Parameters.Add("@i_CP_FND", SqlDbType.Int).Value = obj_EE.i_CP_FND;
                        cmd.Parameters.Add("@i_CP_DIgestibilidad", SqlDbType.Int).Value = obj_EE.i_CP_DIgestibilidad;
                        cmd.Parameters.Add("@i_CF_Diesel", SqlDbType.Int).Value = obj_EE.i_CF_Diesel;
                        cmd.Parameters.Add("@i_CF_Regular", SqlDbType.Int).Value = obj_EE.i_CF_Regular;
                        cmd.Parameters.Add("@i_CF_LP", SqlDbType.Int).Value = obj_EE.i_CF_LP;
                        cmd.Parameters.Add("@i_AL_LitrosDia", SqlDbType.Int).Value = obj_EE.i_AL_LitrosDia;
                        cmd.Parameters.Add("@i_Caballos", SqlDbType.Int).Value = obj_EE.i_Caballos;
                        cmd.Parameters.Add("@i_AR_Habitan", SqlDbType.Int).Value = obj_EE.i_AR_Habitan;
                        cmd.Parameters.Add("@i_AR_Trabajan", SqlDbType.Int).Value = obj_EE.i_AR_Trabajan;

                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Updates a removal estimate using the same result rule as NG_EmisicionesUpd: true after
        /// the procedure runs, false on any exception.
        /// </summary>
        public bool NG_RemocionesUpd(Obj_NG_EstimacionRemocion obj_ER)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                {
                    using (SqlCommand cmd = new SqlCommand("usp_NG_RemocionesUpd", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@i_Pk_EstimacionRemocion", SqlDbType.Int).Value = obj_ER.i_Pk_EstimacionRemocion;
                        cmd.Parameters.Add("@i_Fk_DatosInicial", SqlDbType.Int).Value = obj_ER.i_Fk_DatosInicial;
                        cmd.Parameters.Add("@dt_RB_FechaMuestreo", SqlDbType.DateTime).Value = obj_ER.dt_RB_FechaMuestreo;
                        cmd.Parameters.Add("@d_RB_TotalArea", SqlDbType.Decimal).Value = obj_ER.d_RB_TotalArea;
                        cmd.Parameters.Add("@d_RB_Carbono", SqlDbType.Decimal).Value = obj_ER.d_RB_Carbono;
                        cmd.Parameters.Add("@d_RSP_Fecha", SqlDbType.DateTime).Value = obj_ER.dt_RSP_Fecha;
                        cmd.Parameters.Add("@d_RSP_Latitud", SqlDbType.Decimal).Value = obj_ER.d_RSP_Latitud;
                        cmd.Parameters.Add("@d_RSP_Longitud", SqlDbType.Decimal).Value = obj_ER.d_RSP_Longitud;
                        cmd.Parameters.Add("@d_RSP_Area", SqlDbType.Decimal).Value = obj_ER.d_RSP_Area;
                        // These inputs are not taken from obj_ER. @d_RSP_Carbono,
                        // @i_Fk_RSP_Densidad, the three @i_PAAP_ values, @i_Fk_PIC_Carbono,
                        // @f_RSP_gcm3Otro and @d_RSP_Nitrogeno all receive the constant 0.
                        cmd.Parameters.Add("@d_RSP_Carbono", SqlDbType.Decimal).Value = 0;
                        cmd.Parameters.Add("@i_Fk_RSP_Densidad", SqlDbType.Int).Value = 0;
                        cmd.Parameters.Add("@i_RADF_Latitud", SqlDbType.Decimal).Value = obj_ER.i_RADF_Latitud;
                        cmd.Parameters.Add("@i_RADF_Longitud", SqlDbType.Decimal).Value = obj_ER.i_RADF_Longitud;
                        cmd.Parameters.Add("@i_RADF_Arboles", SqlDbType.Decimal).Value = obj_ER.i_RADF_Arboles;
                        cmd.Parameters.Add("@i_RADF_DAP", SqlDbType.Int).Value = obj_ER.i_RADF_DAP;
                        cmd.Parameters.Add("@i_RADF_Altura", SqlDbType.Int).Value = obj_ER.i_RADF_Altura;
                        cmd.Parameters.Add("@i_PAAP_Year", SqlDbType.Int).Value = 0;
                        cmd.Parameters.Add("@i_PAAP_Diametro", SqlDbType.Int).Value = 0;
                        cmd.Parameters.Add("@i_PAAP_Altura", SqlDbType.Int).Value = 0;
                        cmd.Parameters.Add("@i_Fk_PIC_Carbono", SqlDbType.Int).Value = 0;
                        cmd.Parameters.Add("@dt_RADF_Fecha", SqlDbType.DateTime).Value = obj_ER.dt_RADF_Fecha;
                        cmd.Parameters.Add("@f_RSP_gcm3Otro", SqlDbType.Decimal).Value = 0;
                        cmd.Parameters.Add("@d_RSP_Nitrogeno", SqlDbType.Decimal).Value = 0;

                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Inserts one tree for a removal estimate. Success is judged by the procedure returning at
        /// least one row. A run that returns no result set gives false, exactly as an exception
        /// does.
        /// </summary>
        public bool NG_ER_ArbolIns(Obj_NG_ER_Arboles obj_AR)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                {
                    using (SqlCommand cmd = new SqlCommand("usp_NG_ER_ArbolesIns", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@i_Fk_EstimacionRemocion", SqlDbType.Int).Value = obj_AR.i_Fk_EstimacionRemocion;
                        cmd.Parameters.Add("@vc_Placa", SqlDbType.VarChar).Value = obj_AR.vc_Placa;
                        cmd.Parameters.Add("@d_Altura", SqlDbType.Decimal).Value = obj_AR.d_Altura;
                        cmd.Parameters.Add("@i_DAP", SqlDbType.Int).Value = obj_AR.i_DAP;
                        conn.Open();
                        // Only the row count of the result is used; its contents are discarded.
                        SqlDataReader dr = cmd.ExecuteReader();
                        DataTable dt = new DataTable();
                        dt.Load(dr);
                        conn.Close();

                        if (dt.Rows.Count > 0)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds one herd-composition line for a DatosInicial record. It returns true only when the
        /// procedure returns rows, and false when it returns none or throws.
        /// </summary>
        public bool NG_ComposicionHatoIns(Obj_NG_ComposicionHato obj_HA)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                {
                    using (SqlCommand cmd = new SqlCommand("usp_NG_ComposicionHatoIns", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@i_Fk_DatosInicial", SqlDbType.Int).Value = obj_HA.i_Fk_DatosInicial;
                        cmd.Parameters.Add("@i_Fk_TipoAnimal", SqlDbType.Int).Value = obj_HA.i_Fk_TipoAnimal;
                        cmd.Parameters.Add("@i_Peso", SqlDbType.Int).Value = obj_HA.i_Peso;
                        cmd.Parameters.Add("@i_Cantidad", SqlDbType.Int).Value = obj_HA.i_Cantidad;
                        cmd.Parameters.Add("@d_Concetrado", SqlDbType.Decimal).Value = obj_HA.d_Concetrado;

                        conn.Open();
                        SqlDataReader dr = cmd.ExecuteReader();
                        DataTable dt = new DataTable();
                        dt.Load(dr);
                        conn.Close();

                        if (dt.Rows.Count > 0)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds a live-fence record for a DatosInicial record. It returns true only when the
        /// procedure returns rows. obj_CV.d_Diametro is rescaled in place before it is sent, so the
        /// caller's object is changed as well.
        /// </summary>
        public bool NG_ER_CercasVivasIns(Obj_NG_ER_CercasVivas obj_CV)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                {
                    using (SqlCommand cmd = new SqlCommand("usp_NG_ER_CercasVivasIns", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@i_Fk_DatosInicial", SqlDbType.Int).Value = obj_CV.i_Fk_DatosInicial;
                        cmd.Parameters.Add("@i_Fk_TipoArbol", SqlDbType.Int).Value = obj_CV.i_Fk_TipoArbol;
                        cmd.Parameters.Add("@d_CercaLatitud", SqlDbType.Decimal).Value = obj_CV.d_CercaLatitud;
                        cmd.Parameters.Add("@d_CercaLongitud", SqlDbType.Decimal).Value = obj_CV.d_CercaLongitud;
                        cmd.Parameters.Add("@i_LongitudFinca", SqlDbType.Int).Value = obj_CV.i_LongitudFinca;
                        cmd.Parameters.Add("@i_ArbolesVivos", SqlDbType.Int).Value = obj_CV.i_ArbolesVivos;

                        // A non-zero diameter is divided by 100 and rounded to two decimals, so
                        // 1234 becomes 12.34 and 45.678 becomes 0.46. Passing the same object
                        // again divides it again: 12.34 becomes 0.12.
                        if (obj_CV.d_Diametro != 0)
                        {
                            obj_CV.d_Diametro = obj_CV.d_Diametro / 100;
                            obj_CV.d_Diametro = Math.Round(obj_CV.d_Diametro, 2);
                        }

                        cmd.Parameters.Add("@d_Diametro", SqlDbType.Decimal).Value = obj_CV.d_Diametro;
                        cmd.Parameters.Add("@d_Altura", SqlDbType.Decimal).Value = obj_CV.d_Altura;
                        cmd.Parameters.Add("i_Fk_TipoPoda", SqlDbType.Int).Value = obj_CV.i_Fk_TipoPoda;
                        cmd.Parameters.Add("i_Fk_TipoPropagacion", SqlDbType.Int).Value = obj_CV.i_Fk_TipoPropagacion;
                        cmd.Parameters.Add("i_CantidadEspecies", SqlDbType.Int).Value = obj_CV.i_CantidadEspecies;
                        cmd.Parameters.Add("i_Estractos", SqlDbType.Int).Value = obj_CV.i_Estractos;
                        cmd.Parameters.Add("@i_Fk_Funcion", SqlDbType.Int).Value = obj_CV.i_Fk_Funcion;
                        conn.Open();
                        SqlDataReader dr = cmd.ExecuteReader();
                        DataTable dt = new DataTable();
                        dt.Load(dr);
                        conn.Close();

                        if (dt.Rows.Count > 0)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }


        /// <summary>
        /// Sends one fertilizer entry for a DatosInicial record, with i_Cantidad passed as Decimal.
        /// It returns true when the procedure returns rows, and false when it returns none or
        /// throws.
        /// </summary>
        public bool NG_EstimacionFetilizanteInsUpd(Obj_NG_EstimacionFetilizante obj_EF)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                {
                    using (SqlCommand cmd = new SqlCommand("usp_NG_EstimacionFetilizanteInsUpd", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@i_Fk_DatosInicial", SqlDbType.Int).Value = obj_EF.i_Fk_DatosInicial;
                        cmd.Parameters.Add("@i_Fk_Fertilizante", SqlDbType.Int).Value = obj_EF.i_Fk_Fertilizante;
                        cmd.Parameters.Add("@i_PorcentajeNitrogeno", SqlDbType.Int).Value = obj_EF.i_PorcentajeNitrogeno;
                        cmd.Parameters.Add("@i_Cantidad", SqlDbType.Decimal).Value = obj_EF.i_Cantidad;
                        conn.Open();
                        SqlDataReader dr = cmd.ExecuteReader();
                        DataTable dt = new DataTable();
                        dt.Load(dr);
                        conn.Close();

                        if (dt.Rows.Count > 0)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
