namespace DalreBex
{
    partial class FrmSync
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnIniciar = new System.Windows.Forms.ToolStripButton();
            this.btnParar = new System.Windows.Forms.ToolStripButton();
            this.btnVerComandos = new System.Windows.Forms.ToolStripButton();
            this.btnOcultar = new System.Windows.Forms.ToolStripButton();
            this.btnFechar = new System.Windows.Forms.ToolStripButton();
            this.lblInfo = new System.Windows.Forms.Label();
            this.bgwIncio = new System.ComponentModel.BackgroundWorker();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lblInfoComandos = new System.Windows.Forms.Label();
            this.bgwInformacao = new System.ComponentModel.BackgroundWorker();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.lblInfoLoja = new System.Windows.Forms.Label();
            this.bgwEstoque = new System.ComponentModel.BackgroundWorker();
            this.bgwTermino = new System.ComponentModel.BackgroundWorker();
            this.bgwMeio = new System.ComponentModel.BackgroundWorker();
            this.lblInfoBucarComandos = new System.Windows.Forms.Label();
            this.lblInfoDelecao = new System.Windows.Forms.Label();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIcon
            // 
            this.notifyIcon.Text = "DalreBex";
            this.notifyIcon.Visible = true;
            this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnIniciar,
            this.btnParar,
            this.btnVerComandos,
            this.btnOcultar,
            this.btnFechar});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(1091, 39);
            this.toolStrip1.TabIndex = 8;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnIniciar
            // 
            this.btnIniciar.Image = global::DalreBex.Properties.Resources.synchronize_ftp_password_32px;
            this.btnIniciar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnIniciar.Name = "btnIniciar";
            this.btnIniciar.Size = new System.Drawing.Size(136, 36);
            this.btnIniciar.Text = "INICIAR SYNC";
            this.btnIniciar.Click += new System.EventHandler(this.btnIniciar_Click);
            // 
            // btnParar
            // 
            this.btnParar.Image = global::DalreBex.Properties.Resources.stop_32px;
            this.btnParar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnParar.Name = "btnParar";
            this.btnParar.Size = new System.Drawing.Size(130, 36);
            this.btnParar.Text = "PARAR SYNC";
            this.btnParar.Click += new System.EventHandler(this.btnParar_Click);
            // 
            // btnVerComandos
            // 
            this.btnVerComandos.Enabled = false;
            this.btnVerComandos.Image = global::DalreBex.Properties.Resources.warning_32px;
            this.btnVerComandos.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnVerComandos.Name = "btnVerComandos";
            this.btnVerComandos.Size = new System.Drawing.Size(201, 36);
            this.btnVerComandos.Text = "MOSTRAR COMANDOS";
            this.btnVerComandos.Click += new System.EventHandler(this.btnVerComandos_Click);
            // 
            // btnOcultar
            // 
            this.btnOcultar.Image = global::DalreBex.Properties.Resources.arrow_down_32px;
            this.btnOcultar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOcultar.Name = "btnOcultar";
            this.btnOcultar.Size = new System.Drawing.Size(144, 36);
            this.btnOcultar.Text = "OCULTAR TELA";
            this.btnOcultar.Click += new System.EventHandler(this.btnOcultar_Click);
            // 
            // btnFechar
            // 
            this.btnFechar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnFechar.Image = global::DalreBex.Properties.Resources.cancel_32px;
            this.btnFechar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFechar.Name = "btnFechar";
            this.btnFechar.Size = new System.Drawing.Size(99, 36);
            this.btnFechar.Text = "FECHAR";
            this.btnFechar.Click += new System.EventHandler(this.btnFechar_Click);
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfo.ForeColor = System.Drawing.Color.White;
            this.lblInfo.Location = new System.Drawing.Point(0, 77);
            this.lblInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(1091, 26);
            this.lblInfo.TabIndex = 9;
            // 
            // bgwIncio
            // 
            this.bgwIncio.WorkerReportsProgress = true;
            this.bgwIncio.WorkerSupportsCancellation = true;
            this.bgwIncio.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwInicio_DoWork);
            this.bgwIncio.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwInicio_ProgressChanged);
            this.bgwIncio.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwInicio_RunWorkerCompleted);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 2000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lblInfoComandos
            // 
            this.lblInfoComandos.BackColor = System.Drawing.Color.PaleGreen;
            this.lblInfoComandos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInfoComandos.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfoComandos.Location = new System.Drawing.Point(0, 155);
            this.lblInfoComandos.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInfoComandos.Name = "lblInfoComandos";
            this.lblInfoComandos.Size = new System.Drawing.Size(1091, 420);
            this.lblInfoComandos.TabIndex = 10;
            // 
            // bgwInformacao
            // 
            this.bgwInformacao.WorkerReportsProgress = true;
            this.bgwInformacao.WorkerSupportsCancellation = true;
            this.bgwInformacao.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwInformacao_DoWork);
            this.bgwInformacao.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwInformacao_ProgressChanged);
            this.bgwInformacao.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwInformacao_RunWorkerCompleted);
            // 
            // timer2
            // 
            this.timer2.Interval = 500;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // lblInfoLoja
            // 
            this.lblInfoLoja.BackColor = System.Drawing.Color.Maroon;
            this.lblInfoLoja.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInfoLoja.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfoLoja.ForeColor = System.Drawing.Color.White;
            this.lblInfoLoja.Location = new System.Drawing.Point(0, 39);
            this.lblInfoLoja.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInfoLoja.Name = "lblInfoLoja";
            this.lblInfoLoja.Size = new System.Drawing.Size(1091, 38);
            this.lblInfoLoja.TabIndex = 11;
            this.lblInfoLoja.Text = "INFORMAÇÃO";
            this.lblInfoLoja.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // bgwEstoque
            // 
            this.bgwEstoque.WorkerReportsProgress = true;
            this.bgwEstoque.WorkerSupportsCancellation = true;
            this.bgwEstoque.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwEstoque_DoWork);
            this.bgwEstoque.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwEstoque_ProgressChanged);
            this.bgwEstoque.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwEstoque_RunWorkerCompleted);
            // 
            // bgwTermino
            // 
            this.bgwTermino.WorkerReportsProgress = true;
            this.bgwTermino.WorkerSupportsCancellation = true;
            this.bgwTermino.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwTermino_DoWork);
            this.bgwTermino.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwTermino_ProgressChanged);
            this.bgwTermino.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwTermino_RunWorkerCompleted);
            // 
            // bgwMeio
            // 
            this.bgwMeio.WorkerReportsProgress = true;
            this.bgwMeio.WorkerSupportsCancellation = true;
            this.bgwMeio.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwMeio_DoWork);
            this.bgwMeio.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwMeio_ProgressChanged);
            this.bgwMeio.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwMeio_RunWorkerCompleted);
            // 
            // lblInfoBucarComandos
            // 
            this.lblInfoBucarComandos.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblInfoBucarComandos.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInfoBucarComandos.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfoBucarComandos.ForeColor = System.Drawing.Color.White;
            this.lblInfoBucarComandos.Location = new System.Drawing.Point(0, 103);
            this.lblInfoBucarComandos.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInfoBucarComandos.Name = "lblInfoBucarComandos";
            this.lblInfoBucarComandos.Size = new System.Drawing.Size(1091, 26);
            this.lblInfoBucarComandos.TabIndex = 12;
            // 
            // lblInfoDelecao
            // 
            this.lblInfoDelecao.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblInfoDelecao.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInfoDelecao.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfoDelecao.ForeColor = System.Drawing.Color.White;
            this.lblInfoDelecao.Location = new System.Drawing.Point(0, 129);
            this.lblInfoDelecao.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInfoDelecao.Name = "lblInfoDelecao";
            this.lblInfoDelecao.Size = new System.Drawing.Size(1091, 26);
            this.lblInfoDelecao.TabIndex = 13;
            // 
            // FrmSync
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1091, 575);
            this.ControlBox = false;
            this.Controls.Add(this.lblInfoComandos);
            this.Controls.Add(this.lblInfoDelecao);
            this.Controls.Add(this.lblInfoBucarComandos);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblInfoLoja);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSync";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DalreBex";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmSync_FormClosing);
            this.Load += new System.EventHandler(this.FrmSync_Load);
            this.SizeChanged += new System.EventHandler(this.FrmSync_SizeChanged);
            this.Resize += new System.EventHandler(this.FrmSync_Resize);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnIniciar;
        private System.Windows.Forms.ToolStripButton btnParar;
        private System.Windows.Forms.ToolStripButton btnVerComandos;
        private System.Windows.Forms.ToolStripButton btnOcultar;
        private System.Windows.Forms.ToolStripButton btnFechar;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Timer timer1;
        public System.ComponentModel.BackgroundWorker bgwIncio;
        private System.Windows.Forms.Label lblInfoComandos;
        public System.ComponentModel.BackgroundWorker bgwInformacao;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.Label lblInfoLoja;
        public System.ComponentModel.BackgroundWorker bgwEstoque;
        public System.ComponentModel.BackgroundWorker bgwTermino;
        public System.ComponentModel.BackgroundWorker bgwMeio;
        private System.Windows.Forms.Label lblInfoBucarComandos;
        private System.Windows.Forms.Label lblInfoDelecao;
    }
}
