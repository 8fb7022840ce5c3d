/*
 * Password-change dialog: the user types the former password, a new password and its confirmation,
 * and pressing OK checks that both new entries match before sending a change request through the
 * supplied request builder. The constructor's flag chooses between a request that also carries the
 * workgroup and user, whose reply is kept in PasswordRepByRule, and a request with only the two
 * passwords, where only a thrown exception means failure. The dialog closes with OK on success,
 * and it stays open after a mismatch or a failed change so the user can retry.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Sage.fcs.client.Internal;

namespace Sage.fcs.client
{

    class SageFcsClientPasswordForm : Form
    {
        /// <summary>
        /// Supplied by the caller and used only when OK is pressed, to send one of the two request
        /// kinds.
        /// </summary>
        private SageFcsClientRequestBuilder m_oSageFcsClientRequestBuilder;
        private Tools m_oTools = new Tools();
        /// <summary>
        /// Workgroup and user are read only when building the request that includes them.
        /// </summary>
        private string l_strCurrentWg = "";
        private string l_strUser;
        private bool l_bByAction;

        /// <summary>
        /// Stays null until a workgroup-and-user request has been sent; the password-only path
        /// never sets it.
        /// </summary>
        public PasswordRep PasswordRepByRule { get; set; }
        /// <summary>
        /// p_bByAction picks the request kind: false sends workgroup and user with the passwords,
        /// true sends only the old and new password.
        /// </summary>
        public SageFcsClientPasswordForm(string p_strWg, string p_strUser, SageFcsClientRequestBuilder p_oSageFcsClientRequestBuilder, bool p_bByAction)
        {

            l_strCurrentWg = p_strWg;
            l_strUser = p_strUser;

            m_oSageFcsClientRequestBuilder = p_oSageFcsClientRequestBuilder;

            InitializeComponent();
            // Fields unlock in order: typing the former password enables the new one, which
            // enables the confirmation, which enables OK. Clearing a field never disables them
            // again.
            this.btOk.Enabled = false;
            this.btCancel.Enabled = true;
            this.tbNewPw.Enabled = false;
            this.tbFormerPw.BringToFront();
            this.tbNewPwConfirmation.Enabled = false;
            this.l_bByAction = p_bByAction;
            

        }

        /// <summary>
        /// Empty on purpose: btCancel has DialogResult.Cancel, so a click closes the dialog with
        /// Cancel without code here.
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs before the dialog closes with btOk's preset OK result; only this handler can keep
        /// it open. The server call happens only when both new-password entries are equal, and the
        /// value sent is the confirmation text.
        /// </summary>
        private void btOk_Click(object sender, EventArgs e)
        {
            // Ordinal, case-sensitive string comparison; two empty entries compare equal and go on
            // to the server call.
            if (tbNewPw.Text != tbNewPwConfirmation.Text)
            {
                m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, "The two fields of the new password are not identical", "Password change");
                // Both new-password entries are cleared but the former password is kept, and OK
                // stays enabled because clearing does not disable it.
                tbNewPw.Text = "";
                tbNewPw.Enabled = true;
                tbNewPwConfirmation.Text = "";
                this.Refresh();
                // btOk has DialogResult.OK, so without resetting it to None the mismatch path
                // would still close the dialog.
                this.DialogResult = DialogResult.None;
            }
            else
            {
                if (!l_bByAction)
                {
                    PasswordReq l_oPasswordReq = new PasswordReq();
                    // This placeholder object is replaced by the reply assigned below.
                    this.PasswordRepByRule = new PasswordRep();
                    l_oPasswordReq.old_password = this.tbFormerPw.Text;
                    l_oPasswordReq.new_password = this.tbNewPwConfirmation.Text;
                    l_oPasswordReq.workgroup = this.l_strCurrentWg;
                    l_oPasswordReq.user = this.l_strUser;

                    // The server address comes from Tools at each click, so the request goes to
                    // whatever address it returns at that moment.
                    PasswordRepByRule = m_oSageFcsClientRequestBuilder.PasswordUpdatingByRule(m_oTools.getSCASServer_URL(), l_oPasswordReq);

                    // An error number of 0 means success; any other value is treated as a failure.
                    if (PasswordRepByRule.error.number == 0)
                    {
                        m_oTools.ShowMessagebox(this, Tools.MsgBoxType.INFO, "The password change was successful; you can login with this new password", "Password change");
                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        // The server's description is shown as the message text, unchanged.
                        m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, PasswordRepByRule.error.description, "Password change");
                        // The error is shown first and the result is reset to None, so the dialog
                        // stays open and does not reach its OK result through this path.
                        this.DialogResult = DialogResult.None;
                    }
             
                }
                else
                {
                    PasswordReqByAction l_oPasswordReqByAction = new PasswordReqByAction();
                    PasswordByActionRep l_oPasswordByActionRep = new PasswordByActionRep();
                
                    // Like the other path, this sends the confirmation entry, which at this point
                    // equals tbNewPw's text.
                    l_oPasswordReqByAction.old_password = this.tbFormerPw.Text;
                    l_oPasswordReqByAction.new_password = this.tbNewPwConfirmation.Text;


                    try
                    {
                        // Success is signalled only by this call returning without an exception;
                        // no reply object is read.
                        m_oSageFcsClientRequestBuilder.PasswordUpdatingByAction(l_oPasswordReqByAction);
                        m_oTools.ShowMessagebox(this, Tools.MsgBoxType.INFO, "The password change was successful; you can login with this new password ", "Password change");
                        this.DialogResult = DialogResult.OK;

                    }
                    catch (Exception ee)
                    {
                        // Every exception type ends up here, and its Message is shown as the error
                        // text.
                        m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, ee.Message, "Password change");
                        this.DialogResult = DialogResult.None;
                    }
                }

            }
        }
        /// <summary>
        /// Any text change, including clearing, enables the next field.
        /// </summary>
        private void tbFormerPw_TextChanged(object sender, EventArgs e)
        {
            this.tbNewPw.Enabled = true;
        }
        private void tbNewPw_TextChanged(object sender, EventArgs e)
        {
            this.tbNewPwConfirmation.Enabled = true;
        }
        private void tbNewPwConfirmation_TextChanged(object sender, EventArgs e)
        {
            this.btOk.Enabled = true;
        }

        /// <summary>
        /// Layout and control texts are loaded from the form's resources; btOk and btCancel get
        /// preset dialog results, and setting CancelButton makes Escape act as Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SageFcsClientPasswordForm));
            this.lbNewPw = new System.Windows.Forms.Label();
            this.lbNewPwConfirmation = new System.Windows.Forms.Label();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.tbFormerPw = new System.Windows.Forms.TextBox();
            this.tbNewPw = new System.Windows.Forms.TextBox();
            this.tbNewPwConfirmation = new System.Windows.Forms.TextBox();
            this.lbFormerPw = new System.Windows.Forms.Label();
            this.panelTop = new System.Windows.Forms.Panel();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // lbNewPw
            // 
            resources.ApplyResources(this.lbNewPw, "lbNewPw");
            this.lbNewPw.Name = "lbNewPw";
            // 
            // lbNewPwConfirmation
            // 
            resources.ApplyResources(this.lbNewPwConfirmation, "lbNewPwConfirmation");
            this.lbNewPwConfirmation.Name = "lbNewPwConfirmation";
            // 
            // btOk
            // 
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.Name = "btOk";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.Name = "btCancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // tbFormerPw
            // 
            this.tbFormerPw.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbFormerPw, "tbFormerPw");
            this.tbFormerPw.Name = "tbFormerPw";
            this.tbFormerPw.TextChanged += new System.EventHandler(this.tbFormerPw_TextChanged);
            // 
            // tbNewPw
            // 
            this.tbNewPw.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbNewPw, "tbNewPw");
            this.tbNewPw.Name = "tbNewPw";
            this.tbNewPw.TextChanged += new System.EventHandler(this.tbNewPw_TextChanged);
            // 
            // tbNewPwConfirmation
            // 
            this.tbNewPwConfirmation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbNewPwConfirmation, "tbNewPwConfirmation");
            this.tbNewPwConfirmation.Name = "tbNewPwConfirmation";
            this.tbNewPwConfirmation.TextChanged += new System.EventHandler(this.tbNewPwConfirmation_TextChanged);
            // 
            // lbFormerPw
            // 
            resources.ApplyResources(this.lbFormerPw, "lbFormerPw");
            this.lbFormerPw.Name = "lbFormerPw";
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.panelTop.Controls.Add(this.pictureBoxLogo);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelTop.Name = "panelTop";
            // 
            // pictureBoxLogo
            // 
            resources.ApplyResources(this.pictureBoxLogo, "pictureBoxLogo");
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.TabStop = false;
            // 
            // SageFcsClientPasswordForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btCancel;
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.lbFormerPw);
            this.Controls.Add(this.tbNewPwConfirmation);
            this.Controls.Add(this.tbNewPw);
            this.Controls.Add(this.tbFormerPw);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.lbNewPwConfirmation);
            this.Controls.Add(this.lbNewPw);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MinimizeBox = false;
            this.Name = "SageFcsClientPasswordForm";
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Resources.ResourceManager resourceManager;
        private Label labFormerPassword;
        private Label lbNewPw;
        private Label lbNewPwConfirmation;
        private Button btOk;
        private Button btCancel;
        private Label lbFormerPw;
        /// <summary>
        /// Protected, so a derived form can read or change the three password fields.
        /// </summary>
        protected TextBox tbFormerPw;
        protected TextBox tbNewPw;
        protected TextBox tbNewPwConfirmation;
        private Panel panelTop;
        private PictureBox pictureBoxLogo;

    }




}
