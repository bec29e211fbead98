/*
 * Replicates SQL commands between stores through three loops over the shared static
 * _conexaoReplicacao list. Inicio copies commands addressed to this store from each remote
 * Historico..ComandoReplicacao into the local ComandoReplicacaoLocal table. Meio decrypts and runs
 * the pending local rows (StatusOk = 0) and marks them 1. Termino deletes the rows marked 1 from
 * the remote source table and then from the local table. The constructor must run first, since it
 * sets the local connection string and loads the connection list; each loop runs until
 * _pararReplic is set and reports progress to a background worker of FrmSync when that form is
 * open.
 */
using BeltavikHelper;
using BeltavikHelper.Db;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DalreBex
{
    public partial class Sync
    {
        /// <summary>
        /// Local connection string; GetComandos, GetComandosSyncOk and MudarStatusSyncComandos pass
        /// it explicitly, while the other local calls use a DbHelper built without arguments.
        /// </summary>
        private readonly string _urlConexao;
        /// <summary>
        /// Store connections loaded by the constructor and read by Inicio, Meio, Termino and
        /// ContaComandosParadosParaIntegracao; it is null until a Sync has been constructed.
        /// </summary>
        public static List<ConexaoReplicacao> _conexaoReplicacao;
        /// <summary>
        /// Stop flag checked by Inicio and Termino before each pass and by Meio before each pass
        /// and between stores.
        /// </summary>
        public static bool _pararReplic;
        /// <summary>
        /// Set to true only by Meio() once its loop has seen _pararReplic.
        /// </summary>
        public static bool _podeFechar;

        public Sync()
        {
            var apiWsHelper = new ApiWsPbm.Service1();
            // Strips the OLE DB provider clause and keeps the rest of the string the web service
            // returns.
            _urlConexao = apiWsHelper.ConnectionString().Replace("Provider=SQLOLEDB.1;", "");
            DataBaseHelper.UrlBanco = _urlConexao;
            _conexaoReplicacao = ConexaoReplicacao.GetListConexaoReplic();
            // The local store number is used as the IdLoja filter when reading from and deleting
            // on remote stores.
            GerenciadorStatico.NumeroLoja = Properties.Settings.Default.NUM_LOJA_LOCAL;
            // CargaInicial loads the connection list a second time, this time for DataBaseHelper.
            CargaInicial();
        }

        private static void CargaInicial()
        {
            DataBaseHelper._conexoesReplicacoes = ConexaoReplicacao.GetListConexaoReplic();
        }

        /// <summary>
        /// Reads up to 500 commands that a remote store holds for idLojaLocal with Indice above
        /// ultimoIndice, in ascending order, so repeated calls page forward. For example,
        /// ultimoIndice 1200 yields at most indices 1201 onward, 500 rows. Any exception, including
        /// a failed query, returns an empty list, so a failure looks the same as having nothing to
        /// fetch.
        /// </summary>
        private List<ComandoReplicacaoLocal> GetComandoReplicacaoLojas(int idLojaLocal, string conexao, long ultimoIndice,
            int lojaOrigem)
        {
            try
            {
                var tela = (FrmSync)Application.OpenForms["FrmSync"];
                tela?.bgwIncio.ReportProgress(0, string.Format("Buscando comandos na loja => {0} aguarde...", lojaOrigem));

                // An unreachable store yields an empty list after a 2000 ms pause, and the remote
                // query is never tried.
                if (!ChecandoConexaoLoja(conexao))
                {
                    tela?.bgwIncio.ReportProgress(0, string.Format("Loja => {0} sem conexão...", lojaOrigem));
                    Thread.Sleep(2000);
                    return new List<ComandoReplicacaoLocal>();
                }

                tela?.bgwIncio.ReportProgress(0, string.Format("Buscando comandos na loja => {0} aguarde...", lojaOrigem));
                                
                var sql = String.Format("SELECT TOP 500 [IdLoja],[Indice],[ScriptSql],[GuidReplicacao] FROM [Historico].[dbo].[ComandoReplicacao] where IdLoja = {0} AND Indice > {1} ORDER BY Indice ASC", idLojaLocal, ultimoIndice);

                var connection = new DbHelper(conexao);
                var dataReader = connection.GetDataReader(DbHelper.CriarComando(sql, 120, CommandType.Text));

                var replicacoes = new List<ComandoReplicacaoLocal>();

                while (dataReader.Read())
                {
                    replicacoes.Add(new ComandoReplicacaoLocal
                    {
                        GuidReplicacao = Convert.ToString(dataReader["GuidReplicacao"]),
                        IdLoja = Convert.ToInt32(dataReader["IdLoja"]),
                        Indice = Convert.ToInt64(dataReader["Indice"]),
                        ScriptSql = Convert.ToString(dataReader["ScriptSql"])
                    });
                }

                return replicacoes;
            }
            catch
            {
                return new List<ComandoReplicacaoLocal>();
            }
        }

        private void InserirComandoLocal(List<ComandoReplicacaoLocal> listaComando, int idLojaOrigem, string conexao)
        {
            if (!(listaComando.Count > 0))
                return;

            var listaComandos = new List<IDbCommand>();
            int i = 0;
            StringBuilder insert = new StringBuilder();
            var parametros = new List<KeyValuePair<string, object>>();

            foreach (ComandoReplicacaoLocal comando in listaComando)
            {
                // Every row starts with a comma, and Remove(0, 1) drops the first one. For
                // example, two rows give ",(…@script0, @guid0),(…@script1, @guid1)", which becomes
                // "(…),(…)".
                insert.Append(
                    $",({idLojaOrigem}, {comando.IdLoja}, {comando.Indice}, @script{i}, @guid{i})");
                parametros.Add(new KeyValuePair<string, object>("@script" + i, comando.ScriptSql));
                parametros.Add(new KeyValuePair<string, object>("@guid" + i, comando.GuidReplicacao));

                i++;

                // A full batch of 300 rows carries 600 parameters.
                if (i < 300)
                    continue;

                var finalComandoInsert = "INSERT INTO Historico..[ComandoReplicacaoLocal]([IdLojaOrigem],[IdLoja],[Indice],[ScriptSql],[GuidReplicacao]) values " +
                                insert.ToString().Remove(0, 1);

                var comandoLote = DbHelper.CriarComando(finalComandoInsert, 120, CommandType.Text);
                foreach (var parametro in parametros)
                    comandoLote.AddParametros(parametro.Key, parametro.Value);
                listaComandos.Add(comandoLote);

                i = 0;
                insert = new StringBuilder();
                parametros = new List<KeyValuePair<string, object>>();
            }

            // Flushes the remainder; for example, 500 commands give one INSERT of 300 rows and one
            // of 200.
            if (insert.Length > 0)
            {
                var comandoInsert = "INSERT INTO Historico..[ComandoReplicacaoLocal]([IdLojaOrigem],[IdLoja],[Indice],[ScriptSql],[GuidReplicacao]) values " +
                                    insert.ToString().Remove(0, 1);

                var comandoFinal = DbHelper.CriarComando(comandoInsert, 120, CommandType.Text);
                foreach (var parametro in parametros)
                    comandoFinal.AddParametros(parametro.Key, parametro.Value);
                listaComandos.Add(comandoFinal);
            }

            var connection = new DbHelper();
            connection.ExecuteNonQueryListaComandos(listaComandos, eTipoReplicacao.NaReplicar);
        }

        /// <summary>
        /// Deletes the rows this store has already applied from the origin store's
        /// ComandoReplicacao. It matches IdLoja against the local store number and the indices in
        /// IN lists of up to 300 per statement, and runs the statements on the origin connection.
        /// </summary>
        private static void GerarComandoDelecaoLojaOrigem(List<ComandoReplicacaoLocal> comandos, string conexao)
        {
            if (!(comandos.Count > 0))
                return;

            var tela = (FrmSync)Application.OpenForms["FrmSync"];
            tela?.bgwIncio.ReportProgress(0, "Gerando comandos de confirmação de replicação...");

            var comandoProcedure = String.Format("DELETE FROM Historico..[ComandoReplicacao] WHERE IdLoja = {0} AND Indice IN (", GerenciadorStatico.NumeroLoja);

            var listaComandos = new List<IDbCommand>();
            int i = 0;
            StringBuilder indices = new StringBuilder();

            foreach (ComandoReplicacaoLocal id in comandos)
            {
                // Each index is followed by a comma, and the last comma is trimmed before closing
                // the list. For example, indices 5, 6 and 7 give "IN (5,6,7);".
                indices.Append(id.Indice + ",");

                i++;

                if (i < 300)
                    continue;

                var comando = indices.ToString().Remove(indices.Length - 1, 1);

                listaComandos.Add(DbHelper.CriarComando(comandoProcedure + comando + ");", 120, CommandType.Text));

                i = 0;
                indices = new StringBuilder();
            }

            if (indices.Length > 0)
            {
                var comandoFinal = indices.ToString().Remove(indices.Length - 1, 1);

                listaComandos.Add(DbHelper.CriarComando(comandoProcedure + comandoFinal + ");", 120, CommandType.Text));
            }

            var connection = new DbHelper(conexao);
            connection.ExecuteNonQueryListaComandos(listaComandos, eTipoReplicacao.NaReplicar);
        }

        /// <summary>
        /// Does the same deletion against the local ComandoReplicacaoLocal table, filtered by
        /// IdLojaOrigem, in batches of 300 indices.
        /// </summary>
        private void GerarComandoDelecaoLojaLocal(List<ComandoReplicacaoLocal> comandos, int idLojaOrigem)
        {
            if (!(comandos.Count > 0))
                return;

            var tela = (FrmSync)Application.OpenForms["FrmSync"];
            tela?.bgwIncio.ReportProgress(0, "Gerando comandos de confirmação de replicação...");

            var comandoProcedure = String.Format("DELETE FROM Historico..[ComandoReplicacaoLocal] WHERE IdLojaOrigem = {0} AND Indice IN (", idLojaOrigem);

            var listaComandos = new List<IDbCommand>();
            int i = 0;
            StringBuilder indices = new StringBuilder();

            foreach (ComandoReplicacaoLocal id in comandos)
            {
                indices.Append(id.Indice + ",");

                i++;

                if (i < 300)
                    continue;

                var comando = indices.ToString().Remove(indices.Length - 1, 1);

                listaComandos.Add(DbHelper.CriarComando(comandoProcedure + comando + ");", 120, CommandType.Text));

                i = 0;
                indices = new StringBuilder();
            }

            if (indices.Length > 0)
            {
                var comandoFinal = indices.ToString().Remove(indices.Length - 1, 1);

                listaComandos.Add(DbHelper.CriarComando(comandoProcedure + comandoFinal + ");", 120, CommandType.Text));
            }

            var connection = new DbHelper();
            connection.ExecuteNonQueryListaComandos(listaComandos, eTipoReplicacao.NaReplicar);
        }

        /// <summary>
        /// The fetch swallows its own errors, but an exception from the insert reaches the
        /// per-store catch in Inicio.
        /// </summary>
        private void ObtencaoDadosReplicacao(int idLoja, string conexao, long ultimoIndice, int idLojaOrigem)
        {
            var tela = (FrmSync) Application.OpenForms["FrmSync"];
            tela?.bgwIncio.ReportProgress(0, string.Format("Inserindo comandos da loja => {0} no banco local aguarde...", idLojaOrigem));
            InserirComandoLocal(GetComandoReplicacaoLojas(idLoja, conexao, ultimoIndice, idLojaOrigem), idLojaOrigem, conexao);
        }

        /// <summary>
        /// Runs each command in list order on the local database by decrypting its ScriptSql,
        /// executing it and then setting both SyncOk and StatusOk to 1. The error handling decides
        /// whether to stop the batch, treat the command as applied, or leave it pending.
        /// </summary>
        private void PersistirComandos(List<ComandoReplicacaoLocal> comandos)
        {
            var tela = (FrmSync)Application.OpenForms["FrmSync"];

            if(comandos.Count <= 0)
                return;

            var i = 0;

            foreach (var comando in comandos)
            {
                try
                {
                    i++;

                    tela?.bgwMeio.ReportProgress(0,
                        string.Format("Aplicando  comandos locais, aplicados => {0}, restantes => {1}, Origem => LOJA [ {2} ] ",
                            i, comandos.Count - i, comando.IdLojaOrigem));

                    // Already-applied items are skipped, which matters when a recursive call below
                    // walks the same list again from the start.
                    if (comando.SyncOk)
                        continue;

                    var connec = new DbHelper();
                    connec.ExecuteNonQuery(DbHelper.CriarComando(Cripto.Decrypt(comando.ScriptSql), 120, CommandType.Text));

                    comando.SyncOk = true;
                    MudarStatusSyncComandos(comando, "1");

                    GC.Collect();
                }
                catch (Exception ex)
                {
                    // Errors are classified by matching uppercase substrings of the exception
                    // message, so the result depends on the language of that message.
                    var sqlTimeOut = "Tempo Limite de Execução Expirado.".ToUpper();
      
                    var conexao = "Erro de rede ou específico à instância ao estabelecer conexão com o SQL Server.".ToUpper();
                    var primaryKey = "PRIMARY KEY".ToUpper();
                    var sqlTransact = "SqlTransaction foi concluído".ToUpper();
                    var timeOutWs = "O tempo limite de espera foi atingido".ToUpper();
                    var timeOLi504 = "HTTP 503".ToUpper();
                    var wsDenied = "Impossível conectar-se ao servidor remoto".ToUpper();
                    var timeOutWs2 = "O tempo limite".ToUpper();
                    var timeOutWs3 = "subjacente".ToUpper();
                    var timeOutWs4 = "semáforo expirou".ToUpper();

                    if ((ex.Message.ToUpper().Contains(sqlTimeOut) ||
                        ex.Message.ToUpper().Contains(conexao) ||
                        ex.Message.ToUpper().Contains(timeOLi504) ||
                        ex.Message.ToUpper().Contains(timeOutWs) ||
                        ex.Message.ToUpper().Contains(wsDenied) ||
                        ex.Message.ToUpper().Contains(timeOutWs2) ||
                        ex.Message.ToUpper().Contains(timeOutWs3))
                        || ex.Message.ToUpper().Contains(timeOutWs4))
                    {
                        tela?.bgwMeio.ReportProgress(0,
                            "Problemas de conexão com o servidor local...");
                        Thread.Sleep(10000);
                        // After 10 s this batch ends with the command still pending, and the next
                        // Meio pass reads it first again.
                        break;
                    }
                    else if (ex.Message.ToUpper().Contains(primaryKey))
                    {
                        // A PRIMARY KEY error in the script is treated as already applied: the
                        // command is marked 1 and the whole list is walked again. Once that call
                        // returns, this loop goes on to the next item, skipping any that the inner
                        // call marked.
                        comando.SyncOk = true;
                        MudarStatusSyncComandos(comando, "1");
                        PersistirComandos(comandos);
                    }
                    else if (ex.Message.ToUpper().Contains(sqlTransact))
                    {
                        comando.SyncOk = true;
                        MudarStatusSyncComandos(comando, "1");
                        PersistirComandos(comandos);
                    }
                    else
                    {
                        // Any other error marks the command 0, reports its Indice and origin,
                        // waits 10 s and ends the batch. GetComandos orders by Indice, so the next
                        // Meio pass meets this command first again.
                        MudarStatusSyncComandos(comando, "0");

                        GC.Collect();

                        tela?.bgwMeio.ReportProgress(0,
                            string.Format("Erro na aplicação do comando, Indice => {0}, Origem => LOJA [ {1} ]", comando.Indice, comando.IdLojaOrigem));
                        Thread.Sleep(10000);
                        break;   
                    }
                }
            }
            GC.Collect();
        }

        public void Termino()
        {
            try
            {
                var tela = (FrmSync)Application.OpenForms["FrmSync"];

                // Only an exception outside the inner try, such as from a progress report, ends
                // this loop for good.
                while (!_pararReplic)
                {
                    foreach (var conexao in _conexaoReplicacao)
                    {
                        tela?.bgwTermino.ReportProgress(0, string.Format("Checando conexão com a LOJA => {0} aguarde...", conexao.IdLoja));

                        // Stores that cannot be reached are skipped with a 2 s pause and checked
                        // again in the next round.
                        if (!ChecandoConexaoLoja(Cripto.Decrypt(conexao.UrlConexao)))
                        {
                            tela?.bgwTermino.ReportProgress(0, string.Format("Não foi possivel conectar com a LOJA => {0}...", conexao.IdLoja));
                            Thread.Sleep(2000);
                            continue;
                        }

                        try
                        {
                            // A failed read skips this store until the next round.
                            List<ComandoReplicacaoLocal> comandos = GetComandosSyncOk(conexao.IdLoja);

                            if (!(comandos.Count > 0))
                            {
                                tela?.bgwTermino.ReportProgress(0, string.Format("Nenhum comando de deleção para LOJA => {0} encontrado...", conexao.IdLoja));
                                Thread.Sleep(2000);
                                continue;
                            }

                            tela?.bgwTermino.ReportProgress(0, string.Format("Gerando comandos de deleção para LOJA => {0}...", conexao.IdLoja));

                            // The origin is cleared before the local table. If the origin delete
                            // throws, the catch skips the local delete, so the rows stay marked 1
                            // and are deleted in a later round.
                            GerarComandoDelecaoLojaOrigem(comandos, Cripto.Decrypt(conexao.UrlConexao));
                            // Every item shares this IdLojaOrigem, because GetComandosSyncOk
                            // filters on IdLojaOrigem = conexao.IdLoja.
                            GerarComandoDelecaoLojaLocal(comandos, comandos.First().IdLojaOrigem);
                        }
                        catch
                        {
                            // ignored
                        }
                    }

                    tela?.bgwTermino.ReportProgress(0, "Aguardando comandos para deleção...");
                    // Waits 15 s after each full round over the stores.
                    Thread.Sleep(15000);
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Returns up to 100 pending rows (StatusOk = 0) from one origin in Indice order, so Meio
        /// applies them in the order the origin produced them.
        /// </summary>
        private List<ComandoReplicacaoLocal> GetComandos(int idLoja)
        {
            var tela = (FrmSync)Application.OpenForms["FrmSync"];
            tela?.bgwIncio.ReportProgress(0, "Obtendo comandos locais...");  
            var connection = new DbHelper(_urlConexao);
            var dataReader = connection.GetDataReader(DbHelper.CriarComando(String.Format("SELECT top (100) [IdLojaOrigem],[IdLoja], [Indice], [ScriptSql], [GuidReplicacao], [DataCriacao] FROM [Historico]..[ComandoReplicacaoLocal] where  IdLojaOrigem = {0} and StatusOk = 0 order by Indice", idLoja), 120, CommandType.Text));

            var comandos = new List<ComandoReplicacaoLocal>();
            
            while (dataReader.Read())
                comandos.Add(new ComandoReplicacaoLocal
                {
                    IdLojaOrigem = Convert.ToInt32(dataReader["IdLojaOrigem"]),
                    DataCriacao = Convert.ToDateTime(dataReader["DataCriacao"]),
                    GuidReplicacao = dataReader["GuidReplicacao"].ToString(),
                    IdLoja = Convert.ToInt32(dataReader["IdLoja"]),
                    Indice = Convert.ToInt64(dataReader["Indice"]),
                    ScriptSql = dataReader["ScriptSql"].ToString()
                });

            return comandos;
        }

        /// <summary>
        /// Returns every applied row (StatusOk = 1) from one origin, with no row limit. A NULL
        /// StatusOk maps to SyncOk false.
        /// </summary>
        private List<ComandoReplicacaoLocal> GetComandosSyncOk(int idLoja)
        {
            var tela = (FrmSync)Application.OpenForms["FrmSync"];
            tela?.bgwIncio.ReportProgress(0, "Obtendo comandos locais...");

            var connection = new DbHelper(_urlConexao);
            var dataReader = connection.GetDataReader(DbHelper.CriarComando(String.Format("SELECT [IdLojaOrigem],[IdLoja], [Indice], [ScriptSql], [GuidReplicacao], [DataCriacao], [StatusOk] FROM [Historico]..[ComandoReplicacaoLocal] where  IdLojaOrigem = {0} and StatusOk = 1 order by IdLojaOrigem, Indice", idLoja), 120, CommandType.Text));

            var comandos = new List<ComandoReplicacaoLocal>();

            while (dataReader.Read())
                comandos.Add(new ComandoReplicacaoLocal
                {
                    IdLojaOrigem = Convert.ToInt32(dataReader["IdLojaOrigem"]),
                    DataCriacao = Convert.ToDateTime(dataReader["DataCriacao"]),
                    GuidReplicacao = dataReader["GuidReplicacao"].ToString(),
                    IdLoja = Convert.ToInt32(dataReader["IdLoja"]),
                    Indice = Convert.ToInt64(dataReader["Indice"]),
                    ScriptSql = dataReader["ScriptSql"].ToString(),
                    SyncOk = (dataReader["StatusOk"] != DBNull.Value && Convert.ToBoolean(dataReader["StatusOk"]))
                });

            return comandos;
        }

        /// <summary>
        /// Sets StatusOk for the single row that matches all four columns of the table's primary
        /// key. Callers pass "1" for applied and "0" for pending, and a null command does nothing.
        /// </summary>
        private void MudarStatusSyncComandos(ComandoReplicacaoLocal comandoReplicacao, string status)
        {
            if (comandoReplicacao == null)
                return;

            var connection = new DbHelper(_urlConexao);

            var comando =
                DbHelper.CriarComando("update historico..ComandoReplicacaoLocal set statusOk = @retorno where Indice = @indice and GuidReplicacao = @guid and IdLoja = @loja and IdLojaOrigem = @IdLojaOrigem;");
            comando.AddParametros("@retorno", status);
            comando.AddParametros("@indice", comandoReplicacao.Indice);
            comando.AddParametros("@IdLojaOrigem", comandoReplicacao.IdLojaOrigem);
            comando.AddParametros("@guid", comandoReplicacao.GuidReplicacao);
            comando.AddParametros("@loja", comandoReplicacao.IdLoja);
            connection.ExecuteNonQuery(comando);
        }

        private long GetUltimoIndiceLoja(int idLoja)
        {
            // Returns the highest local Indice received from that origin, or 0 when there is none.
            // For example, if local rows 1 to 1200 exist, the next fetch asks for Indice above
            // 1200.
            return Convert.ToInt64(new DbHelper().ExecuteScalar(DbHelper.CriarComando(String.Format("SELECT  COALESCE(MAX(Indice),0)  from historico..ComandoReplicacaoLocal where IdLojaOrigem = {0}", idLoja), 120, CommandType.Text)));
        }

        /// <summary>
        /// Fetch loop. Every 2 s it pulls new commands from each store into the local table. A store
        /// whose local read or insert throws is written to the console and skipped until the next
        /// pass; any other exception is written to the console and rethrown, which ends the loop.
        /// </summary>
        public void Inicio()
        {
            try
            {
                while (!_pararReplic)
                {
                    foreach (var conexao in _conexaoReplicacao)
                    {
                        try
                        {
                            // The local store number selects which remote rows to read, and
                            // conexao.IdLoja tags them as their origin.
                            ObtencaoDadosReplicacao(GerenciadorStatico.NumeroLoja, Cripto.Decrypt(conexao.UrlConexao),
                                GetUltimoIndiceLoja(conexao.IdLoja), conexao.IdLoja);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                        }
                    }

                    var tela = (FrmSync)Application.OpenForms["FrmSync"];
                    tela?.bgwIncio.ReportProgress(0, "Obtenção de dados de outras lojas em espera...");
                    Thread.Sleep(2000);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }
        
        /// <summary>
        /// Reading and applying are guarded, so one store's failure, or a brief outage of the
        /// local database, does not stop the others or the loop.
        /// </summary>
        private void Meio(ConexaoReplicacao conexao)
        {
            try
            {
                // At most 100 commands are applied per store per pass, so one busy store cannot
                // hold up the others for long.
                List<ComandoReplicacaoLocal> comandos = GetComandos(conexao.IdLoja);
                if (!(comandos.Count > 0))
                    return;

                PersistirComandos(comandos);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Loops over every store applying pending commands, with a 5 s pause between passes.
        /// TakeWhile stops partway through a pass once _pararReplic is set.
        /// </summary>
        public void Meio()
        {
            while (true)
            {
                if(_pararReplic)
                    break;

                foreach (var conexaoReplicacao in _conexaoReplicacao.TakeWhile(conexaoReplicacao => !_pararReplic))
                {
                    Meio(conexaoReplicacao);
                }

                var tela = (FrmSync)Application.OpenForms["FrmSync"];
                tela?.bgwMeio.ReportProgress(0, "Aguardando comandos...");
                Thread.Sleep(5000);
            }

            // Reached only after the loop has seen _pararReplic.
            _podeFechar = true;
        }

        /// <summary>
        /// Tests a connection by running SELECT GETDATE(), passing 20 to CriarComando instead of
        /// the 120 used elsewhere. Any exception returns false.
        /// </summary>
        private static bool ChecandoConexaoLoja(string conexao)
        {
            try
            {
                var connec = new DbHelper(conexao);
                connec.ExecuteScalar(DbHelper.CriarComando("SELECT GETDATE();", 20, CommandType.Text));

                GC.Collect();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns one text row per destination store with the count of local ComandoReplicacao
        /// rows where status = 0.
        /// </summary>
        public static DataTable GetComandosRestantes()
        {
            var connec = new DbHelper();
            return connec.GetDataTable(DbHelper.CriarComando("SELECT 'DESTA LOJA PARA A LOJA => ' + CAST(IDLOJA AS VARCHAR)+ ' => QTDE COMANDOS RESTANTES => '+ CAST(COUNT(*) AS VARCHAR) as INFO_LOJA FROM HISTORICO..COMANDOREPLICACAO where status = 0 GROUP BY IdLoja", 120, CommandType.Text));
        }

        /// <summary>
        /// Creates ComandoReplicacaoLocal in Historico only if it is missing. The table's primary
        /// key is (IdLoja, Indice, GuidReplicacao, IdLojaOrigem), with defaults of getdate() for
        /// DataCriacao and 0 for StatusOk, so newly inserted rows start pending.
        /// </summary>
        public static void ChecaTabelaComandoLocal()
        {
            var connection = new DbHelper();
            connection.ExecuteNonQuery(DbHelper.CriarComando(
                                    @"USE [Historico];
																	IF (NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = 'dbo' AND  TABLE_NAME = 'ComandoReplicacaoLocal'))
                                                                BEGIN 
                                                                CREATE TABLE [dbo].[ComandoReplicacaoLocal](
	                                                                [IdLojaOrigem] [int] NOT NULL,
	                                                                [IdLoja] [int] NOT NULL,
	                                                                [Indice] [bigint] NOT NULL,
	                                                                [GuidReplicacao] [varchar](75) NOT NULL,
	                                                                [ScriptSql] [text] NULL,
	                                                                [DataCriacao] [datetime] NULL,
                                                                    [StatusOk] [bit] NOT NULL,
                                                                 CONSTRAINT [PK_ComandoReplicacaoLocal] PRIMARY KEY CLUSTERED 
                                                                (
	                                                                [IdLoja] ASC,
	                                                                [Indice] ASC,
	                                                                [GuidReplicacao] ASC,
	                                                                [IdLojaOrigem] ASC
                                                                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                                                ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY];
                                                                ALTER TABLE [dbo].[ComandoReplicacaoLocal] ADD  CONSTRAINT [DF_ComandoReplicacaoLocal_DataCriacao]  DEFAULT (getdate()) FOR [DataCriacao]
                                                                ALTER TABLE [dbo].[ComandoReplicacaoLocal] ADD  CONSTRAINT [DF_ComandoReplicacaoLocal_StatusOk]  DEFAULT ((0)) FOR [StatusOk]
																								    END", 120, CommandType.Text));
        }

        /// <summary>
        /// Builds one UPDATE per ProdEstoque row of the local store that writes back its current
        /// quantity. A NULL lot becomes an empty string and single quotes are doubled, so a lot O'X
        /// becomes 'O''X'.
        /// </summary>
        private static DataTable BuscarEstoqueLojaNaoControlados()
        {
            var connection = new DbHelper();

            var comando =
                DbHelper.CriarComando(
                    string.Format("select 'UPDATE DETNEW..PRODESTOQUE SET QUANTIDADE = '+CAST(Quantidade AS varchar(20))+' WHERE CODPRODUTO = '+CAST(CodProduto AS varchar(20))+' AND CODEMPRESA = '+CAST(CodEmpresa AS varchar(20))+' AND LOTE = '''+REPLACE(COALESCE(lote,''),'''','''''')+''';' AS COMANDO_UPDATE from DETNEW..ProdEstoque WHERE CodEmpresa = {0};", GerenciadorStatico.NumeroLoja),
                    120, CommandType.Text);

            return connection.GetDataTable(comando);
        }

        /// <summary>
        /// Selects controlled products (MedControlado = 'S') that have positive local stock but no
        /// SNGPC..Prod_Estoque row for this store, and builds an UPDATE that sets each one's
        /// quantity to 0.
        /// </summary>
        private static DataTable BuscarProdutosParaZerar()
        {
            var connection = new DbHelper();

            var comando =
                DbHelper.CriarComando(
                    string.Format("select 'UPDATE DETNEW..PRODESTOQUE SET QUANTIDADE = 0 WHERE CODPRODUTO = '+CAST(CodProduto AS varchar(20))+' AND CODEMPRESA = {0}' AS COMANDO_UPDATE  from detnew..Produto where MedControlado = 'S' and CodProduto not in (select CodProd_Est from SNGPC..Prod_Estoque where loja_est = {1}) and CodProduto in (select CodProduto from detnew..ProdEstoque where Quantidade > 0 and CodEmpresa = {2});", GerenciadorStatico.NumeroLoja, GerenciadorStatico.NumeroLoja, GerenciadorStatico.NumeroLoja),
                    120, CommandType.Text);

            return connection.GetDataTable(comando);
        }

        /// <summary>
        /// Sums Quantidade_Est per controlled product for this store and builds an UPDATE that sets
        /// ProdEstoque to that sum.
        /// </summary>
        private static DataTable BuscarEstoqueLojaControlados()
        {
            var connection = new DbHelper();

            var comando =
                DbHelper.CriarComando(
                    string.Format("select 'UPDATE DETNEW..PRODESTOQUE SET QUANTIDADE = '+CAST(sum( Quantidade_Est) AS varchar(20))+' WHERE CODPRODUTO = '+CAST(CodProd_Est AS varchar(20))+' AND CODEMPRESA = '+CAST(Loja_Est AS varchar(20))+';' AS COMANDO_UPDATE from SNGPC..Prod_Estoque PE INNER JOIN DETNEW..Produto PROD ON PROD.CodProduto = PE.CodProd_Est WHERE Loja_Est = {0} AND PROD.MedControlado ='S' group by Loja_Est,CodProd_Est;", GerenciadorStatico.NumeroLoja),
                    120, CommandType.Text);

            return connection.GetDataTable(comando);
        }

        /// <summary>
        /// Puts the zeroing commands first and the summed-quantity commands after them in one list,
        /// so both run in that order in a single ExecuteNonQueryListaComandos call.
        /// </summary>
        private static void GeraComandoEstoquesControlados()
        {
            DataTable dtProdutosParaZerar = BuscarProdutosParaZerar();
            DataTable dtEstoqueLojaControlados = BuscarEstoqueLojaControlados();

            var comandos = new List<IDbCommand>();
            var stringBuilder = new StringBuilder();
            var i = 0;

            foreach (DataRow dataRow in dtProdutosParaZerar.Rows)
            {
                stringBuilder.Append(dataRow["COMANDO_UPDATE"]);
                i++;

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

            // Returns only when both sources are empty; an empty summed table still lets the
            // zeroing commands run.
            if (!(dtEstoqueLojaControlados.Rows.Count > 0) && !(comandos.Count > 0))
                return;

            // The counter and builder are reset so that a partial batch of zeroing statements is
            // never merged with the summed ones; for example, 30 zeroing and 10 summed rows give
            // commands of 25, 5 and 10.
            i = 0;
            stringBuilder = new StringBuilder();

            foreach (DataRow dataRow in dtEstoqueLojaControlados.Rows)
            {
                stringBuilder.Append(dataRow["COMANDO_UPDATE"]);
                i++;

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

            var connection = new DbHelper();
            connection.ExecuteNonQueryListaComandos(comandos, eTipoReplicacao.Replicar);
        }

    }
}
