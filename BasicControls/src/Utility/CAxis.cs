/*
 * Maps a logical value range onto a pixel length and draws grid lines with labels along it.
 * GetLogicStep must run before ToPhycical or LogicScale are read, because it is where the scale
 * and offset are computed; DrawGrid calls it first. DrawGrid then walks the range tick by tick,
 * drawing a line for each tick. Each tick gets either its numeric value or, in the trip/close
 * label modes, fixed text at chosen values.
 */
using System;
using System.Drawing;

namespace Utility
{
	public class CAxis
	{
		protected float m_Scale;
		protected float m_Offset;
		protected float m_LogicMax;
		protected string m_AxisUnit;
		protected float m_LogicMin;
		protected bool m_Vertical;
		protected Point m_Location;
		protected int m_Length;
		protected bool m_ShowLabel=true;
		protected int m_Step=30;
		protected float m_MinimumLogicStep;

		/// <summary>
		/// Label modes used only by the vertical branch of DrawGrid. The 2poles mode applies only
		/// with a non-empty enabledPhases and wins over 3phase, which wins over TripRecloseLabels
		/// (Trip at 1, Close at 2).
		/// </summary>
		protected bool m_TripRecloseLabels;
		protected bool m_TripRecloseLabels3phase;
		protected bool m_TripRecloseLabels2poles;
		public CAxis()
		{
			this.m_ShowLabel=true;
		}
		public float LogicMax
		{
			set
			{
				this.m_LogicMax=value;
			}
			get
			{
				return this.m_LogicMax;
			}
		}
		[System.ComponentModel.DefaultValue(true)]
		public bool ShowLabel
		{
			set
			{
				this.m_ShowLabel=value;
			}
			get
			{
				return this.m_ShowLabel;
			}
		}
		[System.ComponentModel.DefaultValue((string)null)]
		public string AxisUnit
		{
			set
			{
				this.m_AxisUnit=value;
			}
			get
			{
				return this.m_AxisUnit;
			}
		}
		public float LogicMin
		{
			set
			{
				this.m_LogicMin=value;
			}
			get
			{
				return this.m_LogicMin;
			}
		}
		public bool Vertical
		{
			set
			{
				this.m_Vertical=value;
			}
			get
			{
				return this.m_Vertical;
			}
		}
		public Point Location
		{
			set
			{
				this.m_Location=value;
			}
			get
			{
				return this.m_Location;
			}
		}
		public int Length
		{
			set
			{
				this.m_Length=value;
			}
			get
			{
				return this.m_Length;
			}
		}
		[System.ComponentModel.DefaultValue(30)]
		public int Step
		{
			set
			{
				this.m_Step=value;
			}
			get
			{
				return this.m_Step;
			}
		}
		public float MinimumLogicStep
		{
			set
			{
				this.m_MinimumLogicStep=value;
			}
			get
			{
				return this.m_MinimumLogicStep;
			}
		}
		public bool TripRecloseLabels
		{
			set
			{
				this.m_TripRecloseLabels=value;
			}
			get
			{
				return this.m_TripRecloseLabels;
			}
		}
		public bool TripRecloseLabels3Phase
		{
			set
			{
				this.m_TripRecloseLabels3phase=value;
			}
			get
			{
				return this.m_TripRecloseLabels3phase;
			}
		}
		public bool TripRecloseLabels2poles
		{
			set
			{
				this.m_TripRecloseLabels2poles=value;
			}
			get
			{
				return this.m_TripRecloseLabels2poles;
			}
		}
		public float LogicScale
		{
			get
			{
				return this.m_Scale;
			}
		}
		public int ToPhycical(float size)
		{
			// Valid only after GetLogicStep has set m_Scale and m_Offset; LogicMin then maps to 0
			// and LogicMax to Length.
			return (int)(this.m_Scale*size+this.m_Offset);
		}
		public float GetLogicStep()
		{
			float f1=this.m_LogicMax-this.m_LogicMin;
			// Scale and offset map LogicMin to pixel 0 and LogicMax to Length; they assume
			// LogicMax differs from LogicMin.
			this.m_Scale=this.m_Length/f1;
			this.m_Offset=-this.m_Length*this.m_LogicMin/f1;
			// Base-10 logarithm of the logical span covered by Step pixels, which is the raw tick
			// size.
			double d1=Math.Log10(f1*this.m_Step/this.m_Length);
			int i1;
			if(d1>=0)
			{
				i1=(int)(d1+0.1f);
			}
			else
			{
				// For negative logs, i1 is taken one lower so that d1-i1 stays positive; d1=-0.5
				// gives i1=-1 and a mantissa d2 of about 3.16.
				i1=(int)(d1-0.1f)-1;
			}
			double d2=Math.Pow(10,d1-i1);
			double d3=Math.Pow(10,i1);
			int i2=(int)(d2+0.1f);
			// The mantissa is rounded up to a nice factor: i2 below 1 gives 1, i2 of 1 gives 2, 2
			// to 4 gives 5, 5 to 9 gives 10, and 10 or more stays 20.
			int i3=20;
			if(i2<10)
			{
				i3=10;
			}
			if(i2<5)
			{
				i3=5;
			}
			if(i2<2)
			{
				i3=2;
			}
			if(i2<1)
			{
				i3=1;
			}
			// Example: range 0 to 100, Length 300, Step 30 gives a raw size of 10, so d1=1, i1=1,
			// d2=1, i2=1, i3=2, and the step is 20.
			float f2=(float)(i3*d3);
			// MinimumLogicStep acts as a floor on the returned step.
			if(!(f2<this.m_MinimumLogicStep))
			{
				return f2;
			}
			else
			{
				return this.m_MinimumLogicStep;
			}
		}
		public void DrawGrid(Graphics g, Pen pen, Font font, int length, bool showLabel, string[] enabledPhases)
		{
			float f1;
			int i1;
			string s1;
			f1=this.GetLogicStep();
			if(this.m_Vertical)
			{
				const string tp="Trip";
				const string cl="Close";

				float f2=m_LogicMin;
				while(f2<=m_LogicMax)
				{
					// Snaps the value to a multiple of the step, truncating toward zero after a
					// 0.01 nudge. With LogicMin 0.3 and step 0.5, the first pass yields 0, which
					// the next check skips, and the second yields 0.5. Snapping is what lets the
					// exact comparisons with 3.5, 4 and so on match.
					f2=(int)(f2/f1+((f2>=0)?0.01f:-0.01f))*f1;//消除 浮点计算中的误差
					if(f2>=m_LogicMin)
					{
						// Screen Y grows downward, so larger values are drawn higher above
						// Location.Y.
						i1=m_Location.Y-(int)(m_Scale*f2 + m_Offset);
						// The zero line is drawn light gray instead of with the given pen.
						if(f2==0)
							g.DrawLine(Pens.LightGray,m_Location.X,i1,m_Location.X+length,i1);
						else
							g.DrawLine(pen,m_Location.X,i1,m_Location.X+length,i1);
						if(m_ShowLabel && showLabel)
						{
							// With one enabled phase, only 3.5, 4 and 4.5 get labels. With two or
							// more, the first two phases are used and 2, 2.5 and 3 are labelled
							// too.
							if(this.m_TripRecloseLabels2poles && enabledPhases!=null && enabledPhases.Length!=0)
							{
								const string p1CloseA="P{0}(Ph {1})";
								if(enabledPhases.Length==1)
								{
									string enabledPhase = enabledPhases[0];
									s1="";
									if(f2==3.5f)
										s1=tp;
									else if(f2==4)
										s1=string.Format(p1CloseA, "1", enabledPhase);
									else if(f2==4.5f)
										s1=cl;
									if(s1!="")
									{
										SizeF size=g.MeasureString(s1,font);
										g.DrawString( s1, font, Brushes.Black ,this.m_Location.X-size.Width-2,i1-size.Height/2);
                                    }
								}
								else
								{
									string enabledPhaseA =  enabledPhases[0];
									string enabledPhaseB =  enabledPhases[1];
									s1="";
									if(f2==2.0f || f2==3.5f)
										s1=tp;
									else if(f2==4)
										s1=string.Format(p1CloseA, "1", enabledPhaseA);
									else if(f2==2.5f)
										s1=string.Format(p1CloseA, "2", enabledPhaseB);
									else if(f2==3f || f2==4.5f)
										s1=cl;
									if(s1!="")
									{
										SizeF size=g.MeasureString(s1,font);
										g.DrawString( s1, font, Brushes.Black ,this.m_Location.X-size.Width-2,i1-size.Height/2);
									}
								}
							}
							else if(this.TripRecloseLabels3Phase)
							{
								s1="";
								if(f2==0.5f)
									s1=tp;
								else if(f2==1)
									s1="Ph C ";
								else if(f2==1.5f)
									s1=cl;
								else if(f2==2)
									s1=tp;
								else if(f2==2.5f)
									s1="Ph B ";
								else if(f2==3)
									s1=cl;
								else if(f2==3.5f)
									s1=tp;
								else if(f2==4)
									s1="Ph A ";
								else if(f2==4.5f)
									s1=cl;
								if(s1!="")
								{
									SizeF size=g.MeasureString(s1,font);
									g.DrawString( s1, font, Brushes.Black ,this.m_Location.X-size.Width-4,i1-size.Height/2);
								}
							}
							else if(!this.m_TripRecloseLabels)
							{
								// The default mode prints the numeric value to the left of the
								// line.
								s1=Convert.ToString(f2);
								SizeF size=g.MeasureString(s1,font);
								g.DrawString( s1, font, Brushes.Black ,this.m_Location.X-size.Width-4,i1-size.Height/2);
							}
							else
							{
								if(f2==1)
								{
									s1="Trip";
									SizeF size=g.MeasureString(s1,font);
									g.DrawString( s1, font, Brushes.Black ,this.m_Location.X-size.Width-4,i1-size.Height/2);
								}
								else if(f2==2)
								{
									s1="Close";
									SizeF size=g.MeasureString(s1,font);
									g.DrawString( s1, font, Brushes.Black ,this.m_Location.X-size.Width-4,i1-size.Height/2);
								}
							}
						}
					}
					f2+=f1;
				}
				// The unit is written at the top end of the vertical axis.
				if(this.m_AxisUnit!=null && this.m_AxisUnit.Length>0)
				{
					g.DrawString(this.m_AxisUnit, font, Brushes.Black ,this.m_Location.X+1,this.m_Location.Y-this.m_Length+1);
				}
			}
			else
			{
				float f3=this.m_LogicMin;
				while(f3<=this.m_LogicMax)
				{
					f3=(int)(f3/f1+((f3>=0)?0.01f:-0.01f))*f1;//消除 浮点计算中的误差
					if(f3>=this.m_LogicMin)
					{
						// On a horizontal axis, X grows with the value from Location.X, lines run
						// upward by length, and labels are centred below each line.
						i1=m_Location.X+ (int)(m_Scale*f3 + m_Offset);
						if(f3==0)
							g.DrawLine(Pens.LightGray,i1,m_Location.Y,i1,m_Location.Y-length);
						else
							g.DrawLine(pen,i1,m_Location.Y,i1,m_Location.Y-length);
						if(m_ShowLabel && showLabel)
						{
							s1=Convert.ToString(f3);
							SizeF size=g.MeasureString(s1,font);
							g.DrawString( s1, font, Brushes.Black ,i1-size.Width/2,this.m_Location.Y+size.Height/2-2);
						}
					}
					f3+=f1;
				}
				if(this.m_AxisUnit!=null && this.m_AxisUnit.Length>0)
				{
					SizeF size=g.MeasureString(m_AxisUnit, font);
					// The unit is drawn right-aligned at the far end, just above the axis.
					g.DrawString(this.m_AxisUnit, font, Brushes.Black ,this.m_Location.X+this.m_Length-size.Width-1,this.m_Location.Y-size.Height-1);
				}
			}
		}
	}
}
