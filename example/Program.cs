// The host's part: makes the four charts, fills them, saves each as a PNG file in the folder named on
// the command line, then moves the mouse onto a slice of the pie and clicks it.
using System;
using System.IO;
using Borland.Vcl.Graphics;
using SCChart;
using SCHBar;
using SCMain;
using SCPie;
using SCRadar;

class Program
{
	static void Main(string[] args)
	{
		// The PNG files go to the folder given as the first argument, else to "out";
		// CreateDirectory leaves a folder that already exists as it is.
		string dir = args.Length > 0 ? args[0] : "out";
		Directory.CreateDirectory(dir);
		string[] months = { "Jan", "Feb", "Mar", "Apr", "May", "Jun" };

		var chart = new TSCChart(null);
		chart.AddBarSeries(TChartKind.ckBar, TYAxis.yaLeft, TColor.clBlue, "Sales", TBarStyle.bsCylinder);
		chart.AddLineSeries(TYAxis.yaRight, TColor.clRed, "Margin", TMarkerStyle.msRound, 4, 2, TPenStyle.psSolid);
		var pie = new PieComponent(null);
		pie.NSeries = 4;
		pie.Options = TPieOptions.coShowLabel | TPieOptions.coShowPercent;
		var hbar = new TSCHBar(null);
		hbar.AddSeries(THKind.ckSHBar, TBarStyle.bsBar, "North", TColor.clGreen);
		hbar.AddSeries(THKind.ckSHBar, TBarStyle.bsBar, "South", TColor.clYellow);
		var radar = new TSCRadar(null);
		radar.NPoint = 6;
		radar.AddRadar("Team A", TColor.clBlue, TMarkerStyle.msSquare, 3, 2, TPenStyle.psSolid, true);
		radar.AddRadar("Team B", TColor.clRed, TMarkerStyle.msDiamond, 4);
		chart.NPoint = 6;
		hbar.NPoint = 4;
		// Points are numbered from 1, so p - 1 picks the month. For example, p = 3 gives "Mar", a
		// Sales value of 20 + 21 = 41 and a Margin of 1.5 + 0 = 1.5.
		for (int p = 1; p <= 6; p++)
		{
			chart.set_PointLabels(p, months[p - 1]);
			chart.set_DataValues(1, p, 20 + 7 * p);
			chart.set_DataValues(2, p, 1.5f + p % 3);
			radar.set_PointLabels(p, "Skill " + p);
			radar.set_DataValues(1, p, 3 + p % 4);
			radar.set_DataValues(2, p, 6 - p % 3);
			// The pie has four series and the bar chart four points, so only p up to 4 fills them;
			// the pie's series get 10, 20, 30 and 40.
			if (p <= 4)
			{
				pie.set_SeriesLabels(p, "Part " + p);
				pie.set_DataValues(p, 1, 10 * p);
				hbar.set_PointLabels(p, "Q" + p);
				hbar.set_DataValues(1, p, 12 + 3 * p);
				hbar.set_DataValues(2, p, 20 - 4 * p);
			}
		}
		chart.TopCaption = "<center><b>Sales</b> and <font color=red>margin</font>";
		pie.TopCaption = "<center>Parts";
		hbar.TopCaption = "<center>Regions by quarter";
		radar.TopCaption = "<center>Skills";

		foreach (var (name, control) in new (string, TSCMain)[] { ("chart", chart), ("pie", pie), ("hbar", hbar), ("radar", radar) })
		{
			var bitmap = new TBitmap();
			control.CopyToBitmap(bitmap, TAntiAlias.aaLo, 400, 280, -1);
			bitmap.SaveToFile(Path.Combine(dir, name + ".png"));
			Console.WriteLine("wrote " + Path.Combine(dir, name + ".png"));
		}

		// The pie gets a size of 320 by 220 before it is painted and hit-tested, and the scan
		// below covers exactly these pixels.
		pie.SetBounds(30, 20, 320, 220);
		pie.ShowHint = true;
		pie.OnGetHint += (object sender, int series, int point, int legend, ref string hint) => Console.WriteLine("hint: " + hint);
		pie.OnClickOnChart += (sender, shift, series, point, legend) =>
			Console.WriteLine($"click: series {series}, point {point}, legend {legend}");
		pie.Repaint();
		// The host looks for a point of slice 2 and moves the mouse there (the first move only arms the hint).
		var area = new TSArea();
		// Every pixel is tried, row by row, until PtInChart reports one inside series 2.
		for (int y = 0; y < pie.Height; y++)
			for (int x = 0; x < pie.Width; x++)
				if (pie.PtInChart(x, y, ref area) && area.Series == 2)
				{
					// The mouse messages carry y in the high 16 bits and x in the low ones. For
					// example, x = 100 and y = 50 give 50 * 65536 + 100 = 3276900, which Perform
					// splits back into x and y.
					int position = y << 16 | x;
					pie.Perform(0x200, 0, position);
					pie.Perform(0x200, 0, position);
					// The button-down passes 1 as WParam, the left-button flag, and the button-up
					// follows at the same point.
					pie.Perform(0x201, 1, position);
					pie.Perform(0x202, 0, position);
					// Only the first point found is clicked; if no pixel belongs to series 2, the
					// loops end without any mouse message.
					return;
				}
	}
}
