using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Users
{
    [ClassId("739CB725-9897-4F0B-AC2A-120509D7FCAE")]
    public class UserRights : CrudRights<User>
    {
        public override string NodeName => LocalizationHelper.GetEntityCaption(typeof(User));
    }

    [ClassId("0999BF0B-4CD0-4C78-ABE6-C13254BC3C29")]
    public class UserRoleRights : CrudRights<UserRole>
    {
        public override string NodeName => LocalizationHelper.GetEntityCaption(typeof(UserRole));
    }

    [ClassId("134BCB2E-6186-43CA-8BB4-E0753A5384B4")]
    public class UserProfileRights : CrudRights<UserProfile>
    {
        public override string NodeName => LocalizationHelper.GetEntityCaption(typeof(UserProfile));
    }
}

namespace MiroLin.Tech.BL.Security
{
    [ClassId("63951ED7-7396-4CB9-8D03-FD17B8A2FECC")]
    public class SecurityPolicyRights : CrudRights<SecurityPolicy>
    {
        public override string NodeName => LocalizationHelper.GetEntityCaption(typeof(SecurityPolicy));
    }

    /// <summary>
    /// The core policies: users (CT_USERS_*), security policies (CT_SECPOLICY_*), dashboards and saved filters and views (WM_DASHBOARD_*: the private ones, all of them), the logs'
    /// administration (CT_LOG_A: the heavy jobs and their logs, the portlets over logs, heavy jobs and import statuses, the
    /// incoming and outgoing files and their entity file links, the report results, the operation registry, the entity warnings, the system log and the user activity log) and, as the core's admin policy, the administrator
    /// policy without SBY (CT_NOSBY_A: export and import folders, structures, outgoing mail, schedules, UDF dictionaries, ticket templates, the
    /// entities' comments, alert definitions, four-eyes policies and processes, user-defined fields and their types, converters, entity
    /// conditions, user validators, import rejects), whose rights the administrator role's security policies' policy (CT_SECPOLICY_A) also holds.
    /// </summary>
    public class TechDefSecurityPolicies : SecurityPolicyInitializer
    {
        public TechDefSecurityPolicies(IDefSecurityPoliciesContainer defContainer) : base(defContainer) { }

        protected override System.Collections.Generic.IEnumerable<System.Action<string, string, string>> AdminPolicies => new System.Action<string, string, string>[] { SetAdminPolicy };

        private void SetAdminPolicy(string name, string description, string notes)
        {
            Container.DefinPolicy(name, description, notes);
            Container.AddPolicyRight<ExportImport.ExportFolderRights>();
            Container.AddPolicyRight<ExportImport.ImportFolderRights>();
            Container.AddPolicyRight<ExportImport.OutgoingMailRights>();
            Container.AddPolicyRight<DateAndTime.ScheduleRights>();
            Container.AddPolicyRight<UDF.UDFDictionaryRights>();
            Container.AddPolicyRight<ExportImport.StructureRights>();
            Container.AddPolicyRight<Comments.CommentRights>();
            Container.AddPolicyRight<Tickets.TicketTemplateRights>();
            Container.AddPolicyRight<Alerts.AlertDefinitionRights>();
            Container.AddPolicyRight<XEye.XEyePolicyRights>();
            Container.AddPolicyRight<XEye.XEyeProcessDefinitionRights>();
            Container.AddPolicyRight<UDF.UDFDefRights>();
            Container.AddPolicyRight<UDF.UDFTypeRights>();
            Container.AddPolicyRight<ExportImport.ConverterRights>();
            Container.AddPolicyRight<Condition.EntityConditionRights>();
            Container.AddPolicyRight<Validation.UserValidatorRights>();
            Container.AddPolicyRight<Settings.AppSettingsRights>();
            Container.AddPolicyRight<ExportImport.ImportRejectRights>();
        }

        public override void OnInitRole()
        {
            var read = SimpleRight<ReadRight>.Inst.Value;
            Container.DefinPolicy("CT_USERS_R", "Users (read)");
            Container.AddPolicyRight<Users.UserRights>(read);
            Container.AddPolicyRight<Users.UserRoleRights>(read);
            Container.AddPolicyRight<Users.UserProfileRights>(read);
            Container.DefinPolicy("CT_USERS_A", "Users (administration)");
            Container.AddPolicyRight<Users.UserRights>();
            Container.AddPolicyRight<Users.UserRoleRights>();
            Container.AddPolicyRight<Users.UserProfileRights>();
            Container.DefinPolicy("CT_SECPOLICY_R", "Security policies (read)");
            Container.AddPolicyRight<SecurityPolicyRights>(read);
            Container.DefinPolicy("CT_SECPOLICY_A", "Security policies (administration)");
            Container.AddPolicyRight<SecurityPolicyRights>();
            SetAdminPolicy("CT_SECPOLICY_A", null, null);
            Container.DefinPolicy("CT_LOG_A", "Logs (administration)");
            Container.AddPolicyRight<BatchTasks.HeavyJobRights>();
            Container.AddPolicyRight<BatchTasks.HeavyJobLogRights>();
            Container.AddPolicyRight<Dashboards.BaseLogsPortlet.BaseLogsPortletRights>();
            Container.AddPolicyRight<Dashboards.HeavyJobPortlet.HeavyJobPortletRights>();
            Container.AddPolicyRight<Dashboards.ImportStatusPortlet.ImportStatusPortletRights>();
            Container.AddPolicyRight<ExportImport.IncomingFileRights>();
            Container.AddPolicyRight<ExportImport.OutgoingFileRights>();
            Container.AddPolicyRight<ExportImport.EntityFileLinkRights>();
            Container.AddPolicyRight<Reporting.ReportExecutionResultRights>();
            Container.AddPolicyRight<RecEngine.OperationRegistryRights>();
            Container.AddPolicyRight<Warnings.EntityWarningRights>();
            Container.AddPolicyRight<Logging.LogRights>();
            Container.AddPolicyRight<Logging.UserActivity.UserActivityLogRights>();
            Container.DefinPolicy("WM_DASHBOARD_R", "Dashboards (private)");
            Container.AddPolicyRight<Dashboards.DashboardManagementRights>(SimpleRight<Dashboards.ManagePrivateDashboardRight>.Inst.Value);
            Container.AddPolicyRight<GridManagementRights>(SimpleRight<ManagePrivateFilterRight>.Inst.Value);
            Container.AddPolicyRight<GridManagementRights>(SimpleRight<ManagePrivateViewRight>.Inst.Value);
            Container.DefinPolicy("WM_DASHBOARD_A", "Dashboards (administration)");
            Container.AddPolicyRight<Dashboards.DashboardManagementRights>();
            Container.AddPolicyRight<GridManagementRights>();
            base.OnInitRole();
        }
    }
}
