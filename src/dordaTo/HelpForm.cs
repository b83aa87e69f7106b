/*
 * Shows a help file from the program folder in an embedded browser window. The window's size and
 * place are loaded from a config file when the form is built and saved when it is disposed. A
 * close by the user only hides the form, so one instance is reused until it is disposed.
 */
namespace dordaTo
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Windows.Forms;

    public partial class HelpForm : Form
    {
        private System.Windows.Forms.WebBrowser webBrowser;

        ConfigFile cfg_file;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public HelpForm(string help_filename)
        {
            bool init_success = false;
            try
            {
                this.InitializeComponent();
                this.Constructor(help_filename);
                init_success = true;
            }
            finally
            {
                // If building fails, the base Dispose runs directly and skips this class's
                // override, so no settings are saved for a half-built form; the exception still
                // propagates.
                if (!init_success) base.Dispose(true);
            }
        }

        /// <summary>
        /// The help files ship beside the executable. Each help file keeps its own window size and
        /// place in a config file named after it.
        /// </summary>
        private void Constructor(string help_filename)
        {
            cfg_file = new ConfigFile("HelpForm - " + System.IO.Path.GetFileNameWithoutExtension(help_filename));
            Config_Load();

            // Example: help_filename "manual.html" uses the config "HelpForm - manual" and loads
            // manual.html from the executable's folder.
            string help_path = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\" + help_filename;
            webBrowser.Navigate(help_path);
        }

        private void Destructor()
        {
            Config_Save();
            if (cfg_file != null)
            {
                cfg_file.Dispose();
            }
        }

        private void Config_Load()
        {
            cfg_file.ReadKeysForm(this);
        }

        //Save parameters to configfile and save to disk, no params needed
        private void Config_Save()
        {
            cfg_file.WriteKeysForm(this);
            cfg_file.SaveToFile();
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The finally makes sure the base form is released even if saving the settings
                // throws.
                try
                {
                    Destructor();

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally { base.Dispose(true); }
            }
            else
            {
                // The finalizer path touches no managed objects, so settings are not saved there.
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Sets window limits of 400x200 to 1000x1000, which WinForms also applies to any size
        /// loaded from the config, and wires up the closing handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            //
            // webBrowser
            //
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(884, 683);
            this.webBrowser.TabIndex = 0;
            //
            // HelpForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 683);
            this.Controls.Add(this.webBrowser);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.MaximumSize = new System.Drawing.Size(1000, 1000);
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "HelpForm";
            this.ShowIcon = false;
            this.Text = "dordaTo Help";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HelpForm_FormClosing);
            this.ResumeLayout(false);
        }

        private void HelpForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close by the user is cancelled and the form only hidden, so the same instance can be shown
            // again. Settings are saved on Dispose, not on close.
            if (e.CloseReason != CloseReason.UserClosing) return;
            e.Cancel = true;
            this.Hide();
        }
    }
}
