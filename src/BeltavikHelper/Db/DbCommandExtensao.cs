using System;
using System.Data;

namespace BeltavikHelper.Db
{
    public static class DbCommandExtensao
    {
        public static void AddParametros(this IDbCommand comando, string nome, object valor)
        {
            var parametro = comando.CreateParameter();
            parametro.ParameterName = nome;
            parametro.Value = valor ?? DBNull.Value;
            comando.Parameters.Add(parametro);
        }
    }
}
