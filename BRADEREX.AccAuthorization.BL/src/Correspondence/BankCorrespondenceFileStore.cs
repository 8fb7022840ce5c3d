/*
 * Declares the attachment entity for bank correspondence history records, along with its
 * NHibernate mapping and validator, each adding nothing to its generic base.
 */
namespace BRADEREX.AccAuthorization.BL.Correspondence
{
    using MiroLin.BL.EntityUsage;
    using MiroLin.BL.Localization;
    using MiroLin.BL.Validation;

    using BRADEREX.GeneralSetup.BL;
    using MiroLin.Tech.BL;
    using MiroLin.Tools;

    using SR = BRADEREX.AccAuthorization.BL.SR;

    /// <summary>
    /// File attachments stored against a correspondence history record, with the base mapping and
    /// validation.
    /// </summary>
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR))]
    [DisplayEntityName("BankCorrespondenceFileStore", typeof(SR))]
    [ClassId("5F9D8294-AE2D-441B-8081-7077C199C2EE")]
    public class BankCorrespondenceFileStore : BaseFileStore<BankCorrespondenceHistory>
    {
    }

    /// <summary>
    /// The mapping comes wholly from the generic base, parameterised by the file entity and the
    /// history record that holds it in its Files set.
    /// </summary>
    public class BankCorrespondenceFileStoreNhibMap : BaseFileStoreNhibMap<BankCorrespondenceFileStore, BankCorrespondenceHistory>
    {
    }

    /// <summary>
    /// Adds no rules of its own, so files are checked only by the base validator.
    /// </summary>
    public class BankCorrespondenceFileStoreValidator : BaseFileStoreValidator<BankCorrespondenceFileStore>
    {
    }
}
