using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;
using Borland.Vcl.Types;

namespace SCChart
{
	public partial class TSCChart
	{
		/// <summary>
		/// For each point the series values are summed in order and every series gets the screen Y
		/// of its running total. In 3D or log mode values are taken as absolute, so they only
		/// accumulate upwards. On a log axis a total of zero lies on the bottom.
		/// </summary>
		private static void StackSeriesValues([In] ref AxisScaleInfo Info, [In] TSCChart Self, int ASeries1, int ASeries2)
		{
			float Sum = 0;
			for (int p = 1; p <= Self.NPoint; p ++)
			{
				Sum = 0;
				for (int s = ASeries1; s <= ASeries2; s ++)
				{
					if (Info.bPercent)
						Info.Delta = Self.sdGetPercent(s, p);
					else
						Info.Delta = Self.sdGetValue(s, p, 1);
					if (Self.Chart3D || Info.bLog)
						Info.Delta = (float) Math.Abs(Info.Delta);
					Sum = Sum + Info.Delta; 
					if (Info.bLog)
						Info.Delta = Sum == 0 ? Info.Min : SCMain.Unit.Log(Sum, Info.dLog);
					else
						Info.Delta = Sum;
					// Screen Y is the plot bottom minus the scaled distance above the axis
					// minimum: with Min 0, a scale of 2 and a total of 30, Y is Bottom - 60.
					Self.sdSetDraw(s, p, 1, (int) (Self.FRPlot.Bottom - (int) (Math.Round((double) ((Info.Delta - Info.Min) * Info.Scale)))));
				}
			}
		}
		/// <summary>
		/// Positive and negative values get separate running sums so that they stack away from zero
		/// in opposite directions; with log scaling the values are taken as absolute first, so the
		/// negative branch is never reached, and a sum of zero lies on the bottom.
		/// </summary>
		private static void StackPosNegValues([In] ref AxisScaleInfo Info, [In] TSCChart Self, int ASeries1, int ASeries2)
		{
			float PosSum = 0, NegSum = 0;
			for (int p = 1; p <= Self.NPoint; p ++)
			{
				PosSum = 0; 
				NegSum = 0;
				for (int s = ASeries1; s <= ASeries2; s ++)
				{
					if (Info.bPercent)
						Info.Delta = Self.sdGetPercent(s, p);
					else
						Info.Delta = Self.sdGetValue(s, p, 1);
					if (Info.bLog)
						Info.Delta = (float) Math.Abs(Info.Delta);
					if (Info.Delta >= 0)
					{
						PosSum = PosSum + Info.Delta; 
						if (Info.bLog)
							Info.Delta = PosSum == 0 ? Info.Min : SCMain.Unit.Log(PosSum, Info.dLog);
						else
							Info.Delta = PosSum; 
						Self.sdSetDraw(s, p, 1, (int) (Self.FRPlot.Bottom - (int) (Math.Round((double) ((Info.Delta - Info.Min) * Info.Scale)))));
					}
					else
					{
						NegSum = NegSum + Info.Delta; 
						Self.sdSetDraw(s, p, 1, (int) (Self.FRPlot.Bottom - (int) (Math.Round((double) ((NegSum - Info.Min) * Info.Scale)))));
					}
				}
			}
		}
		/// <summary>
		/// The line starts at the first visible point that is neither OValue nor NValue. An NValue
		/// point breaks the line, marked by int.MaxValue, and the next real point starts a new
		/// segment; OValue points are skipped without breaking it, so a 3D segment runs from the
		/// last drawn point, lp. With no such point nothing is drawn.
		/// </summary>
		private static void DrawLineSeries([In] ref SeriesDrawInfo Info, [In] TSCChart Self)
		{
			int l = 0, lp = 0;
			float v = 0;
			for (l = Self.FLeftVP; l <= Self.FRightVP; l ++)
			{
				v = Self.sdGetValue(Info.SeriesTotal, l, 1);
				if (v != Unit.OValue && v != Unit.NValue)
				{
					Info.BarTop = Self.sdGetDraw(Info.SeriesTotal, l, 1) - Info.BarBottom;
					break;
				}
			}
			if (l > Self.FRightVP)
				return;
			lp = l;
			if (Self.Chart3D)
				Info.sColor = SCMain.Unit.GetShadowColor(Info.hColor);
			else
			{
				Info.Canvas.Pen.Style = Self.get_PenStyle(Info.SeriesTotal); 
				Info.Canvas.Pen.Width = Self.get_PenWidth(Info.SeriesTotal) * Self.FFontScale; 
				Info.Canvas.Pen.Color = Info.hColor;
				Info.Canvas.MoveTo(Self.FXPos[l], Info.BarTop);
			}
			for (int p = l + 1; p <= Self.FRightVP; p ++)
			{
				v = Self.sdGetValue(Info.SeriesTotal, p, 1);
				if (v != Unit.OValue)
				{
					if (v == Unit.NValue)
						Info.BarTop = int.MaxValue;
					else if (Info.BarTop == int.MaxValue)
					{
						Info.BarTop = Self.sdGetDraw(Info.SeriesTotal, p, 1) - Info.BarBottom;
						Info.Canvas.MoveTo(Self.FXPos[p], Info.BarTop);
						lp = p;
					}
					else
					{
						Info.Y2 = Self.sdGetDraw(Info.SeriesTotal, p, 1) - Info.BarBottom;
						if (Self.Chart3D)
							if (Info.lKind  == TChartKind.ckStair)
							{
								SCMisc.Unit.Line3D(Info.Canvas, Self.FXPos[lp], Info.BarTop, 
								    Self.FXPos[p], Info.BarTop, Self.FBDepth, Info.hColor, Info.sColor, false);
								SCMisc.Unit.Line3D(Info.Canvas, Self.FXPos[p], Info.BarTop, 
								    Self.FXPos[p], Info.Y2, Self.FBDepth, Info.hColor, Info.sColor, false);
							}
							else
								SCMisc.Unit.Line3D(Info.Canvas, Self.FXPos[lp], Info.BarTop, 
								    Self.FXPos[p], Info.Y2, Self.FBDepth, Info.hColor, Info.sColor, false);
						else
							if (Info.lKind == TChartKind.ckStair)
						{
							Info.Canvas.LineTo(Self.FXPos[p], Info.BarTop);
							Info.Canvas.LineTo(Self.FXPos[p], Info.Y2);
						}
						else
							Info.Canvas.LineTo(Self.FXPos[p], Info.Y2);
						Info.BarTop = Info.Y2;
						lp = p;
					}
				}
			}
			if (!Self.Chart3D)
			{
				Info.Canvas.Pen.Style = TPenStyle.psSolid; 
				Info.Canvas.Pen.Width = 1; 
				Info.Canvas.Pen.Color = Self.ForeColor; 
				Info.Canvas.Brush.Color = Info.hColor;
				// Markers are drawn after the whole line so that line segments do not cover them,
				// and only on plain lines in 2D.
				if (Info.lKind == TChartKind.ckLine && Info.MStyle != SCMain.TMarkerStyle.msNone)
				{
					for (int p = Self.FLeftVP; p <= Self.FRightVP; p ++)
					{
						v = Self.sdGetValue(Info.SeriesTotal, p, 1);
						if (v != Unit.OValue && v != Unit.NValue)
							SCMisc.Unit.DrawMarker(Info.Canvas, Borland.Vcl.Types.Unit.Point(Self.FXPos[p], Self.sdGetDraw(Info.SeriesTotal,
                	          p, 1) - Info.BarBottom), Info.MStyle, Info.MSize, true);
					}
				}
			}
		}
		/// <summary>
		/// Value slots 1 to 4 are high, low, open and close; HLC has no open and keeps its close in
		/// slot 3. HLC draws the close tick to the right;
		/// HLOC draws open to the left and close to the right.
		/// </summary>
		private static void DrawOhlcPoint([In] TSCChart Self, [In] ref ColumnDrawInfo Info, int ASeries, int APoint)
		{
			if (Info.Kind != TChartKind.ckCStick)
			{
				// The thick high-low bar is inset by one pixel at each end.
				Info.Canvas.Pen.Width = 3 * Self.FFontScale;
				SCMain.Unit.Line2D(Info.Canvas, Self.FXPos[APoint], Self.sdGetDraw(ASeries, APoint, 1) - Info.BaseY + 1, 
				    Self.FXPos[APoint], Self.sdGetDraw(ASeries, APoint, 2) - Info.BaseY - 1);
				Info.Canvas.Pen.Width = 1;
			}
			switch (Info.Kind)
			{
				case TChartKind.ckHLC: 
					 
					Info.TopY = Self.sdGetDraw(ASeries, APoint, 3) - Info.BaseY; 
					SCMain.Unit.Line2D(Info.Canvas, Self.FXPos[APoint] + 2, Info.TopY, Self.FXPos[APoint] + Info.bWidth, Info.TopY); 
					 
					break;
				case TChartKind.ckHLOC: 
					 
					Info.TopY = Self.sdGetDraw(ASeries, APoint, 3) - Info.BaseY; 
					SCMain.Unit.Line2D(Info.Canvas, Self.FXPos[APoint] - 2, Info.TopY, Self.FXPos[APoint] - Info.bWidth, Info.TopY); 
					Info.TopY = Self.sdGetDraw(ASeries, APoint, 4) - Info.BaseY; 
					SCMain.Unit.Line2D(Info.Canvas, Self.FXPos[APoint] + 2, Info.TopY, Self.FXPos[APoint] + Info.bWidth, Info.TopY); 
					 
					break;
				case TChartKind.ckCStick: 
					TRect R = default(TRect);
					R.Left = Self.FXPos[APoint] - Info.bWidth;
					R.Top = Self.sdGetDraw(ASeries, APoint, 3) - Info.BaseY;
					R.Right = Self.FXPos[APoint] + Info.bWidth;
					R.Bottom = Self.sdGetDraw(ASeries, APoint, 4) - Info.BaseY;
					// A candle whose open lies above its close on screen (a rising price) is
					// filled with the series colour; otherwise it is filled with the pen colour
					// and the rectangle is swapped so that Top stays above Bottom.
					if (R.Top < R.Bottom)
						Info.Canvas.Brush.Color = Info.hColor;
					else
					{
						Info.Canvas.Brush.Color = Info.Canvas.Pen.Color;
						Info.TopY = R.Top; 
						R.Top = R.Bottom; 
						R.Bottom = Info.TopY;
					}
					// An open equal to the close gives a flat candle, which is drawn as a line.
					if (R.Top == R.Bottom)
						SCMain.Unit.Line2D(Info.Canvas, R.Left, R.Top, R.Right, R.Bottom);
					else if (Info.Canvas.Pen.Mode == TPenMode.pmNot)
						SCMain.Unit.Bar(Info.Canvas, R.Left, R.Top, R.Right, R.Bottom, Info.Canvas.Brush.Color, (bool) true);
					else
						SCMain.Unit.Bar(Info.Canvas, R.Left, R.Top, R.Right, R.Bottom, Info.Canvas.Brush.Color, (bool) false);
					// The wicks are widened while hit testing so that thin lines are easier to
					// click.
					if (Info.Mode == SCMain.TCMode.cmCalcSArea)
						Info.Canvas.Pen.Width = 3;
					SCMain.Unit.Line2D(Info.Canvas, Self.FXPos[APoint], Self.sdGetDraw(ASeries, APoint, 1) - Info.BaseY, Self.FXPos[APoint], R.Top);
					SCMain.Unit.Line2D(Info.Canvas, Self.FXPos[APoint], Self.sdGetDraw(ASeries, APoint, 2) - Info.BaseY, Self.FXPos[APoint], R.Bottom);
					 
					if (Info.Mode == SCMain.TCMode.cmCalcSArea)
						Info.Canvas.Pen.Width = 1; 
					break;
			}
		}
	}
}
