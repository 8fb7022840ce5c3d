namespace MiroLin.BL.UDF
{
    /// <summary>Property paths from a UDF value entity to its definition's type code and to its dictionary item.</summary>
    public static class UDFNameHelper
    {
        public const string UDFDefUDFTpCode = "Def.UDFTp.Code";
        public const string UDFValueDictId = "ValueDict.Id";
        public const string UDFValueDictValue = "ValueDict.Value";
        public const string UDFValueDictUDFTpCode = "ValueDict.UDFTp.Code";
    }
}
