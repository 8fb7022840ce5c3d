/*
 * Supported reporting engines; Crystal Reports is the single member.
 */
namespace MiroLin.Tech.BL.Reporting
{
    public enum SupportedReporingEngine
    {
        CrystalReport
    }
}
