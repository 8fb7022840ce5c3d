namespace MiroLin.Tech.BL.XEye
{
    /// <summary>XEye policy conditions of a rights tree node, sent to the page as JSON.</summary>
    public class XEyePolCondsData
    {
    }
}
