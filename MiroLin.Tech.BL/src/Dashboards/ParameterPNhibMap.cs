using MiroLin.BL;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.Dashboards
{
    /// <summary>A portlet's setting (base64 of a filter, a view, a widget's options) is a long text.</summary>
    public class ParameterPNhibMap : ClassMapping<ParameterP>
    {
        public ParameterPNhibMap()
        {
            Property(x => x.Value, m => m.SetNVarcharMax());
        }
    }
}
