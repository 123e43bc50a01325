/*
 * Pairs an integer key with a text label, both set by the constructor; no Table attribute is
 * applied.
 */
namespace RenvoBex.CapaEntidad
{
    public class Obj_NG_Cat_Estractos
    {
        public int iPk_Estractos { get; set; }
        public string vc_Estractos { get; set; }
        public Obj_NG_Cat_Estractos(int iPK, string strEst)
        {
            iPk_Estractos = iPK;
            vc_Estractos = strEst;
        }
    }
}
