/*
 * Rewrites the local store's stock quantities by reading UPDATE statements that SQL queries build
 * as text, first one per stock row of the store, then those for controlled products. Rows are
 * joined 25 statements per command, and each method's whole list goes through a single
 * ExecuteNonQueryListaComandos call with eTipoReplicacao.Replicar.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Linq;
using BeltavikHelper;
using BeltavikHelper.Db;

namespace DalreBex
{
    public partial class Sync
    {
        private static void GeraComandoEstoquesNaoControlados()
        {
            var dtEstoqueLoja = BuscarEstoqueLojaNaoControlados();

            var comandos = new List<IDbCommand>();
            var stringBuilder = new StringBuilder();
            var i = 0;

            // With no rows the method returns before building or sending an empty list.
            if (!(dtEstoqueLoja.Rows.Count > 0))
                return;

            foreach (DataRow dataRow in dtEstoqueLoja.Rows)
            {
                stringBuilder.Append(dataRow["COMANDO_UPDATE"]);
                i++;

                // Example: 60 rows give commands of 25 and 25 statements here, and the flush after
                // the loop adds one of 10.
                if (i != 25)
                    continue;

                comandos.Add(DbHelper.CriarComando(stringBuilder.ToString()));
                stringBuilder = new StringBuilder();
                i = 0;
            }

            if (stringBuilder.Length > 0)
            {
                comandos.Add(DbHelper.CriarComando(stringBuilder.ToString()));
            }

            var helper = new DbHelper();
            helper.ExecuteNonQueryListaComandos(comandos, eTipoReplicacao.Replicar, null, false);
        }

        public static void GerarComandosEstoques()
        {
            // The controlled pass runs second, so for controlled products its quantities are the
            // later write.
            GeraComandoEstoquesNaoControlados();
            GeraComandoEstoquesControlados();
        }
    }
}
