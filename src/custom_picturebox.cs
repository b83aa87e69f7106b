using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class Custom_PictureBox : System.Windows.Forms.PictureBox 
{
	//Custom_PictureBox constructor
	public Custom_PictureBox(string resx_name, string image_name, TableLayoutPanel parent_tlp, int tlp_row, int tlp_col, int tlp_row_span, int tlp_col_span, Size target_size)
	{
		images = new List<Image>();
		try
		{
			this.SuspendLayout();

			//get tlp dimensions
			Size size_section = Utils_TLP.Custom_Size_GetSection(parent_tlp, tlp_row, tlp_col, tlp_row_span, tlp_col_span);

			//get margin from target size
			int width_diff = Math.Max(0, size_section.Width - target_size.Width);
			int height_diff = Math.Max(0, size_section.Height - target_size.Height);
			int margin = Math.Min(width_diff, height_diff) / 2;

			//set image size
			image_size = target_size;

			//add picturebox to parent container
			Add_To_TLP(parent_tlp, tlp_row, tlp_col, tlp_row_span, tlp_col_span);

			//make the picture box display images from resx
			Standard_Init(resx_name, image_name);

			//generate margin
			this.Margin = new Padding(margin);

			this.ResumeLayout();
		}
		catch
		{
			this.Dispose(); throw;
		}
	}

	//Custom_PictureBox constructor
	public Custom_PictureBox(string resx_name, string image_name, TableLayoutPanel parent_tlp, int tlp_row, int tlp_col, int tlp_row_span, int tlp_col_span, int margin)
	{
		images = new List<Image>();
		try
		{
			this.SuspendLayout();

			//get tlp dimensions
			Size size_section = Utils_TLP.Custom_Size_GetSection(parent_tlp, tlp_row, tlp_col, tlp_row_span, tlp_col_span);

			//get image size from tlp dimensions
			int height = size_section.Height - (margin * 2);
			int width = size_section.Width - (margin * 2);
			Size size_new = new Size(width, height);

			//set image size
			image_size = size_new;

			//add picturebox to parent container
			Add_To_TLP(parent_tlp, tlp_row, tlp_col, tlp_row_span, tlp_col_span);

			//make the picture box display images from resx
			Standard_Init(resx_name, image_name);

			//generate margin
			this.Margin = new Padding(margin);

			this.ResumeLayout();
		}
		catch
		{
			this.Dispose(); throw;
		}
	}

	//Custom_PictureBox constructor
	public Custom_PictureBox(string resx_name, string image_name, Object parent_canvas, Point location, Size size)
	{
		images = new List<Image>();
		try
		{
			this.SuspendLayout();

			//set location
			this.Location = location;

			//set size
			int height = size.Height + 1;
			int width = size.Width + 1;
			Size size_new = new Size(width, height);
			this.Size = size_new;

			//set image size
			image_size = size;

			//add to parent canvas
			if (parent_canvas != null)
			{
				(parent_canvas as Control).Controls.Add(this);
			}

			//make the picture box display the image:
			Standard_Init(resx_name, image_name);

			//dock style
			this.Dock = DockStyle.None;
			this.SizeMode = PictureBoxSizeMode.CenterImage;

			this.ResumeLayout();
		}
		catch
		{
			this.Dispose(); throw;
		}
	}

	//add to TLP
	private void Add_To_TLP(TableLayoutPanel tlp, int row, int col, int row_span, int col_span)
	{
		if (tlp != null)
		{
			tlp.Controls.Add(this, col, row);
			tlp.SetRowSpan(this, row_span);
			tlp.SetColumnSpan(this, col_span);
		}
	}

	//standard init, common to all constructors
	private void Standard_Init(string resx_name, string image_name)
	{
		Image image;
		if ((resx_name != null) && (image_name != null))
		{
			// Loads at image_size, so image_size must be set before this call. With either name
			// null, no image is shown and the list stays empty.
			image = Utils_Graphics.Image_LoadFromResx(resx_name, image_name, image_size);
			this.Image = image;
			images.Add(image);
		}

		this.Dock = System.Windows.Forms.DockStyle.Fill;

		this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));

		this.Padding = new Padding(0, 0, 0, 0);
		this.Margin = new Padding(1, 1, 1, 1);
		this.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
	}

	//add image to picturebox from a resx resource
	public void Image_Add(string resx_name, string image_name)
	{
		if ((resx_name != null) && (image_name != null))
		{
			// Only appends to the list; the shown image changes only through Image_Select.
			Image image = Utils_Graphics.Image_LoadFromResx(resx_name, image_name, image_size);
			images.Add(image);
		}
		GC.KeepAlive(this);
	}

	//select image in direct picturebox image list
	public void Image_Select(int image_idx)
	{
		// An index at or past Count keeps the current image; a negative index throws.
		if (images.Count > image_idx)
		{
			this.Image = images[image_idx];
		}
		GC.KeepAlive(this);
	}

	//size of the image
	private Size image_size;

	//image list
	private List<Image> images;
}
