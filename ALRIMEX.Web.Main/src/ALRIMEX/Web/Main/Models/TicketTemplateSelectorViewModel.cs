using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Tickets;
using MiroLin.Tools;

namespace ALRIMEX.Web.Main.Models
{
    /// <summary>Модель данных на страницу формы заполнения параметров печати квитанций.</summary> 
    public class TicketTemplateSelectorViewModel<TSettings> where TSettings : IBaseExportSettings<TSettings>, new()
    {
        /// <summary>Action name</summary>
        public string ActionName { get; set; }

        /// <summary>Список доступных шаблонов печати</summary>
        public IEnumerable<TicketTemplate> Templates { get; set; }

        /// <summary>Настройки экспорта</summary>
        public TSettings Settings { get; set; } = new TSettings().GetDefaultSettings();
    }
}
