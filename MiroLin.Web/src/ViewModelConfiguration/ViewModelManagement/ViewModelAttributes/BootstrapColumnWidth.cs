/*
 * Column spans 0 to 12; each member's implicit value equals its span, so Col0 is 0 and Col12 is
 * 12.
 */
namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes
{
    public enum BootstrapColumnWidth
    {
        Col0,
        Col1,
        Col2,
        Col3,
        Col4,
        Col5,
        Col6,
        Col7,
        Col8,
        Col9,
        Col10,
        Col11,
        Col12
    }
}
