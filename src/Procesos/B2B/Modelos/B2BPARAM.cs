/*
 * Holds one parameter row: a company group, company and section name identify it, Valor carries
 * the section's JSON text, and the remaining fields record the creating and modifying user and
 * date.
 */
using System;

namespace Dalrazo.Api.Procesos.B2B.Modelos
{
    public class B2BPARAM
    {
        public B2BPARAM()
        {

        }
        public B2BPARAM(string p_empgrupo_cod, string p_emp_cod, string p_seccion)
        {
            Empgrupo_cod= p_empgrupo_cod;
            Emp_cod = p_emp_cod;
            Seccion = p_seccion;
        }
        public string Empgrupo_cod { get; set; }
        public string Emp_cod { get; set; }
        public string Seccion { get; set; }
        public string? Valor { get; set; }
        public string? Usrnom_cre { get; set; }
        public DateTime? F_cre { get; set; }
        public string? Usrnom_mod { get; set; }
        public DateTime? F_mod { get; set; }
    }
}
