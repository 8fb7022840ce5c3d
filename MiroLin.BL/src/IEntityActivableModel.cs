using System;

namespace MiroLin.BL
{
    /// <summary>
    /// Представляет описание модели для реализации активации, деактивации объекта
    /// </summary>
    public interface IEntityActivableModel
    {
        /// <summary>
        /// Признак активности
        /// </summary>
        bool Active { get; set; }

        /// <summary>
        /// Дата закрытия. Если закрыта. 
        /// null - событие не произошло
        /// </summary>
        DateTime? CloseDate { get; set; }
    }
}
