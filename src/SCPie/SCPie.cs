/*
 * Declares the pie chart option enums and two internal structs, one grouping per-slice geometry
 * and one grouping shared drawing state. Also supplies the class-reference object for
 * PieComponent, which keeps one static instance, links to the TSCMain class reference and creates
 * PieComponent controls for a given owner.
 */
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Types;
using Borland.Vcl.Windows;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using SCMain;
using SCMisc;

namespace SCPie
{
    /// <summary>
    /// Each flag value is 1 shifted left by the THintOption ordinal declared below. For example,
    /// hoFocus is ordinal 4, so its bit is 0x10.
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
        hoFocus = 0x10
    }

    
    public enum TPieKind : byte
    {
        ckPie,
        ckDoughnut
    }

    
    public enum TPieOption : byte
    {
        coShowLabel,
        coShowValue,
        coShowPercent
    }

    /// <summary>
    /// coShowPercent is TPieOption ordinal 2, giving bit 0x4, and coShowLabel | coShowValue is 0x3.
    /// </summary>
    [Serializable()]
    [Flags()]
    [TSetElementType(typeof(TPieOption))]
    public enum TPieOptions : byte
    {
        coShowLabel = 0x1,
        coShowValue = 0x2,
        coShowPercent = 0x4
    }
    public enum THintOption : byte
    {
        hoSeries,
        hoPoint,
        hoValue,
        hoPercent,
        hoFocus
    }

    /// <summary>
    /// Auto layout lets the runtime order these fields, so the struct cannot be marshaled as a
    /// fixed layout.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct PieSlice
    {
        
        // Members
        public int Width;
        public float percentS;
        public float percentE;
        public int RExplode;
        public TRect R;
        public int RadiusX;
        public int RadiusY;
        public TPoint pointS;
        public TPoint pointE;
        /// <summary>
        /// Mode takes the TCMode values declared in SCMain.
        /// </summary>
        public TCMode Mode;
    }
    [StructLayout(LayoutKind.Auto)]
    internal struct PieDrawState
    {
        
        // Members
        public TCanvas Canvas;
        public TPoint[] Pts;
        public TPoint PieCenter;
    }
    
    public partial class PieComponent : SCMain.TSCMain
    {
        
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class TSCPieClass : SCMain.TSCMain.TSCMainClass
        {
            public static new TSCPieClass Instance;
            public TSCPieClass()
            {
                FInstanceTypeHandle = typeof(PieComponent).TypeHandle;
                // Reading TSCMainClass.Instance here runs TSCMainClass's static constructor first,
                // so the parent link is set.
                FClassParent = SCMain.TSCMain.TSCMainClass.Instance;
            }
            
            static TSCPieClass()
            {
                Instance = new PieComponent.TSCPieClass();
                RuntimeHelpers.RunClassConstructor(typeof(PieComponent).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
            {
                return new PieComponent(AOwner);
            }
        }
    }
}
