using System.Configuration;
using EvoPdf;

namespace BRADEREX.AccAuthorization.Web
{
    /// <summary>
    /// Gives the PDF converter and documents the converter's licence key from the appSetting
    /// "EvoPdfLicenseKey" (none when it is not set).
    /// </summary>
    public static class EvoPfdExtentions
    {
        public static void SetLicenseKey(this PdfConverter converter) => converter.LicenseKey = ConfigurationManager.AppSettings["EvoPdfLicenseKey"];

        public static void SetLicenseKey(this Document document) => document.LicenseKey = ConfigurationManager.AppSettings["EvoPdfLicenseKey"];
    }
}
