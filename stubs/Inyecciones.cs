// Stand-in for the maker's library Dalrazo.Inyecciones, which can't be had: the attribute the
// host scans for and the module contract it loads.
using System;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Dalrazo.Inyecciones.Configuraciones;

namespace Dalrazo.Inyecciones.Atributos
{
    /// <summary>
    /// Marks a class that the host registers under Tipo with the lifetime Duracion.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ServicioAttribute : Attribute
    {
        public ServicioAttribute(Type p_tipo, ServiceLifetime p_duracion)
        {
            Tipo = p_tipo;
            Duracion = p_duracion;
        }
        public Type Tipo { get; }
        public ServiceLifetime Duracion { get; }
    }
}

namespace Dalrazo.Inyecciones.Configuraciones
{
    public class ProveedorDeOpcionesDeConfiguracion
    {
    }

    public class ProveedorDeOpcionesDeInyeccion
    {
    }
}

namespace Dalrazo.Inyecciones.Modelos
{
    public interface IModulo
    {
        void ConfiguraAplicacion(ProveedorDeOpcionesDeConfiguracion p_opciones, IHostEnvironment p_entorno);

        void ConfiguraServicios(ProveedorDeOpcionesDeInyeccion p_opciones, IConfiguration p_configuracion, string p_entorno);
    }
}
