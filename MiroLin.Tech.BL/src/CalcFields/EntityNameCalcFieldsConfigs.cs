using System.Collections.Generic;
using MiroLin.Tech.BL.CalcFields;

namespace MiroLin.Tech.BL.Tickets
{
    /// <summary>The ticket templates' grid: the caption of the entity a template is for.</summary>
    public class TicketTemplateCalcFieldConfig : BaseCalcFieldsConfig<TicketTemplate, long, object>
    {
        public IEntityViewColumnConfig EntityName { get; } = new EntityNameCalcCol<TicketTemplate, long>(e => e.ClassId, nameof(EntityName), true);
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => new[] { EntityName };
    }
}

namespace MiroLin.Tech.BL.Warnings
{
    /// <summary>The warnings' grid: the caption of the entity a warning is about.</summary>
    public class EntityWarningsCalcFieldsConfig : BaseCalcFieldsConfig<EntityWarning, long, object>
    {
        public IEntityViewColumnConfig EntityName { get; } = new EntityNameCalcCol<EntityWarning, long>(e => e.ClassId, nameof(EntityName), true);
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => new[] { EntityName };
    }
}

namespace MiroLin.Tech.BL.XEye
{
    /// <summary>The X-Eye tickets' grid: the caption of the ticket's entity.</summary>
    public class XEyeTicketCalcFieldsConfig : BaseCalcFieldsConfig<XEyeTicket, long, object>
    {
        public IEntityViewColumnConfig EntityName { get; } = new EntityNameCalcCol<XEyeTicket, long>(e => e.ClassId, nameof(EntityName), true);
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => new[] { EntityName };
    }
}
