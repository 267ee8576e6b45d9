/*
 * Tests TSCHBar, a horizontal bar chart, by locating every bar on a rendered bitmap and comparing
 * the rectangles that PtInChart returns for them. Chart builds the chart and Bars maps (series,
 * point) to bar rectangles. Most tests then assert how those rectangles line up around the zero
 * column, in rows, in bands and in stacks. Hover and click tests drive Perform with mouse messages
 * and compare the painted Screen canvas before and after. Probe reaches CalcRow and GetRow to test
 * the row layout directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Borland.Vcl.Graphics;
using Borland.Vcl.Types;
using SCHBar;
using SCMain;
using Xunit;

namespace SChart.Tests
{
	/// <summary>
	/// Job 20 and jobs 1 to 9 for TSCHBar: what it draws (pixels of a CopyToBitmap), the bars that
	/// PtInChart finds, its hints and clicks through Perform, and the rows that CalcRow lays out.
	/// </summary>
	public class HBarTests
	{
		/// <summary>
		/// Series s gets Col[s - 1], so Chart handles at most six series.
		/// </summary>
		static readonly TColor[] Col = { TColor.clRed, TColor.clBlue, TColor.clGreen, (TColor)0x00FFFF, (TColor)0xFF00FF, (TColor)0x808080 };
		/// <summary>
		/// Its channels span 224 to 255, a spread of 31. That is below the 60 that Bars needs, so
		/// wall pixels are never probed.
		/// </summary>
		const TColor Wall = (TColor)0xE0FFE0;

		class Probe : TSCHBar
		{
			public Probe() : base(null) { }
			/// <summary>
			/// CalcRow must run before GetRow so that the rows match the current series kinds.
			/// </summary>
			public int Row(int s) { CalcRow(); return GetRow(s); }
		}

		// ns series over the values v (one row of v a series), each ckHBar in the style st.
		static T Chart<T>(T c, float[][] v, THKind k = THKind.ckHBar, TBarStyle st = TBarStyle.bsBar) where T : TSCHBar
		{
			c.SetBounds(30, 20, 480, 320);
			c.NPoint = v[0].Length;
			for (int s = 1; s <= v.Length; s++)
			{
				c.AddSeries(k, st, "S" + s, Col[s - 1]);
				for (int p = 1; p <= v[0].Length; p++)
					c.set_DataValues(s, p, v[s - 1][p - 1]);
			}
			for (int p = 1; p <= v[0].Length; p++)
				c.set_PointLabels(p, "P" + p);
			// The legend is hidden so that no legend swatch is probed as a bar. The wall gets a
			// colour that Bars can tell apart from any bar.
			c.Legend.Visible = false;
			c.WallColor = Wall;
			return c;
		}

		static TSCHBar Chart(float[][] v, THKind k = THKind.ckHBar, TBarStyle st = TBarStyle.bsBar) => Chart(new TSCHBar(null), v, k, st);

		/// <summary>
		/// Three series over four points with mixed signs, so each point has bars on both sides of
		/// zero.
		/// </summary>
		static readonly float[][] Three = { new float[] { 30, -10, 45, 20 }, new float[] { -25, 15, 35, -5 }, new float[] { 10, 40, -20, 25 } };

		static TBitmap Render(TSCHBar c)
		{
			var bmp = new TBitmap();
			c.CopyToBitmap(bmp, TAntiAlias.aaNone, 0, 0, -1);
			return bmp;
		}

		// The area (R) of every bar that PtInChart finds on a coloured pixel (not grey, not the wall)
		// beside no bar found yet (R and the 3D faces above and right of it).
		static Dictionary<(int S, int P), TRect> Bars(TSCHBar c)
		{
			var bmp = Render(c);
			var found = new Dictionary<(int S, int P), TRect>();
			for (int y = 0; y < bmp.Height; y++)
				for (int x = 0; x < bmp.Width; x++)
				{
					// lo and the max below are the smallest and largest colour channels. A spread
					// under 60 marks white, black, grey or the wall, which is not a bar.
					int p = (int)bmp.Canvas.get_Pixels(x, y), lo = Math.Min(p & 255, Math.Min(p >> 8 & 255, p >> 16 & 255));
					// A pixel inside a rectangle already found, or up to 8 pixels right of or
					// above it where 3D faces lie, is skipped so each bar is probed once.
					if (Math.Max(p & 255, Math.Max(p >> 8 & 255, p >> 16 & 255)) - lo < 60 || found.Values.Any(r => x >= r.Left && x <= r.Right + 8 && y >= r.Top - 8 && y <= r.Bottom))
						continue;
					TSArea a = default;
					if (c.PtInChart(x, y, ref a))
						found[(a.Series, a.Point)] = a.R;
				}
			return found;
		}

		static int Count(TBitmap bmp, TColor col)
		{
			int n = 0;
			for (int y = 0; y < bmp.Height; y++)
				for (int x = 0; x < bmp.Width; x++)
					if (bmp.Canvas.get_Pixels(x, y) == col)
						n++;
			return n;
		}

		/// <summary>
		/// Packs the centre of r as y &lt;&lt; 16 | x, the parameter layout that Perform expects
		/// for mouse messages.
		/// </summary>
		static int Lp(TRect r) => (r.Top + r.Bottom) / 2 << 16 | (r.Left + r.Right) / 2;

		[Fact]
		public void HBarDrawsEachPointFromZeroInEveryStyle()
		{
			foreach (TBarStyle st in Enum.GetValues(typeof(TBarStyle)))
				foreach (bool d3 in new[] { false, true })
				{
					var c = Chart(Three, THKind.ckHBar, st);
					c.Chart3D = d3;
					c.Options = THCOptions.coBarShade;
					var b = Bars(c);
					// 3 series times 4 points gives 12 bars, found in every style, in 2D and in
					// 3D.
					Assert.Equal(12, b.Count);
					// a negative bar ends at zero, where the positive bar of the same point starts
					int zero = b[(1, 1)].Left;
					Assert.Equal(zero, b[(2, 1)].Right);
					Assert.True(b[(1, 3)].Right - zero > b[(1, 1)].Right - zero);
					// later series are drawn higher in the band, point 1 at the bottom
					Assert.True(b[(2, 1)].Bottom <= b[(1, 1)].Top && b[(1, 2)].Bottom < b[(3, 1)].Top);
				}
		}

		[Fact]
		public void StackedRowsPileEachSignFromZero()
		{
			var c = Chart(new[] { new float[] { 20, 20 }, new float[] { 30, -10 }, new float[] { -10, 5 }, new float[] { 15, -20 } }, THKind.ckSHBar);
			// Series 1 stays a plain bar in its own row, and series 2 to 4 share one stacked row.
			c.set_Kind(1, THKind.ckHBar);
			var b = Bars(c);
			int zero = b[(1, 1)].Left;
			Assert.Equal(b[(2, 1)].Top, b[(3, 1)].Top);
			Assert.Equal(b[(2, 1)].Top, b[(4, 1)].Top);
			// point 1: 30 right of zero, -10 left of it, 15 after the 30
			Assert.Equal(zero, b[(2, 1)].Left);
			Assert.Equal(zero, b[(3, 1)].Right);
			Assert.Equal(b[(2, 1)].Right, b[(4, 1)].Left);
			// point 2: -10 left of zero, 5 right of it, -20 after the -10
			Assert.Equal(zero, b[(2, 2)].Right);
			Assert.Equal(zero, b[(3, 2)].Left);
			Assert.Equal(b[(2, 2)].Left, b[(4, 2)].Right);
		}

		[Fact]
		public void Stacked100RowsTakePercentsOfTheAbsoluteValues()
		{
			// The absolute values 30, 10 and 60 add up to 100, so the percentages equal the
			// values.
			var c = Chart(new[] { new float[] { 30 }, new float[] { -10 }, new float[] { 60 } }, THKind.ckS100HBar);
			var b = Bars(c);
			Assert.Equal(new[] { 30f, 10f, 60f }, new[] { c.GetPercent(1, 1), c.GetPercent(2, 1), c.GetPercent(3, 1) });
			Assert.Equal(b[(1, 1)].Right, b[(2, 1)].Left);
			// Series 1 covers 30%, so the whole stack must be 100/30 times its width, within 2%.
			Assert.InRange(b[(3, 1)].Right - b[(1, 1)].Left, 0.98 * 100 / 30 * (b[(1, 1)].Right - b[(1, 1)].Left), 1.02 * 100 / 30 * (b[(1, 1)].Right - b[(1, 1)].Left));
		}

		[Fact]
		public void KindChangeRestacksTheSeries()
		{
			var c = Chart(Three);
			c.set_Kind(2, THKind.ckS100HBar);
			c.set_Kind(3, THKind.ckS100HBar);
			var b = Bars(c);
			Assert.Equal(THKind.ckS100HBar, c.get_Kind(3));
			Assert.Equal(b[(2, 1)].Right, b[(3, 1)].Left);
			// At point 1, series 2 is -25 and series 3 is 10. Absolute values give 25/35 of 100,
			// about 71.43%.
			Assert.Equal(25f / 35 * 100, c.GetPercent(2, 1), 3);
			c.set_Kind(3, THKind.ckSHBar);
			b = Bars(c);
			// A different stacked kind starts its own row, so series 3 leaves the row of series 2.
			Assert.NotEqual(b[(2, 1)].Top, b[(3, 1)].Top);
		}

		[Fact]
		public void CalcRowGivesHBarsARowEachAndJoinsLikeStackedNeighbours()
		{
			var c = new Probe();
			THKind[] k = { THKind.ckHBar, THKind.ckHBar, THKind.ckSHBar, THKind.ckSHBar, THKind.ckS100HBar, THKind.ckHBar };
			foreach (var kind in k)
				c.AddSeries(kind, TBarStyle.bsBar, "", TColor.clRed);
			// The plain bars get rows 0 and 1. The two ckSHBar series share row 2, ckS100HBar gets
			// 3 and the last bar 4. Asking for series 7, beyond the six, answers 5.
			Assert.Equal(new[] { 0, 1, 2, 2, 3, 4 }, Enumerable.Range(1, 6).Select(c.Row));
			Assert.Equal(5, c.Row(7));
		}

		[Fact]
		public void XLabelPosAndOptionsMoveThePlot()
		{
			var c = Chart(Three);
			c.Chart3D = false;
			var left = Bars(c)[(1, 1)];
			c.XLabelPos = TXLabelPos.xlMiddle;
			var middle = Bars(c)[(1, 1)];
			c.XLabelPos = TXLabelPos.xlTop;
			var top = Bars(c)[(1, 1)];
			// left labels take room beside the plot, top labels a line above each bar
			Assert.True(left.Left > middle.Left && top.Bottom - top.Top < middle.Bottom - middle.Top);
			c.XCaption = "X";
			c.YCaption = "Y";
			c.Options = THCOptions.coRotateYLabel;
			var capt = Bars(c)[(1, 1)];
			Assert.True(capt.Left > top.Left && capt.Bottom < top.Bottom);
			c.Options = THCOptions.coStaggerYLabel | THCOptions.coRotateYLabel;
			// Staggered and rotated together reads back as staggered only.
			Assert.Equal(THCOptions.coStaggerYLabel, c.Options);
			Assert.True(Count(Render(c), Wall) > 0);
			c.Options = THCOptions.coHideWall;
			Assert.Equal(0, Count(Render(c), Wall));
		}

		[Fact]
		public void YInitValueWidensTheRange()
		{
			var c = Chart(Three);
			int w = Bars(c)[(1, 1)].Right - Bars(c)[(1, 1)].Left;
			c.YInitValue.Min = -200;
			c.YInitValue.Max = 200;
			c.YInitValue.Enabled = true;
			var b = Bars(c)[(1, 1)];
			// A range of -200 to 200 at least halves the width that 30 gets.
			Assert.InRange(b.Right - b.Left, 1, w / 2);
		}

		[Fact]
		public void OnePointGivesEachSeriesItsBand()
		{
			var c = Chart(new[] { new float[] { 30 }, new float[] { -25 }, new float[] { 10 }, new float[] { 12 } });
			var b = Bars(c);
			for (int s = 2; s <= 4; s++)
			{
				// Each series gets its own band above the one before, and every band is as tall as
				// the first.
				Assert.True(b[(s, 1)].Bottom < b[(s - 1, 1)].Top);
				Assert.Equal(b[(1, 1)].Bottom - b[(1, 1)].Top, b[(s, 1)].Bottom - b[(s, 1)].Top);
			}
			// the series labels stand beside the bands
			c.set_SeriesLabels(1, "");
			c.set_SeriesLabels(2, "");
			c.set_SeriesLabels(3, "");
			c.set_SeriesLabels(4, "");
			// With every series label empty, the bars start further left.
			Assert.True(b[(1, 1)].Left > Bars(c)[(1, 1)].Left);
		}

		[Fact]
		public void HoverShowsTheHintAndFocusAndLeaveTakesThemAway()
		{
			var c = Chart(new[] { new float[] { 20 }, new float[] { 30 }, new float[] { 10 } }, THKind.ckS100HBar);
			c.set_Kind(1, THKind.ckHBar);
			// NPoint rises to 2 after the data is set, so point 2 is empty.
			c.NPoint = 2;
			c.ValueFormat = "%.1f";
			c.HintOptions |= THintOptions.hoStackedValue | THintOptions.hoStackedPercent;
			c.ShowHint = true;
			var b = Bars(c);
			c.Repaint();
			var before = Enumerable.Range(0, 480 * 320).Select(i => c.Screen.Canvas.get_Pixels(i % 480, i / 480)).ToArray();
			var hints = new List<string>();
			// Each hint is recorded before the handler empties the one for series 1.
			c.OnGetHint += (object s, int ser, int pt, int leg, ref string h) => { hints.Add(ser + "," + pt + ":" + h); if (ser == 1) h = ""; };
			// the first move after a change is skipped
			c.Perform(0x200, 0, 0);
			c.Perform(0x200, 0, Lp(b[(3, 1)]));
			// Series 3 holds 10 of the total 40 (20 + 30 + 10 counting series 1 is not done: 30 +
			// 10), shown with one decimal as "10.0 (40.0)". Its share is 25% of a full 100% stack.
			Assert.Equal("3,1:S3<br>P1<br>10.0 (40.0)<br>25% (100%)", hints.Last());
			Assert.NotEqual(before, Enumerable.Range(0, 480 * 320).Select(i => c.Screen.Canvas.get_Pixels(i % 480, i / 480)));
			c.Perform(0x200, 0, Lp(b[(1, 1)]));
			Assert.Equal("1,1:S1<br>P1<br>20.0", hints.Last());
			// 0xB014 is the CM_MOUSELEAVE value that MouseTests names. Leaving must restore every
			// pixel of the screen.
			c.Perform(0xB014, 0, 0);
			Assert.Equal(before, Enumerable.Range(0, 480 * 320).Select(i => c.Screen.Canvas.get_Pixels(i % 480, i / 480)));
		}

		[Fact]
		public void ClickReportsTheSeriesAndPointUnderTheMouse()
		{
			var c = Chart(Three, THKind.ckSHBar);
			var b = Bars(c);
			var clicks = new List<(int, int, int)>();
			c.OnClickOnChart += (s, sh, ser, pt, leg) => clicks.Add((ser, pt, leg));
			c.Perform(0x201, 1, Lp(b[(3, 4)]));
			c.Perform(0x202, 0, Lp(b[(3, 4)]));
			// The second press is on (3, 4) but the release is on (2, 4), so no click is reported.
			c.Perform(0x201, 1, Lp(b[(3, 4)]));
			c.Perform(0x202, 0, Lp(b[(2, 4)]));
			Assert.Equal(new[] { (3, 4, 0) }, clicks);
			// in 3D a band's front face is found before the top face of the band below it
			c.Percent3D = 50;
			b = Bars(c);
			var a = new TSArea();
			c.PtInChart((b[(1, 3)].Left + b[(1, 3)].Right) / 2, b[(1, 3)].Bottom - 2, ref a);
			Assert.Equal((1, 3), (a.Series, a.Point));
		}

		[Fact]
		public void HarmlessMistakesAreIgnored()
		{
			var c = Chart(Three);
			// 60 is not kept and Percent3D stays at 25. The style indexer and set_Kind ignore
			// series 7, 0 and 9, which do not exist.
			c.Percent3D = 60;
			c[7] = TBarStyle.bsCone;
			c[0] = TBarStyle.bsCone;
			c.set_Kind(9, THKind.ckS100HBar);
			Assert.Equal(25, c.Percent3D);
			Assert.Equal(TBarStyle.bsBar, c[7]);
			Assert.Equal(12, Bars(c).Count);
		}

		[Fact]
		public void WithoutSeriesTheChartPaintsBlank()
		{
			var c = Chart(new[] { new float[] { 30 } });
			// With no series left, nothing is painted in a series colour, and a repaint must still
			// succeed.
			c.DeleteSeries(1);
			Assert.Equal(0, Count(Render(c), Col[0]));
			c.Repaint();
		}
	}
}
