/*
 * Provides support-service lookups, each filtered by the same i_Fk_PuenteAgro value, across six
 * tables. The constructor creates only the institution-service table, so the other tables must
 * already exist in the file. Every method returns an empty list on any failure, so callers see no
 * difference between a missing table, an error and no data.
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
    public class Cls_ServiciosApoyo : SQLiteConnection
    {
        public Cls_ServiciosApoyo(string path) : base(path)
        {

            CrearTablas();

        }

        void CrearTablas()
        {
            // Only Obj_SA_InstitucionServicio gets a table here. Obj_SA_Instituciones,
            // Obj_SA_RecursoNoRem, Obj_SA_RegActPro, Obj_SA_Situaciones and
            // Obj_SA_TipoOrganizacion are queried without being created.
            CreateTable<Obj_SA_InstitucionServicio>();


        }

        #region SERVICIOS APOYO

        public List<Obj_SA_InstitucionServicio> ObtenerInstitucionServicio(int i_Pk_PuenteAgro)
        {
            try
            {
                return new List<Obj_SA_InstitucionServicio>((from t in Table<Obj_SA_InstitucionServicio>()
                                                             where t.i_Fk_PuenteAgro == i_Pk_PuenteAgro
                                                             select t).ToList());

            }
            catch (Exception ex)
            {
                // The captured message is not used, and the caller receives an empty list.
                string strMensaje = ex.Message;
                return new List<Obj_SA_InstitucionServicio>();
            }
        }

        public List<Obj_SA_Instituciones> ObtenerInstituciones(int i_Pk_PuenteAgro)
        {
            try
            {

                return new List<Obj_SA_Instituciones>((from t in Table<Obj_SA_Instituciones>()
                                                       where t.i_Fk_PuenteAgro == i_Pk_PuenteAgro
                                                       select t).ToList());

            }
            catch (Exception ex)
            {
                string strMensaje = ex.Message;
                return new List<Obj_SA_Instituciones>();
            }
        }

        /// <summary>
        /// Returns the rows of Obj_SA_RecursoNoRem with b_Recibio set. ObtenerInstitucionesTR reads
        /// the same table filtered on b_Tramita.
        /// </summary>
        public List<Obj_SA_RecursoNoRem> ObtenerInstitucionesRR(int i_Pk_PuenteAgro)
        {
            try
            {
                return new List<Obj_SA_RecursoNoRem>((from t in Table<Obj_SA_RecursoNoRem>()
                                                       where t.i_Fk_PuenteAgro == i_Pk_PuenteAgro &&
                                                       t.b_Recibio == true
                                                       select t).ToList());

            }
            catch (Exception ex)
            {
                string strMensaje = ex.Message;
                return new List<Obj_SA_RecursoNoRem>();
            }
        }

        /// <summary>
        /// A row with both b_Recibio and b_Tramita true appears in this result and in
        /// ObtenerInstitucionesRR.
        /// </summary>
        public List<Obj_SA_RecursoNoRem> ObtenerInstitucionesTR(int i_Pk_PuenteAgro)
        {
            try
            {

               return new List<Obj_SA_RecursoNoRem>((from t in Table<Obj_SA_RecursoNoRem>()
                                                       where t.i_Fk_PuenteAgro == i_Pk_PuenteAgro &&
                                                       t.b_Tramita == true
                                                       select t).ToList());

            }
            catch (Exception ex)
            {
                string strMensaje = ex.Message;
                return new List<Obj_SA_RecursoNoRem>();
            }
        }

        /// <summary>
        /// The filter is on i_Fk_PuenteAgro, like every other lookup in this class.
        /// </summary>
        public List<Obj_SA_RegActPro> ObtenerRegActProd(int i_Pk_PuenteAgro)
        {
            try
            {
                return new List<Obj_SA_RegActPro>((from t in Table<Obj_SA_RegActPro>()
                                                             where t.i_Fk_PuenteAgro == i_Pk_PuenteAgro
                                                             select t).ToList());

            }
            catch (Exception ex)
            {
                string strMensaje = ex.Message;
                return new List<Obj_SA_RegActPro>();
            }
        }

        /// <summary>
        /// Returns the situation rows for the given key, or an empty list on failure.
        /// </summary>
        public List<Obj_SA_Situaciones> ObtenerSituaciones(int i_Pk_PuenteAgro)
        {
            try
            {
                return new List<Obj_SA_Situaciones>((from t in Table<Obj_SA_Situaciones>()
                                                   where t.i_Fk_PuenteAgro == i_Pk_PuenteAgro
                                                   select t).ToList());

            }
            catch (Exception ex)
            {
                string strMensaje = ex.Message;
                return new List<Obj_SA_Situaciones>();
            }
        }

        /// <summary>
        /// Returns the organization-type rows for the given key. A query failure gives an empty
        /// list.
        /// </summary>
        public List<Obj_SA_TipoOrganizacion> ObtenerTipoOrganizacion(int i_Pk_PuenteAgro)
        {
            try
            {
                return new List<Obj_SA_TipoOrganizacion>((from t in Table<Obj_SA_TipoOrganizacion>()
                                                    where t.i_Fk_PuenteAgro == i_Pk_PuenteAgro
                                                    select t).ToList());

            }
            catch (Exception ex)
            {
                string strMensaje = ex.Message;
                return new List<Obj_SA_TipoOrganizacion>();
            }
        }
        #endregion SERVICIOS APOYO

    }
}
