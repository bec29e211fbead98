using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace DalreBex.Tests
{
    /// <summary>
    /// Runs forms on one STA thread (under Xvfb), as the program has one UI thread: Mono's WinForms
    /// delivers BackgroundWorker completions to the first UI thread only. Every 200 ms that thread
    /// answers the dialogs the forms open: a FrmLoginSync with the login set in Login, a message box
    /// by closing it.
    /// </summary>
    public static class Tela
    {
        public static readonly List<string> Avisos = new List<string>();
        public static string[] Login;
        private static readonly BlockingCollection<Action> Fila = new BlockingCollection<Action>();

        static Tela()
        {
            var thread = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) => Responder();
                timer.Start();
                foreach (var acao in Fila.GetConsumingEnumerable())
                    acao();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Rodar(Action acao)
        {
            Exception erro = null;
            using (var feito = new ManualResetEventSlim())
            {
                Fila.Add(() =>
                {
                    try { acao(); }
                    catch (Exception e) { erro = e; }
                    finally { feito.Set(); }
                });
                feito.Wait();
            }
            if (erro != null)
                ExceptionDispatchInfo.Capture(erro).Throw();
        }

        private static void Responder()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form is FrmLoginSync && Login != null)
                {
                    Campo<TextBox>(form, "txtUsuario").Text = Login[0];
                    Campo<TextBox>(form, "txtSenha").Text = Login[1];
                    Campo<Button>(form, "btnEntrar").PerformClick();
                }
                else if (form.GetType().Name == "MessageBoxForm")
                {
                    Avisos.Add(form.Text);
                    form.Close();
                }
            }
        }

        public static T Campo<T>(object form, string nome) =>
            (T)form.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);

        public static bool Esperar(Func<bool> condicao, int segundos = 60)
        {
            var limite = DateTime.Now.AddSeconds(segundos);
            while (!condicao() && DateTime.Now < limite)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return condicao();
        }

        /// <summary>Stops the loops as PARAR SYNC does, waits for FrmSync to take them as stopped, and closes it.</summary>
        public static void Fechar(FrmSync tela)
        {
            Sync._pararReplic = true;
            Esperar(() => Campo<ToolStripButton>(tela, "btnIniciar").Enabled);
            tela.Close();
            tela.Dispose();
            // The next FrmSync's loops find their form by name in OpenForms.
            Esperar(() => !Application.OpenForms.Cast<Form>().Contains(tela));
        }
    }
}
