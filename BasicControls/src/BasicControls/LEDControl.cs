/*
 * Draws a two-state indicator lamp. Resizing or changing OffColor makes BuildImage draw an on
 * image and an off image into two CMemoryGraph buffers, using pens and brushes that
 * CreatePenAndBrush makes from ForeColor and OffColor. Painting then only copies the buffer that
 * matches Value onto the screen. The m_PenAndBrushCreated flag makes sure the pens exist before
 * BuildImage draws. Changes to BackColor or ForeColor only remake the pens, and the images pick
 * them up at the next rebuild.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Utility;

namespace BasicControls
{
	public class LEDControl : Control
	{
		private CMemoryGraph m_On;//On Image
		private CMemoryGraph m_Off;//Off Image
		protected bool m_Value = false;
		protected Color m_OffColor = Color.Gray;

		//Image Marterial
		private SolidBrush m_OnBrush;
		private Pen m_OnBlackPen;
		private Pen m_OnWhitePen;
		private SolidBrush m_OffBrush;
		private Pen m_OffBlackPen;
		private Pen m_OffWhitePen;
		/// <summary>
		/// False until CreatePenAndBrush runs; BuildImage checks it, so the first build, or one
		/// after OffColor changes, makes the pens before drawing.
		/// </summary>
		private bool m_PenAndBrushCreated = false;

		private System.ComponentModel.IContainer components;

		public LEDControl()
		{
			m_On = new CMemoryGraph();
			m_Off = new CMemoryGraph();
			InitializeComponent();
		}

		public LEDControl(System.ComponentModel.IContainer container) : this()
		{
			container.Add(this);
		}

		#region Gets and Sets
		public CMemoryGraph LEDOnGraphics
		{
			get { return m_On; }
		}
		public CMemoryGraph LEDOffGraphics
		{
			get { return m_Off; }
		}

		[DefaultValue(false)]
		public bool Value
		{
			get { return m_Value;}
			set	
			{
				if(m_Value != value)
				{
					m_Value = value;
					// Both images already exist, so only a repaint is needed; setting the same
					// value again does nothing.
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Changing this rebuilds pens and images so the new colour is shown.
		/// </summary>
		public Color OffColor
		{
			get { return m_OffColor; }
			set
			{
				if(m_OffColor != value)
				{
					m_OffColor = value;
					m_PenAndBrushCreated = false;
					BuildImage();
					Invalidate();
				}
			}
		}

		#endregion Gets and Sets

		protected void CreatePenAndBrush()
		{
			int iHeight = this.Size.Height;

			m_OnBrush = new SolidBrush(ForeColor);
			// Weights 1 and 1 average with black, so a ForeColor of (255,0,0) gives an outline of
			// (127,0,0).
			m_OnBlackPen = new Pen(this.FadeColor(ForeColor, Color.Black, 1, 1), 1);
			// Weights 1 and 2 give two parts white, so (255,0,0) becomes (255,170,170); BuildImage
			// later resets this pen's width.
			m_OnWhitePen = new Pen(this.FadeColor(ForeColor, Color.White, 1, 2), 2);

			m_OffBrush = new SolidBrush(m_OffColor);
			m_OffBlackPen = new Pen(this.FadeColor(m_OffColor, Color.Black, 1, 1), 1);
			m_OffWhitePen = new Pen(this.FadeColor(m_OffColor, Color.White, 1, 2), 2);
			

			m_PenAndBrushCreated = true;
		}
		
		
		//Paint
		protected override void OnPaint(PaintEventArgs e)
		{
			// Any exception from copying the image is swallowed, so that paint pass draws nothing.
			try 
			{
				if (m_Value)
				{
					m_On.PaintToScreen(e.Graphics);
				}
				else
				{
					m_Off.PaintToScreen(e.Graphics);
				}
			}
			catch
			{} 
		}

		public void PaintToScreen(Graphics g)
		{
			try 
			{
				if (m_Value)
				{
					m_On.PaintToScreen(g);
				}
				else
				{
					m_Off.PaintToScreen(g);
				}
			}
			catch
			{} 
		}
		
		/// <summary>
		/// Nothing is drawn here; OnPaint copies an image the size of the whole control.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			;	//Don't allow the background to paint
		}

		protected override void OnSizeChanged(System.EventArgs e)
		{
			base.OnSizeChanged(e);
			// Both buffers are recreated at the new size before the repaint, so the copied image
			// matches the control.
			this.BuildImage();		
			Invalidate();
		}

		//=====================================================================================
		protected void BuildImage()
		{
			try 
			{
				Graphics OnGraphics = m_On.CreateMemoryGraphics(this.Size);
				Graphics OffGraphics = m_Off.CreateMemoryGraphics(this.Size);

				int width = this.Size.Width;
				int height = this.Size.Height;

				if (!m_PenAndBrushCreated)
				{
					CreatePenAndBrush();
				}

				// The highlight width is one eighth of the height, rounded down: a height of 40
				// gives a 5-pixel arc.
				int iWidth = height >>3;
				m_OnWhitePen.Width = iWidth;
				m_OffWhitePen.Width = iWidth;
			
				// Under 3 pixels each image is a solid fill of its colour; under 8 it is a plain
				// filled ellipse; otherwise the ellipse also gets a highlight arc and a darker
				// outline.
				if ((width < 3) || (height < 3))
				{
					m_On.EraseBackground(ForeColor);
					m_Off.EraseBackground(m_OffColor);
				}
				else if ((width < 8) || (height < 8))
				{
					m_On.EraseBackground(BackColor);
					OnGraphics.FillEllipse(m_OnBrush, 1, 1, width - 3, height - 3);
					m_Off.EraseBackground(BackColor);
					OffGraphics.FillEllipse(m_OffBrush, 1, 1, width - 3, height - 3);
				}
				else
				{
					m_On.EraseBackground(BackColor);
					OnGraphics.FillEllipse(m_OnBrush, 1, 1, width - 3, height - 3);
					// The on highlight starts at the top and sweeps 90 degrees anticlockwise to
					// the left, so it lights the upper-left quarter; the off arc, from 0 to 90,
					// lies on the lower right.
					OnGraphics.DrawArc(m_OnWhitePen, 3, 3 ,width - 8, height - 8, -90, -90 );
					OnGraphics.DrawEllipse(m_OnBlackPen, 1, 1, width - 3, height - 3); 
					m_Off.EraseBackground(BackColor);
					OffGraphics.FillEllipse(m_OffBrush, 1, 1, width - 3, height - 3);
					OffGraphics.DrawArc(m_OffWhitePen, 3, 3 ,width - 7, height - 7, 0, 90);
					OffGraphics.DrawEllipse(m_OffBlackPen, 1, 1, width- 3, height - 3);
				}

			}
			catch
			{}
		
		}

		public Color FadeColor(System.Drawing.Color c1, System.Drawing.Color c2, int i1, int i2)
		{
			// Each channel is a weighted average with integer division; i1 + i2 must not be zero,
			// and the result is always opaque.
			int r = ((i1 * c1.R) + (i2 * c2.R))/(i1 + i2);
			int g = ((i1 * c1.G) + (i2 * c2.G))/(i1 + i2);
			int B = ((i1 * c1.B) + (i2 * c2.B))/(i1 + i2);
			return Color.FromArgb(r, g, B);

		}


		public void LEDControl_ColorChanged(object sender, System.EventArgs e)
		{
			// Only the pens and brushes are remade; the images keep the old colours until
			// BuildImage next runs.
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
			this.ResumeLayout(false);
		}
		#endregion
	}
}
