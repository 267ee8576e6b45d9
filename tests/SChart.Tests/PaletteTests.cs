/*
 * Registers the chart components, creates one instance of every class on the SChart palette page
 * under a single owner, and checks the class order and each chart's starting data with the owner's
 * designing flag set and then cleared.
 */
using System.ComponentModel;
using System.Linq;
using Borland.Delphi;
using Borland.Vcl.Classes;
using SCMain;
using Xunit;

namespace SChart.Tests
{
	/// <summary>Job 22: the palette page and the sample charts that designing controls show.</summary>
	public class PaletteTests
	{
		static TSCMain[] MakeAll(bool designing)
		{
			SCReg.Unit.Register();
			var owner = new Component();
			// The flag is set on the owner before any chart is created, since the tests read what
			// each chart holds straight after creation.
			TComponentHelper.SetDesigning(owner, designing);
			return Borland.Vcl.Classes.Unit.GetPaletteClasses("SChart")
				.Select(c => (TSCMain)((__na21253d601aa31a4612b438b)c).__n44d8890f883820620ec58307(owner)).ToArray();
		}

		[Fact]
		public void RegisterPutsTheFourChartsOnThePageAndDesigningControlsShowSamples()
		{
			var charts = MakeAll(true);
			Assert.Equal(new[] { "TSCChart", "PieComponent", "TSCHBar", "TSCRadar" }, charts.Select(c => c.GetType().Name));
			var pie = charts[1];
			Assert.Equal(6, pie.NSeries);
			Assert.Equal("Slice 6", pie.get_SeriesLabels(6));
			Assert.Equal("Series 1", charts[0].get_SeriesLabels(1));
			foreach (var c in charts)
			{
				Assert.True(c.NSeries > 0 && c.NPoint > 0, c.GetType().Name);
				float v = c.get_DataValues(1, 1);
				Assert.InRange(v, 1, 9);
			}
			Assert.Equal("1", charts[3].get_PointLabels(1));
		}

		[Fact]
		public void ControlsOfAnOwnerThatIsNotDesigningStartEmpty()
		{
			Assert.All(MakeAll(false), c => Assert.Equal(0, c.NSeries));
		}
	}
}
