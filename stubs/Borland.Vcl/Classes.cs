// A stand-in for Borland's VCL for .NET (Borland.Vcl.Classes): only what src/ calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.System;

namespace Borland.Vcl.Classes
{
	public delegate void TNotifyEvent(object Sender);

	[Flags]
	public enum TShiftState : byte
	{
		ssShift = 0x1,
		ssAlt = 0x2,
		ssCtrl = 0x4,
		ssLeft = 0x8,
		ssRight = 0x10,
		ssMiddle = 0x20,
		ssDouble = 0x40
	}

	[Flags]
	public enum TComponentState : int
	{
		csLoading = 0x1,
		csReading = 0x2,
		csWriting = 0x4,
		csDestroying = 0x8,
		csDesigning = 0x10
	}

	public enum TAlignment : byte
	{
		taLeftJustify,
		taRightJustify,
		taCenter
	}

	/// <summary>Reads and writes published properties in a form file; nothing here uses it.</summary>
	public class TFiler
	{
	}

	public interface IDesignerNotify
	{
	}

	/// <summary>The methods of a persistent object (TPersistent) that its helper calls back.</summary>
	public interface __n25f2fd84ce619450d147d096
	{
		void AssignTo(MarshalByRefObject Dest);
		void DefineProperties(TFiler Filer);
		MarshalByRefObject GetOwner();
	}

	/// <summary>The VCL's TPersistent behaviour for classes that implement its interface.</summary>
	public static class TPersistentHelper
	{
		public static void Create(object Self) { }

		/// <summary>Asks Source to copy itself into Dest; nothing that can't raises EConvertError.</summary>
		public static void Assign(object Dest, object Source)
		{
			if (Source is __n25f2fd84ce619450d147d096)
				((__n25f2fd84ce619450d147d096)Source).AssignTo((MarshalByRefObject)Dest);
			else
				AssignError(Source, Dest);
		}

		public static void AssignTo(object Self, object Dest) { AssignError(Self, Dest); }

		static void AssignError(object Source, object Dest)
		{
			string SourceName = Source == null ? "nil" : Source.GetType().Name;
			throw new EConvertError("Cannot assign a " + SourceName + " to a " + Dest.GetType().Name);
		}

		public static void DefineProperties(object Self, TFiler Filer) { }
		public static MarshalByRefObject GetOwner(object Self) { return null; }
		public static string GetNamePath(object Self) { return Self.GetType().Name; }
		public static IDesignerNotify GetRootDesigner(object Self) { return null; }
	}

	/// <summary>The VCL's TComponent state, kept beside each System.ComponentModel.Component.</summary>
	public static class TComponentHelper
	{
		class StateBox { public TComponentState State; }
		static readonly ConditionalWeakTable<Component, StateBox> States = new ConditionalWeakTable<Component, StateBox>();

		public static TComponentState get_ComponentState(Component Self)
		{
			return Self == null ? 0 : States.GetOrCreateValue(Self).State;
		}

		/// <summary>Puts a component into design mode, or takes it out, as the IDE's designer does.</summary>
		public static void SetDesigning(Component Self, bool Value)
		{
			StateBox B = States.GetOrCreateValue(Self);
			if (Value) B.State |= TComponentState.csDesigning;
			else B.State &= ~TComponentState.csDesigning;
		}
	}

	public class TList
	{
		readonly List<object> FItems = new List<object>();

		public int Count { get { return FItems.Count; } }
		public int Add(object Item) { FItems.Add(Item); return FItems.Count - 1; }
		public void Delete(int Index) { FItems.RemoveAt(Index); }
		public object get_Items(int Index) { return FItems[Index]; }
		public void set_Items(int Index, object Item) { FItems[Index] = Item; }
		public object this[int Index] { get { return FItems[Index]; } set { FItems[Index] = value; } }
		public void Exchange(int Index1, int Index2)
		{
			object T = FItems[Index1];
			FItems[Index1] = FItems[Index2];
			FItems[Index2] = T;
		}
		/// <summary>Drops the nil items.</summary>
		public void Pack() { FItems.RemoveAll(delegate(object O) { return O == null; }); }
	}

	public class TStringList
	{
		readonly List<string> FItems = new List<string>();

		public int Count { get { return FItems.Count; } }
		public int Add(string S) { FItems.Add(S); return FItems.Count - 1; }
		public void Delete(int Index) { FItems.RemoveAt(Index); }
		public string get_Strings(int Index) { return FItems[Index]; }
		public void set_Strings(int Index, string S) { FItems[Index] = S; }
	}

	public class Unit
	{
		static readonly Dictionary<string, List<TClass>> FPalette = new Dictionary<string, List<TClass>>();

		/// <summary>Puts the classes on a page of the component palette, as the IDE does.</summary>
		public static void RegisterComponents(string Page, TClass[] ComponentClasses)
		{
			List<TClass> L;
			if (!FPalette.TryGetValue(Page, out L))
				FPalette[Page] = L = new List<TClass>();
			foreach (TClass C in ComponentClasses)
				if (!L.Contains(C)) L.Add(C);
		}

		/// <summary>The classes registered on a page of the palette, in their order.</summary>
		public static TClass[] GetPaletteClasses(string Page)
		{
			List<TClass> L;
			return FPalette.TryGetValue(Page, out L) ? L.ToArray() : new TClass[0];
		}
	}
}

namespace Borland.Vcl.Messages
{
	public struct TMessage
	{
		public int Msg;
		public int WParam;
		public int LParam;
		public int Result;
	}
}

namespace Borland.Vcl.Menus
{
	/// <summary>A pop-up menu; the charts only hand it on to the control.</summary>
	public class TPopupMenu : System.ComponentModel.Component
	{
	}
}
