// Written from its callers (SageFcsClientLoginForm, SageFcsClientRequestBuilder.LicenseCreateForm): asks for the
// customer and key of a product's licence and has the server create it; LicenseError tells that it was refused.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.fcs.client
{
    /// <summary>
    /// Dialog that asks for the customer and key of a product's licence. The OK button's
    /// DialogResult closes it, because btOk_Click never resets that result.
    /// </summary>
    class SageFcsClientLicenseCreateForm : Form
    {
        private SageFcsClientRequestBuilder m_oSageFcsClientRequestBuilder;
        private Tools m_oTools = new Tools();

        /// <summary>
        /// Set only by a failed LicenseCreate and never cleared, so each instance serves one
        /// attempt. A caller tells success from refusal by reading this after ShowDialog.
        /// </summary>
        public bool LicenseError { get; private set; }

        public SageFcsClientLicenseCreateForm(SageFcsClientRequestBuilder p_oSageFcsClientRequestBuilder, string p_strProduct)
        {
            m_oSageFcsClientRequestBuilder = p_oSageFcsClientRequestBuilder;
            InitializeComponent();
            // The product box starts with the caller's value, but the request takes whatever the
            // box holds when OK is clicked.
            tbProduct.Text = p_strProduct;
        }

        /// <summary>
        /// LicenseCreate shows the refusal itself; the dialog still closes with OK and LicenseError set.
        /// </summary>
        private void btOk_Click(object sender, EventArgs e)
        {
            LicenseCreateReq l_oReq = new LicenseCreateReq { product = tbProduct.Text, customer = tbCustomer.Text, key = tbKey.Text };
            try
            {
                // The SCPS address is read from this form's own Tools, made when the form was
                // created.
                m_oSageFcsClientRequestBuilder.LicenseCreate(m_oTools.getSCPSServer_URL(), l_oReq);
            }
            catch (Exception)
            {
                // The exception is swallowed here.
                LicenseError = true;
            }
        }

        private void InitializeComponent()
        {
            this.lbProduct = new System.Windows.Forms.Label();
            this.lbCustomer = new System.Windows.Forms.Label();
            this.lbKey = new System.Windows.Forms.Label();
            this.tbProduct = new System.Windows.Forms.TextBox();
            this.tbCustomer = new System.Windows.Forms.TextBox();
            this.tbKey = new System.Windows.Forms.TextBox();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labels and text boxes
            // 
            this.lbProduct.Location = new System.Drawing.Point(12, 15);
            this.lbProduct.Size = new System.Drawing.Size(90, 20);
            this.lbProduct.Text = "Product";
            this.lbCustomer.Location = new System.Drawing.Point(12, 45);
            this.lbCustomer.Size = new System.Drawing.Size(90, 20);
            this.lbCustomer.Text = "Customer";
            this.lbKey.Location = new System.Drawing.Point(12, 75);
            this.lbKey.Size = new System.Drawing.Size(90, 20);
            this.lbKey.Text = "License key";
            this.tbProduct.Location = new System.Drawing.Point(110, 12);
            this.tbProduct.Size = new System.Drawing.Size(250, 20);
            this.tbCustomer.Location = new System.Drawing.Point(110, 42);
            this.tbCustomer.Size = new System.Drawing.Size(250, 20);
            this.tbKey.Location = new System.Drawing.Point(110, 72);
            this.tbKey.Size = new System.Drawing.Size(250, 20);
            // 
            // btOk
            // 
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(204, 110);
            this.btOk.Size = new System.Drawing.Size(75, 25);
            this.btOk.Text = "OK";
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(285, 110);
            this.btCancel.Size = new System.Drawing.Size(75, 25);
            this.btCancel.Text = "Cancel";
            // 
            // SageFcsClientLicenseCreateForm
            // 
            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(375, 147);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lbProduct, this.lbCustomer, this.lbKey, this.tbProduct, this.tbCustomer, this.tbKey, this.btOk, this.btCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SageFcsClientLicenseCreateForm";
            this.Text = "License";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label lbProduct;
        private Label lbCustomer;
        private Label lbKey;
        private TextBox tbProduct;
        private TextBox tbCustomer;
        private TextBox tbKey;
        private Button btOk;
        private Button btCancel;
    }
}
