-- Stands in for SIDNEA's usp_PS_TM_RespuestasIns: one answer of a TuModelo diagnostic; returns the new id.
INSERT INTO PS_TM_Respuestas (i_Fk_PS_Diagnostico, i_Fk_HGE_Pregunta, i_FK_HGE_TipoRespuesta, vc_Respuesta)
VALUES (@i_Pk_PS_Diagnostico, @i_Fk_HGE_Pregunta, @i_FK_HGE_TipoRespuesta, @vc_Respuesta);
SELECT last_insert_rowid() AS i_Pk_PS_Respuesta;
