/*
 * Declares the axis option enum with its flag-set form, and TYInitValue, a small settings object
 * holding a minimum, a maximum and an enabled switch. Its property setters write the field and
 * then call Changed, which passes the object to the single OnChange handler if one is set.
 * Persistence and class-query methods forward to TPersistentHelper and TObjectHelper. A nested
 * class reference creates instances and forces the type's static initialization.
 */
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace SCMisc
{
    public enum TAxisOption : byte
    {
        aoVisible,
        aoLabel,
        aoLine,
        aoTick,
        aoGrid
    }

    
    /// <summary>
    /// Each flag is 1 shifted left by the matching TAxisOption ordinal. For example, aoGrid is
    /// ordinal 4, giving 0x10, and aoVisible | aoLine is 0x05.
    /// </summary>
    [Flags()]
    [TSetElementType(typeof(TAxisOption))]
    [Serializable()]
    public enum TAxisOptions : byte
    {
        aoVisible = 0x1,
        aoLabel = 0x2,
        aoLine = 0x4,
        aoTick = 0x8,
        aoGrid = 0x10
    }
    public partial class TYInitValue : MarshalByRefObject, __n25f2fd84ce619450d147d096
    {
        /// <summary>
        /// Min and Max are floats and neither setter compares them, so a Min above Max is stored as
        /// given.
        /// </summary>
        internal float FMin;
        internal float FMax;
        internal bool FEnable;
        internal TNotifyEvent FOnChange;

        /// <summary>
        /// Index 0 writes FMin and index 1 writes FMax. Any other index stores nothing but still
        /// calls Changed, and a repeated value also notifies.
        /// </summary>
        internal void SetDouble(int Index, float Value)
        {
            switch (Index)
            {
                case 0:
                    {
                        FMin = Value;
                        break;
                    }
                case 1:
                    {
                        FMax = Value;
                        break;
                    }
            }
            Changed();
        }

        internal void SetEnable(bool Value)
        {
            FEnable = Value;
            Changed();
        }

        public void Changed()
        {
            if (FOnChange != null)
                FOnChange(this);
        }

        [Browsable(true)]
        public float Min
        {
            get { return FMin; }
            set { SetDouble(0, value); }
        }

        [Browsable(true)]
        public float Max
        {
            get { return FMax; }
            set { SetDouble(1, value); }
        }
        
        /// <summary>
        /// The attribute is metadata for designers and streaming; it does not assign FEnable.
        /// </summary>
        [DefaultValue((short)0)]
        [Browsable(true)]
        public bool Enabled
        {
            get { return FEnable; }
            set { SetEnable(value); }
        }
        
        // Events
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnChange()
        {
            return FOnChange;
        }
        
        /// <summary>
        /// Synchronized locks on this instance for each accessor, which serializes handler reads,
        /// writes, adds and removes.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnChange(TNotifyEvent Value)
        {
            FOnChange = Value;
        }

        /// <summary>
        /// Only one handler is kept: adding overwrites the previous one, and removing clears it
        /// only when the given delegate equals the stored one.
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
		/// Explicit interface members forward to the protected virtual methods, so descendant
		/// overrides also apply when called through the interface.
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
		/// Setup is handed to TPersistentHelper.Create after the base constructor; no fields are
		/// set here.
		/// </summary>
		public TYInitValue() : base()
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
		/// Class-level queries take the class reference as Self, so they work without an instance.
		/// </summary>
		public static string ClassName(TYInitValueClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		public static bool ClassNameIs(TYInitValueClass Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[return: TAliasType(typeof(TClass))]
		public static __na21253d601aa31a4612b438b ClassParent(TYInitValueClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		public static Type ClassInfo(TYInitValueClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		public static bool InheritsFrom(TYInitValueClass Self, __na21253d601aa31a4612b438b AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		public static MemberInfo MethodAddress(TYInitValueClass Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		public static string MethodName(TYInitValueClass Self, MemberInfo ACode)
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
		
        [CLSCompliant(false)]
		[ComVisible(false)]
        public partial class TYInitValueClass : __na21253d601aa31a4612b438b
        {
            public static TYInitValueClass Instance;
            
            public TYInitValueClass()
            {
                FInstanceTypeHandle = typeof(TYInitValue).TypeHandle;
            }

            /// <summary>
            /// Creates the single Instance and then runs TYInitValue's static constructor, which in
            /// turn runs Unit's.
            /// </summary>
            static TYInitValueClass()
            {
                Instance = new TYInitValue.TYInitValueClass();
                RuntimeHelpers.RunClassConstructor(typeof(TYInitValue).TypeHandle);
            }

            public virtual object CreateInstance()
            {
                return new TYInitValue();
            }

        }
        
        // Methods
        static TYInitValue()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
