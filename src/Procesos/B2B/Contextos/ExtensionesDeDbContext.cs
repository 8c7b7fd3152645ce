using Microsoft.EntityFrameworkCore;

namespace Dalrazo.Api.Procesos.B2B.Contextos
{
    /// <summary>
    /// Lets code add an entity by its type alone, without first locating the matching DbSet
    /// property.
    /// </summary>
    public static class ExtensionesDeDbContext
    {
        /// <summary>
        /// Crea una nueva entidad a partir de un tipo sin resolver dependencias. Es útil para situaciones en la que es muy complicado acceder a una propiedad DbSet sin comprobar los tipos en nuestro caso, etc.
        /// </summary>
        /// <param name="p_entidad">Entidad que creará y añadirá al contexto registrando la misma como Added.</param>
        public static T Nuevo<T>(this DbContext p_contexto, T p_entidad) where T : class { return p_contexto.Add(p_entidad).Entity; }
    }
}
