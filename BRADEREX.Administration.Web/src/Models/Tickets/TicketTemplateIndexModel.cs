using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Tickets;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Models.Tickets
{
  /// <summary>
  /// МОДЕЛЬ приема запроса для представления ДАННЫХ ШАБЛОНОВ ЗАЯВОК
  /// </summary>
  public class TicketTemplateIndexModel : BaseReadOnlyModel<TicketTemplateVM, long>
  {
    
    /// <param name="entityPathSuffix">
    /// Суффикс пути к редактируемой сущности
    /// Например, для редактирования условности шаблона:
    /// [Администрирование/Настройки/Шаблоны заявок].TicketTemplate.Condition
    /// Суффикс будет разделяться на следующие части:
    /// [Администрирование/Настройки/Шаблоны заявок] - полное имя представления,
    /// TicketTemplate - имя сущности,
    /// Condition - имя редактируемого свойства.
    /// </param>
    /// <param name="contextDependentFilters">
    /// Контекстно-зависимые фильтры представления.
    /// Например, фильтр [ListQueue.Id = "этой очереди"],
    /// фильтр [Ticket.Id in ({this очередь}.SubQueue.DestinationTickets.Ticket.Id}]
    /// </param>
    public TicketTemplateIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
      : base(entityPathSuffix, contextDependentFilters)
    {
    }

    /// <summary>
    /// РЕАЛИЗАЦИЯ ФАБРИКИ КОНФИГУРАЦИИ ВЫЧИСЛЯЕМЫХ ПОЛЕЙ представления {TicketTemplateVM}
    /// </summary>
    protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
    {
      return GetCalcFieldsConfig<TicketTemplateCalcFieldConfig, object>();
    }

    /// <summary>
    /// Предопределение настроек Представления 
    /// </summary>
    protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
    {
      // The view settings cannot be filled without a target.
      if (parametersView == null)
      {
        throw new ArgumentNullException(nameof(parametersView));
      }

      // The cast only succeeds when CalcFieldsConfig is a TicketTemplateCalcFieldConfig, the type
      // the factory above requests. Otherwise calcConfig is null.
      var calcConfig = CalcFieldsConfig as TicketTemplateCalcFieldConfig;

      parametersView.AddColumn<TicketTemplate, long>(entity => entity.Code);
      parametersView.AddColumn<TicketTemplate, long>(entity => entity.Description);
      // EntityName is a calculated column taken from calcConfig, not a TicketTemplate property.
      parametersView.AddCalcColumn(calcConfig, c => c.EntityName);
      parametersView.AddColumn<TicketTemplate, long>(entity => entity.Mode);
      parametersView.AddColumn<TicketTemplate, long>(entity => entity.IsDefault);
      parametersView.AddColumn<TicketTemplate, long>(entity => entity.IsSubTicket);
      parametersView.AddColumn<TicketTemplate, long>(entity => entity.IsPredefined);

      // By default the list is sorted only by Code.
      parametersView.AddSorting<TicketTemplate, long>(entity => entity.Code);
    }
  }
}
