/*
 * Gives a DTO an Id that controllers compare with URL keys.
 */
namespace MiroLin.OData.DTO
{
    public interface IDtoEntity<T>
    {
        T Id { get; set; }
    }
}
