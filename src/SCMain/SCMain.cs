/*
 * Declares plain data types with no methods: a caption position with its label, an area tagged
 * with series, point and legend numbers, a record of per-series value arrays, colour and kind, and
 * integer and float RGB triples.
 */
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Classes;
using Borland.Vcl.SysUtils;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Types;
using Borland.Vcl.Windows;

namespace SCMain {
  /// <summary>
  /// Auto layout lets the runtime reorder fields, so these structs cannot be marshalled to
  /// unmanaged code.
  /// </summary>
  [StructLayout(LayoutKind.Auto)]
  public struct TCaption {
    public int CaptionX;
    public int CaptionY;
    public string cpLabel;
  } // TCaption

  [StructLayout(LayoutKind.Auto)]
  public struct TSArea {
    public int Series;
    public int Point;
    public int Legend;
    public TRect R;
  }
  public partial class TSeriesData {
    public int        sdNData     ;
    public float[][]  sdValue     ;
    public int[][]    sdDraw      ;
    public float[]    sdPercent   ;
    public int        sdKind      ;
    public string     sdLabel     ;
    public TColor     sdColor     ;
    public int        sdNAData    ;
    public int[]      sdAData     ;
  }

	[StructLayout(LayoutKind.Auto)]
	public struct TRGBTriple2 {
		public int Red;
		public int Green;
		public int Blue;
	}
  /// <summary>
  /// Floating-point channels keep fractional values that the integer fields of TRGBTriple2 would
  /// drop.
  /// </summary>
  [StructLayout(LayoutKind.Auto)]
  public struct RgbAccumulator {
    public float Red;
    public float Green;
    public float Blue;
  }
}
