/*
 * Sends a diagnostic header and its answers to SQL Server through stored procedures. Each call
 * opens its own connection using the string from Cls_Conexion. Both methods return the first
 * column of the first result row parsed as an int, or 0 when the procedure returns no rows.
 * Exceptions are passed on to the caller.
 */
using RenvoBex.CapaEntidad;
using System;
using System.Data;
using System.Data.SqlClient;

namespace RenvoBex.CapaDatosQUARITEC
{
    public class Cls_NC_DiagnosticoQUARITEC
    {
        public Cls_Conexion clsDB;

        public Cls_NC_DiagnosticoQUARITEC()
        {
            clsDB = new Cls_Conexion();
        }

        /// <summary>
        /// Returns the value of the procedure's first result cell, so a first cell holding 57 gives
        /// 57, and no rows gives 0. A first cell that isn't integer text makes int.Parse throw, and
        /// the catch sends that on to the caller.
        /// </summary>
        public int NC_DatosInicialIns(Obj_NC_Diagnostico obj_NC)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                {
                    using (SqlCommand cmd = new SqlCommand("usp_NC_DiagnosticoIns", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@i_Fk_Finca", SqlDbType.Int).Value = obj_NC.i_Fk_Finca;
                        cmd.Parameters.Add("@dt_FechaRegistro", SqlDbType.DateTime).Value = obj_NC.dt_FechaRegistro;
                        cmd.Parameters.Add("@i_Fk_Agencia", SqlDbType.Int).Value = obj_NC.i_Fk_Agencia;
                        cmd.Parameters.Add("@i_Fk_Funcionario", SqlDbType.Int).Value = obj_NC.i_Fk_Funcionario;
                        cmd.Parameters.Add("@vc_Usuario", SqlDbType.VarChar).Value = obj_NC.vc_Usuario;
                        conn.Open();
                        // The reader is loaded fully into a DataTable before the connection is
                        // closed, so the result can still be read afterwards.
                        SqlDataReader dr = cmd.ExecuteReader();
                        DataTable dt = new DataTable();
                        dt.Load(dr);
                        conn.Close();

                        if (dt.Rows.Count > 0)
                        {
                            return int.Parse(dt.Rows[0].ItemArray[0].ToString());
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int NC_RespuestasIns(Obj_ROG_HGE_Respuestas obj_ROG,int i_Fk_HGE_Diagnostico)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(clsDB.str_Cadena))
                {
                    using (SqlCommand cmd = new SqlCommand("usp_NC_RespuestasIns", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@i_Fk_HGE_Pregunta", SqlDbType.Int).Value = obj_ROG.i_Fk_HGE_Pregunta;
                        cmd.Parameters.Add("@i_FK_HGE_TipoRespuesta", SqlDbType.Int).Value = obj_ROG.i_FK_HGE_TipoRespuesta;
                        cmd.Parameters.Add("@vc_Respuesta", SqlDbType.VarChar).Value = obj_ROG.vc_Respuesta;
                        cmd.Parameters.Add("@i_Fk_NC_PerfilProductor", SqlDbType.Int).Value = i_Fk_HGE_Diagnostico;
                        conn.Open();
                        SqlDataReader dr = cmd.ExecuteReader();
                        DataTable dt = new DataTable();
                        dt.Load(dr);
                        conn.Close();

                        if (dt.Rows.Count > 0)
                        {
                            return int.Parse(dt.Rows[0].ItemArray[0].ToString());
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

    }
}
