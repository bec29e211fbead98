using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace BeltavikHelper.Db
{
    /// <summary>
    /// Acesso ao SQL Server. Cada chamada abre a sua conexão e a fecha ao terminar.
    /// </summary>
    public class DbHelper
    {
        private readonly string _urlConexao;

        public DbHelper() : this(DataBaseHelper.UrlBanco)
        {
        }

        public DbHelper(string urlConexao)
        {
            _urlConexao = urlConexao;
        }

        public static IDbCommand CriarComando(string texto, int timeout = 30, CommandType tipo = CommandType.Text)
        {
            return new SqlCommand(texto) { CommandTimeout = timeout, CommandType = tipo };
        }

        public int ExecuteNonQuery(IDbCommand comando)
        {
            using (Conectar(comando))
                return comando.ExecuteNonQuery();
        }

        /// <summary>
        /// Com lancarExcecao false, um erro devolve null em vez de subir.
        /// </summary>
        public object ExecuteScalar(IDbCommand comando, bool lancarExcecao = true)
        {
            try
            {
                using (Conectar(comando))
                    return comando.ExecuteScalar();
            }
            catch when (!lancarExcecao)
            {
                return null;
            }
        }

        public DataTable GetDataTable(IDbCommand comando)
        {
            using (Conectar(comando))
            using (var dataReader = comando.ExecuteReader())
            {
                var tabela = new DataTable();
                tabela.Load(dataReader);
                return tabela;
            }
        }

        /// <summary>
        /// As linhas já vêm lidas e a conexão já está fechada, então o leitor não precisa ser fechado.
        /// </summary>
        public IDataReader GetDataReader(IDbCommand comando)
        {
            return GetDataTable(comando).CreateDataReader();
        }

        /// <summary>
        /// Executa a lista em ordem, numa só transação. Com Replicar cada comando também entra,
        /// criptografado, na fila Historico..ComandoReplicacao de cada loja de lojasDestino (null:
        /// DataBaseHelper._conexoesReplicacoes). Com lancarExcecao false, um erro desfaz a
        /// transação sem subir.
        /// </summary>
        public void ExecuteNonQueryListaComandos(List<IDbCommand> comandos, eTipoReplicacao tipoReplicacao,
            List<ConexaoReplicacao> lojasDestino = null, bool lancarExcecao = true)
        {
            using (var conexao = new SqlConnection(_urlConexao))
            {
                conexao.Open();
                var transacao = conexao.BeginTransaction();

                try
                {
                    foreach (var comando in comandos)
                    {
                        Executar(comando, conexao, transacao);

                        if (tipoReplicacao != eTipoReplicacao.Replicar)
                            continue;

                        foreach (var loja in lojasDestino ?? DataBaseHelper._conexoesReplicacoes)
                        {
                            var fila = CriarComando("INSERT INTO Historico..ComandoReplicacao (IdLoja, ScriptSql, GuidReplicacao) VALUES (@IdLoja, @ScriptSql, @GuidReplicacao)");
                            fila.AddParametros("@IdLoja", loja.IdLoja);
                            fila.AddParametros("@ScriptSql", Cripto.Encrypt(comando.CommandText));
                            fila.AddParametros("@GuidReplicacao", Guid.NewGuid().ToString());
                            Executar(fila, conexao, transacao);
                        }
                    }

                    transacao.Commit();
                }
                catch
                {
                    transacao.Rollback();

                    if (lancarExcecao)
                        throw;
                }
            }
        }

        private static void Executar(IDbCommand comando, SqlConnection conexao, SqlTransaction transacao)
        {
            comando.Connection = conexao;
            comando.Transaction = transacao;
            comando.ExecuteNonQuery();
        }

        private SqlConnection Conectar(IDbCommand comando)
        {
            var conexao = new SqlConnection(_urlConexao);
            conexao.Open();
            comando.Connection = conexao;
            return conexao;
        }
    }
}
