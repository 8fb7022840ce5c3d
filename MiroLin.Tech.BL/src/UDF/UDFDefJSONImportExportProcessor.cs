/*
 * Fixes up an imported UDF definition so its references point at database entities instead of
 * exported copies. The UDF type is matched by Code with extended search. When no match exists, the
 * imported type is kept with its Id cleared to 0 and its Profile set to the current user's private
 * profile. Each condition link and the calculation template are then resolved by Code through the
 * import context.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.Tickets;
using MiroLin.Tools;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.UDF {
    
    public class UDFDefJSONImportExportProcessor : JSONImportExportProcessor<UDFDef, int> {

        protected override void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<UDFDef, int> entityWithExtenders, JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext) {
            if(importContext == null) {
                throw new ArgumentNullException(nameof(importContext));
            }
            
            // Anything other than a UDFDef master that has a type is left untouched, so its
            // conditions and template are not resolved either.
            if (!(entityWithExtenders?.MasterEntity is UDFDef udf) || udf.UDFTp is null) {
                return;
            }

            var lookFor = PropertyPathInfo.New<UDFType>(u => u.Code);
            var ent = importContext.LookForEntityInDB(typeof(UDFType), lookFor, udf.UDFTp.Code, useExtendedSearch: true) as UDFType;

            if (ent != null) {
                udf.UDFTp = ent;
            } else {
                udf.UDFTp.Id = 0;
                udf.UDFTp.Profile = IocContainer.Get<IUserSession>().CurrentUser.Entity.PrivateProfile;
            }

            // Each condition link drops its exported Id, and its condition is looked up by Code
            // with alwaysCostructWhenCannotFind set.
            udf.Condition2Values.ForEach(c2v => {
                c2v.Id = 0;
                c2v.Condition = importContext.ResolveEntity<EntityCondition>(c2v.Condition, x => x.Code, alwaysCostructWhenCannotFind: true);
            });

            udf.CalcTemplate = importContext.ResolveEntity<TicketTemplate>(udf.CalcTemplate, x => x.Code, alwaysCostructWhenCannotFind: true);
        }
    }
}
