/*
 * Reads and updates farm rows of PA_DATOSFINCA, each tied to a PuenteAgro record through
 * i_Fk_PuenteAgro. This class inserts no rows. Its updates fill the location, characteristic and
 * activity columns of a row that must already exist, matched by i_PK_DatosFinca. Each update
 * returns the rows changed, so 0 means no matching row or, in the guarded methods, an error. The
 * two reads and PA_DatosFincaUpdAct let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvoBex.CapaEntidad;
using SQLite;
using Xamarin.Forms;

namespace RenvoBex.CapaDatos
{
    public class Cls_PA_Fincas : SQLiteConnection
    {
        public Cls_PA_Fincas(string path) : base(path)
        {
            CrearTablas();
        }

        void CrearTablas()
        {
            CreateTable<Obj_PA_Fincas>();
        }

        /// <summary>
        /// Despite the name, this is an UPDATE that sets i_Fk_RPF_Finca, coordinates, altitude,
        /// district and address on an existing farm row. It returns 0 if no row has that key or an
        /// error occurs.
        /// </summary>
        public int PA_FincasInsLocalizacion(Obj_PA_Fincas objF)
        {
            try
            {
                string strUpd = "UPDATE PA_DATOSFINCA SET i_Fk_RPF_Finca = ?, d_Latitud = ?, d_Longitud = ?, i_Altitud = ?, i_Distrito = ?, ";
                strUpd = strUpd + "vc_Direccion = ? where i_PK_DatosFinca = ? ";

                return Execute(strUpd, new object[] { objF.i_Fk_RPF_Finca, objF.d_Latitud, objF.d_Longitud, objF.i_Altitud, objF.i_Distrito,
                                                      objF.vc_Direccion, objF.i_PK_DatosFinca });

            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns every farm of one PuenteAgro record; unlike the activity reads, errors are not
        /// caught here.
        /// </summary>
        public List<Obj_PA_Fincas> ObtenerFincasPA(int iPk_PA_PuenteAgro)
        {
            return this.Table<Obj_PA_Fincas>().Where(t => t.i_Fk_PuenteAgro == iPk_PA_PuenteAgro).ToList();
        }

        /// <summary>
        /// Unfiltered overload that returns all farms in the table.
        /// </summary>
        public List<Obj_PA_Fincas> ObtenerFincasPA()
        {
            return this.Table<Obj_PA_Fincas>().ToList();
        }

        public int PA_DatosFincaUpdCar(Obj_PA_Fincas obj_F)
        {
            int iRes;
            string strlRubro;
            try
            {
                // A zero rubro is written as SQL null. Any other value is placed directly into the
                // statement text, so 12 yields " i_Fk_RubroPrincipal = 12 ". That is why the value
                // array has no entry for this column.
                if (obj_F.i_Fk_RubroPrincipal == 0)
                    strlRubro = " i_Fk_RubroPrincipal = null ";
                else
                    strlRubro = " i_Fk_RubroPrincipal = " + obj_F.i_Fk_RubroPrincipal;
                string strUpd = "UPDATE PA_DATOSFINCA SET i_Fk_Tenencua = ?, f_Extesion = ?, f_Cultivos = ?, f_Pastos = ?, f_Bosques = ?, f_Otras = ?, b_ProduceTerreno = ?, ";
                strUpd = strUpd + " b_Asalariado = ?, b_CuentaPropia = ?, b_LimitacionFisica = ?, b_FaltaRecusos = ?, b_Otro = ?, vc_OtroCual = ?, ";
                strUpd = strUpd + " b_IniciarProyecto = ?, vc_Proyecto = ?, b_ActividadFortalecer = ?, vc_ActividadFortalecer = ?, b_ActividadAdicional = ?, ";
                strUpd = strUpd + " vc_ActividadAdicional = ?, " + strlRubro + " WHERE(i_PK_DatosFinca = ?) ";

                // Twenty values: nineteen SET placeholders plus the key for the WHERE, in the same
                // order as in the text.
                iRes = Execute(strUpd, new object[] { obj_F.i_Fk_Tenencua, obj_F.f_Extesion, obj_F.f_Cultivos, obj_F.f_Pastos,
                                                      obj_F.f_Bosques,  obj_F.f_Otras, obj_F.b_ProduceTerreno,
                                                      obj_F.b_Asalariado, obj_F.b_CuentaPropia, obj_F.b_LimitacionFisica, obj_F.b_FaltaRecusos, obj_F.b_Otro, obj_F.vc_OtroCual,
                                                      obj_F.b_IniciarProyecto, obj_F.vc_Proyecto, obj_F.b_ActividadFortalecer, obj_F.vc_ActividadFortalecer,
                                                      obj_F.b_ActividadAdicional, obj_F.vc_ActividadAdicional,
                                                      obj_F.i_PK_DatosFinca, 
                });
            }
            catch (Exception ex)
            {
                // Errors are printed and turned into 0, the same value as an update that matched
                // no farm.
                System.Console.WriteLine(ex.Message);
                iRes = 0;
            }
            return iRes;
        }

        /// <summary>
        /// Writes the columns from i_Fk_YearProducir through i_MujerT; there is no try here, so a
        /// failure throws to the caller.
        /// </summary>
        public int PA_DatosFincaUpdAct(Obj_PA_Fincas objF)
        {
            // The named @ parameters are bound from the array by position, so the values must
            // follow the order in which the names first appear.
            string strUpd = "UPDATE PA_DATOSFINCA SET i_Fk_YearProducir = @i_Fk_YearProducir, i_Fk_MensualGastos = @i_Fk_MensualGastos, i_Pk_MensualVentas = @i_Pk_MensualVentas, ";
            strUpd += "b_Contratan = @b_Contratan, i_HombreP = @i_HombreP, i_MujerP = @i_MujerP, i_HombreT = @i_HombreT, i_MujerT = @i_MujerT ";
            strUpd += "WHERE(i_PK_DatosFinca = @i_PK_DatosFinca) ";
            return Execute(strUpd, new object[] { objF.i_Fk_YearProducir, objF.i_Fk_MensualGastos, objF.i_Pk_MensualVentas,
                                                  objF.b_Contratan, objF.i_HombreP, objF.i_MujerP, objF.i_HombreT, objF.i_MujerT,
                                                  objF.i_PK_DatosFinca });
        }
    }
}
