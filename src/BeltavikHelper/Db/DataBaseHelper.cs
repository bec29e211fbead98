using System.Collections.Generic;

namespace BeltavikHelper.Db
{
    /// <summary>
    /// Conexões usadas pelo DbHelper.
    /// </summary>
    public static class DataBaseHelper
    {
        /// <summary>
        /// String de conexão do banco local, usada por new DbHelper().
        /// </summary>
        public static string UrlBanco { get; set; }

        /// <summary>
        /// Lojas que recebem os comandos executados com eTipoReplicacao.Replicar.
        /// </summary>
        public static List<ConexaoReplicacao> _conexoesReplicacoes = new List<ConexaoReplicacao>();
    }
}
