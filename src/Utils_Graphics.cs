using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Linq;


public partial class Utils_Graphics
{
  /// <summary>
  /// A null or empty image_name clears the box. Extensions are stripped from both names, so
  /// "Logo.png" in "Images.resx" is looked up as "Logo" in "Images".
  /// </summary>
  public static void PictureBox_LoadFromResx(
      string resx_name, 
      string image_name, 
      PictureBox picture_box, 
      UG_RESIZE_TO_FIT_CONTAINER resize)
      {
      if (image_name != null && image_name.Length > 0) 
      {     
      resx_name  = System.IO.Path.GetFileNameWithoutExtension(resx_name);

      image_name = System.IO.Path.GetFileNameWithoutExtension(image_name);

      Image image;
            
            
            
            image = (Image)Resource_GetObject(resx_name, image_name);

      // The message does not stop the load. A null image passes through Image_Resize unchanged, so
      // the box ends up empty.
      if (image == null)
      {         
      string 
       caption  = "Unexpected Error",
        btn_txt = "\r\n from \r\n",
       message  = ".resx";

      MessageBox.Show(
      string.Concat(
      "Trying to load\r\n", 
       image_name, 
       btn_txt, 
       resx_name,  
       message),
       caption, 
       MessageBoxButtons.OK, 
       MessageBoxIcon.Asterisk);}



      if (resize == UG_RESIZE_TO_FIT_CONTAINER.YES) 
      {
	  var height =  picture_box.Height;
	  var width  =  picture_box.Width;
	  var size   =  new System.Drawing.Size( width, height );
	  
	  
		 
      image = Image_Resize(image, size, UG_KEEP_ASPECT_RATIO.YES); }

      // Zoom keeps the aspect ratio even when no resize was asked for.
      picture_box.SizeMode = PictureBoxSizeMode.Zoom;
      picture_box.Image    = image; return; }



      picture_box.Image = null; return;
      }



	  public static void PictureBox_LoadFromResx(
      string resx_name, 
      string image_name, 
      PictureBox picture_box)
      {
      PictureBox_LoadFromResx( 
      resx_name, 
      image_name, 
      picture_box, 
      UG_RESIZE_TO_FIT_CONTAINER.YES ); return;
      }



  public static Image Image_LoadFromResx(string resx_name, string image_name) {return Image_LoadFromResx(resx_name, image_name, Size.Empty); }



  /// <summary>
  /// An empty size keeps the stored size; otherwise the image is fitted into size, keeping its
  /// aspect ratio. Extensions are stripped from both names, as in PictureBox_LoadFromResx.
  /// </summary>
  public static Image Image_LoadFromResx(
      string resx_name, 
      string image_name, 
      Size size)
      {
      resx_name  = System.IO.Path.GetFileNameWithoutExtension(resx_name);
      image_name = System.IO.Path.GetFileNameWithoutExtension(image_name);

      Image image = Resource_GetObject(resx_name, image_name) as Image;

      return Image_Resize(image, size, UG_KEEP_ASPECT_RATIO.YES); }



  /// <summary>
  /// Looks for "<resx_name>.resources" (any namespace prefix) in the loaded assemblies and returns
  /// object_name from it, or null when the set has no such object. The image libraries
  /// "CSM_MSVS_Library" and "VELMERIX_MSVS_Library" are not part of this build: when no loaded
  /// assembly holds the set, a blank 16x16 placeholder bitmap is returned instead.
  /// </summary>
  public static object Resource_GetObject(string resx_name, string object_name)
  {
  string suffix = "." + resx_name + ".resources";

  foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
  {
  if (assembly.IsDynamic) { continue; }

  string[] resource_names;
  try { resource_names = assembly.GetManifestResourceNames(); }
  catch (NotSupportedException) { continue; }

  foreach (string resource_name in resource_names)
  {
  if (resource_name == resx_name + ".resources" || resource_name.EndsWith(suffix, StringComparison.Ordinal))
  {
  var resource_manager = new System.Resources.ResourceManager(
                         resource_name.Substring(0, resource_name.Length - ".resources".Length), 
                         assembly);

  return resource_manager.GetObject(object_name); }}}

  // no such resource set here: blank placeholder (96 dpi as on Windows; Mono's new Bitmap has 0,
  // which Image_Resize's SetResolution refuses)
  var placeholder = new Bitmap(16, 16);
  placeholder.SetResolution(96, 96);
  return placeholder;
  }



  /// <summary>
  /// Copies the form's bounds, frame included, from the screen, like Capture_Screen_OfForm_To_Bitmap
  /// but for the form only, so the form must be shown and not covered. With a path_and_filename it
  /// is also saved there as PNG (".png" is added when missing). The caller owns the bitmap.
  /// </summary>
  public static Bitmap Capture_Form_To_Bitmap(Form form, string path_and_filename)
  {
  var bitmap = new Bitmap(form.Width, form.Height);
  using (var graphics = Graphics.FromImage(bitmap))
  { graphics.CopyFromScreen(form.Bounds.Location, new Point(0, 0), bitmap.Size); }

  if (path_and_filename != null)
  {
  if (path_and_filename.EndsWith(".png", StringComparison.OrdinalIgnoreCase) == false) { path_and_filename += ".png"; }
  // Mono does not map "\" in an image save: it is made this system's separator here.
  bitmap.Save(path_and_filename.Replace('\\', System.IO.Path.DirectorySeparatorChar), ImageFormat.Png); }

  return bitmap; }



  /// <summary>
  /// Percentages, so 50 halves a side. The aspect ratio is still kept, so the smaller ratio wins.
  /// For example, 100 and 50 on 640x480 ask for 640x240 and give 320x240.
  /// </summary>
  public static Image Image_Resize(
      Image src_image, 
      float width_percent, 
      float height_percent)
      {
      Size newSz            = new Size();
           newSz.Width      = (int)(src_image.Size.Width * (width_percent / 100d));
           newSz.Height     = (int)(src_image.Size.Height * (height_percent / 100d));
           
           
           
          return Image_Resize(src_image, newSz, UG_KEEP_ASPECT_RATIO.YES);}



  /// <summary>
  /// The size check comes before the null check, so an invalid size returns src_image even when it
  /// is null. The caller owns the returned bitmap, and the source is not disposed.
  /// </summary>
  public static Image Image_Resize(
      Image src_image, 
      Size size, 
      UG_KEEP_ASPECT_RATIO keep_aspect_ratio)
      {
      // if no valid size has been provided, return the source image
      if ( (size.IsEmpty != true && size.Height >= 1 && size.Width >= 1) == false) return src_image;

      // if no image has been provided, exit
      if (src_image == null) 
      {
      return src_image;}
 

      //fit to size, preserving aspect ratio
      if (keep_aspect_ratio == UG_KEEP_ASPECT_RATIO.YES) 
      {
      // Scales by the smaller ratio so the result fits inside size. For example, 800x600 into
      // 400x400 gives r = 0.5, so 400x300. The result is truncated to whole pixels.
      var ratio_w                   = Convert.ToSingle(size.Width)  / Convert.ToSingle(src_image.Width);
      var ratio_h                   = Convert.ToSingle(size.Height) / Convert.ToSingle(src_image.Height);
      float r                       = (float)Math.Min(ratio_w, ratio_h);

      size.Width                    = (int)(src_image.Width * (double)r);
      size.Height                   = (int)(src_image.Height * (double)r); }



      //Render
      var bitmap                    = new Bitmap(size.Width, size.Height);
      float vertical_resolution     = (float)src_image.VerticalResolution;
      float horizontal_resolution   = (float)src_image.HorizontalResolution;
      
      
      
      // Copies the source DPI so the resized image keeps the same resolution metadata.
      bitmap.SetResolution(horizontal_resolution, vertical_resolution);



      var graphics                  = System.Drawing.Graphics.FromImage(bitmap); //The rendering surface
           graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
           graphics.PixelOffsetMode   = System.Drawing.Drawing2D.PixelOffsetMode.Half;
           graphics.CompositingMode   = System.Drawing.Drawing2D.CompositingMode.SourceOver;
           graphics.CompositingQuality= System.Drawing.Drawing2D.CompositingQuality.HighQuality;
      
      var bounds_src                = new RectangleF(new PointF(0, 0), new SizeF(src_image.Size));
      var bounds_dest               = new RectangleF(new PointF(0, 0), new SizeF(size));
           
      graphics.DrawImage( src_image, bounds_dest, bounds_src, GraphicsUnit.Pixel );

      //Native disposable goes out of scope
      if (graphics != null) {((IDisposable)graphics).Dispose(); }
      return bitmap;
      }



  /// <summary>
  /// The output is the same size as the source. Pixels moved past the edge are cropped, and the
  /// uncovered area shows infill_colour.
  /// </summary>
  public static Image Image_Offset(
      Image src_image, 
      int x_offset, 
      int y_offset, 
      Color infill_colour)
      {
      // *** variables ***
      var graphics = new Bitmap(src_image.Width, src_image.Height);
      using (var canvas = System.Drawing.Graphics.FromImage(graphics))
      {
      canvas.Clear(infill_colour);
      canvas.DrawImage(src_image, x_offset, y_offset); }

      return graphics; }



  public static Image Image_Border(Image src_image, int border_size, Color infill_colour)
  {
  // *** variables ***
  var doubed_border_size  = border_size * 2; //because has two sides
  // Each side grows by twice border_size. For example, 10 on 100x50 gives 120x70.
  var height              = doubed_border_size + src_image.Height;

  var graphics = new Bitmap(src_image.Width + doubed_border_size, height);
  using (var canvas = System.Drawing.Graphics.FromImage(graphics))
    {
    canvas.Clear(infill_colour);
    canvas.DrawImage(src_image, border_size, border_size);}

    return graphics;
    }




    /// <summary>
    /// Zoom factors are percentages applied around the centre, and the output keeps the source
    /// size. For example, 50 on 100x100 draws 50x50 at (25,25) with border_colour around it. 200
    /// draws 200x200 at (-50,-50), cropping the edges.
    /// </summary>
    public static Image Image_Zoom(
      Image src_image,
      float x_zoom_factor, 
      float y_zoom_factor, 
      Color border_colour)
      {
      if (src_image == null) { return null; } 



      var width         = (int)( src_image.Width* (x_zoom_factor/100d));
      var height        = (int)( src_image.Height* (y_zoom_factor/100d));

      var graphics      = new Bitmap(src_image.Width, src_image.Height);
      using (var canvas = System.Drawing.Graphics.FromImage(graphics))
      {
      canvas.Clear(border_colour);

      var x             = (src_image.Width - width) / 2;
      var y             = (src_image.Height - height) / 2;

      var bounds_src    = new RectangleF(new PointF(0, 0), new SizeF(src_image.Size));
      var bounds_dest   = new RectangleF(
                          new PointF(
                          (float)x, 
                          (float)y), 
                          new SizeF(
                          (float)width, 
                          (float)height)); 

      canvas.DrawImage(src_image, bounds_dest, bounds_src, GraphicsUnit.Pixel); }
      return graphics; }

     


  /// <summary>
  /// Captures the whole screen the form is on, not just the form. Screen.FromControl picks the
  /// screen holding the largest part of it.
  /// </summary>
  public static Bitmap Capture_Screen_OfForm_To_Bitmap(Form form)
  { 
  var bitmap                    = new Bitmap(System.Windows.Forms.Screen.FromControl(form).Bounds.Width, System.Windows.Forms.Screen.FromControl(form).Bounds.Height);
  var graphics                  = Graphics.FromImage (bitmap);
  graphics.CopyFromScreen       (System.Windows.Forms.Screen.FromControl(form).Bounds.Location, new Point (0, 0), bitmap.Size);
  return                        bitmap; }



  public static ImageCodecInfo GetEncoderInfo(ImageFormat format)
  {
  var encoders         = ImageCodecInfo.GetImageEncoders();
  // Encoders are matched by format GUID. Returns null when no installed encoder handles the
  // format.
  int i; for (i = 0; i < encoders.Length; i++) { if (encoders[i].FormatID == format.Guid) { return encoders[i]; }}
  return null;
  }




  // Return Screen Size Of Form
  public static System.Drawing.Size Screen_OfForm_Size_Get(Form form) 
  {
  // Bounds covers the full screen, taskbar included.
  var rv = new System.Drawing.Size(
           System.Windows.Forms.Screen.FromControl(form).Bounds.Width, 
           System.Windows.Forms.Screen.FromControl(form).Bounds.Height);

  return rv; }
  
}
