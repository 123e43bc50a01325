/*
 * Looks up a province, canton and district hierarchy stored in a local SQLite database. The
 * constructor creates the three tables when missing. Provinces are read all at once or by name or
 * key, cantons by province key, and districts by canton key. A caller walks from province to
 * canton to district by passing each found key to the next level. Single-item lookups return the
 * first match.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;

namespace RenvoBex.CapaDatos
{
    public class Cls_Ubicaciones : SQLiteConnection
    {
        // Obtiene la Ruta
        public Cls_Ubicaciones(string path) : base(path, true)
        {
            CrearTablas();
        }

        // Permite crear una tabla en caso de que no exista
        private void CrearTablas()
        {

            CreateTable<Obj_Provincia>();
            CreateTable<Obj_Canton>();
            CreateTable<Obj_Distrito>();
        }

        public List<Obj_Provincia> ObtenerProvincia()
        {
            try
            {
                // Any exception yields an empty list instead of reaching the caller.
                List<Obj_Provincia> lItemInicio = Table<Obj_Provincia>().ToList();

                return new List<Obj_Provincia>(lItemInicio);

            }
            catch (Exception ex)
            {
                string strMensajeError = ex.Message;
                return new List<Obj_Provincia>();
            }

        }

        public Obj_Provincia ObtenerProvincia(string strProvincia)
        {
            try
            {
                // An empty name returns a default Obj_Provincia without querying; a name with no
                // match makes First throw, and the catch below returns the same default object.
                if (strProvincia == "")
                    return new Obj_Provincia(); 
                else
                    return Table<Obj_Provincia>().Where(t => t.vc_DescripcionProvincia == strProvincia).First();

            }
            catch (Exception ex)
            {
                string strMensajeError = ex.Message;
                return new Obj_Provincia();
            }

        }

        public Obj_Provincia ObtenerProvincia(int iPk_Provincia)
        {
            // Unlike the name overload, nothing is caught, so First throws when no province has
            // this key.
            return Table<Obj_Provincia>().Where(t => t.i_PK_Provincia == iPk_Provincia).First();
        }

        public List<Obj_Canton> ObtenerCanton(int iPk_Provincia)
        {
            // Returns the cantons of one province, or an empty list when it has none.
            return new List<Obj_Canton>(Table<Obj_Canton>().Where(t => t.i_Fk_Provincia == iPk_Provincia).ToList());
        }

        public Obj_Canton ObtenerCanton(int iPk_Provincia, string strCanton)
        {
            // Both the province key and the exact name must match; First throws if no row does.
            return Table<Obj_Canton>().Where(t => t.i_Fk_Provincia == iPk_Provincia && t.vc_DescripcionCanton == strCanton).First();
        }

        public Obj_Canton ObtenerCantonID(int iPk_Canton)
        {
            return Table<Obj_Canton>().Where(t => t.i_PK_Canton == iPk_Canton).First();
        }

        public List<Obj_Distrito> ObtenerDistrito(int iPk_Canton)
        {
            // Returns the districts of one canton, or an empty list when it has none.
            return new List<Obj_Distrito>(Table<Obj_Distrito>().Where(t => t.i_Fk_Canton == iPk_Canton).ToList());
        }

        public Obj_Distrito ObtenerDistrito(int iPk_Canton, string strDistrito)
        {
            // Both the canton key and the exact name must match; First throws if no row does.
            return Table<Obj_Distrito>().Where(t => t.i_Fk_Canton == iPk_Canton && t.vc_DescripcionDistrito == strDistrito).First();
        }

        public Obj_Distrito ObtenerDistritoID(int iPk_Distrito)
        {
            // Throws when no district has this key, like the other single-item lookups without a
            // catch.
            return Table<Obj_Distrito>().Where(t => t.i_Pk_Distrito == iPk_Distrito).First();
        }
    }
}
