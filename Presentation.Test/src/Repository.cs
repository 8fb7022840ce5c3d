/*
 * Seeds a test database with security data and sample rows: it wipes users, roles and security
 * policies, resynchronizes functional rights and default policies, then builds a fixed set of
 * roles, profiles and 35 users with passwords and locale settings. CreateOrUpdateDefaultRoles
 * fills static role and profile fields that the user seeding then reads, so it has to run before
 * the user configs are built. CreateUserData runs the user seeding and the full-text search reset
 * with functional-right checks switched off. Other entry points resync batch jobs and write sample
 * log and user-activity rows, the last of which reads the "super" user the seeding creates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BRADEREX.AccAuthorization.BL.Correspondence;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Exchange;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Logging;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Logging;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Membership;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web.Modularity;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Setup.Transaction;
using ALRIMEX.Web.Main.Core;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Presentation.Test
{
    internal partial class Repository
    {
        /// <summary>
        /// The role fields below are assigned only inside CreateOrUpdateDefaultRoles, each either
        /// loaded by Code or newly built there, and stay null until it has run.
        /// CreateDefaultUserRolesAndUsers reads them while building its user configs, so calling
        /// that code on its own would put null entries into the Roles arrays.
        /// </summary>
        private static UserRole _guest;

        private static UserRole _user;

        /// <summary>
        /// Holds the POWUSER role, which carries the two GUEST policies plus CT_SECPOLICY_R.
        /// </summary>
        private static UserRole _powUser;

        private static UserRole _setupViewer;

        private static UserRole _setupAdmin;

        /// <summary>
        /// Holds the AUTHOP role; it and RECOP each add WM_DASHBOARD_R alongside their own _A
        /// policies.
        /// </summary>
        private static UserRole _authOperator;

        private static UserRole _recOperator;

        /// <summary>
        /// Holds the ADMIN role, given to the "admin" config and to the batch account at position
        /// 24, which has no GUEST role.
        /// </summary>
        private static UserRole _admin;

        private static UserRole _securAud;

        /// <summary>
        /// The three SETUPWITHSBY* roles each hold only one or two GS setup _A policies, and all
        /// three are left out of the all-roles grant near the end of the user seeding.
        /// </summary>
        private static UserRole _setupAdminWithSByCmp;

        private static UserRole _setupAdminWithSByAcc;

        private static UserRole _setupAdminWithSByCmpAcc;

        /// <summary>
        /// _delete1 to _delete4 and _edit1, _edit2 each hold the same two policies as GUEST. No
        /// user config lists them, so users receive them only through the all-roles grant at fixed
        /// positions.
        /// </summary>
        private static UserRole _delete1;

        private static UserRole _delete2;

        private static UserRole _delete3;

        private static UserRole _delete4;

        private static UserRole _edit1;

        private static UserRole _edit2;

        /// <summary>
        /// Holds ADMIN_NO_SBY, whose only policy is CT_NOSBY_A; it is the sole role of the QA
        /// accounts and is also given to the four delete-test users.
        /// </summary>
        private static UserRole _adminNoSby;

        /// <summary>
        /// All 19 roles in one array: it is what the role Update saves, and it is the source the
        /// all-roles grant filters by Code, so a role left out of it is neither saved nor granted
        /// there.
        /// </summary>
        private static UserRole[] _allGroups;

        /// <summary>
        /// The "Public" profile; it is saved together with _uProfile2, but no user config points to
        /// it.
        /// </summary>
        private static UserProfile _uProfile1;

        /// <summary>
        /// The "General" group profile. Most user configs point to this one object, so its settings
        /// end up being those written last for any of them.
        /// </summary>
        private static UserProfile _uProfile2;

        /// <summary>
        /// Input record for one seeded user: GetUser turns it into a User and GetUserTechInfo into
        /// that user's UserTechInfo extender, and the seeding also uses its position in the config
        /// array to pair it with the matching user.
        /// </summary>
        internal class UserTechUpdateInfo
        {
            /// <summary>
            /// Every User is built with DEF_PASS in both new-password fields, and ChangePassword is
            /// later called with DEF_PASS as the old password, so both uses read this one static
            /// value and must stay in step if it changes.
            /// </summary>
            public static string DEF_PASS = "";
            public string Code { get; set; }
            public string Description { get; set; }
            public string FcsCode { get; set; }
            public string Email { get; set; }
            /// <summary>
            /// Never copied onto the User by GetUser; it reaches the user only through
            /// ChangePassword inside the user-seeding transaction.
            /// </summary>
            public string Password { get; set; }
            /// <summary>
            /// Nullable and copied straight to User.DefaultLanguage; only the "super" config sets
            /// it, so every other seeded user gets null there.
            /// </summary>
            public int? DefaultLanguageCode { get; set; }

            public EntityWithExtenders<User, int> User { get; set; }
            /// <summary>
            /// Becomes PersPrfl on the UserTechInfo extender; configs that do not set it leave
            /// PersPrfl null.
            /// </summary>
            public UserProfile UserProfile { get; set; }
            /// <summary>
            /// A null Roles array makes GetUser add no roles. Every config here sets it, some to an
            /// empty array, and those empty ones are exactly the positions that later receive the
            /// all-roles grant.
            /// </summary>
            public UserRole[] Roles { get; set; } = null;
        }

        /// <summary>
        /// Static converters that take a UserTechUpdateInfo as an ordinary argument and build the
        /// two objects one seeded user needs.
        /// </summary>
        internal static class Extensions
        {
            /// <summary>
            /// Builds an unsaved User from a config, copying the descriptive fields and putting
            /// DEF_PASS into both new-password fields; the real password is applied later through
            /// ChangePassword.
            /// </summary>
            public static User GetUser(UserTechUpdateInfo info)
            {
                // CreationDateTime and ModificationDateTime come from two separate UtcNow reads,
                // so they can differ by the time between those reads.
                var usr = new User()
                {
                    Code = info.Code,
                    DefaultLanguage = info.DefaultLanguageCode,
                    Description = info.Description,
                    FcsCode = info.FcsCode,
                    Email = info.Email,
                    NewPassword = UserTechUpdateInfo.DEF_PASS,
                    NewPassword2 = UserTechUpdateInfo.DEF_PASS,
                    CreationDateTime = DateTimeHelper.UtcNow,
                    ModificationDateTime = DateTimeHelper.UtcNow
                };
                // Roles are appended to the new user's UserRoles in array order. Nothing here
                // filters a role that appears twice in one array.
                if (info.Roles != null)
                {
                    foreach (var item in info.Roles)
                        usr.UserRoles.Add(item);
                }

                return usr;
            }

            /// <summary>
            /// Builds the UserTechInfo extender for a config. Master is left unset here; the caller
            /// assigns it to the matching User before attaching the extender to its wrapper.
            /// </summary>
            public static UserTechInfo GetUserTechInfo(UserTechUpdateInfo info)
            {
                // PersPrfl takes the profile reference straight from the config, so configs that
                // name _uProfile2 all end up with that same profile object.
                var res = new UserTechInfo()
                {
                    LastNotifsReceivedDateTime = DateTimeHelper.UtcNow,
                    PersPrfl = info.UserProfile
                };

                return res;
            }
        }

        /// <summary>
        /// Functional-right checks are switched off only inside the using block. Disposing the
        /// handle turns them back on, even when seeding throws.
        /// </summary>
        internal static void CreateUserData()
        {
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Rebuilds all users, roles and policies from scratch and leaves "super" as the
                // session user.
                CreateDefaultUserRolesAndUsers();
                // Runs inside the same scope as the user seeding, so the search-config reset also
                // has functional-right checks switched off.
                CreateFullTextSearchConfigs();
            }
        }

        /// <summary>
        /// Removes every row of one entity type by loading them all with GetAll and handing the
        /// result to Delete. It is generic over entity and key type, so one helper serves User and
        /// UserRole (int keys), SecurityPolicy (long) and SearchConfiguration (int).
        /// </summary>
        private static void DeleteAllEntitiesFromRepository<TEntity, TId>()
            where TEntity : class, IEntity<TId>
            where TId : IEquatable<TId>
        {
            var repo = IocContainer.Get<IRepository<TEntity, TId>>();
            // All rows are loaded into memory before Delete is called, so the cost of this call
            // grows with the size of the table.
            repo.Delete(repo.GetAll());
        }

        /// <summary>
        /// Resets full-text search configuration by first deleting every stored configuration and
        /// then letting the repository write its defaults back.
        /// </summary>
        private static void CreateFullTextSearchConfigs()
        {
            DeleteAllEntitiesFromRepository<SearchConfiguration, int>();
            // Has to follow the delete: synchronizing first and deleting afterwards would remove
            // the rows the sync had just written.
            IocContainer.Get<ISearchConfigurationRepository>().SynchronizeDefaultConfigsWithDB();
        }

        /// <summary>
        /// This reuses a role or profile by its Code when one exists, and creates it otherwise, so
        /// it can run on a populated database. UnionWith/Add on SecurityPolicies only add policies
        /// to a role; policies a role already had are never removed.
        /// </summary>
        internal static void CreateOrUpdateDefaultRoles()
        {
            // Both services are resolved outside the transaction and captured by the lambda that
            // DoInTransaction runs.
            var sessHelper = IocContainer.Get<ISessionHelper>();
            var securityPolicyRepo = IocContainer.Get<ISecurityPoliciesRepository>();
            sessHelper.DoInTransaction(() => {
                // Order in this array does not matter; it only feeds the Contains filter of the
                // single policy query.
                var missedSecPolicies = new string[] {"WM_DASHBOARD_A", "CT_USERS_R", "WM_DASHBOARD_R", "CT_USERS_A",
                 "CT_SECPOLICY_A", "CT_LOG_A", "CT_SECPOLICY_R", "CT_NOSBY_A", "GS_ACCSETUP_A",
                 "GS_CMPSETUP_A", "GS_SIMPLESETUP_R", "GS_ACCSETUP_R", "GS_CMPSETUP_R", "GS_BNKAREA_R", "GS_SIMPLESETUP_A", "GS_BNKAREA_A",
                 "CS_RECON_A", "CS_RECON_R", "AA_ACCAUTH_A", "AA_LETTER_A", "AA_ACCAUTH_R", "AA_LETTER_R", "RC_IMPORT_R", "RC_RECON_R", "RC_RCSETUP_R", "RC_MANAGEENTRY_R", "RC_REPORT_R",
                 "RC_RCSETUP_A", "RC_MANAGEENTRY_A", "RC_REPORT_A", "RC_IMPORT_A", "RC_RECON_A", "DI_DEBINV_A", "DI_DEBINV_R" };
                // One query loads all the policies the default roles need. Find returns null for a
                // code that is not loaded, and that null would then be added to a role's set,
                // while First throws. missedSecPolicies must therefore list every code used below.
                var secPolForDefaultGroups = (from x in securityPolicyRepo.Queryable where missedSecPolicies.Contains(x.Code) select x).ToList();

                // Three policies that many roles share are resolved once here. The local Guest
                // holds CT_USERS_R, user holds WM_DASHBOARD_R and setupViewer holds
                // GS_SIMPLESETUP_R; they are policies, not the role fields with similar names.
                var Guest = secPolForDefaultGroups.First(x => x.Code == "CT_USERS_R");
                var user = secPolForDefaultGroups.First(x => x.Code == "WM_DASHBOARD_R");
                var setupViewer = secPolForDefaultGroups.First(x => x.Code == "GS_SIMPLESETUP_R");

                // UserRole rows are keyed by int, the same key type
                // DeleteAllEntitiesFromRepository uses for them.
                var userRoleRepo = IocContainer.Get<IRepository<UserRole, int>>();
                // The array size must match the number of codes assigned below (19); adding a role
                // means growing it, or the next assignment throws IndexOutOfRangeException.
                string[] groupsCode = new string[19];
                groupsCode[0] = "GUEST";
                groupsCode[1] = "USER";
                groupsCode[2] = "POWUSER";
                groupsCode[3] = "SETUPV";
                groupsCode[4] = "SETUPADMIN";
                groupsCode[5] = "AUTHOP";
                groupsCode[6] = "RECOP";
                groupsCode[7] = "ADMIN";
                groupsCode[8] = "SECUAUD";
                groupsCode[9] = "SETUPWITHSBYCMP";
                groupsCode[10] = "SETUPWITHSBYACC";
                groupsCode[11] = "SETUPWITHSBYCMPACC";
                groupsCode[12] = "UR2DEL1";
                groupsCode[13] = "UR2DEL2";
                groupsCode[14] = "UR2DEL3";
                groupsCode[15] = "UR2DEL4";
                groupsCode[16] = "UR2EDIT1";
                groupsCode[17] = "UR2EDIT2";
                groupsCode[18] = "ADMIN_NO_SBY";
                // Loads whichever of the 19 role codes already exist in one query. After
                // CreateDefaultUserRolesAndUsers has deleted all roles the list comes back empty,
                // and every role below is then newly built.
                var existGroups = (from x in userRoleRepo.Queryable where groupsCode.Contains(x.Code) select x).ToList();
                // Each role follows the same steps: Find by Code in existGroups, build a new role
                // with Code and Description when it is missing, then add policies. A role found in
                // the database keeps its stored Description, because only new roles get one here.
                _guest = existGroups.Find(x => x.Code == "GUEST");
                if (_guest == null)
                {
                    _guest = new UserRole();
                    _guest.Code = "GUEST";
                    _guest.Description = "Guest users (minimal functionality)";
                }

                // GUEST gets two policies, CT_USERS_R and WM_DASHBOARD_R.
                _guest.SecurityPolicies.UnionWith(new SecurityPolicy[] { Guest, user });
                _user = existGroups.Find(x => x.Code == "USER");
                if (_user == null)
                {
                    _user = new UserRole();
                    _user.Code = "USER";
                    _user.Description = "Read Only users";
                }

                // USER gets 14 entries: GS_SIMPLESETUP_R and WM_DASHBOARD_R plus the _R-suffixed
                // RC, CS, GS, AA and DI codes. Every entry except the two shared locals is looked
                // up with Find.
                _user.SecurityPolicies.UnionWith(new SecurityPolicy[] { setupViewer, secPolForDefaultGroups.Find(x => x.Code == "RC_RCSETUP_R"),
                secPolForDefaultGroups.Find(x => x.Code == "RC_IMPORT_R"), secPolForDefaultGroups.Find(x => x.Code == "RC_RECON_R"),
                secPolForDefaultGroups.Find(x => x.Code == "RC_MANAGEENTRY_R"), secPolForDefaultGroups.Find(x => x.Code == "RC_REPORT_R"),
                secPolForDefaultGroups.Find(x => x.Code == "CS_RECON_R"), secPolForDefaultGroups.Find(x => x.Code == "GS_ACCSETUP_R"),
                secPolForDefaultGroups.Find(x => x.Code == "GS_CMPSETUP_R"), secPolForDefaultGroups.Find(x => x.Code == "AA_ACCAUTH_R"),
                secPolForDefaultGroups.Find(x => x.Code == "AA_LETTER_R"), user, secPolForDefaultGroups.Find(x => x.Code == "GS_BNKAREA_R"),
                secPolForDefaultGroups.Find(x => x.Code == "DI_DEBINV_R")});

                _powUser = existGroups.Find(x => x.Code == "POWUSER");
                if (_powUser == null)
                {
                    _powUser = new UserRole();
                    _powUser.Code = "POWUSER";
                    _powUser.Description = "Power Read Only users";
                }

                // POWUSER is GUEST's two policies plus CT_SECPOLICY_R.
                _powUser.SecurityPolicies.UnionWith(new SecurityPolicy[] { Guest, user, secPolForDefaultGroups.Find(x => x.Code == "CT_SECPOLICY_R") });

                _setupViewer = existGroups.Find(x => x.Code == "SETUPV");
                if (_setupViewer == null)
                {
                    _setupViewer = new UserRole();
                    _setupViewer.Code = "SETUPV";
                    _setupViewer.Description = "View setup's";
                }

                // SETUPV gets 8 entries, all of which USER also holds; it leaves out USER's
                // import, recon, CS, AA and DI policies.
                _setupViewer.SecurityPolicies.UnionWith(
                    new SecurityPolicy[] { setupViewer,
                    secPolForDefaultGroups.Find(x => x.Code=="RC_RCSETUP_R"),
                    secPolForDefaultGroups.Find(x => x.Code=="RC_MANAGEENTRY_R"),
                    secPolForDefaultGroups.Find(x => x.Code=="RC_REPORT_R"),
                    secPolForDefaultGroups.Find(x => x.Code=="GS_ACCSETUP_R"), secPolForDefaultGroups.Find(x => x.Code=="GS_CMPSETUP_R"), user,
                    secPolForDefaultGroups.Find(x => x.Code=="GS_BNKAREA_R")}
                );

                _setupAdmin = existGroups.Find(x => x.Code == "SETUPADMIN");
                if (_setupAdmin == null)
                {
                    _setupAdmin = new UserRole();
                    _setupAdmin.Code = "SETUPADMIN";
                    _setupAdmin.Description = "Setup Administrator";
                }

                // SETUPADMIN gets nine _A codes, including WM_DASHBOARD_A. Unlike the operator
                // roles below, it does not get WM_DASHBOARD_R.
                _setupAdmin.SecurityPolicies.UnionWith(
                    new SecurityPolicy[] { secPolForDefaultGroups.Find(x => x.Code=="GS_SIMPLESETUP_A"),
                    secPolForDefaultGroups.Find(x => x.Code=="RC_RCSETUP_A"),
                    secPolForDefaultGroups.Find(x => x.Code=="RC_MANAGEENTRY_A"),
                    secPolForDefaultGroups.Find(x => x.Code=="RC_REPORT_A"),
                    secPolForDefaultGroups.Find(x => x.Code=="GS_ACCSETUP_A"),
                    secPolForDefaultGroups.Find(x => x.Code=="GS_CMPSETUP_A"),
                    secPolForDefaultGroups.Find(x => x.Code=="WM_DASHBOARD_A"), secPolForDefaultGroups.Find(x => x.Code=="GS_BNKAREA_A"),
                    secPolForDefaultGroups.Find(x => x.Code=="DI_DEBINV_A")});

                _authOperator = existGroups.Find(x => x.Code == "AUTHOP");
                if (_authOperator == null)
                {
                    _authOperator = new UserRole();
                    _authOperator.Code = "AUTHOP";
                    _authOperator.Description = "Acc authorization operator";
                }

                // AUTHOP gets AA_ACCAUTH_A, AA_LETTER_A and WM_DASHBOARD_R.
                _authOperator.SecurityPolicies.UnionWith(
                    new SecurityPolicy[] { secPolForDefaultGroups.Find(x => x.Code=="AA_ACCAUTH_A"), secPolForDefaultGroups.Find(x => x.Code=="AA_LETTER_A"), user }
                );

                _recOperator = existGroups.Find(x => x.Code == "RECOP");
                if (_recOperator == null)
                {
                    _recOperator = new UserRole();
                    _recOperator.Code = "RECOP";
                    _recOperator.Description = "Reconciliation operator";
                }

                // RECOP gets RC_IMPORT_A, RC_RECON_A, CS_RECON_A and WM_DASHBOARD_R.
                _recOperator.SecurityPolicies.UnionWith(
                    new SecurityPolicy[] { secPolForDefaultGroups.Find(x => x.Code=="RC_IMPORT_A"), secPolForDefaultGroups.Find(x => x.Code=="RC_RECON_A"),
                    secPolForDefaultGroups.Find(x => x.Code=="CS_RECON_A"), user}
                );

                _admin = existGroups.Find(x => x.Code == "ADMIN");
                if (_admin == null)
                {
                    _admin = new UserRole();
                    _admin.Code = "ADMIN";
                    _admin.Description = "Administrator";
                }

                // ADMIN gets CT_USERS_A, CT_SECPOLICY_A and WM_DASHBOARD_R.
                _admin.SecurityPolicies.UnionWith(new SecurityPolicy[] { secPolForDefaultGroups.Find(x => x.Code=="CT_USERS_A"), secPolForDefaultGroups.Find(x => x.Code=="CT_SECPOLICY_A"), user }
                );

                _securAud = existGroups.Find(x => x.Code == "SECUAUD");
                if (_securAud == null)
                {
                    _securAud = new UserRole();
                    _securAud.Code = "SECUAUD";
                    _securAud.Description = "Security auditor";
                }

                // From here on, single policies are added with Add and looked up with First, so a
                // code missing from the loaded list throws at this point instead of putting null
                // into the role.
                _securAud.SecurityPolicies.Add(secPolForDefaultGroups.First(x => x.Code == "CT_LOG_A"));
                _securAud.SecurityPolicies.Add(user);

                _setupAdminWithSByCmp = existGroups.Find(x => x.Code == "SETUPWITHSBYCMP");
                if (_setupAdminWithSByCmp == null)
                {
                    _setupAdminWithSByCmp = new UserRole();
                    _setupAdminWithSByCmp.Code = "SETUPWITHSBYCMP";
                    _setupAdminWithSByCmp.Description = "Setup Administrator - Security by Company applied";
                }

                // SETUPWITHSBYCMP gets both GS_ACCSETUP_A and GS_CMPSETUP_A.
                _setupAdminWithSByCmp.SecurityPolicies.Add(secPolForDefaultGroups.First(x => x.Code == "GS_ACCSETUP_A"));
                _setupAdminWithSByCmp.SecurityPolicies.Add(secPolForDefaultGroups.First(x => x.Code == "GS_CMPSETUP_A"));

                _setupAdminWithSByAcc = existGroups.Find(x => x.Code == "SETUPWITHSBYACC");
                if (_setupAdminWithSByAcc == null)
                {
                    _setupAdminWithSByAcc = new UserRole();
                    _setupAdminWithSByAcc.Code = "SETUPWITHSBYACC";
                    _setupAdminWithSByAcc.Description = "Setup Administrator - Security by Company applied";
                }

                // SETUPWITHSBYACC gets GS_ACCSETUP_A only.
                _setupAdminWithSByAcc.SecurityPolicies.Add(secPolForDefaultGroups.First(x => x.Code == "GS_ACCSETUP_A"));

                _setupAdminWithSByCmpAcc = existGroups.Find(x => x.Code == "SETUPWITHSBYCMPACC");
                if (_setupAdminWithSByCmpAcc == null)
                {
                    _setupAdminWithSByCmpAcc = new UserRole();
                    _setupAdminWithSByCmpAcc.Code = "SETUPWITHSBYCMPACC";
                    _setupAdminWithSByCmpAcc.Description = "Setup Administrator - Security by Company/Account applied";
                }

                // SETUPWITHSBYCMPACC gets GS_CMPSETUP_A only.
                _setupAdminWithSByCmpAcc.SecurityPolicies.Add(secPolForDefaultGroups.First(x => x.Code == "GS_CMPSETUP_A"));

                // The four delete-test roles and the two edit-test roles below all receive the
                // same two policies as GUEST, through the locals Guest and user.
                _delete1 = existGroups.Find(x => x.Code == "UR2DEL1");
                if (_delete1 == null)
                {
                    _delete1 = new UserRole();
                    _delete1.Code = "UR2DEL1";
                    _delete1.Description = "User Role to delete test1";
                }

                _delete1.SecurityPolicies.Add(Guest);
                _delete1.SecurityPolicies.Add(user);

                _delete2 = existGroups.Find(x => x.Code == "UR2DEL2");
                if (_delete2 == null)
                {
                    _delete2 = new UserRole();
                    _delete2.Code = "UR2DEL2";
                    _delete2.Description = "User Role to delete test2";
                }

                _delete2.SecurityPolicies.Add(Guest);
                _delete2.SecurityPolicies.Add(user);

                _delete3 = existGroups.Find(x => x.Code == "UR2DEL3");
                if (_delete3 == null)
                {
                    _delete3 = new UserRole();
                    _delete3.Code = "UR2DEL3";
                    _delete3.Description = "User Role to delete test3";
                }

                _delete3.SecurityPolicies.Add(Guest);
                _delete3.SecurityPolicies.Add(user);

                _delete4 = existGroups.Find(x => x.Code == "UR2DEL4");
                if (_delete4 == null)
                {
                    _delete4 = new UserRole();
                    _delete4.Code = "UR2DEL4";
                    _delete4.Description = "User Role to delete test3";
                }

                _delete4.SecurityPolicies.Add(Guest);
                _delete4.SecurityPolicies.Add(user);

                _edit1 = existGroups.Find(x => x.Code == "UR2EDIT1");
                if (_edit1 == null)
                {
                    _edit1 = new UserRole();
                    _edit1.Code = "UR2EDIT1";
                    _edit1.Description = "User Role to edit test 1";
                }

                _edit1.SecurityPolicies.Add(Guest);
                _edit1.SecurityPolicies.Add(user);

                _edit2 = existGroups.Find(x => x.Code == "UR2EDIT2");
                if (_edit2 == null)
                {
                    _edit2 = new UserRole();
                    _edit2.Code = "UR2EDIT2";
                    _edit2.Description = "User Role to edit test 2";
                }

                _edit2.SecurityPolicies.Add(Guest);
                _edit2.SecurityPolicies.Add(user);

                _adminNoSby = existGroups.Find(x => x.Code == "ADMIN_NO_SBY");
                if (_adminNoSby == null)
                {
                    _adminNoSby = new UserRole();
                    _adminNoSby.Code = "ADMIN_NO_SBY";
                    _adminNoSby.Description = "Admin with disabled Sby";
                }

                // ADMIN_NO_SBY gets CT_NOSBY_A and nothing else.
                _adminNoSby.SecurityPolicies.Add(secPolForDefaultGroups.First(x => x.Code == "CT_NOSBY_A"));

                // Every role assigned above must also be listed here, or Update will not save it.
                // The user seeding later filters this same array by Code.
                _allGroups = new UserRole[] { _guest, _user, _powUser, _setupViewer, _setupAdmin,
                    _authOperator, _recOperator, _admin, _securAud, _setupAdminWithSByCmpAcc, _setupAdminWithSByCmp,
                    _setupAdminWithSByAcc, _delete1, _delete2, _delete3, _delete4, _edit1, _edit2, _adminNoSby};
                // Roles and profiles are saved in the same transaction as the lookups, so a
                // failure leaves neither set half-saved.
                userRoleRepo.Update(_allGroups);

                // user profiles
                var userProfile = IocContainer.Get<IRepository<UserProfile, long>>();
                // Profiles are looked up one at a time with FirstOrDefault on the queryable. The
                // user seeding never deletes profiles, so on a rerun both are found again and
                // reused.
                var pub = userProfile.Queryable.FirstOrDefault(x => x.Code == "Public");
                if (pub == null)
                {
                    pub = new UserProfile();
                    pub.Code = "Public";
                    pub.Description = "Public profile";
                    // Only a newly built profile gets its Type set; a profile loaded from the
                    // database keeps its stored Type.
                    pub.Type = UserProfileType.Public;
                }

                // Assigned whether the profile was loaded or newly built, so the field is never
                // null once this method has finished.
                _uProfile1 = pub;

                var grSec = userProfile.Queryable.FirstOrDefault(x => x.Code == "General");
                if (grSec == null)
                {
                    grSec = new UserProfile();
                    grSec.Code = "General";
                    grSec.Description = "General group profile";
                    grSec.Type = UserProfileType.Group;
                }

                // The user configs read this field as the profile for most seeded users.
                _uProfile2 = grSec;

                // Saves both profiles in a single Update; a loaded profile and a new one are
                // passed in the same way.
                userProfile.Update(new UserProfile[] { _uProfile1, _uProfile2 });
            });
        }

        /// <summary>
        /// Rebuilds security data in stages: wipe users, roles and policies and resync them, save
        /// two extra group profiles, create or update the default roles, and build 35 users from
        /// configs. A single transaction then wires each user's extender, grants the all-roles set,
        /// sets passwords, saves the users and applies profile settings.
        /// </summary>
        private static void CreateDefaultUserRolesAndUsers()
        {
            var sessHelper = IocContainer.Get<ISessionHelper>();
            // Delete order is users, then roles, then policies, so rows that reference later
            // tables are removed first. Functional rights are synchronized before policies are
            // re-synchronized, and the session is ended after each sync so later queries see the
            // new rows.
            DeleteAllEntitiesFromRepository<User, int>();
            DeleteAllEntitiesFromRepository<UserRole, int>();
            DeleteAllEntitiesFromRepository<SecurityPolicy, long>();
            IocContainer.Get<IFunctionalRightRepository>().SynchronizeDefinedFunctionalRightsWithDB();
            sessHelper.EndSession();
            IocContainer.Get<ISecurityPoliciesRepository>().SynchronizeDefaultSecPoliciesWithDB();
            sessHelper.EndSession();

            // These two group profiles are built fresh on every run, with no lookup by Code,
            // unlike "Public" and "General". Each is used by exactly one user config, at positions
            // 15 and 16.
            var userProfile1 = new UserProfile()
            {
                Code = "PariscoProf",
                Description = "ParisCo profile",
                Type = UserProfileType.Group
            };
            var userProfile2 = new UserProfile()
            {
                Code = "MilancoProf",
                Description = "MilanCo profile",
                Type = UserProfileType.Group
            };

            // Saved on its own Update call, outside any DoInTransaction, before the user configs
            // that reference these profiles are built.
            IocContainer.Get<IRepository<UserProfile, long>>().Update(new UserProfile[] { userProfile1, userProfile2 });
            // This must run after the policy sync above: CreateOrUpdateDefaultRoles uses First()
            // on the seeded policy codes, and First() throws if any of them is missing. It also
            // fills _guest, _admin and the other role fields and _uProfile2, which the user
            // configs below read, so it must come before userConfigs is built.
            CreateOrUpdateDefaultRoles();

            // Each entry describes one user, and its position matters: usersToCreate,
            // usersToUpdate and settsPerUser are all indexed by the same position. Entries with an
            // empty Roles array (positions 5, 15 to 23, 29, 30 and 32 to 34) are exactly the
            // positions that later get the all-roles grant.
            var userConfigs = new[]
            {
                new UserTechUpdateInfo
                {
                    // FcsCode is set only on the User1, "admin" and "super" entries; every other
                    // config leaves it null.
                    Code = "User1",
                    Description = "View all BO & manage Auth & Rec",
                    FcsCode = "USER1",
                    Email = "qa.owner@qa.example",
                    Password = "1",
                    Roles = new[] { _guest, _user, _authOperator, _recOperator }
                },
                new UserTechUpdateInfo {
                    Code = "User2",
                    Description = "View & manage setup",
                    Email = "qa.owner@qa.example",
                    Password = "2",
                    Roles = new[] { _guest, _setupViewer, _setupAdmin }
                },
                new UserTechUpdateInfo {
                    Code = "User3",
                    Description = "View all BO + some admin info",
                    Email = "qa.owner@qa.example",
                    Password = "3",
                    Roles = new[] { _guest, _user, _powUser }
                },
                new UserTechUpdateInfo {
                    Code = "admin",
                    Description = "Admin security",
                    FcsCode = "ADMIN",
                    Email = "qa.owner@qa.example",
                    Password = "a",
                    Roles = new[] { _guest, _admin }
                },
                new UserTechUpdateInfo {
                    Code = "secaud",
                    Description = "Security auditor",
                    Email = "qa.owner@qa.example",
                    Password = "s",
                    Roles = new[] { _guest, _powUser, _securAud }
                },
                new UserTechUpdateInfo {
                    Code = "super",
                    Description = "Can do all",
                    FcsCode = "RALDEVIO",
                    Email = "qa.owner@qa.example",
                    Password = "brmv3",
                    DefaultLanguageCode = (int)LocalCultureEnum.English,
                    UserProfile = _uProfile2,
                    Roles = new UserRole[] { }
                },
                new UserTechUpdateInfo {
                    Code = "User4",
                    Description = "View & manage setup - Security by Company applied",
                    Email = "qa.owner@qa.example",
                    Password = "4",
                    Roles = new[] { _guest, _setupViewer, _setupAdmin, _authOperator, _recOperator, _setupAdminWithSByCmp }
                },
                new UserTechUpdateInfo {
                    Code = "User5",
                    Description = "View & manage setup - Security by Account applied",
                    Email = "qa.owner@qa.example",
                    Password = "5",
                    Roles = new[] { _guest, _setupViewer, _setupAdmin, _authOperator, _recOperator, _setupAdminWithSByCmp }
                },
                new UserTechUpdateInfo {
                    Code = "User6",
                    Description = "View & manage setup - Security by Company and by Account applied",
                    Email = "qa.owner@qa.example",
                    Password = "6",
                    Roles = new[] { _guest, _setupViewer, _setupAdmin, _authOperator, _recOperator, _setupAdminWithSByCmpAcc, _setupAdminWithSByCmp }
                },
                new UserTechUpdateInfo {
                    Code = "UserEdit01",
                    Description = "User1 for user interface edit test",
                    Email = "ui.tester@qa.example",
                    Password = "e1",
                    UserProfile = _uProfile2,
                    Roles = new[] { _guest, _powUser, _securAud }
                },
                new UserTechUpdateInfo {
                    Code = "UserEdit02",
                    Description = "User2 for user interface edit test",
                    Email = "ui.tester@qa.example",
                    Password = "e2",
                    UserProfile = _uProfile2,
                    Roles = new[] { _guest, _powUser, _securAud }
                },
                new UserTechUpdateInfo {
                    Code = "User4Delete1",
                    Description = "User for user interface delete test 1",
                    Email = "ui.tester@qa.example",
                    Password = "d1",
                    UserProfile = _uProfile2,
                    Roles = new[] { _guest, _powUser, _securAud, _adminNoSby }
                },
                new UserTechUpdateInfo {
                    Code = "User4Delete2",
                    Description = "User for user interface delete test 2",
                    Email = "ui.tester@qa.example",
                    Password = "d2",
                    UserProfile = _uProfile2,
                    Roles = new[] { _guest, _powUser, _securAud, _adminNoSby }
                },
                new UserTechUpdateInfo {
                    Code = "User4Delete3",
                    Description = "User for user interface delete test 3",
                    Email = "ui.tester@qa.example",
                    Password = "d3",
                    UserProfile = _uProfile2,
                    Roles = new[] { _guest, _powUser, _securAud, _adminNoSby }
                },
                new UserTechUpdateInfo {
                    Code = "User4Delete4",
                    Description = "User for user interface delete test 4",
                    Email = "ui.tester@qa.example",
                    Password = "d4",
                    UserProfile = _uProfile2,
                    Roles = new[] { _guest, _powUser, _securAud, _adminNoSby }
                },
                new UserTechUpdateInfo {
                    Code = "cuper",
                    Description = "Can do all [1]",
                    Email = "cuper@parisco.adr",
                    Password = "1",
                    UserProfile = userProfile1,
                    Roles = new UserRole[] { }
                },
                new UserTechUpdateInfo {
                    Code = "ruper",
                    Description = "Can do all [1]",
                    Email = "ruper@milanco.adr",
                    Password = "1",
                    UserProfile = userProfile2,
                    Roles = new UserRole[] { }
                },
                new UserTechUpdateInfo {
                    Code = "ACCH",
                    Description = "Can do all",
                    Email = "ACCH@test.adr",
                    Password = "ACCH",
                    UserProfile = _uProfile2,
                    Roles = new UserRole[] { }
                },
                new UserTechUpdateInfo {
                    Code = "CEL",
                    Description = "Can do all",
                    Email = "CEL@test.adr",
                    Password = "CEL",
                    UserProfile = _uProfile2,
                    Roles = new UserRole[] { }
                },
                new UserTechUpdateInfo {
                    Code = "COX",
                    Description = "Can do all",
                    Email = "COX@test.adr",
                    Password = "COX",
                    UserProfile = _uProfile2,
                    Roles = new UserRole[] { }
                },
                new UserTechUpdateInfo {
                    Code = "ED",
                    Description = "Can do all",
                    Email = "ED@test.adr",
                    Password = "ED",
                    UserProfile = _uProfile2,
                    Roles = new UserRole[] { }
                },
                new UserTechUpdateInfo {
                    Code = "FADY",
                    Description = "Can do all",
                    Email = "FADY@test.adr",
                    Password = "FADY",
                    UserProfile = _uProfile2,
                    Roles = new UserRole[] { }
                },
                new UserTechUpdateInfo {
                    Code = "JCF",
                    Description = "Can do all",
                    Email = "JCF@test.adr",
                    Password = "JCF",
                    UserProfile = _uProfile2,
                    Roles = new UserRole[] { }
                },
                new UserTechUpdateInfo {
                    Code = "VISA",
                    Description = "Can do all",
                    Email = "VISA@test.adr",
                    Password = "VISA",
                    UserProfile = _uProfile2,
                    Roles = new UserRole[] { }
                },
                new UserTechUpdateInfo {
                    Code = "sys_batcher",
                    Description = "Batch tasks built-in account",
                    Email = "sys_batcher@mail.com",
                    Password = "sa",
                    UserProfile = _uProfile2,
                    Roles = new[] { _admin, _setupAdmin, _recOperator, _authOperator }
                },
                new UserTechUpdateInfo {
                    Code = "TestO",
                    Description = "QA acc",
                    Email = "TestO@qa.example",
                    Password = "1",
                    UserProfile = _uProfile2,
                    Roles = new[] { _adminNoSby }
                },
                new UserTechUpdateInfo {
                    Code = "TestD",
                    Description = "QA acc",
                    Email = "TestD@qa.example",
                    Password = "1",
                    UserProfile = _uProfile2,
                    Roles = new[] { _adminNoSby }
                },
                new UserTechUpdateInfo {
                    Code = "TestA",
                    Description = "QA acc",
                    Email = "TestA@qa.example",
                    Password = "1",
                    UserProfile = _uProfile2,
                    Roles = new[] { _adminNoSby }
                },
                new UserTechUpdateInfo {
                    Code = "TestN",
                    Description = "QA acc",
                    Email = "TestN@qa.example",
                    Password = "1",
                    UserProfile = _uProfile2,
                    Roles = new[] { _adminNoSby }
                },
                new UserTechUpdateInfo {
                    Code = "SOFIANE",
                    Description = "Can do all",
                    Email = "SOF@test.adr",
                    Password = "SOFIANE",
                    UserProfile = _uProfile2,
                    Roles = new UserRole[] { }
                },
                new UserTechUpdateInfo {
                    Code = "KSH",
                    Description = "Can do all",
                    Email = "KSH@test.adr",
                    Password = "1",
                    UserProfile = _uProfile2,
                    Roles = new UserRole[] { }
                },
                new UserTechUpdateInfo {
                    Code = "TestH",
                    Description = "QA acc",
                    Email = "TestH@qa.example",
                    Password = "1",
                    UserProfile = _uProfile2,
                    Roles = new[] { _adminNoSby }
                },
                new UserTechUpdateInfo {
                    Code = "tester",
                    Description = "Can do all",
                    Email = "auto.tester@qa.example",
                    Password = "brmv3",
                    UserProfile = _uProfile2,
                    Roles = new UserRole[] { }
                },
                new UserTechUpdateInfo {
                    Code = "SAB",
                    Description = "Can do all",
                    Email = "SAB@client.example",
                    Password = "SAB",
                    UserProfile = _uProfile2,
                    Roles = new UserRole[] { }
                },
                new UserTechUpdateInfo {
                    Code = "LOC",
                    Description = "Can do all",
                    Email = "LOC@client.example",
                    Password = "LOC",
                    UserProfile = _uProfile2,
                    Roles = new UserRole[] { }
                }
            };

            // One user is built per config entry and in the same order, so usersToCreate[k] always
            // matches userConfigs[k]. The number of Add lines must equal userConfigs.Length (35),
            // or the indexed access in the transaction below goes out of range.
            var i = 0;
            // Built outside the transaction below. None of these users is stored until
            // IUserRepository.Update runs inside it.
            var usersToCreate = new List<User>();

            // Each call reads userConfigs[i] and then increments i, so the first call uses
            // position 0 and after all 35 calls i equals 35.
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));
            usersToCreate.Add(Extensions.GetUser(userConfigs[i++]));

            // i is captured by this lambda and reset here; it is the same variable used to fill
            // usersToCreate above.
            sessHelper.DoInTransaction(() => {
                i = 0;
                // Collects the wrappers that are saved at the end. Each wrapper's Entity is one of
                // the User objects from usersToCreate.
                var usersToUpdate = new List<EntityWithExtenders<User, int>>();

                // Each block wraps usersToCreate[k] in an EntityWithExtenders and attaches a
                // UserTechInfo built from userConfigs[k]. After i++, i - 1 is k. Master points the
                // extender back at its own user.
                var newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                // In the first block i goes from 0 to 1 during the Entity assignment, so i - 1 is
                // 0 and usersToCreate[0] pairs with userConfigs[0].
                var userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                // The extender is keyed by typeof(UserTechInfo); the settings code below reads it
                // back with the same key, so the two keys must match.
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                // Block for position 5. Its config carries _uProfile2 and the only
                // DefaultLanguageCode among the entries.
                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                // Block for position 10. From position 9 onward, every config sets a UserProfile.
                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                // Block for position 15, the first of the two entries whose profile was created at
                // the top of this method.
                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                // Block for position 24. Its config lists explicit roles without GUEST and sits
                // between two runs of all-roles positions, so it gets no all-roles grant.
                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                // Last block, position 34. Afterwards i is 35 and usersToUpdate holds one wrapper
                // per config, in config order.
                newUser = new EntityWithExtenders<User, int>() { Entity = usersToCreate[i++] };
                userTechInfo = Extensions.GetUserTechInfo(userConfigs[i - 1]);
                userTechInfo.Master = usersToCreate[i - 1];
                newUser.Extenders.Add(typeof(UserTechInfo), userTechInfo);
                usersToUpdate.Add(newUser);

                // Users at these fixed positions get every default role except the four Sby-scoped
                // roles and ADMIN_NO_SBY. The indexes are positions in userConfigs: 5 is "super",
                // 15 to 23 are "cuper" through "VISA", 29 and 30 are "SOFIANE" and "KSH", 32 to 34
                // are "tester", "SAB" and "LOC". Inserting or removing a config entry before any
                // of these shifts the roles onto the wrong users.
                foreach (var item in _allGroups.Where(x => x.Code != "SETUPWITHSBYCMP" && x.Code != "ADMIN_NO_SBY" &&
                        x.Code != "SETUPWITHSBYACC" && x.Code != "SETUPWITHSBYCMPACC"))
                {
                    // With 19 roles in _allGroups and 4 excluded, each of these 15 positions
                    // receives 15 roles. Their configs carried empty Roles arrays, so these are
                    // their only roles. The roles are added to the usersToCreate objects, which
                    // are the same objects the wrappers were built with as their Entity.
                    usersToCreate[5].UserRoles.Add(item);
                    usersToCreate[15].UserRoles.Add(item);
                    usersToCreate[16].UserRoles.Add(item);
                    usersToCreate[17].UserRoles.Add(item);
                    usersToCreate[18].UserRoles.Add(item);
                    usersToCreate[19].UserRoles.Add(item);
                    usersToCreate[20].UserRoles.Add(item);
                    usersToCreate[21].UserRoles.Add(item);
                    usersToCreate[22].UserRoles.Add(item);
                    usersToCreate[23].UserRoles.Add(item);
                    usersToCreate[29].UserRoles.Add(item);
                    usersToCreate[30].UserRoles.Add(item);
                    usersToCreate[32].UserRoles.Add(item);
                    usersToCreate[33].UserRoles.Add(item);
                    usersToCreate[34].UserRoles.Add(item);
                }

                // Index i here pairs usersToUpdate[i] with userConfigs[i]; both lists were filled
                // in the same order, so reordering the config array changes which password lands
                // on which user. Every user was built with DEF_PASS as its new password, so the
                // change is from DEF_PASS to the per-user password, and a false result fails the
                // seeding through Assert.
                for (i = 0; i < userConfigs.Length; i++)
                    Assert.IsTrue(NNMembershipProvider.ChangePassword(usersToUpdate[i], UserTechUpdateInfo.DEF_PASS, userConfigs[i].Password, false));

                // Saves all 35 wrappers together with their UserTechInfo extenders, after roles
                // and passwords have been set on the in-memory users.
                IocContainer.Get<IUserRepository>().Update(usersToUpdate);
                // Each entry is the PersPrfl carried by the UserTechInfo extender, which is null
                // for configs that set no UserProfile (User1 to User6, admin, secaud). A
                // SetSetting call below on such an entry fails with a null reference.
                var settsPerUser = usersToUpdate
                    .Select(x => ((UserTechInfo)x.Extenders[typeof(UserTechInfo)]).PersPrfl)
                    .ToArray();

                // settsPerUser follows usersToUpdate order, so index 0 is "User1", 5 is "super",
                // 15 is "cuper", 16 is "ruper", and so on. Many users share the General profile
                // (_uProfile2) as the same object, so a later SetSetting on that profile
                // overwrites an earlier one; the value left on a shared profile is the one from
                // the highest index that uses it.
                settsPerUser[0].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[1].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.French).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[2].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.Catalan).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.FRA);

                settsPerUser[3].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.Spanish).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.FRA);

                settsPerUser[4].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.Italian).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.FRA);

                // Position 5 writes English and GBR to _uProfile2, but later positions that share
                // that profile overwrite both values.
                settsPerUser[5].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[6].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[7].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[8].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                // Positions 9 to 14 also write to _uProfile2, so their English and GBR values last
                // only until the next position that uses the same profile.
                settsPerUser[9].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[10].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[11].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[12].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[13].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[14].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                // Position 15 uses a profile no other user shares, so its French culture and FRA
                // regional setting stay in place.
                settsPerUser[15].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.French).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.FRA);

                // Position 16 also has a profile of its own, so Italian and ITA are kept.
                settsPerUser[16].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.Italian).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.ITA);

                settsPerUser[17].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[18].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[19].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[20].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[21].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                // Position 22 puts FRA on the shared General profile; positions after it overwrite
                // that value.
                settsPerUser[22].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.FRA);

                settsPerUser[23].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[24].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[25].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[26].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[27].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                // Position 28 writes French and FRA to the shared profile, which position 29 then
                // overwrites again.
                settsPerUser[28].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.French).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.FRA);

                settsPerUser[29].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[30].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                // Position 31 writes ESP to the shared profile; positions 32 to 34 write over it
                // again.
                settsPerUser[31].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.ESP);

                settsPerUser[32].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                settsPerUser[33].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.English).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.GBR);

                // Position 34 is the last to use _uProfile2, so the General profile ends with
                // French culture and FRA regional settings rather than the English and GBR written
                // at position 5.
                settsPerUser[34].SetSetting<LocalCultureEnumSetting, LocalCultureEnum>(LocalCultureEnum.French).
                    SetSetting<RegionalSettingsEnumSetting, RegionalSettingsEnum>(RegionalSettingsEnum.FRA);
            });

            // The seeding leaves "super" as the current session user, so anything run afterwards
            // acts as that account.
            var runningUser = IocContainer.Get<IUserRepository>().ByCode("super", false);
            // Set after DoInTransaction has returned, so the user read here is the one the
            // transaction just saved.
            IocContainer.Get<IUserSession>().CurrentUser = runningUser;
        }

        /// <summary>
        /// Public entry point that resynchronizes the default heavy jobs with the database inside
        /// the same disabled-right-check scope that CreateUserData uses.
        /// </summary>
        public static void CreateBatchTasks()
        {
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The scope is disposed when this call returns or throws, which switches the right
                // checks back on.
                IocContainer.Get<IHeavyJobRepository>().SynchronizeDefaultJobsWithDB();
            }
        }

        /// <summary>
        /// This is an instance method, unlike its neighbours, because Logger uses GetType().
        /// </summary>
        internal void CreateLogEntities()
        {
            // Writes two sample log rows, one DEBUG and one ERROR, with a single Update call; only
            // the ERROR row sets Exception.
            var repoLog = IocContainer.Get<IRepository<Log, int>>();
            // Domain and Logger are read at run time, from the current AppDomain name and this
            // instance's type, so their values depend on the test host.
            var logDebug1 = new Log
            {
                EventDateTime = DateTimeHelper.UtcNow,
                Domain = AppDomain.CurrentDomain.FriendlyName,
                Level = "DEBUG",
                Location = "MockRepositoryGui.cs",
                Logger = GetType().ToString(),
                Message = "Test debug message",
                Thread = Environment.CurrentManagedThreadId.ToStringInvariant()
            };

            var logError1 = new Log
            {
                EventDateTime = DateTimeHelper.UtcNow,
                Domain = AppDomain.CurrentDomain.FriendlyName,
                Exception = "Test exception",
                Level = "ERROR",
                Location = "MockRepositoryGui.cs",
                Logger = GetType().ToString(),
                Message = "Test error message",
                Thread = AppDomain.CurrentDomain.Id.ToStringInvariant()
            };

            // Both rows are saved together, the DEBUG row first.
            var entitiesLog = new[] { logDebug1, logError1 };

            repoLog.Update(entitiesLog);
        }

        /// <summary>
        /// Writes one sample activity row for "super". Because it reads Entity from the ByCode
        /// result, it depends on the user seeding having run first.
        /// </summary>
        internal static void CreateUserActivityLogEntities()
        {
            var repoUserActivityLog = IocContainer.Get<IRepository<UserActivityLog, int>>();
            // new TimeSpan(0, 0, 2) takes hours, minutes and seconds, so EventDuration is 2
            // seconds.
            var logActivity1 = new UserActivityLog
            {
                EventDateTime = DateTimeHelper.UtcNow,
                EventDuration = new TimeSpan(0, 0, 2),
                User = IocContainer.Get<IUserRepository>().ByCode("super", false).Entity,
                UserIP = "127.0.0.1",
                Status = MiroLin.Tech.BL.Dashboards.BaseLogsPortlet.LogStatus.Success,
                Event = "Test event message"
            };

            var entitiesUserActivityLog = new[] { logActivity1 };

            // A single Update call saves the one-element array.
            repoUserActivityLog.Update(entitiesUserActivityLog);
        }
    }
}
