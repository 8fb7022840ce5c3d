using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Attachments
{
    /// <summary>A kind of attached file, known by its extension.</summary>
    [ClassId("6B1F8D43-A297-4C5E-9D60-E3B7C2A5F814")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("AttachmentType", typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    [MiroLin.BL.EntityConfiguration.Attributes.LookupEntity]
    public class AttachmentType : EntityVersioned<short>, IHasPredefined
    {
        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
        public virtual string Extension { get; set; }
        public virtual bool IsPredefined { get; set; }
    }

    /// <summary>The cards with attachments know the types by their name: each type has one, its own.</summary>
    public class AttachmentTypeValidator : MiroLin.BL.Validation.ValidationDefEx<AttachmentType>
    {
        public AttachmentTypeValidator()
        {
            DefineUniqueIndex(x => x.Name);
            Define(x => x.Name).NotNullableAndNotEmpty();
        }
    }

    /// <summary>What an attached file is for (contract, identity document...).</summary>
    [ClassId("D8C25A91-3E7B-4F06-B1D4-92A6E0F7C358")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("AttachmentRole", typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class AttachmentRole : EntityVersioned<short>, IEntityWithCode
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
    }
}
