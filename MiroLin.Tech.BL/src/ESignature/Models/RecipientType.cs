using System.Web;

namespace MiroLin.Tech.BL.ESignature.Models
{
    /// <summary>
    /// Byte-backed recipient roles: Signer is 0 and CarbonCopy is 1.
    /// </summary>
    public enum RecipientType : byte
    {
        Signer = 0,
        CarbonCopy = 1,
    }
}
