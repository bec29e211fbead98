using System;

namespace BeltavikHelper
{
    /// <summary>
    /// Um comando vindo de outra loja, guardado em Historico..ComandoReplicacaoLocal.
    /// </summary>
    public class ComandoReplicacaoLocal
    {
        public int IdLojaOrigem { get; set; }
        public int IdLoja { get; set; }
        public long Indice { get; set; }
        public string ScriptSql { get; set; }
        public string GuidReplicacao { get; set; }
        public DateTime DataCriacao { get; set; }
        public bool SyncOk { get; set; }
    }
}
