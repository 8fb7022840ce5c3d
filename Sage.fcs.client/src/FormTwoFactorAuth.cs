// Written from its caller (SageFcsClientLoginForm.ShowTwoFactorAuthBox): asks for the one-time code of the
// signed-in session and has the server verify it; the dialog ends with OK only for a valid code.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.fcs.client
{
    /// <summary>
    /// Dialog for the one-time code. btOk carries DialogResult.OK, so a click closes the dialog
    /// with OK unless btOk_Click sets DialogResult back to None.
    /// </summary>
    class FormTwoFactorAuth : Form
    {
        private SageFcsClientRequestBuilder m_oSageFcsClientRequestBuilder;
        private Tools m_oTools = new Tools();

        /// <summary>
        /// Only the product name, user and workgroup reach the title. A null product name becomes
        /// "", which gives a title like " - alice (WG1)".
        /// </summary>
        public FormTwoFactorAuth(string p_strUser, string p_strWorkgroup, string p_strWebsession, string p_strTwofactorauthlevel, string p_strProductName, string p_strComponentName, SageFcsClientRequestBuilder p_oSageFcsClientRequestBuilder)
        {
            m_oSageFcsClientRequestBuilder = p_oSageFcsClientRequestBuilder;
            InitializeComponent();
            this.Text = (p_strProductName ?? "") + " - " + p_strUser + " (" + p_strWorkgroup + ")";
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            try
            {
                // The code counts as accepted only when the server's valid field is exactly "1".
                // Returning here keeps the OK result set by the button.
                if (m_oSageFcsClientRequestBuilder.VerifCode(new VerifCodeReq { code = tbCode.Text }).valid == "1")
                    return;
                m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, LoginForm.Resource.MSG_BAD_TWOFACTORCODE, "Connection");
            }
            catch (Exception ex)
            {
                m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, ex.Message, "Connection");
            }
            // A refused code or a failed call clears the box and sets DialogResult to None, so the
            // dialog stays open for another try.
            tbCode.Text = "";
            this.DialogResult = DialogResult.None;
        }

        private void InitializeComponent()
        {
            this.lbCode = new System.Windows.Forms.Label();
            this.tbCode = new System.Windows.Forms.TextBox();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbCode
            // 
            this.lbCode.Location = new System.Drawing.Point(12, 15);
            this.lbCode.Size = new System.Drawing.Size(90, 20);
            this.lbCode.Text = "Code";
            // 
            // tbCode
            // 
            this.tbCode.Location = new System.Drawing.Point(110, 12);
            this.tbCode.Size = new System.Drawing.Size(150, 20);
            // 
            // btOk
            // 
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(104, 50);
            this.btOk.Size = new System.Drawing.Size(75, 25);
            this.btOk.Text = "OK";
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(185, 50);
            this.btCancel.Size = new System.Drawing.Size(75, 25);
            this.btCancel.Text = "Cancel";
            // 
            // FormTwoFactorAuth
            // 
            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(275, 87);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lbCode, this.tbCode, this.btOk, this.btCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormTwoFactorAuth";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label lbCode;
        private TextBox tbCode;
        private Button btOk;
        private Button btCancel;
    }
}
