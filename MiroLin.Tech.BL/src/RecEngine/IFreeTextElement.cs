using MiroLin.BL;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Marks a rule element whose content is typed freely.
    /// </summary>
    public interface IFreeTextElement
    {
        /// <summary>
        /// Признак того, что данный элемнет правила (например фильтр) представляет собой свободный текст
        /// </summary>
        bool IsFree { get; set; }
    }
}
