/*
 * Maps an imported DTS statement entry onto a BnkFileStatementEntry. The member mappings skip the
 * identity, version, timestamps, parent statement, import log and details. AfterMap then rebuilds
 * the details, gathers the errors of the entry and of each detail into one pooled string builder,
 * and stores the result as ImportLog. Because the parent statement is ignored, the destination
 * must already have ParentStatement set before mapping.
 */
using AutoMapper;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using System.Linq.Expressions;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    public class BnkFileStatementEntryProfile : Profile
    {
        public BnkFileStatementEntryProfile()
        {
            CreateMap<DTSStatementEntry, BnkFileStatementEntry>()
                .ForMember<long>(m => m.Id, o => o.Ignore())
                .ForMember(m => m.Ver, o => o.Ignore())
                .ForMember(m => m.CreationDateTime, o => o.Ignore())
                .ForMember(m => m.ModificationDateTime, o => o.Ignore())
                .ForMember(m => m.ParentStatement, o => o.Ignore())
                .ForMember(m => m.ImportLog, o => o.Ignore())
                .ForMember(m => m.EntryDetails, o => o.Ignore())
                .ForMember(m => m.AdditionalTransactionInfo, 
                    o => o.MapFrom<string>(s => s.AdditionalTransactionInformation))
                .AfterMap((src, dest) => {
                    // A destination without a parent statement fails here, because GenericType is
                    // read from it.
                    var parentStatementGenericType = dest.ParentStatement.GenericType;
                    // A single builder collects errors for the entry and for all its details, and
                    // it is released only at the end.
                    var genStrBldr          = PooledStringBuilder.GetLazy();
                    src.SetErrors(genStrBldr, parentStatementGenericType);

                    // Clearing first makes mapping into an existing entity replace its details
                    // instead of appending to them.
                    dest.EntryDetails.Clear();
                    if (src.EntryDetails == null || src.EntryDetails.Count == 0)
                    {
                        // With no source details, one empty details object is added, which keeps
                        // EntryDetails non-empty as the validator requires.
                        dest.EntryDetails.Add(new BnkFileStatementEntryDetails());
                    }
                    else
                    {
                        for (int detailsIndex = 0; detailsIndex < src.EntryDetails.Count; detailsIndex++)
                        {
                            var detailsObject = src.EntryDetails[detailsIndex];
                            var newDetailsObject = new BnkFileStatementEntryDetails();
                            // Each source detail is mapped with the global mapper into a new
                            // destination object.
                            IocContainer.Get<IMapperHelper>().GlobalMapper.Map(detailsObject, newDetailsObject);
                            dest.EntryDetails.Add(newDetailsObject);
                            // Detail errors are prefixed with their path. For example, the first
                            // detail uses "EntryDetails[0].", with the index formatted
                            // invariantly.
                            detailsObject.SetErrors(genStrBldr, parentStatementGenericType,
                                $"{nameof(dest.EntryDetails)}[{detailsIndex.ToStringInvariant()}].");
                        }
                        // When the entry itself carries no additional transaction info, the value
                        // falls back to the first detail's info.
                        if (dest.AdditionalTransactionInfo == null && 
                            src.EntryDetails[0].AdditionalTransactionInformation != null)
                            dest.AdditionalTransactionInfo = src.EntryDetails[0].AdditionalTransactionInformation;
                    }

                    // The collected errors become the import log, and the builder goes back to the
                    // pool, so it must not be used after this line.
                    dest.ImportLog = PooledStringBuilder.GetStringAndRelease(genStrBldr);
                });
        }
    }
}
