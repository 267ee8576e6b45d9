// A stand-in for Borland's VCL for .NET (run-time library part): only what src/ calls.
using global::System;
using global::System.Reflection;
using global::System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("SChart")]

namespace Borland.Delphi.System
{
	public class EConvertError : Exception
	{
		public EConvertError(string Msg) : base(Msg) { }
	}

	/// <summary>Marks the method that handles the message with this number (a Delphi "message" method).</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class MessageMethodAttribute : Attribute
	{
		public readonly int Message;
		public MessageMethodAttribute(int AMessage) { Message = AMessage; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class TAliasTypeAttribute : Attribute
	{
		public readonly Type AliasType;
		public TAliasTypeAttribute(Type AType) { AliasType = AType; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class TSetElementTypeAttribute : Attribute
	{
		public readonly Type ElementType;
		public TSetElementTypeAttribute(Type AType) { ElementType = AType; }
	}

	public class Unit
	{
		static readonly Random FRandom = new Random();

		/// <summary>1-based position of SubStr in S, 0 when absent.</summary>
		public static int Pos(string SubStr, string S)
		{
			if (string.IsNullOrEmpty(SubStr) || S == null) return 0;
			return S.IndexOf(SubStr, StringComparison.Ordinal) + 1;
		}
		public static double Frac(double X) { return X - Math.Truncate(X); }
		public static double ArcTan(double X) { return Math.Atan(X); }
		public static double Sin(double X) { return Math.Sin(X); }
		public static double Cos(double X) { return Math.Cos(X); }
		public static double Sqrt(double X) { return Math.Sqrt(X); }
		/// <summary>A random whole number from 0 to ARange - 1.</summary>
		public static int Random(int ARange) { return FRandom.Next(ARange); }
	}
}

namespace Borland.Delphi
{
	/// <summary>The common base of the class references (Delphi's TClass).</summary>
	public class TClass
	{
	}

	/// <summary>
	/// A class reference: the class it stands for, its parent's reference, and a virtual constructor.
	/// </summary>
	public class __na21253d601aa31a4612b438b : TClass
	{
		public RuntimeTypeHandle FInstanceTypeHandle;
		public __na21253d601aa31a4612b438b FClassParent;

		public Type InstanceType { get { return Type.GetTypeFromHandle(FInstanceTypeHandle); } }

		/// <summary>Makes an instance of the class with the given owner.</summary>
		public virtual object __n44d8890f883820620ec58307(global::System.ComponentModel.Component AOwner)
		{
			return Activator.CreateInstance(InstanceType, AOwner);
		}
	}

	/// <summary>The helpers that the VCL gives every object.</summary>
	public static class TObjectHelper
	{
		/// <summary>Frees an object: a control is destroyed, anything disposable is disposed.</summary>
		public static void Free(this object Self)
		{
			if (Self is Borland.Vcl.Controls.TControl)
				((Borland.Vcl.Controls.TControl)Self).Destroy();
			if (Self is IDisposable)
				((IDisposable)Self).Dispose();
		}

		/// <summary>The class reference of an object's class: its own nested one where it declares one.</summary>
		public static __na21253d601aa31a4612b438b ClassType(object Self)
		{
			for (Type T = Self.GetType(); T != null; T = T.BaseType)
				foreach (Type N in T.GetNestedTypes())
					if (typeof(__na21253d601aa31a4612b438b).IsAssignableFrom(N))
					{
						FieldInfo F = N.GetField("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
						RuntimeHelpers.RunClassConstructor(N.TypeHandle);
						__na21253d601aa31a4612b438b R = F == null ? null : F.GetValue(null) as __na21253d601aa31a4612b438b;
						if (R != null && R.InstanceType == Self.GetType()) return R;
					}
			__na21253d601aa31a4612b438b C = new __na21253d601aa31a4612b438b();
			C.FInstanceTypeHandle = Self.GetType().TypeHandle;
			return C;
		}
		public static string ClassName(__na21253d601aa31a4612b438b Self) { return Self.InstanceType.Name; }
		public static bool ClassNameIs(__na21253d601aa31a4612b438b Self, string Name)
		{
			return string.Equals(ClassName(Self), Name, StringComparison.OrdinalIgnoreCase);
		}
		public static __na21253d601aa31a4612b438b ClassParent(__na21253d601aa31a4612b438b Self) { return Self.FClassParent; }
		public static Type ClassInfo(__na21253d601aa31a4612b438b Self) { return Self.InstanceType; }
		public static bool InheritsFrom(__na21253d601aa31a4612b438b Self, __na21253d601aa31a4612b438b AClass)
		{
			return AClass != null && AClass.InstanceType.IsAssignableFrom(Self.InstanceType);
		}
		public static MemberInfo MethodAddress(__na21253d601aa31a4612b438b Self, string AName)
		{
			return Self.InstanceType.GetMethod(AName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
		}
		public static string MethodName(__na21253d601aa31a4612b438b Self, MemberInfo ACode) { return ACode == null ? "" : ACode.Name; }
		public static object FieldAddress(object Self, string AName)
		{
			FieldInfo F = Self.GetType().GetField(AName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			return F == null ? null : F.GetValue(Self);
		}
		/// <summary>Hands a message to the object's method marked for its number, if it has one.</summary>
		public static void Dispatch(object Self, ref object Message)
		{
			if (Message is Borland.Vcl.Messages.TMessage)
			{
				Borland.Vcl.Messages.TMessage M = (Borland.Vcl.Messages.TMessage)Message;
				Borland.Vcl.Controls.TControl.DispatchMessage(Self, ref M);
				Message = M;
			}
		}
	}
}
