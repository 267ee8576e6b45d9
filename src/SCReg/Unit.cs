/*
 * Registers the four chart component classes under the SChart palette page through the VCL
 * RegisterComponents call, passing them as one class array.
 */
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Classes;
using SCChart;
using SCHBar;
using SCMisc;
using SCPie;
using SCRadar;

namespace SCReg
{
	public class Unit
	{
		public static void Register()
		{
			Borland.Vcl.Classes.Unit.RegisterComponents("SChart",
				new TClass[] { 
					TSCChart.TSCChartClass.Instance,
					PieComponent.TSCPieClass.Instance,
					TSCHBar.TSCHBarClass.Instance,
					TSCRadar.TSCRadarClass.Instance
				});
		}
	}
}
