namespace MiroLin.BL.EntityTemplates
{
    /// <summary>Entity that can be created from a stored template of type TTemplate.</summary>
    public interface IEntityCreatableWithTemplate<TTemplate>
    {
    }
}
