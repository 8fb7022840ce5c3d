namespace MiroLin.BL
{
    /// <summary>Entity whose id is a meaningful code typed by the user (filters on its Id column show the code).</summary>
    public interface IEntityWithNaturalId
    {
    }
}
