/*
 * Sends a field-visit record together with its signature image to a SQL Server stored procedure
 * and hands back the first value the procedure returns, as an int. Both methods follow the same
 * path. Each opens its own connection from the shared clsDB.str_Cadena, fills a stored-procedure
 * command from an Obj_SE_HojaVisita, and loads the result set into a DataTable before the
 * connection closes. It then parses column 0 of row 0, or returns 0 when no row comes back.
 * SE_ListadoTecnicasInsFirma also writes back to the caller's object when its observations are
 * null.
 */
using System;
using System.Data;
using RenvoBex.CapaEntidad;
using System.Data.SqlClient;

namespace RenvoBex.CapaDatosQUARITEC
{
    public class Cls_SE_HojasVisitas
    {
        /// <summary>
        /// Only str_Cadena is read from this holder, and each method builds a fresh SqlConnection
        /// from it per call.
        /// </summary>
        public Cls_Conexion clsDB;

        public Cls_SE_HojasVisitas()
        {
            clsDB = new Cls_Conexion();
        }

        /// <summary>
        /// Maps obj_HV onto the parameters of usp_SE_HojaVisitaFincaInsFirma and returns row 0,
        /// column 0 of the result. With no rows it returns 0. A DBNull there becomes "" through
        /// ToString, so int.Parse throws FormatException, as it also does for text like "12.5".
        /// </summary>
        public int SE_HojaVisitaFincaInsFirma(Obj_SE_HojaVisita obj_HV)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(clsDB.str_Cadena))
                {
                    using (SqlCommand cmd = new SqlCommand("usp_SE_HojaVisitaFincaInsFirma", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // iPk_HojaVisita goes out as Decimal here, while
                        // SE_ListadoTecnicasInsFirma sends the same property as Int to
                        // @i_NumeroHoja.
                        cmd.Parameters.Add("@d_NumeroHoja", SqlDbType.Decimal).Value = obj_HV.iPk_HojaVisita;
                        cmd.Parameters.Add("@iFk_Agencia", SqlDbType.Int).Value = obj_HV.iFk_Agencia;
                        cmd.Parameters.Add("@dt_Fecha", SqlDbType.DateTime).Value = obj_HV.dt_Fecha;
                        cmd.Parameters.Add("@vc_Recomendaciones", SqlDbType.VarChar).Value = obj_HV.vc_Recomendaciones;
                        cmd.Parameters.Add("@vc_Observaciones", SqlDbType.VarChar).Value = obj_HV.vc_Observaciones;
                        cmd.Parameters.Add("@iFk_Funcionario", SqlDbType.Int).Value = obj_HV.iFk_Funcionario;
                        cmd.Parameters.Add("@iFk_Tecnica", SqlDbType.Int).Value = obj_HV.iFk_Tecnica;
                        cmd.Parameters.Add("@iFk_Usuario", SqlDbType.Int).Value = obj_HV.iFk_Usuario;
                        cmd.Parameters.Add("@dt_Inicio", SqlDbType.DateTime).Value = obj_HV.dt_Inicio;
                        cmd.Parameters.Add("@dt_Final", SqlDbType.DateTime).Value = obj_HV.dt_Final;
                        cmd.Parameters.Add("@d_Area", SqlDbType.Decimal).Value = obj_HV.d_Area;
                        cmd.Parameters.Add("@iFk_Finca", SqlDbType.Int).Value = obj_HV.iFk_Finca;
                        cmd.Parameters.Add("@d_Latitud", SqlDbType.Decimal).Value = obj_HV.d_Latitud;
                        // For a stored-procedure command, parameter names are matched by name
                        // against the procedure's declaration. This one is @d_Logitud, whereas the
                        // other method sends the same property as @d_Longitud.
                        cmd.Parameters.Add("@d_Logitud", SqlDbType.Decimal).Value = obj_HV.d_Logitud;
                        cmd.Parameters.Add("@iFk_Rubro", SqlDbType.Int).Value = obj_HV.iFk_Rubro;
                        cmd.Parameters.Add("@img_Firma", SqlDbType.Image).Value = obj_HV.img_Firma;

                        // The connection is opened just before execution. Load reads the whole
                        // reader into the table, so the rows are still there after Close; the
                        // using blocks dispose the command and connection either way.
                        cn.Open();
                        var reader = cmd.ExecuteReader();
                        DataTable Oresult = new DataTable();
                        Oresult.Load(reader);
                        cn.Close();

                        // Only the first cell of the first row counts. Any further rows or columns
                        // are ignored.
                        if (Oresult.Rows.Count > 0)
                        {
                            return int.Parse(Oresult.Rows[0].ItemArray[0].ToString());
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }  // using 
            }//try
            catch (Exception ex)
            {
                // Any database, connection or parse error reaches the caller from here.
                throw ex;
            }
        }

        /// <summary>
        /// Uses the same pattern as SE_HojaVisitaFincaInsFirma against
        /// usp_SE_ListaActividadTecnicaInsFirma, with a smaller parameter set that adds the
        /// completed flag. It returns the first cell as an int, or 0 when there are no rows.
        /// </summary>
        public int SE_ListadoTecnicasInsFirma(Obj_SE_HojaVisita obj_HV)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(clsDB.str_Cadena))
                {
                    using (SqlCommand cmd = new SqlCommand("usp_SE_ListaActividadTecnicaInsFirma", cn))
                    {
                        // A null observation is replaced with a single space on the caller's own
                        // object, so the parameter always carries a string and the caller sees " "
                        // afterwards.
                        if (obj_HV.vc_Observaciones == null)
                        { obj_HV.vc_Observaciones = " "; }

                        cmd.CommandType = CommandType.StoredProcedure;
                        // i_Fk_ListaActividad is declared Decimal while the technique and official
                        // keys beside it are Int.
                        cmd.Parameters.Add("@i_Fk_ListaActividad", SqlDbType.Decimal).Value = obj_HV.i_Fk_ListaActividad;
                        cmd.Parameters.Add("@i_Fk_Tecnica", SqlDbType.Int).Value = obj_HV.iFk_Tecnica;
                        cmd.Parameters.Add("@vc_Observaciones", SqlDbType.VarChar).Value = obj_HV.vc_Observaciones;
                        cmd.Parameters.Add("@dt_FechaInicio", SqlDbType.DateTime).Value = obj_HV.dt_Inicio;
                        cmd.Parameters.Add("@dt_FechaFinal", SqlDbType.DateTime).Value = obj_HV.dt_Final;
                        cmd.Parameters.Add("@i_Fk_Funcionario", SqlDbType.Int).Value = obj_HV.iFk_Funcionario;
                        // b_Completada on the entity feeds the procedure's @b_Completado bit.
                        cmd.Parameters.Add("@b_Completado", SqlDbType.Bit).Value = obj_HV.b_Completada;
                        cmd.Parameters.Add("@vc_Recomendaciones", SqlDbType.VarChar).Value = obj_HV.vc_Recomendaciones;
                        cmd.Parameters.Add("@i_NumeroHoja", SqlDbType.Int).Value = obj_HV.iPk_HojaVisita;
                        cmd.Parameters.Add("@d_Latitud", SqlDbType.Decimal).Value = obj_HV.d_Latitud;
                        cmd.Parameters.Add("@d_Longitud", SqlDbType.Decimal).Value = obj_HV.d_Logitud;
                        cmd.Parameters.Add("@iFk_Usuario", SqlDbType.Int).Value = obj_HV.iFk_Usuario;
                        cmd.Parameters.Add("@img_Firma", SqlDbType.Image).Value = obj_HV.img_Firma;

                        cn.Open();
                        var reader = cmd.ExecuteReader();
                        DataTable Oresult = new DataTable();
                        Oresult.Load(reader);
                        cn.Close();

                        // As above, DBNull or non-integer text in the first cell makes int.Parse
                        // throw rather than return 0.
                        if (Oresult.Rows.Count > 0)
                        {
                            return int.Parse(Oresult.Rows[0].ItemArray[0].ToString());
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }  // using 
            }//try
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
