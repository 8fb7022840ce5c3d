/*
 * Report output formats; Pdf is value 0 and is the helper's default.
 */
namespace MiroLin.Tech.BL.Reporting
{
    public enum OutputFormat
    {
        Pdf,        
        Word,
        RichText,
        Excel
    }
}
