/*
 * Draws a four-state indicator lamp that shows red, green, amber or off. There is one CMemoryGraph
 * buffer per state. BuildImage redraws all four whenever the size or any of the four state colours
 * changes, using brushes made from those colours and outline and highlight pens from
 * CreatePenAndBrush. Painting copies only the buffer chosen by Value. The colour setters rebuild
 * the pens and images at once, while BackColor and ForeColor changes only remake the pens for the
 * next rebuild.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Utility;

namespace BasicControls
{
	public class LEDControlARG : Control
	{
		private CMemoryGraph m_OnRed;//On Red Image
		private CMemoryGraph m_OnGreen;//On Green Image
		private CMemoryGraph m_OnAmber;//On Amber Image
		private CMemoryGraph m_Off;//Off Image
		protected int m_Value = 0;	//0 - is off, 1 - is On Red, 2 - is On Green, 3 or 4 - is On Amber
		protected Color m_OffColor = Color.Gray;
		protected Color m_RedColor = Color.Red;
		protected Color m_GreenColor = Color.LimeGreen;
		protected Color m_AmberColor = Color.Orange;

		//Image Marterial
		private SolidBrush m_RedOnBrush;
		private Pen m_RedOnBlackPen;
		private Pen m_RedOnWhitePen;
		private SolidBrush m_GreenOnBrush;
		private Pen m_GreenOnBlackPen;
		private Pen m_GreenOnWhitePen;
		private SolidBrush m_AmberOnBrush;
		private Pen m_AmberOnBlackPen;
		private Pen m_AmberOnWhitePen;
		private SolidBrush m_OffBrush;
		private Pen m_OffBlackPen;
		private Pen m_OffWhitePen;
		/// <summary>
		/// False until CreatePenAndBrush first runs; BuildImage checks it so the pens exist before
		/// any drawing, including the first build after a resize.
		/// </summary>
		private bool m_PenAndBrushCreated = false;



		private System.ComponentModel.IContainer components;

		public LEDControlARG()
		{
			m_OnRed = new CMemoryGraph();
			m_OnGreen = new CMemoryGraph();
			m_OnAmber = new CMemoryGraph();
			m_Off = new CMemoryGraph();
			InitializeComponent();
		}

		#region Gets and Sets
		public CMemoryGraph LEDOnGraphicsRed
		{
			get { return m_OnRed; }
		}
		public CMemoryGraph LEDOnGraphicsGreen
		{
			get { return m_OnGreen; }
		}
		public CMemoryGraph LEDOnGraphicsAmber
		{
			get { return m_OnAmber; }
		}
		public CMemoryGraph LEDOffGraphics
		{
			get { return m_Off; }
		}

		/// <summary>
		/// Any int is accepted; a value outside 1 to 4 shows the off image.
		/// </summary>
		[DefaultValue(0)]
		public int Value
		{
			get { return m_Value;}
			set	
			{
				if(m_Value != value)
				{
					m_Value = value;
					// All four images are already built, so a state change only needs a repaint.
					Invalidate();
				}
			}
		}

		public Color OffColor
		{
			get { return m_OffColor; }
			set
			{
				if(m_OffColor != value)
				{
					m_OffColor = value;
					// The pens are remade before BuildImage, so the redrawn images use the new
					// colour; Invalidate then shows it.
					CreatePenAndBrush();
					BuildImage();
					Invalidate();
				}
			}
		}

		public Color RedColor
		{
			get { return m_RedColor; }
			set
			{
				if (m_RedColor != value)
				{
					m_RedColor = value;
					CreatePenAndBrush();
					BuildImage();
					Invalidate();
				}
			}
		}

		public Color GreenColor
		{
			get { return m_GreenColor; }
			set
			{
				if (m_GreenColor != value)
				{
					m_GreenColor = value;
					CreatePenAndBrush();
					BuildImage();
					Invalidate();
				}
			}
		}

		public Color AmberColor
		{
			get { return m_AmberColor; }
			set
			{
				if (m_AmberColor != value)
				{
					m_AmberColor = value;
					CreatePenAndBrush();
					BuildImage();
					Invalidate();
				}
			}
		}

		#endregion Gets and Sets

		protected void CreatePenAndBrush()
		{
			int iHeight = this.Size.Height;

			m_RedOnBrush = new SolidBrush(m_RedColor);
			// The lit states fill with their own colour but take their outline and highlight pens
			// from ForeColor, so all three lit images share one outline colour; with a black
			// ForeColor the outline is black and the highlight is (170,170,170).
			m_RedOnBlackPen = new Pen(this.FadeColor(this.ForeColor, Color.Black, 1, 1), 1);
			m_RedOnWhitePen = new Pen(this.FadeColor(this.ForeColor, Color.White, 1, 2), 2);

			m_GreenOnBrush = new SolidBrush(m_GreenColor);
			m_GreenOnBlackPen = new Pen(this.FadeColor(this.ForeColor, Color.Black, 1, 1), 1);
			m_GreenOnWhitePen = new Pen(this.FadeColor(this.ForeColor, Color.White, 1, 2), 2);

			m_AmberOnBrush = new SolidBrush(m_AmberColor);
			m_AmberOnBlackPen = new Pen(this.FadeColor(this.ForeColor, Color.Black, 1, 1), 1);
			m_AmberOnWhitePen = new Pen(this.FadeColor(this.ForeColor, Color.White, 1, 2), 2);

			m_OffBrush = new SolidBrush(m_OffColor);
			// The off pens come from OffColor itself: the default Gray (128,128,128) gives an
			// outline of (64,64,64) and a highlight of (212,212,212).
			m_OffBlackPen = new Pen(this.FadeColor(m_OffColor, Color.Black, 1, 1), 1);
			m_OffWhitePen = new Pen(this.FadeColor(m_OffColor, Color.White, 1, 2), 2);
			

			m_PenAndBrushCreated = true;
		}
		
		
		//Paint
		protected override void OnPaint(PaintEventArgs e)
		{
			try 
			{
				// The tests run in this order: 1 is red, 2 green, 3 or 4 amber, and anything else,
				// including 0, negative values or 5 and above, falls through to off.
				if (m_Value == 1)
				{
					m_OnRed.PaintToScreen(e.Graphics);
				}
				else if (m_Value == 2) 
				{
					m_OnGreen.PaintToScreen(e.Graphics);
				}
				else if (m_Value == 3 || m_Value == 4)
                {
					m_OnAmber.PaintToScreen(e.Graphics);
				}
				else
                {
					m_Off.PaintToScreen(e.Graphics);
				}
			}
			catch
			{} 
		}

		/// <summary>
		/// Draws the current state onto a caller's Graphics, choosing the image the same way as
		/// OnPaint; exceptions are swallowed here as well.
		/// </summary>
		public void PaintToScreen(Graphics g)
		{
			try 
			{
				if (m_Value == 1)
				{
					m_OnRed.PaintToScreen(g);
				}
				else if (m_Value == 2) 
				{
					m_OnGreen.PaintToScreen(g);
				}
				else if (m_Value == 3 || m_Value == 4)
				{
					m_OnAmber.PaintToScreen(g);
				}
				else
				{
					m_Off.PaintToScreen(g);
				}
			}
			catch
			{} 
		}
		
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// Skipping the background leaves the whole area to the copied image, which is built at
			// the control's full size.
			;	//Don't allow the background to paint
		}

		protected override void OnSizeChanged(System.EventArgs e)
		{
			base.OnSizeChanged(e);
			// All four buffers are rebuilt at the new size before the repaint.
			this.BuildImage();		
			Invalidate();
		}

		//=====================================================================================
		protected void BuildImage()
		{
			try 
			{
				Graphics OnGraphicsRed = m_OnRed.CreateMemoryGraphics(this.Size);
				Graphics OnGraphicsGreen = m_OnGreen.CreateMemoryGraphics(this.Size);
				Graphics OnGraphicsAmber = m_OnAmber.CreateMemoryGraphics(this.Size);
				Graphics OffGraphics = m_Off.CreateMemoryGraphics(this.Size);

				int width = this.Size.Width;
				int height = this.Size.Height;

				if (!m_PenAndBrushCreated)
				{
					CreatePenAndBrush();
				}

				// One eighth of the height, rounded down, is applied to all four highlight pens: a
				// height of 24 gives 3 pixels, and a height under 8 gives 0, though no arc is
				// drawn then.
				int iWidth = height >>3;
				m_RedOnWhitePen.Width = iWidth;
				m_GreenOnWhitePen.Width = iWidth;
				m_AmberOnWhitePen.Width = iWidth;
				m_OffWhitePen.Width = iWidth;
			
				if ((width < 3) || (height < 3))
				{
					// Below 3 pixels in either direction, each buffer is just filled with its own
					// state colour and no ellipse is drawn.
					m_OnRed.EraseBackground(m_RedColor);
					m_OnGreen.EraseBackground(m_GreenColor);
					m_OnAmber.EraseBackground(m_AmberColor);
					m_Off.EraseBackground(m_OffColor);
				}
				else if ((width < 8) || (height < 8))
				{
					m_OnRed.EraseBackground(BackColor);
					// The ellipse sits at (1,1) and is 3 pixels smaller than the control: for a 20
					// by 20 lamp it spans 17 by 17 pixels.
					OnGraphicsRed.FillEllipse(m_RedOnBrush, 1, 1, width - 3, height - 3);
					m_OnGreen.EraseBackground(BackColor);
					OnGraphicsGreen.FillEllipse(m_GreenOnBrush, 1, 1, width - 3, height - 3);
					m_OnAmber.EraseBackground(BackColor);
					OnGraphicsAmber.FillEllipse(m_AmberOnBrush, 1, 1, width - 3, height - 3);
					m_Off.EraseBackground(BackColor);
					OffGraphics.FillEllipse(m_OffBrush, 1, 1, width - 3, height - 3);
				}
				else
				{
					m_OnRed.EraseBackground(BackColor);
					OnGraphicsRed.FillEllipse(m_RedOnBrush, 1, 1, width - 3, height - 3);
					// The lit highlight sweeps from the top to the left, covering the upper-left
					// quarter, inside a box 8 pixels smaller than the control.
					OnGraphicsRed.DrawArc(m_RedOnWhitePen, 3, 3 ,width - 8, height - 8, -90, -90);
					OnGraphicsRed.DrawEllipse(m_RedOnBlackPen, 1, 1, width - 3, height - 3); 
					
					m_OnGreen.EraseBackground(BackColor);
					OnGraphicsGreen.FillEllipse(m_GreenOnBrush, 1, 1, width - 3, height - 3);
					OnGraphicsGreen.DrawArc(m_GreenOnWhitePen, 3, 3, width - 8, height - 8, -90, -90);
					OnGraphicsGreen.DrawEllipse(m_GreenOnBlackPen, 1, 1, width - 3, height - 3);

					m_OnAmber.EraseBackground(BackColor);
					OnGraphicsAmber.FillEllipse(m_AmberOnBrush, 1, 1, width - 3, height - 3);
					OnGraphicsAmber.DrawArc(m_AmberOnWhitePen, 3, 3, width - 8, height - 8, -90, -90);
					OnGraphicsAmber.DrawEllipse(m_AmberOnBlackPen, 1, 1, width - 3, height - 3);

					m_Off.EraseBackground(BackColor);
					OffGraphics.FillEllipse(m_OffBrush, 1, 1, width - 3, height - 3);
					// The off highlight runs from 0 to 90 degrees, on the lower right, in a box 7
					// pixels smaller than the control, one pixel larger than the lit box.
					OffGraphics.DrawArc(m_OffWhitePen, 3, 3 ,width - 7, height - 7, 0, 90);
					OffGraphics.DrawEllipse(m_OffBlackPen, 1, 1, width- 3, height - 3);
				}

			}
			catch
			{}
		
		}

		public Color FadeColor(System.Drawing.Color c1, System.Drawing.Color c2, int i1, int i2)
		{
			// Each channel is a weighted average with integer division: weights 1 and 2 toward
			// white turn 0 into 170. The weights must not sum to zero.
			int r = ((i1 * c1.R) + (i2 * c2.R))/(i1 + i2);
			int g = ((i1 * c1.G) + (i2 * c2.G))/(i1 + i2);
			int B = ((i1 * c1.B) + (i2 * c2.B))/(i1 + i2);
			return Color.FromArgb(r, g, B);

		}


		public void LEDControl_ColorChanged(object sender, System.EventArgs e)
		{
			// This runs for both BackColor and ForeColor changes; it remakes the pens but leaves
			// the images as they are until BuildImage runs again.
			CreatePenAndBrush();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The designer container is disposed only when disposing is true; the base Control
			// cleanup always runs.
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.BackColorChanged += new System.EventHandler(this.LEDControl_ColorChanged);
			this.ForeColorChanged += new System.EventHandler(this.LEDControl_ColorChanged);
			this.ResumeLayout(false);		}
		#endregion
	}
}
