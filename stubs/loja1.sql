-- Dados de exemplo da loja 1 (este aplicativo, NUM_LOJA_LOCAL 1), carregados pelo tds_server.py
-- depois de src/Sql/Esquema.sql. Os textos criptografados foram gerados por BeltavikHelper.Cripto.

-- A loja 2, com a URL ainda em texto puro: a primeira partida do aplicativo a criptografa.
INSERT INTO Historico..ConexaoReplicacao (IdLoja, UrlConexao, IsIntegracao)
VALUES (2, 'Data Source=127.0.0.1,14332;Initial Catalog=Historico;User ID=sa;Password=stub', 0);

-- Usuário gerente, senha 1234.
INSERT INTO Historico..UsuarioSync (Login, Senha, IdLoja) VALUES ('gerente', 'F7JpdhzGjdVNmbNHdfq6Dw==', 1);

-- Comandos desta loja ainda na fila da loja 2:
-- UPDATE DETNEW..PRODESTOQUE SET QUANTIDADE = 10 WHERE CODPRODUTO = 1001 AND CODEMPRESA = 1 AND LOTE = 'L1';
-- UPDATE DETNEW..PRODESTOQUE SET QUANTIDADE = 5 WHERE CODPRODUTO = 1002 AND CODEMPRESA = 1 AND LOTE = 'L2';
INSERT INTO Historico..ComandoReplicacao (IdLoja, ScriptSql, GuidReplicacao) VALUES
(2, 'Tv+jVZuDKOOCtS44FaxnFpWLgcprTz7xaJHt5joyeMKgZEyh9BOaNNdeiydK3x4XzEXy/YntqskoZiqJCGyADxC/ltByvVGGPLLx6rAHlrJlHTJ9GtsG9H8q2fpz4w/I2Ml/q0q+9BdUzzm8iDm1yg==', '5f0c8a52-1d6e-4c1b-9b7a-0a1e6f3d2c01'),
(2, 'Tv+jVZuDKOOCtS44FaxnFpWLgcprTz7xaJHt5joyeMLTZY6NOOvpK2VSIzyMG1KcjCqpYlMEi4s5UZN5pKZq37aa/mzqaP4AWmAoCAE/ikUsYdYfx/wP8BcLX+HkVm7pMqg4oWVnU4/xKbigwo/3BA==', '5f0c8a52-1d6e-4c1b-9b7a-0a1e6f3d2c02');

-- Produtos: 1001 e 1002 comuns, 1003 e 1004 controlados.
INSERT INTO DETNEW..Produto (CodProduto, MedControlado) VALUES (1001, 'N'), (1002, 'N'), (1003, 'S'), (1004, 'S');

-- Estoque da loja 1 por lote, e o da loja 2 como a loja 1 o conhece.
INSERT INTO DETNEW..ProdEstoque (CodProduto, CodEmpresa, Lote, Quantidade) VALUES
(1001, 1, 'L1', 10), (1002, 1, 'L2', 5), (1003, 1, 'A1', 4), (1003, 1, 'A2', 2), (1004, 1, 'B1', 3),
(1001, 2, 'L1', 8);

-- SNGPC: o controlado 1003 soma 3 + 7; o 1004 não tem linha e vai a 0.
INSERT INTO SNGPC..Prod_Estoque (Loja_Est, CodProd_Est, Quantidade_Est) VALUES (1, 1003, 3), (1, 1003, 7);
