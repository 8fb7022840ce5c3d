/*
 * Assembly-internal view exposing the stored UDF objects as a sequence.
 */
using MiroLin.Tools;
using MiroLin.BL.FieldValidation;
using MiroLin.BL.UDF;
using System.Collections.Generic;

namespace MiroLin.BL
{
    internal interface IEntityWithExtendersInt
    {
        IEnumerable<IEntityUDFBase> UDFStore { get; }
    }
}
