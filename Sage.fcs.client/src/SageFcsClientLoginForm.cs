/*
 * Runs the sign-in dialog for one product. The constructor fills the workgroup list from the
 * supplied client and sets the title, version and visible fields by product. The OK handler checks
 * the inputs, sends a standard login through the request builder, and may run a password-change or
 * two-factor dialog. It then checks the product licence and, on success, stores the token on the
 * supplied client and returns an OK dialog result. The request builder's Token is shared state:
 * each stage replaces it, and a licence failure sets it to null.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Text;
using Sage.fcs.client.Internal;
using Sage.fcs.client.Public;
using System.Linq;
using System.ComponentModel;
using System.Drawing;

namespace Sage.fcs.client
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal partial class SageFcsClientLoginForm : Form
    {
        #region Fields
        #region Private fields
        /// <summary>
        /// Looks up localized product titles and site text by key; it is created in the constructor
        /// after the workgroup list is filled.
        /// </summary>
        private ResourceManager resourceManager;
        private Tools m_oTools = new Tools();
        private SageFcsClient m_oSageFcsClient;
        /// <summary>
        /// Sends every server request from this form and its child dialogs, and carries the token
        /// those requests need.
        /// </summary>
        private SageFcsClientRequestBuilder m_oSageFcsClientRequestBuilder = new SageFcsClientRequestBuilder();
        private LoginProductID m_product;
        private string m_productName;
        private string m_componentName;
        #endregion Fields
        #region Public fields

        #endregion Public fields
        #endregion Fields

        Token l_oToken = new Token();
        #region Constructors
        /// <summary>
        /// Create a login form for the application
        /// </summary>
        /// <param name="p_oProduct">Application product identifier</param>
        /// <param name="p_strProductName">Application product name</param>
        /// <param name="p_strVersion">Application version number</param>
        /// <param name="p_strComponentName">Application component name</param>
        /// <param name="p_SageFcsClient">SageFcsClient object instance</param>
        public SageFcsClientLoginForm(LoginProductID p_oProduct, string p_strProductName, string p_strVersion, string p_strComponentName, SageFcsClient p_SageFcsClient)
        {
            // These assignments must come before cbWorkgroupPopulate, which reads m_oSageFcsClient
            // to fetch the workgroups.
            m_product = p_oProduct;
            m_productName = p_strProductName;
            m_componentName = p_strComponentName;
            m_oSageFcsClient = p_SageFcsClient;
            
            InitializeComponent();
            try
            {
                cbWorkgroupPopulate();
            }
            catch (Exception ex)
            {
                // Only the message survives this rethrow; the original exception type and stack
                // trace are lost to the caller.
                throw new Exception(ex.Message);
            }

            // Internationalization support
            resourceManager = new ResourceManager("Sage.fcs.client.LoginForm.Resource", this.GetType().Assembly);

            #region Product name

            // A null product name falls back to a localized title per product. For example, XBE
            // with a null name shows titleXBE and also swaps the welcome text for labelSiteText.
            // Products not listed show their enum name.
            switch (m_product)
            {
                case LoginProductID.XCS:
                    labelProductName.Text = m_productName == null ? resourceManager.GetString("titleXCS") : m_productName;
                    break;

                case LoginProductID.XBE:
                    labelProductName.Text = m_productName == null ? resourceManager.GetString("titleXBE") : m_productName;
                    labelWelcome.Text = resourceManager.GetString("labelSiteText");
                    break ;
                case LoginProductID.XBESign:
                    labelProductName.Text = m_productName == null ? resourceManager.GetString("titleXBESign") : m_productName;
                    labelWelcome.Text = resourceManager.GetString("labelSiteText");
                    break ;
                case LoginProductID.U2:
                    labelProductName.Text = m_productName == null ? resourceManager.GetString("titleU2") : m_productName;
                    break;
                case LoginProductID.U2Com:
                    labelProductName.Text = m_productName == null ? resourceManager.GetString("titleU2Com") : m_productName;
                    break;
                case LoginProductID.U2Sign:
                    labelProductName.Text = m_productName == null ? resourceManager.GetString("titleU2Sign") : m_productName;
                    break;
                default:
                    labelProductName.Text = m_productName == null ? m_product.ToString() : m_productName;
                    break;
            }

            // The window caption follows the product label, so both show the same name.
            this.Text = labelProductName.Text;

            #endregion Product name
            #region Version
            // The version is appended to the label text loaded from resources. For example,
            // "Version" and "2.3" give "Version 2.3".
            labelVersion.Text += " " + p_strVersion;
            #endregion Version

            #region Component name
            labelComponentName.Text = m_componentName;
            #endregion Component name

            // The OK button reuses the localized sign-in label text, so the two always match.
            buttonOK.Text = labelSignIn.Text;

            // The U2 products hide the site combo box, its bordered panel, the welcome label and
            // label3. The XBE products keep them visible.
            switch (m_product)
            {
                case LoginProductID.XBE:
                case LoginProductID.XBESign:
                    break;

                case LoginProductID.U2:
                case LoginProductID.U2Sign:
                case LoginProductID.U2Com:
                    cbSite.Visible = false;
                    panelComboboxSite.Visible = false;
                    labelWelcome.Visible = false;
                    label3.Visible = false;
                    break;

                default:
                    break;
            }
        }
        #endregion
        #region Events for the Form

        /// <summary>
        /// Form load event handler.
        /// </summary>
        private void SageFcsClientLoginForm_Load(object sender, EventArgs e)
        {
            try
            {
                txtPassword.Enabled = true;
                // Puts focus on the workgroup list first, because it is the first input the OK
                // handler checks.
                cbWorgroup.Focus();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }// SageFcsClientLoginForm_Load() event handler.

        /// <summary>
        /// Login button clicked event handler.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            ComponentResourceManager l_oCuManager = new ComponentResourceManager(typeof(SageFcsClientLoginForm));

            // SelectedItem is null when nothing is selected. The null then fails the whitespace
            // check below and shows error1.
            string p_strWorkgroup = cbWorgroup.SelectedItem != null ? cbWorgroup.SelectedItem.ToString() : null;

            string p_strPassword = txtPassword.Text;
            string p_strUser = txtUser.Text;

            #region Check login parameter

            // The checks run in order (workgroup, user, password) and stop at the first failure.
            // The form stays open so the user can correct the input.
            if (String.IsNullOrWhiteSpace(p_strWorkgroup))
            {
                m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, l_oCuManager.GetString("error1"), "Connection");
                return;
            }

            if (String.IsNullOrWhiteSpace(p_strUser))
            {
                m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, l_oCuManager.GetString("error2"), "Connection");
                return;
            }

            if (String.IsNullOrWhiteSpace(p_strPassword))
            {
                m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, l_oCuManager.GetString("error3"), "Connection");
                return;
            }

            #endregion Check login parameter

            #region Login

            LoginReqInt l_oLoginReq = new LoginReqInt();
            // The user name is already upper case, because the designer sets CharacterCasing.Upper
            // on txtUser.
            l_oLoginReq.mode = LoginMode.STANDARD_AUTH.ToString();
            l_oLoginReq.workgroup = p_strWorkgroup;
            l_oLoginReq.password = p_strPassword;
            l_oLoginReq.user = p_strUser;

            // The reply's error.number is nonzero on failure; authorization and twofactorauth are
            // read from the reply afterwards.
            Sage.fcs.client.Internal.LoginRep l_oLoginRep = m_oSageFcsClientRequestBuilder.DoLoginForInternalUse(m_oTools.getSCASServer_URL(), l_oLoginReq);

            Token l_oToken = new Token();
            l_oToken.SageUsr = p_strUser;
            l_oToken.SageWkGrp = p_strWorkgroup;
            if (l_oLoginRep.error.number != 0)
            {
                // gestion expired password
                if ( l_oLoginRep.error.hresult == -1073479638 || l_oLoginRep.error.hresult == -1073479637)
                {
                    m_oTools.ShowMessagebox(this, Tools.MsgBoxType.WARNING, "The password must be changed", "Password change");
                    Sage.fcs.client.Internal.PasswordRep l_PasswordRep=null;
                    // The token is given the authorization from the failed login before the dialog
                    // opens, so the request builder can send the password change.
                    l_oToken.SageAuth = l_oLoginRep.authorization;
                    m_oSageFcsClientRequestBuilder.Token = l_oToken;
                    if (!ShowPasswordForm(p_strWorkgroup, txtUser.Text, ref l_PasswordRep))
                    {
                        // If the password change is cancelled, the application is told to exit.
                        Application.Exit();
                    }
                    else
                    {
                       // The authorization and two-factor level from the password reply replace
                       // those of the first login reply, so the steps below use them.
                       l_oLoginRep.authorization = l_PasswordRep.authorization;
                       l_oLoginRep.twofactorauth = l_PasswordRep.twofactorauth;
                    }
                }                
                else
                {
                    m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, l_oLoginRep.error.description, "Connexion");
                    // The password is cleared after a rejected login, and the form stays open for
                    // another try.
                    txtPassword.Text = "";
                    return;
                }
            }

            l_oToken.SageAuth = l_oLoginRep.authorization;
            m_oSageFcsClientRequestBuilder.Token = l_oToken;

            // The two-factor dialog opens only for level "1" or "2". A null or any other value
            // skips it.
            if (String.Compare(l_oLoginRep.twofactorauth, "1") == 0 || String.Compare(l_oLoginRep.twofactorauth, "2") == 0)
            {
                if (!ShowTwoFactorAuthBox(p_strUser, p_strWorkgroup, l_oLoginRep.authorization, l_oLoginRep.twofactorauth))
                {
                    Application.Exit();
                }
                // The token is rebuilt from the same login reply values after the dialog closes
                // with OK.
                l_oToken.SageAuth = l_oLoginRep.authorization;
                l_oToken.SageUsr = p_strUser;
                l_oToken.SageWkGrp = p_strWorkgroup;
                m_oSageFcsClientRequestBuilder.Token = l_oToken;
            } 
            
            #endregion Login

            #region Product license module control

            // Sets the licence product. U2 maps to U2, U2Com to BCP and U2Sign to PDS. XBE,
            // XBESign, XCS and any other product keep FORMATS.
            LicenseProductID oProductId = LicenseProductID.FORMATS;

            switch (m_product)
            {
                case LoginProductID.U2: oProductId = LicenseProductID.U2; break;
                case LoginProductID.U2Com: oProductId = LicenseProductID.BCP; break;
                case LoginProductID.U2Sign: oProductId = LicenseProductID.PDS; break;
                case LoginProductID.XBE: break; // keep FORMATS
                case LoginProductID.XBESign:break; // keep FORMATS
            }

            bool bSigned = false;
            bool bSealable = false;

            // On a failed check, the licence creation form is offered as a modal dialog.
            if (!m_oSageFcsClientRequestBuilder.LicenseProductChecking(oProductId, ref bSigned, ref bSealable))
            {
                m_oTools.ShowMessagebox(this, Tools.MsgBoxType.INFO, "License module : invalid license for the product : " + m_product.ToString(), "License");

                try
                {
                    SageFcsClientLicenseCreateForm oLicenseCreateForm = new SageFcsClientLicenseCreateForm(m_oSageFcsClientRequestBuilder, oProductId.ToString());
                    oLicenseCreateForm.StartPosition = FormStartPosition.CenterParent;
                    oLicenseCreateForm.TopMost = true;
                    
                    if (oLicenseCreateForm.ShowDialog() == DialogResult.Cancel)
                    {
                        // Cancelling the licence form lands in the catch below, which shows this
                        // message, clears the token and closes the form.
                        throw new Exception("Invalid license.");
                    }

                    // logout si le produit n'est pas licencié
                    if (oLicenseCreateForm.LicenseError)
                    {
                        // Clearing the token logs the session out of the request builder before
                        // the form closes.
                        m_oSageFcsClientRequestBuilder.Token = null;
                        Close();
                        return;
                    }
                }
                catch (Exception ex)
                {
                    m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, ex.Message, "License");
                    m_oSageFcsClientRequestBuilder.Token = null;
                    Close();
                    return;
                }
            }
           
           
            #endregion Product license module control

            // The caller gets the login result through the SageFcsClient given to the constructor,
            // which now holds the final token.
            l_oToken.SageAuth = l_oLoginRep.authorization;
            m_oSageFcsClient.Token = l_oToken;
            Close();
            DialogResult = DialogResult.OK;
        }// buttonLogin_Click() event handler.
        #endregion Events for the Form
        #region Calculations
        #region Protected functions


  
        /// <summary>
        /// Set controls tab order
        /// </summary>
        /// <param name="controls">Ordered array of controls for Tab key order</param>
        protected void SetControlsOrder(Control[] controls)
        {
            // Gives each control a TabIndex equal to its position in the array. For example,
            // [user, password, ok] get 0, 1 and 2.
            int l_iIndex = 0;

            foreach (Control c in controls)
            {
                c.TabIndex = l_iIndex++;
            }
        }
        #endregion Protected functions

        protected override void Dispose(bool disposing)
        {
            // components holds the two tooltips created in InitializeComponent, so disposing it
            // frees them with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Calculations
        #region Logon
        /// <summary>
        /// Returns true only when the two-factor dialog closes with OK. The dialog is placed 200
        /// pixels right of and 30 pixels below the login form's desktop location, and it is
        /// disposed before the method returns.
        /// </summary>
        public bool ShowTwoFactorAuthBox(string p_strUser, string p_strWorkgroup, string p_strWebsession, string p_strTwofactorauthlevel) 
        {
            FormTwoFactorAuth l_TwoFactorAuthForm = new FormTwoFactorAuth(p_strUser, p_strWorkgroup, p_strWebsession, p_strTwofactorauthlevel, m_productName, m_componentName,m_oSageFcsClientRequestBuilder);
            l_TwoFactorAuthForm.StartPosition = FormStartPosition.Manual;
            l_TwoFactorAuthForm.Left = this.DesktopLocation.X + 200;
            l_TwoFactorAuthForm.Top = this.DesktopLocation.Y + 30;
            l_TwoFactorAuthForm.TopMost = true;

            bool l_bFormReturn;
            if (l_TwoFactorAuthForm.ShowDialog(this) == DialogResult.OK)
            {
                l_bFormReturn = true;
            }
            else
            {
                l_bFormReturn = false;
            }
            l_TwoFactorAuthForm.Dispose();
            return l_bFormReturn;
        }            
        #endregion

        #region Password methods
        /// <summary>
        /// Returns true only when the password dialog closes with OK. In that case the ref argument
        /// receives the dialog's reply and the password box is cleared. On cancel the ref argument
        /// is left unchanged, so the caller's null stays.
        /// </summary>
        public bool ShowPasswordForm(string p_strWg, string p_strUser, ref Sage.fcs.client.Internal.PasswordRep p_oPasswordRepByRule)
        {
            SageFcsClientPasswordForm l_oform = new SageFcsClientPasswordForm(p_strWg, p_strUser, m_oSageFcsClientRequestBuilder, false );

            l_oform.StartPosition = FormStartPosition.CenterParent;
            l_oform.TopMost = true;

            bool l_bFormReturn;

            if (l_oform.ShowDialog(this) == DialogResult.OK)
            {
                l_bFormReturn = true;
                p_oPasswordRepByRule=l_oform.PasswordRepByRule; 
                txtPassword.Text = "";
            }
            else
            {
                l_bFormReturn = false;
            }
            l_oform.Dispose();
            return l_bFormReturn;
        }
        #endregion Logon

        private void TextChanged(object sender, EventArgs e)
        {
            
        }  

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // Return runs the same handler as clicking OK.
            if (Keys.Return == e.KeyCode) buttonOK_Click(sender, e);
        }

        private void buttonLogin_MouseHover(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void buttonLogin_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        private void cbWorkgroupPopulate()
        {
            // The list is cleared first so that repeated calls do not add duplicate workgroups.
            cbWorgroup.Items.Clear();

            try
            {
                Sage.fcs.client.Public.WorkgroupListRep l_WorkgroupLists = (Sage.fcs.client.Public.WorkgroupListRep)m_oSageFcsClient.WorkgroupList();
                // The reply's workgroups value is cast to an object array, and each entry becomes
                // its string form.
                String[] l_strWgs = (from object x in (object[])l_WorkgroupLists.workgroups select x.ToString()).ToArray();

                for (int i = 0; i < l_strWgs.Length; i++)
                {
                    string l_strTemp = l_strWgs[i];
                    cbWorgroup.Items.Add(l_strTemp);
                    //COMBOX workgroup selecteditem is based on workgroup properties, the default returned by Host
                    if (String.Compare(l_WorkgroupLists.selectedworkgroup, l_strTemp) == 0) cbWorgroup.SelectedIndex = i; 
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only these two message codes are handled. On Return the OK handler runs, and the key
            // is still passed to the base class.
            if (msg.Msg == 0x100 || msg.Msg == 0x104)
            {
                switch (keyData)
                {
                    case Keys.Return:
                        {
                            buttonOK_Click(null, null);    
                        }
                        break;

                    default:
                        break;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Escape also reaches this button, because the designer makes it the form's
            // CancelButton with a Cancel dialog result.
            Close();
        }

        private void buttonCancel_MouseEnter(object sender, EventArgs e)
        {
            ComponentResourceManager l_oManager = new ComponentResourceManager(typeof(SageFcsClientLoginForm));
            Button l_oButton = (Button)sender;
            // OR adds underline to the current font style, and the XOR on leave removes it again.
            // For example, Regular becomes Underline on enter and back to Regular on leave.
            l_oButton.Font = new Font(l_oButton.Font, l_oButton.Font.Style | FontStyle.Underline);
            this.Cursor = Cursors.Hand;
        }

        private void buttonCancel_MouseLeave(object sender, EventArgs e)
        {
            ComponentResourceManager l_oManager = new ComponentResourceManager(typeof(SageFcsClientLoginForm));
            Button l_oButton = (Button)sender;
            l_oButton.Font = new Font(l_oButton.Font, l_oButton.Font.Style ^ FontStyle.Underline);
            this.Cursor = Cursors.Default;
        }

        private void cbWorgroup_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
