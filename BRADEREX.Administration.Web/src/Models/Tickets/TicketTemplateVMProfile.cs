using System.Collections.Generic;
using System.Linq;
using MiroLin.Tech.BL.Tickets;
using MiroLin.Web.ViewModels;
using static MiroLin.Tools.EnumerableExtensions;
using AutoMapper.EquivalencyExpression;

namespace BRADEREX.Administration.Web.Models.Tickets
{
  /// <summary>
  /// Правила отображения {TicketTemplate} в {TicketTemplateVM} и обратно
  /// @See BaseViewModelProfile
  /// </summary>
  public class TicketTemplateVMProfile : BaseViewModelProfile<TicketTemplate, TicketTemplateVM>
  {
    public TicketTemplateVMProfile() // Определение правил преобразования между объектами
    {
      // Groupings and Attachments are skipped by member mapping and copied in AfterMap into the
      // existing set, or a new one when null.
      MapEntitytoVM //перебрать модель(свойства) и определить правила для ВМ
      .ForMember(dest => dest.Groupings, opts => opts.Ignore())
      .ForMember(dest => dest.Attachments, opts => opts.Ignore())
      .AfterMap((e, vm) => { //AfterMap - запускается после всех других map-ов, что бы немного поправить полученный vm
        vm.Groupings = vm.Groupings ?? new HashSet<TicketGroupingTemplate>();
        ViewModelHelper.Mapper.Map(e.Groupings, vm.Groupings);

        vm.Attachments = vm.Attachments ?? new HashSet<TicketAttachmentTemplate>();
        ViewModelHelper.Mapper.Map(e.Attachments, vm.Attachments);
      });


      MapVMtoEntity //перебрать модель(свойства) и определить правила для BL Entit'и
      .ForMember(dest => dest.Groupings, opts => opts.Ignore())
      .ForMember(dest => dest.Attachments, opts => opts.Ignore())
      .ForMember(e => e.Condition, opt => opt.Ignore()) // Condition обрабатываем отдельно
      .AfterMap((vm, e) => {
        // Condition is excluded from member mapping and assigned here directly.
        e.Condition = vm.Condition;
        e.Attachments = e.Attachments ?? new HashSet<TicketAttachmentTemplate>();
        ViewModelHelper.Mapper.Map(vm.Attachments, e.Attachments);

        e.Groupings = e.Groupings ?? new HashSet<TicketGroupingTemplate>();
        ViewModelHelper.Mapper.Map(vm.Groupings, e.Groupings);
        // With no groupings there is nothing to renumber, and Last() would throw on an empty
        // sequence.
        if (e.Groupings.IsNullOrEmpty())
        {
          return;
        }
        // Keep the last grouping's text before the loop clears every grouping, then put it back,
        // so only the last one keeps its content.
        var content = e.Groupings.Last().Content;
        for (var i = 0; i < e.Groupings.Count; i++)
        {
          var grouping = e.Groupings.ElementAt(i);
          // Order is the position in the collection's enumeration: three groupings get 0, 1 and 2.
          grouping.Order = i;
          grouping.Content = "";
        }

        e.Groupings.Last().Content = content;
      });
      // Owner is never copied, so mapping a grouping keeps its link to the parent template.
      CreateMap<TicketGroupingTemplate, TicketGroupingTemplate>()
      .ForMember(e => e.Owner, opt => opt.Ignore())
      .ForMember(e => e.Dummy, opt => opt.Ignore())
        .EqualityComparison((s, t) => s.Id == t.Id); //Определить равенство данных на основе первичного ключа
      CreateMap<TicketAttachmentTemplate, TicketAttachmentTemplate>()
      .ForMember(e => e.Owner, opt => opt.Ignore())
        .EqualityComparison((s, t) => s.Id == t.Id);
    }
  }
}
