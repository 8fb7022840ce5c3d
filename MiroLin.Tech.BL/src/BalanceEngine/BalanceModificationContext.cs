/*
 * Contexts for modifying a balance; Edit, value 0, is the only member.
 */
namespace MiroLin.Tech.BL.BalanceEngine
{
    public enum BalanceModificationContext
    {
        Edit
    }
}
