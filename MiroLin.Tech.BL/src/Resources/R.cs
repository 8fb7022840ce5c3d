/*
 * Strongly typed access to the localized display texts of technical enums: job states, log
 * statuses and types, e-signature document statuses, portlet periods, reconciliation states, and
 * the words yes, no, all and none. Each property looks up the resource whose key equals its own
 * name, in Culture, every time it is read. Values are therefore never cached here and follow
 * changes of Culture.
 */
namespace MiroLin.Tech.BL.Resources
{
    /// <summary>Display texts of the technical enums, read from R.resx (embedded, as the other resources, under the name + ".srt" that LocalizationHelper reads).</summary>
    public class R
    {
        /// <summary>
        /// The resource base name ends in .srt; if the embedded resource is named otherwise,
        /// lookups throw MissingManifestResourceException on first use.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager { get; } = new global::System.Resources.ResourceManager("MiroLin.Tech.BL.Resources.R.srt", typeof(R).Assembly);

        /// <summary>
        /// Static, so shared by all threads; left null, lookups use the current thread's UI
        /// culture, and setting it changes the language of every later read.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// Returns null for a key missing from the resource file, so a property without a matching
        /// resx entry yields null rather than an error.
        /// </summary>
        private static string Get(string key) => ResourceManager.GetString(key, Culture);

        /// <summary>
        /// nameof keeps each key identical to its property name, e.g. JobStateDone reads the key
        /// "JobStateDone", so renaming a property changes the key it reads.
        /// </summary>
        public static string All => Get(nameof(All));
        public static string CurrentTimeInSchedule => Get(nameof(CurrentTimeInSchedule));
        public static string ESignDocStatus_Completed => Get(nameof(ESignDocStatus_Completed));
        public static string ESignDocStatus_Declined => Get(nameof(ESignDocStatus_Declined));
        public static string ESignDocStatus_Delivered => Get(nameof(ESignDocStatus_Delivered));
        public static string ESignDocStatus_None => Get(nameof(ESignDocStatus_None));
        public static string ESignDocStatus_Sent => Get(nameof(ESignDocStatus_Sent));
        public static string InitialVsModified => Get(nameof(InitialVsModified));
        public static string JobStateDone => Get(nameof(JobStateDone));
        public static string JobStateError => Get(nameof(JobStateError));
        public static string JobStateNew => Get(nameof(JobStateNew));
        public static string JobStateNone => Get(nameof(JobStateNone));
        public static string JobStateRunning => Get(nameof(JobStateRunning));
        public static string JobStateSuccess => Get(nameof(JobStateSuccess));
        public static string JobStateWaitingForRun => Get(nameof(JobStateWaitingForRun));
        public static string LogStatus_All => Get(nameof(LogStatus_All));
        public static string LogStatus_Debug => Get(nameof(LogStatus_Debug));
        public static string LogStatus_Error => Get(nameof(LogStatus_Error));
        public static string LogStatus_Info => Get(nameof(LogStatus_Info));
        public static string LogStatus_None => Get(nameof(LogStatus_None));
        public static string LogStatus_Success => Get(nameof(LogStatus_Success));
        public static string LogStatus_Warn => Get(nameof(LogStatus_Warn));
        public static string LogType_Application => Get(nameof(LogType_Application));
        public static string LogType_BatchTask => Get(nameof(LogType_BatchTask));
        public static string LogType_Security => Get(nameof(LogType_Security));
        public static string No => Get(nameof(No));
        public static string None => Get(nameof(None));
        public static string PortletPeriod_AllTime => Get(nameof(PortletPeriod_AllTime));
        public static string PortletPeriod_ThisMonth => Get(nameof(PortletPeriod_ThisMonth));
        public static string PortletPeriod_ThisWeek => Get(nameof(PortletPeriod_ThisWeek));
        public static string PortletPeriod_Today => Get(nameof(PortletPeriod_Today));
        public static string ReconciledEntityDefStatus_NotReconciled => Get(nameof(ReconciledEntityDefStatus_NotReconciled));
        public static string ReconciledEntityDefStatus_Reconciled => Get(nameof(ReconciledEntityDefStatus_Reconciled));
        public static string ReconciledEntityState_Canceled => Get(nameof(ReconciledEntityState_Canceled));
        public static string ReconciledEntityState_CancellationProposal => Get(nameof(ReconciledEntityState_CancellationProposal));
        public static string ReconciledEntityState_NotReconciled => Get(nameof(ReconciledEntityState_NotReconciled));
        public static string ReconciledEntityState_Reconciled => Get(nameof(ReconciledEntityState_Reconciled));
        public static string ReconciledEntityState_ReconciliationProposal => Get(nameof(ReconciledEntityState_ReconciliationProposal));
        public static string Yes => Get(nameof(Yes));
    }
}
