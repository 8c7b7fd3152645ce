/*
 * Stores and reads per-company section settings as JSON in B2BPARAM through the injected
 * DbContext, and runs cart checks through database package calls on the unit of work's current
 * transaction. ActualizaValores and DameValores form a pair: what one serializes, the other
 * deserializes to the caller's type. The two check methods use the transaction read through
 * Transaccion, not the EF context.
 */
using Dalrazo.Api.Procesos.B2B.Modelos;
using System;
using Dalrazo.Api.Abstracciones.B2B.Repositorios;
using Microsoft.EntityFrameworkCore;
using Dalrazo.Api.Procesos.B2B.Contextos;
using System.Text.Json;
using System.Linq;
using static Dalrazo.Bd.Cs_b2x_verif_pkg;
using static Dalrazo.Api.Abstracciones.B2B.Repositorios.IRepositorioDeSeccionesAjustes;

namespace Dalrazo.Api.ProcesosDalrazo.B2B.Repositorios
{
    [Dalrazo.CasosDeUso.Atributos.Repositorio(typeof(IRepositorioDeSeccionesAjustes), Microsoft.Extensions.DependencyInjection.ServiceLifetime.Scoped)]
    public class RepositorioDeSeccionesAjustes : IRepositorioDeSeccionesAjustes
    {
        private readonly Dalrazo.Bd.Servicios.IUnidadDeTrabajo unidadDeTrabajo;
        /// <summary>
        /// Read on every call, so each check uses whichever transaction the unit of work holds at
        /// that moment.
        /// </summary>
        private System.Data.IDbTransaction Transaccion => this.unidadDeTrabajo.Transaccion;
        public RepositorioDeSeccionesAjustes
        (
            DbContext p_contexto
            , Dalrazo.Bd.Servicios.IUnidadDeTrabajo p_unidadDeTrabajo
        )
        {
            this.contexto = p_contexto;
            this.unidadDeTrabajo = p_unidadDeTrabajo;
        }

        private readonly DbContext contexto;

        public void ActualizaValores(string p_empgrupo_cod, string p_emp_cod, string p_seccion, object p_objeto)
        {
            // Find looks at tracked entities before querying and takes the key in the mapping's
            // order; when no row exists, Nuevo adds a new one as Added so SaveChanges inserts it
            // instead of updating.
            var valores = this.contexto.Set<B2BPARAM>().Find(p_empgrupo_cod, p_emp_cod, p_seccion) ?? this.contexto.Nuevo(new B2BPARAM(p_empgrupo_cod, p_emp_cod, p_seccion));
            // Replaces the whole value; a null p_objeto is stored as the text null, which
            // DameValores later turns back into default.
            valores.Valor = JsonSerializer.Serialize(p_objeto);
            this.contexto.SaveChanges();
        }

        public TValor? DameValores<TValor>(string p_empgrupo_cod, string p_emp_cod, string p_seccion)
        {
            var json = this.contexto.Set<B2BPARAM>().Where(x => x.Empgrupo_cod == p_empgrupo_cod && x.Emp_cod == p_emp_cod && x.Seccion == p_seccion).Select(x => x.Valor).FirstOrDefault();
            // A missing row and a null Valor both return default; JSON that does not match TValor
            // makes Deserialize throw.
            if (json == null) { return default; }
            return JsonSerializer.Deserialize<TValor>(json);
        }

        public string VerificaCarritoOferta
        (
            string p_empgrupo_cod
            , string p_emp_cod
            , string p_ggofetip_cod
        )
        {
            VERIF_TIENE_PEDTIP
                (
                    intra_vta: Transaccion
                    , empgrupo_cod: p_empgrupo_cod
                    , est_cod: "V"
                    , ggofetip_cod: p_ggofetip_cod
                    , verific_message: out var verific_message
                    , config: default(Dalrazo.Bd.Llamadas.Funcion.Config)
                );
            return verific_message;
        }

        VerificacionCarrito IRepositorioDeSeccionesAjustes.VerificaCarritoImp
            (
                string p_empgrupo_cod
                , string p_emp_cod
                , string p_ggpedtip_cod
                , string p_opcionImp
            )
        {
            var resultado = VERIF_PLANTILLA_PEDTIP
                (
                    intra_vta: Transaccion
                    , empgrupo_cod: p_empgrupo_cod
                    , emp_cod: p_emp_cod
                    , est_cod: "V"
                    , ggpedtip_cod: p_ggpedtip_cod
                    , opcion: p_opcionImp
                    , config: default(Dalrazo.Bd.Llamadas.Funcion.Config)
                );

            // Only results 0 and 4 are recognized; any other value from the package surfaces as
            // NotSupportedException rather than a default verdict.
            return resultado switch
            {
                0 => VerificacionCarrito.Valida
                , 4 => VerificacionCarrito.Invalida
                , _ => throw new NotSupportedException()
            };
        }
    }
}
