using MiroLin.BL;
using System;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Интерфейс элемента правила
    /// </summary>
    public interface IRuleElement
    {
        /// <summary>
        /// Script holds the element's expression text.
        /// </summary>
        Int64 Id { get; set; }
        String Script { get; set; }
    }
}
