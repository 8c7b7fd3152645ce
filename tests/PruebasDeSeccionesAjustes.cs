/*
 * Exercises the repository end to end through Programa.CreaHost, each test on its own temporary
 * SQLite file, so no data passes between tests. Every repository call goes through EnAmbito, which
 * opens a fresh scope and so gets a fresh context, as separate requests would.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Xunit;
using Dalrazo.Api.Abstracciones.B2B.Repositorios;
using Dalrazo.Api.Ejemplo;
using Dalrazo.Api.Procesos.B2B.Contextos;
using Dalrazo.Api.Procesos.B2B.Modelos;
using Dalrazo.Api.ProcesosDalrazo.B2B.Repositorios;
using static Dalrazo.Api.Abstracciones.B2B.Repositorios.IRepositorioDeSeccionesAjustes;

namespace Dalrazo.Api.Pruebas
{
    public class PruebasDeSeccionesAjustes : IDisposable
    {
        /// <summary>
        /// A record compares by value, so Assert.Equal checks both fields after the round trip
        /// through storage.
        /// </summary>
        private record Ajustes(int Minimo, string Moneda);

        private readonly string fichero = Path.GetTempFileName();
        private readonly IHost host;

        public PruebasDeSeccionesAjustes()
        {
            this.host = Programa.CreaHost($"Data Source={this.fichero}");
        }

        public void Dispose()
        {
            this.host.Dispose();
            // Pooled SQLite connections keep the file open; clearing them lets File.Delete remove
            // it.
            SqliteConnection.ClearAllPools();
            File.Delete(this.fichero);
        }

        /// <summary>
        /// Each call runs in a scope of its own, as one request of the host does.
        /// </summary>
        private T EnAmbito<T>(Func<IRepositorioDeSeccionesAjustes, T> p_llamada)
        {
            using var ambito = this.host.Services.CreateScope();
            return p_llamada(ambito.ServiceProvider.GetRequiredService<IRepositorioDeSeccionesAjustes>());
        }

        /// <summary>
        /// Group G1 and section CARRITO are fixed. The 0 only fits EnAmbito's Func, and the ! lets
        /// a null object reach ActualizaValores for the null case.
        /// </summary>
        private void Guarda(string p_emp_cod, object? p_objeto) => EnAmbito(r => { r.ActualizaValores("G1", p_emp_cod, "CARRITO", p_objeto!); return 0; });

        private void InsertaGGPEDTIP()
        {
            using var ambito = this.host.Services.CreateScope();
            // Columns in table order are group G1, company E1, order type PT1, state V, offer type
            // OF1 and option IMP; the {0} placeholders are sent as parameters.
            ambito.ServiceProvider.GetRequiredService<ContextoSPYROVA>().Database.ExecuteSqlRaw("INSERT INTO GGPEDTIP VALUES ({0}, {1}, {2}, {3}, {4}, {5})", "G1", "E1", "PT1", "V", "OF1", "IMP");
        }

        [Fact]
        public void ElModuloRegistraElRepositorioYElMapeoDeB2BPARAM()
        {
            using var ambito = this.host.Services.CreateScope();
            Assert.IsType<RepositorioDeSeccionesAjustes>(ambito.ServiceProvider.GetRequiredService<IRepositorioDeSeccionesAjustes>());
            Assert.Equal("B2BPARAM", ambito.ServiceProvider.GetRequiredService<ContextoSPYROVA>().Model.FindEntityType(typeof(B2BPARAM))?.GetTableName());
        }

        [Fact]
        public void ActualizaValoresReemplazaLaFilaDeLaMismaClave()
        {
            Guarda("E1", new Ajustes(10, "EUR"));
            // Same group, company and section as the first save, so the read gets (20, USD), while
            // company E2, never saved, gets null.
            Guarda("E1", new Ajustes(20, "USD"));
            Assert.Equal(new Ajustes(20, "USD"), EnAmbito(r => r.DameValores<Ajustes>("G1", "E1", "CARRITO")));
            Assert.Null(EnAmbito(r => r.DameValores<Ajustes>("G1", "E2", "CARRITO")));
        }

        [Fact]
        public void DameValoresDaDefaultSinFilaYConNull()
        {
            Assert.Null(EnAmbito(r => r.DameValores<Ajustes>("G1", "E1", "CARRITO")));
            // Storing null and reading with no row both give default, which is null for the
            // record.
            Guarda("E1", null);
            Assert.Null(EnAmbito(r => r.DameValores<Ajustes>("G1", "E1", "CARRITO")));
        }

        [Fact]
        public void VerificaCarritoOfertaDaElMensajeDeLaRutina()
        {
            // With no GGPEDTIP row the routine's message names the offer type; once the row for
            // OF1 exists, the message is null.
            Assert.Contains("OF1", EnAmbito(r => r.VerificaCarritoOferta("G1", "E1", "OF1")));
            InsertaGGPEDTIP();
            Assert.Null(EnAmbito(r => r.VerificaCarritoOferta("G1", "E1", "OF1")));
        }

        [Fact]
        public void VerificaCarritoImpLeeElCodigoDeLaRutina()
        {
            InsertaGGPEDTIP();
            // The stub routine gives 0 when a row with that option exists and 4 otherwise; IMP
            // matches the inserted row and OTRA does not.
            Assert.Equal(VerificacionCarrito.Valida, EnAmbito(r => r.VerificaCarritoImp("G1", "E1", "PT1", "IMP")));
            Assert.Equal(VerificacionCarrito.Invalida, EnAmbito(r => r.VerificaCarritoImp("G1", "E1", "PT1", "OTRA")));
        }
    }
}
