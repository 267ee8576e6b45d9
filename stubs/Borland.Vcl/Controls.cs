// A stand-in for Borland's VCL for .NET (Borland.Vcl.Controls): the graphic control, the hint window
// and the mouse messages that src/ and its host use. The screen is a bitmap for each control.
using System;
using System.ComponentModel;
using System.Reflection;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;
using Borland.Vcl.Menus;
using Borland.Vcl.Messages;
using Borland.Vcl.Types;

namespace Borland.Vcl.Messages
{
	public class Unit
	{
		public const int WM_MOUSEMOVE = 0x200;
		public const int WM_LBUTTONDOWN = 0x201;
		public const int WM_LBUTTONUP = 0x202;
		public const int MK_LBUTTON = 0x1, MK_SHIFT = 0x4, MK_CONTROL = 0x8;
	}
}

namespace Borland.Vcl.Controls
{
	public enum TMouseButton : byte { mbLeft, mbRight, mbMiddle }

	public enum TAlign : byte { alNone, alTop, alBottom, alLeft, alRight, alClient, alCustom }

	[Flags]
	public enum TAnchors : byte { akLeft = 0x1, akTop = 0x2, akRight = 0x4, akBottom = 0x8 }

	[Flags]
	public enum TControlStyle : int
	{
		csAcceptsControls = 0x1,
		csCaptureMouse = 0x2,
		csDesignInteractive = 0x4,
		csClickEvents = 0x8,
		csFramed = 0x10,
		csSetCaption = 0x20,
		csOpaque = 0x40,
		csDoubleClicks = 0x80
	}

	public enum TDragState : byte { dsDragEnter, dsDragLeave, dsDragMove }

	public delegate void TMouseEvent(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y);
	public delegate void TMouseMoveEvent(object Sender, TShiftState Shift, int X, int Y);
	public delegate void TDragDropEvent(object Sender, object Source, int X, int Y);
	public delegate void TDragOverEvent(object Sender, object Source, int X, int Y, TDragState State, ref bool Accept);
	public delegate void TEndDragEvent(object Sender, object Target, int X, int Y);
	public delegate void TStartDragEvent(object Sender, ref object DragObject);

	public class TSizeConstraints
	{
		public int MaxHeight, MaxWidth, MinHeight, MinWidth;
	}

	public class Unit
	{
		public const int CM_MOUSELEAVE = 0xB014;
	}

	public class TControl : Component
	{
		int FLeft, FTop, FWidth, FHeight;
		TBitmap FScreen = new TBitmap();
		TCanvas FCanvas;
		TFont FFont = new TFont();
		internal bool FInvalidated;

		public TControl(Component AOwner)
		{
			// A control made by a designing owner is designing from here on, as on a form in the IDE.
			if (AOwner != null && (TComponentHelper.get_ComponentState(AOwner) & TComponentState.csDesigning) != 0)
				TComponentHelper.SetDesigning(this, true);
			Owner = AOwner;
			if (AOwner is TControl) ((TControl)AOwner).FComponents.Add(this);
		}

		readonly System.Collections.Generic.List<Component> FComponents = new System.Collections.Generic.List<Component>();

		public Component Owner { get; private set; }
		/// <summary>The components this one owns, as the VCL's TComponent lists them.</summary>
		public int ComponentCount { get { return FComponents.Count; } }
		public Component get_Components(int Index) { return FComponents[Index]; }
		public int Left { get { return FLeft; } set { SetBounds(value, FTop, FWidth, FHeight); } }
		public int Top { get { return FTop; } set { SetBounds(FLeft, value, FWidth, FHeight); } }
		public int Width { get { return FWidth; } set { SetBounds(FLeft, FTop, value, FHeight); } }
		public int Height { get { return FHeight; } set { SetBounds(FLeft, FTop, FWidth, value); } }
		public int ClientWidth { get { return FWidth; } }
		public int ClientHeight { get { return FHeight; } }
		public TRect ClientRect { get { return new TRect(0, 0, FWidth, FHeight); } }

		public virtual void SetBounds(int ALeft, int ATop, int AWidth, int AHeight)
		{
			FLeft = ALeft; FTop = ATop; FWidth = AWidth; FHeight = AHeight;
			FScreen.Width = AWidth;
			FScreen.Height = AHeight;
			// Regions are in the parent's coordinates: the canvas sits at the control's position.
			Canvas.OriginX = ALeft;
			Canvas.OriginY = ATop;
			Invalidate();
		}

		public TControlStyle ControlStyle { get; set; }
		public TFont Font { get { return FFont; } set { FFont.Assign(value); } }
		public bool ParentFont { get; set; } = true;
		public bool ShowHint { get; set; }
		public bool ParentShowHint { get; set; } = true;
		public TAlign Align { get; set; }
		public TAnchors Anchors { get; set; } = TAnchors.akLeft | TAnchors.akTop;
		public TSizeConstraints Constraints { get; set; } = new TSizeConstraints();
		public TPopupMenu PopupMenu { get; set; }
		public bool Enabled { get; set; } = true;
		public bool Visible { get; set; } = true;
		public string Caption { get; set; } = "";

		public bool stored_Enabled() { return !Enabled; }
		public bool stored_Font() { return !ParentFont; }
		public bool stored_ShowHint() { return !ParentShowHint; }
		public bool stored_Visible() { return !Visible; }
		public bool stored_OnClick() { return OnClick != null; }
		public bool stored_Anchors() { return Anchors != (TAnchors.akLeft | TAnchors.akTop); }

		public TNotifyEvent OnClick { get; set; }
		public TNotifyEvent OnDblClick { get; set; }
		public TDragDropEvent OnDragDrop { get; set; }
		public TDragOverEvent OnDragOver { get; set; }
		public TEndDragEvent OnEndDrag { get; set; }
		public TMouseEvent OnMouseDown { get; set; }
		public TMouseMoveEvent OnMouseMove { get; set; }
		public TMouseEvent OnMouseUp { get; set; }
		public TStartDragEvent OnStartDrag { get; set; }

		/// <summary>Draws on the control's area of the screen.</summary>
		public TCanvas Canvas
		{
			get
			{
				if (FCanvas == null) { FCanvas = FScreen.Canvas; FCanvas.OriginX = FLeft; FCanvas.OriginY = FTop; }
				return FCanvas;
			}
		}

		/// <summary>What the screen shows of the control.</summary>
		public TBitmap Screen { get { return FScreen; } }

		/// <summary>
		/// Invalidate only raises this flag in this stub, and no paint message follows, so nothing
		/// is painted until Repaint; in the VCL, Windows repaints the control after Invalidate.
		/// </summary>
		public bool Invalidated { get { return FInvalidated; } }

		/// <summary>Marks the control for painting.</summary>
		public void Invalidate() { FInvalidated = true; }

		/// <summary>Paints the control now, as the message loop would.</summary>
		public void Repaint()
		{
			FInvalidated = false;
			Paint();
		}

		protected internal virtual void Paint() { }

		/// <summary>
		/// Only the control's own Left and Top are added in this stub; the VCL also adds the
		/// offsets of every parent and the form's place on the screen.
		/// </summary>
		public TPoint ClientToScreen(TPoint P) { return new TPoint(P.X + FLeft, P.Y + FTop); }

		public virtual void Destroy() { }

		protected override void Dispose(bool Disposing)
		{
			if (Owner is TControl) ((TControl)Owner).FComponents.Remove(this);
			base.Dispose(Disposing);
		}

		protected internal virtual void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
		{
			if (OnMouseDown != null) OnMouseDown(this, Button, Shift, X, Y);
		}

		protected internal virtual void MouseMove(TShiftState Shift, int X, int Y)
		{
			if (OnMouseMove != null) OnMouseMove(this, Shift, X, Y);
		}

		protected internal virtual void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
		{
			if (OnMouseUp != null) OnMouseUp(this, Button, Shift, X, Y);
		}

		static TShiftState KeysToShift(int Keys)
		{
			TShiftState S = 0;
			if ((Keys & Borland.Vcl.Messages.Unit.MK_SHIFT) != 0) S |= TShiftState.ssShift;
			if ((Keys & Borland.Vcl.Messages.Unit.MK_CONTROL) != 0) S |= TShiftState.ssCtrl;
			if ((Keys & Borland.Vcl.Messages.Unit.MK_LBUTTON) != 0) S |= TShiftState.ssLeft;
			return S;
		}

		/// <summary>
		/// Hands the control a message: the mouse messages (x and y packed in LParam) become calls of
		/// MouseMove, MouseDown and MouseUp; any other goes to the method marked for its number.
		/// </summary>
		public int Perform(int Msg, int WParam, int LParam)
		{
			int X = (short)(LParam & 0xFFFF), Y = (short)((LParam >> 16) & 0xFFFF);
			// In this stub the left-button messages only call MouseDown and MouseUp, so the mouse
			// is not captured and OnClick is never raised; the VCL's handlers capture the mouse on
			// the press and call Click on a release inside the control.
			switch (Msg)
			{
				case Borland.Vcl.Messages.Unit.WM_MOUSEMOVE:
					MouseMove(KeysToShift(WParam), X, Y);
					return 0;
				case Borland.Vcl.Messages.Unit.WM_LBUTTONDOWN:
					MouseDown(TMouseButton.mbLeft, KeysToShift(WParam) | TShiftState.ssLeft, X, Y);
					return 0;
				case Borland.Vcl.Messages.Unit.WM_LBUTTONUP:
					MouseUp(TMouseButton.mbLeft, KeysToShift(WParam), X, Y);
					return 0;
			}
			TMessage M = new TMessage { Msg = Msg, WParam = WParam, LParam = LParam };
			DispatchMessage(this, ref M);
			return M.Result;
		}

		internal static void DispatchMessage(object Self, ref TMessage Message)
		{
			// A message that no method is marked for gives 0 in this stub; the VCL hands it on to
			// DefaultHandler.
			for (Type T = Self.GetType(); T != null; T = T.BaseType)
				foreach (MethodInfo M in T.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					MessageMethodAttribute A = M.GetCustomAttribute<MessageMethodAttribute>();
					if (A != null && A.Message == Message.Msg)
					{
						object[] Args = new object[] { Message };
						M.Invoke(Self, Args);
						Message = (TMessage)Args[0];
						return;
					}
				}
		}
	}

	public class TGraphicControl : TControl
	{
		public TGraphicControl(Component AOwner) : base(AOwner) { }

		[CLSCompliant(false)]
		public class __n1c5ec5da141d933a6ea26611 : __na21253d601aa31a4612b438b
		{
			public static __n1c5ec5da141d933a6ea26611 __nb235c1e93c71e7796b98d39c = new __n1c5ec5da141d933a6ea26611();
			public __n1c5ec5da141d933a6ea26611() { FInstanceTypeHandle = typeof(TGraphicControl).TypeHandle; }
		}
	}

	/// <summary>The window that shows a hint: it paints itself on a surface of its own.</summary>
	public class THintWindow : TControl
	{
		public THintWindow(Component AOwner) : base(AOwner) { }

		public TColor Color { get; set; } = TColor.clInfoBk;

		/// <summary>True from ActivateHint until ReleaseHandle.</summary>
		public bool Showing { get; private set; }

		/// <summary>Places the window at Rect (screen coordinates), sets its Caption and paints it.</summary>
		public virtual void ActivateHint(TRect Rect, string AHint)
		{
			Caption = AHint;
			SetBounds(Rect.Left, Rect.Top, Rect.Right - Rect.Left, Rect.Bottom - Rect.Top);
			Canvas.Brush.Color = Color;
			Canvas.Brush.Style = TBrushStyle.bsSolid;
			Canvas.FillRect(ClientRect);
			Showing = true;
			Paint();
		}

		public void ReleaseHandle() { Showing = false; }

		[CLSCompliant(false)]
		public class __n217e352e9b8b2769e62aaf87 : __na21253d601aa31a4612b438b
		{
			public static __n217e352e9b8b2769e62aaf87 __nb235c1e93c71e7796b98d39c = new __n217e352e9b8b2769e62aaf87();
			public __n217e352e9b8b2769e62aaf87() { FInstanceTypeHandle = typeof(THintWindow).TypeHandle; }
		}
	}
}
