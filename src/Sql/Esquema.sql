-- Tabelas que o DalreBex lê e grava, com só as colunas que ele usa. Roda num SQL Server onde os
-- bancos Historico, DETNEW e SNGPC já existem. ComandoReplicacaoLocal é criada pelo próprio
-- aplicativo (Sync.ChecaTabelaComandoLocal).

-- Fila dos comandos desta loja para as outras lojas (IdLoja: a loja de destino).
CREATE TABLE Historico.dbo.ComandoReplicacao (
    IdLoja int NOT NULL,
    Indice bigint IDENTITY(1,1) NOT NULL,
    ScriptSql varchar(max) NULL,
    GuidReplicacao varchar(75) NOT NULL,
    Status int NOT NULL CONSTRAINT DF_ComandoReplicacao_Status DEFAULT (0)
);

-- As outras lojas e a string de conexão de cada uma (criptografada pelo aplicativo).
CREATE TABLE Historico.dbo.ConexaoReplicacao (
    IdLoja int NOT NULL,
    UrlConexao varchar(500) NOT NULL,
    IsIntegracao bit NOT NULL CONSTRAINT DF_ConexaoReplicacao_IsIntegracao DEFAULT (0),
    CONSTRAINT PK_ConexaoReplicacao PRIMARY KEY (IdLoja)
);

-- Usuários que podem parar e fechar o aplicativo (FrmLoginSync); a senha é gravada criptografada.
CREATE TABLE Historico.dbo.UsuarioSync (
    Login varchar(50) NOT NULL,
    Senha varchar(200) NOT NULL,
    IdLoja int NOT NULL,
    CONSTRAINT PK_UsuarioSync PRIMARY KEY (Login, IdLoja)
);

CREATE TABLE DETNEW.dbo.Produto (
    CodProduto int NOT NULL,
    MedControlado char(1) NOT NULL CONSTRAINT DF_Produto_MedControlado DEFAULT ('N'),
    CONSTRAINT PK_Produto PRIMARY KEY (CodProduto)
);

-- Estoque por produto, empresa (loja) e lote.
CREATE TABLE DETNEW.dbo.ProdEstoque (
    CodProduto int NOT NULL,
    CodEmpresa int NOT NULL,
    Lote varchar(30) NULL,
    Quantidade int NOT NULL CONSTRAINT DF_ProdEstoque_Quantidade DEFAULT (0)
);

-- Estoque dos medicamentos controlados, por loja.
CREATE TABLE SNGPC.dbo.Prod_Estoque (
    Loja_Est int NOT NULL,
    CodProd_Est int NOT NULL,
    Quantidade_Est int NOT NULL
);
