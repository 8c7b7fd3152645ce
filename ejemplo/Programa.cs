/*
 * Builds a host that loads the B2B module on a SQLite file and runs one repository call named on
 * the command line. CreaHost lets the module add its services, registers every class of the
 * module's assembly marked with ServicioAttribute, and wires the EF context and unit of work. It
 * then builds the host, runs the module's application step and creates the schema; Main resolves
 * the repository in a scope of its own.
 */
using System;
using System.Reflection;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Dalrazo.Api.Abstracciones.B2B.Repositorios;
using Dalrazo.Api.Procesos.B2B;
using Dalrazo.Api.Procesos.B2B.Contextos;
using Dalrazo.Bd;
using Dalrazo.Bd.Servicios;
using Dalrazo.Inyecciones.Atributos;
using Dalrazo.Inyecciones.Configuraciones;

namespace Dalrazo.Api.Ejemplo
{
    /// <summary>
    /// Does the host's part: loads the module on SQLite in place of Oracle and runs one job.
    /// </summary>
    public static class Programa
    {
        public static IHost CreaHost(string p_conexion)
        {
            var constructor = Host.CreateApplicationBuilder();
            constructor.Logging.SetMinimumLevel(LogLevel.Warning);
            var modulo = new Modulo();
            // This must run before Build, since the service collection is read-only once the host
            // is built.
            modulo.ConfiguraServicios(new ProveedorDeOpcionesDeInyeccion(), constructor.Configuration, constructor.Environment.EnvironmentName);
            foreach (var tipo in typeof(Modulo).Assembly.GetTypes())
            {
                // GetCustomAttribute also matches subclasses, so classes marked with
                // RepositorioAttribute are registered here too.
                if (tipo.GetCustomAttribute<ServicioAttribute>() is { } servicio) { constructor.Services.Add(new ServiceDescriptor(servicio.Tipo, tipo, servicio.Duracion)); }
            }
            constructor.Services.AddDbContext<ContextoSPYROVA>(p_opciones => p_opciones.UseSqlite(p_conexion));
            // DbContext resolves to the scope's own ContextoSPYROVA instance, so UnidadDeTrabajo
            // begins its transaction on the same connection the context uses.
            constructor.Services.AddScoped<DbContext>(p_servicios => p_servicios.GetRequiredService<ContextoSPYROVA>());
            constructor.Services.AddScoped<IUnidadDeTrabajo, UnidadDeTrabajo>();
            var host = constructor.Build();
            modulo.ConfiguraAplicacion(new ProveedorDeOpcionesDeConfiguracion(), host.Services.GetRequiredService<IHostEnvironment>());
            using (var ambito = host.Services.CreateScope())
            {
                var contexto = ambito.ServiceProvider.GetRequiredService<ContextoSPYROVA>();
                contexto.Database.EnsureCreated();
                // IF NOT EXISTS keeps a second start on the same file from failing.
                contexto.Database.ExecuteSqlRaw(Cs_b2x_verif_pkg.CREA_GGPEDTIP);
            }
            return host;
        }

        public static void Main(string[] p_argumentos)
        {
            // The file stays in the working directory between runs, so a DameValores run reads
            // what an earlier ActualizaValores run stored.
            using var host = CreaHost("Data Source=spyrova.db");
            using var ambito = host.Services.CreateScope();
            var repositorio = ambito.ServiceProvider.GetRequiredService<IRepositorioDeSeccionesAjustes>();
            // Arguments are the call name, then the group, company and section or type codes;
            // ActualizaValores takes JSON text last, as in ActualizaValores G1 E1 CARRITO
            // {"Minimo":10}. An unknown name prints nothing.
            switch (p_argumentos[0])
            {
                case "ActualizaValores": repositorio.ActualizaValores(p_argumentos[1], p_argumentos[2], p_argumentos[3], JsonSerializer.Deserialize<JsonElement>(p_argumentos[4])); break;
                // When the repository gives null, ?. passes null on and an empty line is printed.
                case "DameValores": Console.WriteLine(repositorio.DameValores<JsonElement?>(p_argumentos[1], p_argumentos[2], p_argumentos[3])?.GetRawText()); break;
                case "VerificaCarritoOferta": Console.WriteLine(repositorio.VerificaCarritoOferta(p_argumentos[1], p_argumentos[2], p_argumentos[3])); break;
                case "VerificaCarritoImp": Console.WriteLine(repositorio.VerificaCarritoImp(p_argumentos[1], p_argumentos[2], p_argumentos[3], p_argumentos[4])); break;
            }
        }
    }
}
