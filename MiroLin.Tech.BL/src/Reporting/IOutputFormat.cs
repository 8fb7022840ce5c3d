/*
 * Carries an OutputFormat value for the implementing object.
 */
namespace MiroLin.Tech.BL.Reporting
{
    public interface IOutputFormat
    {
        OutputFormat OutputFormat { get; set; }
    }
}
