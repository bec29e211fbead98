namespace BeltavikHelper
{
    /// <summary>
    /// Replicar: o comando roda aqui e entra na fila de cada outra loja. NaReplicar: só roda aqui.
    /// </summary>
    public enum eTipoReplicacao
    {
        Replicar,
        NaReplicar
    }
}
