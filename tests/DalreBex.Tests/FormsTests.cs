using BeltavikHelper;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DalreBex.Tests
{
    [Collection("Lojas")]
    public class FormsTests
    {
        private readonly Lojas _lojas;

        public FormsTests(Lojas lojas)
        {
            _lojas = lojas;
            lojas.Limpar();
            Tela.Login = null;
            Tela.Avisos.Clear();
        }

        [Fact]
        public void Primeira_partida_criptografa_as_urls_puras_e_deixa_as_ja_criptografadas()
        {
            var criptografada = Cripto.Encrypt(_lojas.Loja2);
            _lojas.Conexao(2, _lojas.Loja2, criptografar: false);
            _lojas.Conexao(3, criptografada, criptografar: false);

            Tela.Rodar(() =>
            {
                var tela = new FrmSync();
                tela.Show();
                Tela.Fechar(tela);
            });

            Assert.Equal(new[] { "2 " + criptografada, "3 " + criptografada }, _lojas.Linhas(_lojas.Loja1, "SELECT IdLoja, UrlConexao FROM Historico..ConexaoReplicacao ORDER BY IdLoja"));
            Assert.All(Sync._conexaoReplicacao, conexao => Assert.Equal(criptografada, conexao.UrlConexao));
        }

        [Fact]
        public void Login_so_passa_usuario_e_senha_desta_loja()
        {
            _lojas.Usuario("gerente", "1234", 1);
            _lojas.Usuario("outro", "1234", 2);

            Tela.Rodar(() =>
            {
                Assert.Equal("OK ", Entrar("gerente", "1234"));
                Assert.Equal("None Usuário ou senha inválidos.", Entrar("gerente", "4321"));
                Assert.Equal("None Usuário ou senha inválidos.", Entrar("outro", "1234"));
                Assert.Equal("None Informe o usuário e a senha.", Entrar("gerente", ""));
            });
        }

        private static string Entrar(string usuario, string senha)
        {
            using (var login = new FrmLoginSync())
            {
                login.Show();
                Tela.Campo<TextBox>(login, "txtUsuario").Text = usuario;
                Tela.Campo<TextBox>(login, "txtSenha").Text = senha;
                Tela.Campo<Button>(login, "btnEntrar").PerformClick();
                return login.DialogResult + " " + Tela.Campo<Label>(login, "lblMensagem").Text;
            }
        }

        [Fact]
        public void Parar_sync_com_login_termina_os_tres_lacos_e_Iniciar_sync_os_reinicia()
        {
            _lojas.Conexao(2, _lojas.Loja2);
            _lojas.Usuario("gerente", "1234", 1);

            Tela.Rodar(() =>
            {
                var tela = new FrmSync();
                tela.Show();
                var lacos = new[] { tela.bgwIncio, tela.bgwMeio, tela.bgwTermino };
                var iniciar = Tela.Campo<ToolStripButton>(tela, "btnIniciar");
                Assert.True(lacos.All(laco => laco.IsBusy));

                Tela.Login = new[] { "gerente", "1234" };
                Tela.Campo<ToolStripButton>(tela, "btnParar").PerformClick();

                Assert.True(Tela.Esperar(() => iniciar.Enabled));
                Assert.DoesNotContain(lacos, laco => laco.IsBusy);
                Assert.Equal(new[] { "Aviso" }, Tela.Avisos);

                iniciar.PerformClick();

                Assert.True(lacos.All(laco => laco.IsBusy));
                Assert.False(iniciar.Enabled);
                Tela.Fechar(tela);
            });
        }

        [Fact]
        public void Os_lacos_seguem_depois_de_uma_queda_do_banco_local()
        {
            _lojas.Conexao(2, _lojas.Loja2);
            _lojas.Fila(_lojas.Loja1, 2, "x");

            Tela.Rodar(() =>
            {
                var tela = new FrmSync();
                tela.Show();
                var restantes = Tela.Campo<Label>(tela, "lblInfoComandos");
                var antes = Tela.Esperar(() => restantes.Text.Contains("RESTANTES => 1"));

                // Longer than one pass of the fetch, apply and info loops.
                _lojas.Queda(8);
                _lojas.Fila(_lojas.Loja2, 1, "INSERT INTO DETNEW..Produto (CodProduto, MedControlado) VALUES (1, 'N');");
                _lojas.Fila(_lojas.Loja1, 2, "y");

                var painel = Tela.Esperar(() => restantes.Text.Contains("RESTANTES => 2"));
                var aplicado = Tela.Esperar(() => _lojas.Numero(_lojas.Loja1, "SELECT COUNT(*) FROM DETNEW..Produto") == 1);
                Tela.Fechar(tela);
                Assert.Equal(new[] { true, true, true }, new[] { antes, painel, aplicado });
            });
        }

        [Fact]
        public void Fechar_so_fecha_a_tela_depois_de_Parar_sync()
        {
            _lojas.Conexao(2, _lojas.Loja2);
            _lojas.Usuario("gerente", "1234", 1);

            Tela.Rodar(() =>
            {
                var tela = new FrmSync();
                tela.Show();
                var fechar = Tela.Campo<ToolStripButton>(tela, "btnFechar");

                tela.Close();
                Assert.True(tela.Visible);
                Assert.Equal(new[] { "DalreBex", "DalreBex" }, Tela.Avisos);

                Tela.Login = new[] { "gerente", "1234" };
                Tela.Campo<ToolStripButton>(tela, "btnParar").PerformClick();
                Assert.True(Tela.Esperar(() => fechar.Enabled));
                fechar.PerformClick();

                // A form left open would keep its info loop running into the next tests.
                var fechou = tela.IsDisposed;
                if (!fechou)
                    Tela.Fechar(tela);
                Assert.True(fechou);
            });
        }
    }
}
