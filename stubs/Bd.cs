// Stand-in for the maker's library Dalrazo.Bd, which can't be had, and for the Oracle package
// CS_B2X_VERIF_PKG, whose routine bodies live in the database: here they query one stand-in
// table, GGPEDTIP, through the unit of work's transaction.
using System.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Dalrazo.Bd.Llamadas;

namespace Dalrazo.Bd.Modelos
{
    public enum ControladorBD { ORACLE }
}

namespace Dalrazo.Bd.Llamadas
{
    public static class Funcion
    {
        /// <summary>
        /// Options of a routine call; nothing in them is read here.
        /// </summary>
        public struct Config
        {
        }
    }
}

namespace Dalrazo.Bd.Servicios
{
    public interface IUnidadDeTrabajo
    {
        IDbTransaction Transaccion { get; }
    }

    /// <summary>
    /// The scope's transaction, begun on the context's own connection the first time it is asked for.
    /// </summary>
    public class UnidadDeTrabajo : IUnidadDeTrabajo
    {
        private readonly DbContext contexto;

        public UnidadDeTrabajo(DbContext p_contexto)
        {
            this.contexto = p_contexto;
        }

        public IDbTransaction Transaccion => (this.contexto.Database.CurrentTransaction ?? this.contexto.Database.BeginTransaction()).GetDbTransaction();
    }
}

namespace Dalrazo.Bd
{
    public static class Cs_b2x_verif_pkg
    {
        /// <summary>
        /// Order types of a group and company, in a state, with the offer type that places them
        /// and the import option their template takes.
        /// </summary>
        public const string CREA_GGPEDTIP = "CREATE TABLE IF NOT EXISTS GGPEDTIP (EMPGRUPO_COD TEXT NOT NULL, EMP_COD TEXT NOT NULL, GGPEDTIP_COD TEXT NOT NULL, EST_COD TEXT NOT NULL, GGOFETIP_COD TEXT, OPCION TEXT, PRIMARY KEY (EMPGRUPO_COD, EMP_COD, GGPEDTIP_COD))";

        public static void VERIF_TIENE_PEDTIP(IDbTransaction intra_vta, string empgrupo_cod, string est_cod, string ggofetip_cod, out string? verific_message, Funcion.Config config)
        {
            var existe = Existe(intra_vta, "SELECT 1 FROM GGPEDTIP WHERE EMPGRUPO_COD = @empgrupo_cod AND EST_COD = @est_cod AND GGOFETIP_COD = @ggofetip_cod"
                , ("@empgrupo_cod", empgrupo_cod), ("@est_cod", est_cod), ("@ggofetip_cod", ggofetip_cod));
            verific_message = existe ? null : $"El tipo de oferta {ggofetip_cod} no tiene tipo de pedido";
        }

        public static int VERIF_PLANTILLA_PEDTIP(IDbTransaction intra_vta, string empgrupo_cod, string emp_cod, string est_cod, string ggpedtip_cod, string opcion, Funcion.Config config)
        {
            var existe = Existe(intra_vta, "SELECT 1 FROM GGPEDTIP WHERE EMPGRUPO_COD = @empgrupo_cod AND EMP_COD = @emp_cod AND EST_COD = @est_cod AND GGPEDTIP_COD = @ggpedtip_cod AND OPCION = @opcion"
                , ("@empgrupo_cod", empgrupo_cod), ("@emp_cod", emp_cod), ("@est_cod", est_cod), ("@ggpedtip_cod", ggpedtip_cod), ("@opcion", opcion));
            return existe ? 0 : 4;
        }

        private static bool Existe(IDbTransaction p_transaccion, string p_consulta, params (string Nombre, string Valor)[] p_parametros)
        {
            using var comando = p_transaccion.Connection!.CreateCommand();
            comando.Transaction = p_transaccion;
            comando.CommandText = p_consulta;
            foreach (var (nombre, valor) in p_parametros)
            {
                var parametro = comando.CreateParameter();
                parametro.ParameterName = nombre;
                parametro.Value = valor;
                comando.Parameters.Add(parametro);
            }
            return comando.ExecuteScalar() != null;
        }
    }
}
