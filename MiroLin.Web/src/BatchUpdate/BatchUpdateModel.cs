using System.Linq.Expressions;
using MiroLin.BL.BatchUpdate;

namespace MiroLin.Web.BatchUpdate;

/// <summary>
/// Model for batch modification.
/// </summary>
public class BatchUpdateModel<TId> : BL.BatchUpdate.BatchUpdate<TId>
{
    /// <summary>
    /// Name of the property used to identify records in the batch.
    /// </summary>
    public string IdentifierProperty { get; set; } = null!;
}
