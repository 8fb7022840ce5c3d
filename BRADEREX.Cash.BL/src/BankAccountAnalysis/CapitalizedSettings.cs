/*
 * Immutable pair of flags for capitalized interest and for excluding closed days; the
 * parameterless constructor leaves both false.
 */
namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class CapitalizedSettings
    {
        public bool CapitalizedInterests { get; }

        public bool ExcludeClosedDays { get; }

        public CapitalizedSettings()
        {
        }

        public CapitalizedSettings(bool capitalizedInterests, bool excludeClosedDays)
        {
            CapitalizedInterests = capitalizedInterests;
            ExcludeClosedDays = excludeClosedDays;
        }
    }
}
