/*
 * Draws a radar chart on top of TSCMain, where each series is a closed outline whose vertex k lies
 * on spoke k at a distance proportional to its value. There are three kinds: ckRadar plots raw
 * values, ckSRadar stacks absolute values series by series, and ckS100Radar stacks each series'
 * percentage of its point's total. CalcPlotArea calls CalcMinMax to fix the value range and ring
 * step, then sizes a centered square and its radius. CalcChartData must run after it, because it
 * divides FRadius by the FCScale those two leave behind to get each vertex's pixel radius.
 * DrawChart paints the wall, series and grid, and hit-testing and hover focus reuse DrawRadar in
 * other modes; per-series style lives in the base class's integer slots 1 to 5.
 */
using System;
using Borland.Delphi;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Vcl;
using SCHint;
using SCMain;
using SCMisc;
using Borland.Vcl.Graphics;
using Borland.Vcl.Controls;
using Borland.Vcl.Classes;
using Borland.Vcl.Types;

namespace SCRadar
{
	/// <summary>
	/// Class TSCRadar
	/// </summary>
	public partial class TSCRadar : TSCMain
	{
		
		/// <summary>
		/// Chart kind. ckS100Radar is the only kind that reads and writes per-point percentages, so
		/// changing to or from it reallocates series data (see SetKind).
		/// </summary>
		internal TRKind FKind;
		internal TAxisOptions FAxis;
		internal Borland.Vcl.Graphics.TColor FWallColor;
		internal Borland.Vcl.Graphics.TColor FGridColor;
		internal THintOptions FHintOptions;
		/// <summary>
		/// FMin and FMax bound the plotted range. CalcMinMax always starts FMin at 0, and the
		/// circle's center stands for FMin.
		/// </summary>
		internal float FMin;
		internal float FMax;
		/// <summary>
		/// Value step between neighbouring rings, as returned by SCMisc.Unit.MinMax. FCScale is
		/// FMax minus FMin, the span that maps onto FRadius pixels.
		/// </summary>
		internal float FDiv;
		internal float FCScale;
		/// <summary>
		/// Square plot rectangle centered in the area left after label margins. FRadius is half its
		/// side and FCenter its middle; all three are set by CalcPlotArea and read by every drawing
		/// and hit-testing step.
		/// </summary>
		internal TRect FRPlot;
		internal int FRadius;
		internal TPoint FCenter;
		/// <summary>
		/// Optional fixed bound. When Enabled, ckRadar and ckSRadar start FMax from its Max, so
		/// data can raise the range but not pull it below that bound.
		/// </summary>
		internal TYInitValue FYInit;
		
		/// <summary>
		/// The series data is reallocated with a last flag that is true only when the new kind is
		/// ckS100Radar, the same flag AddRadar passes. A switch between ckRadar and ckSRadar leaves
		/// the data as it is. The whole chart is then recalculated.
		/// </summary>
		internal void SetKind(TRKind Value)
		{
			if (this.FKind != Value)
			{
				int LI;
				
				if (this.FKind == TRKind.ckS100Radar)
				{
					
					for (LI = 1; LI <= this.NSeries; LI++)
						sdReAllocData(LI, 1, 5, true, false);
				}
				if (Value == TRKind.ckS100Radar)
				{
					
					for (LI = 1; LI <= this.NSeries; LI++)
						sdReAllocData(LI, 1, 5, true, true);
				}
				this.FKind = Value;
				this.CUpdate(TCStatus.csCalcAll);
			}
		}
		
		/// <summary>
		/// Axis flags change the label margins in CalcPlotArea, so a full recalculation is
		/// requested rather than a plain redraw.
		/// </summary>
		internal void SetAxis(TAxisOptions Value)
		{
			if (this.FAxis != Value)
			{
				this.FAxis = Value;
				this.CUpdate(TCStatus.csCalcAll);
			}
		}
		
		/// <summary>
		/// Only stores the flags; they are read when a hint is built or focus is drawn, so no
		/// redraw is requested.
		/// </summary>
		internal void SetHintOptions(THintOptions Value)
		{
			this.FHintOptions = Value;
		}
		
		/// <summary>
		/// Slot 5 holds the fill flag as 0 or 1. A filled series is drawn as a polygon without
		/// markers and can be hit anywhere inside it.
		/// </summary>
		internal void SetFilled(int ASeries, bool Value)
		{
			base.sdSetAData(ASeries, 5, Value ? 1 : 0);
			this.CUpdate(TCStatus.csRedraw);
		}
		
		internal bool GetFilled(int ASeries)
		{
			return this.sdGetAData(ASeries, 5) != 0;
		}
		
		/// <summary>
		/// Index 1 sets the wall fill and 2 the ring color; any other index changes nothing but
		/// still triggers a redraw.
		/// </summary>
		internal void SetColor(int Index, Borland.Vcl.Graphics.TColor Value)
		{
			switch (Index)
			{
				case 1:
					this.FWallColor = Value;
					break;
				case 2:
					this.FGridColor = Value;
					break;
			}
			this.CUpdate(TCStatus.csRedraw);
		}
		
		/// <summary>
		/// Slot 1 stores the marker style as its byte value, and GetMarkerStyle casts it back
		/// through byte.
		/// </summary>
		internal void SetMarkerStyle(int ASeries, TMarkerStyle Value)
		{
			base.sdSetAData(ASeries, 1, (byte) Value);
			this.CUpdate(TCStatus.csRedraw);
		}
		
		internal TMarkerStyle GetMarkerStyle(int ASeries)
		{
			return (TMarkerStyle) ((byte) this.sdGetAData(ASeries, 1));
		}
		
		/// <summary>
		/// Index 0 maps to slot 2 (marker size) and 1 to slot 3 (pen width); DrawRadar multiplies
		/// both by FFontScale.
		/// </summary>
		internal void SetRInteger(int Index, int ASeries, int Value)
		{
			switch (Index)
			{
				case 0:
					base.sdSetAData(ASeries, 2, Value);
					break;
				case 1:
					base.sdSetAData(ASeries, 3, Value);
					break;
			}
			this.CUpdate(TCStatus.csRedraw);
		}
		
		/// <summary>
		/// Returns 1 for any index other than 0 or 1.
		/// </summary>
		internal int GetRInteger(int Index, int ASeries)
		{
			int result = 1;
			
			switch (Index)
			{
				case 0:  
					result = this.sdGetAData(ASeries, 2);
					break;
				case 1:  
					result = this.sdGetAData(ASeries, 3);
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Slot 4 holds the pen style. It only affects unfilled series, and DrawRadar resets the
		/// pen to solid after each outline.
		/// </summary>
		internal void SetPenStyle(int ASeries, Borland.Vcl.Graphics.TPenStyle Value)
		{
			base.sdSetAData(ASeries, 4, (int) Value);
			this.CUpdate(TCStatus.csRedraw);
		}
		
		internal Borland.Vcl.Graphics.TPenStyle GetPenStyle(int ASeries)
		{
			return (TPenStyle) ((byte) this.sdGetAData(ASeries, 4));
		}
		
		/// <summary>
		/// Hooked to the YInit object's OnChange. A new bound changes FMax, so everything is
		/// recalculated.
		/// </summary>
		internal void YInitValueChanged(object Sender)
		{
			this.CUpdate(TCStatus.csCalcAll);
		}
		
		/// <summary>
		/// Left empty, so a change in series count triggers no work in this class.
		/// </summary>
		protected internal override void NSeriesChanged(int NewSeries)
		{            
            
		}
		
		/// <summary>
		/// Keeps at least three spokes, so each outline is at least a triangle. At design time
		/// every series is refilled with random whole values from 1 to 9 (Random(9) yields 0 to 8),
		/// and points are labelled by their number.
		/// </summary>
		protected internal override void NPointChanged(int OldPoint)
		{
			
			if (this.NPoint < 3)
			{
				this.NPoint = 3;
			}
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
			{
				
				for (int SeriesNum = 1; SeriesNum <= this.NSeries; SeriesNum++)
				{
					
					for (int PointNum = 1; PointNum <= this.NPoint; PointNum++)
						base.sdSetValue(SeriesNum, PointNum, 1, (float) (Borland.Delphi.System.Unit.Random(9) + 1));
				}
				
				for (int PointNum = 1; PointNum <= this.NPoint; PointNum++)
					this.set_PointLabels(PointNum, Borland.Vcl.SysUtils.Unit.IntToStr(PointNum));
				this.CUpdate(TCStatus.csCalcAll);
			}
		}
		
		/// <summary>
		/// Legend entries are the series labels.
		/// </summary>
		protected internal override string LegendLabel(int Index)
		{
			string result = this.get_SeriesLabels(Index);
			return result;
		}
		
		/// <summary>
		/// CalcMinMax runs first so FMin, FMax, FDiv and FCScale are ready. ARect is then shrunk by
		/// the label margins and cut to a centered square. Example: if 304 by 252 pixels remain,
		/// Left moves by 26, the square is 252 wide and FRadius is 126.
		/// </summary>
		protected internal override void CalcPlotArea(TCanvas c, TRect ARect)
		{            
			this.CalcMinMax();
			this.FRPlot = ARect;
			
			// TW, half the width of "Wg" scaled by FFontScale, is the gap kept between labels and
			// the circle.
			int TW = c.TextWidth("Wg") / 2;
			TW = TW * this.FFontScale;
			int W = 0;
			int H = 0;
			for (int PointNum = 1; PointNum <= this.NPoint; PointNum++)
			{
				TRect R = Borland.Vcl.Types.Unit.Rect(0, 0, 0, 0);
				// The call with false fills R's Right and Bottom, which are read here as the
				// label's size.
				SCHint.Unit.DrawHText(c, this.get_PointLabels(PointNum), ref R, false);
				R.Right = R.Right * this.FFontScale;
				R.Bottom = R.Bottom * this.FFontScale;
				if (R.Right > W) W = R.Right;
				if (R.Bottom > H) H = R.Bottom;
			}
			// Each side loses the widest label plus TW horizontally and the tallest label
			// vertically, so DrawBackground can place labels just outside the circle.
			Borland.Vcl.Windows.Unit.InflateRect(ref this.FRPlot, - (W + TW), - H);
			if ((this.FAxis & TAxisOptions.aoVisible) != 0 &&
				(this.FAxis & TAxisOptions.aoLabel) != 0)
					Borland.Vcl.Windows.Unit.InflateRect(ref this.FRPlot, 0, - TW);
			
			W = this.FRPlot.Right - this.FRPlot.Left;
			H = this.FRPlot.Bottom - this.FRPlot.Top;
			// The longer side is trimmed equally at both ends so the circle fits the shorter side;
			// the integer halving can leave the square one pixel off center.
			if (W > H)
			{
				this.FRPlot.Left += (W - H) / 2;
				this.FRPlot.Right = this.FRPlot.Left + H;
				this.FRadius = H / 2;
			}
			else
			{
				this.FRPlot.Top += (H - W) / 2;
				this.FRPlot.Bottom = this.FRPlot.Top + W;
				this.FRadius = W / 2;
			}
			this.FCenter = Borland.Vcl.Types.Unit.Point(this.FRPlot.Left + this.FRadius, this.FRPlot.Top + this.FRadius);
		}
		
		/// <summary>
		/// Turns each value into a pixel distance from the center, stored in draw slot 1. RScale is
		/// pixels per value unit: with FRadius 100 and FCScale 10 it is 10.
		/// </summary>
		protected internal override void CalcChartData()
		{
			
			int PointNum;
			float S;
			float RScale;
			
			RScale = (float) (this.FRadius / this.FCScale);
			// For a plain radar the radius is (value - FMin) * RScale, so value 2 becomes 20
			// pixels in the example above.
			if (this.FKind == TRKind.ckRadar)
			{
				
				for (int SeriesNum = 1; SeriesNum <= this.NSeries; SeriesNum++)
				{
					
					for (PointNum = 1; PointNum <= this.NPoint; PointNum++)
						base.sdSetDraw(SeriesNum, PointNum, 1, (int) System.Math.Round((this.sdGetValue(SeriesNum, PointNum, 1) - this.FMin) * RScale));
				}
			}
			else
			{
				
				// For stacked kinds, S accumulates per point from series 1 upward, so each vertex
				// sits at the running total. ckSRadar adds absolute values and ckS100Radar adds
				// the percentages from CalcMinMax. Example: values 2 and 3 with RScale 10 give
				// radii 20 and 50.
				for (PointNum = 1; PointNum <= this.NPoint; PointNum++)
				{
					
					S = 0f;
					for (int SeriesNum = 1; SeriesNum <= this.NSeries; SeriesNum++)
					{
						if (this.FKind == TRKind.ckSRadar)
							S += (float) System.Math.Abs(this.sdGetValue(SeriesNum, PointNum, 1));
						else S += this.sdGetPercent(SeriesNum, PointNum);
						
						base.sdSetDraw(SeriesNum, PointNum, 1, (int) System.Math.Round(S * RScale));
					}
				}
			}
		}
		
		/// <summary>
		/// DrawBackground runs in both passes. Series and grid are painted only in the non-text
		/// pass, grid last so spokes and rings stay visible over filled polygons.
		/// </summary>
		protected internal override void DrawChart(TCanvas c, bool DrawText)
		{
			TSArea Pt = default(TSArea);
			
			this.DrawBackground(c, DrawText);
			
			if (!DrawText)
			{
				this.DrawRadar(c, TCMode.cmDraw, Borland.Vcl.Types.Unit.Point(0, 0), ref Pt, DrawText);
				this.DrawGrid(c);
			}
		}
		
		/// <summary>
		/// DrawRadar in cmCalcSArea mode fills in ASArea's Series (and Point for a marker hit) and
		/// returns whether APoint hit anything.
		/// </summary>
		protected internal override bool CalcSArea(TCanvas c, TPoint APoint, ref TSArea ASArea)
		{
			bool result = this.DrawRadar(c, TCMode.cmCalcSArea, APoint, ref ASArea, false);
			return result;
		}
		
		/// <summary>
		/// Builds the hint from the FHintOptions flags, joining parts with "&lt;br&gt;". It gives
		/// the series label, then, for a known point, the point label, the value, a stacked total
		/// for stacked kinds, and for ckS100Radar the percent and stacked percent.
		/// </summary>
		protected internal override string DefaultHint(TSArea ASArea)
		{
			string LHint = "";
			string l;
			if (THintOptions.hoSeries == (this.FHintOptions & THintOptions.hoSeries))
			{
				l = this.get_SeriesLabels(ASArea.Series);
				if (!string.IsNullOrEmpty(l))
				{
					LHint = l + "<br>";
				}
			}
			
			
			float F;
			bool LPos;
			string s;
			string s1;
			int i;
			// Point-level parts need a point index above 0; an area with only a series yields just
			// the series label.
			if (0 < ASArea.Point)
			{
				if (THintOptions.hoPoint == (this.FHintOptions & THintOptions.hoPoint))
				{
					l = this.get_PointLabels(ASArea.Point);
					if (!string.IsNullOrEmpty(l))
					{
						LHint = LHint + l + "<br>";
					}
				}
				if (THintOptions.hoValue == (this.FHintOptions & THintOptions.hoValue))
				{
					LHint += ValueLabelF(this.sdGetValue(ASArea.Series, ASArea.Point, 1));
				}
				s = "";
				// Applies to kinds comparing greater than ckRadar. From series 1 to the hovered
				// one, only values with the hovered value's sign are added. Example: values 4, -2,
				// 3 with series 3 hovered give 7, shown as "(7)", with a leading space when the
				// value is also shown.
				if (TRKind.ckRadar < this.FKind &&
					THintOptions.hoStackedValue == (this.FHintOptions & THintOptions.hoStackedValue))
				{
					F = 0f;
					LPos = this.sdGetValue(ASArea.Series, ASArea.Point, 1) >= 0;
					
					for (i = 1; i <= ASArea.Series; i++)
					{
						float F1 = this.sdGetValue(i, ASArea.Point, 1);
						if (LPos)
						{
							if (F1 > 0)
							{
								F += F1;
							}
						}
						else
						{
							if (F1 < 0)
							{
								F += F1;
							}
						}
					}
					s = "(" + ValueLabelF(F) + ")";
					if (THintOptions.hoValue == (this.FHintOptions & THintOptions.hoValue))
					{
						s = " " + s;
					}
				}
				// Each section ends in "<br>", so a non-empty LHint always ends with that
				// four-character separator.
				LHint = LHint + s + "<br>";
				if (this.Kind == TRKind.ckS100Radar)
				{
					if (THintOptions.hoPercent == (this.FHintOptions & THintOptions.hoPercent))
					{
						LHint = LHint + SCMain.Unit.PercentLabelF(this.sdGetPercent(ASArea.Series, ASArea.Point), false);
					}
					s1 = "";
					// Uses the same same-sign running sum as the stacked value, applied to the
					// stored percentages.
					if (THintOptions.hoStackedPercent == (this.FHintOptions & THintOptions.hoStackedPercent))
					{
						F = 0;
						LPos = this.sdGetPercent(ASArea.Series, ASArea.Point) >= 0;
						
						for (i = 1; i <= ASArea.Series; i++)
						{
							float F1 = this.sdGetPercent(i, ASArea.Point);
							if (LPos)
							{
								if (F1 > 0)
								{
									F += F1;
								}
							}
							else
							{
								if (F1 < 0)
								{
									F += F1;
								}
							}
						}
						s1 = SCMain.Unit.PercentLabelF(F, true);
						if (THintOptions.hoPercent == (this.FHintOptions & THintOptions.hoPercent))
						{
							s1 = " " + s1;
						}
					}
					LHint = LHint + s1 + "<br>";
				}
			}
			// Strips the trailing "<br>" so the hint does not end in an empty line.
			if (!string.IsNullOrEmpty(LHint))
			{
				int L = LHint.Length;
				if (LHint == null) LHint = string.Empty;
				if (L - 4 > LHint.Length)
				{
					LHint = LHint.PadRight(L - 4);
				}
				else
				{
					LHint = LHint.Substring(0, L - 4);
				}
			}
			return LHint;
		}
		
		/// <summary>
		/// Only acts when hoFocus is set. cmDrawSArea uses a not-xor pen, so repeating the same
		/// call erases the marker it drew; Show is not read.
		/// </summary>
		protected internal override void DrawFocus(TCanvas c, ref TSArea ASArea, bool Show)
		{
			if ((this.FHintOptions & THintOptions.hoFocus) != 0)
			{
				this.DrawLegendFocus(c, ref ASArea, false);
				
				if (ASArea.Series > 0 && ASArea.Point > 0)
					this.DrawRadar(c, TCMode.cmDrawSArea, Borland.Vcl.Types.Unit.Point(0, 0), ref ASArea, false);
			}
		}
		
		/// <summary>
		/// FMax is found per kind: ckRadar takes the largest absolute value, ckSRadar the largest
		/// per-point sum of absolute values, and ckS100Radar a fixed 99 while storing each value's
		/// percentage. MinMax then derives the ring step and may adjust FMin and FMax through its
		/// ref arguments.
		/// </summary>
		protected internal void CalcMinMax()
		{            
			float B;
			int SeriesNum, PointNum;
			if (this.FYInit.Enabled)
			{
				this.FMin = 0f;
				this.FMax = this.FYInit.Max;
			}
			else
			{
				this.FMin = 0f;
				// With no fixed bound FMax starts far below any data, so the first absolute value
				// replaces it.
				this.FMax = (float) (-SCMain.Unit.MaxDataValue);
			}
			if (this.FKind == TRKind.ckRadar)
			{
				
				for (SeriesNum = 1; SeriesNum <= this.NSeries; SeriesNum++)
				{
					
					for (PointNum = 1; PointNum <= this.NPoint; PointNum++)
					{
						
						B = (float) System.Math.Abs(this.sdGetValue(SeriesNum, PointNum, 1));
						if (B > this.FMax)
						{
							this.FMax = B;
						}
					}
				}
			}
			else
			{
				if (this.Kind == TRKind.ckSRadar)
				{
					// For ckSRadar with no fixed bound the start is 0, since sums of absolute
					// values are never negative.
					if (!this.FYInit.Enabled)
						this.FMax = 0f;
					
					for (PointNum = 1; PointNum <= this.NPoint; PointNum++)
					{
						
						B = 0;
						for (SeriesNum = 1; SeriesNum <= this.NSeries; SeriesNum++)
						{
							B += (float) System.Math.Abs(this.sdGetValue(SeriesNum, PointNum, 1));
						}
						if (B > this.FMax)
						{
							this.FMax = B;
						}
					}
				}
				else
				{
					this.FMax = 99;
					
					for (PointNum = 1; PointNum <= this.NPoint; PointNum++)
					{
						
						B = 0f;
						for (SeriesNum = 1; SeriesNum <= this.NSeries; SeriesNum++)
						{
							B += (float) System.Math.Abs(this.sdGetValue(SeriesNum, PointNum, 1));
						}
						// A point whose values are all zero would divide by zero; using 1 gives
						// every series 0 percent there.
						if (B == 0)
						{
							B = 1;
						}
						
						for (SeriesNum = 1; SeriesNum <= this.NSeries; SeriesNum++)
						{
							// Example: values 2, -3 and 5 have an absolute total of 10, giving 20,
							// 30 and 50 percent.
							this.sdSetPercent(SeriesNum, PointNum, (float) (100 * System.Math.Abs(this.sdGetValue(SeriesNum, PointNum, 1)) / B));
						}
					}
				}
			}
			this.FDiv = SCMisc.Unit.MinMax(ref this.FMin, ref this.FMax, this.FMin, this.FMax);
			this.FCScale = this.FMax - this.FMin;
		}
		
		/// <summary>
		/// The non-text pass paints the wall circle. The text pass places point labels outside the
		/// circle and, when the axis shows labels, writes one value label per ring along the upward
		/// spoke.
		/// </summary>
		protected internal void DrawBackground(TCanvas c, bool DrawText)
		{
			TPoint P;
			
			
			int W = c.TextWidth("Wg") / 2;
			W = W * this.FFontScale;
			if (!DrawText)
			{
				c.Brush.Style = Borland.Vcl.Graphics.TBrushStyle.bsSolid;
				c.Brush.Color = this.FWallColor;
				c.Pen.Color = this.ForeColor;
				c.Ellipse(this.FRPlot.Left, this.FRPlot.Top, this.FRPlot.Right, this.FRPlot.Bottom);
			}
			else
			{
				
				for (int PointNum = 1; PointNum <= this.NPoint; PointNum++)
				{
					
					TRect R = Borland.Vcl.Types.Unit.Rect(0, 0, 0, 0);
					SCHint.Unit.DrawHText(c, this.get_PointLabels(PointNum), ref R, false);
					
					// h and v are half the label box. Putting the box center at FRadius plus the
					// half-diagonal plus W keeps the whole box outside the circle at any spoke
					// angle.
					int h = R.Right / 2;
					
					int v = R.Bottom / 2;
					
					int r = (int) (this.FRadius + System.Math.Round(Borland.Delphi.System.Unit.Sqrt(h * h + v * v), 0) + W);
					P = this.CalcPoint(PointNum, r);
					R.Left = P.X - h;
					R.Right += R.Left;
					R.Top = P.Y - v;
					R.Bottom += R.Top;
					SCHint.Unit.DrawHText(c, "<center>" + this.get_PointLabels(PointNum), ref R, true);
				}
			}
			// Rings are walked from FMin in FDiv steps. With FCScale 10 and FDiv 2, StepSize is 5
			// and V takes 0, 2, ..., 10, one value more than steps. D is each ring's pixel radius,
			// from 0 to FRadius.
			float V = this.FMin - this.FDiv;
			
			int StepSize = (int) System.Math.Round((float) (this.FCScale / this.FDiv), 0);
			for (int i = 0; i <= StepSize; i++)
			{
				V += this.FDiv;
				
				int D = (int) (System.Math.Round((float) ((V - this.FMin) / this.FCScale) * this.FRadius, 0));
				if (DrawText && (this.FAxis & TAxisOptions.aoVisible) != 0 && (this.FAxis & TAxisOptions.aoLabel) != 0)
				{
					// Value labels sit just right of the upward spoke, W pixels above each ring's
					// height.
					c.TextOut(this.FCenter.X + W, this.FCenter.Y - D - W, this.ValueLabelF(V));
				}
			}
		}
		
		/// <summary>
		/// Draws spokes, inner rings and ticks with a clear brush so rings do not cover the series,
		/// then restores a solid brush for later drawing.
		/// </summary>
		protected internal void DrawGrid(TCanvas c)
		{
			int D;            
			
			float V;
			int StepSize;
			c.Brush.Style = Borland.Vcl.Graphics.TBrushStyle.bsClear;
			
			int TW = c.TextWidth("Wg") / 2;
			int TH = TW / 2;
			TH = TH * this.FFontScale;
			c.Pen.Color = this.ForeColor;
			
			// One spoke per point, from the rim to the center, at the same angles CalcPoint gives
			// the series vertices.
			for (int PointNum = 1; PointNum <= this.NPoint; PointNum++)
			{
				TPoint P = this.CalcPoint(PointNum, this.FRadius);
				SCMain.Unit.Line2D(c, P.X, P.Y, this.FCenter.X, this.FCenter.Y);
			}
			
			V = this.FMin - this.FDiv;
			StepSize = (int) System.Math.Round((float) (this.FCScale / this.FDiv), 0);
			for (int i = 0; i <= StepSize; i++)
			{
				V += this.FDiv;
				
				D = (int) (System.Math.Round((float) ((V - this.FMin) / this.FCScale) * this.FRadius, 0));
				// Rings skip i = 0 (radius 0) and the outermost step, leaving the rim to the wall
				// ellipse drawn by DrawBackground.
				if (0 < i && i < StepSize && TAxisOptions.aoGrid == (this.FAxis & TAxisOptions.aoGrid))
				{
					TRect R = Borland.Vcl.Types.Unit.Rect(this.FCenter.X - D, this.FCenter.Y - D, this.FCenter.X + D, this.FCenter.Y + D);
					c.Pen.Color = this.FGridColor;
					c.Ellipse(R.Left, R.Top, R.Right, R.Bottom);
				}
				// Ticks are short horizontal strokes 2*TH wide across the upward spoke at each
				// ring height, where the value labels are written.
				if (TAxisOptions.aoTick == (this.FAxis & TAxisOptions.aoTick))
				{
					c.Pen.Color = this.ForeColor;
					SCMain.Unit.Line2D(c, this.FCenter.X - TH, this.FCenter.Y - D, this.FCenter.X + TH, this.FCenter.Y - D);
				}
			}
			c.Brush.Style = Borland.Vcl.Graphics.TBrushStyle.bsSolid;
		}
		
		/// <summary>
		/// Point APoint is at (APoint - 1)/NPoint of a full turn, shifted by -pi/2 so point 1 is
		/// straight above the center; because screen Y grows downward, later points go clockwise.
		/// Example: with NPoint 6 and R 100, point 2 is at -30 degrees, X = center + 87 and Y =
		/// center - 50.
		/// </summary>
		protected internal TPoint CalcPoint(int APoint, int R)
		{
			float r = (float) ((APoint - 1) / (double) this.NPoint * 2 * Math.PI - Math.PI / 2);
			
			TPoint result = new TPoint();
			result.X = (int) (this.FCenter.X + System.Math.Round(R * Borland.Delphi.System.Unit.Cos(r), 0));
			result.Y = (int) (this.FCenter.Y + System.Math.Round(R * Borland.Delphi.System.Unit.Sin(r), 0));
			return result;
		}
		
		/// <summary>
		/// Works in three modes. cmDrawSArea outlines one hovered marker and cmDraw paints every
		/// series. cmCalcSArea redraws the same shapes on c, asks FMB_IsBlack about pixel P after
		/// each one, and stops at the first hit.
		/// </summary>
		protected internal bool DrawRadar(TCanvas c, TCMode Mode, TPoint P, ref TSArea ASArea, bool DrawText)
		{
			bool result = false;
			
			if (Mode == TCMode.cmDrawSArea)
			{
				// Drawing with pmNotXor twice in the same place restores the original pixels,
				// which lets focus be toggled; pmCopy is restored afterwards.
				c.Pen.Mode = Borland.Vcl.Graphics.TPenMode.pmNotXor;
				c.Brush.Style = Borland.Vcl.Graphics.TBrushStyle.bsClear;
				TMarkerStyle MSt = (TMarkerStyle) ((byte) this.sdGetAData(ASArea.Series, 1));
				int MSi = this.sdGetAData(ASArea.Series, 2);
				SCMisc.Unit.DrawMarker(c, this.CalcPoint(ASArea.Point, this.sdGetDraw(ASArea.Series, ASArea.Point, 1)), MSt, MSi, false);
				c.Pen.Mode = Borland.Vcl.Graphics.TPenMode.pmCopy;
			}
			else
			{
				
				c.Brush.Style = Borland.Vcl.Graphics.TBrushStyle.bsSolid;
				bool Draw = Mode == TCMode.cmDraw;
				// The extra slot closes the outline: its last entry repeats the first vertex.
				TPoint[] LPoints = new TPoint[this.NPoint + 1];
				
				int k;
				for (int SeriesNum = 0; SeriesNum <= this.NSeries - 1; SeriesNum++)
				{
					int SN;
					// Painting runs from the last series down to series 1, so series 1 ends on
					// top. Hit-testing runs from series 1 upward, so the topmost series is found
					// first.
					if (Draw)
					{
						SN = this.NSeries - SeriesNum;
						c.Pen.Color = this.sdGetColor(SN);
						c.Brush.Color = c.Pen.Color;
					}
					else SN = SeriesNum + 1;
					TMarkerStyle MSt = (TMarkerStyle) ((byte) this.sdGetAData(SN, 1));
					// Marker size and pen width scale with FFontScale, matching the scaled label
					// sizes.
					int MSi = this.sdGetAData(SN, 2) * this.FFontScale;
					for (k = 1; k <= this.NPoint; k++)
					{
						LPoints[k - 1] = this.CalcPoint(k, this.sdGetDraw(SN, k, 1));
					}
					LPoints[this.NPoint] = LPoints[0];
					if (Draw)
					{
						// A filled series is a solid polygon in its own color with no markers. An
						// unfilled one is a styled polyline with a marker at each vertex, after
						// which the pen returns to solid and width 1.
						if (this.get_Filled(SN))
							c.Polygon(LPoints);
						else
						{
							c.Pen.Width = this.sdGetAData(SN, 3) * this.FFontScale;
							c.Pen.Style = this.get_PenStyle(SN);
							c.Polyline(LPoints);
							c.Pen.Style = Borland.Vcl.Graphics.TPenStyle.psSolid;
							
							for (k = 1; k <= this.NPoint; k++)
								SCMisc.Unit.DrawMarker(c, LPoints[k - 1], MSt, MSi, true);
							c.Pen.Width = 1;
						}
					}
					else
					{
						
						// Markers are tested before the filled area, so a vertex hit reports its
						// point. A hit inside a filled polygon sets only Series.
						for (k = 1; k <= this.NPoint; k++)
						{
							SCMisc.Unit.DrawMarker(c, LPoints[k - 1], MSt, MSi, true);
							result = this.FMB_IsBlack(P.X, P.Y);
							if (result)
							{
								ASArea.Point = k;
								break;
							}
						}
						if (!result && this.get_Filled(SN))
						{
							c.Polygon(LPoints);
							result = this.FMB_IsBlack(P.X, P.Y);
						}
					}
					if (result)
					{
						ASArea.Series = SN;
						break;
					}
				}
                LPoints = new TPoint[0];
			}
			return result;
		}
		
		/// <summary>
		/// Defaults are series, point, value, percent and focus hints, the visible, label, line,
		/// tick and grid axis options, a disabled YInit whose changes trigger recalculation, and
		/// kind ckRadar. At design time one sample series is added before six points are set.
		/// </summary>
		public TSCRadar(System.ComponentModel.Component AOwner) : base(AOwner)
		{
			this.FWallColor = (Borland.Vcl.Graphics.TColor) (-16777201);
			this.FGridColor = (Borland.Vcl.Graphics.TColor) (-16777200);
			this.FHintOptions = THintOptions.hoSeries | THintOptions.hoPoint | THintOptions.hoValue | THintOptions.hoPercent | THintOptions.hoFocus;
			this.FAxis = TAxisOptions.aoVisible | TAxisOptions.aoLabel | TAxisOptions.aoLine | TAxisOptions.aoTick | TAxisOptions.aoGrid;
			this.FYInit = new SCMisc.TYInitValue();
			this.FYInit.Min = 0f;
			this.FYInit.Max = 0f;
			this.FYInit.Enabled = false;
			this.FYInit.OnChange += this.YInitValueChanged;
			this.FKind = TRKind.ckRadar;
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
				this.AddRadar("Series 1", (Borland.Vcl.Graphics.TColor) 16711680, TMarkerStyle.msSquare, 3, 1, TPenStyle.psSolid, false);
			this.NPoint = 6;
		}
		
		/// <summary>
		/// Appends a series and fills the new last series (index NSeries) with label, color and
		/// style slots 1 to 5, then requests a full recalculation. The last sdNewSeries flag
		/// follows the current kind, as in SetKind.
		/// </summary>
		public void AddRadar(string ALabel, Borland.Vcl.Graphics.TColor AColor, TMarkerStyle AMStyle = TMarkerStyle.msSquare, int AMSize = 3, int APenWidth = 1, Borland.Vcl.Graphics.TPenStyle APenStyle = Borland.Vcl.Graphics.TPenStyle.psSolid, bool Filled = false)
		{
			base.sdNewSeries(1, 5, true, this.FKind == TRKind.ckS100Radar);
			base.sdSetLabel(this.NSeries, ALabel);
			base.sdSetColor(this.NSeries, AColor);
			base.sdSetAData(this.NSeries, 1, (byte) AMStyle);
			base.sdSetAData(this.NSeries, 2, AMSize);
			base.sdSetAData(this.NSeries, 3, APenWidth);
			base.sdSetAData(this.NSeries, 4, (int) APenStyle);
			base.sdSetAData(this.NSeries, 5, Filled ? 1 : 0);
			this.CUpdate(TCStatus.csCalcAll);
		}
		
		/// <summary>
		/// Indexed by series number under the name MarkerStyle, and hidden from the property
		/// browser.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("MarkerStyle"), Browsable(false)]
		public TMarkerStyle this[int ASeries]
		{
			 get { return GetMarkerStyle(ASeries); }
			set { SetMarkerStyle(ASeries, value); }
		}
		
		/// <summary>
		/// These per-series accessors forward to the slot helpers: MarkerSize uses index 0 and
		/// PenWidth index 1, followed by pen style and fill.
		/// </summary>
		public int get_MarkerSize(int ASeries)
		{
			int result = this.GetRInteger(0, ASeries);
			return result;
		}
		
		public void set_MarkerSize(int ASeries, int Value)
		{
			this.SetRInteger(0, ASeries, Value);
		}
		
		public int get_PenWidth(int ASeries)
		{
			int result = this.GetRInteger(1, ASeries);
			return result;
		}
		
		public void set_PenWidth(int ASeries, int Value)
		{
			this.SetRInteger(1, ASeries, Value);
		}
		
		public Borland.Vcl.Graphics.TPenStyle get_PenStyle(int ASeries)
		{
			TPenStyle result = this.GetPenStyle(ASeries);
			return result;
		}
		
		public void set_PenStyle(int ASeries, Borland.Vcl.Graphics.TPenStyle Value)
		{
			this.SetPenStyle(ASeries, Value);
		}
		
		public bool get_Filled(int ASeries)
		{
			bool result = this.GetFilled(ASeries);
			return result;
		}
		
		public void set_Filled(int ASeries, bool Value)
		{
			this.SetFilled(ASeries, Value);
		}
		
		/// <summary>
		/// Point labels, series colors and data values pass straight through to the base class.
		/// </summary>
		public string get_PointLabels(int APoint)
		{
			string result = base.get_PointLabels(APoint);
			return result;
		}
		
		public void set_PointLabels(int APoint, string Value)
		{
			base.set_PointLabels(APoint, Value);
		}
		
		public Borland.Vcl.Graphics.TColor get_ColorValues(int ASeries)
		{
			TColor result = base.get_ColorValues(ASeries);
			return result;
		}
		
		public void set_ColorValues(int ASeries, Borland.Vcl.Graphics.TColor AColor)
		{
			base.set_ColorValues(ASeries, AColor);
		}
		
		public float get_DataValues(int ASeries, int APoint)
		{
			float result = base.get_DataValues(ASeries, APoint);
			return result;
		}
		
		public void set_DataValues(int ASeries, int APoint, float Value)
		{
			base.set_DataValues(ASeries, APoint, Value);
		}
		
		/// <summary>
		/// Kind, Axis, WallColor and GridColor go through setters that request recalculation or a
		/// redraw; the remaining properties forward to the base class.
		/// </summary>
		[Browsable(true)]
		public TRKind Kind
		{
			 get { return FKind; }
			set { SetKind(value); }
		}
		
		[Browsable(true)]
		public TAxisOptions Axis
		{
			 get { return FAxis; }
			set { SetAxis(value); }
		}
		
		[Browsable(true)]
		public TYInitValue YInit
		{
			 get { return FYInit; }
			// The new object gets this chart's change handler, and the chart recalculates at once.
			set
			{
				FYInit = value;
				FYInit.OnChange += this.YInitValueChanged;
				this.YInitValueChanged(this);
			}
		}
		
		[Browsable(true)]
		public THintOptions HintOptions
		{
			 get { return FHintOptions; }
			set { SetHintOptions(value); }
		}
		
		[Browsable(true)]
		public Borland.Vcl.Graphics.TColor WallColor
		{
			 get { return FWallColor; }
			set { SetColor(1, value); }
		}
		
		[Browsable(true)]
		public Borland.Vcl.Graphics.TColor GridColor
		{
			 get { return FGridColor; }
			set { SetColor(2, value); }
		}
		
		[Browsable(true)]
		public int NSeries
		{
			 get { return base.NSeries; }
			set { base.NSeries = value; }
		}
		
		[Browsable(true)]
		public int NPoint
		{
			 get { return base.NPoint; }
			set { base.NPoint = value; }
		}
		
		[Browsable(true)]
		public int BorderWidth
		{
			 get { return base.BorderWidth; }
			set { base.BorderWidth = value; }
		}
		
		[Browsable(true)]
		public string TopCaption
		{
			 get { return base.TopCaption; }
			set { base.TopCaption = value; }
		}
		
		[Browsable(true)]
		public string BottomCaption
		{
			 get { return base.BottomCaption; }
			set { base.BottomCaption = value; }
		}
		
		[Browsable(true)]
		public Borland.Vcl.Graphics.TColor ForeColor
		{
			 get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}
		
		[Browsable(true)]
		public Borland.Vcl.Graphics.TColor BackColor
		{
			 get { return base.BackColor; }
			set { base.BackColor = value; }
		}
		
		[Browsable(true)]
		public TLegend Legend
		{
			 get { return base.Legend; }
			set { base.Legend = value; }
		}
		
		[Browsable(true)]
		public TAntiAlias AntiAlias
		{
			 get { return base.AntiAlias; }
			set { base.AntiAlias = value; }
		}
		
		[Browsable(true), DefaultValue((short) -1)]
		public bool Chart3D
		{
			 get { return base.Chart3D; }
			set { base.Chart3D = value; }
		}
		
		[Browsable(true)]
		public string ValueFormat
		{
			 get { return base.ValueFormat; }
			set { base.ValueFormat = value; }
		}
		
		/// <summary>
		/// Synchronized locks on this chart instance, so reads and writes of its event handlers do
		/// not run at the same time.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public SCMain.TClickOnChartEvent get_OnClickOnChart()
		{
			SCMain.TClickOnChartEvent result = base.get_OnClickOnChart();
			return result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnClickOnChart(SCMain.TClickOnChartEvent Value)
		{
			base.set_OnClickOnChart(Value);
		}
		
		public event SCMain.TClickOnChartEvent OnClickOnChart
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnClickOnChart += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnClickOnChart -= value; }
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public SCMain.TGetHintEvent get_OnGetHint()
		{
			SCMain.TGetHintEvent result = base.get_OnGetHint();
			return result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnGetHint(SCMain.TGetHintEvent Value)
		{
			base.set_OnGetHint(Value);
		}
		
		public event SCMain.TGetHintEvent OnGetHint
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnGetHint += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnGetHint -= value; }
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public Borland.Vcl.Classes.TNotifyEvent get_OnChange()
		{
			Borland.Vcl.Classes.TNotifyEvent result = base.get_OnChange();
			return result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnChange(Borland.Vcl.Classes.TNotifyEvent Value)
		{
			base.set_OnChange(Value);
		}
		
		public event Borland.Vcl.Classes.TNotifyEvent OnChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnChange += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnChange -= value; }
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public Borland.Vcl.Classes.TNotifyEvent get_OnAfterDraw()
		{
			Borland.Vcl.Classes.TNotifyEvent result = base.get_OnAfterDraw();
			return result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnAfterDraw(Borland.Vcl.Classes.TNotifyEvent Value)
		{
			base.set_OnAfterDraw(Value);
		}
		
		public event Borland.Vcl.Classes.TNotifyEvent OnAfterDraw
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnAfterDraw += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnAfterDraw -= value; }
		}
		
		[Browsable(true), DefaultValue((short) 0)]
		public Borland.Vcl.Controls.TAlign Align
		{
			 get { return base.Align; }
			set { base.Align = value; }
		}
		
		/// <summary>
		/// Plain get_, set_ and stored_ wrappers around the inherited control state.
		/// </summary>
		public bool get_Enabled()
		{
			bool result = base.Enabled;
			return result;
		}
		
		public void set_Enabled(bool Value)
		{
			base.Enabled = Value;
		}
		
		public bool stored_Enabled()
		{
			bool result = base.stored_Enabled();
			return result;
		}
		
		public Borland.Vcl.Graphics.TFont get_Font()
		{
			TFont result = base.Font;
			return result;
		}
		
		public void set_Font(Borland.Vcl.Graphics.TFont Value)
		{
			base.Font = Value;
		}
		
		public bool stored_Font()
		{
			bool result = base.stored_Font();
			return result;
		}
		
		[Browsable(true), DefaultValue((short) -1)]
		public bool ParentFont
		{
			 get { return base.ParentFont; }
			set { base.ParentFont = value; }
		}
		
		[Browsable(true), DefaultValue((short) -1)]
		public bool ParentShowHint
		{
			 get { return base.ParentShowHint; }
			set { base.ParentShowHint = value; }
		}
		
		[Browsable(true)]
		public Borland.Vcl.Menus.TPopupMenu PopupMenu
		{
			 get { return base.PopupMenu; }
			set { base.PopupMenu = value; }
		}
		
		public bool get_ShowHint()
		{
			bool result = base.ShowHint;
			return result;
		}
		
		public void set_ShowHint(bool Value)
		{
			base.ShowHint = Value;
		}
		
		public bool stored_ShowHint()
		{
			bool result = base.stored_ShowHint();
			return result;
		}
		
		public bool get_Visible()
		{
			bool result = base.Visible;
			return result;
		}
		
		public void set_Visible(bool Value)
		{
			base.Visible = Value;
		}
		
		public bool stored_Visible()
		{
			bool result = base.stored_Visible();
			return result;
		}
		
		/// <summary>
		/// Click, mouse and drag handlers are forwarded to the inherited control under the same
		/// per-instance lock.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public Borland.Vcl.Classes.TNotifyEvent get_OnClick()
		{
			Borland.Vcl.Classes.TNotifyEvent result = base.OnClick;
			return result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnClick(Borland.Vcl.Classes.TNotifyEvent Value)
		{
			base.OnClick = Value;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public bool stored_OnClick()
		{
			bool result = base.stored_OnClick();
			return result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public Borland.Vcl.Classes.TNotifyEvent get_OnDblClick()
		{
			Borland.Vcl.Classes.TNotifyEvent result = base.OnDblClick;
			return result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnDblClick(Borland.Vcl.Classes.TNotifyEvent Value)
		{
			base.OnDblClick = Value;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public Borland.Vcl.Controls.TDragDropEvent get_OnDragDrop()
		{
			Borland.Vcl.Controls.TDragDropEvent result = base.OnDragDrop;
			return result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnDragDrop(Borland.Vcl.Controls.TDragDropEvent Value)
		{
			base.OnDragDrop = Value;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public Borland.Vcl.Controls.TDragOverEvent get_OnDragOver()
		{
			Borland.Vcl.Controls.TDragOverEvent result = base.OnDragOver;
			return result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnDragOver(Borland.Vcl.Controls.TDragOverEvent Value)
		{
			base.OnDragOver = Value;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public Borland.Vcl.Controls.TEndDragEvent get_OnEndDrag()
		{
			Borland.Vcl.Controls.TEndDragEvent result = base.OnEndDrag;
			return result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnEndDrag(Borland.Vcl.Controls.TEndDragEvent Value)
		{
			base.OnEndDrag = Value;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public Borland.Vcl.Controls.TMouseEvent get_OnMouseDown()
		{
			Borland.Vcl.Controls.TMouseEvent result = base.OnMouseDown;
			return result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnMouseDown(Borland.Vcl.Controls.TMouseEvent Value)
		{
			base.OnMouseDown = Value;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public Borland.Vcl.Controls.TMouseMoveEvent get_OnMouseMove()
		{
			Borland.Vcl.Controls.TMouseMoveEvent result = base.OnMouseMove;
			return result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnMouseMove(Borland.Vcl.Controls.TMouseMoveEvent Value)
		{
			base.OnMouseMove = Value;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public Borland.Vcl.Controls.TMouseEvent get_OnMouseUp()
		{
			Borland.Vcl.Controls.TMouseEvent result = base.OnMouseUp;
			return result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnMouseUp(Borland.Vcl.Controls.TMouseEvent Value)
		{
			base.OnMouseUp = Value;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public Borland.Vcl.Controls.TStartDragEvent get_OnStartDrag()
		{
			Borland.Vcl.Controls.TStartDragEvent result = base.OnStartDrag;
			return result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnStartDrag(Borland.Vcl.Controls.TStartDragEvent Value)
		{
			base.OnStartDrag = Value;
		}
		
		/// <summary>
		/// Anchors are read and written straight through to the base control.
		/// </summary>
		public Borland.Vcl.Controls.TAnchors get_Anchors()
		{
			Borland.Vcl.Controls.TAnchors result = base.Anchors;
			return result;
		}
		
		public void set_Anchors(Borland.Vcl.Controls.TAnchors Value)
		{
			base.Anchors = Value;
		}
		
		public bool stored_Anchors()
		{
			bool result = base.stored_Anchors();
			return result;
		}
		
		/// <summary>
		/// Size constraints are forwarded unchanged to the base control.
		/// </summary>
		[Browsable(true)]
		public Borland.Vcl.Controls.TSizeConstraints Constraints
		{
			 get { return base.Constraints; }
			[param: System.Runtime.InteropServices.In]
			set { base.Constraints = value; }
		}
	}
}
