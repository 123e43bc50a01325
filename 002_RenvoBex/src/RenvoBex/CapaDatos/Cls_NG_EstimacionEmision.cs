/*
 * Holds two kinds of emission-estimate data for an initial-data record in local SQLite. The first
 * is a single emission row with livestock, feed, fuel, water and people figures, and the second is
 * any number of fertilizer rows. The constructor creates only the emission table, so the
 * fertilizer methods work only where NG_EstimacionFetilizante already exists in the same file.
 * Both inserts derive a key from the current maximum plus one. For fertilizers, the intended order
 * is to call NG_EstimacionFetilizanteDel for the record, then insert each new fertilizer one call
 * at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using RenvoBex.CapaEntidad;

namespace RenvoBex.CapaDatos
{
    public class Cls_NG_EstimacionEmision : SQLiteConnection
    {
        public Cls_NG_EstimacionEmision(string path) : base(path)
        {
            CrearTablas();
        }

        private void CrearTablas()
        {
            CreateTable<Obj_NG_EstimacionEmision>();
        }

        public int NG_EstimacionEmisionIns(Obj_NG_EstimacionEmision obj_NG)
        {
            try
            {
                // Computes the intended key from the largest stored one, so 9 gives 10, or 1 for
                // an empty table.
                List<Obj_NG_EstimacionEmision> r = Query<Obj_NG_EstimacionEmision>("select * from NG_EstimacionEmision where i_Pk_EstimacionEmision = (select max(i_Pk_EstimacionEmision) from NG_EstimacionEmision)");

                if (r.Count > 0)
                {
                    obj_NG.i_Pk_EstimacionEmision = r[0].i_Pk_EstimacionEmision + 1;
                }
                else
                {
                    obj_NG.i_Pk_EstimacionEmision = 1;
                }

                // The column list has no key column, so the key the row receives is decided by the
                // table; the check below compares it with the computed one.
                string strCom = "insert into NG_EstimacionEmision (i_FK_DatosInicial, i_VLP_Peso, i_VLP_Produccion, i_VLP_Cantidad, i_Fk_CP_Especie, i_CP_EspecieOtra, i_CP_FND, i_CP_DIgestibilidad, i_CF_Diesel, i_CF_Regular, i_CF_LP, i_AL_LitrosDia, i_Caballos, i_AR_Habitan, i_AR_Trabajan)  ";
                strCom += "values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";

                Execute(strCom, obj_NG.i_FK_DatosInicial, obj_NG.i_VLP_Peso, obj_NG.i_VLP_Produccion, obj_NG.i_VLP_Cantidad, obj_NG.i_Fk_CP_Especie, obj_NG.i_CP_EspecieOtra, obj_NG.i_CP_FND, obj_NG.i_CP_DIgestibilidad, obj_NG.i_CF_Diesel, obj_NG.i_CF_Regular, obj_NG.i_CF_LP, obj_NG.i_AL_LitrosDia, obj_NG.i_Caballos, obj_NG.i_AR_Habitan, obj_NG.i_AR_Trabajan);

                // Re-reads the row with the largest key after the insert. The computed key is
                // returned only when it equals that stored maximum: a computed 10 with a stored
                // maximum of 10 returns 10, and any mismatch returns 0.
                r = Query<Obj_NG_EstimacionEmision>("select * from NG_EstimacionEmision where i_Pk_EstimacionEmision = (select max(i_Pk_EstimacionEmision) from NG_EstimacionEmision)");

                if (obj_NG.i_Pk_EstimacionEmision == r[0].i_Pk_EstimacionEmision)
                {
                    return obj_NG.i_Pk_EstimacionEmision;
                }
                else
                {
                    return 0;
                }

            }
            catch (Exception)
            {
                // Any failure in the read, the insert or the check returns 0, a value no generated
                // key takes.
                return 0;
            }
        }

        public Obj_NG_EstimacionEmision NG_EstimacionEmisionNG(int iPk_NG)
        {
            try
            {
                // First throws when the record has no emission row. The catch then returns a fresh
                // default-valued object, so callers never receive null.
                return Table<Obj_NG_EstimacionEmision>().Where(t => t.i_FK_DatosInicial == iPk_NG).First();              
            }
            catch
            {
                return new Obj_NG_EstimacionEmision();
            }
        }

        public Boolean NG_EstimacionEmisionUpd(Obj_NG_EstimacionEmision obj_NG)
        {
            try
            {
                string strCon = "Update NG_EstimacionEmision set i_FK_DatosInicial = ?, i_VLP_Peso = ?, i_VLP_Produccion = ?, i_VLP_Cantidad = ?, i_Fk_CP_Especie = ?, i_CP_EspecieOtra = ?, i_CP_FND = ?, i_CP_DIgestibilidad = ?, i_CF_Diesel = ?, i_CF_Regular = ?, i_CF_LP = ?, i_AL_LitrosDia = ?, i_Caballos = ?, i_AR_Habitan = ?, i_AR_Trabajan = ?  ";
                strCon += " where i_Pk_EstimacionEmision = ? ";
                // Every data column, including i_FK_DatosInicial, is overwritten. The row is
                // chosen by i_Pk_EstimacionEmision, so obj_NG must carry that key from an earlier
                // insert or select.
                Execute(strCon, obj_NG.i_FK_DatosInicial, obj_NG.i_VLP_Peso, obj_NG.i_VLP_Produccion, obj_NG.i_VLP_Cantidad, obj_NG.i_Fk_CP_Especie, obj_NG.i_CP_EspecieOtra, obj_NG.i_CP_FND, obj_NG.i_CP_DIgestibilidad, obj_NG.i_CF_Diesel, obj_NG.i_CF_Regular, obj_NG.i_CF_LP, obj_NG.i_AL_LitrosDia, obj_NG.i_Caballos, obj_NG.i_AR_Habitan, obj_NG.i_AR_Trabajan, obj_NG.i_Pk_EstimacionEmision);
                // True whenever no exception occurs, whether or not a row matched.
                return true;

            }
            catch (Exception)
            {
                return false;
            }
        }

        /*------------------- ESTIMACION DE FERTILIZANTE -------------------*/

        public Int32 NG_EstimacionFetilizanteIns(Obj_NG_EstimacionFetilizante obj_EF)
        {
            try
            {
                // Fertilizer keys follow the same rule: a largest i_Pk_EF of 3 gives 4, and none
                // gives 1.
                List<Obj_NG_EstimacionFetilizante> r = Query<Obj_NG_EstimacionFetilizante>("select * from NG_EstimacionFetilizante where i_Pk_EF = (select max(i_Pk_EF) from NG_EstimacionFetilizante)");

                if (r.Count > 0)
                {
                    obj_EF.i_Pk_EF = r[0].i_Pk_EF + 1;
                }
                else
                {
                    obj_EF.i_Pk_EF = 1;
                }

                string strCom = "insert into NG_EstimacionFetilizante (i_Pk_EF, i_Fk_DatosInicial, i_Fk_Fertilizante, i_PorcentajeNitrogeno, i_Cantidad) values (?, ?, ?, ?, ?) ";

                Execute(strCom, obj_EF.i_Pk_EF, obj_EF.i_Fk_DatosInicial, obj_EF.i_Fk_Fertilizante, obj_EF.i_PorcentajeNitrogeno, obj_EF.i_Cantidad);

                // The key is also left in obj_EF, so the caller's object matches the stored row.
                return obj_EF.i_Pk_EF;

            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Eliminar los fertilizantes antes de insertarlos
        /// </summary>
        public bool NG_EstimacionFetilizanteDel(int i_Fk_DatosInicial)
        {
            try
            {
                // Deletes every fertilizer row of the record. The count of removed rows is
                // discarded, so zero matches still returns true.
                Execute("delete from NG_EstimacionFetilizante where i_Fk_DatosInicial = ? ", i_Fk_DatosInicial);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public List<Obj_NG_EstimacionFetilizante> NG_EstimacionFetilizanteNG(int iPk_NG)
        {
            try
            {
                // Returns all fertilizers of one record, or an empty list when there are none or
                // on error.
                return Table<Obj_NG_EstimacionFetilizante>().Where(t => t.i_Fk_DatosInicial == iPk_NG).ToList();
            }
            catch
            {
                return new List<Obj_NG_EstimacionFetilizante>();
            }
        }

    }
}
