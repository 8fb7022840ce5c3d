using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Sage.fcs.client
{
    partial class SageFcsClientLoginForm
    {
        private Panel panelUI;
        private Label labelClient;
        private TextBox textBoxCustomer;
        private Label labelSerialNumber;
        private TextBox textBoxSerNum;
        private Panel panelLogin;
        private ComboBox cbWorgroup;
        private Panel panelUser;
        private Panel panelUserTop;
        private Label labelUser;
        private TextBox txtUser;
        private Panel panelPassword;
        private Panel panelPasswordTop;
        private Label labelPassword;
        private TextBox txtPassword;
        private Label labelWelcome;
        private Panel panelWorkgroup;

        private System.ComponentModel.IContainer components = null;

        private Panel panelButtons;
        private Button buttonOK;
        private Button buttonCancel;

        private ToolTip toolTipRadioButtonAdministration;
        private ToolTip toolTipRadioButtonDatabases;
        private Label labelProductName;
        private ComboBox cbSite;
        private Label labelWorkGroup;
        private Label labelVersion;
        private Label labelComponentName;
        private Panel panelTop;
        private Panel panelTopSeparatorLine;
        private Panel panelBottomLine;
        private Panel panelComboboxWorkgroup;
        private Panel panelComboboxSite;
        private Label labelSignIn;
        private Panel panelClientBottom;
        private Panel panelSerNumBottom;
        private PictureBox pictureBoxLogo;
        private Label label3;
        private Label label2;
        private Label label1;
        private Label labelCopyright;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SageFcsClientLoginForm));
            this.panelUI = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelLogin = new System.Windows.Forms.Panel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panelBottomLine = new System.Windows.Forms.Panel();
            this.panelWorkgroup = new System.Windows.Forms.Panel();
            this.panelPassword = new System.Windows.Forms.Panel();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.panelPasswordTop = new System.Windows.Forms.Panel();
            this.panelUser = new System.Windows.Forms.Panel();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.labelUser = new System.Windows.Forms.Label();
            this.panelUserTop = new System.Windows.Forms.Panel();
            this.panelComboboxWorkgroup = new System.Windows.Forms.Panel();
            this.cbWorgroup = new System.Windows.Forms.ComboBox();
            this.labelWorkGroup = new System.Windows.Forms.Label();
            this.panelComboboxSite = new System.Windows.Forms.Panel();
            this.cbSite = new System.Windows.Forms.ComboBox();
            this.labelWelcome = new System.Windows.Forms.Label();
            this.labelSignIn = new System.Windows.Forms.Label();
            this.panelTopSeparatorLine = new System.Windows.Forms.Panel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.labelComponentName = new System.Windows.Forms.Label();
            this.labelProductName = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.panelSerNumBottom = new System.Windows.Forms.Panel();
            this.textBoxSerNum = new System.Windows.Forms.TextBox();
            this.labelSerialNumber = new System.Windows.Forms.Label();
            this.panelClientBottom = new System.Windows.Forms.Panel();
            this.textBoxCustomer = new System.Windows.Forms.TextBox();
            this.labelClient = new System.Windows.Forms.Label();
            this.toolTipRadioButtonAdministration = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipRadioButtonDatabases = new System.Windows.Forms.ToolTip(this.components);
            this.panelUI.SuspendLayout();
            this.panelLogin.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.panelWorkgroup.SuspendLayout();
            this.panelPassword.SuspendLayout();
            this.panelUser.SuspendLayout();
            this.panelComboboxWorkgroup.SuspendLayout();
            this.panelComboboxSite.SuspendLayout();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // panelUI
            // 
            resources.ApplyResources(this.panelUI, "panelUI");
            this.panelUI.BackColor = System.Drawing.Color.Transparent;
            this.panelUI.Controls.Add(this.label3);
            this.panelUI.Controls.Add(this.label2);
            this.panelUI.Controls.Add(this.label1);
            this.panelUI.Controls.Add(this.panelLogin);
            this.panelUI.Controls.Add(this.labelSignIn);
            this.panelUI.Controls.Add(this.panelTopSeparatorLine);
            this.panelUI.Controls.Add(this.panelTop);
            this.panelUI.Controls.Add(this.buttonCancel);
            this.panelUI.Controls.Add(this.labelVersion);
            this.panelUI.Controls.Add(this.labelCopyright);
            this.panelUI.Name = "panelUI";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panelLogin
            // 
            resources.ApplyResources(this.panelLogin, "panelLogin");
            this.panelLogin.Controls.Add(this.panelButtons);
            this.panelLogin.Controls.Add(this.panelBottomLine);
            this.panelLogin.Controls.Add(this.panelWorkgroup);
            this.panelLogin.Controls.Add(this.labelWorkGroup);
            this.panelLogin.Controls.Add(this.panelComboboxSite);
            this.panelLogin.Controls.Add(this.labelWelcome);
            this.panelLogin.Name = "panelLogin";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOK);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // buttonOK
            // 
            this.buttonOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(170)))), ((int)(((byte)(66)))));
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.FlatAppearance.BorderSize = 0;
            this.buttonOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.buttonOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LimeGreen;
            this.buttonOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.buttonOK.ForeColor = System.Drawing.Color.White;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = false;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            this.buttonOK.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
            this.buttonOK.MouseLeave += new System.EventHandler(this.buttonCancel_MouseLeave);
            // 
            // panelBottomLine
            // 
            this.panelBottomLine.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelBottomLine, "panelBottomLine");
            this.panelBottomLine.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelBottomLine.Name = "panelBottomLine";
            // 
            // panelWorkgroup
            // 
            resources.ApplyResources(this.panelWorkgroup, "panelWorkgroup");
            this.panelWorkgroup.BackColor = System.Drawing.Color.Transparent;
            this.panelWorkgroup.Controls.Add(this.panelPassword);
            this.panelWorkgroup.Controls.Add(this.panelUser);
            this.panelWorkgroup.Controls.Add(this.panelComboboxWorkgroup);
            this.panelWorkgroup.Name = "panelWorkgroup";
            // 
            // panelPassword
            // 
            resources.ApplyResources(this.panelPassword, "panelPassword");
            this.panelPassword.Controls.Add(this.txtPassword);
            this.panelPassword.Controls.Add(this.labelPassword);
            this.panelPassword.Controls.Add(this.panelPasswordTop);
            this.panelPassword.Name = "panelPassword";
            // 
            // txtPassword
            // 
            this.txtPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.BackColor = System.Drawing.Color.Transparent;
            this.labelPassword.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelPassword.Name = "labelPassword";
            // 
            // panelPasswordTop
            // 
            this.panelPasswordTop.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelPasswordTop, "panelPasswordTop");
            this.panelPasswordTop.Name = "panelPasswordTop";
            // 
            // panelUser
            // 
            resources.ApplyResources(this.panelUser, "panelUser");
            this.panelUser.Controls.Add(this.txtUser);
            this.panelUser.Controls.Add(this.labelUser);
            this.panelUser.Controls.Add(this.panelUserTop);
            this.panelUser.Name = "panelUser";
            // 
            // txtUser
            // 
            this.txtUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtUser, "txtUser");
            this.txtUser.Name = "txtUser";
            this.txtUser.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            // 
            // labelUser
            // 
            resources.ApplyResources(this.labelUser, "labelUser");
            this.labelUser.BackColor = System.Drawing.Color.Transparent;
            this.labelUser.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelUser.Name = "labelUser";
            // 
            // panelUserTop
            // 
            this.panelUserTop.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelUserTop, "panelUserTop");
            this.panelUserTop.Name = "panelUserTop";
            // 
            // panelComboboxWorkgroup
            // 
            resources.ApplyResources(this.panelComboboxWorkgroup, "panelComboboxWorkgroup");
            this.panelComboboxWorkgroup.BackColor = System.Drawing.Color.Transparent;
            this.panelComboboxWorkgroup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelComboboxWorkgroup.Controls.Add(this.cbWorgroup);
            this.panelComboboxWorkgroup.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelComboboxWorkgroup.Name = "panelComboboxWorkgroup";
            // 
            // cbWorgroup
            // 
            resources.ApplyResources(this.cbWorgroup, "cbWorgroup");
            this.cbWorgroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWorgroup.Name = "cbWorgroup";
            this.cbWorgroup.Sorted = true;
            this.cbWorgroup.SelectedIndexChanged += new System.EventHandler(this.cbWorgroup_SelectedIndexChanged);
            // 
            // labelWorkGroup
            // 
            this.labelWorkGroup.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelWorkGroup, "labelWorkGroup");
            this.labelWorkGroup.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelWorkGroup.Name = "labelWorkGroup";
            // 
            // panelComboboxSite
            // 
            resources.ApplyResources(this.panelComboboxSite, "panelComboboxSite");
            this.panelComboboxSite.BackColor = System.Drawing.Color.Transparent;
            this.panelComboboxSite.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelComboboxSite.Controls.Add(this.cbSite);
            this.panelComboboxSite.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelComboboxSite.Name = "panelComboboxSite";
            // 
            // cbSite
            // 
            resources.ApplyResources(this.cbSite, "cbSite");
            this.cbSite.FormattingEnabled = true;
            this.cbSite.Name = "cbSite";
            // 
            // labelWelcome
            // 
            this.labelWelcome.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelWelcome, "labelWelcome");
            this.labelWelcome.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelWelcome.Name = "labelWelcome";
            // 
            // labelSignIn
            // 
            resources.ApplyResources(this.labelSignIn, "labelSignIn");
            this.labelSignIn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelSignIn.Name = "labelSignIn";
            // 
            // panelTopSeparatorLine
            // 
            this.panelTopSeparatorLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(206)))), ((int)(((byte)(206)))));
            resources.ApplyResources(this.panelTopSeparatorLine, "panelTopSeparatorLine");
            this.panelTopSeparatorLine.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelTopSeparatorLine.Name = "panelTopSeparatorLine";
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.panelTop.Controls.Add(this.pictureBoxLogo);
            this.panelTop.Controls.Add(this.labelComponentName);
            this.panelTop.Controls.Add(this.labelProductName);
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
            // labelComponentName
            // 
            this.labelComponentName.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelComponentName, "labelComponentName");
            this.labelComponentName.ForeColor = System.Drawing.Color.DimGray;
            this.labelComponentName.Name = "labelComponentName";
            // 
            // labelProductName
            // 
            this.labelProductName.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelProductName, "labelProductName");
            this.labelProductName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(99)))), ((int)(((byte)(179)))), ((int)(((byte)(46)))));
            this.labelProductName.Name = "labelProductName";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatAppearance.BorderSize = 0;
            this.buttonCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.ForeColor = System.Drawing.Color.Transparent;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabStop = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelVersion
            // 
            resources.ApplyResources(this.labelVersion, "labelVersion");
            this.labelVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelVersion.Name = "labelVersion";
            // 
            // labelCopyright
            // 
            resources.ApplyResources(this.labelCopyright, "labelCopyright");
            this.labelCopyright.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelCopyright.Name = "labelCopyright";
            // 
            // panelSerNumBottom
            // 
            this.panelSerNumBottom.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelSerNumBottom, "panelSerNumBottom");
            this.panelSerNumBottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelSerNumBottom.Name = "panelSerNumBottom";
            // 
            // textBoxSerNum
            // 
            this.textBoxSerNum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxSerNum, "textBoxSerNum");
            this.textBoxSerNum.Name = "textBoxSerNum";
            // 
            // labelSerialNumber
            // 
            this.labelSerialNumber.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelSerialNumber, "labelSerialNumber");
            this.labelSerialNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelSerialNumber.Name = "labelSerialNumber";
            // 
            // panelClientBottom
            // 
            this.panelClientBottom.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelClientBottom, "panelClientBottom");
            this.panelClientBottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelClientBottom.Name = "panelClientBottom";
            // 
            // textBoxCustomer
            // 
            this.textBoxCustomer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxCustomer, "textBoxCustomer");
            this.textBoxCustomer.Name = "textBoxCustomer";
            // 
            // labelClient
            // 
            this.labelClient.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelClient, "labelClient");
            this.labelClient.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelClient.Name = "labelClient";
            // 
            // SageFcsClientLoginForm
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelUI);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "SageFcsClientLoginForm";
            this.Load += new System.EventHandler(this.SageFcsClientLoginForm_Load);
            this.panelUI.ResumeLayout(false);
            this.panelUI.PerformLayout();
            this.panelLogin.ResumeLayout(false);
            this.panelLogin.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.panelWorkgroup.ResumeLayout(false);
            this.panelWorkgroup.PerformLayout();
            this.panelPassword.ResumeLayout(false);
            this.panelPassword.PerformLayout();
            this.panelUser.ResumeLayout(false);
            this.panelUser.PerformLayout();
            this.panelComboboxWorkgroup.ResumeLayout(false);
            this.panelComboboxSite.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
namespace Sage.fcs.client
{
    #region Internal class
    internal class Main
    {
    }
    #endregion Internal class

    
}
