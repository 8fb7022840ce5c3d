namespace MiroLin.Tech.BL.Security
{
    /// <summary>Security policy conditions of a rights tree node, sent to the page as JSON.</summary>
    public class SecPolCondsData
    {
    }
}
