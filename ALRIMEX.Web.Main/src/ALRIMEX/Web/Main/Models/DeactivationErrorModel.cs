using System;
using System.Collections.Generic;

namespace ALRIMEX.Web.Main.Models
{
    /// <summary> 
    /// Модель для формы ошибки деактивации записи
    /// </summary>
    public class DeactivationErrorModel
    {
        /// <summary> 
        /// Общее сообщение об ошибке
        /// </summary>
        public String Message { get; set; }

        /// <summary> 
        /// Конкретные причины ошибки
        /// </summary>
        public IEnumerable<String> ReasonMessages { get; set; }

        /// <summary> 
        /// Куда вернуться
        /// </summary>
        public String ReturnUrl { get; set; }
    }
}
