/*
 * An extender is an entity attached to a master entity; the generic form retypes Master.
 */
namespace MiroLin.BL
{
    public interface IEntityExtender : IEntity
    {
        IEntity Master { get; set; }

        string MasterCode { get; }
    }

    public interface IEntityExtender<TTypeToExtend> : IEntityExtender where TTypeToExtend : IEntity
    {
        new TTypeToExtend Master { get; set; }
    }
}
