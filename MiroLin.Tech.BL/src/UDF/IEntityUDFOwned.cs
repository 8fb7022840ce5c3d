using MiroLin.BL.UDF;

namespace MiroLin.Tech.BL.UDF
{
    /// <summary>A user-defined field value of an owner entity of type TOwner.</summary>
    public interface IEntityUDF<TOwner> : IEntityUDF
    {
        new UdfId<UDFDef, TOwner> Id { get; }
    }
}
