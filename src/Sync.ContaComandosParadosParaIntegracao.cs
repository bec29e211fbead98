/*
 * Counts rows in Historico..ComandoReplicacao for each integration connection in the shared
 * _conexaoReplicacao list, one COUNT query per connection, and returns their sum.
 */
using System.Linq;
using BeltavikHelper;
using BeltavikHelper.Db;

namespace DalreBex
{
    public partial class Sync
    {
        public static long ContaComandosParadosParaIntegracao()
        {
            return _conexaoReplicacao.Where(o => o.IsIntegracao ).Sum(conexaoReplicacao => System.Convert.ToInt32(new DbHelper().ExecuteScalar(DbHelper.CriarComando(string.Format("SELECT COUNT(*) FROM Historico..ComandoReplicacao WHERE IdLoja = {0};", conexaoReplicacao.IdLoja), 120, System.Data.CommandType.Text), false)));
        }
    }
}
