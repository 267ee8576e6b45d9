// A stand-in for Borland's VCL for .NET (Borland.Vcl.Windows): the GDI calls that src/ makes, on SkiaSharp.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Borland.Vcl.Graphics;
using Borland.Vcl.Types;
using SkiaSharp;

namespace Borland.Vcl.Windows
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct tagLOGFONT
	{
		public int lfHeight;
		public int lfWidth;
		/// <summary>The angle of the text, in tenths of a degree counter-clockwise (900 is straight up).</summary>
		public int lfEscapement;
		public int lfOrientation;
		public int lfWeight;
		public byte lfItalic;
		public byte lfUnderline;
		public byte lfStrikeOut;
		public byte lfCharSet;
		public byte lfOutPrecision;
		public byte lfClipPrecision;
		public byte lfQuality;
		public byte lfPitchAndFamily;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string lfFaceName;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct tagTEXTMETRIC
	{
		public int tmHeight;
		public int tmAscent;
		public int tmDescent;
		public int tmInternalLeading;
		public int tmExternalLeading;
		public int tmAveCharWidth;
		public int tmMaxCharWidth;
	}

	/// <summary>GDI: device contexts, regions and fonts by handle.</summary>
	public class Unit
	{
		public const int RGN_AND = 1, RGN_OR = 2, RGN_XOR = 3, RGN_DIFF = 4, RGN_COPY = 5;
		public const int ALTERNATE = 1, WINDING = 2;
		public const int NULLREGION = 1, SIMPLEREGION = 2, COMPLEXREGION = 3;
		public const uint TA_TOP = 0, TA_BASELINE = 24;

		static readonly Dictionary<uint, object> FObjects = new Dictionary<uint, object>();
		static uint FNext = 1;

		internal static uint NewHandle(object AObject)
		{
			lock (FObjects)
			{
				uint H = FNext++;
				FObjects[H] = AObject;
				return H;
			}
		}

		internal static object Get(uint AHandle)
		{
			lock (FObjects)
			{
				object O;
				return FObjects.TryGetValue(AHandle, out O) ? O : null;
			}
		}

		static SKRegion Region(uint AHandle) { return Get(AHandle) as SKRegion; }

		public static bool InflateRect(ref TRect R, int DX, int DY)
		{
			R.Left -= DX; R.Right += DX; R.Top -= DY; R.Bottom += DY;
			return true;
		}

		public static uint CreateRectRgn(int X1, int Y1, int X2, int Y2)
		{
			return NewHandle(new SKRegion(new SKRectI(Math.Min(X1, X2), Math.Min(Y1, Y2), Math.Max(X1, X2), Math.Max(Y1, Y2))));
		}

		static uint PathRgn(SKPath P)
		{
			SKRegion R = new SKRegion();
			SKRectI B = SKRectI.Ceiling(P.Bounds);
			B.Inflate(1, 1);
			R.SetPath(P, new SKRegion(B));
			P.Dispose();
			return NewHandle(R);
		}

		/// <summary>The ellipse in the bounding box (X1, Y1)-(X2, Y2), right and bottom edges outside.</summary>
		public static uint CreateEllipticRgn(int X1, int Y1, int X2, int Y2)
		{
			SKPath P = new SKPath();
			P.AddOval(new SKRect(Math.Min(X1, X2), Math.Min(Y1, Y2), Math.Max(X1, X2), Math.Max(Y1, Y2)));
			return PathRgn(P);
		}

		public static uint CreatePolygonRgn(TPoint[] Points, int Count, int FillMode)
		{
			SKPath P = new SKPath();
			P.FillType = FillMode == WINDING ? SKPathFillType.Winding : SKPathFillType.EvenOdd;
			for (int I = 0; I < Count; I++)
				if (I == 0) P.MoveTo(Points[I].X, Points[I].Y);
				else P.LineTo(Points[I].X, Points[I].Y);
			P.Close();
			return PathRgn(P);
		}

		/// <summary>Dest becomes Src1 combined with Src2 by Mode (RGN_AND, RGN_OR, RGN_XOR, RGN_DIFF, RGN_COPY).</summary>
		public static int CombineRgn(uint Dest, uint Src1, uint Src2, int Mode)
		{
			SKRegion D = Region(Dest), A = Region(Src1), B = Region(Src2);
			if (D == null || A == null) return 0;
			SKRegion R = new SKRegion(A);
			if (Mode != RGN_COPY && B != null)
				R.Op(B, Mode == RGN_AND ? SKRegionOperation.Intersect : Mode == RGN_OR ? SKRegionOperation.Union
					: Mode == RGN_XOR ? SKRegionOperation.XOR : SKRegionOperation.Difference);
			D.SetRegion(R);
			R.Dispose();
			return D.IsEmpty ? NULLREGION : D.IsRect ? SIMPLEREGION : COMPLEXREGION;
		}

		public static int OffsetRgn(uint Rgn, int DX, int DY)
		{
			SKRegion R = Region(Rgn);
			if (R == null) return 0;
			R.Translate(DX, DY);
			return R.IsEmpty ? NULLREGION : SIMPLEREGION;
		}

		/// <summary>Clips all later drawing on the canvas to a copy of the region; 0 removes the clip.</summary>
		public static int SelectClipRgn(uint DC, uint Rgn)
		{
			TCanvas C = Get(DC) as TCanvas;
			if (C == null) return 0;
			SKRegion R = Region(Rgn);
			C.SetClip(R == null ? null : new SKRegion(R));
			return SIMPLEREGION;
		}

		public static bool DeleteObject(uint AObject)
		{
			lock (FObjects)
			{
				object O;
				if (!FObjects.TryGetValue(AObject, out O) || O is TCanvas || O is TFont) return false;
				FObjects.Remove(AObject);
				if (O is IDisposable) ((IDisposable)O).Dispose();
				return true;
			}
		}

		/// <summary>Selects a font into a device context and returns the font selected before.</summary>
		public static uint SelectObject(uint DC, uint AObject)
		{
			TCanvas C = Get(DC) as TCanvas;
			if (C == null) return 0;
			return C.SelectFont(AObject);
		}

		public static int GetObject(uint AObject, int Size, out tagLOGFONT LogFont)
		{
			object O = Get(AObject);
			if (O is TFont) LogFont = ((TFont)O).LogFont();
			else if (O is FontObject) LogFont = ((FontObject)O).LogFont;
			else { LogFont = default(tagLOGFONT); return 0; }
			return Size;
		}

		public static uint CreateFontIndirect(ref tagLOGFONT LogFont)
		{
			return NewHandle(new FontObject(LogFont));
		}

		/// <summary>Writes text with the selected font, turned by its escapement, at the text alignment's reference point.</summary>
		public static bool ExtTextOut(uint DC, int X, int Y, uint Options, IntPtr Rect, string S, int Count, int[] Dx)
		{
			TCanvas C = Get(DC) as TCanvas;
			if (C == null) return false;
			C.TextOutWith(C.SelectedFontSpec(), X, Y, S == null ? "" : S.Substring(0, Math.Min(Count, S.Length)));
			return true;
		}

		public static bool GetTextMetrics(uint DC, out tagTEXTMETRIC TM)
		{
			TM = default(tagTEXTMETRIC);
			TCanvas C = Get(DC) as TCanvas;
			if (C == null) return false;
			SKFontMetrics M = C.SelectedFontSpec().Metrics();
			TM.tmAscent = (int)Math.Ceiling(-M.Ascent);
			TM.tmDescent = (int)Math.Ceiling(M.Descent);
			TM.tmHeight = TM.tmAscent + TM.tmDescent;
			TM.tmAveCharWidth = (int)Math.Round(M.AverageCharacterWidth);
			TM.tmMaxCharWidth = (int)Math.Round(M.MaxCharacterWidth);
			return true;
		}

		/// <summary>Sets the text alignment (TA_BASELINE 24: y is the baseline) and returns the old one.</summary>
		public static uint SetTextAlign(uint DC, uint Mode)
		{
			TCanvas C = Get(DC) as TCanvas;
			if (C == null) return 0;
			uint Old = C.FTextAlign;
			C.FTextAlign = Mode;
			return Old;
		}
	}

	/// <summary>A font made by CreateFontIndirect.</summary>
	internal class FontObject
	{
		public readonly tagLOGFONT LogFont;
		public FontObject(tagLOGFONT ALogFont) { LogFont = ALogFont; }
	}
}
