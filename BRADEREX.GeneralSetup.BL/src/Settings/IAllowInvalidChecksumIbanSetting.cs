/*
 * Declares a read-only setting for whether IBANs with an invalid checksum are allowed.
 */
namespace BRADEREX.GeneralSetup.BL.Settings
{
	public interface IAllowInvalidChecksumIbanSetting
    {
        bool AllowInvalidChecksum
        {
            get;
        }
    }
}
