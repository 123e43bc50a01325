// Stands in for the MAG sign-in web reference ws_Autenticacion (service AutenticacionUsuariosMAG) of the Android head: a plain
// check of user and password against the SIDNEA replacement's officers (procedure LoguerUsuario.sql) through SqlClient.
using System.Data;
using RenvoBex.Droid.ws_SISDNEA_PRO;

namespace RenvoBex.Droid.ws_Autenticacion
{
    public class AutenticacionUsuariosMAG
    {
        /// <summary>[0] true/false; [1] the officer's full name when accepted, null when refused (SoapService reads only [1]).</summary>
        public object[] LoguerUsuario(string Usuario, string Clave, string strRuta, bool blnEspecial)
        {
            var t = Sidnea.Run(GetType(), nameof(LoguerUsuario), [Usuario, Clave, strRuta, blnEspecial]).Tables[0];
            return t.Rows.Count == 0 ? new object[] { false, null } : new object[] { true, t.Rows[0]["NombreCompleto"] };
        }
    }
}
