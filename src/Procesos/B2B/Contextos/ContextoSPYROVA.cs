/*
 * Defines the EF context for this module; its constructor hands the options and the injected
 * configurators for this context type to ContextoBd.
 */
using Microsoft.EntityFrameworkCore;
using Dalrazo.Api.Procesos.B2B.Contextos.Configuraciones;
using Dalrazo.EF.Servicios;
using System.Collections.Generic;

namespace Dalrazo.Api.Procesos.B2B.Contextos
{
    public class ContextoSPYROVA : ContextoBd<ContextoSPYROVA>
    {
        public ContextoSPYROVA(DbContextOptions<ContextoSPYROVA> p_opciones, IEnumerable<IConfiguradorDeContextoBd<ContextoSPYROVA>> p_configuradores) : base(p_opciones, p_configuradores)
        {
        }
    }
}
