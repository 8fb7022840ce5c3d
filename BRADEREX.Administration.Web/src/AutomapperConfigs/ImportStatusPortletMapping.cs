/*
 * Configures AutoMapper conversions between the import-status data object and the portlet view
 * model, plus a null-skipping copy of the portlet filter. The forward map localizes the status
 * enum through CustomEnumResolver, writes the numeric file id as an invariant string and
 * URL-encodes every link path. The reverse map parses that id back.
 */
using AutoMapper;
using System.Web;
using BRADEREX.Administration.Web.Controllers;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using BRADEREX.Administration.Web.Models.ImportStatusPortlet;

namespace BRADEREX.Administration.Web.AutomapperConfigs
{
    /// <summary>
    /// Source and destination are typed as object so any map can reuse the resolver. Only the
    /// member value is used, and its localized caption becomes the result.
    /// </summary>
    public class CustomEnumResolver<TEnum> : IMemberValueResolver<object, object, TEnum, string> where TEnum : struct
    {
        public string Resolve(object source, object destination, TEnum sourceMember, string destMember, ResolutionContext context)
        {
            return LocalizationHelper.GetEnumElementCaption(sourceMember);
        }
    }

    public class ImportStatusPortletMapper : Profile
    {
        public ImportStatusPortletMapper()
        {
            CreateMap<ImportStatusDto, ImportStatusPortletModel>()
                .ForMember(t => t.ImpUpdCount, t => t.Ignore())
                .ForMember(t => t.ImpUpdRejCount, t => t.Ignore())
                .ForMember(t => t.HandlerController, t => t.Ignore())
                .ForMember(t => t.ImportedBankEntryController, t => t.Ignore())
                .ForMember(t => t.PostedToCashController, t => t.Ignore())
                .ForMember(t => t.PostedToRecController, t => t.Ignore()) 
                .ForMember(t => t.StatusLocalized, t => t.MapFrom<CustomEnumResolver<IncomingFileState>, IncomingFileState>(u => u.Status))
                .ForMember(t => t.FileId, t => t.MapFrom(v => v.FileId.ToStringInvariant()))
                .ForMember(t => t.ImportedBankEntry2FilePath, t => t.MapFrom(v => HttpUtility.UrlEncode(v.ImportedBankEntry2FilePath)))
                .ForMember(t => t.PostedToCashEntry2FilePath, t => t.MapFrom(v => HttpUtility.UrlEncode(v.PostedToCashEntry2FilePath)))
                .ForMember(t => t.PostedToCashStmntLink2StatePath, t => t.MapFrom(v => HttpUtility.UrlEncode(v.PostedToCashStmntLink2StatePath)))
                .ForMember(t => t.PostedToCashEntryLink2StatePath, t => t.MapFrom(v => HttpUtility.UrlEncode(v.PostedToCashEntryLink2StatePath)))
                .ForMember(t => t.PostedToRecEntry2FilePath, t => t.MapFrom(v => HttpUtility.UrlEncode(v.PostedToRecEntry2FilePath)))
                .ForMember(t => t.PostedToRecStmntLink2StatePath, t => t.MapFrom(v => HttpUtility.UrlEncode(v.PostedToRecStmntLink2StatePath)))
                .ForMember(t => t.PostedToRecEntryLink2StatePath, t => t.MapFrom(v => HttpUtility.UrlEncode(v.PostedToRecEntryLink2StatePath)));
            // Only FileId is configured here, and the other members map by matching names.
            CreateMap<ImportStatusPortletModel, ImportStatusDto>()
                .ForMember(t => t.FileId, t => t.MapFrom(v => ToFileId(v)));

            // The condition receives the source member's value, so copying one filter onto another
            // overwrites only the members that are set. This merges the filters rather than
            // replacing one with the other. Value-type members are never null, so they are always
            // copied.
            CreateMap<ImportStatusPortletFilterModel, ImportStatusPortletFilterModel>().ForAllMembers(o => o.Condition((_, __, value) => { return value != null; }));
            
        }

        private static long ToFileId(ImportStatusPortletModel v)
        {
            // The TryParse result is discarded: "42" gives 42, while null, empty or non-numeric
            // text leaves the out value at 0.
            long.TryParse(v.FileId, out var fileId);
            return fileId;
        }
    }

}
