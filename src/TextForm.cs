/*
 * Shows read-only text in a top-most window whose height is fitted to the text and whose location
 * is kept in a config file named after the window. Both constructors reduce their input to one
 * string and call TextForm_Init, which loads the saved location, builds the form, then applies
 * autoscaling and double buffering. A user close only hides the window. dispose saves the window
 * keys and releases the controls, so one instance can be shown and hidden many times and is
 * disposed once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal class TextForm : IDisposable
{
	private ConfigFile cfg_file;

	private Utils utils;

	private string name;

	private string text;

	private int form_width_required;

	private Font font;

	private Point cfg_form_location;

	private float autoscale_factor;

	private Form form;

	private TextBox TextBox;

	private Label dummy_label;

	private void TextForm_Init(string _name, string _text, Font _font, int _form_width_required)
	{
		name = _name;
		char[] trimChars = new char[2] { '\r', '\n' };
		// Trailing CR and LF characters are removed, so "a\r\nb\r\n" becomes "a\r\nb".
		text = _text.TrimEnd(trimChars);
		form_width_required = _form_width_required;
		font = _font;
		utils = new Utils();
		autoscale_factor = new UserInfo().Get_AutoScale_Factor();
		cfg_file = new ConfigFile(name);
		// Config_Load must run before Gui_Create, which places the form at cfg_form_location.
		Config_Load();
		Gui_Create();
		utils.AutoScale_Form(form);
		utils.Control_DoubleBuffering_Enable(form);
		utils.Control_DoubleBuffering_Enable(TextBox);
	}

	private void Gui_Create()
	{
		form = new Form();
		TextBox = new TextBox();
		form.Controls.Add(TextBox);
		TextBox.Dock = DockStyle.Fill;
		TextBox.Name = "TextBox";
		TextBox.ReadOnly = true;
		TextBox.ShortcutsEnabled = false;
		TextBox.TabIndex = 0;
		TextBox.Text = text;
		TextBox.Multiline = true;
		TextBox.TabStop = false;
		TextBox.MouseUp += OnMouseActivity;
		TextBox.MouseDown += OnMouseActivity;
		TextBox.MouseMove += OnMouseActivity;
		TextBox.MouseClick += OnMouseActivity;
		TextBox.MouseDoubleClick += OnMouseActivity;
		if (font != null)
		{
			TextBox.Font = font;
		}
		// An empty label that OnMouseActivity gives focus to, so the text box does not keep focus
		// or a selection.
		dummy_label = new Label();
		dummy_label.Text = "";
		form.Controls.Add(dummy_label);
		form.StartPosition = FormStartPosition.Manual;
		form.Location = cfg_form_location;
		// The saved location is applied first so the Utils check can correct it.
		utils.Form_EnsureLocationIsOnScreen(form);
		form.Size = new Size(form_width_required, 300);
		form.AutoScaleDimensions = new SizeF(7f, 14f);
		form.AutoScaleMode = AutoScaleMode.Font;
		form.AutoSize = false;
		form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		form.BackgroundImageLayout = ImageLayout.None;
		form.CausesValidation = false;
		form.Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		form.MaximizeBox = false;
		form.MaximumSize = new Size(1500, 1500);
		form.MinimizeBox = false;
		form.MinimumSize = new Size(50, 50);
		form.Name = "TestForm";
		form.Text = name;
		form.RightToLeft = RightToLeft.No;
		form.ShowIcon = false;
		form.SizeGripStyle = SizeGripStyle.Hide;
		form.TopMost = true;
		form.FormClosing += Form_Closing;
		// Runs last, once the text and font are set, because the fitted height is measured from
		// them.
		Form_AutoSize();
	}

	private void Form_AutoSize()
	{
		int width = TextBox.DisplayRectangle.Width;
		// The measured text height times 0.95, plus 4 pixels. The cast truncates toward zero: a
		// measured 100 gives -95, so the height is 4 + 95 = 99.
		int height = 4 - (int)((float)utils.String_CalcTextBoxHeightOccupied(width, TextBox.Text, TextBox.Font) * -0.949999988079071);
		// The gap between the form and text box heights is the frame and title area. It is added
		// so the text area itself gets the computed height.
		int height2 = form.Height - TextBox.Height;
		form.Size = new Size(form_width_required, height + height2);
	}

	private void Config_Load()
	{
		// Falls back to the point (0, 0) when no location is read.
		cfg_form_location = cfg_file.ReadKeysFormLocation(new Point(0, 0));
	}

	private void Config_Save()
	{
		cfg_file.WriteKeysForm(form);
		cfg_file.SaveToFile();
	}

	private void OnMouseActivity(object sender, MouseEventArgs e)
	{
		// Any mouse action clears the selection and moves focus away, so the text never stays
		// selected.
		TextBox.SelectionLength = 0;
		dummy_label.Focus();
	}

	private void Form_Closing(object sender, FormClosingEventArgs e)
	{
		// A close by the user only hides the form. It is released in dispose, so Gui_Show can show
		// it again.
		if (e.CloseReason != CloseReason.UserClosing) return;
		e.Cancel = true;
		form.Hide();
	}

	public TextForm(string _name, string[] _text_lines, Font _font, int _form_width_required)
	{
		string text = "";
		int num = 0;
		// Each line gets a CRLF unless it already ends with one. For example, {"a", "b\r\n"} joins
		// to "a\r\nb\r\n" before TextForm_Init trims the end.
		if (0 < _text_lines.Length)
		{
			do
			{
				string line = _text_lines[num];
				text += line;
				if (!line.EndsWith("\r\n"))
				{
					text += "\r\n";
				}
				num++;
			}
			while (num < _text_lines.Length);
		}
		TextForm_Init(_name, text, _font, _form_width_required);
	}

	public TextForm(string _name, string _text, Font _font, int _form_width_required)
	{
		TextForm_Init(_name, _text, _font, _form_width_required);
	}

	private void dispose()
	{
		// The window keys are written while the form still exists, so this call must come before
		// form?.Dispose().
		Config_Save();
		cfg_file?.Dispose();
		utils?.Dispose();
		TextBox?.Dispose();
		dummy_label?.Dispose();
		form?.Dispose();
	}

	public void Gui_Show()
	{
		if (!form.Visible)
		{
			form.Show();
		}
	}

	public void Gui_Hide()
	{
		if (this != null && form.Visible == true)
		{
			form.Close();
		}
	}

	public void Form_WindowState_Set(FormWindowState new_state)
	{
		if (form != null)
		{
			// Going through Minimized first makes the next assignment a real change of state, even
			// when the form already has new_state.
			form.WindowState = FormWindowState.Minimized;
			form.WindowState = new_state;
			form.BringToFront();
		}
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
