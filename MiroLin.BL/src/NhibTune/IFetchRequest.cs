using System.Linq;

namespace MiroLin.BL.NhibTune
{
    /// <summary>
    /// Запрос fetch: запрос по TQueried с подгрузкой TFetch.
    /// </summary>
    public interface IFetchRequest<TQueried, TFetch> : IOrderedQueryable<TQueried>
    {
    }
}
