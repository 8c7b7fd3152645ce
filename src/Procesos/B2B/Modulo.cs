/*
 * Implements IModulo with empty bodies, so this module adds no application configuration or
 * service registrations through these hooks; its context configuration and repository are instead
 * marked with attributes that name their service type and lifetime.
 */
using Microsoft.Extensions.DependencyInjection;
using Dalrazo.Inyecciones.Modelos;
using Dalrazo.Inyecciones.Atributos;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Configuration;
using Dalrazo.Inyecciones.Configuraciones;
using Dalrazo.Api.Procesos.B2B.Contextos;

namespace Dalrazo.Api.Procesos.B2B
{
    public class Modulo : IModulo
    {
        public void ConfiguraAplicacion(ProveedorDeOpcionesDeConfiguracion p_opciones, IHostEnvironment p_entorno)
        {
        }

        public void ConfiguraServicios
        (
            ProveedorDeOpcionesDeInyeccion p_opciones
            , IConfiguration p_configuracion
            , string p_entorno
        )
        {
        }
    }
}
