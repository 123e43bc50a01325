/*
 * Looks up one user's level and official record by user name through
 * usp_SYS_NivelFuncionarioSelUser and copies the first returned row into an obj_NivelFuncionario.
 * The connection comes from clsDB.str_Cadena and is opened, read into a DataTable and closed
 * within one call. Numeric and date columns are converted from their string form, so a null or
 * malformed value makes the lookup throw. An empty result yields a newly constructed object
 * instead of null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using RenvoBex.CapaEntidad;


namespace RenvoBex.CapaDatosQUARITEC
{
    public class Cls_SYS_DatosQUARITEC
    {
        /// <summary>
        /// Supplies the connection string through str_Cadena for each lookup.
        /// </summary>
        public Cls_Conexion clsDB;

        public Cls_SYS_DatosQUARITEC()
        {
            clsDB = new Cls_Conexion();
        }

        
    /// <summary>
    /// Returns the mapped first row for strUsuario, or a new empty obj_NivelFuncionario when the
    /// procedure returns no rows.
    /// </summary>
    public obj_NivelFuncionario SYS_NivelFuncionarioSelUser(String strUsuario)
    {
        try
        {
            using (SqlConnection cn = new SqlConnection(clsDB.str_Cadena))
            {
                using (SqlCommand cmd = new SqlCommand("usp_SYS_NivelFuncionarioSelUser", cn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The criterion is fixed to "Usuario", and the caller's name is passed as the
                    // search value.
                    cmd.Parameters.Add("@vc_Criterio", SqlDbType.VarChar).Value = "Usuario";
                    cmd.Parameters.Add("@vc_Busqueda", SqlDbType.VarChar).Value = strUsuario;

                    cn.Open();
                    var reader = cmd.ExecuteReader();
                    DataTable dt = new DataTable();
                    dt.Load(reader);
                    cn.Close();

                    // Only row 0 is mapped, and any other matches are dropped.
                    if (dt.Rows.Count > 0)
                    {
                        obj_NivelFuncionario oNivelFuncionario = new obj_NivelFuncionario();
                        DataRow dw = dt.Rows[0];
                        // Each int column goes through ToString then int.Parse. A DBNull column
                        // gives "", which throws FormatException.
                        oNivelFuncionario.i_Pk_NivelFuncionario = int.Parse(dw["i_Pk_NivelFuncionario"].ToString());
                        oNivelFuncionario.i_Fk_Nivel = int.Parse(dw["i_Fk_Nivel"].ToString());
                        oNivelFuncionario.i_Fk_Funcionario = int.Parse(dw["i_Fk_Funcionario"].ToString());
                        oNivelFuncionario.i_Fk_ValorAgencia = int.Parse(dw["i_Fk_ValorAgencia"].ToString());
                        oNivelFuncionario.i_Fk_ValorDireccion = int.Parse(dw["i_Fk_ValorDireccion"].ToString());
                        oNivelFuncionario.i_ValorNivel = int.Parse(dw["i_ValorNivel"].ToString());
                        oNivelFuncionario.vc_Usuario = dw["vc_Usuario"].ToString();
                        oNivelFuncionario.i_Fk_Estado = int.Parse(dw["i_Fk_Estado"].ToString());
                        oNivelFuncionario.vc_UsuarioRegistro = dw["vc_UsuarioRegistro"].ToString();
                        // DateTime.Parse reads the column's text using the current culture, so the
                        // result depends on the thread's date format settings.
                        oNivelFuncionario.dt_FechaRegistro = DateTime.Parse(dw["dt_FechaRegistro"].ToString());
                        oNivelFuncionario.vc_Codigo = dw["vc_Codigo"].ToString();
                        oNivelFuncionario.vc_Nombre = dw["vc_Nombre"].ToString();
                        oNivelFuncionario.vc_Descripcion = dw["vc_Descripcion"].ToString();
                        oNivelFuncionario.vc_Cedula = dw["vc_Cedula"].ToString();
                        oNivelFuncionario.vc_NombreFuncionario = dw["vc_NombreFuncionario"].ToString();
                        oNivelFuncionario.vc_PrimerApellido = dw["vc_PrimerApellido"].ToString();
                        oNivelFuncionario.vc_SegundoApellido = dw["vc_SegundoApellido"].ToString();
                        oNivelFuncionario.NombreCompleto = dw["NombreCompleto"].ToString();
                        oNivelFuncionario.vc_Email = dw["vc_Email"].ToString();
                        oNivelFuncionario.vc_UsuarioAD = dw["vc_UsuarioAD"].ToString();
                        oNivelFuncionario.i_Pk_Funcionario = int.Parse(dw["i_Pk_Funcionario"].ToString());
                        oNivelFuncionario.vc_NombreAgencia = dw["vc_NombreAgencia"].ToString();
                        oNivelFuncionario.vc_CodigoAgencia = dw["vc_CodigoAgencia"].ToString();
                        oNivelFuncionario.vc_NombreDireccion = dw["vc_NombreDireccion"].ToString();
                        oNivelFuncionario.vc_CodigoDireccion = dw["vc_CodigoDireccion"].ToString();
                        // The modification fields are not read from the row. They are set to an
                        // empty user and the time of this lookup.
                        oNivelFuncionario.vc_UsuarioModificacion = "";
                        oNivelFuncionario.dt_FechaModificacion = DateTime.Now;

                        return oNivelFuncionario;
                    }
                    else
                    { return (new obj_NivelFuncionario()); }
                }
            }  // using 
        }//try
        catch (Exception)
        { throw; }
    }

    }
}
