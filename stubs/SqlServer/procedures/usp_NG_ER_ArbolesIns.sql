-- Stands in for SIDNEA's usp_NG_ER_ArbolesIns: one measured pasture tree of an MRV removal estimate; returns the new id.
INSERT INTO NG_ER_Arboles (i_Fk_EstimacionRemocion, vc_Placa, d_Altura, i_DAP) VALUES (@i_Fk_EstimacionRemocion, @vc_Placa, @d_Altura, @i_DAP);
SELECT last_insert_rowid() AS i_Pk_ER_Arbol;
