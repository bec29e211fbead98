namespace DalreBex
{
    partial class FrmResolverSync
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dgvComandosErros = new System.Windows.Forms.DataGridView();
            this.colLoja = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colErro = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtComando = new System.Windows.Forms.RichTextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnRecarregar = new System.Windows.Forms.ToolStripButton();
            this.btnDeletarComando = new System.Windows.Forms.ToolStripButton();
            this.btnSalvarModificacaoComando = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgvComandosErros)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvComandosErros
            // 
            this.dgvComandosErros.AllowUserToAddRows = false;
            this.dgvComandosErros.AllowUserToDeleteRows = false;
            this.dgvComandosErros.AllowUserToOrderColumns = true;
            this.dgvComandosErros.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvComandosErros.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colLoja,
            this.colErro});
            this.dgvComandosErros.Dock = System.Windows.Forms.DockStyle.Top;
            this.dgvComandosErros.Location = new System.Drawing.Point(0, 25);
            this.dgvComandosErros.MultiSelect = false;
            this.dgvComandosErros.Name = "dgvComandosErros";
            this.dgvComandosErros.ReadOnly = true;
            this.dgvComandosErros.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvComandosErros.Size = new System.Drawing.Size(983, 140);
            this.dgvComandosErros.TabIndex = 0;
            this.dgvComandosErros.SelectionChanged += new System.EventHandler(this.dgvComandosErros_SelectionChanged);
            this.dgvComandosErros.DoubleClick += new System.EventHandler(this.dgvComandosErros_DoubleClick);
            // 
            // colLoja
            // 
            this.colLoja.DataPropertyName = "loja";
            this.colLoja.HeaderText = "LOJA";
            this.colLoja.Name = "colLoja";
            this.colLoja.ReadOnly = true;
            // 
            // colErro
            // 
            this.colErro.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colErro.DataPropertyName = "retorno";
            this.colErro.HeaderText = "ERRO";
            this.colErro.Name = "colErro";
            this.colErro.ReadOnly = true;
            // 
            // txtComando
            // 
            this.txtComando.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtComando.Location = new System.Drawing.Point(0, 165);
            this.txtComando.Name = "txtComando";
            this.txtComando.Size = new System.Drawing.Size(983, 402);
            this.txtComando.TabIndex = 1;
            this.txtComando.Text = "";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnRecarregar,
            this.btnDeletarComando,
            this.btnSalvarModificacaoComando});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(983, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnRecarregar
            // 
            this.btnRecarregar.Image = global::DalreBex.Properties.Resources.database_refresh_16px;
            this.btnRecarregar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRecarregar.Name = "btnRecarregar";
            this.btnRecarregar.Size = new System.Drawing.Size(83, 22);
            this.btnRecarregar.Text = "Recarregar";
            this.btnRecarregar.Click += new System.EventHandler(this.btnRecarregar_Click);
            // 
            // btnDeletarComando
            // 
            this.btnDeletarComando.Image = global::DalreBex.Properties.Resources.after_delete_16px;
            this.btnDeletarComando.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeletarComando.Name = "btnDeletarComando";
            this.btnDeletarComando.Size = new System.Drawing.Size(118, 22);
            this.btnDeletarComando.Text = "Deletar comando";
            this.btnDeletarComando.Click += new System.EventHandler(this.btnDeletarComando_Click);
            // 
            // btnSalvarModificacaoComando
            // 
            this.btnSalvarModificacaoComando.Image = global::DalreBex.Properties.Resources.accept_button_16px;
            this.btnSalvarModificacaoComando.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSalvarModificacaoComando.Name = "btnSalvarModificacaoComando";
            this.btnSalvarModificacaoComando.Size = new System.Drawing.Size(198, 22);
            this.btnSalvarModificacaoComando.Text = "Salvar modificação no comando";
            this.btnSalvarModificacaoComando.Click += new System.EventHandler(this.btnSalvarModificacaoComando_Click);
            // 
            // FrmResolverSync
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(983, 567);
            this.Controls.Add(this.txtComando);
            this.Controls.Add(this.dgvComandosErros);
            this.Controls.Add(this.toolStrip1);
            this.Name = "FrmResolverSync";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Resolver sync";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmResolverSync_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvComandosErros)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView dgvComandosErros;
        private System.Windows.Forms.RichTextBox txtComando;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnDeletarComando;
        private System.Windows.Forms.ToolStripButton btnRecarregar;
        private System.Windows.Forms.ToolStripButton btnSalvarModificacaoComando;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLoja;
        private System.Windows.Forms.DataGridViewTextBoxColumn colErro;
    }
}
