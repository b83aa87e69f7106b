/*
 * A fixed dialog that reads the stored user info once, fills the email and licence key labels from
 * it, and shows a red not-licensed status. InitializeComponent must run before Constructor, which
 * writes to the labels it creates. The Close button is both the accept and the cancel button and
 * returns DialogResult.OK, so Enter and Escape also close the dialog with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dordaTo
{
    // ################################################# //
    // ################### DEFINITION ################## //
    // ################################################# //

    /// <summary>
    /// Shows the licence details that UserInfo keeps (email and licence key) and the licence state
    /// of this copy. The program has no licence key format and no key check, so no copy is
    /// licensed: IsLicensed answers false whatever is stored, and the plain-text "licensed" flag in
    /// the user info config file passes nothing.
    /// </summary>
    public class LicenseManagerForm : Form
    {
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label email_caption_label;
        private System.Windows.Forms.Label email_label;
        private System.Windows.Forms.Label license_key_caption_label;
        private System.Windows.Forms.Label license_key_label;
        private System.Windows.Forms.Label status_label;
        private System.Windows.Forms.Button close_button;
        private System.ComponentModel.IContainer components = null;

        // ################################################# //
        // ################  FORM CONSTRUCTORS ############# //
        // ################################################# //
        public LicenseManagerForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the labels are null until it has run.
            Constructor();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is only ever set to null in this class, so the null-conditional call
                // keeps Dispose from throwing.
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Constructor()
        {
            UserInfoData user_info_data;
            // The using block disposes UserInfo as soon as the data is read; only the returned
            // UserInfoData is kept.
            using (UserInfo user_info = new UserInfo())
            {
                user_info_data = user_info.Get_All();
            }

            // An empty stored value shows as "(none)"; a null value passes the != "" test and is
            // assigned as it is.
            email_label.Text = (user_info_data.email != "") ? user_info_data.email : "(none)";
            license_key_label.Text = (user_info_data.license_key != "") ? user_info_data.license_key : "(none)";

            // The colour and text are set the same way whatever data was read above.
            status_label.ForeColor = Color.Red;
            status_label.Text = "This copy of dordaTo is not licensed";
        }

        /// <summary>
        /// Always false: there is no key check that a stored email, key or flag could pass.
        /// </summary>
        public bool IsLicensed()
        {
            return false;
        }

        // ################################################# //
        // ################## DESIGNER LAYOUT ############## //
        // ################################################# //
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.email_caption_label = new System.Windows.Forms.Label();
            this.email_label = new System.Windows.Forms.Label();
            this.license_key_caption_label = new System.Windows.Forms.Label();
            this.license_key_label = new System.Windows.Forms.Label();
            this.status_label = new System.Windows.Forms.Label();
            this.close_button = new System.Windows.Forms.Button();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.email_caption_label, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.email_label, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.license_key_caption_label, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.license_key_label, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.status_label, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.close_button, 1, 3);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 4;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(384, 141);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // email_caption_label
            // 
            this.email_caption_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.email_caption_label.Name = "email_caption_label";
            this.email_caption_label.Text = "Email";
            this.email_caption_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // email_label
            // 
            this.email_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.email_label.Name = "email_label";
            this.email_label.Text = "email_label";
            this.email_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // license_key_caption_label
            // 
            this.license_key_caption_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.license_key_caption_label.Name = "license_key_caption_label";
            this.license_key_caption_label.Text = "Licence key";
            this.license_key_caption_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // license_key_label
            // 
            this.license_key_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.license_key_label.Name = "license_key_label";
            this.license_key_label.Text = "license_key_label";
            this.license_key_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // status_label
            // 
            this.tableLayoutPanel.SetColumnSpan(this.status_label, 2);
            this.status_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.status_label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.status_label.Name = "status_label";
            this.status_label.Text = "status_label";
            this.status_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // close_button
            // 
            this.close_button.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.close_button.Dock = System.Windows.Forms.DockStyle.Right;
            this.close_button.Name = "close_button";
            this.close_button.Size = new System.Drawing.Size(90, 26);
            this.close_button.TabIndex = 0;
            this.close_button.Text = "Close";
            this.close_button.UseVisualStyleBackColor = true;
            // 
            // LicenseManagerForm
            // 
            this.AcceptButton = this.close_button;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.close_button;
            this.ClientSize = new System.Drawing.Size(384, 141);
            this.Controls.Add(this.tableLayoutPanel);
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseManagerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "dordaTo Licence";
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
