-- Dados de exemplo da loja 2, carregados pelo tds_server.py depois de src/Sql/Esquema.sql: a fila
-- de comandos da loja 2 para as outras lojas. Os textos foram gerados por BeltavikHelper.Cripto.
-- Indice 1, loja 1: UPDATE DETNEW..ProdEstoque SET Quantidade = 40 WHERE CodProduto = 1001 AND CodEmpresa = 2 AND Lote = 'L1';
-- Indice 2, loja 3: UPDATE DETNEW..ProdEstoque SET Quantidade = 99 WHERE CodEmpresa = 2;
-- Indice 3, loja 1: INSERT INTO DETNEW..ProdEstoque (CodProduto, CodEmpresa, Lote, Quantidade) VALUES (1002, 2, 'L7', 12);
-- Indice 4, loja 1: UPDATE DETNEW..ProdEstoque SET Quantidade = Quantidade + 5 WHERE CodProduto = 1002 AND CodEmpresa = 2 AND Lote = 'L7';
INSERT INTO Historico..ComandoReplicacao (IdLoja, ScriptSql, GuidReplicacao) VALUES
(1, 'Tv+jVZuDKOOCtS44FaxnFvY+U4bu5Jc8RIFhQ5OkkILS5zSXRPRWjB4gUtwsjUrjEH/WR2oMDNO9ENuFR0CNo7y8qFaN2Lap8IxaaMlX4AUdsplBmUNUa+X1GI24qhIOHYGNM2vZKv9uuXBuXNzsSg==', '7c2e9d41-3a5b-4f60-8e1d-2b4c6a8e0f01'),
(3, 'Tv+jVZuDKOOCtS44FaxnFvY+U4bu5Jc8RIFhQ5OkkIIUn9cd/j6m5Z9VGYp24eYIlfbHVB/mV3Pbcf8JHqG9a3anAPaV2xN3iORNGqDTvwo=', '7c2e9d41-3a5b-4f60-8e1d-2b4c6a8e0f02'),
(1, 'jR97NjFMQV2K9cG06NHCh75fvH/KswRxypi8xLeBCJq4kXp2KossOZ30k6ygR1sWQGvdW2oApjyZJCTVjT/vMW6+/HDxTHCN7Q26Dbb81cxA5TtxQYxdBTpYacgogeLxTzs3gReYGwr8Qcs3xHhETw==', '7c2e9d41-3a5b-4f60-8e1d-2b4c6a8e0f03'),
(1, 'Tv+jVZuDKOOCtS44FaxnFvY+U4bu5Jc8RIFhQ5OkkIKXHVkX4T/sXPAMhnjRMtyvFiiHpxmsiAICbMMJUyTiFBryKboY2cP0pm5Nu82XGDiPiI0pqExvrBxbA2UmFZJWDqaMNmwEdnSGrv7lrM/hjYdajp2OT/rHh0eMupC46l0=', '7c2e9d41-3a5b-4f60-8e1d-2b4c6a8e0f04');
