/*
 * Supplies the class-reference object for TSCChart. One static instance records TSCChart's type
 * handle, links to the TSCMain class reference as its parent, and creates new charts for a given
 * owner. Its static constructor builds that instance first and then forces TSCChart's own static
 * initialization.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Graphics;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Types;

using SCMain;

namespace SCChart
{
    public partial class TSCChart : SCMain.TSCMain
    {

        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class TSCChartClass : SCMain.TSCMain.TSCMainClass
        {
            /// <summary>
            /// Hides the base Instance, so TSCChart.TSCChartClass.Instance yields this type.
            /// </summary>
            public static new TSCChart.TSCChartClass Instance;

            public TSCChartClass()
            {
                FInstanceTypeHandle = typeof(TSCChart).TypeHandle;
                FClassParent = SCMain.TSCMain.TSCMainClass.Instance;
            }
            
            static TSCChartClass()
            {
                Instance = new TSCChart.TSCChartClass();
                RuntimeHelpers.RunClassConstructor(typeof(TSCChart).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
            {
                return new TSCChart(AOwner);
            }
        }
    }
}
