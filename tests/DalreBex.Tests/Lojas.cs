using BeltavikHelper;
using BeltavikHelper.Db;
using DalreBex.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalreBex.Tests
{
    /// <summary>
    /// Starts the stand-ins from stubs/ on free ports: SQL Server for store 1 (this program) and
    /// store 2, and ApiWsPbm, which hands store 1's connection string to Sync.
    /// </summary>
    public sealed class Lojas : IDisposable
    {
        public readonly string Loja1, Loja2;
        private readonly List<Process> _processos = new List<Process>();
        private readonly string _raiz;
        private readonly int _porta1;
        private Process _servidor1;
        private readonly string _pasta = Path.Combine(Path.GetTempPath(), "dalrebex-testes-" + Guid.NewGuid().ToString("N"));

        public Lojas()
        {
            var raiz = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(raiz, "stubs", "tds_server.py")))
                raiz = Path.GetDirectoryName(raiz.TrimEnd(Path.DirectorySeparatorChar));
            _raiz = raiz;
            var esquema = Path.Combine(raiz, "src", "Sql", "Esquema.sql");
            Loja1 = Url(_porta1 = Iniciar(raiz, "tds_server.py", $"--porta 0 --dados \"{_pasta}/loja1\" --init \"{esquema}\""));
            _servidor1 = _processos.Last();
            Loja2 = Url(Iniciar(raiz, "tds_server.py", $"--porta 0 --dados \"{_pasta}/loja2\" --init \"{esquema}\""));
            var ws = Iniciar(raiz, "apiwspbm.py", $"--porta 0 --conexao \"Provider=SQLOLEDB.1;{Loja1}\"");
            Settings.Default["DalreBex_ApiWsPbm_Service1"] = $"http://127.0.0.1:{ws}/Service1.asmx";
            DataBaseHelper.UrlBanco = Loja1;
            Sync.ChecaTabelaComandoLocal();
        }

        /// <summary>
        /// Without pooling and with a 2 s connect timeout, every connection tried while a server is
        /// down fails within 2 s, as in a longer outage, and none kept from before it fails after.
        /// </summary>
        public static string Url(int porta) => $"Data Source=127.0.0.1,{porta};Initial Catalog=Historico;User ID=sa;Password=stub;Pooling=false;Connect Timeout=2";

        /// <summary>A port that nothing listens on: a store that is out of reach.</summary>
        public static int PortaFechada()
        {
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            var porta = ((IPEndPoint)ouvinte.LocalEndpoint).Port;
            ouvinte.Stop();
            return porta;
        }

        private int Iniciar(string raiz, string stub, string argumentos)
        {
            var processo = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(raiz, "stubs", stub)}\" {argumentos}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            _processos.Add(processo);
            var linha = processo.StandardOutput.ReadLine() ?? throw new InvalidOperationException(stub + " não iniciou");
            return int.Parse(linha.Substring(linha.LastIndexOf(':') + 1));
        }

        /// <summary>Store 1's server goes down for the given seconds and comes back on the same port with its data.</summary>
        public void Queda(int segundos)
        {
            _servidor1.Kill();
            _servidor1.WaitForExit();
            _processos.Remove(_servidor1);
            Thread.Sleep(segundos * 1000);
            Iniciar(_raiz, "tds_server.py", $"--porta {_porta1} --dados \"{_pasta}/loja1\"");
            _servidor1 = _processos.Last();
        }

        /// <summary>Empties every table of both stores; each test writes what it needs.</summary>
        public void Limpar()
        {
            GerenciadorStatico.NumeroLoja = 1;
            DataBaseHelper.UrlBanco = Loja1;
            const string tabelas = "DELETE FROM Historico..ComandoReplicacao; DELETE FROM Historico..ConexaoReplicacao; DELETE FROM Historico..UsuarioSync; DELETE FROM DETNEW..Produto; DELETE FROM DETNEW..ProdEstoque; DELETE FROM SNGPC..Prod_Estoque;";
            Sql(Loja2, tabelas);
            Sql(Loja1, tabelas + " DELETE FROM Historico..ComandoReplicacaoLocal;");
        }

        public void Sql(string conexao, string sql, params object[] valores)
        {
            var comando = DbHelper.CriarComando(sql);
            for (var i = 0; i < valores.Length; i++)
                comando.AddParametros("@p" + i, valores[i]);
            new DbHelper(conexao).ExecuteNonQuery(comando);
        }

        public long Numero(string conexao, string sql) => Convert.ToInt64(new DbHelper(conexao).ExecuteScalar(DbHelper.CriarComando(sql)));

        /// <summary>Each row as its values joined by spaces.</summary>
        public string[] Linhas(string conexao, string sql) =>
            new DbHelper(conexao).GetDataTable(DbHelper.CriarComando(sql)).Rows.Cast<DataRow>()
                .Select(linha => string.Join(" ", linha.ItemArray)).ToArray();

        /// <summary>Lists a store in store 1's ConexaoReplicacao, its URL encrypted as after the first start.</summary>
        public void Conexao(int idLoja, string url, bool integracao = false, bool criptografar = true) =>
            Sql(Loja1, "INSERT INTO Historico..ConexaoReplicacao (IdLoja, UrlConexao, IsIntegracao) VALUES (@p0, @p1, @p2)",
                idLoja, criptografar ? Cripto.Encrypt(url) : url, integracao ? 1 : 0);

        /// <summary>Queues a command at a store, as the program queues it: encrypted.</summary>
        public void Fila(string conexao, int idLoja, string script) =>
            Sql(conexao, "INSERT INTO Historico..ComandoReplicacao (IdLoja, ScriptSql, GuidReplicacao) VALUES (@p0, @p1, @p2)", idLoja, Cripto.Encrypt(script), Guid.NewGuid().ToString());

        /// <summary>Stores a command fetched from another store in store 1's local table.</summary>
        public void Local(int origem, long indice, string script, int statusOk = 0) =>
            Sql(Loja1, "INSERT INTO Historico..ComandoReplicacaoLocal (IdLojaOrigem, IdLoja, Indice, ScriptSql, GuidReplicacao, StatusOk) VALUES (@p0, 1, @p1, @p2, @p3, @p4)",
                origem, indice, Cripto.Encrypt(script), "guid-" + indice, statusOk);

        public void Usuario(string login, string senha, int idLoja) =>
            Sql(Loja1, "INSERT INTO Historico..UsuarioSync (Login, Senha, IdLoja) VALUES (@p0, @p1, @p2)", login, Cripto.Encrypt(senha), idLoja);

        /// <summary>Runs one of Sync's loops until the condition holds, then stops it with _pararReplic.</summary>
        public static void UmaPassada(Action laco, Func<bool> pronto)
        {
            Sync._pararReplic = false;
            var thread = new Thread(() =>
            {
                try { laco(); }
                catch { /* Inicio rethrows what ends it; the assertions tell */ }
            });
            thread.Start();
            var limite = DateTime.Now.AddSeconds(60);
            while (!pronto() && DateTime.Now < limite)
                Thread.Sleep(200);
            Sync._pararReplic = true;
            thread.Join();
        }

        public void Dispose()
        {
            foreach (var processo in _processos)
                processo.Kill();
            Directory.Delete(_pasta, true);
        }
    }

    [CollectionDefinition("Lojas")]
    public class ColecaoLojas : ICollectionFixture<Lojas>
    {
    }
}
