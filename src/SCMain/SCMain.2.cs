/*
 * Declares the shared chart enums and event delegates, the TLegend settings object, and the
 * class-reference objects for TSeriesData and the abstract TSCMain control. TLegend stores
 * alignment, color, frame, visibility and maximum width. Its setters report through Changed, which
 * calls the single OnChange handler; MaxWidth reports only when the new value is accepted and
 * differs. Its persistence and class-query methods forward to TPersistentHelper and TObjectHelper.
 * Each class-reference type keeps one static Instance, made in its static constructor, which then
 * runs the described type's static constructor so both are ready together.
 */
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Types;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using SCChart;
using SCHint;
using SCMisc;

namespace SCMain
{
    /// <summary>
    /// Byte-backed enums number their members from 0 in declaration order, so aaNone is 0 and aaHi
    /// is 2.
    /// </summary>
    public enum TAntiAlias : byte
    {
        aaNone,
        aaLo,
        aaHi
    }

    
    public enum TBarStyle : byte
    {
        bsBar,
        bsCylinder,
        bsPyramid,
        bsCone
    }

    
    public enum TCMode : byte
    {
        cmDraw,
        cmDrawSArea,
        cmCalcSArea
    }

    
    public enum TCStatus : byte
    {
        csNone,
        csRedraw,
        csCalcData,
        csCalcAll
    }

    
    public enum TClear : byte
    {
        clAll,
        clDataValue,
        clSeriesLabel,
        clPointLabel
    }

    
    public delegate void TClickOnChartEvent(object Sender, Borland.Vcl.Classes.TShiftState Shift, int ASeries, int APoint, int ALegend);

    
    /// <summary>
    /// HintText is passed by ref, so a handler can replace the text; the value it leaves is what
    /// the caller reads back.
    /// </summary>
    public delegate void TGetHintEvent(object Sender, int ASeries, int APoint, int ALegend, ref string HintText);

    
    public enum TLegendAlignment : byte
    {
        laLeft,
        laRight,
        laTop,
        laBottom
    }

    public enum TMarkerStyle : byte
    {
        msNone,
        msSquare,
        msDiamond,
        msUpTri,
        msDownTri,
        msRound
    }
    
    public partial class TLegend : MarshalByRefObject, __n25f2fd84ce619450d147d096
	{
        /// <summary>
        /// The backing fields are internal, so other code in this assembly can set them directly,
        /// which skips Changed.
        /// </summary>
        internal TLegendAlignment FAlignment;
        internal Borland.Vcl.Graphics.TColor FColor;
        internal bool FFrame;
        internal bool FVisible;
        internal int FMaxWidth;
        /// <summary>
        /// Holds at most one handler; the OnChange accessors overwrite it rather than combining
        /// delegates.
        /// </summary>
        internal TNotifyEvent FOnChange;
        
        /// <summary>
        /// Stores and notifies even when the value is unchanged, so assigning the same alignment
        /// again still raises OnChange.
        /// </summary>
        internal void SetAlignment(TLegendAlignment Value)
        {
            FAlignment = Value;
            Changed();
        }
        
        internal void SetColor(Borland.Vcl.Graphics.TColor Value)
        {
            FColor = Value;
            Changed();
        }
        
        internal void SetFrame(bool Value)
        {
            FFrame = Value;
            Changed();
        }

        internal void SetVisible(bool Value)
        {
            FVisible = Value;
            Changed();
        }

        /// <summary>
        /// Accepts Value only when Unit.InRange(0, 50, Value) holds and Value differs from
        /// FMaxWidth. Otherwise the field is left as it is and no notification is sent, so
        /// assigning the same width again is silent.
        /// </summary>
        internal void SetMaxWidth(int Value)
        {
            if (Unit.InRange(0, 50, Value) && (Value != FMaxWidth))
            {
                FMaxWidth = Value;
                Changed();
            }
        }

        
        /// <summary>
        /// Calls the stored handler with this legend as Sender; with no handler assigned it does
        /// nothing.
        /// </summary>
        public void Changed()
        {
            if (FOnChange != null)
                FOnChange(this);
        }
        
        // Properties
        [Browsable(true)]
        public TLegendAlignment Alignment
        {
            get { return FAlignment; }
            set { SetAlignment(value); }
        }

        [Browsable(true)]
        public Borland.Vcl.Graphics.TColor Color
        {
            get { return FColor; }
            set { SetColor(value); }
        }

        [Browsable(true)]
        public bool Frame
        {
            get { return FFrame; }
            set { SetFrame(value); }
        }

        [Browsable(true)]
        public bool Visible
        {
            get { return FVisible; }
            set { SetVisible(value); }
        }

        [Browsable(true)]
        public int MaxWidth
        {
            get { return FMaxWidth; }
            set { SetMaxWidth(value); }
        }
        
        // Events
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnChange()
        {
            return FOnChange;
        }
        
        /// <summary>
        /// Synchronized makes these accessors lock on the legend instance, so reads and writes of
        /// FOnChange through them are serialized with the event's add and remove.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnChange(TNotifyEvent Value)
        {
            FOnChange = Value;
        }

        /// <summary>
        /// Adding a handler replaces whatever was stored, so only the last subscriber is called.
        /// Removing clears the field only when the given delegate equals the stored one, and
        /// otherwise leaves it in place.
        /// </summary>
        public event TNotifyEvent OnChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnChange(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if (get_OnChange() == value)
                    set_OnChange(null);
            }
        }

		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{ 
			TPersistentHelper.AssignTo(this, Dest);
		}

		/// <summary>
		/// Explicit interface members forward to the protected virtual versions, so overrides in
		/// descendants are also reached through the interface.
		/// </summary>
		void __n25f2fd84ce619450d147d096.AssignTo(MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}

		protected internal virtual void DefineProperties(TFiler Filer)
		{ 
			TPersistentHelper.DefineProperties(this, Filer);
		}

		void __n25f2fd84ce619450d147d096.DefineProperties(TFiler Filer)
		{
			this.DefineProperties(Filer);
		}

		protected internal virtual MarshalByRefObject GetOwner()
		{ 
			return TPersistentHelper.GetOwner(this);
		}

		MarshalByRefObject __n25f2fd84ce619450d147d096.GetOwner()
		{
			return this.GetOwner();
		}

		/// <summary>
		/// Setup is handed to TPersistentHelper.Create after the base constructor; this constructor
		/// sets no legend fields itself.
		/// </summary>
		public TLegend() : base()
		{
			TPersistentHelper.Create(this);
		}

		public virtual void Assign(MarshalByRefObject Source)
		{ 
			TPersistentHelper.Assign(this, Source);
		}

		public virtual String GetNamePath()
		{ 
			return TPersistentHelper.GetNamePath(this);
		}

		public virtual IDesignerNotify GetRootDesigner()
		{ 
			return TPersistentHelper.GetRootDesigner(this);
		}

		
		public void Free()
		{
			TObjectHelper.Free(this);
		}

		
		[return: TAliasType(typeof(TClass))]
		public __na21253d601aa31a4612b438b ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		/// <summary>
		/// These static queries take the class-reference object as Self instead of an instance, so
		/// they can be asked of the class before any legend exists.
		/// </summary>
		public static string ClassName(TLegendClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		public static bool ClassNameIs(TLegendClass Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[return: TAliasType(typeof(TClass))]
		public static __na21253d601aa31a4612b438b ClassParent(TLegendClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		public static Type ClassInfo(TLegendClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		public static bool InheritsFrom(TLegendClass Self, __na21253d601aa31a4612b438b AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		public static MemberInfo MethodAddress(TLegendClass Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		public static string MethodName(TLegendClass Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
		
		[ComVisible(false)]
        [CLSCompliant(false)]
        public partial class TLegendClass : __na21253d601aa31a4612b438b
        {
            public static TLegendClass Instance;
            
            public TLegendClass()
            {
                FInstanceTypeHandle = typeof(TLegend).TypeHandle;
            }

            static TLegendClass()
            {
                Instance = new TLegend.TLegendClass();
                RuntimeHelpers.RunClassConstructor(typeof(TLegend).TypeHandle);
            }

            public virtual object CreateInstance()
            {
                return new TLegend();
            }

        }
        
        // Methods
        static TLegend()
        {
            // Runs Unit's static constructor once, before TLegend's static members are first used;
            // SetMaxWidth depends on Unit.
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
    public partial class TSeriesData
    {

        [CLSCompliant(false)]
        [ComVisible(false)]
        public partial class SeriesSelfRef : __na21253d601aa31a4612b438b
        {
            public static SeriesSelfRef Instance;
            
            public SeriesSelfRef()
            {
                FInstanceTypeHandle = typeof(TSeriesData).TypeHandle;
            }

            static SeriesSelfRef()
            {
                Instance = new TSeriesData.SeriesSelfRef();
                RuntimeHelpers.RunClassConstructor(typeof(TSeriesData).TypeHandle);
            }

            public virtual object CreateInstance()
            {
                return new TSeriesData();
            }
        }
    }
    public abstract partial class TSCMain : TGraphicControl
    {
        
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class TSCMainClass : TGraphicControl.__n1c5ec5da141d933a6ea26611
        {
            public static TSCMainClass Instance;
            public TSCMainClass()
            {
                FInstanceTypeHandle = typeof(TSCMain).TypeHandle;
                // TSCMain's parent link is the TGraphicControl class reference, which makes it the
                // root of the chain that the chart, bar, pie and radar references point to.
                FClassParent = TGraphicControl.__n1c5ec5da141d933a6ea26611.__nb235c1e93c71e7796b98d39c;
            }
            
            static TSCMainClass()
            {
                Instance = new TSCMain.TSCMainClass();
                RuntimeHelpers.RunClassConstructor(typeof(TSCMain).TypeHandle);
            }

            /// <summary>
            /// Builds the control through Activator with AOwner as the single constructor argument.
            /// A new expression cannot name TSCMain because the class is abstract, and each
            /// descendant reference overrides this with its own constructor.
            /// </summary>
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
            {
                return Activator.CreateInstance(typeof(TSCMain), AOwner);
            }
        }
    }
}
