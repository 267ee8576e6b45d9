// A stand-in for Borland's VCL for .NET (Borland.Vcl.Types): only what src/ calls.
using System.Runtime.InteropServices;

namespace Borland.Vcl.Types
{
	[StructLayout(LayoutKind.Sequential)]
	public struct TPoint
	{
		public int X;
		public int Y;
		public TPoint(int AX, int AY) { X = AX; Y = AY; }
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct TRect
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
		public TRect(int ALeft, int ATop, int ARight, int ABottom) { Left = ALeft; Top = ATop; Right = ARight; Bottom = ABottom; }
	}

	public class Unit
	{
		public static TPoint Point(int AX, int AY) { return new TPoint(AX, AY); }
		public static TRect Rect(int ALeft, int ATop, int ARight, int ABottom) { return new TRect(ALeft, ATop, ARight, ABottom); }
		public static bool OffsetRect(ref TRect R, int DX, int DY)
		{
			R.Left += DX; R.Right += DX; R.Top += DY; R.Bottom += DY;
			return true;
		}
		/// <summary>True when P lies in R; the right and bottom edges are outside.</summary>
		public static bool PtInRect(TRect R, TPoint P)
		{
			return P.X >= R.Left && P.X < R.Right && P.Y >= R.Top && P.Y < R.Bottom;
		}
	}
}
