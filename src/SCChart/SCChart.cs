/*
 * Declares the value types and enumerations shared by the chart code. Four internal structs group
 * drawing or axis-scaling values, such as a canvas, coordinates, colors, chart kind and scale
 * factors. Public enums name chart kinds, chart and hint options, direction and Y axis. Each flags
 * enum pairs with an ordinal enum, so a whole set fits in one byte.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Menus;
using Borland.Vcl.Messages;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Types;
using Borland.Vcl.Windows;
using SCHint;
using SCMain;

namespace SCChart
{
	/// <summary>
	/// Auto layout lets the runtime reorder these fields, so the struct has no fixed native layout.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct SeriesDrawInfo
	{
		public int SeriesTotal;
		public int BarTop;
		public int BarBottom;
		public TColor sColor;
		public TColor hColor;
		public TCanvas Canvas;
		public int Y2;
		public TChartKind lKind;
		public TMarkerStyle MStyle;
		public int MSize;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct ThreeDBarInfo
	{
		public bool C3D;
		public TCanvas Canvas;
		public TPoint StartPoint;
		public int Top;
		public int DeltaY;
		public TPoint EndPoint;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct ColumnDrawInfo
	{
		public TChartKind Kind;
		public TCanvas Canvas;
		public int BaseY;
		public int TopY;
		public int bWidth;
		public TColor hColor;
		public TCMode Mode;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct AxisScaleInfo
	{
		public float Delta;
		public bool bLog;
		public float dLog;
		public float Min;
		public float Scale;
		public bool bPercent;
	}

	public enum TChartKind : byte
	{
		ckLine,
		ckStair,
		ckArea,
		ckBar,
		ckHL,
		ckHLC,
		ckHLOC,
		ckCStick,
		ckCBar,
		ckSArea,
		ckSBar,
		ckCSBar,
		ckS100Area,
		ckS100Bar,
		ckCS100Bar
	}

	public enum TCOption : byte
	{
		coRotateXLabel,
		coStaggerXLabel,
		coHideWall,
		coBarShade
	}

	/// <summary>
	/// Each bit is 1 &lt;&lt; ordinal of the matching TCOption member: coHideWall is ordinal 2, so
	/// its bit is 4, and a set holding coRotateXLabel and coBarShade is 1 | 8 = 9.
	/// </summary>
	[Serializable]
	[FlagsAttribute]
	[TSetElementTypeAttribute(typeof(TCOption))]
	public enum TCOptions : byte
	{
		coRotateXLabel = 1,
		coStaggerXLabel = 2,
		coHideWall = 4,
		coBarShade = 8
	}

	public enum TDDirection : byte
	{
		dUp,
		dDown
	}

	public enum THintOption : byte
	{
		hoSeries,
		hoPoint,
		hoValue,
		hoOpenClose,
		hoPercent,
		hoStackedValue,
		hoStackedPercent,
		hoFocus
	}

	/// <summary>
	/// Same mapping for THintOption; its eight members fill all eight bits, hoFocus at ordinal 7
	/// giving 128.
	/// </summary>
	[Serializable]
	[FlagsAttribute]
	[TSetElementTypeAttribute(typeof(THintOption))]
	public enum THintOptions : byte
	{
		hoSeries = 1,
		hoPoint = 2,
		hoValue = 4,
		hoOpenClose = 8,
		hoPercent = 16,
		hoStackedValue = 32,
		hoStackedPercent = 64,
		hoFocus = 128
	}

	public enum TYAxis : byte
	{
		yaLeft,
		yaRight
	}
}
