using MiroLin.BL;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.BatchTasks
{
    /// <summary>The parameters (JSON) and the result or error text of a job are long texts.</summary>
    public class HeavyJobNhibMap : ClassMapping<HeavyJob>
    {
        public HeavyJobNhibMap()
        {
            Property(x => x.DataBag, m => m.SetNVarcharMax());
            Property(x => x.Result, m => m.SetNVarcharMax());
        }
    }
}
