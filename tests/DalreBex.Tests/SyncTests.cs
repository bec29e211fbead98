using BeltavikHelper;
using System.Linq;
using Xunit;

namespace DalreBex.Tests
{
    [Collection("Lojas")]
    public class SyncTests
    {
        private const string Locais = "SELECT IdLojaOrigem, Indice, StatusOk FROM Historico..ComandoReplicacaoLocal ORDER BY IdLojaOrigem, Indice";
        private readonly Lojas _lojas;

        public SyncTests(Lojas lojas)
        {
            _lojas = lojas;
            lojas.Limpar();
        }

        [Fact]
        public void Inicio_traz_os_comandos_que_a_outra_loja_enfileirou_para_esta()
        {
            _lojas.Conexao(2, _lojas.Loja2);
            _lojas.Sql(_lojas.Loja2, "INSERT INTO Historico..ComandoReplicacao (IdLoja, ScriptSql, GuidReplicacao) VALUES (1, 'a', 'g1'), (3, 'b', 'g2'), (1, 'c', 'g3')");
            var indice = _lojas.Numero(_lojas.Loja2, "SELECT MIN(Indice) FROM Historico..ComandoReplicacao");
            var sync = new Sync();

            Lojas.UmaPassada(sync.Inicio, () => _lojas.Numero(_lojas.Loja1, "SELECT COUNT(*) FROM Historico..ComandoReplicacaoLocal") == 2);

            Assert.Equal(new[] { $"2 1 {indice} a g1 0", $"2 1 {indice + 2} c g3 0" },
                _lojas.Linhas(_lojas.Loja1, "SELECT IdLojaOrigem, IdLoja, Indice, ScriptSql, GuidReplicacao, StatusOk FROM Historico..ComandoReplicacaoLocal ORDER BY Indice"));
            // The fetch runs with NaReplicar: nothing is queued here for other stores.
            Assert.Equal(0, _lojas.Numero(_lojas.Loja1, "SELECT COUNT(*) FROM Historico..ComandoReplicacao"));
        }

        [Fact]
        public void Inicio_pula_loja_fora_do_ar_retoma_acima_do_maior_indice_local_e_traz_no_maximo_500()
        {
            _lojas.Conexao(2, Lojas.Url(Lojas.PortaFechada()) + ";Connect Timeout=2");
            _lojas.Conexao(3, _lojas.Loja2);
            _lojas.Sql(_lojas.Loja2, "INSERT INTO Historico..ComandoReplicacao (IdLoja, ScriptSql, GuidReplicacao) VALUES " +
                                     string.Join(",", Enumerable.Range(0, 600).Select(i => $"(1, 's{i}', 'g{i}')")));
            var primeiro = _lojas.Numero(_lojas.Loja2, "SELECT MIN(Indice) FROM Historico..ComandoReplicacao");
            _lojas.Local(3, primeiro + 49, "já aplicado", 1);
            var sync = new Sync();

            Lojas.UmaPassada(sync.Inicio, () => _lojas.Numero(_lojas.Loja1, "SELECT COUNT(*) FROM Historico..ComandoReplicacaoLocal") > 1);

            Assert.Equal(new[] { $"501 {primeiro + 49} {primeiro + 549}" },
                _lojas.Linhas(_lojas.Loja1, "SELECT COUNT(*), MIN(Indice), MAX(Indice) FROM Historico..ComandoReplicacaoLocal WHERE IdLojaOrigem = 3"));
        }

        [Fact]
        public void Meio_aplica_os_pendentes_em_ordem_de_indice_e_marca_StatusOk()
        {
            _lojas.Conexao(2, _lojas.Loja2);
            _lojas.Sql(_lojas.Loja1, "INSERT INTO DETNEW..ProdEstoque (CodProduto, CodEmpresa, Lote, Quantidade) VALUES (1, 2, 'L', 1)");
            _lojas.Local(2, 8, "UPDATE DETNEW..ProdEstoque SET Quantidade = Quantidade * 2 WHERE CodProduto = 1;");
            _lojas.Local(2, 7, "UPDATE DETNEW..ProdEstoque SET Quantidade = 5 WHERE CodProduto = 1;");
            var sync = new Sync();

            Lojas.UmaPassada(sync.Meio, () => _lojas.Numero(_lojas.Loja1, "SELECT COUNT(*) FROM Historico..ComandoReplicacaoLocal WHERE StatusOk = 0") == 0);

            Assert.Equal(10, _lojas.Numero(_lojas.Loja1, "SELECT Quantidade FROM DETNEW..ProdEstoque"));
            Assert.Equal(new[] { "2 7 1", "2 8 1" }, _lojas.Linhas(_lojas.Loja1, Locais));
        }

        [Fact]
        public void Meio_conta_chave_duplicada_como_aplicado_e_outro_erro_segura_os_comandos_seguintes_da_origem()
        {
            _lojas.Conexao(2, _lojas.Loja2);
            _lojas.Conexao(3, _lojas.Loja2);
            _lojas.Sql(_lojas.Loja1, "INSERT INTO DETNEW..Produto (CodProduto, MedControlado) VALUES (1, 'N'); INSERT INTO DETNEW..ProdEstoque (CodProduto, CodEmpresa, Lote, Quantidade) VALUES (1, 2, 'L', 1)");
            _lojas.Local(2, 1, "UPDATE DETNEW..TabelaQueNaoExiste SET Quantidade = 0;");
            _lojas.Local(2, 2, "UPDATE DETNEW..ProdEstoque SET Quantidade = 77 WHERE CodProduto = 1;");
            _lojas.Local(3, 1, "INSERT INTO DETNEW..Produto (CodProduto, MedControlado) VALUES (1, 'N');");
            _lojas.Local(3, 2, "UPDATE DETNEW..Produto SET MedControlado = 'S' WHERE CodProduto = 1;");
            var sync = new Sync();

            // Store 2 comes first in the loop, so once store 3's last command is applied, store 2's have been tried.
            Lojas.UmaPassada(sync.Meio, () => _lojas.Numero(_lojas.Loja1, "SELECT StatusOk FROM Historico..ComandoReplicacaoLocal WHERE IdLojaOrigem = 3 AND Indice = 2") == 1);

            Assert.Equal(new[] { "2 1 0", "2 2 0", "3 1 1", "3 2 1" }, _lojas.Linhas(_lojas.Loja1, Locais));
            Assert.Equal(new[] { "1 S 1" }, _lojas.Linhas(_lojas.Loja1, "SELECT P.CodProduto, P.MedControlado, E.Quantidade FROM DETNEW..Produto P INNER JOIN DETNEW..ProdEstoque E ON E.CodProduto = P.CodProduto"));
        }

        [Fact]
        public void Termino_apaga_os_aplicados_na_origem_e_depois_aqui_e_deixa_os_pendentes()
        {
            _lojas.Conexao(2, _lojas.Loja2);
            _lojas.Fila(_lojas.Loja2, 1, "aplicado");
            _lojas.Fila(_lojas.Loja2, 1, "pendente");
            _lojas.Fila(_lojas.Loja2, 3, "de outra loja");
            var indice = _lojas.Numero(_lojas.Loja2, "SELECT MIN(Indice) FROM Historico..ComandoReplicacao");
            _lojas.Local(2, indice, "aplicado", 1);
            _lojas.Local(2, indice + 1, "pendente");
            var sync = new Sync();

            Lojas.UmaPassada(sync.Termino, () => _lojas.Numero(_lojas.Loja1, "SELECT COUNT(*) FROM Historico..ComandoReplicacaoLocal") == 1);

            Assert.Equal(new[] { $"1 {indice + 1}", $"3 {indice + 2}" }, _lojas.Linhas(_lojas.Loja2, "SELECT IdLoja, Indice FROM Historico..ComandoReplicacao ORDER BY Indice"));
            Assert.Equal(new[] { $"2 {indice + 1} 0" }, _lojas.Linhas(_lojas.Loja1, Locais));
        }

        [Fact]
        public void Estoque_vira_updates_que_rodam_aqui_e_entram_criptografados_na_fila_de_cada_loja()
        {
            _lojas.Conexao(2, _lojas.Loja2);
            _lojas.Conexao(3, _lojas.Loja2);
            _lojas.Sql(_lojas.Loja1, "INSERT INTO DETNEW..Produto (CodProduto, MedControlado) VALUES (1, 'N'), (2, 'S'), (3, 'S');" +
                                     "INSERT INTO DETNEW..ProdEstoque (CodProduto, CodEmpresa, Lote, Quantidade) VALUES (1, 1, 'L''1', 4), (2, 1, 'A', 1), (2, 1, 'B', 1), (3, 1, 'C', 5), (1, 2, 'L''1', 9);" +
                                     "INSERT INTO SNGPC..Prod_Estoque (Loja_Est, CodProd_Est, Quantidade_Est) VALUES (1, 2, 3), (1, 2, 7), (2, 3, 8);");
            new Sync();

            Sync.GerarComandosEstoques();

            // Controlled products take the sum of their SNGPC rows; those without one go to 0.
            Assert.Equal(new[] { "1 1 L'1 4", "1 2 L'1 9", "2 1 A 10", "2 1 B 10", "3 1 C 0" },
                _lojas.Linhas(_lojas.Loja1, "SELECT CodProduto, CodEmpresa, Lote, Quantidade FROM DETNEW..ProdEstoque ORDER BY CodProduto, CodEmpresa, Lote"));
            var fila = _lojas.Linhas(_lojas.Loja1, "SELECT IdLoja, Status, ScriptSql FROM Historico..ComandoReplicacao ORDER BY Indice")
                .Select(linha => linha.Split(' ')).Select(c => $"{c[0]} {c[1]} {Cripto.Decrypt(c[2])}").ToArray();
            Assert.Equal(new[]
            {
                "2 0 UPDATE DETNEW..PRODESTOQUE SET QUANTIDADE = 4 WHERE CODPRODUTO = 1 AND CODEMPRESA = 1 AND LOTE = 'L''1';UPDATE DETNEW..PRODESTOQUE SET QUANTIDADE = 1 WHERE CODPRODUTO = 2 AND CODEMPRESA = 1 AND LOTE = 'A';UPDATE DETNEW..PRODESTOQUE SET QUANTIDADE = 1 WHERE CODPRODUTO = 2 AND CODEMPRESA = 1 AND LOTE = 'B';UPDATE DETNEW..PRODESTOQUE SET QUANTIDADE = 5 WHERE CODPRODUTO = 3 AND CODEMPRESA = 1 AND LOTE = 'C';",
                "3 0 UPDATE DETNEW..PRODESTOQUE SET QUANTIDADE = 4 WHERE CODPRODUTO = 1 AND CODEMPRESA = 1 AND LOTE = 'L''1';UPDATE DETNEW..PRODESTOQUE SET QUANTIDADE = 1 WHERE CODPRODUTO = 2 AND CODEMPRESA = 1 AND LOTE = 'A';UPDATE DETNEW..PRODESTOQUE SET QUANTIDADE = 1 WHERE CODPRODUTO = 2 AND CODEMPRESA = 1 AND LOTE = 'B';UPDATE DETNEW..PRODESTOQUE SET QUANTIDADE = 5 WHERE CODPRODUTO = 3 AND CODEMPRESA = 1 AND LOTE = 'C';",
                "2 0 UPDATE DETNEW..PRODESTOQUE SET QUANTIDADE = 0 WHERE CODPRODUTO = 3 AND CODEMPRESA = 1",
                "3 0 UPDATE DETNEW..PRODESTOQUE SET QUANTIDADE = 0 WHERE CODPRODUTO = 3 AND CODEMPRESA = 1",
                "2 0 UPDATE DETNEW..PRODESTOQUE SET QUANTIDADE = 10 WHERE CODPRODUTO = 2 AND CODEMPRESA = 1;",
                "3 0 UPDATE DETNEW..PRODESTOQUE SET QUANTIDADE = 10 WHERE CODPRODUTO = 2 AND CODEMPRESA = 1;"
            }, fila);

            // With no SNGPC row left for this store, its controlled products in stock still go to 0.
            _lojas.Sql(_lojas.Loja1, "DELETE FROM SNGPC..Prod_Estoque WHERE Loja_Est = 1");
            Sync.GerarComandosEstoques();

            Assert.Equal(new[] { "2 A 0", "2 B 0" }, _lojas.Linhas(_lojas.Loja1, "SELECT CodProduto, Lote, Quantidade FROM DETNEW..ProdEstoque WHERE CodProduto = 2 ORDER BY Lote"));
        }

        [Fact]
        public void Comandos_restantes_dao_uma_linha_por_loja_de_destino_com_os_pendentes()
        {
            _lojas.Sql(_lojas.Loja1, "INSERT INTO Historico..ComandoReplicacao (IdLoja, ScriptSql, GuidReplicacao, Status) VALUES (2, 'a', 'g1', 0), (3, 'b', 'g2', 0), (2, 'c', 'g3', 0), (3, 'd', 'g4', 1)");

            var linhas = Sync.GetComandosRestantes().Rows.Cast<System.Data.DataRow>().Select(linha => linha["INFO_LOJA"].ToString());

            Assert.Equal(new[] { "DESTA LOJA PARA A LOJA => 2 => QTDE COMANDOS RESTANTES => 2", "DESTA LOJA PARA A LOJA => 3 => QTDE COMANDOS RESTANTES => 1" }, linhas.OrderBy(l => l));
        }

        [Fact]
        public void Comandos_parados_para_integracao_contam_so_as_lojas_de_integracao()
        {
            _lojas.Conexao(2, _lojas.Loja2, integracao: true);
            _lojas.Conexao(3, _lojas.Loja2);
            _lojas.Sql(_lojas.Loja1, "INSERT INTO Historico..ComandoReplicacao (IdLoja, ScriptSql, GuidReplicacao) VALUES (2, 'a', 'g1'), (2, 'b', 'g2'), (3, 'c', 'g3'), (3, 'd', 'g4'), (3, 'e', 'g5')");
            new Sync();

            Assert.Equal(2, Sync.ContaComandosParadosParaIntegracao());
        }

        [Fact]
        public void Tabela_local_e_criada_quando_falta_e_uma_segunda_chamada_mantem_as_linhas()
        {
            _lojas.Sql(_lojas.Loja1, "DROP TABLE Historico..ComandoReplicacaoLocal");

            Sync.ChecaTabelaComandoLocal();
            _lojas.Sql(_lojas.Loja1, "INSERT INTO Historico..ComandoReplicacaoLocal (IdLojaOrigem, IdLoja, Indice, GuidReplicacao, ScriptSql) VALUES (2, 1, 1, 'g', 'x')");
            Sync.ChecaTabelaComandoLocal();

            // StatusOk takes its default 0 (pending), DataCriacao its default date.
            Assert.Equal(new[] { "2 1 0 1" }, _lojas.Linhas(_lojas.Loja1, "SELECT IdLojaOrigem, Indice, StatusOk, COUNT(DataCriacao) FROM Historico..ComandoReplicacaoLocal GROUP BY IdLojaOrigem, Indice, StatusOk"));
        }
    }
}
