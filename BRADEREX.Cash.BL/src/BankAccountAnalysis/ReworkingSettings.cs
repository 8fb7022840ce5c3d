/*
 * Immutable set of three reworking flags. The parameterless constructor leaves all three false.
 */
namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class ReworkingSettings
    {
        public bool ActivateReworking { get; }
        public bool ActivateAnticipation { get; }
        public bool IncludeCommissionsToReworking { get; }

        public ReworkingSettings()
        {

        }
        /// <summary>
        /// Chains to the three-argument constructor with the commissions flag fixed to false, so
        /// callers that set only reworking and anticipation get false for it.
        /// </summary>
        public ReworkingSettings(bool activateReworking, bool activateAnticipation)
            :this(activateReworking, activateAnticipation, false)
        {
        }

        public ReworkingSettings(bool activateReworking, bool activateAnticipation, bool includeCommissionsToReworking)
        {
            ActivateReworking = activateReworking;
            ActivateAnticipation = activateAnticipation;
            IncludeCommissionsToReworking = includeCommissionsToReworking;
        }
    }
}
