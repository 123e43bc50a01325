/*
 * Holds the SQL Server connection string: the SIDNEA_CONNECTION environment variable when it is
 * set, otherwise a built-in default.
 */
namespace RenvoBex.CapaDatosQUARITEC
{
    public class Cls_Conexion
    {

        public string str_Cadena;
        public Cls_Conexion()
        {
            str_Cadena = "Data Source=203.0.113.10\\SQLINSTANCE;Initial Catalog=SIDNEA;Persist Security Info=True;User ID=<DB_USER>;Password=<DB_PASSWORD>";
            str_Cadena = System.Environment.GetEnvironmentVariable("SIDNEA_CONNECTION") ?? str_Cadena;
        }
    }
}
