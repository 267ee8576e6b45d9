/*
 * Canvas and colour helpers: packing and unpacking colour ints in TColor byte order, lightening or
 * darkening colours, flat and three-sided bars, rotated text and lines. Also compares and copies
 * TSArea records and provides log and percent-label helpers. Bar, Bar3D and TextOutAngle put back
 * the brush colour or font selection they change.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Windows;
using Borland.Vcl.Messages;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;
using Borland.Vcl.Controls;
using Borland.Vcl.Types;
using Windows = Borland.Vcl.Windows;
using SysUtils = Borland.Vcl.SysUtils;
using Types = Borland.Vcl.Types;
using Graphics = Borland.Vcl.Graphics;

namespace SCMain
{
	public class Unit
	{
	public static readonly TColor[] SColor = new TColor[] {
	   ((TColor)( 16711680 )),
	    ((TColor)( 255 )),
	   ((TColor)( 65280 )),
	   ((TColor)( 16776960 )),
	   ((TColor)( 65535 )),
	   ((TColor)( 16711935 )),
	   ((TColor)( 8388608 )),
	   ((TColor)( 128 )),
	   ((TColor)( 32768 )),
	   ((TColor)( 8421376 )),
	   ((TColor)( 32896 )),
	   ((TColor)( 8388736 ))};
public const String WgTag = "Wg";
/// <summary>
/// The tag on which DrawHText in SCHint starts a new line.
/// </summary>
public const String sBreak = "<br>";
public const byte MaxSeries = 6;
public const byte MaxPoint = 12;
/// <summary>
/// Equals MaxSeries times MaxPoint, 6 x 12.
/// </summary>
public const byte MaxData = 72;
public static readonly float MaxDataValue = 3.4E+38F;
public static readonly float MinDataValue = 1.4E-45F;
/// <summary>
/// Low byte is red, next green, third blue, and higher bits are ignored; 0x0080FF gives Red 255,
/// Green 128, Blue 0.
/// </summary>
internal static TRGBTriple2 IntegerToRGB2([System.Runtime.InteropServices.In] int i)
{
TRGBTriple2 result;
	result.Red = i&255;
	result.Green = (((int)(((int)((uint)i & 65280)) >> 8)) & 255);
	result.Blue = (((int)(((int)((uint)i & 16711680)) >> 16)) & 255);
	return result;
}

/// <summary>
/// Inverse of IntegerToRGB2; each field must be within 0 to 255 or it spills into the next byte.
/// </summary>
internal static int RGB2ToInteger([System.Runtime.InteropServices.In] TRGBTriple2 rgb)
{
	return (rgb.Blue << 16) + (rgb.Green << 8) + rgb.Red;
}

/// <summary>
/// Inclusive at both ends; when Min &gt; Max, no value is in range.
/// </summary>
public static bool InRange(int Min, int Max, int AValue)
{
bool result;
	if ((AValue<Min) || (AValue>Max)) result = false;
	else
	  result = true;
	return result;
}

public static void ClearSArea(ref TSArea ASArea)
{
	ASArea.Series = 0;
	ASArea.Point = 0;
	ASArea.Legend = 0;
	ASArea.R = Types.Unit.Rect(0, 0, 0, 0);
}

/// <summary>
/// Series, point and legend decide equality; the rectangle R is not compared, though CopySArea
/// copies it.
/// </summary>
public static bool CompareSArea(TSArea sa1, TSArea sa2)
{
bool result;
	if ((sa1.Series != sa2.Series) || (sa1.Point != sa2.Point) || (sa1.Legend != sa2.Legend))
	  result = false;
	else
	  result = true;
	return result;
}

public static void CopySArea(ref TSArea sa1, TSArea sa2)
{
	sa1.Series = sa2.Series;
	sa1.Point = sa2.Point;
	sa1.Legend = sa2.Legend;
	sa1.R = sa2.R;
}

/// <summary>
/// Draws s in a copy of the canvas font rotated by d, given in tenths of a degree as LOGFONT
/// escapement uses. The second SelectObject puts the canvas font back and returns the temporary
/// font, which must be deselected before DeleteObject frees it.
/// </summary>
public static void TextOutAngle(TCanvas c, int X, int Y, ushort d, String s)
{
uint lf;
tagLOGFONT LogFont;
	Windows.Unit.GetObject(c.Font.Handle, System.Runtime.InteropServices.Marshal.SizeOf(typeof(tagLOGFONT)), out LogFont);
	LogFont.lfEscapement = d;
	LogFont.lfOrientation = d;
	lf = Windows.Unit.CreateFontIndirect(ref LogFont);
	lf = Windows.Unit.SelectObject(c.Handle, lf);
	Windows.Unit.ExtTextOut(c.Handle, X, Y, 0, IntPtr.Zero, s, s?.Length ?? 0, null);
	lf = Windows.Unit.SelectObject(c.Handle, lf);
	Windows.Unit.DeleteObject(lf);
}

/// <summary>
/// Takes 32 off each channel, floored at 0.
/// </summary>
public static TColor GetShadowColor(TColor AColor)
{
TColor result;
	result = GetPalerColor(AColor, -32);
	return result;
}

internal static int Min(int p1, int p2)
{
	if (p1<p2) return p1;
	else return p2;
}

internal static int Max(int p1, int p2)
{
	if (p1>p2) return p1;
	else return p2;
}

/// <summary>
/// ColorToRGB first turns system colours into plain RGB, then Index is added to each channel,
/// clamped at 0 for negative Index and at 255 otherwise. For example, R 255, G 128, B 0 gives 223,
/// 96, 0 with -32 and 255, 168, 40 with 40.
/// </summary>
public static TColor GetPalerColor(TColor AColor, int Index)
{
TColor result;
int R;
int G;
int B;
int add;
	add = Index;
	int rgbt = ( Graphics.Unit.ColorToRGB(AColor) );
	R = (rgbt & 255)+add;
	G = (((int)((uint)rgbt & 65280)) >> 8)+add;
	B = (((int)((uint)rgbt & 16711680)) >> 16)+add;
	if (Index<0) 
	{
	  R = Max(R, 0);
	  G = Max(G, 0);
	  B = Max(B, 0);
	}
	else 
	{
	  R = Min(R, 255);
	  G = Min(G, 255);
	  B = Min(B, 255);
	}
        result = (TColor)(R|G << 8|B << 16);
	return result;
}

/// <summary>
/// Frame true draws only the pen outline, closed through the fifth point, while false fills a
/// polygon in fColor.
/// </summary>
public static void Bar(TCanvas c, int x1, int y1, int x2, int y2, TColor fColor, bool Frame)
{
TColor lColor;
TPoint[] Points = new TPoint[5];
        lColor = c.Brush.Color;
	c.Brush.Color = fColor;
	Points[0] = Types.Unit.Point(x1, y1);
	Points[1] = Types.Unit.Point(x2, y1);
	Points[2] = Types.Unit.Point(x2, y2);
	Points[3] = Types.Unit.Point(x1, y2);
	Points[4] = Types.Unit.Point(x1, y1);
	if (Frame)c.Polyline(Points); else c.Polygon(Points);
	c.Brush.Color = lColor;
}

/// <summary>
/// Draws the front face, then optionally a top face and a right face in bColor, both offset d right
/// and d up. The top face reuses Points[0] and Points[1] from the front, and the right face keeps
/// Points[1] = (x2, y1), so the order of assignments matters.
/// </summary>
public static void Bar3D(TCanvas c, int x1, int y1, int x2, int y2, int d, TColor fColor, TColor bColor, bool Top, bool Right)
{
TColor lColor;
TPoint[] Points = new TPoint[4];
        lColor = c.Brush.Color;
	c.Brush.Color = fColor;
	Points[0] = Types.Unit.Point(x1, y1);
	Points[1] = Types.Unit.Point(x2, y1);
	Points[2] = Types.Unit.Point(x2, y2);
	Points[3] = Types.Unit.Point(x1, y2);
	c.Polygon(Points);
	if (Top) 
	{
	  Points[2] = Types.Unit.Point(x2+d, y1-d);
	  Points[3] = Types.Unit.Point(x1+d, y1-d);
	  c.Polygon(Points);
	}
	if (Right) 
	{
	  Points[0] = Types.Unit.Point(x2, y2);
	  Points[2] = Types.Unit.Point(x2+d, y1-d);
	  Points[3] = Types.Unit.Point(x2+d, y2-d);
	  c.Brush.Color = bColor;
	  c.Polygon(Points);
	}
	c.Brush.Color = lColor;
}

/// <summary>
/// Leaves the pen position at (x2, y2).
/// </summary>
public static void Line2D(TCanvas c, int x1, int y1, int x2, int y2)
{
	c.MoveTo(x1, y1);
	c.LineTo(x2, y2);
}

/// <summary>
/// Change of base, so Log(8, 2) = 3. A zero or negative AValue, a base of 1, or any input giving an
/// infinite or undefined result raises OverflowException. A finite double that overflows when
/// narrowed to float raises it as well.
/// </summary>
public static float Log(float AValue, float Base)
{
float result;
double x;
	x = System.Math.Log(AValue) / System.Math.Log(Base);
	if (double.IsInfinity(x) || double.IsNaN(x)) throw new OverflowException();
	result = (float) x;
	if (float.IsInfinity(result) || float.IsNaN(result)) throw new OverflowException();
	return result;
}

/// <summary>
/// Keeps at most two decimals and drops trailing zeros: 12.5 gives "12.5%", 33.333 gives "33.33%",
/// and 50 with Parenthesis gives "(50%)".
/// </summary>
public static String PercentLabelF(float AValue, bool Parenthesis)
{
String result;
	result = SysUtils.Unit.FormatFloat("0.##", AValue)+"%";
	if (Parenthesis)
	{
	  result = "("+result+")";
	}
	return result;
}
	}
}
