using MiroLin.Web.Controllers.Tools;
using System;
using System.Collections.Generic;

namespace ALRIMEX.Web.Main.Models
{
    /// <summary>
    /// Результат пакетной операции (указанной заборки с указанным списком кодов штриходов)
    /// </summary>
    public class XEyeBatchResultModel
    {
        /// <summary>
        /// Результат пакетной операции (указанной заборки с указанным списком кодов штриходов)
        /// </summary>
        public XEyeBatchResultModel(Type entityType)
        {
            // EntityType is fixed here and read later to build the details link.
            EntityType = entityType;
        }

        /// <summary>
        /// Отказ от результата
        /// </summary>
        public bool IsDecline { get; set; }

        /// <summary>
        /// Считать представленные КШ ненужными
        /// </summary>
        public List<XEyeBatchResultItem> NotNeeded { get; set; } = new List<XEyeBatchResultItem>();

        /// <summary>
        /// Успешно внесенные КШ
        /// </summary>
        public List<XEyeBatchResultItem> Succeed { get; set; } = new List<XEyeBatchResultItem>();

        /// <summary>
        /// Неуспешно внесенные КШ
        /// </summary>
        public List<XEyeBatchResultItem> Failed { get; set; } = new List<XEyeBatchResultItem>();

        /// <summary>
        /// Тип сущности
        /// </summary>
        public Type EntityType { get; }

        /// <summary>
        /// Получить ссылку на страницу детали сущности
        /// </summary>
        public string GetDetailsUrl()
        {
           // Throws if EntityType was constructed as null, since FullName is read on it.
           return ControllerTools.GetDetailTaskLink(EntityType.FullName, "/", (ILinkResolveConstraint)null);
        }
    }
}
