using MiroLin.BL;
using MiroLin.Tech.BL.Tickets;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Administration.Web.Models.Tickets
{
  /// <summary>
  /// ВМ ШАБЛОНОВ ЗАЯВОК
  /// </summary>
  public class TicketTemplateVM : TicketTemplate, IViewModel<TicketTemplate>
  {
    public bool Default { get; set; }

    public IEntity Owner { get; set; }

    public bool WithExtenders { get; set; }
    public bool UseVMValidationOnModelBind { get; set; }

    public void Initialize(IEntity entity)
    {
      ViewModelHelper.Mapper.Map(entity as TicketTemplate, this); //заполнение ВМ данными из БД 

    }

    public void MapToModel()
    {
      // Owner must be the TicketTemplate being edited. The cast yields null for any other entity.
      ViewModelHelper.Mapper.Map(this, Owner as TicketTemplate); // заполнение модели данными из ВМ
    }
  }
}
