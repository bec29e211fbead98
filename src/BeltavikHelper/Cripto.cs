using System;
using System.Security.Cryptography;
using System.Text;

namespace BeltavikHelper
{
    /// <summary>
    /// Criptografia simétrica (AES) que todas as lojas compartilham, com o resultado em Base64.
    /// A chave e o vetor são fixos, então o mesmo texto sempre gera o mesmo resultado.
    /// </summary>
    public static class Cripto
    {
        private static readonly byte[] Chave = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("BeltavikHelper.Cripto.Chave"));
        private static readonly byte[] Vetor = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("BeltavikHelper.Cripto.Vetor"));

        public static string Encrypt(string texto)
        {
            using (var aes = Aes.Create())
            using (var transformador = aes.CreateEncryptor(Chave, Vetor))
            {
                var bytes = Encoding.UTF8.GetBytes(texto);
                return Convert.ToBase64String(transformador.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        public static string Decrypt(string texto)
        {
            using (var aes = Aes.Create())
            using (var transformador = aes.CreateDecryptor(Chave, Vetor))
            {
                var bytes = Convert.FromBase64String(texto);
                return Encoding.UTF8.GetString(transformador.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        /// <summary>
        /// Verdadeiro quando o texto foi gerado por Encrypt.
        /// </summary>
        public static bool TestaCriptografia(string texto)
        {
            try
            {
                Decrypt(texto);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
