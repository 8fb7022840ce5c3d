/*
 * Exposes seven read-only operation code strings that each implementer supplies.
 */
namespace MiroLin.Tech.BL.RecEngine
{
    public interface IRegOperationCodes
    {
        string CodeMR { get; }
        string CodeUR { get; }
        string CodeAR { get; }
        string CodeAPR { get; }
        string CodeIM { get; }
        string CodeUIM { get; }
        string CodeEXP { get; }
    }
}
