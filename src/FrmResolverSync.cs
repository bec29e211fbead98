/*
 * Shows the rows bound to a grid and puts the decrypted "comando" value of the single selected row
 * into the text box. The delete and save buttons each open FrmLoginSync first and stop unless it
 * returns OK. Next they need exactly one selected row, from which they read "indice" and "guid";
 * save also takes "loja" and the edited text encrypted again.
 */
using BeltavikHelper;
using System;
using System.Data;
using System.Windows.Forms;

namespace DalreBex
{
    public partial class FrmResolverSync : Form
    {
        public FrmResolverSync()
        {
            InitializeComponent();
            // The designer binds only "loja" and "retorno", so turning off auto-generation keeps
            // source columns such as "comando", "indice" and "guid" out of the grid.
            dgvComandosErros.AutoGenerateColumns = false;
        }

        private void FrmResolverSync_Load(object sender, EventArgs e)
        {

        }

        private void dgvComandosErros_SelectionChanged(object sender, EventArgs e)
        {
            if (dgvComandosErros.RowCount <= 0)
                return;
            // MultiSelect is false, so this mostly skips the moments when the selection is cleared
            // or the grid is rebound.
            if (dgvComandosErros.SelectedRows.Count != 1)
                return;

            // The cast only works when the grid is bound to a DataTable or DataView.
            var item = (DataRowView)dgvComandosErros.SelectedRows[0].DataBoundItem;

            txtComando.Text = Cripto.Decrypt(item.Row["comando"].ToString());
        }

        private void dgvComandosErros_DoubleClick(object sender, EventArgs e)
        {
            // Reloads the row's text, which replaces any unsaved edits in txtComando.
            dgvComandosErros_SelectionChanged(dgvComandosErros, null);
        }

        private void btnRecarregar_Click(object sender, EventArgs e)
        {
            
        }

        private void btnDeletarComando_Click(object sender, EventArgs e)
        {
            var login = new FrmLoginSync();
            if (login.ShowDialog() != DialogResult.OK)
                return;

            if (dgvComandosErros.RowCount <= 0)
                return;
            if (dgvComandosErros.SelectedRows.Count != 1)
                return;
            var item = (DataRowView)dgvComandosErros.SelectedRows[0].DataBoundItem;

            // Convert.ToInt64 throws InvalidCastException when the cell holds DBNull.
            var indice = Convert.ToInt64(item.Row["indice"]);
            var guid = Convert.ToString(item.Row["guid"]);
            var sync = new Sync();
        }

        private void btnSalvarModificacaoComando_Click(object sender, EventArgs e)
        {
            var login = new FrmLoginSync();
            if (login.ShowDialog() != DialogResult.OK)
                return;

            if (dgvComandosErros.RowCount <= 0)
                return;
            if (dgvComandosErros.SelectedRows.Count != 1)
                return;
            var item = (DataRowView)dgvComandosErros.SelectedRows[0].DataBoundItem;

            // Encrypt is the reverse of the Decrypt used when the row was selected.
            var comando = Cripto.Encrypt(txtComando.Text);
            var loja = Convert.ToInt32(item.Row["loja"]);

            var indice = Convert.ToInt64(item.Row["indice"]);
            var guid = Convert.ToString(item.Row["guid"]);
            var sync = new Sync();
        }
    }
}
