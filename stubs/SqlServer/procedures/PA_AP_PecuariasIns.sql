-- Stands in for ws_SIsQUARITEC.PA_AP_PecuariasIns: a livestock activity of a Puente Agro farm; returns the new id.
INSERT INTO PA_AP_Pecuarias (i_Fk_DatosFinca, i_Macho, i_Hembra, i_Fk_UnidadPecuaria, i_Fk_Proposito, i_Fk_Destino, i_Fk_Canal)
VALUES (@i_Fk_DatosFinca, @i_Macho, @i_Hembra, @i_Fk_UnidadPecuaria, @i_Fk_Proposito, @i_Fk_Destino, @i_Fk_Canal);
SELECT last_insert_rowid() AS i_Pk_Pecuaria;
