/*
 * Reads several catalogue tables from SQLite: pasture species, fertilizers (all, or by vc_Tipo),
 * and the tree type, function, pruning and propagation lists. CrearTablas is empty, so unlike the
 * other data classes the constructor creates no table, and each reader depends on the table
 * already being in the database file. Every reader turns any error into an empty list, so a
 * missing table and an empty catalogue look the same to callers.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RenvoBex.CapaDatos
{
    public class Cls_NG_Cat  : SQLiteConnection
    {
        public Cls_NG_Cat(string path) : base(path)
        {
            CrearTablas();
        }

        private void CrearTablas()
        {
        }

        public List<Obj_Cat_EspeciePasto> Cat_EspeciePastoSel()
        {
            try
            {
                return new List<Obj_Cat_EspeciePasto>(Table<Obj_Cat_EspeciePasto>().ToList());
            }
            catch (Exception)
            {
                return new List<Obj_Cat_EspeciePasto>();
            }
        }

        public List<Obj_Cat_NG_Fertilizante> Cat_NG_FertilizanteSel()
        {
            try
            {
                return new List<Obj_Cat_NG_Fertilizante>(Table<Obj_Cat_NG_Fertilizante>().ToList());
            }
            catch (Exception)
            {
                return new List<Obj_Cat_NG_Fertilizante>();
            }
        }

        public List<Obj_Cat_NG_Fertilizante> Cat_NG_FertilizanteSelTipo(string strTipo)
        {
            try
            {
                // Compares vc_Tipo with strTipo for equality in SQL, which uses SQLite's default
                // case-sensitive text comparison; no match gives an empty list.
                return new List<Obj_Cat_NG_Fertilizante>(Table<Obj_Cat_NG_Fertilizante>().Where(t=>t.vc_Tipo == strTipo).ToList());
            }
            catch (Exception)
            {
                return new List<Obj_Cat_NG_Fertilizante>();
            }
        }

        /// <summary>
        /// The tree catalogues below follow the same pattern: read the whole table, and on any
        /// error return an empty list.
        /// </summary>
        public List<Obj_NG_Cat_TipoArbol> NG_Cat_TipoArbolSel()
        {
            try
            {
                return new List<Obj_NG_Cat_TipoArbol>(Table<Obj_NG_Cat_TipoArbol>().ToList());
            }
            catch (Exception)
            {
                return new List<Obj_NG_Cat_TipoArbol>();
            }
        }

        public List<Obj_NG_Cat_TipoFuncion> NG_Cat_TipoFuncionSel()
        {
            try
            {
                return new List<Obj_NG_Cat_TipoFuncion>(Table<Obj_NG_Cat_TipoFuncion>().ToList());
            }
            catch (Exception)
            {
                return new List<Obj_NG_Cat_TipoFuncion>();
            }
        }

        public List<Obj_NG_Cat_TipoPoda> NG_Cat_TipoPodaSel()
        {
            try
            {
                return new List<Obj_NG_Cat_TipoPoda>(Table<Obj_NG_Cat_TipoPoda>().ToList());
            }
            catch (Exception)
            {
                return new List<Obj_NG_Cat_TipoPoda>();
            }
        }

        public List<Obj_NG_Cat_TipoPropagacion> NG_Cat_TipoPropagacionSel()
        {
            try
            {
                return new List<Obj_NG_Cat_TipoPropagacion>(Table<Obj_NG_Cat_TipoPropagacion>().ToList());
            }
            catch (Exception)
            {
                return new List<Obj_NG_Cat_TipoPropagacion>();
            }
        }
    }
}
