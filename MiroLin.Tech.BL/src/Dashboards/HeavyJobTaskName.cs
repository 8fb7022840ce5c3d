using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Dashboards
{
    /// <summary>A batch task name the heavy job portlet filters by: Code is the task's handler, Value its caption.</summary>
    [ClassId("99500F4C-CA6C-45DC-A677-912F45B39898")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName(nameof(SR.EntityName_HeavyJobTaskName), typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class HeavyJobTaskName : EntityVersioned<long>
    {
        public virtual string Code { get; set; }
        public virtual string Value { get; set; }
    }
}
