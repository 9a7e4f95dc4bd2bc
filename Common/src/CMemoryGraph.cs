using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Common
{
  /// <summary>
  /// Off-screen drawing surface: owns a bitmap and the Graphics drawn on it, and can copy the
  /// result to a screen Graphics.
  /// </summary>
  public class CMemoryGraph : IDisposable
  {
    // Memory of the bitmap image
    private Bitmap m_Bitmap = null;
    private Graphics m_Graphics = null;
    private Point m_Location;

    public CMemoryGraph()
    {
      m_Location.X = 0;
      m_Location.Y = 0;
      m_Bitmap = null;
      m_Graphics = null;
    }

    // Memory location
    public Point Location
    {
      get { return m_Location; }
      set { m_Location = value; }
    }

    // Set the memory location
    public void SetLocation(int x, int y)
    {
      m_Location.X = x;
      m_Location.Y = y;
    }

    // This is the memory image
    public Bitmap Bitmap
    {
      get { return m_Bitmap; }
    }

    // This is the graphics associated with
    // the memory image
    public Graphics MemoryGraphics
    {
      get { return m_Graphics; }
    }

    // Create a graphics associated with a new
    // memory image and return that graphics
    public Graphics CreateMemoryGraphics(Size size)

    {
      return CreateMemoryGraphics(size.Width, size.Height);
    }

    /// <summary>
    /// Width or height of zero or less is raised to 1 because a Bitmap cannot have a zero size.
    /// </summary>
    public Graphics CreateMemoryGraphics(int width, int height)
    {
      // Dispose of old memory image when creating this one
      if (m_Bitmap != null)
        m_Bitmap.Dispose();
      if (m_Graphics != null)
        m_Graphics.Dispose();
      // Create new memory image
      m_Bitmap = new System.Drawing.Bitmap(width > 0 ? width : 1, height > 0 ? height : 1);
      m_Graphics = System.Drawing.Graphics.FromImage(m_Bitmap);

      return m_Graphics;
    }

    /// <summary>
    /// Takes over the given bitmap without disposing the previous one, so the caller keeps
    /// ownership of any bitmap handed in earlier.
    /// </summary>
    public Graphics CreateMemoryGraphics(Bitmap bitmap)
    {
      // Dispose of old memory image when creating this one
      if (m_Graphics != null)
        m_Graphics.Dispose();
      // Create new graphics
      m_Bitmap = bitmap;
      m_Graphics = Graphics.FromImage(m_Bitmap);

      return m_Graphics;
    }

    public void EraseBackground(Color color)
    {
      m_Graphics.Clear(color);
    }

    public void PaintToScreen(Graphics graphics)
    {
      graphics.DrawImageUnscaled(m_Bitmap, m_Location);
    }

    public void PaintToScreen(Graphics graphics, int x, int y)
    {
      graphics.DrawImageUnscaled(m_Bitmap, x, y);
    }

    /// <summary>
    /// Both the bitmap and its Graphics are released, which also covers a bitmap passed in by the
    /// caller.
    /// </summary>
    public void Dispose()
    {
      if (m_Bitmap != null)
      {
        m_Bitmap.Dispose();
      }

      if (m_Graphics != null)
      {
        m_Graphics.Dispose();
      }
    }

    public enum BitBltOperations
    {
      /// <summary> dest = source  </summary>
      SRCCOPY = 0x00CC0020,
      /// <summary> dest = source OR dest  </summary>
      SRCPAINT = 0x00EE0086,
      /// <summary> dest = source AND dest  </summary>
      SRCAND = 0x008800C6,
      /// <summary> dest = source XOR dest  </summary>
      SRCINVERT = 0x00660046,
      /// <summary> dest = source AND (NOT dest)  </summary>
      SRCERASE = 0x00440328,
      /// <summary> dest = (NOT source)  </summary>
      NOTSRCCOPY = 0x00330008,
      /// <summary> dest = (NOT src) AND (NOT dest)  </summary>
      NOTSRCERASE = 0x001100A6,
      /// <summary> dest = (source AND pattern)  </summary>
      MERGECOPY = 0x00C000CA,
      /// <summary> dest = (NOT source) OR dest  </summary>
      MERGEPAINT = 0x00BB0226,
      /// <summary> dest = pattern  </summary>
      PATCOPY = 0x00F00021,
      /// <summary> dest = DPSnoo  </summary>
      PATPAINT = 0x00FB0A09,
      /// <summary> dest = pattern XOR dest  </summary>
      PATINVERT = 0x005A0049,
      /// <summary> dest = (NOT dest)  </summary>
      DSTINVERT = 0x00550009,
      /// <summary> dest = BLACK  </summary>
      BLACKNESS = 0x00000042,
      /// <summary> dest = WHITE  </summary>
      WHITENESS = 0x00FF0062
    };

    [DllImport("gdi32.dll")]
    public static extern bool BitBlt(IntPtr hObject, int nXDest, int nYDest,
      int nWidth, int nHeight, IntPtr hObjSource,
      int nXSrc, int nYSrc, BitBltOperations dwRop);

    /// <summary>Creates a memory device context (DC) compatible with the specified device. </summary>
    /// <param name="hDC">A handle to an existing DC. If this handle is NULL, the function creates a memory DC compatible with the application's current screen.</param>
    /// <returns>If the function succeeds, the return value is the handle to a memory DC.
    /// If the function fails, the return value is NULL.</returns>
    [DllImport("gdi32.dll", ExactSpelling = true, SetLastError = true)]
    public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

    /// <summary>Deletes the specified device context (DC).</summary>
    /// <param name="hdc">A handle to the device context.</param>
    /// <returns>If the function succeeds, the return value is nonzero.
    /// If the specified DC is not valid or if the DC has outstanding object handles, the return value is zero.</returns>
    [DllImport("gdi32.dll", ExactSpelling = true, SetLastError = true)]
    public static extern bool DeleteDC(IntPtr hdc);

    [DllImport("gdi32.dll", ExactSpelling = true)]
    public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

    [DllImport("gdi32.dll", ExactSpelling = true)]
    private static extern bool DeleteObject(IntPtr hObject);

    // Draw bitmap on the graphics with the position and operation 
    static public void Draw(Graphics graphics, Bitmap bitmap, int x, int y, BitBltOperations operation)
    {
      // Define a temp graphics and associate it
      // to the current client area     
      IntPtr destHdc = graphics.GetHdc();
      // Create a temp DC on target, and select
      // the bitmap to it,
      // Draw the bitmap from the temp DC to its
      // own memory graphics

      IntPtr sourceDC = CreateCompatibleDC(destHdc);
      // GetHbitmap makes a new GDI bitmap each call, so it must be freed with DeleteObject after
      // drawing.
      IntPtr hBitmap = bitmap.GetHbitmap();
      // The old bitmap is kept so it can be reselected before the DC is deleted; a DC cannot be
      // deleted cleanly while it still holds our bitmap.
      IntPtr hOldBitmap = SelectObject(sourceDC, hBitmap);

      // Arguments are destination x,y coordinates, width,height properties,
      // source DC, source x,y coordinates
      // enum defined BitBltOperations, bit copy operation
      // Return Value is a non zero value if the function suceeds.
      //Note:
      //The bitmap selected in the specified source device context
      //cannot be a stretch bitmap, also called a device-dependent bitmap.
      //To perform a stretch blit with a stretch bitmap, call the
      //StretchBi function.

      BitBlt(destHdc, x, y, bitmap.Width, bitmap.Height, sourceDC, 0, 0, operation);

      // At this point we have drawn the bitmap onto the destination
      // clean up
      SelectObject(sourceDC, hOldBitmap);
      // Cleanup order matters: restore the DC's bitmap, delete the DC, free the bitmap, then give
      // the HDC back so the Graphics can be used again.
      DeleteDC(sourceDC);
      DeleteObject(hBitmap);
      graphics.ReleaseHdc(destHdc);
    }
  }
}
