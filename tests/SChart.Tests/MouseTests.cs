/*
 * Tests mouse handling and painting of the pie, doughnut and radar charts and of their legends.
 * Each chart is placed with Place, and Spot finds a pixel whose PtInChart hit names the wanted
 * series, point or legend entry. Move, Down and Up send packed mouse messages, then the tests
 * check the hint from OnGetHint or the visible hint window. They also compare the Screen bitmap
 * before and after with Snap and Diff. After a change, the first move is skipped, so Hover sends
 * every move twice.
 */
using System;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using SCMain;
using SCPie;
using SCRadar;
using Xunit;

namespace SChart.Tests
{
	/// <summary>
	/// Jobs 7, 8 and 9 for the pie, doughnut and radar and for the legend: hover hints, focus
	/// outlines, clicks and painting, through the mouse messages that the host hands the control.
	/// </summary>
	public class MouseTests
	{
		/// <summary>
		/// The raw message numbers passed to Perform for pointer moves, left button press and
		/// release, and pointer leave.
		/// </summary>
		const int WM_MOUSEMOVE = 0x200, WM_LBUTTONDOWN = 0x201, WM_LBUTTONUP = 0x202, CM_MOUSELEAVE = 0xB014;

		static void Move(TSCMain c, (int X, int Y) p) { c.Perform(WM_MOUSEMOVE, 0, p.Y << 16 | p.X); }
		/// <summary>
		/// wParam 1 on the press and 0 on the release.
		/// </summary>
		static void Down(TSCMain c, (int X, int Y) p) { c.Perform(WM_LBUTTONDOWN, 1, p.Y << 16 | p.X); }
		static void Up(TSCMain c, (int X, int Y) p) { c.Perform(WM_LBUTTONUP, 0, p.Y << 16 | p.X); }

		/// <summary>Placed away from 0, 0: the focus clips are in the parent's coordinates.</summary>
		static T Place<T>(T c) where T : TSCMain
		{
			c.SetBounds(30, 20, 320, 220);
			c.ShowHint = true;
			c.Repaint();
			return c;
		}

		static PieComponent Pie(TPieKind kind = TPieKind.ckPie)
		{
			// Pie charts get one point and doughnuts three. The values 10, 20, 30 and 40 add up to
			// 100, so each percentage equals its value.
			var p = new PieComponent(null);
			p.Kind = kind;
			p.NSeries = 4;
			p.NPoint = kind == TPieKind.ckPie ? 1 : 3;
			for (int s = 1; s <= 4; s++)
			{
				p.set_SeriesLabels(s, "S" + s);
				for (int i = 1; i <= p.NPoint; i++) p.set_DataValues(s, i, s * 10);
			}
			for (int i = 1; i <= p.NPoint; i++) p.set_PointLabels(i, "P" + i);
			return Place(p);
		}

		static TSCRadar Radar()
		{
			var r = new TSCRadar(null);
			r.NPoint = 5;
			r.AddRadar("R1", TColor.clRed);
			r.AddRadar("R2", TColor.clBlue);
			for (int i = 1; i <= 5; i++)
			{
				r.set_PointLabels(i, "P" + i);
				// R1 rises as 2, 4, 6, 8, 10 while R2 stays at 10, so the two outlines cross and
				// differ at every point.
				r.set_DataValues(1, i, 2 * i);
				r.set_DataValues(2, i, 10);
			}
			return Place(r);
		}

		/// <summary>A point of the control where PtInChart finds the element.</summary>
		static (int X, int Y) Spot(TSCMain c, int series, int point, int legend = 0)
		{
			// Scans on a 3-pixel grid from (1, 1). legend 0 means a plot element, and series 0,
			// point 0 means a legend entry.
			for (int y = 1; y < c.Height; y += 3)
				for (int x = 1; x < c.Width; x += 3)
				{
					var a = new TSArea();
					if (c.PtInChart(x, y, ref a) && a.Series == series && a.Point == point && a.Legend == legend)
						return (x, y);
				}
			throw new Exception($"no spot for {series}/{point}/{legend}");
		}

		static (int X, int Y) Empty(TSCMain c)
		{
			var a = new TSArea();
			// Scans the middle column from the bottom up and returns the first pixel that no
			// element covers.
			for (int y = c.Height - 1; y >= 0; y--)
				if (!c.PtInChart(c.Width / 2, y, ref a)) return (c.Width / 2, y);
			throw new Exception("no empty spot");
		}

		static TBitmap Snap(TSCMain c)
		{
			var b = new TBitmap();
			b.Width = c.Width;
			b.Height = c.Height;
			// Snap copies what has been painted on Screen, not a fresh render.
			b.Canvas.Draw(0, 0, c.Screen);
			return b;
		}

		/// <summary>
		/// Counts differing pixels, taking the sizes from a, so both bitmaps must be the same size.
		/// </summary>
		static int Diff(TBitmap a, TBitmap b)
		{
			int n = 0;
			for (int y = 0; y < a.Height; y++)
				for (int x = 0; x < a.Width; x++)
					if (a.Canvas.get_Pixels(x, y) != b.Canvas.get_Pixels(x, y)) n++;
			return n;
		}

		/// <summary>Moves onto an element (the first move after a change is skipped) and returns the hint that OnGetHint saw.</summary>
		static string Hover(TSCMain c, (int X, int Y) p)
		{
			string hint = null;
			c.OnGetHint += (object s, int a, int pt, int l, ref string h) => hint = h;
			Move(c, p);
			Move(c, p);
			return hint;
		}

		static string Shown(TSCMain c) =>
			c.ComponentCount > 0 && ((THintWindow)c.get_Components(0)).Showing ? ((THintWindow)c.get_Components(0)).Caption : null;

		[Fact]
		public void HoverShowsTheDefaultHintOfEachChart()
		{
			var pie = Pie();
			Assert.Equal("S3<br>30<br>30%", Hover(pie, Spot(pie, 3, 1)));
			Assert.Equal("S3<br>30<br>30%", Shown(pie));
			var d = Pie(TPieKind.ckDoughnut);
			// A doughnut hint starts with the point label, since each ring holds several points.
			Assert.Equal("P2<br>S4<br>40<br>40%", Hover(d, Spot(d, 4, 2)));
			var r = Radar();
			string h = Hover(r, Spot(r, 1, 3));
			Assert.StartsWith("R1<br>P3<br>6", h);
			// Legend entry 2 shows only its series label.
			Assert.Equal("S2", Hover(pie = Pie(), Spot(pie, 0, 0, 2)));
		}

		[Fact]
		public void OnGetHintRewritesTheHintAndAnEmptyTextShowsNone()
		{
			var pie = Pie();
			var p = Spot(pie, 2, 1);
			pie.OnGetHint += (object s, int a, int pt, int l, ref string h) => h = $"<b>{a}/{pt}/{l}</b>";
			Move(pie, p);
			Move(pie, p);
			Assert.Equal("<b>2/1/0</b>", Shown(pie));
			// Both handlers run. This later one empties the text, so no hint window is shown.
			pie.OnGetHint += (object s, int a, int pt, int l, ref string h) => h = "";
			Move(pie, Spot(pie, 4, 1));
			Assert.Null(Shown(pie));
		}

		[Fact]
		public void FocusIsDrawnAndTakenAwayWhenThePointerMovesOnOrLeaves()
		{
			var pie = Pie();
			var clean = Snap(pie);
			Hover(pie, Spot(pie, 3, 1));
			var on3 = Snap(pie);
			// The focus outline must change more than 20 pixels.
			Assert.True(Diff(clean, on3) > 20);
			// a repaint keeps the focus, so moving on takes it away
			pie.Repaint();
			Assert.Equal(0, Diff(on3, Snap(pie)));
			Move(pie, Spot(pie, 0, 0, 1));
			var onLegend = Snap(pie);
			Assert.True(Diff(clean, onLegend) > 20);
			Assert.True(Diff(on3, onLegend) > 40);
			pie.Perform(CM_MOUSELEAVE, 0, 0);
			Assert.Equal(0, Diff(clean, Snap(pie)));
			Assert.Null(Shown(pie));
		}

		[Fact]
		public void EmptyBackgroundAndHintOptionsWithoutFocusDrawNoOutline()
		{
			var pie = Pie();
			var clean = Snap(pie);
			// Empty background raises no OnGetHint, so the captured hint stays null.
			Assert.Null(Hover(pie, Empty(pie)));
			Assert.Null(Shown(pie));
			pie.HintOptions = SCPie.THintOptions.hoValue;
			Assert.Equal("30", Hover(pie, Spot(pie, 3, 1)));
			// With focus left out of HintOptions, the hover draws no outline and the screen stays
			// unchanged.
			Assert.Equal(0, Diff(clean, Snap(pie)));
		}

		[Fact]
		public void ClickReportsTheElementPressedAndReleasedOn()
		{
			var d = Pie(TPieKind.ckDoughnut);
			var clicks = "";
			d.OnClickOnChart += (s, sh, a, p, l) => clicks += $"{a}/{p}/{l};";
			var ring = Spot(d, 2, 3);
			// This first move is the one that is skipped, so the move in the loop reaches the
			// ring.
			Move(d, ring);
			foreach (var p in new[] { ring, Spot(d, 0, 0, 4) })
			{
				Move(d, p);
				Down(d, p);
				Up(d, p);
			}
			Assert.Equal("2/3/0;0/0/4;", clicks);
			var (p1, p3) = (Spot(d, 1, 1), Spot(d, 3, 1));
			Move(d, p1);
			Down(d, p1);
			Move(d, p3);
			Up(d, p3);
			// Pressing on slice 1 and releasing on slice 3 reports nothing.
			Assert.Equal("2/3/0;0/0/4;", clicks);
		}

		[Fact]
		public void ClickWithHintsOffFindsTheElementOnMouseDown()
		{
			var r = Radar();
			r.ShowHint = false;
			string click = null;
			r.OnClickOnChart += (s, sh, a, p, l) => click = $"{a}/{p}/{l}";
			var p2 = Spot(r, 2, 4);
			var clean = Snap(r);
			// With hints off there is no hover state, so the element is found on the press itself
			// and no focus is drawn.
			Down(r, p2);
			Up(r, p2);
			Assert.Equal("2/4/0", click);
			Assert.Equal(0, Diff(clean, Snap(r)));
		}

		[Fact]
		public void TheFirstMoveAfterAChangeIsSkipped()
		{
			var pie = Pie();
			int calls = 0;
			pie.OnGetHint += (object s, int a, int pt, int l, ref string h) => calls++;
			var p = Spot(pie, 1, 1);
			Move(pie, p);
			Assert.Equal(0, calls);
			Move(pie, p);
			Assert.Equal(1, calls);
			// A data change counts as a change, so the next move is skipped. So does a pointer
			// leave.
			pie.set_DataValues(1, 1, 50);
			Move(pie, Spot(pie, 2, 1));
			Assert.Equal(1, calls);
			Move(pie, Spot(pie, 2, 1));
			Assert.Equal(2, calls);
			pie.Perform(CM_MOUSELEAVE, 0, 0);
			Move(pie, Spot(pie, 3, 1));
			Assert.Equal(2, calls);
		}

		[Fact]
		public void LegendIsHitBeforeThePlotAndCompareSAreaIgnoresTheRectangle()
		{
			var pie = Pie();
			pie.Legend.Alignment = TLegendAlignment.laLeft;
			pie.Repaint();
			var a = new TSArea();
			var p = Spot(pie, 0, 0, 3);
			Assert.True(pie.PtInChart(p.X, p.Y, ref a));
			Assert.Equal((0, 0, 3), (a.Series, a.Point, a.Legend));
			Assert.True(a.R.Right > a.R.Left);
			var b = a;
			b.R = new Borland.Vcl.Types.TRect(0, 0, 1, 1);
			// CompareSArea ignores R but tells legend entries apart.
			Assert.True(SCMain.Unit.CompareSArea(a, b));
			b.Legend = 2;
			Assert.False(SCMain.Unit.CompareSArea(a, b));
		}

		[Fact]
		public void ChartsWithoutDataPaint()
		{
			foreach (var c in new TSCMain[] { new PieComponent(null), new TSCRadar(null), new SCChart.TSCChart(null) })
			{
				int draws = 0;
				c.OnAfterDraw += s => draws++;
				c.Repaint();
				// Even with no data, one repaint raises OnAfterDraw exactly once.
				Assert.Equal(1, draws);
			}
		}

		[Theory]
		[InlineData(TAntiAlias.aaNone)]
		[InlineData(TAntiAlias.aaLo)]
		[InlineData(TAntiAlias.aaHi)]
		public void PaintDrawsWhatCopyToBitmapDrawsAndRaisesOnAfterDraw(TAntiAlias aa)
		{
			var r = Radar();
			int draws = 0;
			r.OnAfterDraw += s => draws++;
			r.AntiAlias = aa;
			r.Repaint();
			Assert.Equal(1, draws);
			var copy = new TBitmap();
			r.CopyToBitmap(copy, aa, 0, 0, -1);
			Assert.Equal(0, Diff(copy, Snap(r)));
			r.BackColor = TColor.clYellow;
			r.Repaint();
			Assert.Equal(2, draws);
			// The corner pixel shows the new background colour after the repaint.
			Assert.Equal(TColor.clYellow, r.Canvas.get_Pixels(r.Width - 2, r.Height - 2));
			r.SetBounds(30, 20, 400, 300);
			r.Repaint();
			copy = new TBitmap();
			r.CopyToBitmap(copy, aa, 0, 0, -1);
			Assert.Equal(0, Diff(copy, Snap(r)));
			// edits in place, and a change exported before it is painted, show at the next paint
			foreach (Action edit in new Action[] { () => r.SwapSeries(1, 2), () => { r.set_DataValues(2, 5, 40); r.Repaint(); r.SHRPoint(1); },
				() => r.ClearData(TClear.clDataValue),
				() => { r.set_DataValues(1, 2, 30); r.CopyToBitmap(new TBitmap(), aa, 0, 0, -1); } })
			{
				edit();
				r.Repaint();
				copy = new TBitmap();
				r.CopyToBitmap(copy, aa, 0, 0, -1);
				Assert.Equal(0, Diff(copy, Snap(r)));
			}
		}

		[Fact]
		public void HitsAreFoundAllOverAControlThatGrew()
		{
			var p = Pie();
			Spot(p, 1, 1);
			p.SetBounds(30, 20, 640, 440);
			p.Repaint();
			var a = new TSArea();
			// After the control grows, hits must follow the new layout: a point in the lower left
			// third lands on series 3.
			Assert.True(p.PtInChart(p.Width / 3, p.Height * 2 / 3, ref a) && a.Series == 3);
		}
	}
}
