/*
 * Holds intermediary bank details on a payment transfer template and copies them to and from an
 * IntermediaryBranch2PaymentTransfer through the globally configured mapper. The profile below
 * sets up both mapping directions so that Id and Ver are not copied, which keeps each object's own
 * identity and version.
 */
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.AutoMapper;
using MiroLin.BL.EntityTemplates;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Payment
{
    [DisplayResource(typeof(SR), typeof(SR))]
    [DisplayEntityName("IntermediaryBranch2PaymentTransfer", typeof(SR))]
    [ClassId("0F06B984-6D06-4272-9F00-9B79E71FF47E")]
    [EntityCategory(typeof(MainDataCategoryCash), EntityUsage.AllPossible, false, 61)]
    public class IntermediaryBranch2PaymentTransferTemplate : EntityExtender<PaymentTransferTemplate, int>, IPaymentTransferIntermediaryBranch, IEntityTemplateBase<IntermediaryBranch2PaymentTransfer, long>
    {
        public virtual string IntrmBnkBIC { get; set; }
        public virtual string IntrmBnkBranchName { get; set; }
        public virtual Country IntrmBnkCountry { get; set; }
        public virtual string IntrmBnkCity { get; set; }
        public virtual string IntrmBnkZIP { get; set; }
        public virtual string IntrmBnkAddr1 { get; set; }
        public virtual string IntrmBnkAddr2 { get; set; }

        public virtual IntermediaryBranch2PaymentTransfer GetEntityFromTemplate(IntermediaryBranch2PaymentTransfer entity)
        {
            // Maps this template's fields onto the given entity and returns the mapper's result.
            return IocContainer.Get<IMapperHelper>()
                .GlobalMapper.Map<IntermediaryBranch2PaymentTransferTemplate, IntermediaryBranch2PaymentTransfer>(this, entity);
        }

        public virtual IEntityTemplateBase<IntermediaryBranch2PaymentTransfer, long> GetTemplateFromEntity(IntermediaryBranch2PaymentTransfer entity)
        {
            // Copies the entity's fields into this template instance, which the mapper returns as
            // the destination.
            return IocContainer.Get<IMapperHelper>().GlobalMapper.Map<IntermediaryBranch2PaymentTransfer, IntermediaryBranch2PaymentTransferTemplate>(entity, this);
        }
    }

    public class IntermediaryBranch2PaymentTransferTemplateProfile : EntityProfileWithExtensions<IntermediaryBranch2PaymentTransfer, long, IntermediaryBranch2PaymentTransferTemplate>
    {
        public IntermediaryBranch2PaymentTransferTemplateProfile()
        {
            // Id and Ver are ignored in both maps. Applying a template to an existing transfer, or
            // capturing a transfer into a template, therefore leaves the target's key and version
            // as they were.
            MapDestToSource
                .ForMember(e => e.Id, opt => opt.Ignore())
                .ForMember(e => e.Ver, opt => opt.Ignore());

            MapSourceToDest
                .ForMember(t => t.Id, opt => opt.Ignore())
                .ForMember(t => t.Ver, opt => opt.Ignore());
        }
    }
}
