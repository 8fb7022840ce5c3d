using MiroLin.Tech.BL.RecEngine;
using System;
using System.Collections.Generic;

namespace ALRIMEX.Web.Main.Models
{
    /// <summary> 
    /// Модель для окна подтверждения сверки
    /// </summary>
    public class ReconcileDialogModel
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ReconcileDialogModel()
        {
            // Set once here from resources because the property has no setter, so it cannot be
            // overridden from outside.
            CopyCheckBoxText = SR.CopyCheckBoxText;
        }

        /// <summary>
        /// Текст подтверждения
        /// </summary>
        public String Text { get; set; }

        /// <summary>
        /// Текст для галочки копирования
        /// </summary>
        public String CopyCheckBoxText { get; }

        /// <summary>
        /// Схемы копирования
        /// </summary>
        public IEnumerable<ICopyScheme> CopySchemes { get; set; }
    }
}
