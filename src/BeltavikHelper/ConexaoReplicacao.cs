using System;
using System.Collections.Generic;
using BeltavikHelper.Db;

namespace BeltavikHelper
{
    /// <summary>
    /// Uma outra loja da rede, lida de Historico..ConexaoReplicacao desta loja.
    /// </summary>
    public class ConexaoReplicacao
    {
        public int IdLoja { get; set; }
        public string UrlConexao { get; set; }
        public bool IsIntegracao { get; set; }

        public static List<ConexaoReplicacao> GetListConexaoReplic()
        {
            var dataReader = new DbHelper().GetDataReader(DbHelper.CriarComando("SELECT IdLoja, UrlConexao, IsIntegracao FROM Historico..ConexaoReplicacao ORDER BY IdLoja"));
            var conexoes = new List<ConexaoReplicacao>();

            while (dataReader.Read())
                conexoes.Add(new ConexaoReplicacao
                {
                    IdLoja = Convert.ToInt32(dataReader["IdLoja"]),
                    UrlConexao = Convert.ToString(dataReader["UrlConexao"]),
                    IsIntegracao = dataReader["IsIntegracao"] != DBNull.Value && Convert.ToBoolean(dataReader["IsIntegracao"])
                });

            return conexoes;
        }

        /// <summary>
        /// Grava a URL da loja criptografada.
        /// </summary>
        public static void UpdateCripografaUrl(ConexaoReplicacao conexao)
        {
            var comando = DbHelper.CriarComando("UPDATE Historico..ConexaoReplicacao SET UrlConexao = @url WHERE IdLoja = @loja");
            comando.AddParametros("@url", Cripto.Encrypt(conexao.UrlConexao));
            comando.AddParametros("@loja", conexao.IdLoja);
            new DbHelper().ExecuteNonQuery(comando);
        }
    }
}
