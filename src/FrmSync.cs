/*
 * Runs the replication control window: it starts three replication workers that share one Sync
 * object (Inicio, Meio, Termino) and an information worker, and each posts status text to its own
 * label through ProgressChanged. Static flags on Sync coordinate stopping: the stop button sets
 * Sync._pararReplic, and timer1 polls every two seconds, cancelling workers and recomputing
 * Sync._podeFechar until none of the three is busy. The information worker loops for the life of
 * the process, showing remaining commands and driving the nightly stock run through timer2 and
 * bgwEstoque. When minimized, the form hides behind the tray icon.
 */
using BeltavikHelper;
using BeltavikHelper.Db;
using DalreBex.Properties;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DalreBex
{
    public partial class FrmSync : Form
    {
        /// <summary>
        /// Each of the Inicio, Meio and Termino workers calls one method on this same instance.
        /// </summary>
        readonly Sync sync = new Sync();

        public FrmSync()
        {
            InitializeComponent();

            // Icone no task bar e tela //
            Bitmap bitmap = Resources.synchronize_ftp_password_32px;
            // The window icon is built from the start button's bitmap and reused for the tray
            // icon, so both show the same image.
            Icon = Icon.FromHandle(bitmap.GetHicon());
            notifyIcon.Icon = Icon;
            // Icone no task bar e tela //

            GerenciadorStatico.NumeroLoja = Settings.Default.NUM_LOJA_LOCAL; // NÃO ALTERAR DEVIDO FIXAR LOGINS POR LOJA
            lblInfoLoja.Text = $@"ATENÇÃO APLICATIVO EXCUTANDO COMO LOJA [ {GerenciadorStatico.NumeroLoja} ]";
        }

        public sealed override string Text { get => base.Text; set => base.Text = value; }

        /// <summary>
        /// Called from BuscarInfo on the worker thread. It joins the INFO_LOJA value of every row,
        /// one per line, and posts the text through ReportProgress so that
        /// bgwInformacao_ProgressChanged sets the label on the UI thread. An empty table posts an
        /// empty string, which clears the label.
        /// </summary>
        public void SetarInfoLista(DataTable dt)
        {
            StringBuilder builderDetalhamento = new StringBuilder();

            foreach (DataRow dataRow in dt.Rows)
            {
                builderDetalhamento.AppendLine(dataRow["INFO_LOJA"].ToString());
            }

            bgwInformacao.ReportProgress(0, builderDetalhamento.ToString());
        }

        #region Evento
        /// <summary>
        /// The two checks are independent, so a user closing during replication can get both
        /// warnings. Closing succeeds only after stop was requested and timer1 has found all three
        /// workers idle.
        /// </summary>
        private void FrmSync_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!Sync._pararReplic)
            {
                MessageBox.Show("Pare a replicação antes de fechar o aplicativo.", "DalreBex", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }

            if (!Sync._podeFechar)
            {
                MessageBox.Show("Aguarde a replicação parar antes de fechar o aplicativo.", "DalreBex", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }

        private void FrmSync_Load(object sender, EventArgs e)
        {
            // This one-hour interval replaces the designer's 500 ms.
            timer2.Interval = 3600000; // Espera tempo suficiente para não executar criação de comandos automáticos antes do termino da replicação //

            // Runs before any worker is launched; the workers start at the end of Load.
            Sync.ChecaTabelaComandoLocal();

            // CRIPTOGRAFIA URL BELTAVIK REMOTO //
            int countCriptog = 0;
            // Every connection whose URL fails Cripto.TestaCriptografia is rewritten, and the
            // count tells whether the cached list is now stale.
            foreach (ConexaoReplicacao conexaoReplicacao in ConexaoReplicacao.GetListConexaoReplic().Where(conexaoReplicacao => !Cripto.TestaCriptografia(conexaoReplicacao.UrlConexao)))
            {
                ConexaoReplicacao.UpdateCripografaUrl(conexaoReplicacao);
                countCriptog++;
            }

            if (countCriptog > 0)
            {
                // The cached connection list is reloaded only when at least one row changed, so
                // the workers started below read the updated rows.
                Sync._conexaoReplicacao = ConexaoReplicacao.GetListConexaoReplic();
            }
            // CRIPTOGRAFIA URL BELTAVIK REMOTO //

            btnIniciar_Click(btnIniciar, null);
        }

        private void FrmSync_Resize(object sender, EventArgs e)
        {
            // The form has no control box, so minimizing comes from btnOcultar; after that the
            // tray icon is the only way back.
            if (WindowState == FormWindowState.Minimized)
            {
                // Esconde a tela //
                Hide();
                // Ativa icone task bar
                notifyIcon.Visible = true;
            }
        }

        private void FrmSync_SizeChanged(object sender, EventArgs e)
        {

        }

        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Mostra a tela novamente //
            Show();
            // The window must return to Normal, or it would reappear minimized and Resize would
            // hide it again.
            WindowState = FormWindowState.Normal;
            BringToFront();
            // Esconde icone da task bar
            notifyIcon.Visible = false;
        }

        /// <summary>
        /// Both flags are cleared first, or timer1 would treat the workers as already stopped. Each
        /// worker starts only if it is idle. bgwInformacao never finishes, so its check stops a
        /// second copy from starting. Exceptions from RunWorkerAsync are swallowed.
        /// </summary>
        private void btnIniciar_Click(object sender, EventArgs e)
        {
            Sync._pararReplic = false;
            Sync._podeFechar = false;
            btnFechar.Enabled = false;
            btnIniciar.Enabled = false;
            btnParar.Enabled = true;
            // Restarts the polling that timer1_Tick switches off once all workers have stopped.
            timer1.Enabled = true;

            try
            {
                if (!bgwInformacao.IsBusy)
                {
                    bgwInformacao.RunWorkerAsync();
                }

                // back ground do inicio //
                if (!bgwIncio.IsBusy)
                {
                    bgwIncio.RunWorkerAsync();
                }
                // back ground do inicio //

                // back ground do meio //
                if (!bgwMeio.IsBusy)
                {
                    bgwMeio.RunWorkerAsync();
                }
                // back ground do meio //

                // back ground do termino //
                if (!bgwTermino.IsBusy)
                {
                    bgwTermino.RunWorkerAsync();
                }
                // back ground do termino //
            }
            catch { }
        }

        /// <summary>
        /// After a successful login this only raises the stop flag. The actual cancellation happens
        /// in timer1_Tick, and btnIniciar stays disabled until then.
        /// </summary>
        private void btnParar_Click(object sender, EventArgs e)
        {
            FrmLoginSync frmLoginSync = new FrmLoginSync();

            if (frmLoginSync.ShowDialog() != DialogResult.OK)
                return;

            Sync._pararReplic = true;
            btnParar.Enabled = false;
        }

        private void btnVerComandos_Click(object sender, EventArgs e)
        {
            FrmLoginSync frmLoginSync = new FrmLoginSync();

            if (frmLoginSync.ShowDialog() != DialogResult.OK)
                return;

            FrmResolverSync frmResolverSync = new FrmResolverSync();
            frmResolverSync.ShowDialog();
        }

        private void btnOcultar_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Login is asked before the state checks, so a user who logs in can still be refused.
        /// Close then runs FrmSync_FormClosing, which repeats the same checks.
        /// </summary>
        private void btnFechar_Click(object sender, EventArgs e)
        {
            FrmLoginSync frmLoginSync = new FrmLoginSync();

            if (frmLoginSync.ShowDialog() != DialogResult.OK)
                return;

            if (!Sync._pararReplic)
            {
                MessageBox.Show("Pare a replicação antes de fechar o aplicativo.", "DalreBex", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            else if (!Sync._podeFechar)
            {
                MessageBox.Show("Aguarde a replicação parar antes de fechar o aplicativo.", "DalreBex", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Close();
        }

        #region Replicação inicio

        /// <summary>
        /// A failure in sync.Inicio is swallowed, so the worker just ends, the stopped text is
        /// shown, and timer1 counts it as idle.
        /// </summary>
        private void bgwInicio_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                sync.Inicio();
            }
            catch { }
        }

        /// <summary>
        /// UserState is expected to be the status string, because ToString is called on it.
        /// </summary>
        private void bgwInicio_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblInfoBucarComandos.Text = e.UserState.ToString();
        }

        private void bgwInicio_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lblInfoBucarComandos.Text = @"(Obtenção de comandos)Replicação parada...";
        }
        #endregion

        /// <summary>
        /// CancelAsync only sets CancellationPending, and the Sync methods have to observe it.
        /// Inicio and Meio are cancelled on the stop flag, but Termino's cancellation depends on
        /// _podeFechar.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (bgwIncio.IsBusy && Sync._pararReplic)
                bgwIncio.CancelAsync();

            if (bgwMeio.IsBusy && Sync._pararReplic)
                bgwMeio.CancelAsync();

            if (bgwTermino.IsBusy && Sync._podeFechar)
                bgwTermino.CancelAsync();

            // Recomputed on every tick from the three workers only. For example, Inicio and Meio
            // idle with Termino busy gives false. bgwInformacao and bgwEstoque are not counted.
            Sync._podeFechar = !bgwIncio.IsBusy && !bgwMeio.IsBusy && !bgwTermino.IsBusy;

            if (bgwIncio.IsBusy || bgwMeio.IsBusy || bgwTermino.IsBusy)
                return;

            // Once all three are idle the timer switches itself off, so the message appears once
            // per stop. This also happens when the workers end by themselves, for example after a
            // swallowed exception, without stop being pressed.
            timer1.Enabled = false;
            btnFechar.Enabled = Sync._podeFechar;

            MessageBox.Show(@"Dalrebex esta parado agora...", @"Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
            btnIniciar.Enabled = true;
        }

        #region Informações do sistema
        private void bgwInformacao_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                BuscarInfo();
            }
            catch { }
        }

        private void bgwInformacao_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblInfoComandos.Text = e.UserState.ToString();
        }

        private void bgwInformacao_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Runs on bgwInformacao's thread and never returns, so that worker stays busy. Each pass
        /// posts the remaining commands, waits five seconds and then evaluates the stock schedule.
        /// </summary>
        private void BuscarInfo()
        {
            while (true)
            {
                try
                {
                    SetarInfoLista(Sync.GetComandosRestantes());
                    Thread.Sleep(5000);

                    TrabalhoEstoque();
                }
                catch
                {
                    // A failed pass, e.g. during a brief database outage, is tried again after 5
                    // seconds.
                    Thread.Sleep(5000);
                }
            }
        }

        #endregion

        #region Estoque
        private void bgwEstoque_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Sync.GerarComandosEstoques();
            }
            catch { }
        }

        /// <summary>
        /// When INTEGRACAO is set, the stock run is switched off. Otherwise a pass between 23:00
        /// and 23:05 arms timer2, and later passes call timer2_Tick directly. For example, if a
        /// pass at 23:02 arms it, a pass at 23:10 returns early inside timer2_Tick, and a pass at
        /// 23:31 starts bgwEstoque.
        /// </summary>
        private void TrabalhoEstoque()
        {
            // Integração pausa geração de comando automatica de estoque 
            if (Settings.Default.INTEGRACAO)
            {
                timer2.Enabled = false;
                return;
            }
            // Integração pausa geração de comando automatica de estoque

            // ChecaPodeReplicarEstoque no horario de menor movimento //
            if (ChecaPodeReplicarEstoque(23, 0, 23, 5))
                timer2.Enabled = true;

            if (!timer2.Enabled)
                return;

            timer2_Tick(timer2, null);
        }

        private void bgwEstoque_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        /// <summary>
        /// Disarming here means the next stock run needs another pass inside the 23:00–23:05
        /// window.
        /// </summary>
        private void bgwEstoque_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            timer2.Enabled = false;
        }

        /// <summary>
        /// Both ends are inclusive. When start is before end the range lies within one day;
        /// otherwise it wraps past midnight. For example, (22,0,2,0) accepts 23:30 and 01:00 but
        /// rejects 12:00. When start equals end, every time matches, and that includes the all-zero
        /// defaults.
        /// </summary>
        private bool ChecaPodeReplicarEstoque(int horaInicial = 0, int minIncial = 0, int horaFinal = 0, int minFinal = 0)
        {
            TimeSpan dInicial = new TimeSpan(horaInicial, minIncial, 0);
            TimeSpan dFinal = new TimeSpan(horaFinal, minFinal, 0);
            TimeSpan dAtual = DateTime.Now.TimeOfDay;

            return dInicial < dFinal
                ? dInicial <= dAtual && dAtual <= dFinal
                : dAtual <= dFinal || dInicial <= dAtual;
        }

        /// <summary>
        /// Checked in order: the 23:30–23:35 window, no commands held for integration, and the
        /// worker not already running. Only then does stock generation start, and timer2 is
        /// disarmed, so the run happens at most once per arming.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            if (!ChecaPodeReplicarEstoque(23, 30, 23, 35)) return;
            if (Sync.ContaComandosParadosParaIntegracao() > 0) return;


            if (bgwEstoque.IsBusy) return;
            bgwEstoque.RunWorkerAsync();
            timer2.Enabled = false;

        }
        #endregion

        private void bgwTermino_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Runs on the shared sync object, and failures are swallowed like those of the
                // other workers.
                sync.Termino();
            }
            catch { }
        }

        #region Meio
        private void bgwMeio_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                sync.Meio();
            }
            catch { }
        }

        /// <summary>
        /// Each replication worker writes to its own label and leaves a fixed stopped text there
        /// when it completes.
        /// </summary>
        private void bgwMeio_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblInfo.Text = e.UserState.ToString();
        }

        private void bgwMeio_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lblInfo.Text = @"(Persistência local)Replicação parada...";
        }
        #endregion

        private void bgwTermino_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblInfoDelecao.Text = e.UserState.ToString();
        }

        private void bgwTermino_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lblInfoDelecao.Text = @"(Deleção)Replicação parada...";
        }
        #endregion
    }
}
