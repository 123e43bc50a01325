/*
 * Keeps a farm's productive activities in the local SQLite database, split into five kinds: crops,
 * livestock, aquaculture, beekeeping and agro-industry. Each kind has the same three calls. A read
 * filters a view type by farm key. An insert picks the next key itself and writes the row with a
 * positional INSERT. A delete removes a row by key. The class is itself the connection, so every
 * call works on the one database opened by the constructor. Reads turn errors into an empty list,
 * while inserts and deletes turn them into a return of 0, so 0 means either failure or no row
 * touched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvoBex.CapaEntidad;
using SQLite;
using Xamarin.Forms;

namespace RenvoBex.CapaDatos
{
    /// <summary>
    /// Inherits SQLiteConnection rather than holding one, so each method below runs on this
    /// instance's open database, and callers dispose it like any other connection.
    /// </summary>
    public class Cls_PA_Actividades : SQLiteConnection
    {
        /// <summary>
        /// path is the database file passed to the base connection; table creation runs right after
        /// opening, before any method can query.
        /// </summary>
        public Cls_PA_Actividades(string path) : base(path)
        {
            CrearTablas();
        }

        /// <summary>
        /// Only the crop entity and crop view types are registered here; CreateTable creates a
        /// table only if it does not already exist, so running it on every open keeps existing
        /// rows.
        /// </summary>
        void CrearTablas()
        {
            CreateTable<Obj_Cultivo>();
            CreateTable<Obj_VWCultivo>();
        }

        #region cultivos
        /// <summary>
        /// Returns the crop view rows of one farm; the library turns the Where into SQL, so the
        /// filter runs in the database, not in memory.
        /// </summary>
        public List<Obj_VWCultivo> ObtenerCultivoVWPA(int iPk_DatosFinca)
        {
            try
            {
               return this.Table<Obj_VWCultivo>().Where(t => t.i_Fk_DatosFinca == iPk_DatosFinca).ToList();
            }
            catch (Exception ex)
            {
                // The message is captured but not used further, so any failure reaches the caller
                // only as an empty list, which looks the same as a farm with no crops.
                var x = ex.Message;
                return new List<Obj_VWCultivo>();
            }
        }

        /// <summary>
        /// Writes one crop row and returns the rows affected by the INSERT: 1 on success, 0 when
        /// anything throws. The chosen key is also written back into objC so the caller can read
        /// it, and it is set even if the INSERT then fails.
        /// </summary>
        public int PA_AP_CultivosIns(Obj_Cultivo objC)
        {
            try
            {
                // The next key is the current maximum plus one: the subquery finds the highest
                // i_Pk_AP_Cultivos and the outer select fetches that row. With keys 3, 7 and 5
                // present the new key is 8; an empty table gives 1.
                var lpk = Query<Obj_Cultivo>("select * from PA_AP_Cultivos where i_Pk_AP_Cultivos = (select max(i_Pk_AP_Cultivos) from PA_AP_Cultivos)", new string[] { });
                if (lpk.Count > 0)
                    objC.i_Pk_AP_Cultivos = lpk[0].i_Pk_AP_Cultivos + 1;
                else
                    objC.i_Pk_AP_Cultivos = 1;

                // Nine columns and nine placeholders; the object array below must list the values
                // in exactly this column order, because binding is by position.
                string strIns = "INSERT INTO PA_AP_Cultivos (i_Pk_AP_Cultivos, i_Fk_DatosFinca, i_Fk_Rubro, f_Area, f_ProCantidad, i_Fk_UnidadMedida, ";
                strIns = strIns + "i_Fk_Periodo, i_Fk_Destino, i_Fk_Canal) ";
                strIns = strIns + "VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?)";
                return Execute(strIns, new object[] { objC.i_Pk_AP_Cultivos, objC.i_Fk_DatosFinca, objC.i_Fk_Rubro,
                                                      objC.f_Area, objC.f_ProCantidad, objC.i_Fk_UnidadMedida,
                                                      objC.i_Fk_Periodo, objC.i_Fk_Destino, objC.i_Fk_Canal
                });
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Deletes by key and returns the number of rows removed, so 0 means either no such key or
        /// an error, which is only written to the console.
        /// </summary>
        public int PA_AP_CultivosDel(int i_Pk_AP_Cultivos)
        {
            try
            {
                return Execute("delete from PA_AP_Cultivos where i_Pk_AP_Cultivos = ? ",
                                                 new object[] { i_Pk_AP_Cultivos });

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 0;
            }
        }
        #endregion

        #region pecuarios
        /// <summary>
        /// Livestock counterpart of the crop read: the same farm filter and the same empty list on
        /// error.
        /// </summary>
        public List<Obj_VWPecuario> ObtenerPecuarioVWPA(int iPk_DatosFinca)
        {
            try
            {
                return this.Table<Obj_VWPecuario>().Where(t => t.i_Fk_DatosFinca == iPk_DatosFinca).ToList();
            }
            catch (Exception ex)
            {
                var x = ex.Message;
                return new List<Obj_VWPecuario>();
            }
        }

        /// <summary>
        /// Livestock insert with eight columns and eight positional values; the return is the
        /// INSERT's row count, or 0 on error.
        /// </summary>
        public int PA_AP_PecuarioIns(Obj_Pecuario objPE)
        {
            try
            {
                // Same max-plus-one keying as for crops, applied to PA_AP_Pecuarias. The method
                // result is the row count, not this key, which the caller finds afterwards in
                // objPE.i_PK_AP_Pecuarias.
                var lpk = Query<Obj_Pecuario>("select * from PA_AP_Pecuarias where i_PK_AP_Pecuarias = (select max(i_PK_AP_Pecuarias) from PA_AP_Pecuarias)", new string[] { });
                if (lpk.Count > 0)
                    objPE.i_PK_AP_Pecuarias = lpk[0].i_PK_AP_Pecuarias + 1;
                else
                    objPE.i_PK_AP_Pecuarias = 1;

                string strIns = "INSERT INTO PA_AP_Pecuarias (i_PK_AP_Pecuarias, i_Fk_DatosFinca, i_Macho, i_Hembra, i_Fk_UnidadPecuaria, i_FK_Proposito, ";
                strIns = strIns + "i_Fk_Destino, i_Fk_Canal) ";
                strIns = strIns + "VALUES(?, ?, ?, ?, ?, ?, ?, ?)";
                return Execute(strIns, new object[] { objPE.i_PK_AP_Pecuarias, objPE.i_Fk_DatosFinca, objPE.i_Macho,
                                                      objPE.i_Hembra, objPE.i_Fk_UnidadPecuaria, objPE.i_FK_Proposito,
                                                      objPE.i_Fk_Destino, objPE.i_Fk_Canal
                });
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns rows deleted; a key that is not present gives 0, just as an error does.
        /// </summary>
        public int PA_AP_PecuarioDel(int i_PK_AP_Pecuarias)
        {
            try
            {
                return Execute("delete from PA_AP_Pecuarias where i_PK_AP_Pecuarias = ? ",
                                                 new object[] { i_PK_AP_Pecuarias });

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 0;
            }
        }
        #endregion

        #region acuicolas
        /// <summary>
        /// Aquaculture rows of one farm from the Obj_VWAcuicola view type, or an empty list on any
        /// error.
        /// </summary>
        public List<Obj_VWAcuicola> ObtenerAcuicolaVWPA(int iPk_DatosFinca)
        {
            try
            {
                return this.Table<Obj_VWAcuicola>().Where(t => t.i_Fk_DatosFinca == iPk_DatosFinca).ToList();
            }
            catch (Exception ex)
            {
                var x = ex.Message;
                return new List<Obj_VWAcuicola>();
            }
        }

        /// <summary>
        /// Returns the INSERT's row count; the new key is left in objAC.i_Pk_AP_Acuicolas.
        /// </summary>
        public int PA_AP_AcuicolasIns(Obj_Acuicola objAC)
        {
            try
            {
                // Highest existing key plus one, or 1 on an empty table; for a highest key of 12
                // the row gets 13.
                var lpk = Query<Obj_Acuicola>("select * from PA_AP_Acuicolas where i_Pk_AP_Acuicolas = (select max(i_Pk_AP_Acuicolas) from PA_AP_Acuicolas)", new string[] { });
                if (lpk.Count > 0)
                    objAC.i_Pk_AP_Acuicolas = lpk[0].i_Pk_AP_Acuicolas + 1;
                else
                    objAC.i_Pk_AP_Acuicolas = 1;

                // i_Fk_Especie takes the place the rubro key has for crops, and f_Cantidad
                // replaces the area and quantity pair, so there are eight columns instead of nine.
                string strIns = "INSERT INTO PA_AP_Acuicolas (i_Pk_AP_Acuicolas, i_Fk_DatosFinca, i_Fk_Especie, ";
                strIns = strIns + "f_Cantidad, i_Fk_UnidadMedida, i_Fk_Periodo, i_Fk_Destino, i_Fk_Canal) ";
                strIns = strIns + "VALUES(?, ?, ?, ?, ?, ?, ?, ?)";
                return Execute(strIns, new object[] { objAC.i_Pk_AP_Acuicolas, objAC.i_Fk_DatosFinca, objAC.i_Fk_Especie,
                                                      objAC.f_Cantidad, objAC.i_Fk_UnidadMedida, objAC.i_Fk_Periodo,
                                                      objAC.i_Fk_Destino, objAC.i_Fk_Canal
                });
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Deletes one aquaculture row by key; errors are printed to the console and reported as 0.
        /// </summary>
        public int PA_AP_AcuicolasDel(int i_Pk_AP_Acuicolas)
        {
            try
            {
                return Execute("delete from PA_AP_Acuicolas where i_Pk_AP_Acuicolas = ? ",
                                                 new object[] { i_Pk_AP_Acuicolas });

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 0;
            }
        }
        #endregion

        #region apicolas
        /// <summary>
        /// Beekeeping rows of one farm, filtered in SQL on i_Fk_DatosFinca; empty list on error.
        /// </summary>
        public List<Obj_VWApicola> ObtenerApicolaVWPA(int iPk_DatosFinca)
        {
            try
            {
                return this.Table<Obj_VWApicola>().Where(t => t.i_Fk_DatosFinca == iPk_DatosFinca).ToList();
            }
            catch (Exception ex)
            {
                var x = ex.Message;
                return new List<Obj_VWApicola>();
            }
        }

        /// <summary>
        /// Beekeeping insert; the key is assigned into objAC before the INSERT and the row count is
        /// returned.
        /// </summary>
        public int PA_AP_ApicolasIns(Obj_Apicola objAC)
        {
            try
            {
                // Same max-plus-one rule over i_Pk_AP_Apicolas.
                var lpk = Query<Obj_Apicola>("select * from PA_AP_Apicolas where i_Pk_AP_Apicolas = (select max(i_Pk_AP_Apicolas) from PA_AP_Apicolas)", new string[] { });
                if (lpk.Count > 0)
                    objAC.i_Pk_AP_Apicolas = lpk[0].i_Pk_AP_Apicolas + 1;
                else
                    objAC.i_Pk_AP_Apicolas = 1;

                // The i_FK_ProductoApicola column receives the object's i_Fk_ProductoApicola
                // property; position in the value array, not the name, links the two.
                string strIns = "INSERT INTO PA_AP_Apicolas (i_Pk_AP_Apicolas, i_Fk_DatosFinca, i_FK_ProductoApicola, ";
                strIns = strIns + "f_Cantidad, i_Fk_UnidadMedida, i_Fk_Periodo, i_Fk_Destino, i_Fk_Canal) ";
                strIns = strIns + "VALUES(?, ?, ?, ?, ?, ?, ?, ?)";
                return Execute(strIns, new object[] { objAC.i_Pk_AP_Apicolas, objAC.i_Fk_DatosFinca, objAC.i_Fk_ProductoApicola,
                                                      objAC.f_Cantidad, objAC.i_Fk_UnidadMedida, objAC.i_Fk_Periodo,
                                                      objAC.i_Fk_Destino, objAC.i_Fk_Canal
                });
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns rows deleted, 0 for an unknown key or an error.
        /// </summary>
        public int PA_AP_ApicolasDel(int i_Pk_AP_Apicolas)
        {
            try
            {
                return Execute("delete from PA_AP_Apicolas where i_Pk_AP_Apicolas = ? ",
                                                 new object[] { i_Pk_AP_Apicolas });

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 0;
            }
        }
        #endregion

        #region Agroindustriales
        /// <summary>
        /// Agro-industrial rows of one farm, or an empty list on error.
        /// </summary>
        public List<Obj_VWAgroIndustrial> ObtenerAgroIndustrialVWPA(int iPk_DatosFinca)
        {
            try
            {
                return this.Table<Obj_VWAgroIndustrial>().Where(t => t.i_Fk_DatosFinca == iPk_DatosFinca).ToList();
            }
            catch (Exception ex)
            {
                var x = ex.Message;
                return new List<Obj_VWAgroIndustrial>();
            }
        }

        /// <summary>
        /// Agro-industrial insert; returns the INSERT's row count and leaves the new key in objAC.
        /// </summary>
        public int PA_AP_AgroIndustrialIns(Obj_AgroIndustrial objAC)
        {
            try
            {
                // The key comes from the PA_AP_Agroindustrial table by the same max-plus-one rule,
                // starting at 1 when the table is empty.
                var lpk = Query<Obj_AgroIndustrial>("select * from PA_AP_Agroindustrial where i_Pk_AP_AgroIndustrial = (select max(i_Pk_AP_AgroIndustrial) from PA_AP_Agroindustrial)", new string[] { });
                if (lpk.Count > 0)
                    objAC.i_Pk_AP_AgroIndustrial = lpk[0].i_Pk_AP_AgroIndustrial + 1;
                else
                    objAC.i_Pk_AP_AgroIndustrial = 1;

                // vc_Producto stands third, where the other activity inserts bind a key or count;
                // eight columns match the eight values below.
                string strIns = "INSERT INTO PA_AP_Agroindustrial (i_Pk_AP_AgroIndustrial, i_Fk_DatosFinca, vc_Producto, ";
                strIns = strIns + "f_Cantidad, i_Fk_UnidadMedida, i_Fk_Periodo, i_Fk_Destino, i_Fk_Canal) ";
                strIns = strIns + "VALUES(?, ?, ?, ?, ?, ?, ?, ?)";
                return Execute(strIns, new object[] { objAC.i_Pk_AP_AgroIndustrial, objAC.i_Fk_DatosFinca, objAC.vc_Producto,
                                                      objAC.f_Cantidad, objAC.i_Fk_UnidadMedida, objAC.i_Fk_Periodo,
                                                      objAC.i_Fk_Destino, objAC.i_Fk_Canal
                });
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Last delete of the set; it behaves like the others and returns the rows removed or 0.
        /// </summary>
        public int PA_AP_AgroIndustrialDel(int i_Pk_AP_AgroIndustrial)
        {
            try
            {
                return Execute("delete from PA_AP_Agroindustrial where i_Pk_AP_AgroIndustrial = ? ",
                                                 new object[] { i_Pk_AP_AgroIndustrial });

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 0;
            }
        }
        #endregion
    }
}
