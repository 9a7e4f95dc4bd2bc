/*
 * Draws a phasor diagram of a collection of vectors into an off-screen CMemoryGraph and copies it
 * to a host control on each paint, optionally mirroring magnitudes and angles into a ListView.
 * Setting Canvas hooks paint and resize, and setting CanvasSize (also done on every resize)
 * recomputes origin and radii and redraws, so Canvas and PannelFont must be set before the first
 * size is applied. The dial with its twelve labelled ticks is drawn once and cached until Refresh
 * or a resize clears m_bPannelCreated. UpdatePhasors only wipes the inner face and redraws the
 * vectors, each scaled against the largest magnitude in its group.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing; 
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Setpoint;
using DeviceDataSet;

namespace Utility
{
	public  class CVectorsGraph : IDisposable
	{
		const int Xmargin = 30;
		const int Ymargin = 20;
		const int Padding = 8;
		const int Padding1 = 4;

		/// <summary>
		/// m_Phasors, m_VectorPens and the ListView rows share the same index, so SelectedIndex and
		/// EnalbeVector's index address all three.
		/// </summary>
		private CCollection<CPhasorVector> m_Phasors;
		private ListView m_List;
		private Control m_Canvas;
		
		/// <summary>
		/// Largest magnitude per group, indexed by GroupIndex and rebuilt on every DrawVectors
		/// call.
		/// </summary>
		private float[] m_MagMax;
		private Size m_Size;
		private Point m_Origin;

		private int Rx;  // X axis radius
		private int Ry;  // Y axis radius
		
		private Pen      m_PanelPen;
		private Pen      m_PanelTextPen;
		private SolidBrush m_BackgroundBrush;
		private SolidBrush m_PannelBrush;
		private Font     m_Font;

		CMemoryGraph     m_Graph;
		Pen[]            m_VectorPens;
		AdjustableArrowCap m_Cap;
		
		/// <summary>
		/// Twelve labels per direction, one per 30° tick starting at the top; DrawPannel picks the
		/// array from m_AngleClockwise.
		/// </summary>
		string[] m_PannelTextAntiClock={" 0"," +30"," +60","+90","+120","+150","180","-150","-120","-90","-60","-30"};
		string[] m_PannelTextClockwise={" 0"," -30"," -60","-90","-120","-150","180","+150","+120","+90"," +60","+30"};
		/// <summary>
		/// Per-label pixel offsets added to each label's position, indexed like the label arrays.
		/// </summary>
		int[] text_cx={4,4,4,4,3,1,-2,-4,-4,0,-5,-5};
		int[] text_cy={0,-1,-1,-1,0,0,0,1,1,0,0,0};
		/// <summary>
		/// Index of the highlighted phasor, or -1 for none; set from the ListView selection.
		/// </summary>
		public int SelectedIndex;
		public string AngleFormatString ="F0";
		protected bool   m_AngleClockwise=true;
		protected bool   m_ZeroDirectionUp=true;
		protected int    m_VectorPenWidth=1;

		public string CharOfDegree;

		// Flags
		private bool m_bPannelCreated;
		
		/// <summary>
		/// Invoked with the CMemoryGraph as sender and null arguments before each vector pass,
		/// letting callers draw into the buffer.
		/// </summary>
		public PaintEventHandler OnBeforeDrawVector;
		/// <summary>
		/// Invoked the same way once the dial has been rebuilt.
		/// </summary>
		public PaintEventHandler OnDrawPannel;

		// constructor
		public CVectorsGraph(CCollection<CPhasorVector> phasors)
		{
			CharOfDegree = '°'.ToString();
			m_Phasors=phasors;
			m_PanelPen=new Pen(Color.Black);
			m_PanelTextPen=new Pen(Color.Navy);
			m_BackgroundBrush=new SolidBrush(Color.White);
			m_PannelBrush=new SolidBrush(Color.Navy);
			m_Graph=new CMemoryGraph();
			SelectedIndex=-1;
			if (m_Phasors!=null)
			{  
				// One pen per phasor in its colour, all sharing a single arrow cap that puts the
				// head at the line's end.
				m_VectorPens=new Pen[m_Phasors.Count];
				m_Cap=new AdjustableArrowCap(5,5,true);
				m_Cap.WidthScale=0.5f;
				int maxGroupIndex=0;
				for (int i=0;i<m_Phasors.Count;i++)
				{
					CPhasorVector p=(CPhasorVector) m_Phasors[i];
					if (p.GroupIndex>maxGroupIndex) maxGroupIndex=p.GroupIndex;
					m_VectorPens[i]=new Pen(p.Color);
					m_VectorPens[i].Width=1f;
					m_VectorPens[i].CustomEndCap=m_Cap;
				}
				// Sized to the highest GroupIndex plus one; for groups 0, 0 and 1 it holds two
				// entries.
				m_MagMax=new float[maxGroupIndex+1];
				
			}
			m_bPannelCreated=false;
		}

		protected bool m_bFixedXYRatio=false;

		#region  propertis
		public Font PannelFont
		{
			set{m_Font=value;}
		}

		public bool AngleClockwise
		{
			get{return m_AngleClockwise;}
			set{m_AngleClockwise=value;}
		}

		public bool ZeroDirectionUp
		{
			get{return m_ZeroDirectionUp;}
			set{m_ZeroDirectionUp=value;}
		}

		public bool FixedXYRatio
		{
			get{return m_bFixedXYRatio;}
			set{m_bFixedXYRatio=value;}
		}

		[DefaultValue(1)]
		public int VectorPenWidth
		{
			get{return m_VectorPenWidth;}
			set{m_VectorPenWidth=value;}
		}

		public CMemoryGraph MemoryGraph
		{
			get{return m_Graph;}
		}

		public Point Origin
		{
			get {return m_Origin;}
		}

		public int RadiusX
		{
			get {return Rx;}
		}

		public int RadiusY
		{
			get {return Ry;}
		}
		
		public System.Windows.Forms.ListView ListVectors
		{
			set{
				   m_List=value;
				   if (m_List!=null)
				   {
					   // Rows are appended in phasor order and later addressed by that same index,
					   // so the list must start empty for UpdateValue and EnalbeVector to hit the
					   // right rows.
					   m_List.SelectedIndexChanged+=new EventHandler(ListVector_SelectedIndexChanged);
					   // Make Listview
					   if (m_Phasors==null) return;
					   m_List.BeginUpdate();
					   for (int i=0;i<m_Phasors.Count;i++)
					   {
						   CPhasorVector p=(CPhasorVector) m_Phasors[i];
						   ListViewItem item=new ListViewItem(p.Name);
						   // Without this, the per-sub-item ForeColor below would be overridden by
						   // the item's own style.
						   item.UseItemStyleForSubItems=false;
						   item.SubItems.Add("0  "+p.Unit);
                           item.SubItems.Add("0" + CharOfDegree);
						   item.SubItems[0].ForeColor = p.Enable?p.Color:System.Drawing.Color.LightGray;
						   item.SubItems[1].ForeColor=p.Enable?p.Color:System.Drawing.Color.LightGray;
						   item.SubItems[2].ForeColor=p.Enable?p.Color:System.Drawing.Color.LightGray;
						   m_List.Items.Add(item);
					   }
					   m_List.EndUpdate();
				   }
			   }
		}


		/// <summary>
		/// Rewrites the magnitude and angle columns from the current phasor values; relies on the
		/// rows built by the ListVectors setter.
		/// </summary>
		public void UpdateValue()
		{
			if (m_List!=null)
			{
				m_List.BeginUpdate();
				for (int i=0;i<m_Phasors.Count;i++)
				{
					CPhasorVector p=(CPhasorVector)m_Phasors[i];
					m_List.Items[i].SubItems[1].Text=p.Vector.Magnitude.ToString(p.FormatString)+"  "+p.Unit;
					m_List.Items[i].SubItems[2].Text=p.Vector.Angle.ToString(AngleFormatString)+ CharOfDegree;
				}
				m_List.EndUpdate();
			}
		}
		#endregion
		
		
		public void Refresh()
		{
			m_bPannelCreated=false;
			Draw();
		}

		/// <summary>
		/// Needs Canvas to have been set, since it invalidates that control after redrawing the
		/// vectors.
		/// </summary>
		private void ListVector_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_List.SelectedItems.Count==1)	SelectedIndex=m_List.SelectedIndices[0];
			else                                SelectedIndex=-1;
			UpdatePhasors();
			m_Canvas.Invalidate();
		}

		/// <summary>
		/// Sets control where vector graph will be drawn
		/// </summary>
		public Control Canvas
		{
			set
			{
				m_Canvas=value;
				m_Canvas.Paint+=new PaintEventHandler(On_Paint);
				m_Canvas.SizeChanged+=new EventHandler(On_SizeChanged);
			}
		}
        public Point Location
        {
            set { m_Graph.Location = value; }
        }

		private void On_Paint(object sender, PaintEventArgs e)
		{
			m_Graph.PaintToScreen(e.Graphics);
		}
		
		private void On_SizeChanged(object sender, EventArgs e)
		{
			// Clearing the flag makes the next Draw rebuild the dial for the new size.
			m_bPannelCreated=false;
			CanvasSize=m_Canvas.Size;
			m_Canvas.Invalidate();
		}

		/// <summary>
		/// Set the size of the Graph framework. The member variables of Origin and Panel parameters 
		/// are also set by this property. The actual draw function is Draw().
		/// </summary>
		public Size CanvasSize
		{
			get{return m_Size;}
			set
			{
				m_Size=value;
				m_Graph.CreateMemoryGraphics(value);
				
				// For a 400x300 canvas: r1 = 200-30-8 = 162 and r2 = 150-20-8 = 122, so a fixed
				// ratio gives a 122-pixel circle, otherwise a 162 by 122 ellipse.
				m_Origin.X=m_Size.Width/2;
				m_Origin.Y=m_Size.Height/2;
				if (m_bFixedXYRatio) 
				{
					int r1=m_Size.Width/2-Xmargin-Padding;
					int r2=m_Size.Height/2-Ymargin-Padding;
					if (r1>r2){Rx=r2;Ry=r2;}
					else      {Rx=r1;Ry=r1;}
				}
				else
				{
					Rx=m_Size.Width/2-Xmargin-Padding;  
					Ry=m_Size.Height/2-Ymargin-Padding;
				}
			
				Draw();  
			}
		}
		

		/// <summary>
		/// Redraws all components 
		/// </summary>
		public void Draw()
		{
			// Skips drawing when the area cannot hold both margins and paddings: height below 56
			// or width below 76 pixels.
			if ((m_Size.Height<Ymargin+Ymargin+Padding+Padding)||(m_Size.Width<Xmargin+Xmargin+Padding+Padding)) return;
			DrawPannel(m_Graph.MemoryGraphics);
			DrawVectors(m_Graph.MemoryGraphics);
		}

		/// <summary>
		/// Erases old vectors and redraws vectors. 
		/// </summary>
		public void UpdatePhasors()  
		{
			if ((m_Size.Height<Ymargin+Ymargin+Padding+Padding)||(m_Size.Width<Xmargin+Xmargin+Padding+Padding)) return;
			// Fills one pixel past the vector radius to wipe old vectors while leaving the rings
			// and tick labels, which lie at Rx+Padding and beyond.
			m_Graph.MemoryGraphics.FillEllipse(m_BackgroundBrush,m_Origin.X-Rx-1,m_Origin.Y-Ry-1,Rx+Rx+2,Ry+Ry+2);
			DrawVectors(m_Graph.MemoryGraphics);
		}


		/// <summary>
		/// Changes only the Enable flag and row colours; the graph shows it after the next
		/// UpdatePhasors or Draw.
		/// </summary>
		public void EnalbeVector(int index,bool enabled)
		{
			m_Phasors[index].Enable=enabled;
			if (m_List!=null)
			{
				Color c = enabled?m_Phasors[index].Color:Color.LightGray;
				m_List.Items[index].SubItems[0].ForeColor=c;
				m_List.Items[index].SubItems[1].ForeColor=c;
				m_List.Items[index].SubItems[2].ForeColor=c;
			}
		}

		/// <summary>
		/// Vectors will be oriented according to the given Reference Vector's angle
		/// </summary>
		/// <param name="reference">Use a CComplex(1,0) for UpZero, Use a CComplex(0,-1) for rightZero</param>
		public bool SetReference(CComplex reference)
		{
            bool ok = true;
            float magnitude = reference.Magnitude;
            // A reference whose magnitude is below 0.01 is replaced by (1,0) and false is
            // returned; otherwise it is scaled to unit length, so (3,4) becomes (0.6,0.8).
            if (magnitude < 0.01)
            {
                reference.R = 1;
                reference.I = 0;
                ok = false;
            }
            else
            {
                reference.R /= magnitude;
                reference.I /= magnitude;
            }
			// Each phasor's Vector is passed the unit reference through Conjugate.
			for (int i=0;i<m_Phasors.Count;i++)	
				((CPhasorVector)m_Phasors[i]).Vector.Conjugate(reference);
            return ok;
		}

		private void DrawPannel(Graphics graph)
		{
			// The first pass after a reset erases to the host's BackColor and draws the white
			// face, rings and labelled ticks; later passes only clear the inner face.
			if (!m_bPannelCreated)
			{
				m_Graph.EraseBackground(m_Canvas.BackColor);
				float sin,cos,x,y;
				// draw outter circle

				if (m_bFixedXYRatio)
				{
					int sx1=Rx+Padding;
					int sy1=Ry+Padding;
					graph.FillEllipse(m_BackgroundBrush,m_Origin.X-sx1+1,m_Origin.Y-sy1+1,sx1+sx1-2,sy1+sy1-2);  
					graph.DrawEllipse(m_PanelPen,m_Origin.X-sx1,m_Origin.Y-sy1,sx1+sx1,sy1+sy1);  
					graph.DrawEllipse(Pens.Gray,m_Origin.X-sx1+2,m_Origin.Y-sy1+2,sx1+sx1-4,sy1+sy1-4);  
				}
				else
				{
					graph.FillEllipse(m_BackgroundBrush,Xmargin+1,Ymargin+1,m_Size.Width-Xmargin-Xmargin-2,m_Size.Height-Ymargin-Ymargin-2);  
					graph.DrawEllipse(m_PanelPen,Xmargin,Ymargin,m_Size.Width-Xmargin-Xmargin,m_Size.Height-Ymargin-Ymargin);  
					graph.DrawEllipse(Pens.Gray,Xmargin+2,Ymargin+2,m_Size.Width-Xmargin-Xmargin-4,m_Size.Height-Ymargin-Ymargin-4);  
				}

				string[] textdata = m_AngleClockwise? m_PannelTextClockwise:m_PannelTextAntiClock;

				for (int i=0;i<12;i++)
				{
					// Tick i sits at i*30 degrees clockwise from the top (Xmargin is 30), with sin
					// giving the horizontal and -cos the vertical offset.
					sin=(float)Math.Sin((Xmargin)*i*Math.PI/180);
					cos=(float) -Math.Cos((Xmargin)*i*Math.PI/180);
					x=(Rx+Padding)*sin+m_Origin.X;
					y=(Ry+Padding)*cos+m_Origin.Y;
                    // Each tick runs Padding1 pixels inward from the ring at Rx+Padding.
                    graph.DrawLine(m_PanelPen,x,y,x-Padding1*sin,y-Padding1*cos);
					x=(Rx+Padding+12)*sin+m_Origin.X;
					y=(Ry+Padding+Padding)*cos+m_Origin.Y;
					// With zero pointing right, labels shift by nine places, so index 3, the
					// right-hand tick, shows the first label.
					string s = m_ZeroDirectionUp? textdata[i]:textdata[(i+9)%12];
                    graph.DrawString(s,m_Font,m_PannelBrush,x+text_cx[i]-12,y+text_cy[i]-6);
				}
				if (OnDrawPannel!= null) OnDrawPannel(m_Graph,null);
				m_bPannelCreated=true;
				return;
			}
			else
			{
				m_Graph.MemoryGraphics.FillEllipse(m_BackgroundBrush,m_Origin.X-Rx-1,m_Origin.Y-Ry-1,Rx+Rx+2,Ry+Ry+2);
			}
		}

		private void DrawVectors(Graphics graph)
		{
			if (OnBeforeDrawVector!=null) OnBeforeDrawVector(m_Graph,null);
			if (m_Phasors==null) return;
			float x,y,ph,magnitude;
			bool bSelected=false;
			// Starting each group at a tiny positive value keeps the divisions below from dividing
			// by zero when every magnitude is 0.
			for (int i = 0; i < m_MagMax.Length; i++) 					m_MagMax[i] = 0.000001f;

			// Every phasor counts toward its group's maximum, including disabled ones and those
			// under Threshold, so the longest drawn vector may fall short of the radius.
			for (int i=0;i<m_Phasors.Count;i++)
			{
				CPhasorVector p=((CPhasorVector)m_Phasors[i]);
				magnitude=p.Vector.Magnitude;
				if (magnitude > m_MagMax[p.GroupIndex]) m_MagMax[p.GroupIndex] = magnitude;
			}

			for (int i=0;i<m_Phasors.Count;i++)
			{
				CPhasorVector p=((CPhasorVector)m_Phasors[i]);
				if (p.Enable == false) continue;
				magnitude=p.Vector.Magnitude;
				if (magnitude < p.Threshold) continue;
				// The selected phasor is skipped here and drawn last, at double width, so it lies
				// on top of the others.
				if (SelectedIndex == i) {bSelected= true; continue;}

				// x is the vertical and y the horizontal share of the endpoint; with zero up and
				// clockwise angles, (0, max) ends at the left edge under the +90 label, and
				// anticlockwise it ends on the right under its +90.
				if (m_ZeroDirectionUp) 
				{
					// Dividing by the group maximum makes the largest vector in each group reach
					// the full radius; in a group of 100 and 50, the 50 spans half.
					x=p.Vector.R / m_MagMax[p.GroupIndex];
					y=p.Vector.I / m_MagMax[p.GroupIndex];
				}
				else
				{
					// With zero to the right, the real part maps to the horizontal axis, so in
					// clockwise mode (max, 0) ends at the right edge under the 0 label.
					y = (m_AngleClockwise ? -p.Vector.R : p.Vector.R) / m_MagMax[p.GroupIndex];
					x = (m_AngleClockwise ? p.Vector.I : -p.Vector.I) / m_MagMax[p.GroupIndex];
				}
				if (m_AngleClockwise) y=-y;
				// The width is reset each pass because the selected pen is widened below and would
				// otherwise stay wide.
				m_VectorPens[i].Width = m_VectorPenWidth;
				graph.DrawLine(m_VectorPens[i],(float)m_Origin.X,(float)m_Origin.Y,
					m_Origin.X+Rx*y,
					m_Origin.Y-Ry*x);
			}
			if (bSelected)
			{
				CPhasorVector p=((CPhasorVector)m_Phasors[SelectedIndex]);
				magnitude=p.Vector.Magnitude;
				if (m_ZeroDirectionUp)
				{
					x=p.Vector.R / m_MagMax[p.GroupIndex];
					y=p.Vector.I / m_MagMax[p.GroupIndex];
				}
				else
				{
					y = (m_AngleClockwise ? -p.Vector.R : p.Vector.R) / m_MagMax[p.GroupIndex];
					x = (m_AngleClockwise ? p.Vector.I : -p.Vector.I) / m_MagMax[p.GroupIndex];
				}
				if (m_AngleClockwise) y=-y;
				
				m_VectorPens[SelectedIndex].Width=m_VectorPenWidth*2;
				graph.DrawLine(m_VectorPens[SelectedIndex],(float)m_Origin.X,(float)m_Origin.Y,
					m_Origin.X+Rx*y,
					m_Origin.Y-Ry*x);
			}
		}

		/// <summary>
		/// Releases the drawing objects and the memory graph; the cap and vector pens exist only
		/// when phasors were given to the constructor.
		/// </summary>
		public void Dispose()
		{
			m_PanelPen.Dispose();
			m_PanelTextPen.Dispose();
			m_BackgroundBrush.Dispose();
			m_Graph.Dispose();
			if (m_Cap!=null) m_Cap.Dispose();
			if (m_VectorPens!=null)
				foreach (Pen p in m_VectorPens) p.Dispose();
		}
	}
}
