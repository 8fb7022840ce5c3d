/*
 * Reads settings from the library's own configuration file once at construction and serves them
 * through typed getters that fall back to defaults. It also shows message boxes whose buttons
 * depend on a message kind, and maps product name strings to their enum values. An exception type
 * carries a message together with an unsigned HRESULT. Every getter reads the same appSettings
 * section loaded by the constructor, so a Tools instance must be built before any setting is read.
 */
using System;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Configuration;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;

using Sage.fcs.client.Public;



namespace Sage.fcs.client
{
    /// <summary>
    /// Exception raised with a message and an unsigned HRESULT code, tagged with a fixed Source
    /// string.
    /// </summary>
    internal class SageFcsClientException : System.Exception
    {
        public SageFcsClientException(string p_strMess, UInt32 p_uiHresult) : base(p_strMess)
        {
            Source = "Sage.Fcs.Client";
            // The explicit cast keeps the bit pattern in the default unchecked context, so
            // 0x80004005 becomes the negative int -2147467259 rather than failing.
            HResult = (int)p_uiHresult;
        }
    }

    public class Tools
    {
	    /// <summary>
	    /// Message kinds that ShowMessagebox turns into an icon and a button set.
	    /// </summary>
	    internal enum MsgBoxType { ERROR, WARNING, INFO }

        /// <summary>
        /// appSettings section of the assembly's own configuration file; loaded once in the
        /// constructor and read by every getter below.
        /// </summary>
        private System.Configuration.AppSettingsSection m_oDllConfigAppSettings;

		public Tools()
		{
            // Passing the assembly path opens that path plus ".config", so settings come from the
            // file beside this library, not from the host executable's configuration.
            Configuration dllConfig = ConfigurationManager.OpenExeConfiguration(GetType().Assembly.Location);
            m_oDllConfigAppSettings = (AppSettingsSection)dllConfig.GetSection("appSettings"); 
		}

        /////////////////////////
        // getSerialNumber
        //
        // access method for field m_oDllConfigAppSettings
        /////////////////////////
        internal String getSerialNumber()
        {
            // A missing key gives an empty string; otherwise spaces are stripped and the value is
            // upper-cased, so " ab 12 " becomes "AB12".
            KeyValueConfigurationElement elem = m_oDllConfigAppSettings.Settings["SerialNumber"];
            if (elem != null)
                return elem.Value.Replace(" ", "").ToUpper();
            return string.Empty;
        }


        /////////////////////////
        // getApifmtResponseTimeout
        //
        // access method for field m_oDllConfigAppSettings
        /////////////////////////
        internal Int32 getApifmtResponseTimeout()
        {
            // Falls back to 900 when the value is blank, not an integer, or not positive: "abc"
            // gives 900, "-5" gives 900, "30" gives 30.
            string strValue = m_oDllConfigAppSettings.Settings["ApifmtResponseTimeout"].Value;
            int iValue = 0;
            if (string.IsNullOrWhiteSpace(strValue) || (!int.TryParse(strValue, out iValue)))
                iValue = 900;
            else if (iValue <= 0)
                iValue = 900;
            return iValue;
        }

        /////////////////////////
        // getApifmtBaseTimeTry
        //
        // access method for field m_oDllConfigAppSettings
        /////////////////////////
        internal Int32 getApifmtBaseTimeTry()
        {
            // Same fallback rule as the response timeout, with 2 as the default for blank,
            // non-numeric, or non-positive values.
            string strValue = m_oDllConfigAppSettings.Settings["ApifmtBaseTimeTry"].Value;
            int iValue = 0;
            if (string.IsNullOrWhiteSpace(strValue) || (!int.TryParse(strValue, out iValue)))
                iValue = 2;
            else if (iValue <= 0)
                iValue = 2;
            return iValue;
        }

        /////////////////////////
        // getStmtResponseTimeout
        //
        // access method for field m_oDllConfigAppSettings
        /////////////////////////
        internal Int32 getStmtResponseTimeout()
        {
            // Same fallback rule, defaulting to 180; for example "0" gives 180 and "60" gives 60.
            string strValue = m_oDllConfigAppSettings.Settings["StmtResponseTimeout"].Value;
            int iValue = 0;
            if (string.IsNullOrWhiteSpace(strValue) || (!int.TryParse(strValue, out iValue)))
                iValue = 180;
            else if (iValue <= 0)
                iValue = 180;
            return iValue;
        }

        /////////////////////////
        // getStmtBaseTimeTry
        //
        // access method for field m_oDllConfigAppSettings
        /////////////////////////
        internal Int32 getStmtBaseTimeTry()
        {
            // Same fallback rule, defaulting to 5 for blank, non-numeric, or non-positive values.
            string strValue = m_oDllConfigAppSettings.Settings["StmtBaseTimeTry"].Value;
            int iValue = 0;
            if (string.IsNullOrWhiteSpace(strValue) || (!int.TryParse(strValue, out iValue)))
                iValue = 5;
            else if (iValue <= 0)
                iValue = 5;
            return iValue;
        }

        /////////////////////////
        // getApifmtPdfViewer
        //
        // access method for field m_oDllConfigAppSettings
        /////////////////////////
        internal string getApifmtPdfViewer()
        {
            // Returns the configured value unchanged, or an empty string when the key is absent.
            KeyValueConfigurationElement elem = m_oDllConfigAppSettings.Settings["ApifmtPdfViewer"];
            if (elem != null)
                return elem.Value;
            return string.Empty;
        }



        /////////////////////////
        // getApifmtPrinter
        //
        // access method for field m_oDllConfigAppSettings
        /////////////////////////
        internal string getApifmtPrinter()
        {
            // Returns the configured value unchanged, or an empty string when the key is absent.
            KeyValueConfigurationElement elem = m_oDllConfigAppSettings.Settings["ApifmtPrinter"];
            if (elem != null)
                return elem.Value;
            return string.Empty;
        }



        /////////////////////////
        // getAutoGenerateCertificate
        //
        // access method for field m_oDllConfigAppSettings
        /////////////////////////
        internal bool getAutoGenerateCertificate()
        {
            // An absent key counts as "false"; only "true" in any letter case enables the option,
            // so "yes" or "1" give false.
            KeyValueConfigurationElement elem = m_oDllConfigAppSettings.Settings["AutoGenerateCertificate"];
            string strValue = (elem == null ? "false" : elem.Value);
            return strValue.Equals("true", StringComparison.InvariantCultureIgnoreCase);
        }




        /////////////////////////
        // getSCASServer_URL
        //
        // access method for field m_oDllConfigAppSettings
        /////////////////////////
        internal String getSCASServer_URL()
        {
            // String.Compare here is case-sensitive, so only a securitylevel of exactly "http"
            // selects the http host; "HTTP", "https" or any other value selects the https host.
            if (String.Compare("http", m_oDllConfigAppSettings.Settings["securitylevel"].Value) == 0)
                return m_oDllConfigAppSettings.Settings["http_servicehost_SCASServer"].Value;
            return m_oDllConfigAppSettings.Settings["https_servicehost_SCASServer"].Value;
        }

        /////////////////////////
        // getSCPSServer_URL
        //
        // access method for field m_oDllConfigAppSettings
        /////////////////////////
        internal String getSCPSServer_URL()
        {
            // Same securitylevel rule as getSCASServer_URL: exactly "http" picks the http host,
            // anything else the https host.
            if (String.Compare("http", m_oDllConfigAppSettings.Settings["securitylevel"].Value) == 0)
                return m_oDllConfigAppSettings.Settings["http_servicehost_SCPSServer"].Value;
            return m_oDllConfigAppSettings.Settings["https_servicehost_SCPSServer"].Value;
        }

        /////////////////////////
        // getSCDTSServer_URL
        //
        // access method for field m_oDllConfigAppSettings
        /////////////////////////
        internal String getSCDTSServer_URL()
        {
            // Same securitylevel rule: exactly "http" picks the http host, anything else the https
            // host.
            if (String.Compare("http", m_oDllConfigAppSettings.Settings["securitylevel"].Value) == 0)
                return m_oDllConfigAppSettings.Settings["http_servicehost_SCDTSServer"].Value;
            return m_oDllConfigAppSettings.Settings["https_servicehost_SCDTSServer"].Value;
        }

        /////////////////////////
        // ShowMessagebox
        //
        // show a message box
        /////////////////////////
        internal DialogResult ShowMessagebox(IWin32Window p_oWindow, MsgBoxType p_oMsgType, String p_strText, String p_strCaption) 
        {
            MessageBoxIcon oMsgBoxIcon;
            MessageBoxButtons oMsgBoxButtons;

            // Only WARNING offers OK and Cancel, so only that kind can return DialogResult.Cancel;
            // the other kinds show a single OK button.
            switch (p_oMsgType)
            {
                case MsgBoxType.INFO:
                    oMsgBoxIcon = MessageBoxIcon.Information;
                    oMsgBoxButtons = MessageBoxButtons.OK;
                    break;
                case MsgBoxType.ERROR:
                    oMsgBoxIcon = MessageBoxIcon.Error;
                    oMsgBoxButtons = MessageBoxButtons.OK;
                    break;
                case MsgBoxType.WARNING:
                    oMsgBoxIcon = MessageBoxIcon.Warning;
                    oMsgBoxButtons = MessageBoxButtons.OKCancel;
                    break;
                default:
                    oMsgBoxIcon = MessageBoxIcon.Information;
                    oMsgBoxButtons = MessageBoxButtons.OK;
                    break;
            }

            // With the warning's OK/Cancel buttons, Button2 makes Cancel the default, so pressing
            // Enter does not confirm.
            MessageBoxDefaultButton oMsgBoxDefaultButton = MessageBoxDefaultButton.Button2;
            return System.Windows.Forms.MessageBox.Show(p_oWindow, p_strText,
                                                        p_strCaption, oMsgBoxButtons, oMsgBoxIcon, oMsgBoxDefaultButton);
        }



        /////////////////////////
        // getLoginProductID
        //
        // convert a LoginProductID string in its enumerated values
        /////////////////////////
        public LoginProductID getLoginProductID(String productName)
        {
            // Exact, case-sensitive match; any other name, including null, maps to XCS, and
            // "U2Com" maps to the same value as "U2Sign".
            switch (productName)
            {
                case "XBE": return LoginProductID.XBE;
                case "XBESign": return LoginProductID.XBESign;
                case "U2": return LoginProductID.U2;
                case "U2Sign": return LoginProductID.U2Sign;
                case "U2Com": return LoginProductID.U2Sign;
                    
                default: return LoginProductID.XCS;
            }
        }

        /////////////////////////
        // getLicenseProductID
        //
        // convert a LicenseProductID string in its enumerated values
        /////////////////////////
        public LicenseProductID getLicenseProductID(String productName)
        {
            // Exact, case-sensitive match; unknown names, including null or lower-case spellings
            // like "sxa", map to FORMATS.
            switch (productName)
            {
                case "SXA": return LicenseProductID.SXA;
                case "U2": return LicenseProductID.U2;
                case "PDS": return LicenseProductID.PDS;
                case "BCP": return LicenseProductID.BCP;
                case "CONVERTERS": return LicenseProductID.CONVERTERS;
                default: return LicenseProductID.FORMATS;
            }
        }

        /////////////////////////
        // getDbProductID
        //
        // convert a DatabaseProductID string in its enumerated values
        /////////////////////////
        public DatabaseProductID getDbProductID(String productName)
        {
            // Exact, case-sensitive match; any unlisted name, including null, maps to CS.
            switch (productName)
            {
                case "U2": return DatabaseProductID.U2;
                case "DWH": return DatabaseProductID.DWH;
                case "BCP": return DatabaseProductID.BCP;
                case "PDS": return DatabaseProductID.PDS;
                case "P5": return DatabaseProductID.P5;
                case "NEXT": return DatabaseProductID.NEXT;
                case "NFS": return DatabaseProductID.NFS;
                default: return DatabaseProductID.CS;
            }
        }
    }
}
