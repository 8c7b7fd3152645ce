// Stand-in for the maker's library Dalrazo.CasosDeUso, which can't be had.
using System;
using Microsoft.Extensions.DependencyInjection;
using Dalrazo.Inyecciones.Atributos;

namespace Dalrazo.CasosDeUso.Atributos
{
    /// <summary>
    /// A repository is a service too, so the host's one scan for ServicioAttribute finds it.
    /// </summary>
    public class RepositorioAttribute : ServicioAttribute
    {
        public RepositorioAttribute(Type p_tipo, ServiceLifetime p_duracion) : base(p_tipo, p_duracion)
        {
        }
    }
}
