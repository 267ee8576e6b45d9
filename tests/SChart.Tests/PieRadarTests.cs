/*
 * Tests the pie, doughnut and radar charts by rendering them into bitmaps and reading the pixels
 * back. Pie and Radar build small charts with known values, Render draws them through
 * CopyToBitmap, and Find reduces a bitmap to the bounding box and pixel count of one colour. Each
 * test compares these areas and positions, then calls PtInChart at computed points to check which
 * series, point or legend entry is hit. Walls and legends are painted yellow so that their boxes
 * can be found the same way.
 */
using System;
using Borland.Vcl.Graphics;
using SCMain;
using SCPie;
using SCRadar;
using Xunit;

namespace SChart.Tests
{
	/// <summary>
	/// Jobs 1 to 6, 18, 19 and 21 for the pie, doughnut and radar, checked through what the charts
	/// draw (pixels of a CopyToBitmap), their percentages and PtInChart.
	/// </summary>
	public class PieRadarTests
	{
		/// <summary>
		/// TColor holds red in its low byte and blue in its high byte, so 0xFFFF00 is blue plus
		/// green and 0x00FFFF is red plus green; likewise 0xFF0000 is the blue of series 1,
		/// 0x0000FF the red of series 2 and 0x00FF00 the green of series 3.
		/// </summary>
		const TColor Aqua = (TColor)0xFFFF00, Yellow = (TColor)0x00FFFF;

		/// <summary>
		/// Zero width and height and a border of -1 are passed on unchanged; the CopyToBitmap test
		/// checks that zero sizes give the chart's client size.
		/// </summary>
		static TBitmap Render(TSCMain ch, TAntiAlias aa = TAntiAlias.aaNone, int w = 0, int h = 0, int b = -1)
		{
			var bmp = new TBitmap();
			ch.CopyToBitmap(bmp, aa, w, h, b);
			return bmp;
		}

		// Bounding box (Left, Top, Right, Bottom inclusive) and count of the pixels in colour col.
		static (int L, int T, int R, int B, int N) Find(TBitmap bmp, TColor col, int y0 = 0) =>
			Find(bmp, c => c == col, y0);

		// Text is smoothed: its pixels are dark rather than pure black.
		static bool Dark(TColor c) => ((int)c & 0xFF) < 100 && ((int)c >> 8 & 0xFF) < 100 && ((int)c >> 16 & 0xFF) < 100;

		static (int L, int T, int R, int B, int N) Find(TBitmap bmp, Func<TColor, bool> match, int y0 = 0)
		{
			// With no matching pixel the result stays at L and T of int.MaxValue, R and B of -1
			// and N of 0, so a box means something only when N is above 0.
			int l = int.MaxValue, t = int.MaxValue, r = -1, b = -1, n = 0;
			// Rows above y0 are skipped; the text searches start at row 20.
			for (int y = y0; y < bmp.Height; y++)
				for (int x = 0; x < bmp.Width; x++)
					if (match(bmp.Canvas.get_Pixels(x, y)))
					{ n++; l = Math.Min(l, x); t = Math.Min(t, y); r = Math.Max(r, x); b = Math.Max(b, y); }
			return (l, t, r, b, n);
		}

		/// <summary>
		/// Integer midpoint of a box, for example L 10 and R 15 give X 12.
		/// </summary>
		static (int X, int Y) Mid((int L, int T, int R, int B, int N) f) => ((f.L + f.R) / 2, (f.T + f.B) / 2);

		/// <summary>
		/// Builds a pie with one series per value and a single point, data and labels indexed from
		/// 1: Pie(10, 20) gives series S1 at 10 and S2 at 20.
		/// </summary>
		static PieComponent Pie(params float[] v)
		{
			var p = new PieComponent(null);
			p.NSeries = v.Length;
			for (int i = 1; i <= v.Length; i++)
			{
				p.set_DataValues(i, 1, v[i - 1]);
				p.set_SeriesLabels(i, "S" + i);
			}
			// Exploded is cleared so that no slice is moved off the centre until a test asks for
			// it.
			p.Exploded = false;
			return p;
		}

		/// <summary>
		/// Two series over 5 spokes, A at 30 on every spoke and B at 10, so A lies outside B unless
		/// the kind stacks them.
		/// </summary>
		static TSCRadar Radar(TRKind k, bool filled)
		{
			var r = new TSCRadar(null);
			r.NPoint = 5;
			r.AddRadar("A", TColor.clRed, TMarkerStyle.msSquare, 3, 1, TPenStyle.psSolid, filled);
			r.AddRadar("B", TColor.clBlue, TMarkerStyle.msSquare, 3, 1, TPenStyle.psSolid, filled);
			for (int i = 1; i <= 5; i++)
			{
				r.set_DataValues(1, i, 30);
				r.set_DataValues(2, i, 10);
			}
			r.Kind = k;
			r.Legend.Visible = false;
			// The yellow wall gives the centre and radius used by the hit tests.
			r.WallColor = Yellow;
			return r;
		}

		[Fact]
		public void PieSlicesFollowTheValuesInTheSeriesColours()
		{
			var p = Pie(10, 20, 30, 40);
			p.Chart3D = false;
			p.Legend.Visible = false;
			var bmp = Render(p);
			// Series 4 holds 40 of the total 10 + 20 + 30 + 40 = 100, hence 40 %.
			Assert.Equal(40f, p.GetPercent(4, 1), 3);
			var all = new[] { Find(bmp, (TColor)0xFF0000), Find(bmp, (TColor)0x0000FF), Find(bmp, (TColor)0x00FF00), Find(bmp, Aqua) };
			int total = all[0].N + all[1].N + all[2].N + all[3].N;
			// Each slice's share of the counted pixels must lie within 2 points of its value, so
			// series 3 needs 28 % to 32 %.
			for (int i = 0; i < 4; i++)
				Assert.InRange(all[i].N * 100.0 / total, (i + 1) * 10 - 2, (i + 1) * 10 + 2);
			// Slices run clockwise from the top: series 1 (10 %) lies right of the top, series 4
			// (60 % to 100 %) on the left half.
			int cx = (all[3].L + Math.Max(all[0].R, all[1].R)) / 2;
			// cx is the centre column, halfway between series 4's leftmost pixel and the rightmost
			// pixel of series 1 or 2; one pixel of slack is allowed on either side.
			Assert.True(all[0].L >= cx - 1 && all[3].R <= cx + 1);
			TSArea sa = default;
			// A point 5 pixels inside the pie's left edge at mid height must hit series 4, point
			// 1, with Legend 0 meaning no legend entry.
			Assert.True(p.PtInChart(all[3].L + 5, (all[3].T + all[3].B) / 2, ref sa));
			Assert.Equal((4, 1, 0), (sa.Series, sa.Point, sa.Legend));
		}

		[Fact]
		public void ExplodedSliceMovesOutAndLabelsSitOutsideTheRim()
		{
			var p = Pie(25, 25, 25, 25);
			p.Legend.Visible = false;
			// clGray has 128 in each channel, above Dark's bound of 100, so text drawn in
			// ForeColor is left out of the Dark searches.
			p.ForeColor = TColor.clGray;
			var before = Find(Render(p), (TColor)0x0000FF);
			// Setting the indexer for series 2 explodes that slice alone and also turns Exploded
			// on.
			p[2] = true;
			Assert.True(p.Exploded && p[2] && !p[1]);
			var after = Find(Render(p), (TColor)0x0000FF);
			// Series 2 covers 25 % to 50 %, bottom right: exploded, it moves right and down.
			Assert.True(after.L - before.L > 2 && after.T - before.T > 0);
			// With labels shown, the pie is drawn smaller to make room, so the red slice gets
			// narrower and the label text reaches further right than the slice.
			p.Options = TPieOptions.coShowLabel | TPieOptions.coShowValue | TPieOptions.coShowPercent;
			var bmp = Render(p);
			var slice = Find(bmp, (TColor)0x0000FF);
			var text = Find(bmp, Dark, 20);
			Assert.True(slice.R - slice.L < after.R - after.L);
			Assert.True(text.R > slice.R);
		}

		[Fact]
		public void DoughnutDrawsOneRingPerPoint()
		{
			var p = Pie(10, 10);
			p.Kind = TPieKind.ckDoughnut;
			p.NPoint = 3;
			p.Chart3D = false;
			p.Legend.Visible = false;
			for (int i = 2; i <= 3; i++) { p.set_DataValues(1, i, 10); p.set_DataValues(2, i, 10); }
			var bmp = Render(p);
			var blue = Find(bmp, (TColor)0xFF0000);
			// Series 1 (blue) and series 2 (red) are equal, so they split every ring into right
			// and left halves; cx lies halfway between red's left edge and blue's right edge, and
			// cy at blue's mid height.
			int cx = (Find(bmp, (TColor)0x0000FF).L + blue.R) / 2, cy = (blue.T + blue.B) / 2;
			TSArea sa = default;
			// Along the downward radius from the hole out: no hit, then rings 1, 2 and 3 of series 2
			// (which fills the lower left half).
			Assert.False(p.PtInChart(cx - 2, cy + 3, ref sa));
			int last = 0;
			// Moving down, the point index of each hit may only grow, and the outermost hit must
			// be ring 3.
			for (int y = cy + 3; y < blue.B - 1; y++)
				if (p.PtInChart(cx - 2, y, ref sa))
				{
					Assert.Equal(2, sa.Series);
					Assert.True(sa.Point >= last);
					last = sa.Point;
				}
			Assert.Equal(3, last);
		}

		[Theory]
		[InlineData(TRKind.ckRadar, false, 30f)]
		[InlineData(TRKind.ckSRadar, true, 40f)]
		[InlineData(TRKind.ckS100Radar, true, 100f)]
		public void RadarPlotsEachKindWithMarkersAndFill(TRKind k, bool filled, float top)
		{
			// top is the value reached at spoke 1 by the outer series: 30 for series 1 in the
			// plain radar, 30 + 10 = 40 for series 2 when stacked, and 100 for series 2 when
			// stacked to 100 %.
			var r = Radar(k, filled);
			var bmp = Render(r);
			var wall = Find(bmp, Yellow);
			var (cx, cy) = Mid(wall);
			int radius = cy - wall.T;
			float min = 0, max = 0;
			// MinMax is given the range the chart is expected to plot, so max stands for the outer
			// ring and top / max * radius is how far above the centre the hit point lies.
			SCMisc.Unit.MinMax(ref min, ref max, 0, k == TRKind.ckS100Radar ? 99 : top);
			// Spoke 1 points up: series 1 at 30 (stacked: series 2 on top of it at 40).
			int y = cy - (int)Math.Round(top / max * radius);
			TSArea sa = default;
			Assert.True(r.PtInChart(cx, y, ref sa));
			// The plain radar hits series 1, whose outline is outermost; the stacked kinds hit
			// series 2, drawn on top of series 1.
			Assert.Equal(k == TRKind.ckRadar ? 1 : 2, sa.Series);
			Assert.Equal(1, sa.Point);
			Assert.True(Find(bmp, TColor.clRed).N > 0);
			// In the 100 % radar, series 1's share at spoke 3 is 30 / (30 + 10) = 75 %.
			if (k == TRKind.ckS100Radar) Assert.Equal(75f, r.GetPercent(1, 3), 3);
			// Filled: a point between centre and series 1's outline belongs to series 1.
			Assert.Equal(filled, r.PtInChart(cx + 3, cy - radius / 6, ref sa) && sa.Series == 1);
		}

		[Fact]
		public void RadarPenStyleAndWidthShapeTheOutline()
		{
			var r = Radar(TRKind.ckRadar, false);
			// Red pixels belong to series A's outline: dashes must drop the count below 90 % of
			// solid, and width 3 must more than double the dashed count.
			int solid = Find(Render(r), TColor.clRed).N;
			r.set_PenStyle(1, TPenStyle.psDash);
			int dashed = Find(Render(r), TColor.clRed).N;
			r.set_PenWidth(1, 3);
			Assert.True(dashed < solid * 0.9 && Find(Render(r), TColor.clRed).N > dashed * 2);
		}

		[Theory]
		[InlineData(TLegendAlignment.laLeft, true)]
		[InlineData(TLegendAlignment.laRight, false)]
		[InlineData(TLegendAlignment.laTop, true)]
		[InlineData(TLegendAlignment.laBottom, false)]
		public void LegendSitsOnItsSideAndIsHitTested(TLegendAlignment la, bool frame)
		{
			// Series 2 is 0, so its colour shows only in its legend swatch.
			var p = Pie(10, 0);
			p.Legend.Alignment = la;
			p.Legend.Frame = frame;
			p.Legend.Color = Yellow;
			var bmp = Render(p);
			var sw = Find(bmp, (TColor)0x0000FF);
			var (x, y) = Mid(sw);
			Assert.True(sw.N > 0);
			// The swatch's centre must fall in the outer third on the legend's side and not in the
			// outer third of any other side.
			Assert.Equal(la == TLegendAlignment.laLeft, x < bmp.Width / 3);
			Assert.Equal(la == TLegendAlignment.laRight, x > bmp.Width * 2 / 3);
			Assert.Equal(la == TLegendAlignment.laTop, y < bmp.Height / 3);
			Assert.Equal(la == TLegendAlignment.laBottom, y > bmp.Height * 2 / 3);
			var box = Find(bmp, Yellow);
			// The pixel just left of the yellow box at mid height is black exactly when the frame
			// is on.
			Assert.Equal(frame, bmp.Canvas.get_Pixels(box.L - 1, (box.T + box.B) / 2) == TColor.clBlack);
			TSArea sa = default;
			Assert.True(p.PtInChart(x, y, ref sa));
			// A hit on the swatch reports Series 0 and Legend 2, the legend entry of series 2.
			Assert.Equal((0, 2), (sa.Series, sa.Legend));
			p.Legend.Visible = false;
			bmp = Render(p);
			Assert.Equal(0, Find(bmp, (TColor)0x0000FF).N);
			// With the legend hidden, the same point no longer hits a legend entry.
			Assert.False(p.PtInChart(x, y, ref sa) && sa.Legend > 0);
		}

		[Fact]
		public void LegendMaxWidthCutsLongLabels()
		{
			var p = Pie(10, 20);
			p.set_SeriesLabels(1, "A very long label for the first series of this pie");
			p.Legend.Color = Yellow;
			var full = Find(Render(p), Yellow);
			int wide = full.R - full.L;
			// The box must come out narrower than before, between 40 pixels and one fifth of
			// ClientWidth plus 10 pixels of slack.
			p.Legend.MaxWidth = 20;
			var box = Find(Render(p), Yellow);
			Assert.True(box.R - box.L < wide);
			Assert.InRange(box.R - box.L, 40, p.ClientWidth / 5 + 10);
		}

		[Fact]
		public void CaptionsDrawTheirMarkup()
		{
			var p = Pie(10, 20);
			p.Legend.Visible = false;
			p.Chart3D = false;
			// Series 2 is recoloured yellow so that the only clRed pixels are the caption text;
			// plain is series 1's right edge without captions.
			p.set_ColorValues(2, Yellow);
			int plain = Find(Render(p), (TColor)0xFF0000).R;
			p.TopCaption = "<center><b>Title</b><br><font color=red size=14>Red</font>";
			p.BottomCaption = "<center>bottom";
			var bmp = Render(p);
			var red = Find(bmp, TColor.clRed);
			Assert.True(red.N > 10);
			// Second line, centred: below the first caption line and near the middle.
			Assert.InRange((red.L + red.R) / 2, bmp.Width / 2 - 25, bmp.Width / 2 + 25);
			Assert.True(red.T > 20 && red.B < bmp.Height / 3);
			// Both captions take room, so the pie shrinks.
			Assert.True(Find(bmp, (TColor)0xFF0000).R < plain);
		}

		[Fact]
		public void ValueFormatShapesValueLabelsAndAMisfitGivesNone()
		{
			var p = Pie(12.5f, 20);
			p.Legend.Visible = false;
			p.ForeColor = TColor.clGray;
			// Value labels only: "%.1f" prints 12.5 and 20.0, while "%d" does not fit float values
			// and leaves no label, so the dark count must fall by more than 20.
			p.Options = TPieOptions.coShowValue;
			p.ValueFormat = "%.1f";
			int withText = Find(Render(p), Dark, 20).N;
			p.ValueFormat = "%d";
			int empty = Find(Render(p), Dark, 20).N;
			Assert.True(withText > empty + 20);
		}

		[Fact]
		public void DataIsEditedInPlace()
		{
			var p = Pie(1, 2, 3);
			int changes = 0;
			p.OnChange += s => changes++;
			p.NPoint = 3;
			p.set_DataValues(1, 3, 7);
			p.set_PointLabels(1, "a"); p.set_PointLabels(2, "b"); p.set_PointLabels(3, "c");
			// Series 1 holds 1, 0, 7; shifting right from point 1 gives 0, 1, 0, dropping the last
			// value, and labels a, b, c become a, a, b with point 1's label kept.
			p.SHRPoint(1);
			Assert.Equal((0f, 1f, 0f), (p.get_DataValues(1, 1), p.get_DataValues(1, 2), p.get_DataValues(1, 3)));
			Assert.Equal("a a b", p.get_PointLabels(1) + " " + p.get_PointLabels(2) + " " + p.get_PointLabels(3));
			// Shifting left from point 1 brings 1 back to point 1 and 0 to point 2.
			p.SHLPoint(1);
			Assert.Equal((1f, 0f), (p.get_DataValues(1, 1), p.get_DataValues(1, 2)));
			// Swapping puts S3 with value 3 in slot 1; deleting series 1 then leaves two series,
			// led by S2.
			p.SwapSeries(1, 3);
			Assert.Equal(("S3", 3f), (p.get_SeriesLabels(1), p.get_DataValues(1, 1)));
			p.DeleteSeries(1);
			Assert.Equal((2, "S2"), (p.NSeries, p.get_SeriesLabels(1)));
			// Growing to 4 series adds series whose values are 0.
			p.NSeries = 4;
			Assert.Equal((4, 0f), (p.NSeries, p.get_DataValues(4, 1)));
			p.NSeries = 2;
			Assert.Equal(2, p.NSeries);
			// Each ClearData kind clears only its own part (series labels, point labels or
			// values), and clAll clears all of them.
			p.ClearData(TClear.clSeriesLabel);
			Assert.Equal(("", 2f), (p.get_SeriesLabels(1), p.get_DataValues(1, 1)));
			p.ClearData(TClear.clPointLabel);
			Assert.Equal("", p.get_PointLabels(2));
			p.ClearData(TClear.clDataValue);
			Assert.Equal(0f, p.get_DataValues(1, 1));
			p.set_SeriesLabels(1, "x"); p.set_DataValues(2, 1, 5);
			p.ClearData(TClear.clAll);
			Assert.Equal(("", 0f), (p.get_SeriesLabels(1), p.get_DataValues(2, 1)));
			// Two edits between BeginUpdate and EndUpdate must raise OnChange three times in all.
			changes = 0;
			p.BeginUpdate();
			p.set_DataValues(1, 1, 1);
			p.set_DataValues(2, 1, 3);
			p.EndUpdate();
			Assert.Equal(3, changes);
			Render(p);
			// Series 2 now holds 3 of 1 + 3 = 4, so 75 %.
			Assert.Equal(75f, p.GetPercent(2, 1), 3);
		}

		[Theory]
		[InlineData(TAntiAlias.aaNone, 0, 0, -1)]
		[InlineData(TAntiAlias.aaLo, 0, 0, -1)]
		[InlineData(TAntiAlias.aaHi, 0, 0, -1)]
		[InlineData(TAntiAlias.aaLo, 640, 480, 5)]
		public void CopyToBitmapDrawsAtEachSmoothingAndSize(TAntiAlias aa, int w, int h, int b)
		{
			var p = Pie(10, 20, 30);
			p.Chart3D = false;
			var bmp = Render(p, aa, w, h, b);
			// Zero width or height gives the client size; any other value gives the requested
			// size.
			Assert.Equal(w == 0 ? p.ClientWidth : w, bmp.Width);
			Assert.Equal(h == 0 ? p.ClientHeight : h, bmp.Height);
			var green = Find(bmp, (TColor)0x00FF00);
			// Series 3 (green) must cover more than 1000 pixels at client size and more than 8000
			// at 640 by 480.
			Assert.True(green.N > (w == 0 ? 1000 : 8000));
			// The border is kept on every side.
			Assert.True(green.T >= (b < 0 ? 15 : 5));
		}

		[Fact]
		public void CopyToMetafileRecordsTheChart()
		{
			var p = Pie(10, 20);
			var mf = new TMetafile();
			// The metafile takes the requested 400 by 300 size, and saving it writes SVG text.
			p.CopyToMetafile(ref mf, 400, 300, 5);
			Assert.Equal((400, 300), (mf.Width, mf.Height));
			string f = System.IO.Path.GetTempFileName() + ".svg";
			mf.SaveToFile(f);
			Assert.Contains("<svg", System.IO.File.ReadAllText(f));
			System.IO.File.Delete(f);
		}

		[Fact]
		public void HarmlessMistakesAreIgnored()
		{
			var p = Pie(10, 20);
			// Each out-of-range set leaves the asserted value: 7 series leaves 2 (though 4 is
			// accepted elsewhere), 0 points gives 1, MaxWidth 60 gives 50, PercentExplode 80 gives
			// 30, and a radar asked for 2 points comes back with 3.
			p.NSeries = 7;
			p.NPoint = 0;
			p.Legend.MaxWidth = 60;
			p.PercentExplode = 80;
			Assert.Equal((2, 1, 50, 30), (p.NSeries, p.NPoint, p.Legend.MaxWidth, p.PercentExplode));
			var r = Radar(TRKind.ckRadar, false);
			r.NPoint = 2;
			Assert.Equal(3, r.NPoint);
			// Drawing must still succeed after these settings.
			Render(p);
		}

		[Fact]
		public void ASliceThinnerThanAPixelPaintsNothing()
		{
			// 0.5 of the total 1287.345 is under 0.04 % of the circle, about 0.14 degrees, so
			// green stays under 10 pixels while series 2 fills most of the pie.
			var p = Pie(12.345f, 1234.5f, 0.5f, 40);
			p.Legend.Visible = false;
			var bmp = Render(p);
			Assert.True(Find(bmp, (TColor)0x00FF00).N < 10 && Find(bmp, (TColor)0x0000FF).N > 1000);
		}

		[Fact]
		public void ADoughnutRingOfZerosIsNotPainted()
		{
			var p = Pie(10, 20);
			p.Kind = TPieKind.ckDoughnut;
			// NPoint 2 adds a second point whose values stay 0 in both series.
			p.NPoint = 2;
			p.Chart3D = false;
			p.Legend.Visible = false;
			var bmp = Render(p);
			// Ring 1 only: series 2 has twice series 1's share.
			Assert.InRange(Find(bmp, (TColor)0x0000FF).N, 1, Find(bmp, (TColor)0xFF0000).N * 2.5);
		}

		[Fact]
		public void RadarValueLabelsFollowTheAxisOptions()
		{
			var r = Radar(TRKind.ckRadar, false);
			r.ForeColor = TColor.clGray;
			int labels = Find(Render(r), Dark, 20).N;
			// By default the radar draws value labels (more than 20 dark pixels); with only
			// aoVisible and aoGrid set, none are drawn.
			r.Axis = SCMisc.TAxisOptions.aoVisible | SCMisc.TAxisOptions.aoGrid;
			Assert.True(labels > 20 && Find(Render(r), Dark, 20).N == 0);
		}

		[Fact]
		public void StackedRadarHonoursYInit()
		{
			var r = Radar(TRKind.ckSRadar, false);
			// The YInit settings are read, changed and assigned back: enabled, with a maximum of
			// 150.
			var yi = r.YInit;
			yi.Enabled = true;
			yi.Max = 150;
			r.YInit = yi;
			var wall = Find(Render(r), Yellow);
			var (cx, cy) = Mid(wall);
			float min = 0, max = 0;
			// MinMax over 0 to 150 stands for the ring set by YInit, and series 2's stacked top of
			// 30 + 10 = 40 must be hit at 40 / max of the radius above the centre.
			SCMisc.Unit.MinMax(ref min, ref max, 0, 150);
			TSArea sa = default;
			Assert.True(r.PtInChart(cx, cy - (int)Math.Round(40 / max * (cy - wall.T)), ref sa));
			Assert.Equal(2, sa.Series);
		}
	}
}
