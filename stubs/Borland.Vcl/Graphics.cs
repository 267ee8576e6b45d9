// A stand-in for Borland's VCL for .NET (Borland.Vcl.Graphics): the canvas, pens, brushes, fonts,
// bitmaps and metafiles that src/ uses, drawn through SkiaSharp with GDI's rules (no anti-aliasing,
// right and bottom edges outside, inverting pen modes).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Borland.Vcl.Classes;
using Borland.Vcl.Types;
using Borland.Vcl.Windows;
using SkiaSharp;

namespace Borland.Vcl.Graphics
{
	/// <summary>0x00BBGGRR; system colours are 0xFF0000nn with nn the Windows colour index.</summary>
	public enum TColor : int
	{
		clBlack = 0x000000,
		clMaroon = 0x000080,
		clGreen = 0x008000,
		clOlive = 0x008080,
		clNavy = 0x800000,
		clPurple = 0x800080,
		clTeal = 0x808000,
		clGray = 0x808080,
		clSilver = 0xC0C0C0,
		clRed = 0x0000FF,
		clLime = 0x00FF00,
		clYellow = 0x00FFFF,
		clBlue = 0xFF0000,
		clFuchsia = 0xFF00FF,
		clAqua = 0xFFFF00,
		clWhite = 0xFFFFFF,
		clWindow = -16777211,
		clWindowText = -16777208,
		clBtnFace = -16777201,
		clBtnShadow = -16777200,
		clInfoBk = -16777192
	}

	public enum TFontStyle : byte { fsBold, fsItalic, fsUnderline, fsStrikeOut }

	[Flags]
	public enum TFontStyles : byte { fsBold = 0x1, fsItalic = 0x2, fsUnderline = 0x4, fsStrikeOut = 0x8 }

	public enum TPenStyle : byte { psSolid, psDash, psDot, psDashDot, psDashDotDot, psClear, psInsideFrame }

	public enum TPenMode : byte { pmBlack, pmWhite, pmNop, pmNot, pmCopy, pmNotCopy, pmMergePenNot, pmMaskPenNot, pmMergeNotPen, pmMaskNotPen, pmMerge, pmNotMerge, pmMask, pmNotMask, pmXor, pmNotXor }

	public enum TBrushStyle : byte { bsSolid, bsClear, bsHorizontal, bsVertical, bsFDiagonal, bsBDiagonal, bsCross, bsDiagCross }

	public enum TPixelFormat : byte { pfDevice, pf1bit, pf4bit, pf8bit, pf15bit, pf16bit, pf24bit, pf32bit, pfCustom }

	public class Unit
	{
		public const TColor clBlue = TColor.clBlue;
		public const TColor clBtnFace = TColor.clBtnFace;
		public const TColor clBtnShadow = TColor.clBtnShadow;

		/// <summary>Turns a system colour into its Windows classic value; other colours stay as they are.</summary>
		public static int ColorToRGB(TColor Color)
		{
			int C = (int)Color;
			if (C >= 0) return C;
			// System colours come out as fixed classic values in this stub, so clBtnFace always
			// gives 0xC0C0C0 whatever the desktop scheme; the VCL asks Windows for the current
			// colour with GetSysColor.
			switch (C & 0xFF)
			{
				case 5: return 0xFFFFFF;   // window
				case 15: return 0xC0C0C0;  // button face
				case 16: return 0x808080;  // button shadow
				case 24: return 0xE1FFFF;  // hint background
				default: return 0;         // window text and the rest
			}
		}

		internal static SKColor ToSk(TColor Color)
		{
			int C = ColorToRGB(Color);
			return new SKColor((byte)(C & 0xFF), (byte)((C >> 8) & 0xFF), (byte)((C >> 16) & 0xFF));
		}
	}

	public class TFont : IDisposable
	{
		string FName = "Tahoma";
		int FSize = 8;
		TColor FColor = TColor.clWindowText;
		TFontStyles FStyle;
		uint FHandle;
		internal TNotifyEvent FCanvasChange;

		/// <summary>Raised on every change.</summary>
		public TNotifyEvent OnChange { get; set; }

		public string Name { get { return FName; } set { FName = value; Changed(); } }
		/// <summary>Points at 96 pixels an inch; a negative size is a height in pixels.</summary>
		public int Size { get { return FSize; } set { FSize = value; Changed(); } }
		public TColor Color { get { return FColor; } set { FColor = value; Changed(); } }
		public TFontStyles Style { get { return FStyle; } set { FStyle = value; Changed(); } }

		public uint Handle
		{
			get
			{
				if (FHandle == 0) FHandle = Borland.Vcl.Windows.Unit.NewHandle(this);
				return FHandle;
			}
		}

		public void Assign(object Source)
		{
			TFont F = Source as TFont;
			if (F == null) { Borland.Vcl.Classes.TPersistentHelper.Assign(this, Source); return; }
			FName = F.FName; FSize = F.FSize; FColor = F.FColor; FStyle = F.FStyle;
			Changed();
		}

		void Changed()
		{
			if (FCanvasChange != null) FCanvasChange(this);
			if (OnChange != null) OnChange(this);
		}

		internal int PixelHeight { get { return FSize > 0 ? (int)Math.Round(FSize * 96 / 72.0) : -FSize; } }

		internal tagLOGFONT LogFont()
		{
			tagLOGFONT L = default(tagLOGFONT);
			L.lfHeight = -PixelHeight;
			L.lfWeight = (FStyle & TFontStyles.fsBold) != 0 ? 700 : 400;
			L.lfItalic = (byte)((FStyle & TFontStyles.fsItalic) != 0 ? 1 : 0);
			L.lfUnderline = (byte)((FStyle & TFontStyles.fsUnderline) != 0 ? 1 : 0);
			L.lfStrikeOut = (byte)((FStyle & TFontStyles.fsStrikeOut) != 0 ? 1 : 0);
			L.lfFaceName = FName;
			return L;
		}

		public void Dispose() { }
	}

	/// <summary>What a piece of text is drawn with: a description of the font, as GDI keeps it.</summary>
	internal class FontSpec
	{
		static readonly Dictionary<string, SKTypeface> Faces = new Dictionary<string, SKTypeface>();
		public tagLOGFONT LF;

		public FontSpec(tagLOGFONT ALF) { LF = ALF; }

		public SKFont Font()
		{
			bool Bold = LF.lfWeight >= 600, Italic = LF.lfItalic != 0;
			string Key = (LF.lfFaceName ?? "") + "|" + Bold + "|" + Italic;
			SKTypeface T;
			lock (Faces)
				if (!Faces.TryGetValue(Key, out T))
				{
					SKFontStyle Style = new SKFontStyle(Bold ? SKFontStyleWeight.Bold : SKFontStyleWeight.Normal,
						SKFontStyleWidth.Normal, Italic ? SKFontStyleSlant.Italic : SKFontStyleSlant.Upright);
					// A face the machine lacks falls back to its default sans face, in the same weight and slant.
					T = SKFontManager.Default.MatchFamily(LF.lfFaceName, Style) ?? SKFontManager.Default.MatchFamily("sans-serif", Style) ?? SKTypeface.Default;
					Faces[Key] = T;
				}
			SKFont F = new SKFont(T, Math.Max(Math.Abs(LF.lfHeight), 1));
			F.Edging = SKFontEdging.Alias;
			return F;
		}

		public SKFontMetrics Metrics()
		{
			using (SKFont F = Font()) return F.Metrics;
		}
	}

	public class TPen
	{
		public TColor Color = TColor.clBlack;
		public int Width = 1;
		public TPenStyle Style = TPenStyle.psSolid;
		public TPenMode Mode = TPenMode.pmCopy;
	}

	public class TBrush
	{
		public TColor Color = TColor.clWhite;
		public TBrushStyle Style = TBrushStyle.bsSolid;
	}

	/// <summary>Something that can be drawn on a canvas: a bitmap or a metafile.</summary>
	public abstract class TGraphic : IDisposable
	{
		public abstract int Width { get; set; }
		public abstract int Height { get; set; }
		internal abstract void DrawOn(SKCanvas C, int X, int Y);
		public abstract void SaveToFile(string FileName);
		public virtual void Dispose() { }
	}

	public class TCanvas : IDisposable
	{
		public TFont Font = new TFont();
		public TPen Pen = new TPen();
		public TBrush Brush = new TBrush();
		internal TBitmap FBitmap;
		SKCanvas FSk;
		int FGeneration = -1, FBaseSave;
		SKRegion FClip;
		/// <summary>Where the canvas sits in device coordinates: regions are moved back by it.</summary>
		internal int OriginX, OriginY;
		internal uint FTextAlign;
		uint FHandle, FSelectedFont;
		TPoint FPenPos;

		internal TCanvas(TBitmap ABitmap) { FBitmap = ABitmap; Font.FCanvasChange = FontChanged; }
		protected TCanvas(SKCanvas ACanvas) { FSk = ACanvas; FBaseSave = FSk.Save(); Font.FCanvasChange = FontChanged; }

		void FontChanged(object Sender) { FSelectedFont = 0; }

		internal SKCanvas Sk
		{
			get
			{
				if (FBitmap != null)
				{
					FBitmap.EnsureSkia();
					if (FGeneration != FBitmap.Generation || FSk == null)
					{
						if (FSk != null) FSk.Dispose();
						FSk = new SKCanvas(FBitmap.FSk);
						FGeneration = FBitmap.Generation;
						FBaseSave = FSk.Save();
						ApplyClip();
					}
				}
				return FSk;
			}
		}

		public uint Handle
		{
			get
			{
				if (FHandle == 0) FHandle = Borland.Vcl.Windows.Unit.NewHandle(this);
				return FHandle;
			}
		}

		internal void SetClip(SKRegion ARegion)
		{
			if (FClip != null) FClip.Dispose();
			FClip = ARegion;
			if (FSk != null) ApplyClip();
		}

		void ApplyClip()
		{
			FSk.RestoreToCount(FBaseSave);
			FBaseSave = FSk.Save();
			if (FClip != null)
			{
				using (SKRegion R = new SKRegion(FClip))
				{
					R.Translate(-OriginX, -OriginY);
					FSk.ClipRegion(R);
				}
			}
		}

		internal uint SelectFont(uint AFont)
		{
			uint Old = FSelectedFont != 0 ? FSelectedFont : Font.Handle;
			FSelectedFont = AFont == Font.Handle ? 0 : AFont;
			return Old;
		}

		internal FontSpec SelectedFontSpec()
		{
			if (FSelectedFont != 0)
			{
				object O = Borland.Vcl.Windows.Unit.Get(FSelectedFont);
				if (O is FontObject) return new FontSpec(((FontObject)O).LogFont);
				if (O is TFont) return new FontSpec(((TFont)O).LogFont());
			}
			return new FontSpec(Font.LogFont());
		}

		// Drawing -------------------------------------------------------------------------------

		SKPaint FillPaint()
		{
			// Every brush style but bsClear fills solid in this stub, so hatch styles such as
			// bsCross draw no hatching, unlike the VCL.
			return new SKPaint { Color = Unit.ToSk(Brush.Color), Style = SKPaintStyle.Fill, IsAntialias = false };
		}

		SKPaint StrokePaint()
		{
			SKPaint P = new SKPaint { Color = Unit.ToSk(Pen.Color), Style = SKPaintStyle.Stroke, IsAntialias = false, StrokeWidth = Math.Max(Pen.Width, 1) };
			float[] Dash = null;
			// Dashes are kept at any pen width here, while a GDI pen wider than one pixel draws
			// dashed styles solid. psInsideFrame strokes centred on the outline like psSolid,
			// instead of staying inside the shape's bounds.
			switch (Pen.Style)
			{
				case TPenStyle.psDash: Dash = new float[] { 18, 6 }; break;
				case TPenStyle.psDot: Dash = new float[] { 3, 3 }; break;
				case TPenStyle.psDashDot: Dash = new float[] { 9, 6, 3, 6 }; break;
				case TPenStyle.psDashDotDot: Dash = new float[] { 9, 3, 3, 3, 3, 3 }; break;
			}
			if (Dash != null) P.PathEffect = SKPathEffect.CreateDash(Dash, 0);
			return P;
		}

		/// <summary>
		/// Fills Fill with the brush and strokes Stroke with the pen. In pmNot and pmNotXor the pixels
		/// under the shape are inverted (or set to NOT(pen XOR pixel)), so drawing twice restores them.
		/// </summary>
		void Shape(SKPath Fill, SKPath Stroke)
		{
			bool DoFill = Fill != null && Brush.Style != TBrushStyle.bsClear;
			bool DoStroke = Stroke != null && Pen.Style != TPenStyle.psClear;
			if (DoFill || DoStroke)
			{
				// Only pmNot and pmNotXor get their raster operation, and only on a bitmap canvas.
				// pmXor, pmBlack, pmWhite and every other mode draw as pmCopy in this stub, and on
				// a metafile canvas these two do as well.
				if ((Pen.Mode == TPenMode.pmNot || Pen.Mode == TPenMode.pmNotXor) && FBitmap != null)
					RasterOp(Fill, Stroke, DoFill, DoStroke);
				else
				{
					SKCanvas C = Sk;
					if (DoFill) using (SKPaint P = FillPaint()) C.DrawPath(Fill, P);
					if (DoStroke) using (SKPaint P = StrokePaint()) C.DrawPath(Stroke, P);
				}
			}
			if (Fill != null) Fill.Dispose();
			if (Stroke != null && Stroke != Fill) Stroke.Dispose();
		}

		unsafe void RasterOp(SKPath Fill, SKPath Stroke, bool DoFill, bool DoStroke)
		{
			SKCanvas Target = Sk;
			SKBitmap Dest = FBitmap.FSk;
			using (SKBitmap Mask = new SKBitmap(Dest.Width, Dest.Height, SKColorType.Bgra8888, SKAlphaType.Premul))
			{
				Mask.Erase(SKColors.Transparent);
				using (SKCanvas M = new SKCanvas(Mask))
				{
					if (FClip != null)
						using (SKRegion R = new SKRegion(FClip)) { R.Translate(-OriginX, -OriginY); M.ClipRegion(R); }
					if (DoFill) using (SKPaint P = FillPaint()) M.DrawPath(Fill, P);
					if (DoStroke) using (SKPaint P = StrokePaint()) M.DrawPath(Stroke, P);
				}
				uint* S = (uint*)Mask.GetPixels();
				uint* D = (uint*)Dest.GetPixels();
				int N = Dest.Width * Dest.Height;
				bool Not = Pen.Mode == TPenMode.pmNot;
				for (int I = 0; I < N; I++)
				{
					uint Src = S[I];
					if ((Src & 0xFF000000) == 0) continue;
					uint Px = Not ? ~D[I] : ~(Src ^ D[I]);
					D[I] = (Px & 0x00FFFFFF) | 0xFF000000;
				}
				Dest.NotifyPixelsChanged();
			}
		}

		static SKPath Poly(TPoint[] Points, int Count, float Shift, bool Close)
		{
			SKPath P = new SKPath();
			P.FillType = SKPathFillType.EvenOdd;
			for (int I = 0; I < Count; I++)
				if (I == 0) P.MoveTo(Points[I].X + Shift, Points[I].Y + Shift);
				else P.LineTo(Points[I].X + Shift, Points[I].Y + Shift);
			if (Close) P.Close();
			return P;
		}

		public void Polygon(TPoint[] Points) { Shape(Poly(Points, Points.Length, 0.5f, true), Poly(Points, Points.Length, 0.5f, true)); }

		public void Polyline(TPoint[] Points) { Shape(null, Poly(Points, Points.Length, 0.5f, false)); }

		public void MoveTo(int X, int Y) { FPenPos = new TPoint(X, Y); }

		public void LineTo(int X, int Y)
		{
			SKPath P = new SKPath();
			P.MoveTo(FPenPos.X + 0.5f, FPenPos.Y + 0.5f);
			P.LineTo(X + 0.5f, Y + 0.5f);
			Shape(null, P);
			FPenPos = new TPoint(X, Y);
		}

		static SKRect Box(int X1, int Y1, int X2, int Y2, float Inset)
		{
			return new SKRect(Math.Min(X1, X2) + Inset, Math.Min(Y1, Y2) + Inset, Math.Max(X1, X2) - Inset, Math.Max(Y1, Y2) - Inset);
		}

		public void Rectangle(int X1, int Y1, int X2, int Y2)
		{
			SKPath F = new SKPath(), S = new SKPath();
			F.AddRect(Box(X1, Y1, X2, Y2, 0));
			S.AddRect(Box(X1, Y1, X2, Y2, 0.5f));
			Shape(F, S);
		}

		public void Rectangle(TRect R) { Rectangle(R.Left, R.Top, R.Right, R.Bottom); }

		public void Ellipse(int X1, int Y1, int X2, int Y2)
		{
			SKPath F = new SKPath(), S = new SKPath();
			F.AddOval(Box(X1, Y1, X2, Y2, 0));
			S.AddOval(Box(X1, Y1, X2, Y2, 0.5f));
			Shape(F, S);
		}

		/// <summary>Only fills, with the brush.</summary>
		public void FillRect(TRect R)
		{
			SKPath F = new SKPath();
			F.AddRect(Box(R.Left, R.Top, R.Right, R.Bottom, 0));
			Shape(F, null);
		}

		/// <summary>The start and sweep (counter-clockwise on screen) of a GDI arc, as Skia's oval angles.</summary>
		static void ArcAngles(SKRect Oval, int X3, int Y3, int X4, int Y4, out float Start, out float Sweep)
		{
			double CX = Oval.MidX, CY = Oval.MidY, RX = Math.Max(Oval.Width / 2, 0.5f), RY = Math.Max(Oval.Height / 2, 0.5f);
			double A3 = Math.Atan2((Y3 - CY) / RY, (X3 - CX) / RX) * 180 / Math.PI;
			double A4 = Math.Atan2((Y4 - CY) / RY, (X4 - CX) / RX) * 180 / Math.PI;
			double S = ((A3 - A4) % 360 + 360) % 360;
			if (S < 0.01) S = 359.99;
			Start = (float)A3;
			Sweep = (float)-S;
		}

		public void Arc(int X1, int Y1, int X2, int Y2, int X3, int Y3, int X4, int Y4)
		{
			SKRect O = Box(X1, Y1, X2, Y2, 0.5f);
			float Start, Sweep;
			ArcAngles(O, X3, Y3, X4, Y4, out Start, out Sweep);
			SKPath P = new SKPath();
			P.AddArc(O, Start, Sweep);
			Shape(null, P);
		}

		public void Pie(int X1, int Y1, int X2, int Y2, int X3, int Y3, int X4, int Y4)
		{
			SKPath F = PiePath(Box(X1, Y1, X2, Y2, 0), X3, Y3, X4, Y4), S = PiePath(Box(X1, Y1, X2, Y2, 0.5f), X3, Y3, X4, Y4);
			Shape(F, S);
		}

		static SKPath PiePath(SKRect O, int X3, int Y3, int X4, int Y4)
		{
			float Start, Sweep;
			ArcAngles(O, X3, Y3, X4, Y4, out Start, out Sweep);
			SKPath P = new SKPath();
			P.MoveTo(O.MidX, O.MidY);
			P.ArcTo(O, Start, Sweep, false);
			P.Close();
			return P;
		}

		// Text ----------------------------------------------------------------------------------

		public void TextOut(int X, int Y, string Text)
		{
			TextOutWith(new FontSpec(Font.LogFont()), X, Y, Text);
			FPenPos = new TPoint(X + TextWidth(Text), Y);
		}

		/// <summary>
		/// Writes Text with a font: its top-left at (X, Y), or its baseline at Y after SetTextAlign
		/// TA_BASELINE; turned about that point by the font's escapement. A solid brush fills the
		/// text's cell first.
		/// </summary>
		internal void TextOutWith(FontSpec Spec, int X, int Y, string Text)
		{
			if (string.IsNullOrEmpty(Text)) return;
			SKCanvas C = Sk;
			using (SKFont F = Spec.Font())
			{
				SKFontMetrics M = F.Metrics;
				int Ascent = (int)Math.Ceiling(-M.Ascent), Height = Ascent + (int)Math.Ceiling(M.Descent);
				float W = F.MeasureText(Text);
				float Base = (FTextAlign & Borland.Vcl.Windows.Unit.TA_BASELINE) == Borland.Vcl.Windows.Unit.TA_BASELINE ? 0 : Ascent;
				C.Save();
				C.Translate(X, Y);
				if (Spec.LF.lfEscapement != 0) C.RotateDegrees(-Spec.LF.lfEscapement / 10f);
				if (Brush.Style != TBrushStyle.bsClear)
					using (SKPaint P = FillPaint()) C.DrawRect(new SKRect(0, Base - Ascent, (float)Math.Round(W), Base - Ascent + Height), P);
				using (SKPaint P = new SKPaint { Color = Unit.ToSk(Font.Color), IsAntialias = false })
				{
					C.DrawText(Text, 0, Base, SKTextAlign.Left, F, P);
					float Thick = Math.Max(1, F.Size / 14);
					if (Spec.LF.lfUnderline != 0) C.DrawRect(new SKRect(0, Base + Thick, W, Base + 2 * Thick), P);
					if (Spec.LF.lfStrikeOut != 0) C.DrawRect(new SKRect(0, Base - Ascent / 3f - Thick, W, Base - Ascent / 3f), P);
				}
				C.Restore();
			}
		}

		public int TextWidth(string Text)
		{
			if (string.IsNullOrEmpty(Text)) return 0;
			using (SKFont F = new FontSpec(Font.LogFont()).Font()) return (int)Math.Round(F.MeasureText(Text));
		}

		public int TextHeight(string Text)
		{
			SKFontMetrics M = new FontSpec(Font.LogFont()).Metrics();
			return (int)Math.Ceiling(-M.Ascent) + (int)Math.Ceiling(M.Descent);
		}

		// Pixels and pictures -------------------------------------------------------------------

		public void Draw(int X, int Y, TGraphic Graphic) { Graphic.DrawOn(Sk, X, Y); }

		/// <summary>The colour at (X, Y); -1 outside the canvas.</summary>
		public TColor get_Pixels(int X, int Y)
		{
			if (FBitmap == null) return (TColor)(-1);
			return FBitmap.PixelAt(X, Y);
		}

		public virtual void Dispose()
		{
			if (FSk != null && FBitmap != null) { FSk.Dispose(); FSk = null; }
		}
	}

	/// <summary>
	/// A bitmap: its pixels are kept by Skia, and get_ScanLine hands out one block of 32-bit pixels
	/// laid bottom-up (as a Windows DIB) that stays put while the bitmap lives at its size; what is
	/// written there is taken back before the next drawing.
	/// </summary>
	public class TBitmap : TGraphic
	{
		internal SKBitmap FSk;
		internal int Generation;
		IntPtr FDib;
		bool FDibOwner, FMonochrome;
		TCanvas FCanvas;

		/// <summary>
		/// PixelFormat is only stored in this stub: the pixels stay 32-bit, and get_ScanLine hands
		/// out 4 bytes a pixel for every format. In the VCL, setting it converts the image and sets
		/// the scan-line layout, for example 3 bytes a pixel for pf24bit.
		/// </summary>
		public TPixelFormat PixelFormat { get; set; } = TPixelFormat.pfDevice;

		int FWidth, FHeight;

		public TBitmap() { FSk = new SKBitmap(1, 1, SKColorType.Bgra8888, SKAlphaType.Premul); FSk.Erase(SKColors.White); }

		public override int Width { get { return FWidth; } set { SetSize(value, FHeight); } }
		public override int Height { get { return FHeight; } set { SetSize(FWidth, value); } }

		/// <summary>Any colour but white is kept as black.</summary>
		public bool Monochrome
		{
			get { return FMonochrome; }
			// Setting Monochrome converts nothing in this stub: the pixels keep their colours when
			// drawn or saved, and only PixelAt reports non-white as black. The VCL converts the
			// image to one bit a pixel.
			set { FMonochrome = value; }
		}

		public TCanvas Canvas
		{
			get
			{
				if (FCanvas == null) FCanvas = new TCanvas(this);
				return FCanvas;
			}
		}

		void SetSize(int W, int H)
		{
			EnsureSkia();
			FWidth = Math.Max(W, 0); FHeight = Math.Max(H, 0);
			W = Math.Max(W, 1); H = Math.Max(H, 1);
			if (W == FSk.Width && H == FSk.Height) return;
			SKBitmap N = new SKBitmap(W, H, SKColorType.Bgra8888, SKAlphaType.Premul);
			N.Erase(SKColors.White);
			using (SKCanvas C = new SKCanvas(N)) C.DrawBitmap(FSk, 0, 0);
			FSk.Dispose();
			FSk = N;
			FreeDib();
			Generation++;
		}

		void FreeDib()
		{
			if (FDib != IntPtr.Zero) Marshal.FreeHGlobal(FDib);
			FDib = IntPtr.Zero;
			FDibOwner = false;
		}

		/// <summary>The address of row Y in the bottom-up block of pixels.</summary>
		public unsafe IntPtr get_ScanLine(int Y)
		{
			int W = FSk.Width, H = FSk.Height;
			// Y is not range-checked in this stub, whereas the VCL raises EInvalidGraphicOperation
			// for a row outside the bitmap.
			if (FDib == IntPtr.Zero) FDib = Marshal.AllocHGlobal(W * H * 4);
			if (!FDibOwner)
			{
				byte* Src = (byte*)FSk.GetPixels();
				for (int R = 0; R < H; R++)
					Buffer.MemoryCopy(Src + R * FSk.RowBytes, (byte*)FDib + (H - 1 - R) * W * 4, W * 4, W * 4);
				FDibOwner = true;
			}
			return FDib + (H - 1 - Y) * W * 4;
		}

		/// <summary>Takes back what was written through get_ScanLine.</summary>
		internal unsafe void EnsureSkia()
		{
			if (!FDibOwner) return;
			int W = FSk.Width, H = FSk.Height;
			byte* Dst = (byte*)FSk.GetPixels();
			for (int R = 0; R < H; R++)
			{
				uint* Row = (uint*)(Dst + R * FSk.RowBytes);
				uint* From = (uint*)((byte*)FDib + (H - 1 - R) * W * 4);
				for (int X = 0; X < W; X++) Row[X] = From[X] | 0xFF000000;
			}
			FSk.NotifyPixelsChanged();
			FDibOwner = false;
		}

		internal TColor PixelAt(int X, int Y)
		{
			EnsureSkia();
			if (X < 0 || Y < 0 || X >= FSk.Width || Y >= FSk.Height) return (TColor)(-1);
			SKColor C = FSk.GetPixel(X, Y);
			int V = C.Red | (C.Green << 8) | (C.Blue << 16);
			if (FMonochrome && V != 0xFFFFFF) V = 0;
			return (TColor)V;
		}

		internal override void DrawOn(SKCanvas C, int X, int Y)
		{
			EnsureSkia();
			C.DrawBitmap(FSk, X, Y);
		}

		/// <summary>Writes a PNG file where the name ends in .png, else a BMP file.</summary>
		public override void SaveToFile(string FileName)
		{
			EnsureSkia();
			// The file name's extension chooses the format in this stub. The VCL's
			// TBitmap.SaveToFile writes BMP data whatever the name, so a file named chart.png
			// would hold a BMP there.
			if (FileName.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
			{
				using (SKImage I = SKImage.FromBitmap(FSk))
				using (SKData D = I.Encode(SKEncodedImageFormat.Png, 100))
				using (FileStream S = File.Create(FileName))
					D.SaveTo(S);
				return;
			}
			int W = FSk.Width, H = FSk.Height, Row = (W * 3 + 3) & ~3;
			using (BinaryWriter B = new BinaryWriter(File.Create(FileName)))
			{
				B.Write((ushort)0x4D42); B.Write(54 + Row * H); B.Write(0); B.Write(54);
				B.Write(40); B.Write(W); B.Write(H); B.Write((ushort)1); B.Write((ushort)24);
				B.Write(0); B.Write(Row * H); B.Write(3780); B.Write(3780); B.Write(0); B.Write(0);
				for (int Y = H - 1; Y >= 0; Y--)
				{
					for (int X = 0; X < W; X++)
					{
						SKColor C = FSk.GetPixel(X, Y);
						B.Write(C.Blue); B.Write(C.Green); B.Write(C.Red);
					}
					for (int P = W * 3; P < Row; P++) B.Write((byte)0);
				}
			}
		}

		public override void Dispose()
		{
			FreeDib();
		}
	}

	/// <summary>A recording of vector drawing (SkiaSharp's SKPicture), saved as SVG.</summary>
	public class TMetafile : TGraphic
	{
		internal SKPicture FPicture;
		int FWidth, FHeight;
		public override int Width { get { return FWidth; } set { FWidth = value; } }
		public override int Height { get { return FHeight; } set { FHeight = value; } }

		internal override void DrawOn(SKCanvas C, int X, int Y)
		{
			if (FPicture == null) return;
			C.Save();
			C.Translate(X, Y);
			C.DrawPicture(FPicture);
			C.Restore();
		}

		/// <summary>Writes the recording as SVG (an .emf can't be made here).</summary>
		public override void SaveToFile(string FileName)
		{
			using (FileStream S = File.Create(FileName))
			{
				using (SKCanvas C = SKSvgCanvas.Create(new SKRect(0, 0, FWidth, FHeight), S))
					if (FPicture != null) C.DrawPicture(FPicture);
			}
		}
	}

	/// <summary>Records what is drawn on it and hands the recording to its metafile when freed.</summary>
	public class TMetafileCanvas : TCanvas
	{
		readonly TMetafile FMetafile;
		SKPictureRecorder FRecorder;

		/// <summary>
		/// ReferenceDevice is ignored here, and the recording is framed by the metafile's Width and
		/// Height alone; the VCL takes the reference device's resolution from it.
		/// </summary>
		public TMetafileCanvas(TMetafile AMetafile, uint ReferenceDevice) : this(AMetafile, new SKPictureRecorder()) { }

		TMetafileCanvas(TMetafile AMetafile, SKPictureRecorder ARecorder)
			: base(ARecorder.BeginRecording(new SKRect(0, 0, Math.Max(AMetafile.Width, 1), Math.Max(AMetafile.Height, 1))))
		{
			FMetafile = AMetafile;
			FRecorder = ARecorder;
		}

		public override void Dispose()
		{
			if (FRecorder == null) return;
			FMetafile.FPicture = FRecorder.EndRecording();
			FRecorder.Dispose();
			FRecorder = null;
		}
	}
}
