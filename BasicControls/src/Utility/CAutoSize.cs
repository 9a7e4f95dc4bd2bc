/*
 * Scales a container's child controls and their font by how far the container's client area has
 * changed since a snapshot. The constructor records the original client size, the font, and each
 * direct child's size and location by index. It also builds a nested instance for each child that
 * has children of its own. ChangeSize rescales the direct children first and then the nested
 * instances, so each nested instance measures its container after the parent has already resized
 * it.
 */
namespace Utility
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    public class CAutoSize
    {
        /// <summary>
        /// Win32 message whose wParam turns painting of a window on (1) or off (0).
        /// </summary>
        private const int WM_SETREDRAW = 0x000B; 
        private const int WM_USER = 0x400;        

        [DllImport("user32", CharSet=CharSet.Auto)]
        private extern static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// Reading Handle creates the window handle if it does not exist yet. A call with false
        /// should be followed by one with true, or the control stops repainting.
        /// </summary>
        public static void EnableRedraw(Control control, bool enable)
        { 
           SendMessage(control.Handle, WM_SETREDRAW, enable?1:0, 0);
        }

        // in most forms InitializeComponent must be called before this
        public CAutoSize(Control container)
        {
            m_Container = container;
            m_ContainerSize = container.ClientSize;          

            m_FontSize = container.Font.Size;
            m_FontFamily = container.Font.FontFamily;
            m_ControlGroup = new ArrayList();
            m_Scale = 1.0f;

            // Sizes and positions are kept by child index, so the children must keep the count and
            // order they have here for ChangeSize to match them up.
            int count = container.Controls.Count;
            m_ControlSize = new Size[count];
            m_Position = new Point[count];
            m_Font = null;

            for(int i = 0 ; i < count ; i++)
            {
                Control control = m_Container.Controls[i];
                m_ControlSize[i] = control.Size;
                m_Position[i] = control.Location;
                if (control.Controls.Count > 0)
                    m_ControlGroup.Add(new CAutoSize(control));
            }
        }

        public float Scale
        {
            get
            {
                return m_Scale;
            }
        }

        public void ChangeSize()
        {
            Controls_SizeChanged(null,null);

            for(int i = 0 ; i < m_ControlGroup.Count ; i++)
            {
                CAutoSize sch = (CAutoSize)m_ControlGroup[i];
                sch.ChangeSize();
            }
        }

        private void Controls_SizeChanged(object sender, System.EventArgs e)
        {
           // Layout is suspended so the container lays out once, after every child has been moved.
           m_Container.SuspendLayout();
            
            Size newSize = m_Container.ClientSize;

            float hscale = ((float)newSize.Width)/((float)m_ContainerSize.Width);
            float vscale = ((float)newSize.Height)/((float)m_ContainerSize.Height);

            // The smaller ratio is used so the layout keeps its proportions and fits both ways;
            // 400x300 grown to 800x450 gives 2.0 and 1.5, so the scale is 1.5.
            m_Scale = hscale > vscale ? vscale : hscale;
            int count = m_Container.Controls.Count;
            // The font size is scaled too but held at no less than 1; 8.25 at scale 1.5 becomes
            // 12.375.
            m_Font = new Font(m_FontFamily, m_FontSize*m_Scale < 1.0f ? 1.0f : m_FontSize*m_Scale);
            {
                for(int i = 0 ; i < count ; i++)
                {
                    Control control = m_Container.Controls[i];
                    control.Font = m_Font;
                    // Bounds come from the snapshot, not the current bounds, so repeated resizes
                    // do not build up rounding. At scale 1.5, a child at (10,20) of size 100x30
                    // moves to (15,30) and becomes 150x45; each value is truncated by the int
                    // cast.
                    control.SetBounds((int)(m_Position[i].X*m_Scale), (int)(m_Position[i].Y*m_Scale), 
                            (int)(m_ControlSize[i].Width*m_Scale), (int)(m_ControlSize[i].Height*m_Scale));
                }
            }
            m_Container.ResumeLayout();
        }
        private Control m_Container;
        private Size[] m_ControlSize;
        private Size   m_ContainerSize;
        private Point[] m_Position;
        private ArrayList m_ControlGroup;
        private float m_FontSize;
        private FontFamily m_FontFamily;
        private Font m_Font;
        private float m_Scale;
    }
}
