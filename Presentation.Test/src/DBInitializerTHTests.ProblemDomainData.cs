using System;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.Users;
using BRADEREX.GeneralSetup.BL;

namespace Presentation.Test
{
    public partial class DBInitializerTHTests : IDBInitializer
    {
        #region PolpulateProblemDomainData

        public static void PolpulateProblemDomainData()
        {
            var sessionHelper = IocContainer.Get<ISessionHelper>();
            // The attachment types are looked up once, before any transaction, and the same
            // instances are reused by every later step. FirstOrDefault gives null when a type name
            // is absent, and that null is then stored on each file.
            var repoAttachmentRole = IocContainer.Get<IRepository<AttachmentRole, short>>();
            var dictAttachmentType = IocContainer.Get<IRepository<AttachmentType, short>>().Queryable;
            var attachmentTypeTextFile = dictAttachmentType.FirstOrDefault(att => att.Name == "TEXT_FILE");
            var attachmentTypeBankFile = dictAttachmentType.FirstOrDefault(att => att.Name == "IMPORT_FILE");
            string bankFileFolderPath;
            // The base directory gets a trailing backslash so the bank-file helpers can append a
            // file name straight onto it.
            bankFileFolderPath = AppDomain.CurrentDomain.BaseDirectory + @"\";

            sessionHelper.DoInTransaction(() =>
            {
                var repoAttachedFileStore = IocContainer.Get<IRepository<AttachedFileStore, long>>();

                var attachedFileStore1 = new AttachedFileStore()
                {
                    AttacheDateTime = DateTimeHelper.UtcNow,
                    Name = "test1.txt",
                    FileSize = 200,
                    Type = attachmentTypeTextFile,
                };
                // Each store is given an empty byte array as its content, so FileSize is set by
                // hand and does not reflect the stored bytes.
                attachedFileStore1.SetContentWithoutEncryption(new byte[0]);

                var attachedFileStore2 = new AttachedFileStore()
                {
                    AttacheDateTime = DateTimeHelper.UtcNow,
                    Name = "test2.txt",
                    FileSize = 100,
                    Type = attachmentTypeTextFile,
                };
                attachedFileStore2.SetContentWithoutEncryption(new byte[0]);

                // Both stores are saved before the letter is updated, so the link rows written
                // below refer to files that are already persisted.
                repoAttachedFileStore.Update(new[] { attachedFileStore1, attachedFileStore2 });

                // If a role code is missing, FirstOrDefault returns null and the file is saved
                // without a role.
                var roleCode1 = repoAttachmentRole.Queryable.FirstOrDefault(ar => ar.Code == "role1");
                var roleCode2 = repoAttachmentRole.Queryable.FirstOrDefault(ar => ar.Code == "role2");

                var repoAttachedFileStoreWithRole = IocContainer.Get<IRepository<AttachedFileStore, long>>();
                var attachedFileStore1WithRoleCode = new AttachedFileStore()
                {
                    AttacheDateTime = DateTimeHelper.UtcNow,
                    Name = "test1.txt",
                    FileSize = 200,
                    Type = attachmentTypeTextFile,
                    Role = roleCode1
                };
                attachedFileStore1WithRoleCode.SetContentWithoutEncryption(new byte[0]);

                var attachedFileStore2WithRoleCode = new AttachedFileStore()
                {
                    AttacheDateTime = DateTimeHelper.UtcNow,
                    Name = "test2.txt",
                    FileSize = 100,
                    Type = attachmentTypeTextFile,
                    Role = roleCode2
                };
                attachedFileStore2WithRoleCode.SetContentWithoutEncryption(new byte[0]);

                repoAttachedFileStoreWithRole.Update(new[] { attachedFileStore1WithRoleCode, attachedFileStore2WithRoleCode });

                var repoAttachedLetter = IocContainer.Get<IRepository<BRADEREX.AccAuthorization.BL.Letters.AccAuthLetter, long>>();

                var attachedFileStoreLetter = repoAttachedLetter.Queryable.FirstOrDefault(l => l.Description == "letter1");

                // When no letter described as "letter1" exists, the lambda returns early and the
                // two plain attachments stay stored but unlinked; the transaction itself still
                // runs to completion.
                if (attachedFileStoreLetter == null)
                    return;
                // Only the two stores without a role are linked to the letter; the role-coded
                // copies saved above are never linked here.
                attachedFileStoreLetter.Files.Add(new BRADEREX.AccAuthorization.BL.Letters.AccAuthLetterFileStore { FileStore = attachedFileStore1 });
                attachedFileStoreLetter.Files.Add(new BRADEREX.AccAuthorization.BL.Letters.AccAuthLetterFileStore { FileStore = attachedFileStore2 });
                repoAttachedLetter.Update(attachedFileStoreLetter);
            });

            // The session is ended after each transaction so every seeding step starts with an
            // empty session and does not carry entities loaded by the previous step.
            sessionHelper.EndSession();

            // Each bank-statement format is loaded in its own transaction, so the formats that ran
            // earlier stay committed when a later one fails.
            sessionHelper.DoInTransaction(() =>
            {
                PopulateAEB43BankFiles(bankFileFolderPath, attachmentTypeBankFile);
            });
            sessionHelper.EndSession();

            sessionHelper.DoInTransaction(() =>
            {
                PopulateAFB120BankFiles(bankFileFolderPath, attachmentTypeBankFile);
            });
            sessionHelper.EndSession();

            sessionHelper.DoInTransaction(() =>
            {
                PopulateCAMT053BankFiles(bankFileFolderPath, attachmentTypeBankFile);
            });
            sessionHelper.EndSession();

            sessionHelper.DoInTransaction(() =>
            {
                PopulateMT940BankFiles(bankFileFolderPath, attachmentTypeBankFile);
            });
            sessionHelper.EndSession();

            sessionHelper.DoInTransaction(() =>
            {
                PopulateXRTCERGBankFiles(bankFileFolderPath, attachmentTypeBankFile);
            });
            sessionHelper.EndSession();

            sessionHelper.DoInTransaction(() =>
            {
#if TH_STRUCTURES // in DBInitializerTHTests.ImportStructures.cs, left out: see Presentation.Test.csproj
                PopulateImportFiles(attachmentTypeBankFile);
#endif
            });
            sessionHelper.EndSession();

            sessionHelper.DoInTransaction(() =>
            {
                PopulateCAMT086BankFiles(bankFileFolderPath, attachmentTypeBankFile);
            });
            sessionHelper.EndSession();

            sessionHelper.DoInTransaction(() =>
            {
                #region EntityFilterParameters

                var repoFilterParameters = IocContainer.Get<IRepository<EntityFilterParameters, long>>();
                var repoFilterParameter = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
                // If no "General" profile exists, the filter and views below are saved with a null
                // Profile.
                var profileGeneral = IocContainer.Get<IRepository<UserProfile, long>>().Queryable.FirstOrDefault(p => p.Code == "General");

                var filterParameters = new EntityFilterParameters()
                {
                    Code = "EUROZONE",
                    EntityPath = typeof(Country).FullName,
                    IsDefault = true,
                    Profile = profileGeneral
                };
                repoFilterParameters.Update(filterParameters);

                // PropertyPath joins the assembly-qualified type name and the property path with
                // '#'; here it matches countries whose Currency.Id equals "EUR".
                var filterParameter = new EntityFilterParameter
                {
                    PropertyPath = typeof(Country).AssemblyQualifiedName + "#Currency.Id",
                    FilterPropertyValue = "EUR",
                    Operator = FilterOperator.Equal,
                    PropertyType = typeof(string).ToString(),
                    Owner = filterParameters
                };
                repoFilterParameter.Update(filterParameter);

                #endregion

                #region EntityViewParameters

                var repoViewParameters = IocContainer.Get<IRepository<EntityViewParameters, long>>();
                var repoViewColumnParameter = IocContainer.Get<IRepository<EntityViewColumnParameter, long>>();
                var repoViewColumnForXGroupParameter = IocContainer.Get<IRepository<EntityViewColumnForXGroupParameter, long>>();
                var repoViewColumnForSortParameter = IocContainer.Get<IRepository<EntityViewColumnForSortParameter, long>>();
                var repoViewDetailParameter = IocContainer.Get<IRepository<EntityViewDetailParameter, long>>();

                var viewParametersByCompany = new EntityViewParameters()
                {
                    Code = "ByCompany",
                    EntityPath = typeof(Account).FullName,
                    IsDefault = true,
                    PageSize = 0,
                    Profile = profileGeneral
                };
                // The view is saved before columns, groupings and sortings are added, so those
                // child rows have a persisted owner when they are written.
                repoViewParameters.Update(viewParametersByCompany);

                viewParametersByCompany.AddColumn<Account, long>(entity => entity.Code, null);
                viewParametersByCompany.AddColumn<Account, long>(entity => entity.Description, null);
                viewParametersByCompany.AddColumn<Account, long>(entity => entity.AccOwner.Code, null);
                viewParametersByCompany.AddColumn<Account, long>(entity => entity.Branch.Code, null);
                viewParametersByCompany.AddColumn<Account, long>(entity => entity.Branch.Bank.Country.Description, null);
                // Each child collection is saved right after it is built; a column added after its
                // Update call would not be saved by that call.
                repoViewColumnParameter.Update(viewParametersByCompany.Columns);

                viewParametersByCompany.AddGrouping<Account, long>(entity => entity.AccOwner.Code);
                repoViewColumnForXGroupParameter.Update(viewParametersByCompany.Groupings);

                // Sortings are applied in the order they are added: country description first,
                // then account code.
                viewParametersByCompany.AddSorting<Account, long>(entity => entity.Branch.Bank.Country.Description);
                viewParametersByCompany.AddSorting<Account, long>(entity => entity.Code);
                repoViewColumnForSortParameter.Update(viewParametersByCompany.Sortings);
                var entityViewParametersProfile = new EntityViewParameters()
                {
                    Code = "ByProfile",
                    EntityPath = typeof(MiroLin.Tech.BL.Users.User).FullName,
                    IsDefault = true,
                    PageSize = 0,
                    Profile = profileGeneral
                };
                repoViewParameters.Update(entityViewParametersProfile);

                entityViewParametersProfile.AddColumn<User, int>(entity => entity.Code, null);
                entityViewParametersProfile.AddColumn<User, int>(entity => entity.Description, null);
                entityViewParametersProfile.AddColumn<User, int>(entity => entity.Email, null);
                // This column is declared against UserTechInfo instead of User, with the caption
                // "Last Login".
                entityViewParametersProfile.AddColumn<UserTechInfo, int>(entity => entity.LastLoginDateTime, "Last Login");
                repoViewColumnParameter.Update(entityViewParametersProfile.Columns);

                entityViewParametersProfile.AddDetail<User, int>(entity=> entity.UserRoles, 0);
                repoViewDetailParameter.Update(entityViewParametersProfile.Details);

                // This grouping is also declared against UserTechInfo, with the caption "Profile"
                // and the flag passed as false.
                entityViewParametersProfile.AddGrouping<UserTechInfo, int>(entity => entity.GrpPrfl.Code, "Profile");
                repoViewColumnForXGroupParameter.Update(entityViewParametersProfile.Groupings);

                #endregion
            });

            sessionHelper.EndSession();

            // PopulateStructures runs outside any transaction opened here; the session is ended
            // again afterwards so no state remains when seeding finishes.
#if TH_STRUCTURES // in DBInitializerTHTests.ImportStructures.cs, left out: see Presentation.Test.csproj
            PopulateStructures();
#endif

            sessionHelper.EndSession();
        }

        #endregion

        /// <summary>
        /// Loads the UI seed data first and then the default templates.
        /// </summary>
        public void InitDataUITest()
        {
            PolpulateProblemDomainUIData();
            InitDefaultTemplates();
        }
    }
}
