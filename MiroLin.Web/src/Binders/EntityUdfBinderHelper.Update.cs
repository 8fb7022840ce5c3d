using MiroLin.Tech.BL.UDF;

namespace MiroLin.Web.Binders
{
    internal partial class EntityUdfBinderHelper
    {
        /// <summary>Copies the posted value and version onto the owner's UDF, so a stale version fails on save.</summary>
        private static void UpdateUdf(IEntityUDF udf, EntityUdfInfo posted)
        {
            udf.Value = posted.Value;
            udf.Ver = posted.Ver;
        }
    }
}
