using BeltavikHelper;
using BeltavikHelper.Db;
using System;
using System.Windows.Forms;

namespace DalreBex
{
    public partial class FrmLoginSync : Form
    {
        public FrmLoginSync()
        {
            InitializeComponent();
        }

        private void btnEntrar_Click(object sender, EventArgs e)
        {
            if (txtUsuario.Text.Trim().Length == 0 || txtSenha.Text.Length == 0)
            {
                lblMensagem.Text = @"Informe o usuário e a senha.";
                return;
            }

            // Só passa um usuário desta loja; a senha é gravada criptografada.
            var comando = DbHelper.CriarComando("SELECT COUNT(*) FROM Historico..UsuarioSync WHERE Login = @login AND Senha = @senha AND IdLoja = @loja");
            comando.AddParametros("@login", txtUsuario.Text.Trim());
            comando.AddParametros("@senha", Cripto.Encrypt(txtSenha.Text));
            comando.AddParametros("@loja", GerenciadorStatico.NumeroLoja);

            if (Convert.ToInt32(new DbHelper().ExecuteScalar(comando)) == 0)
            {
                lblMensagem.Text = @"Usuário ou senha inválidos.";
                txtSenha.Clear();
                return;
            }

            DialogResult = DialogResult.OK;
        }
    }
}
