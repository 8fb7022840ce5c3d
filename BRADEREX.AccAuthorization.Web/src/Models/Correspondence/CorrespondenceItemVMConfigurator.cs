/*
 * Configures how CorrespondenceItem properties appear in the view model. Owner is skipped, while
 * CreationDate, User, Contact and Comment get display names from the BL resource set and
 * consecutive order positions. User is read-only, Contact's lookup text is built from four contact
 * fields, and Comment uses a multiline text type.
 */
using BRADEREX.AccAuthorization.BL.Correspondence;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModelConfiguration;
using System;
using MiroLin.BL;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.AccAuthorization.Web.Models.Correspondence
{
    public class CorrespondenceItemVMConfigurator: VMConfigurator<CorrespondenceItem, Int32>
    {
        protected override void InitializeCustomDisplay()
        {
            // The base display setup runs first, so the definitions below are applied after it.
            base.InitializeCustomDisplay();

            // LI holds the running order position. CreationDate takes 0 and each later ++LI
            // pre-increments, giving User 1, Contact 2 and Comment 3, so another property only
            // needs one more ++LI line.
            int LI = 0;

            // hidden properties
            Define(l => l.Owner)
                .SetToSkip();
            // public properties
            Define(l => l.CreationDate)
                .SetPropertyOrder(LI)
                .SetDisplayName(BRADEREX.AccAuthorization.BL.SR.CreationDate);
            Define(l => l.User)
                .SetPropertyOrder(++LI)
                .SetDisplayName(BRADEREX.AccAuthorization.BL.SR.CreationUser)
                .SetReadOnly();
            // The lookup format places job title, first, middle and last name in that order,
            // separated by spaces. Each PropertyPathInfo fills the placeholder matching its
            // position.
            Define(l => l.Contact)
                .SetPropertyOrder(++LI)
                .SetDisplayName(BRADEREX.AccAuthorization.BL.SR.Contact)
                .SetLookupDisplayProperty("{0} {1} {2} {3}",
                    new PropertyPathInfo((Expression<Func<BankBranchContact, string>>)(entity => entity.Contact.JobTitle)),
                    new PropertyPathInfo((Expression<Func<BankBranchContact, string>>)(entity => entity.Contact.Person.First)),
                    new PropertyPathInfo((Expression<Func<BankBranchContact, string>>)(entity => entity.Contact.Person.Middle)),
                    new PropertyPathInfo((Expression<Func<BankBranchContact, string>>)(entity => entity.Contact.Person.Last)));
            Define(l => l.Comment)
                .SetPropertyOrder(++LI)
                .SetDisplayName(BRADEREX.AccAuthorization.BL.SR.Comment)
                .SetDataType(DataType.MultilineText);
        }
    }
}
