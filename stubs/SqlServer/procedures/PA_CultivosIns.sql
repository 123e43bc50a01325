-- Stands in for ws_SIsQUARITEC.PA_CultivosIns: a crop of a Puente Agro farm; returns the new id.
INSERT INTO PA_AP_Cultivos (i_Fk_DatosFinca, i_Fk_Rubro, f_Area, f_ProCantidad, i_Fk_UnidadMedida, i_Fk_Periodo, i_Fk_Destino, i_Fk_Canal)
VALUES (@i_Fk_DatosFinca, @i_Fk_Rubro, @f_Area, @f_ProCantidad, @i_Fk_UnidadMedida, @i_Fk_Periodo, @i_Fk_Destino, @i_Fk_Canal);
SELECT last_insert_rowid() AS i_Pk_Cultivo;
