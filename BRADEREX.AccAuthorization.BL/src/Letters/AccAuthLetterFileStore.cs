/*
 * Binds the generic file-store types to the letter. The attachment entity, its NHibernate map and
 * its validator each take all their behaviour from a generic base with AccAuthLetter as the owner
 * type.
 */
using BRADEREX.AccAuthorization.BL.Modularity;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using NHibernate.Validator.Cfg.Loquacious;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    /// <summary>
    /// This is the element type of AccAuthLetter.Files, so the letter mapping's persist and
    /// delete-orphans cascades apply to it.
    /// </summary>
    [DisplayResource(typeof(GeneralSetup.BL.SR))]
    [DisplayEntityName("AccAuthLetterFileStore", typeof(SR))]
    [EntityCategory(typeof(LetterCategoryAuth), EntityUsage.AllPossible, order: 100)]
    [ClassId( "E4CBF009-6C46-4DB8-BA72-507C7E8D7EED" )]
    public class AccAuthLetterFileStore : BaseFileStore<AccAuthLetter>
    {
    }

    public class AccAuthLetterFileStoreNhibMap : BaseFileStoreNhibMap<AccAuthLetterFileStore, AccAuthLetter>
    {
    }

    public class AccAuthLetterFileStoreValidator : BaseFileStoreValidator<AccAuthLetterFileStore>
    {
    }
}
