namespace Dalrazo.Api.Abstracciones.B2B.Repositorios
{
    /// <summary>
    /// Settings of each B2B section, kept per group and company, and the cart checks that the
    /// database routines make.
    /// </summary>
    public interface IRepositorioDeSeccionesAjustes
    {
        enum VerificacionCarrito { Valida, Invalida }

        void ActualizaValores(string p_empgrupo_cod, string p_emp_cod, string p_seccion, object p_objeto);

        TValor? DameValores<TValor>(string p_empgrupo_cod, string p_emp_cod, string p_seccion);

        string VerificaCarritoOferta(string p_empgrupo_cod, string p_emp_cod, string p_ggofetip_cod);

        VerificacionCarrito VerificaCarritoImp(string p_empgrupo_cod, string p_emp_cod, string p_ggpedtip_cod, string p_opcionImp);
    }
}
