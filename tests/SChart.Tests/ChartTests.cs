/*
 * Tests the TSCChart control by rendering it to a bitmap and by sending it mouse messages. Each
 * test builds a chart through New and Fill, then renders it with Render or hovers it with Hover.
 * It checks exact pixels at the positions that CalcXPoint and CalcYValue report, so the drawing
 * and the coordinate maths must agree to the pixel. Rendering uses no anti-aliasing, which lets a
 * pixel equal a series colour exactly. Hints and clicks come from OnGetHint and OnClickOnChart,
 * fed by raw message numbers passed to Perform.
 */
using System;
using Borland.Vcl.Graphics;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using SCChart;
using SCMain;
using Xunit;

public class ChartTests
{
	/// <summary>
	/// Colours of series 1 to 3 as New gives them, so a pixel can be traced back to its series.
	/// </summary>
	const TColor C1 = TColor.clRed, C2 = TColor.clBlue, C3 = TColor.clLime;

	/// <summary>
	/// Series and points count from 1. NVisiblePoint equals NPoint, so every point is on screen.
	/// The colour table has four entries, so at most four kinds can be passed. Each point is
	/// labelled "P" plus its number, which is what the hint strings expect.
	/// </summary>
	static TSCChart New(bool d3, int np, params TChartKind[] kinds)
	{
		TSCChart c = new TSCChart(null);
		c.SetBounds(30, 20, 480, 320);
		c.Chart3D = d3;
		c.NPoint = np;
		c.NVisiblePoint = np;
		TColor[] cs = { C1, C2, C3, TColor.clYellow };
		for (int s = 0; s < kinds.Length; s++)
			c.AddSeries(kinds[s], TYAxis.yaLeft, cs[s], "S" + (s + 1));
		for (int p = 1; p <= np; p++)
			c.set_PointLabels(p, "P" + p);
		return c;
	}

	/// <summary>
	/// v[0] goes to point 1, so Fill(c, 2, 5, 7) sets point 1 of series 2 to 5 and point 2 to 7.
	/// </summary>
	static void Fill(TSCChart c, int s, params float[] v)
	{
		for (int p = 0; p < v.Length; p++)
			c.set_DataValues(s, p + 1, v[p]);
	}

	static TBitmap Render(TSCChart c)
	{
		TBitmap b = new TBitmap();
		// aaNone keeps edges unblended, so a pixel inside a shape equals the series colour
		// exactly.
		c.CopyToBitmap(b, TAntiAlias.aaNone, 0, 0, -1);
		return b;
	}

	static TColor Px(TBitmap b, int x, int y) { return b.Canvas.get_Pixels(x, y); }

	/// <summary>
	/// Screen y grows downward, so a larger value gives a smaller y. Most tests compare positions
	/// with this in mind.
	/// </summary>
	static int Y(TSCChart c, int s, float v) { return c.CalcYValue(TYAxis.yaLeft, s, v); }

	/// <summary>
	/// Scans row by row and stops at the first pixel of the colour.
	/// </summary>
	static bool Has(TBitmap b, TColor col)
	{
		for (int y = 0; y < b.Height; y++)
			for (int x = 0; x < b.Width; x++)
				if (Px(b, x, y) == col)
					return true;
		return false;
	}

	/// <summary>
	/// Packs a point into a mouse message parameter, with y in the high 16 bits and x in the low:
	/// Lp(5, 3) is 3 &lt;&lt; 16 | 5 = 196613.
	/// </summary>
	static int Lp(int x, int y) { return y << 16 | x; }

	// Hovers over (x, y) after the skipped first move and answers the default hint.
	static string Hover(TSCChart c, int x, int y)
	{
		string hint = null;
		// Each call adds one more handler. Earlier handlers write only to their own captured
		// local, so the returned value comes from this call alone.
		c.OnGetHint += (object sender, int s, int p, int l, ref string h) => hint = h;
		c.set_ShowHint(true);
		c.Repaint();
		// The move to (1, 1) uses up the move that the chart skips after a repaint, so the second
		// move is the one that raises OnGetHint.
		c.Perform(0x200, 0, Lp(1, 1));
		c.Perform(0x200, 0, Lp(x, y));
		return hint;
	}

	[Fact]
	public void LineSeriesDrawMarkersWhereCalcYValueAndCalcXPointSay()
	{
		TSCChart c = New(false, 4);
		// Series 1 is a dashed line with square markers, and series 2 is a stair series drawn over
		// the same points.
		c.AddLineSeries(TYAxis.yaLeft, C1, "L", TMarkerStyle.msSquare, 4, 3, TPenStyle.psDash);
		c.AddSeries(TChartKind.ckStair, TYAxis.yaLeft, C2, "St");
		Fill(c, 1, 10, 30, 20, 40);
		Fill(c, 2, 5, 5, 5, 5);
		TBitmap b = Render(c);
		float[] v = { 10, 30, 20, 40 };
		for (int p = 1; p <= 4; p++)
			Assert.Equal(C1, Px(b, c.CalcXPoint(1, p), Y(c, 1, v[p - 1])));
		// A stair holds its value across the slot, so the midpoint between points 2 and 3 lies on
		// the flat step at 5.
		Assert.Equal(C2, Px(b, (c.CalcXPoint(2, 2) + c.CalcXPoint(2, 3)) / 2, Y(c, 2, 5)));
		// A series with every point missing draws nothing; in 3D a line runs on over an OValue.
		float n = SCChart.Unit.NValue;
		Fill(c, 1, n, n, n, n);
		Assert.NotEqual(C1, Px(Render(c), c.CalcXPoint(1, 2), Y(c, 1, 30)));
		Fill(c, 1, 10, 30, SCChart.Unit.OValue, 40);
		c.Chart3D = true;
		b = Render(c);
		// 35 is halfway between 30 at point 2 and 40 at point 4. The pixel is checked at the
		// midpoint of those two points, which is the line joining them straight across point 3.
		Assert.Equal(C1, Px(b, (c.CalcXPoint(1, 2) + c.CalcXPoint(1, 4)) / 2, Y(c, 1, 35) - 2));
	}

	[Fact]
	public void AreaSeriesFillDownToTheZeroLine()
	{
		TSCChart c = New(false, 3, TChartKind.ckArea);
		Fill(c, 1, 2, 40, 20);
		TBitmap b = Render(c);
		int x = c.CalcXPoint(1, 2);
		// At point 2, whose value is 40, the pixels at values 2 and 38 both lie inside the fill,
		// and the pixel at 42, above the top, does not.
		Assert.Equal(C1, Px(b, x, Y(c, 1, 2)));
		Assert.Equal(C1, Px(b, x, Y(c, 1, 38)));
		Assert.NotEqual(C1, Px(b, x, Y(c, 1, 42)));
	}

	[Theory]
	[InlineData(TBarStyle.bsBar, false, false)]
	[InlineData(TBarStyle.bsCylinder, false, true)]
	[InlineData(TBarStyle.bsPyramid, true, false)]
	[InlineData(TBarStyle.bsCone, true, true)]
	public void BarStylesFillTheBarInTheSeriesColour(TBarStyle style, bool d3, bool shades)
	{
		TSCChart c = New(d3, 3);
		c.AddBarSeries(TChartKind.ckBar, TYAxis.yaLeft, C1, "B", style);
		Fill(c, 1, 10, 40, 20);
		TBitmap b = Render(c);
		// In 3D the sample moves 2 pixels right to stay on the front face.
		Assert.Equal(C1, Px(b, c.CalcXPoint(1, 2) + (d3 ? 2 : 0), Y(c, 1, 10)));
		// Assigning Options replaces the whole set. With shading on, only the cylinder and cone
		// rows expect the pixel 6 right of centre to leave the plain series colour.
		c.Options = TCOptions.coBarShade;
		Assert.Equal(shades, C1 != Px(Render(c), c.CalcXPoint(1, 2) + 6, Y(c, 1, 10)));
	}

	[Fact]
	public void ClusteredBarsStandSideBySide()
	{
		TSCChart c = New(false, 2, TChartKind.ckCBar, TChartKind.ckCBar);
		Fill(c, 1, 10, 1);
		Fill(c, 2, 10, 1);
		TBitmap b = Render(c);
		int x = c.CalcXPoint(1, 1), y = Y(c, 1, 5);
		// Both bars of point 1 reach 10. At height 5, series 1 shows left of the point's x and
		// series 2 right of it.
		Assert.Equal(C1, Px(b, x - 5, y));
		Assert.Equal(C2, Px(b, x + 5, y));
	}

	[Fact]
	public void PriceKindsDrawCandlesAndLines()
	{
		TSCChart c = New(false, 2, TChartKind.ckCStick, TChartKind.ckLine);
		// The indexer sets the kind of series 2, turning it from a line into an HLOC series.
		c[2] = TChartKind.ckHLOC;
		// Reading from the HLC and hint tests, the arguments are high, low, open, close: here 50,
		// 10, 20, 40.
		c.set_DataHLOC(1, 1, SCChart.Unit.HLOC(50, 10, 20, 40));
		c.set_DataHLOC(1, 2, SCChart.Unit.HLOC(50, 10, 40, 20));
		c.set_DataHLOC(2, 1, SCChart.Unit.HLOC(90, 70, 75, 85));
		TBitmap b = Render(c);
		// The open below the close is filled in the pen colour, the other way in the series colour.
		Assert.Equal(c.ForeColor == TColor.clWindowText ? TColor.clBlack : c.ForeColor, Px(b, c.CalcXPoint(1, 1) + 3, Y(c, 1, 30)));
		Assert.Equal(C1, Px(b, c.CalcXPoint(1, 2) + 3, Y(c, 1, 30)));
		// 80 lies between the high 90 and the low 70, so the vertical bar at the point's x covers
		// it. The close tick at 85 sits 4 pixels to the right.
		Assert.Equal(C2, Px(b, c.CalcXPoint(2, 1), Y(c, 2, 80)));
		Assert.Equal(C2, Px(b, c.CalcXPoint(2, 1) + 4, Y(c, 2, 85)));
	}

	[Theory]
	[InlineData(TChartKind.ckSBar)]
	[InlineData(TChartKind.ckCSBar)]
	[InlineData(TChartKind.ckSArea)]
	public void StackedKindsAddUp(TChartKind k)
	{
		TSCChart c = New(false, 3, k, k);
		Fill(c, 1, 10, 20, 10);
		Fill(c, 2, 30, 10, 20);
		TBitmap b = Render(c);
		int x = c.CalcXPoint(1, 2);
		// At point 2, series 1 (20) fills 0 to 20 and series 2 (10) fills 20 to 30. So 18 is
		// series 1, 28 is series 2, and 32 is above the stack.
		Assert.Equal(C1, Px(b, x, Y(c, 1, 18)));
		Assert.Equal(C2, Px(b, x, Y(c, 1, 28)));
		Assert.NotEqual(C2, Px(b, x, Y(c, 1, 32)));
	}

	[Theory]
	[InlineData(TChartKind.ckS100Bar)]
	[InlineData(TChartKind.ckCS100Bar)]
	[InlineData(TChartKind.ckS100Area)]
	public void HundredPercentStacksReachTheTop(TChartKind k)
	{
		TSCChart c = New(false, 3, k, k);
		Fill(c, 1, 10, -30, 10);
		Fill(c, 2, 30, 10, 30);
		c.WallColor = TColor.clYellow;
		TBitmap b = Render(c);
		int x = c.CalcXPoint(1, 2);
		// Percentages use absolute values. At point 1, 10 and 30 give 25%. At point 2, |-30| and
		// 10 give series 1 30/40 = 75%.
		Assert.Equal(25f, c.GetPercent(1, 1), 3);
		Assert.Equal(75f, c.GetPercent(1, 2), 3);
		// Series 2 takes the top 25% of point 2, so just below 100 is C2. Just above 100 is
		// neither the bar nor the yellow wall.
		Assert.Equal(C2, Px(b, x, Y(c, 1, 100) + 2));
		Assert.NotEqual(TColor.clYellow, Px(b, x, Y(c, 1, 100) - 3));
		Assert.Equal(C1, Px(b, x, Y(c, 1, 70)));
		// Switching the kind away and back, then rendering again, must still give the same
		// percentages.
		c[1] = TChartKind.ckSBar;
		c[1] = k;
		Render(c);
		Assert.Equal(75f, c.GetPercent(1, 2), 3);
	}

	[Fact]
	public void RightAxisAndValueFormatsShowInTheHints()
	{
		TSCChart c = New(false, 3, TChartKind.ckBar);
		c.AddLineSeries(TYAxis.yaRight, C2, "R", TMarkerStyle.msSquare, 3, 1, TPenStyle.psSolid);
		Fill(c, 1, 100, 20, 175);
		Fill(c, 2, 0.5f, 1.25f, 2.5f);
		// printf-style formats, one for each axis. Each value is formatted by the format of the
		// axis its series uses.
		c.ValueFormatLeft = "%.0f";
		c.ValueFormatRight = "%.2f";
		c.Repaint();
		Assert.Equal("S1<br>P1<br>100", Hover(c, c.CalcXPoint(1, 1), Y(c, 1, 50)));
		// The line series sits on the right axis, so its marker is found through the right axis'
		// CalcYValue.
		Assert.Equal("R<br>P2<br>1.25", Hover(c, c.CalcXPoint(2, 2), c.CalcYValue(TYAxis.yaRight, 2, 1.25f)));
	}

	[Fact]
	public void BothAxesPutZeroAtTheSameHeightWhenTheirNegativeSidesDominate()
	{
		TSCChart c = New(false, 2, TChartKind.ckBar);
		c.AddLineSeries(TYAxis.yaRight, C2, "R", TMarkerStyle.msSquare, 3, 1, TPenStyle.psSolid);
		Fill(c, 1, -90, 1);
		Fill(c, 2, -60, 15);
		Render(c);
		// Left values run from -90 to 1 and right values from -60 to 15. Zero must fall on the
		// same pixel on both axes, and right 20 must line up with left 30.
		Assert.Equal(c.CalcYValue(TYAxis.yaRight, 2, 0), Y(c, 1, 0));
		Assert.Equal(c.CalcYValue(TYAxis.yaRight, 2, 20), Y(c, 1, 30));
		// The adjusted axis is widened, never cut: -29 stays above the bottom, where -40 lies.
		Fill(c, 1, -35, 60);
		Fill(c, 2, -29, 40);
		Render(c);
		Assert.True(c.CalcYValue(TYAxis.yaRight, 2, -29) < Y(c, 1, -40));
	}

	[Fact]
	public void LogAxisSpacesPowersEvenly()
	{
		TSCChart c = New(false, 4, TChartKind.ckLine);
		Fill(c, 1, 3, 50, 300, 5000);
		c.YLeftLogBase = 10;
		// A base of 0.5 is not accepted here, so the earlier base of 10 stays.
		c.YLeftLogBase = 0.5f;
		Assert.Equal(10f, c.YLeftLogBase);
		Render(c);
		// d is the pixel height of one decade. The later decades must match it within one pixel.
		int d = Y(c, 1, 1) - Y(c, 1, 10);
		Assert.True(d > 0);
		Assert.InRange(Y(c, 1, 10) - Y(c, 1, 100), d - 1, d + 1);
		Assert.InRange(Y(c, 1, 1000) - Y(c, 1, 10000), d - 1, d + 1);
		// A zero starts the axis at the base's power 0.
		c.set_DataValues(1, 1, 0);
		Render(c);
		// With a zero present, the axis starts at 10^0 = 1, so 0 is drawn at the height of 1.
		Assert.Equal(Y(c, 1, 1), Y(c, 1, 0));
		Assert.InRange(Y(c, 1, 1) - Y(c, 1, 10), d - 1, d + 1);
		// So does a stack that starts with a zero.
		c[1] = TChartKind.ckSBar;
		TBitmap b = Render(c);
		// Point 2 is 50, so its stacked bar on the log axis covers the height of 20.
		Assert.Equal(C1, Px(b, c.CalcXPoint(1, 2), Y(c, 1, 20)));
	}

	[Fact]
	public void InitValueWidensTheLeftAxis()
	{
		TSCChart c = New(false, 3, TChartKind.ckBar);
		Fill(c, 1, 10, 20, 60);
		Render(c);
		int top = Y(c, 1, 60), zero = Y(c, 1, 0);
		c.YLeftInitValue.Min = -10;
		c.YLeftInitValue.Max = 100;
		c.YLeftInitValue.Enabled = true;
		Render(c);
		// With the init range enabled, 100 must reach at least as high as 60 did before. Zero must
		// rise as well, since -10 now lies below it.
		Assert.True(Y(c, 1, 100) <= top && Y(c, 1, 0) < zero);
	}

	[Fact]
	public void AxisOptionsAndColoursDecideTheGridAndWall()
	{
		TSCChart c = New(false, 3, TChartKind.ckLine);
		Fill(c, 1, 10, 20, 60);
		c.YLeftGridColor = TColor.clFuchsia;
		c.WallColor = TColor.clYellow;
		TBitmap b = Render(c);
		Assert.True(Has(b, TColor.clFuchsia));
		// Five pixels right of point 1, at value 45, is open plot area, so it shows the wall
		// colour.
		Assert.Equal(TColor.clYellow, Px(b, c.CalcXPoint(1, 1) + 5, Y(c, 1, 45)));
		// Halving many gridlines keeps zero among them: -101 to 100 gets lines 40 apart.
		Fill(c, 1, -101, 20, 100);
		b = Render(c);
		Assert.Equal(TColor.clFuchsia, Px(b, c.CalcXPoint(1, 1) + 5, Y(c, 1, 40)));
		// The grid flag is left out, so no gridline is drawn in the grid colour.
		c.YLeftAxis = SCMisc.TAxisOptions.aoVisible | SCMisc.TAxisOptions.aoLine;
		c.Options = TCOptions.coHideWall;
		b = Render(c);
		Assert.False(Has(b, TColor.clFuchsia));
		Assert.NotEqual(TColor.clYellow, Px(b, c.CalcXPoint(1, 1) + 5, Y(c, 1, 45)));
	}

	[Fact]
	public void RotatedAndStaggeredXLabelsTakeMoreRoom()
	{
		TSCChart c = New(false, 3, TChartKind.ckBar);
		Fill(c, 1, 10, 20, 60);
		c.set_PointLabels(1, "A long point label");
		Render(c);
		int plain = Y(c, 1, 0);
		c.Options = TCOptions.coStaggerXLabel;
		Render(c);
		int stagger = Y(c, 1, 0);
		c.Options = TCOptions.coRotateXLabel;
		Render(c);
		// A smaller y for zero means the plot bottom moved up to make room. Rotated labels need
		// more room than staggered ones, and staggered ones more than plain.
		Assert.True(Y(c, 1, 0) < stagger && stagger < plain);
	}

	[Fact]
	public void VisibleWindowShowsPointsThreeToSix()
	{
		TSCChart c = New(false, 12, TChartKind.ckBar);
		for (int p = 1; p <= 12; p++)
			c.set_DataValues(1, p, p * 10);
		Render(c);
		c.NVisiblePoint = 4;
		// NVisiblePoint 4 from LeftVisiblePoint 3 shows points 3 to 6.
		c.LeftVisiblePoint = 3;
		TBitmap b = Render(c);
		Assert.Equal(3, c.LeftVisiblePoint);
		int x3 = c.CalcXPoint(1, 3), x6 = c.CalcXPoint(1, 6);
		Assert.True(x3 < x6 && x3 > 0 && x6 < b.Width);
		// A point scrolled out of the window has no pixel.
		Assert.Equal(0, c.CalcXPoint(1, 2));
		// Point 6 is 60, so 55 lies inside its bar and 65 above it.
		Assert.Equal(C1, Px(b, x6, Y(c, 1, 55)));
		Assert.NotEqual(C1, Px(b, x6, Y(c, 1, 65)));
	}

	[Fact]
	public void HoverShowsHintsAndFocusAndClickReportsTheElement()
	{
		TSCChart c = New(false, 2, TChartKind.ckBar, TChartKind.ckCStick);
		// hoOpenClose adds the H, L, O and C lines to the candle hint checked below.
		c.HintOptions = c.HintOptions | THintOptions.hoOpenClose;
		Fill(c, 1, 10, 20);
		c.set_DataHLOC(2, 2, SCChart.Unit.HLOC(50, 30, 35, 45));
		c.Repaint();
		int x = c.CalcXPoint(1, 1), y = Y(c, 1, 5);
		// Samples the painted screen at the top edge of bar 1. This is where the focus outline
		// should appear and then go away.
		TColor before = c.Screen.Canvas.get_Pixels(x, Y(c, 1, 10));
		Assert.Equal("S1<br>P1<br>10", Hover(c, x, y));
		Assert.NotEqual(before, c.Screen.Canvas.get_Pixels(x, Y(c, 1, 10)));
		// CM_MOUSELEAVE must clear the focus and restore the pixel exactly.
		c.Perform(Borland.Vcl.Controls.Unit.CM_MOUSELEAVE, 0, 0);
		Assert.Equal(before, c.Screen.Canvas.get_Pixels(x, Y(c, 1, 10)));
		Assert.Equal("S2<br>P2<br>H: 50<br>L: 30<br>O: 35<br>C: 45", Hover(c, c.CalcXPoint(2, 2), Y(c, 2, 40)));
		int cs = 0, cp = 0;
		c.OnClickOnChart += (object sender, TShiftState sh, int s, int p, int l) => { cs = s; cp = p; };
		// A move, press and release on the same spot make one click, reported as series 1, point
		// 1.
		c.Perform(0x200, 0, Lp(x, y));
		c.Perform(0x201, 0, Lp(x, y));
		c.Perform(0x202, 0, Lp(x, y));
		Assert.Equal((1, 1), (cs, cp));
	}

	[Fact]
	public void StackedHintsGiveTotalsAndPercentages()
	{
		TSCChart c = New(false, 1, TChartKind.ckS100Bar, TChartKind.ckS100Bar);
		// HintOptions is replaced, not extended, so the hint holds no series or point label. 30 of
		// the total 40 gives "30 (40)", and 75% of a full 100% stack gives "75% (100%)".
		c.HintOptions = THintOptions.hoValue | THintOptions.hoStackedValue | THintOptions.hoPercent | THintOptions.hoStackedPercent;
		Fill(c, 1, 10);
		Fill(c, 2, 30);
		Render(c);
		Assert.Equal("30 (40)<br>75% (100%)", Hover(c, c.CalcXPoint(2, 1), Y(c, 2, 60)));
	}

	[Fact]
	public void HarmlessMistakesAreIgnored()
	{
		TSCChart c = New(true, 12, TChartKind.ckBar);
		// Each assignment here is out of range or names series 9, which does not exist. The chart
		// keeps 25, clamps 13 to NPoint 12, leaves the log base at 0 and stores no value for
		// series 9.
		c.Percent3D = 0;
		c.NVisiblePoint = 13;
		c.YLeftLogBase = 0.5f;
		c.set_DataValues(9, 1, 5);
		c[9] = TChartKind.ckHLOC;
		Render(c);
		Assert.Equal((25, 12, 0f, 0f), (c.Percent3D, c.NVisiblePoint, c.YLeftLogBase, c.get_DataValues(9, 1)));
	}

	[Theory]
	[InlineData(TChartKind.ckBar, TChartKind.ckBar, TYAxis.yaLeft, false)]
	[InlineData(TChartKind.ckSBar, TChartKind.ckSBar, TYAxis.yaLeft, true)]
	[InlineData(TChartKind.ckSBar, TChartKind.ckSBar, TYAxis.yaRight, false)]
	[InlineData(TChartKind.ckCBar, TChartKind.ckCSBar, TYAxis.yaLeft, true)]
	[InlineData(TChartKind.ckLine, TChartKind.ckLine, TYAxis.yaLeft, false)]
	public void RowsJoinStacksAndClustersOnly(TChartKind k1, TChartKind k2, TYAxis a2, bool oneRow)
	{
		TSCChart c = New(true, 3, k1, k2);
		c.set_YAxis(2, a2);
		Fill(c, 1, 1, 2, 3);
		Fill(c, 2, 1, 2, 3);
		Render(c);
		// In 3D, two series share a row exactly when CalcXPoint gives them the same x. Stacks and
		// clusters join when they are on the same axis; plain bars, lines and series on different
		// axes do not.
		Assert.Equal(oneRow, c.CalcXPoint(1, 1) == c.CalcXPoint(2, 1));
	}

	[Fact]
	public void StackedBarsStackNegativeValuesDownward()
	{
		TSCChart c = New(false, 2, TChartKind.ckSBar, TChartKind.ckSBar, TChartKind.ckSBar);
		Fill(c, 1, 10, 10);
		Fill(c, 2, -5, -5);
		Fill(c, 3, 20, 20);
		TBitmap b = Render(c);
		int x = c.CalcXPoint(1, 1);
		// Bars pile each sign apart: 10 then 20 fill 0 to 30 upward, and -5 fills 0 to -5
		// downward. So 28 is series 3 and -3 is series 2.
		Assert.Equal(C3, Px(b, x, Y(c, 1, 28)));
		Assert.Equal(C2, Px(b, x, Y(c, 1, -3)));
		c[1] = c[2] = c[3] = TChartKind.ckSArea;
		b = Render(c);
		x = (x + c.CalcXPoint(1, 2)) / 2;
		// Areas add every sign into one running total: 10 - 5 = 5, then +20 = 25. Series 3 fills 5
		// to 25, so 22 is inside and 27 is not.
		Assert.Equal(C3, Px(b, x, Y(c, 1, 22)));
		Assert.NotEqual(C3, Px(b, x, Y(c, 1, 27)));
	}

	[Fact]
	public void ClickOnALineSegmentPicksThePointWhoseSlotHoldsIt()
	{
		TSCChart c = New(false, 3, TChartKind.ckLine);
		Fill(c, 1, 10, 10, 10);
		c.Repaint();
		int p = 0, x1 = c.CalcXPoint(1, 1), x2 = c.CalcXPoint(1, 2);
		c.OnClickOnChart += (object sender, TShiftState sh, int s, int pt, int l) => p = pt;
		foreach (int x in new[] { x1 + (x2 - x1) / 3, x2 - (x2 - x1) / 3 })
		{
			c.Perform(0x201, 0, Lp(x, Y(c, 1, 10)));
			c.Perform(0x202, 0, Lp(x, Y(c, 1, 10)));
			// The segment from point 1 to point 2 is split at its midpoint. A click a third of the
			// way along reports point 1, and one two thirds along reports point 2.
			Assert.Equal(x < (x1 + x2) / 2 ? 1 : 2, p);
		}
	}

	[Fact]
	public void HlcKeepsItsCloseInTheThirdSlot()
	{
		TSCChart c = New(false, 2, TChartKind.ckHLC);
		c.set_DataHLOC(1, 1, SCChart.Unit.HLOC(30, 20, 22, 28));
		Assert.Equal(28f, c.get_DataHLOC(1, 1).Close);
		// The close of 28 is drawn as a tick 4 pixels right of the point.
		Assert.Equal(C1, Px(Render(c), c.CalcXPoint(1, 1) + 4, Y(c, 1, 28)));
	}

	[Fact]
	public void SmoothedLinesKeepTheirPenWidth()
	{
		TSCChart c = New(false, 2);
		c.AddLineSeries(TYAxis.yaLeft, C1, "L", TMarkerStyle.msNone, 0, 3, TPenStyle.psSolid);
		Fill(c, 1, 20, 20);
		TBitmap b = new TBitmap();
		// aaLo smooths the drawing, which blends edge pixels. At least three pixels of the
		// 3-pixel-wide pen must still equal the series colour exactly.
		c.CopyToBitmap(b, TAntiAlias.aaLo, 0, 0, -1);
		int x = (c.CalcXPoint(1, 1) + c.CalcXPoint(1, 2)) / 2, y = Y(c, 1, 20), n = 0;
		for (int d = -3; d <= 3; d++)
			if (Px(b, x, y + d) == C1)
				n++;
		Assert.True(n >= 3);
	}

	[Fact]
	public void AFormatWantingAMissingArgumentGivesAnEmptyLabel()
	{
		TSCChart c = New(false, 3, TChartKind.ckBar);
		Fill(c, 1, 100, 20, 175);
		// "%*d" asks for a width and a value that the format is not given. The value line is then
		// left out of the hint, leaving only series and point.
		c.ValueFormatLeft = "%.1f %*d";
		Render(c);
		Assert.Equal("S1<br>P1", Hover(c, c.CalcXPoint(1, 1), Y(c, 1, 50)));
	}
}
