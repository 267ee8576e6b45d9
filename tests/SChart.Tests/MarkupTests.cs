using Borland.Vcl.Graphics;
using Borland.Vcl.Types;
using Xunit;

namespace SChart.Tests
{
	/// <summary>
	/// The rules the charts rest on: axis rounding (SCMisc.Unit.MinMax, SyncMinMax), the markup
	/// measure of SCHint.Unit.DrawHText and the colours of its font tag (GetHTMLColor).
	/// </summary>
	public class MarkupTests
	{
		[Theory]
		[InlineData(0f, 37f, 0f, 40f, 10f)]     // 37 rounds up to 40 in 4 steps
		[InlineData(0f, 65f, 0f, 80f, 20f)]     // a leading 6 rounds to 80
		[InlineData(5f, 375f, 0f, 400f, 100f)]  // three digits: 38E+1 gives 400
		[InlineData(-50f, 20f, -50f, 20f, -10f)] // negative side dominates: negative step
		[InlineData(0f, 0f, 0f, 1f, 0.25f)]     // all zero: 0 to 1 in quarters
		public void MinMaxRoundsTheAxis(float lo, float hi, float min, float max, float step)
		{
			float a = 7, b = 7;
			float s = SCMisc.Unit.MinMax(ref a, ref b, lo, hi);
			Assert.Equal((min, max, step), (a, b, s));
		}

		[Fact]
		public void SyncMinMaxPutsZeroAtTheSameHeight()
		{
			float min1 = -20, max1 = 40, div1 = 10, min2 = 0, max2 = 100, div2 = 25;
			SCMisc.Unit.SyncMinMax(ref min1, ref max1, ref div1, ref min2, ref max2, ref div2);
			Assert.Equal((-20f, 40f, -50f, 100f), (min1, max1, min2, max2));
			// Both axes above zero: nothing to line up.
			min1 = 0; max1 = 40; min2 = 10; max2 = 100;
			SCMisc.Unit.SyncMinMax(ref min1, ref max1, ref div1, ref min2, ref max2, ref div2);
			Assert.Equal((0f, 40f, 10f, 100f), (min1, max1, min2, max2));
		}

		static TRect Measure(TCanvas c, string s)
		{
			TRect r = Borland.Vcl.Types.Unit.Rect(0, 0, 0, 0);
			SCHint.Unit.DrawHText(c, s, ref r, false);
			return r;
		}

		[Fact]
		public void DrawHTextMeasuresLinesStylesAndSizes()
		{
			var bmp = new TBitmap();
			bmp.Width = 100; bmp.Height = 100;
			var c = bmp.Canvas;
			var plain = Measure(c, "Wg");
			Assert.Equal((c.TextWidth("Wg"), c.TextHeight("Wg")), (plain.Right, plain.Bottom));
			var two = Measure(c, "<center>Wg<br>W");
			Assert.Equal((plain.Right, 2 * plain.Bottom), (two.Right, two.Bottom));
			Assert.True(Measure(c, "<font face=\"DejaVu Sans\"><b>Wg</b></font>").Right > Measure(c, "<font face=\"DejaVu Sans\">Wg</font>").Right);
			var big = Measure(c, "W<font size=20 color=red>g</font>");
			Assert.True(big.Bottom > plain.Bottom && big.Right > plain.Right);
			// Tags leave the canvas font as it was.
			Assert.Equal(8, c.Font.Size);
			Assert.Equal(plain.Right, Measure(c, "Wg").Right);
			// A '<' at the end opens no tag.
			Assert.Equal(c.TextWidth("Wg <"), Measure(c, "Wg <").Right);
		}

		[Theory]
		[InlineData("#ff8000", 0x0080FF)]
		[InlineData("red", 0x0000FF)]
		[InlineData("Navy", 0x800000)]
		[InlineData("", 0x123456)]
		[InlineData("nosuch", 0x123456)]
		[InlineData("#12345", 0x123456)]
		public void GetHTMLColorReadsHexAndNames(string s, int bgr)
		{
			Assert.Equal((TColor)bgr, SCHint.Unit.GetHTMLColor(s, (TColor)0x123456));
		}
	}
}
