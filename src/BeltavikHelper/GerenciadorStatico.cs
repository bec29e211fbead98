namespace BeltavikHelper
{
    /// <summary>
    /// Valores globais do aplicativo.
    /// </summary>
    public static class GerenciadorStatico
    {
        /// <summary>
        /// Número desta loja.
        /// </summary>
        public static int NumeroLoja { get; set; }
    }
}
