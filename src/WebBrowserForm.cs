/*
 * Opens a resizable window holding a docked web browser control that shows a local MHT or PDF
 * file. The constructor builds the form, loads its saved window keys from a config file named
 * after the caller's name, and shows the form. dispose writes those keys back before it releases
 * the controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class WebBrowserForm : IDisposable
{
	private ConfigFile cfg_file;

	private Utils utils;

	private IContainer components;

	private WebBrowser webBrowser;

	public Form form;

	private void Gui_Create()
	{
		form = new Form();
		components = new Container();
		webBrowser = new WebBrowser();
		// Layout is suspended while the browser is set up and then applied once at the end.
		form.SuspendLayout();
		webBrowser.Dock = DockStyle.Fill;
		webBrowser.Location = new Point(0, 0);
		webBrowser.MinimumSize = new Size(20, 20);
		webBrowser.Name = "webBrowser";
		webBrowser.Size = new Size(584, 562);
		webBrowser.TabIndex = 0;
		form.AutoScaleDimensions = new SizeF(96f, 96f);
		form.AutoScaleMode = AutoScaleMode.Font;
		form.ClientSize = new Size(584, 562);
		form.Controls.Add(webBrowser);
		form.MinimumSize = new Size(600, 600);
		form.ShowIcon = false;
		form.ResumeLayout(performLayout: false);
		form.PerformLayout();
	}

	private void Config_Load()
	{
		cfg_file.ReadKeysForm(form);
	}

	private void Config_Save()
	{
		cfg_file.WriteKeysForm(form);
		cfg_file.SaveToFile();
	}

	public WebBrowserForm(string _name)
	{
		utils = new Utils();
		Gui_Create();
		// The form must exist before Config_Load reads the saved keys into it; a _name of "help"
		// uses the config name "cfghelp".
		cfg_file = new ConfigFile("cfg" + _name);
		Config_Load();
		form.Show();
	}

	private void dispose()
	{
		// The keys are saved before the form is disposed, while its size and position can still be
		// read.
		Config_Save();
		cfg_file?.Dispose();
		utils?.Dispose();
		webBrowser?.Dispose();
		form?.Dispose();
		components?.Dispose();
	}

	public void Display_File_mht(string path_and_filename)
	{
		WebBrowser webBrowser = this.webBrowser;
		string urlString = "mhtml:file://" + path_and_filename;
		webBrowser.Navigate(urlString);
	}

	public void Display_File_pdf(string path_and_filename)
	{
		// The path is passed to the browser as given, with no scheme added.
		webBrowser.Navigate(path_and_filename);
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			dispose();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
