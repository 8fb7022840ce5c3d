/*
 * Defines a single correspondence entry inside a bank correspondence history, together with its
 * validator. Each entry records when and by whom it was created, the branch contact involved and a
 * required comment.
 */
namespace BRADEREX.AccAuthorization.BL.Correspondence
{
    using System;

    using NHibernate.Validator.Cfg.Loquacious;

    using MiroLin.BL;
    using MiroLin.BL.Localization;
    using MiroLin.BL.Validation;
    using MiroLin.Tech.BL.Users;
    using MiroLin.Tools;

    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.AccAuthorization.BL.Setup;

    using SR = BRADEREX.AccAuthorization.BL.SR;

    [DisplayResource(typeof(SR))]
    [DisplayEntityName("Correspondence", typeof(SR))]
    [ClassId("3D7C4FA8-22CD-4CEA-A333-CC4E08CB8C7A")]
    public class CorrespondenceItem : CmpPsevdoOwned<int, BankCorrespondenceHistory>
    {
        public CorrespondenceItem() 
        {
            // The creation time is stamped in UTC at construction, and the user is taken from the
            // current session. User stays null when the session has no current user.
            this.CreationDate = DateTimeHelper.UtcNow;
            this.User = IocContainer.Get<IUserSession>().CurrentUser?.Entity;
        } 
        public virtual DateTime CreationDate { get; set; }

        public virtual User User { get; set; }

        public virtual BankBranchContact Contact { get; set; }

        public virtual string Comment { get; set; }
    }
    public class CorrespondenceItemValidator : ValidationDef<CorrespondenceItem>
    {
        public CorrespondenceItemValidator()
        {
            Define(x => x.Contact).NotNullable().And.IsValid();
            this.Define(x => x.Comment).NotNullableAndNotEmpty();
        }
    }
}
