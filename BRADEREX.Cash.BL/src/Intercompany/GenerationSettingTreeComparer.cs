/*
 * Orders GenerationSetting entities in an entity tree by one sort group of seven properties, from
 * Acc through IDbCd, which is passed to AddBeforeOtherGroup so it comes ahead of any other groups.
 */
using MiroLin.Tech.BL.EntityTree;

namespace BRADEREX.Cash.BL.Intercompany
{
    public class GenerationSettingTreeComparer : EntityTreeComparer<GenerationSetting>
    {
        protected override void Init()
        {
            var grp = new EntityTreeSortGroup<GenerationSetting>();
            grp.AddProperty(e => e.Acc);
            grp.AddProperty(e => e.StringToSearch);
            grp.AddProperty(e => e.IAcc);
            grp.AddProperty(e => e.Company);
            grp.AddProperty(e => e.ICAcc);
            grp.AddProperty(e => e.ICrCd);
            grp.AddProperty(e => e.IDbCd);

            AddBeforeOtherGroup(grp);
        }
    }
}
