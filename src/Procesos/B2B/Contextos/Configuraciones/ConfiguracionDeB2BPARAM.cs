/*
 * Maps the B2BPARAM entity to the Oracle table of the same name for ContextoSPYROVA: a
 * three-column composite key, non-Unicode text columns, a CLOB value and DATE audit columns. The
 * attribute names IConfiguradorDeContextoBd<ContextoSPYROVA> as the service with singleton
 * lifetime, which is the type the context constructor receives as a collection.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.DependencyInjection;
using Dalrazo.Inyecciones.Atributos;
using Dalrazo.Api.Procesos.B2B.Modelos;
using Dalrazo.EF.Servicios;
using Dalrazo.Bd.Modelos;

namespace Dalrazo.Api.Procesos.B2B.Contextos.Configuraciones
{
    [Servicio(typeof(IConfiguradorDeContextoBd<ContextoSPYROVA>), ServiceLifetime.Singleton)]
    public class ConfiguracionDeB2BPARAM : ConfiguradorDeContextoBd<ContextoSPYROVA, B2BPARAM>
    {
        public override ControladorBD Controlador => ControladorBD.ORACLE;

        public override void Configure(EntityTypeBuilder<B2BPARAM> entity)
        {
            entity.ToTable("B2BPARAM");

            // Key order is Empgrupo_cod, Emp_cod, Seccion; DbSet.Find in the repository passes its
            // values in this same order, so reordering the key here would break those lookups.
            entity.HasKey(e => new { e.Empgrupo_cod, e.Emp_cod, e.Seccion })
                .HasName("B2BPARAM_PK");

            entity.Property(e => e.Empgrupo_cod)
                .IsRequired()
                .HasMaxLength(4)
                .IsUnicode(false)
                .HasColumnName("EMPGRUPO_COD");

            entity.Property(e => e.Emp_cod)
                .IsRequired()
                .HasMaxLength(4)
                .IsUnicode(false)
                .HasColumnName("EMP_COD");

            entity.Property(e => e.Seccion)
                .IsRequired()
                .HasMaxLength(50)
                .IsUnicode(false)
                .HasColumnName("SECCION");

            // CLOB with no length limit, since the repository stores whole JSON documents in this
            // column.
            entity.Property(e => e.Valor)
                .HasColumnType("CLOB")
                .HasColumnName("VALOR");

            entity.Property(e => e.Usrnom_cre)
                .HasMaxLength(30)
                .IsUnicode(false)
                .HasColumnName("USRNOM_CRE");

            entity.Property(e => e.F_cre)
                .HasColumnType("DATE")
                .HasColumnName("F_CRE");

            entity.Property(e => e.Usrnom_mod)
                .HasMaxLength(30)
                .IsUnicode(false)
                .HasColumnName("USRNOM_MOD");

            entity.Property(e => e.F_mod)
                .HasColumnType("DATE")
                .HasColumnName("F_MOD");
        }
    }
}
