/*
 * Sets up how a bank correspondence history is shown and edited on its card: which fields appear,
 * their labels and groups, how lookups render, and in what order. InitializeCustomDisplay runs the
 * base setup and then registers each header property with Define. Each letter field is registered
 * with DefineChildItem, which pairs the Letters collection path with one field of
 * CorrespondenceItem. A single local counter numbers the fields in call order, and the attachment
 * section is placed last. Two group objects are built once and shared by the calls that use them,
 * so their fields render together.
 */
using System;
using System.Collections.Generic;
using BRADEREX.AccAuthorization.BL;
using BRADEREX.AccAuthorization.BL.Correspondence;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System.Web.Mvc;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Tech.BL.Users;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.AccAuthorization.Web.Models.Correspondence
{
    /// <summary>
    /// Card layout: a General group with the header fields, a Letters group with an editable grid
    /// of correspondence items, and then file attachments. Every Define call takes the next
    /// propertyOrder value, so moving a call changes the display order.
    /// </summary>
    public class BankCorrespondenceHistoryVMConfigurator : ViewModelConfigurator<BankCorrespondenceHistory, int>
    {
        /// <summary>
        /// Runs as one straight sequence with no branching, so the card layout depends only on the
        /// order of the calls below.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            // Base display setup runs before any of this entity's fields are defined.
            base.InitializeCustomDisplay();
            // Local counter, so each run numbers from zero: Code 0, Description 1, Company 2,
            // Branch 3, Account 4, MainContact 5, CorrespondenceType 6, Closed 7, Letters 8, then
            // the letter fields 9 to 12, and attachments 13.
            int propertyOrder = 0;
            // Shared by the main contact and the letter contact lookups, in the order first,
            // middle, last, to fill "{0} {1} {2}".
            PropertyPathInfo[] fullNamePaths = new PropertyPathInfo[]
            {
                new PropertyPathInfo((Expression<Func<BankBranchContact, string>>)(e => e.Contact.Person.First)),
		        new PropertyPathInfo((Expression<Func<BankBranchContact, string>>)(e => e.Contact.Person.Middle)),
		        new PropertyPathInfo((Expression<Func<BankBranchContact, string>>)(e => e.Contact.Person.Last))
            };
            // The heading text is passed as a delegate, so it is read from SR.General when the
            // group is rendered rather than once here. The same instance is handed to every header
            // field below.
            PropertyGroup globalGroup = new PropertyGroup((Func<string>)(() => ALRIMEX.Web.Main.SR.General),
                                                        (IGeneralLayoutBuilder)new ResponsiveGridLayoutBuilder((IPropertiesLayoutBuilder)new PropertiesLayoutBuilder(),
                                                                                                                    true, null),
                                                        (string)null,
                                                        true,
                                                        true,
                                                        null,
                                                        true,
                                                        null);
            // Code and Description take the shared labels from MiroLin.BL.SR, while the remaining
            // fields use this module's SR.
            base.Define<string>(e => e.Entity.Code).SetPropertyOrder(propertyOrder++).SetDisplayName(MiroLin.BL.SR.Code).SetGroup(globalGroup);
            base.Define<string>(e => e.Entity.Description).SetPropertyOrder(propertyOrder++).SetDisplayName(MiroLin.BL.SR.Description).SetGroup(globalGroup);
            // Company, Branch and Account are references to other entities, so each lookup is told
            // to show the Description of the chosen item instead of the object itself.
            base.Define<Company>(e => e.Entity.Company).SetPropertyOrder(propertyOrder++).SetDisplayName(BRADEREX.AccAuthorization.BL.SR.Company).SetGroup(globalGroup).SetLookupDisplayProperty((Expression<Func<Company, object>>)(e => e.Description));
            base.Define<BankBranch>(e => e.Entity.Branch).SetPropertyOrder(propertyOrder++).SetDisplayName(BRADEREX.AccAuthorization.BL.SR.Branch).SetGroup(globalGroup).SetLookupDisplayProperty((Expression<Func<BankBranch, object>>)(e => e.Description));
            base.Define<Account>(e => e.Entity.Account).SetPropertyOrder(propertyOrder++).SetDisplayName(BRADEREX.AccAuthorization.BL.SR.BCHAccount).SetGroup(globalGroup).SetLookupDisplayProperty((Expression<Func<Account, object>>)(e => e.Description));
            // MainContact fills the three-placeholder format from fullNamePaths, so a contact
            // whose person has First "A", Middle "B" and Last "C" is shown as "A B C".
            base.Define<BankBranchContact>(e => e.Entity.MainContact).SetPropertyOrder(propertyOrder++).SetDisplayName(BRADEREX.AccAuthorization.BL.SR.MainContact).SetGroup(globalGroup).SetLookupDisplayProperty("{0} {1} {2}", fullNamePaths);
            // The correspondence type lookup shows its Code, while the other lookups show
            // Description.
            base.Define<CorrespondenceType>(e => e.Entity.CorrespondenceType).SetPropertyOrder(propertyOrder++).SetDisplayName(BRADEREX.AccAuthorization.BL.SR.CorrespondenceType).SetGroup(globalGroup).SetLookupDisplayProperty("{0}", new PropertyPathInfo((Expression<Func<CorrespondenceType, string>>)(e => e.Code)));
            // Closed is the last header field at order 7, so the Letters group follows it.
            base.Define<bool>(e => e.Entity.Closed).SetPropertyOrder(propertyOrder++).SetDisplayName(BRADEREX.AccAuthorization.BL.SR.Closed).SetGroup(globalGroup);
            // Built the same way as the General group but titled from SR.Letters, so the letter
            // grid sits under its own heading after the header fields.
            PropertyGroup letterGroup = new PropertyGroup((Func<string>)(() => SR.Letters),
                                                        (IGeneralLayoutBuilder)new ResponsiveGridLayoutBuilder((IPropertiesLayoutBuilder)new PropertiesLayoutBuilder(),
                                                                                                                    true, null),
                                                        (string)null,
                                                        true,
                                                        true,
                                                        null,
                                                        true,
                                                        null);
            // The Letters set is given no custom type, so it is shown through the child item
            // definitions below.
            base.Define<ISet<CorrespondenceItem>>(e => e.Entity.Letters).SetPropertyOrder(propertyOrder++).SetCustomType(CustomType.None, true).SetGroup(letterGroup);
            // The Owner back-reference is marked to skip, so it gets no column in the item grid.
            base.DefineChildItem<CorrespondenceItem, BankCorrespondenceHistory>((Expression<Func<EntityWithExtenders<BankCorrespondenceHistory, int>, System.Collections.Generic.IEnumerable<CorrespondenceItem>>>)(e => e.Entity.Letters),
                                                                                (Expression<Func<CorrespondenceItem, BankCorrespondenceHistory>>)(l => l.Owner)).SetToSkip(true);
            // Empty header text, so the item grid gets no title of its own inside the Letters
            // group.
            PropertyGroup letterLinesGroup = new PropertyGroup(() => string.Empty, new ResponsiveGridLayoutBuilder((IPropertiesLayoutBuilder)new PropertiesLayoutBuilder(), true, null));
            // Each letter field repeats the same Letters path, which ties it to that collection.
            // CreationDate takes order 9 and is the first column of the grid.
            base.DefineChildItem<CorrespondenceItem, DateTime>((Expression<Func<EntityWithExtenders<BankCorrespondenceHistory, int>, System.Collections.Generic.IEnumerable<CorrespondenceItem>>>)(e => e.Entity.Letters),
                                                                                (Expression<Func<CorrespondenceItem, DateTime>>)(l => l.CreationDate)).SetPropertyOrder(propertyOrder++)
                                                                                                                                    .SetDisplayName(BRADEREX.AccAuthorization.BL.SR.CreationDate)
                                                                                                                                    .SetGroup(letterLinesGroup);

            // The creating user is read-only in the grid and cannot be changed from the card.
            base.DefineChildItem<CorrespondenceItem, User>((Expression<Func<EntityWithExtenders<BankCorrespondenceHistory, int>, System.Collections.Generic.IEnumerable<CorrespondenceItem>>>)(e => e.Entity.Letters),
                                                                                (Expression<Func<CorrespondenceItem, User>>)(l => l.User)).SetPropertyOrder(propertyOrder++)
                                                                                                                                    .SetDisplayName(BRADEREX.AccAuthorization.BL.SR.CreationUser)
                                                                                                                                    .SetGroup(letterLinesGroup)
                                                                                                                                    .SetReadOnly(true);

            // Reuses the fullNamePaths array from the main contact, so a letter's contact is shown
            // in the same "first middle last" form.
            base.DefineChildItem<CorrespondenceItem, BankBranchContact>((Expression<Func<EntityWithExtenders<BankCorrespondenceHistory, int>, System.Collections.Generic.IEnumerable<CorrespondenceItem>>>)(e => e.Entity.Letters),
                                                                        (Expression<Func<CorrespondenceItem, BankBranchContact>>)(l => l.Contact)).SetPropertyOrder(propertyOrder++)
                                                                                                                                    .SetDisplayName(BRADEREX.AccAuthorization.BL.SR.Contact)
                                                                                                                                    .SetGroup(letterLinesGroup)
                                                                                                                                    .SetLookupDisplayProperty("{0} {1} {2}", fullNamePaths);

            // Marked as MultilineText so the comment is edited as a multi-line text area. As the
            // last letter field it takes order 12, leaving the counter at 13 for the attachments.
            base.DefineChildItem<CorrespondenceItem, string>((Expression<Func<EntityWithExtenders<BankCorrespondenceHistory, int>, System.Collections.Generic.IEnumerable<CorrespondenceItem>>>)(e => e.Entity.Letters),
                                                            (Expression<Func<CorrespondenceItem, string>>)(l => l.Comment)).SetPropertyOrder(propertyOrder++)
                                                                                                                        .SetDisplayName(BRADEREX.AccAuthorization.BL.SR.Comment)
                                                                                                                        .SetGroup(letterLinesGroup)
                                                                                                                        .SetDataType(DataType.MultilineText);

            // Attachments take the current propertyOrder value without incrementing it, so they
            // come after every field defined above.
            this.ConfigureAttachment<BankCorrespondenceHistory, int, BankCorrespondenceFileStore>(e => e.Entity.Files, propertyOrder, false, null);

        }
    }
}
