/*
 * Finds the copy scheme field matches for one direction of copying by turning the two types into
 * their registered class ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup.CopySchemeConfig
{
    /// <summary>The field matches of copy schemes, found by the classes they copy between.</summary>
    public class CopySchemeFieldMatchRepository : Repository<CopySchemeFieldMatch, long>, ICopySchemeFieldMatchRepository
    {
        public IList<CopySchemeFieldMatch> GetForEntities(Type source, Type target)
        {
            var sourceId = ClassesByIdRegistry.GetIdByTypeAsGuid(source);
            var targetId = ClassesByIdRegistry.GetIdByTypeAsGuid(target);
            // Both ids must match, so matches stored for the reverse direction are not returned.
            // The query runs at once and returns an empty list when nothing matches.
            return Queryable.Where(m => m.SourceClassId == sourceId && m.TargetClassId == targetId).ToList();
        }
    }
}
