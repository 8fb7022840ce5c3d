/*
 * Places the letter-specific rights relative to the standard ones before the base comparer's own
 * rules run.
 */
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    public class AccAuthLetterRightsComparer : BaseRightsComparer<AccAuthLetterRights>
    {
        protected override void ApplyCustomRule()
        {
            // The chain yields Delete, Send, Confirm, Archive, MakeLapsed, RegenerateByRule,
            // because each insertion anchors on the one added just before it. Print is placed
            // separately, after RunExport.
            InsertAfter( SimpleRight<SendRight>.Inst, SimpleRight<DeleteRight>.Inst );
            InsertAfter( SimpleRight<ConfirmRight>.Inst, SimpleRight<SendRight>.Inst );
            InsertAfter( SimpleRight<ArchiveRight>.Inst, SimpleRight<ConfirmRight>.Inst );
            InsertAfter( SimpleRight<MakeLapsedRight>.Inst, SimpleRight<ArchiveRight>.Inst );
            InsertAfter( SimpleRight<RegenerateByRuleRight>.Inst, SimpleRight<MakeLapsedRight>.Inst );
            InsertAfter( SimpleRight<PrintRight>.Inst, SimpleRight<RunExportRight>.Inst );

            base.ApplyCustomRule();
        }
    }
}
