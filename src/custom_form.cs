/*
 * Builds a hidden, double-buffered form with a fixed font and size limits. Its layout stays
 * suspended until the caller adds controls and calls Custom_ResumeLayout. Custom_ClientSize_Set
 * turns a wanted client size into an outer size by adding the border and title-bar difference, and
 * can lock both size limits to that value.
 */
using System.Drawing;
using System.Windows.Forms;

public class Custom_Form : System.Windows.Forms.Form
{
	//Custom_Form constructor
	public Custom_Form(Size size_min, Size size_max)
	{
		try
		{
			Standard_Init(size_min, size_max);
		}
		catch
		{
			this.Dispose(); throw;
		}
	}

	//Standard init with name, size, icon and other appearance
	private void Standard_Init(Size size_min, Size size_max)
	{
		// This call is paired with ResumeLayout in Custom_ResumeLayout. Until that runs, layout of
		// added controls is deferred.
		this.SuspendLayout();

		this.AllowDrop = false;

		this.AutoScaleMode = AutoScaleMode.Font;
		this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);

		this.AutoSize = false;
		this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;

		this.ControlBox = true;

		this.DoubleBuffered = true;

		this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));

		this.MinimumSize = size_min;
		this.MaximumSize = size_max;
		this.Padding = new Padding(0);

		this.ShowIcon = false;

        //center the window on the screen:
        this.StartPosition = FormStartPosition.CenterScreen;

		this.Visible = false;
	}

	//resume layout
	public void Custom_ResumeLayout()
	{
		this.ResumeLayout(false);

	}

	public void Custom_ClientSize_Set(Size size, CF_SIZE_TYPE size_type)
	{
		Size size_original = this.Size;
		Size client_size = ClientSize;
		// Example: outer 816x639 and client 800x600 give a difference of 16x39. Requesting 640x480
		// with MAX_MIN_SIZE then fixes both limits at 656x519.
		int width_diff = size_original.Width - client_size.Width;
		int height_diff = size_original.Height - client_size.Height;
		if (size_type == CF_SIZE_TYPE.MAX_MIN_SIZE)
		{
			int height = size.Height + height_diff;
			int width = size.Width + width_diff;
			Size size_new = new Size(width, height);
			MinimumSize = size_new;
			// The maximum is read back from the stored minimum, so both limits hold the same
			// value.
			Size size_prev = MinimumSize;
			MaximumSize = size_prev;
		}
		// The client size is set after the limits so it lands inside them.
		ClientSize = size;
	}
}
