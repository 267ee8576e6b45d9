/*
 * Declares the radar hint option enum with its flag-set form and the radar kinds. Also supplies
 * the class-reference object for TSCRadar, which links to the TSCMain class reference and creates
 * TSCRadar controls for an owner.
 */
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;
using Borland.Vcl.Types;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using SCMain;
using SCMisc;

namespace SCRadar
{
    /// <summary>
    /// Each bit is 1 shifted left by the THintOption ordinal below. For example, hoStackedPercent
    /// is ordinal 5, giving 0x20, and all seven bits together make 0x7F.
    /// </summary>
    [Flags()]
    [Serializable()]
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

    
    public enum TRKind : byte
    {
        ckRadar,
        ckSRadar,
        ckS100Radar
    }
    public enum THintOption : byte
    {
        hoSeries,
        hoPoint,
        hoValue,
        hoPercent,
        hoStackedValue,
        hoStackedPercent,
        hoFocus
    }
    
    public partial class TSCRadar : SCMain.TSCMain
    {
        
        [CLSCompliant(false)]
        [ComVisible(false)]
        public partial class TSCRadarClass : SCMain.TSCMain.TSCMainClass
        {
            public static new TSCRadarClass Instance;
            public TSCRadarClass()
            {
                FInstanceTypeHandle = typeof(TSCRadar).TypeHandle;
                FClassParent = SCMain.TSCMain.TSCMainClass.Instance;
            }
            
            /// <summary>
            /// Instance is created before TSCRadar's static constructor runs, so Instance is
            /// already set if that constructor reads it.
            /// </summary>
            static TSCRadarClass()
            {
                Instance = new TSCRadar.TSCRadarClass();
                RuntimeHelpers.RunClassConstructor(typeof(TSCRadar).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
            {
                return new TSCRadar(AOwner);
            }
        }
    }
}
