/*
 * Provides class-reference objects for the hint line, hint font and hint window types, and a
 * struct that groups drawing state for hints. Each class reference keeps one static instance,
 * created in its static constructor, which then runs the described type's static constructor. The
 * THTLine and THTFont references build instances with a parameterless constructor. The window
 * reference builds a TSCHintWindow for a given owner and chains to THintWindow's class reference.
 */
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace SCHint
{
    public partial class THTLine
    {

        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class LineSelfRef : __na21253d601aa31a4612b438b
        {
            public static LineSelfRef Instance;
            
            public LineSelfRef()
            {
                // Unlike the control class references, no FClassParent is set here; only the
                // described type's handle is recorded.
                FInstanceTypeHandle = typeof(THTLine).TypeHandle;
            }

            static LineSelfRef()
            {
                Instance = new THTLine.LineSelfRef();
                RuntimeHelpers.RunClassConstructor(typeof(THTLine).TypeHandle);
            }

            
            public virtual object CreateInstance()
            {
                return new THTLine();
            }
        }
    }

    public partial class THTFont
    {

        
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class FontSelfRef : __na21253d601aa31a4612b438b
        {
            public static FontSelfRef Instance;
            
            public FontSelfRef()
            {
                FInstanceTypeHandle = typeof(THTFont).TypeHandle;
            }
            static FontSelfRef()
            {
                Instance = new THTFont.FontSelfRef();
                RuntimeHelpers.RunClassConstructor(typeof(THTFont).TypeHandle);
            }

            
            public virtual object CreateInstance()
            {
                return new THTFont();
            }
        }
    }
    /// <summary>
    /// Auto layout lets the runtime reorder these fields, so this struct cannot be marshaled to
    /// unmanaged code as a fixed block.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct HintState
    {
        
        // Members
        public THTLine HTLine;
        public TList LList;
        public TCanvas Canvas;
        public int cLine;
        public int X;
        public int Y;
        public int Row;
        public int Column;
        public TList FList;
        public THTFont HTFont;
    }
    
    public partial class TSCHintWindow : THintWindow
    {

        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class TSCHintWindowClass : THintWindow.__n217e352e9b8b2769e62aaf87
        {
            public static TSCHintWindowClass Instance;

            public TSCHintWindowClass()
            {
				FInstanceTypeHandle = typeof(TSCHintWindow).TypeHandle;
                // The parent link comes from a static member of THintWindow's nested class rather
                // than from the TSCMain reference, because this window descends from THintWindow.
                FClassParent = THintWindow.__n217e352e9b8b2769e62aaf87.__nb235c1e93c71e7796b98d39c;
            }

            static TSCHintWindowClass()
            {
                Instance = new TSCHintWindow.TSCHintWindowClass();
                RuntimeHelpers.RunClassConstructor(typeof(TSCHintWindow).TypeHandle);
            }
            
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
            {
                return new TSCHintWindow(AOwner);
            }
        }
    }
}
