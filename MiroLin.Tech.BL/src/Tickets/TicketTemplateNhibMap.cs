using MiroLin.BL;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.Tickets
{
    /// <summary>A ticket template's HTML parts are long texts; its groupings are read in their order (they are drawn and numbered so).</summary>
    public class TicketTemplateNhibMap : ClassMapping<TicketTemplate>
    {
        public TicketTemplateNhibMap()
        {
            Property(x => x.HeaderContent, m => m.SetNVarcharMax());
            Property(x => x.GeneralInfoContent, m => m.SetNVarcharMax());
            Property(x => x.FooterContent, m => m.SetNVarcharMax());
            Property(x => x.PageHeaderContent, m => m.SetNVarcharMax());
            Property(x => x.PageFooterContent, m => m.SetNVarcharMax());
            Set(x => x.Groupings, m => m.OrderBy("`Order`"));
        }
    }

    public class TicketGroupingTemplateNhibMap : ClassMapping<TicketGroupingTemplate>
    {
        public TicketGroupingTemplateNhibMap()
        {
            Property(x => x.Header, m => m.SetNVarcharMax());
            Property(x => x.Content, m => m.SetNVarcharMax());
            Property(x => x.Footer, m => m.SetNVarcharMax());
        }
    }
}
