/*
 * Declares the bar-chart hint option flags and label positions. Also supplies the class-reference
 * object for TSCHBar, which records its type handle, chains to the TSCMain class reference and
 * builds new TSCHBar controls for an owner.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using SCMain;
using SCMisc;

namespace SCHBar
{
    /// <summary>
    /// Each flag is a distinct bit, so a set of options is the bitwise OR held in one byte. For
    /// example, hoValue | hoPercent is 0x0C, and seven bits are in use.
    /// </summary>
    [Serializable()]
    [Flags()]
    [TSetElementType(typeof(THintOption))]
    public enum THintOptions : byte
    {
        hoSeries = 0x1,
        hoPoint = 0x2,
        hoValue = 0x4,
        hoPercent = 0x8,
        hoStackedValue = 0x10,
        hoStackedPercent = 0x20,
        hoFocus = 0x40
    }

    public enum TXLabelPos : byte
    {
        xlLeft,
        xlTop,
        xlMiddle
    }

    public partial class TSCHBar : SCMain.TSCMain
    {

        [CLSCompliant(false)]
        [ComVisible(false)]
        public partial class TSCHBarClass : SCMain.TSCMain.TSCMainClass
        {
            public static new TSCHBarClass Instance;

            public TSCHBarClass()
            {
                FInstanceTypeHandle = typeof(TSCHBar).TypeHandle;
                FClassParent = SCMain.TSCMain.TSCMainClass.Instance;
            }

            static TSCHBarClass()
            {
                Instance = new TSCHBar.TSCHBarClass();
                RuntimeHelpers.RunClassConstructor(typeof(TSCHBar).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
            {
                return new TSCHBar(AOwner);
            }
        }
    }
}
