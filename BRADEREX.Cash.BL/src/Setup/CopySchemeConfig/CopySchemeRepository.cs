/*
 * Stores copy schemes and keeps one default per source class, target class and scheme type
 * whenever a scheme is saved here. Saving a default scheme clears the flag on the others of its
 * kind, and saving a non-default one makes it default when none exists yet. Entity types are
 * turned into class Guids through ClassesByIdRegistry before querying.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Cash.BL.Setup.CopySchemeConfig
{
    public class CopySchemeRepository : Repository<CopyScheme, long>, ICopySchemeRepository
    {
        public IReadOnlyCollection<CopyScheme> GetForEntities(Type source, Type target)
        {
            // Both types become registry Guids so the lookup compares against the stored
            // SourceClassId and TargetClassId.
            return GetForEntities(ClassesByIdRegistry.GetIdByTypeAsGuid(source), ClassesByIdRegistry.GetIdByTypeAsGuid(target));
        }

        private IReadOnlyCollection<CopyScheme> GetForEntities(Guid source, Guid target)
        {
            return Queryable.Where(c => c.SourceClassId == source && c.TargetClassId == target).ToList();
        }

        public void SetDefaultToFalseForAllByType(Guid source, Guid target, CopySchemeType type, long[] ignoreIds = null)
        {
            var all = GetForEntities(source, target).Where(t => t.IsDefault && t.CopySchemeType == type);
            if (ignoreIds != null)
            {
                // ignoreIds keeps the listed schemes, such as the one being saved, from losing
                // their default flag.
                all = all.Where(t => !ignoreIds.Contains(t.Id));
            }

            var toUpdate = new List<CopyScheme>();

            foreach (var item in all)
            {
                item.IsDefault = false;
                toUpdate.Add(item);
            }

            // All cleared schemes are passed to Update in one call, even when none matched.
            Update(toUpdate);
        }

        protected override CopyScheme SaveOrUpdateImpl(CopyScheme entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            if (entity.IsDefault)
            {
                SetDefaultToFalseForAllByType(entity.SourceClassId, entity.TargetClassId, entity.CopySchemeType, new long[] { entity.Id });
            }
            else
            {
                // Example: the first scheme saved for a class pair and type finds no default, so
                // it is made default here.
                if (GetForEntities(entity.SourceClassId, entity.TargetClassId).Where(t => t.IsDefault && t.CopySchemeType == entity.CopySchemeType).IsNullOrEmpty())
                {
                    entity.IsDefault = true;
                }
            }

            return base.SaveOrUpdateImpl(entity);
        }

        public CopyScheme GetDefaultCopySchemeByType(CopySchemeType type)
        {
            // Matches on type alone, so when several class pairs have defaults of this type, any
            // one of them may be returned.
            return Queryable.FirstOrDefault(c => c.CopySchemeType == type && c.IsDefault);
        }
    }
}
