// Stand-in for the maker's library Dalrazo.EF, which can't be had: a context whose mapping comes
// from the configurators injected for its type.
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Dalrazo.Bd.Modelos;

namespace Dalrazo.EF.Servicios
{
    public interface IConfiguradorDeContextoBd<TContexto> where TContexto : DbContext
    {
        void Aplica(ModelBuilder p_modelo);
    }

    public abstract class ConfiguradorDeContextoBd<TContexto, TEntidad> : IConfiguradorDeContextoBd<TContexto>
        where TContexto : DbContext
        where TEntidad : class
    {
        public abstract ControladorBD Controlador { get; }

        public abstract void Configure(EntityTypeBuilder<TEntidad> entity);

        public void Aplica(ModelBuilder p_modelo) { Configure(p_modelo.Entity<TEntidad>()); }
    }

    public abstract class ContextoBd<TContexto> : DbContext where TContexto : DbContext
    {
        private readonly IEnumerable<IConfiguradorDeContextoBd<TContexto>> configuradores;

        protected ContextoBd(DbContextOptions<TContexto> p_opciones, IEnumerable<IConfiguradorDeContextoBd<TContexto>> p_configuradores) : base(p_opciones)
        {
            this.configuradores = p_configuradores;
        }

        protected override void OnModelCreating(ModelBuilder p_modelo)
        {
            foreach (var configurador in this.configuradores) { configurador.Aplica(p_modelo); }
        }
    }
}
