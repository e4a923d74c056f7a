using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace STB.Utilities
{
  /// <summary>
  /// This class centralises the code that processes a bitmap, storing them as a byte[]
  /// and retrieving them.
  /// We use the resize transform to maximise the quality of the logo if re-scaled
  /// using the shading technique skewed towrds stretch (blur avoidance).
  /// </summary>
  public class Logos
  {
    /// <summary>
    /// Order sets search priority in FileHelper.FindImageFile, so png is preferred over jpg, gif
    /// and bmp.
    /// </summary>
    private static string[] _fileExtensions = { ".png", ".jpg", ".gif", ".bmp" };

    // SuperStrafficBoard default logo
    public const string DEFAULT_LOGO = @"Logos/SuperTrafficBoard.png";

    // Airport default logo
    public const string DEFAULT_AIRPORT = @"Logos/Airport/SuperTrafficBoard_Airport.png";

    /// <summary>
    /// See above
    /// </summary>
    public static string[] fileExtensions
    {
      get
      {
        return _fileExtensions;
      }
    }

    /// <summary>
    /// The result ignores aspect ratio and is owned by the caller, who must dispose it.
    /// </summary>
    public static Bitmap ResizeImage( Image image, int width, int height )
    {
      Rectangle destRect = new Rectangle( 0, 0, width, height );
      Bitmap destImage = new Bitmap( width, height );

      // Copying the source DPI keeps the drawn size consistent when the bitmap is shown.
      destImage.SetResolution( image.HorizontalResolution, image.VerticalResolution );

      using ( Graphics graphics = Graphics.FromImage( destImage ) )
      {
        // skew towards stretch
        // but this does not really do the job with respect to blur and anti-aliasing
        graphics.CompositingMode = CompositingMode.SourceCopy;
        graphics.CompositingQuality = CompositingQuality.HighQuality;
        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
        graphics.SmoothingMode = SmoothingMode.HighQuality;
        graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

        using ( ImageAttributes wrapMode = new ImageAttributes() )
        {
          // Mirrored tiling stops the bicubic filter from blending in transparent pixels beyond
          // the image edges, which would leave faint borders.
          wrapMode.SetWrapMode( WrapMode.TileFlipXY );
          graphics.DrawImage( image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode );
        }
      }

      return destImage;
    }
  }
}
