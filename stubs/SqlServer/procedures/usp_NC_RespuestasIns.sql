-- Stands in for SIDNEA's usp_NC_RespuestasIns: one answer of a CaldaNex coffee profile; returns the new id.
INSERT INTO NC_Respuestas (i_Fk_NC_PerfilProductor, i_Fk_HGE_Pregunta, i_FK_HGE_TipoRespuesta, vc_Respuesta)
VALUES (@i_Fk_NC_PerfilProductor, @i_Fk_HGE_Pregunta, @i_FK_HGE_TipoRespuesta, @vc_Respuesta);
SELECT last_insert_rowid() AS i_Pk_NC_Respuesta;
