/*
 * Keeps an off-screen bitmap with a Graphics that draws onto it, so a caller can build a frame in
 * memory and then copy it to a target Graphics in one step. CreateMemoryGraphics must run first to
 * make or adopt the bitmap. Drawing then goes through MemoryGraphics or EraseBackground. A
 * PaintToScreen method copies the result at the stored location, at given coordinates, or
 * stretched to the size set by SetScaling. The static Draw method uses none of this state and
 * copies a bitmap through GDI BitBlt with a chosen raster operation.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Utility
{
    public class CMemoryGraph  : IDisposable
    {
        // ref: http://www.pinvoke.net/default.aspx/gdi32.bitblt
        // dsthdc = CreateCompatibleDC(srchdc)
        [DllImport("gdi32.dll", EntryPoint = "BitBlt")]
        public static extern bool BitBlt(IntPtr hObject, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hObjSource, int nXSrc, int nYSrc, BitBltOperations dwRop);
        [DllImport("gdi32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern IntPtr CreateCompatibleDC(IntPtr hDC);
        [DllImport("gdi32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern bool DeleteDC(IntPtr hdc); // Result can be ignored.
        [DllImport("gdi32.dll", ExactSpelling = true)]
        public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject); // hBitmapOld = SelectObject(dsthdc, hBitmapDest). Result can be ignored.
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        private static extern bool DeleteObject(IntPtr hObject);

        // http://msdn.microsoft.com/en-us/library/aa932106.aspx
        public enum BitBltOperations : int
        {
            SRCCOPY = 0x00CC0020, /* dest = source                   */
            SRCPAINT = 0x00EE0086, /* dest = source OR dest           */
            SRCAND = 0x008800C6, /* dest = source AND dest          */
            SRCINVERT = 0x00660046, /* dest = source XOR dest          */
            SRCERASE = 0x00440328, /* dest = source AND (NOT dest )   */
            NOTSRCCOPY = 0x00330008, /* dest = (NOT source)             */
            NOTSRCERASE = 0x001100A6, /* dest = (NOT src) AND (NOT dest) */
            MERGECOPY = 0x00C000CA, /* dest = (source AND pattern)     */
            MERGEPAINT = 0x00BB0226, /* dest = (NOT source) OR dest     */
            PATCOPY = 0x00F00021, /* dest = pattern                  */
            PATPAINT = 0x00FB0A09, /* dest = DPSnoo                   */
            PATINVERT = 0x005A0049, /* dest = pattern XOR dest         */
            DSTINVERT = 0x00550009, /* dest = (NOT dest)               */
            BLACKNESS = 0x00000042, /* dest = BLACK                    */
            WHITENESS = 0x00FF0062, /* dest = WHITE                    */
        };

        /// <summary>
        /// The bitmap and its Graphics are replaced together by CreateMemoryGraphics; both stay
        /// null until it runs, so drawing or painting before then has no target.
        /// </summary>
        Bitmap m_Bitmap;
        Graphics m_Graphics;

        Point m_Location = new Point(0, 0);
        /// <summary>
        /// Target size for PaintToScreenScaled; it starts at zero width and height, so SetScaling
        /// must run before a scaled paint covers any area.
        /// </summary>
        Size m_size = new Size(0, 0);

        public CMemoryGraph()
        {
            this.m_Location.X = 0;
            this.m_Location.Y = 0;

            this.m_Bitmap = null;
            this.m_Graphics = null;
        }

        public Point Location
        {
            get
            {
                return this.m_Location;
            }
            set
            {
                this.m_Location = value;
            }
        }

        public void SetLocation( int x, int y)
        {
            this.m_Location.X = x;
            this.m_Location.Y = y;
        }

        public void SetScaling(int width, int height)
        {
            this.m_size.Width = width;
            this.m_size.Height = height;
        }

        public Bitmap Bitmap
        {
            get
            {
                return this.m_Bitmap;
            }
        }

        public Graphics MemoryGraphics
        {
            get
            {
                return this.m_Graphics;
            }
        }

        public Graphics CreateMemoryGraphics(Size size)
        {
            return this.CreateMemoryGraphics(size.Width, size.Height);
        }


        /// <summary>
        /// Disposes any earlier bitmap and Graphics before making new ones, so calling again, for
        /// example on each resize, does not keep old GDI objects alive.
        /// </summary>
        public Graphics CreateMemoryGraphics( int width , int height)
        {
            if (this.m_Bitmap != null)
            {
                this.m_Bitmap.Dispose();
            }
            if (this.m_Graphics != null)
            {
                this.m_Graphics.Dispose();
            }
            // A width or height of zero or less is raised to 1, since Bitmap needs positive sizes;
            // for example (0, 50) gives a 1x50 bitmap.
            this.m_Bitmap = new Bitmap((width > 0) ? width : 1, (height > 0) ? height : 1);
            this.m_Graphics = Graphics.FromImage(this.m_Bitmap);
            return this.m_Graphics;
        }

        /// <summary>
        /// Uses the caller's bitmap as the drawing target; only the old Graphics is disposed here,
        /// and Dispose later disposes the adopted bitmap too.
        /// </summary>
        public Graphics CreateMemoryGraphics( Bitmap bitmap)
        {
            if (this.m_Graphics != null)
            {
                this.m_Graphics.Dispose();
            }
            this.m_Bitmap = bitmap;
            this.m_Graphics = Graphics.FromImage(this.m_Bitmap);
            return this.m_Graphics;
        }

        public void EraseBackground( Color color)
        {
            this.m_Graphics.Clear(color);
        }

        public void PaintToScreen( Graphics graphics)
        {
            // Draws at the bitmap's own pixel size with no stretching, at the stored Location.
            graphics.DrawImageUnscaled(this.m_Bitmap, this.m_Location);
        }

        public void PaintToScreen(Graphics graphics, int x, int y)
        {
            graphics.DrawImageUnscaled(this.m_Bitmap, x, y);
        }

        public void PaintToScreenScaled(Graphics graphics)
        {
            // Stretches the bitmap into a rectangle at Location sized by SetScaling; for example a
            // 100x50 bitmap with scaling 200x100 is drawn at twice its size.
            graphics.DrawImage(this.m_Bitmap, new Rectangle(this.m_Location.X, this.m_Location.Y, this.m_size.Width, this.m_size.Height));
        }

        public void Dispose()
        {
            if (this.m_Bitmap != null)
            {
                this.m_Bitmap.Dispose();
            }
            if (this.m_Graphics != null)
            {
                this.m_Graphics.Dispose();
            }
        }

        public static void Draw(Graphics graphics, Bitmap bitmap, int x, int y, BitBltOperations operation)
        {
            // The device context stays locked until ReleaseHdc at the end, so no Graphics calls on
            // this object may run in between.
            IntPtr hDCScreen = graphics.GetHdc();
            IntPtr hDCMemory = CreateCompatibleDC(hDCScreen);

            // GetHbitmap creates a new GDI bitmap on each call, which is why DeleteObject frees it
            // below.
            IntPtr hBitmap = bitmap.GetHbitmap();
            IntPtr hBitmapOld = SelectObject(hDCMemory, hBitmap);
            // Copies the whole bitmap from its top-left corner to (x, y), combining it with the
            // existing pixels as the operation says.
            BitBlt(hDCScreen, x, y, bitmap.Width, bitmap.Height, hDCMemory, 0, 0, operation);
            // The original bitmap goes back into the memory DC before the temporary one is
            // deleted, because a GDI bitmap still selected into a DC should not be deleted.
            SelectObject(hDCMemory, hBitmapOld);
            DeleteObject(hBitmap);
            DeleteDC(hDCMemory);
            graphics.ReleaseHdc(hDCScreen);
        }
    }
}
