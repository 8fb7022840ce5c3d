/*
 * Sets how UDF definitions are compared in entity trees. One sort group lists thirteen properties,
 * from Entity and EntityPath through Condition2Values, CalcTemplate and ValidationScript, and that
 * group is placed ahead of any other group.
 */
using MiroLin.BL;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL.EntityTree;

namespace MiroLin.Tech.BL.UDF
{
  public class UDFDefTreeComparer : EntityTreeComparer<UDFDef> {
    protected override void Init() {
      var eg1 = new EntityTreeSortGroup<UDFDef>();

      eg1.AddProperty(e => e.Entity);
      eg1.AddProperty(e => e.EntityPath);
      eg1.AddProperty(e => e.UDFTp);
      eg1.AddProperty(e => e.Order);
      eg1.AddProperty(e => e.IsRequired);
      eg1.AddProperty(e => e.DefaultVal);
      eg1.AddProperty(e => e.ValueMode);
      eg1.AddProperty(e => e.RecalculationType);
      eg1.AddProperty(e => e.IsReadOnly);
      eg1.AddProperty(e => e.CalculatedVal);
      eg1.AddProperty(e => e.Condition2Values);
      eg1.AddProperty(e => e.CalcTemplate);
      eg1.AddProperty(e => e.ValidationScript);

      AddBeforeOtherGroup(eg1);
    }
  }
}
