/*
 * A chart control built on TSCMain. Series data lives in the base class and is reached through the
 * sd* methods. Each series has value slots, matching draw slots that hold screen Y, percentages
 * for the 100 % kinds, and six attribute slots. CalcPlotArea lays the chart out: it forms groups
 * and rows, sets the axis ranges, the plot rectangle, the zero line and the X positions.
 * CalcChartData then turns values into draw slots, and DoDrawChart paints the rows from back to
 * front. Hit tests in CalcSArea draw each shape in black on a mask and check the mouse pixel with
 * FMB_IsBlack; DefaultHint and DrawFocus then work from the TSArea that was found. CalcXPos caches
 * the X positions of one row at a time in FXPos, so callers that move to another row restore row 1
 * afterwards.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;
using Borland.Vcl.Controls;
using Borland.Vcl.Menus;
using Borland.Vcl.Types;

namespace SCChart
{
	public partial class TSCChart : SCMain.TSCMain
	{
		/// <summary>
		/// Republishes the inherited canvas but keeps it out of the designer.
		/// </summary>
		[Browsable(false)]
		public TCanvas Canvas
		{
			get
			{
				return base.Canvas;
			}
		}
		  
		/// <summary>
		/// Reading returns the stored kind. Writing goes through SetKind, which reallocates the
		/// series only when the kind actually changes.
		/// </summary>
		[IndexerName("Kind")]
		[Browsable(false)]
		public TChartKind this[int ASeries]
		{
			get
			{
				return GetKind(ASeries);
			}
			set
			{
				SetKind(ASeries, value);
			}
		}
		 
		/// <summary>
		/// Caption records for the X axis and the two Y axes. CalcPlotArea fixes one coordinate of
		/// each: CaptionX for the Y captions and CaptionY for the X caption. DrawBackground
		/// computes the other coordinate when it draws.
		/// </summary>
		internal SCMain.TCaption FY1Caption;
		internal SCMain.TCaption FY2Caption;
		internal SCMain.TCaption FXCaption;
		/// <summary>
		/// Axis flag sets. aoVisible gates everything else. aoLabel also reserves label room in
		/// CalcPlotArea. aoLine, aoTick and aoGrid only change what DrawBackground draws.
		/// </summary>
		internal SCMisc.TAxisOptions FY1Axis;
		internal SCMisc.TAxisOptions FY2Axis;
		internal SCMisc.TAxisOptions FXAxis;
		internal TCOptions FOptions;
		internal TColor FXGridColor;
		internal TColor FY1GridColor;
		internal TColor FY2GridColor;
		internal TColor FWallColor;
		/// <summary>
		/// Format strings used by ValueLabelF for axis labels and hint values on each side; when
		/// empty or null, FloatToStr is used instead.
		/// </summary>
		internal string valueFormatLeft;
		internal string valueFormatRight;
		/// <summary>
		/// Log bases of the left axis (index 0) and the right axis (index 1); 0 means a linear
		/// axis. On a log axis the FMin, FMax and FDiv fields hold exponents, not values.
		/// </summary>
		internal float[] FYLog;
		internal THintOptions FHintOptions;
		/// <summary>
		/// The number of rows, which are the depth layers in 3D. FRow holds the first series of
		/// each row.
		/// </summary>
		internal int FNRow;
		/// <summary>
		/// The total 3D depth in pixels; it is 0 in 2D.
		/// </summary>
		internal int FDepth;
		/// <summary>
		/// The depth of the shapes in one row: the row's share of FDepth less a third.
		/// </summary>
		internal int FBDepth;
		/// <summary>
		/// The screen Y where bars and the lowest area stand. CalcPlotArea keeps it between the top
		/// and bottom of the plot.
		/// </summary>
		internal int zeroLineY;
		/// <summary>
		/// Valid range is 1 to 100, enforced by SetPercent3D; the constructor sets 25.
		/// </summary>
		internal int FPercent3D;
		/// <summary>
		/// The distance in pixels between neighbouring visible points, or the whole usable width
		/// when only one point is visible. It is set by CalcXPos.
		/// </summary>
		internal int FBWidth;
		/// <summary>
		/// The first series number of each row (FRow) and of each group (FGroup), stored 0-based.
		/// Both are rebuilt with NSeries entries on every layout, and only the first FNRow or
		/// FNGroup entries are meaningful.
		/// </summary>
		internal int[] FRow;
		internal int[] FGroup;
		/// <summary>
		/// Screen X of each point, indexed by point number 1 to NPoint; slot 0 is never written.
		/// Only the visible points are filled, shifted by the current row's 3D offset.
		/// </summary>
		internal int[] FXPos;
		internal int[] FRDepth;
		/// <summary>
		/// The row that FXPos was last computed for. Setting it to 0 forces CalcXPos to recompute.
		/// </summary>
		internal int FCRow;
		internal int FNGroup;
		/// <summary>
		/// Left axis range, step and span (FScale1 = FMax1 - FMin1, in axis units, not pixels); the
		/// fields ending in 2 hold the same for the right axis.
		/// </summary>
		internal float FMin1;
		internal float FMax1;
		internal float FDiv1;
		internal float FScale1;
		internal float FMin2;
		internal float FMax2;
		internal float FDiv2;
		internal float FScale2;
		/// <summary>
		/// Set by CalcMinMax: true when at least one group is on that axis. Labels, captions and
		/// axis lines are only laid out for an axis that is used.
		/// </summary>
		internal bool showY1;
		internal bool showY2;
		internal bool F1PointHBar;
		/// <summary>
		/// The plot rectangle after CalcPlotArea has removed the room for captions, labels and 3D
		/// depth.
		/// </summary>
		internal TRect FRPlot;
		/// <summary>
		/// Height of FRPlot in pixels; values map onto it through FPlotHeight / FScale.
		/// </summary>
		internal int FPlotHeight;
		/// <summary>
		/// The visible window of points. The setters keep FRightVP = FLeftVP + FNVP - 1 and
		/// FRightVP &lt;= NPoint.
		/// </summary>
		internal int FNVP;
		internal int FLeftVP;
		internal int FRightVP;
		/// <summary>
		/// Start ranges for each Y axis. When Enabled, CalcMinMax starts from their Min and Max and
		/// the data can only widen the range.
		/// </summary>
		internal SCMisc.TYInitValue FInit1;
		internal SCMisc.TYInitValue FInit2;
		/// <summary>
		/// The kind is stored as an int through sdGetKind and read back through its low byte.
		/// </summary>
		internal TChartKind GetKind(int ASeries)
		{
			return (TChartKind) (/*unchecked*/(byte) (sdGetKind((int) ASeries)));
		}
		/// <summary>
		/// The kind decides how many value rows a series holds and whether it keeps percentages,
		/// so both are reallocated before the kind is written.
		/// </summary>
		internal void SetKind(int ASeries, TChartKind Value)
		{
			if (GetKind(ASeries) != Value)
			{
				// NData, indexed by kind, gives the number of value slots. Six attribute slots are
				// kept, and a percentage store is allocated for kinds from ckS100Area up. These
				// comparisons rely on the enum order: kinds from ckSArea up are stacked, and kinds
				// from ckS100Area up read percentages.
				sdReAllocData(ASeries, Unit.NData[(byte) Value], 6, (bool) true, Value >= TChartKind.ckS100Area);
				sdSetKind(ASeries, (int) Value);
				CUpdate(SCMain.TCStatus.csCalcAll);
			}
		}
		/// <summary>
		/// Index 0 is the X axis, 1 the left axis and 2 the right axis. Any other index changes
		/// nothing but still triggers a full recalculation.
		/// </summary>
		internal void SetAxis(int Index, SCMisc.TAxisOptions Value)
		{
			switch (Index)
			{
				case 0: 
					FXAxis = (SCMisc.TAxisOptions) Value; 
					 
					break;
				case 1: 
					FY1Axis = (SCMisc.TAxisOptions) Value; 
					 
					break;
				case 2: 
					FY2Axis = (SCMisc.TAxisOptions) Value; 
					break;
			}
			
			CUpdate(SCMain.TCStatus.csCalcAll);
		}
		/// <summary>
		/// Rotated and staggered X labels exclude each other: the flag that was already on gives
		/// way to the one newly asked for. Example: with FOptions = coRotateXLabel and Value =
		/// coRotateXLabel | coStaggerXLabel, only coStaggerXLabel is stored. If both are set at
		/// once from neither, both are kept, and rotation wins in CalcPlotArea and DrawBackground.
		/// </summary>
		internal void SetOptions(TCOptions Value)
		{
			if (Value != FOptions)
			{
				if ((FOptions & TCOptions.coRotateXLabel) != 0 && (Value & TCOptions.coStaggerXLabel) != 0)
					 Value = (TCOptions) (/*unchecked*/(byte) ((Value) & ~(
							  TCOptions.coRotateXLabel)));
				else
					 if ((FOptions & TCOptions.coStaggerXLabel) != 0 && (Value & TCOptions.coRotateXLabel) != 0)
					Value = (TCOptions) (/*unchecked*/(byte) ((Value) & ~(
							  TCOptions.coStaggerXLabel)));
				FOptions = (TCOptions) Value; 
				CUpdate(SCMain.TCStatus.csCalcAll);
			}
		}
		/// <summary>
		/// Index 0 is the wall, 1 the X grid, 2 the left grid and 3 the right grid. Colours do not
		/// change the layout, so a redraw is enough.
		/// </summary>
		internal void SetColor(int Index, TColor Value)
		{
			switch (Index)
			{
				case 0: 
					FWallColor = Value; 
					 
					break;
				case 1: 
					FXGridColor = Value; 
					 
					break;
				case 2: 
					FY1GridColor = Value; 
					 
					break;
				case 3: 
					FY2GridColor = Value; 
					break;
			}
			
			CUpdate(SCMain.TCStatus.csRedraw);
		}
		/// <summary>
		/// Indexes 3 and 4 are the value formats rather than captions. They still need csCalcAll,
		/// because label widths change the plot rectangle.
		/// </summary>
		internal void SetCaption(int Index, string Value)
		{
			switch (Index)
			{
				case 0: 
					FXCaption.cpLabel = Value; 
					 
					break;
				case 1: 
					FY1Caption.cpLabel = Value; 
					 
					break;
				case 2: 
					FY2Caption.cpLabel = Value; 
					 
					break;
				case 3: 
					valueFormatLeft = Value; 
					 
					break;
				case 4: 
					valueFormatRight = Value; 
					break;
			}
			
			CUpdate(SCMain.TCStatus.csCalcAll);
		}
		/// <summary>
		/// Only the three captions are readable here. Any other index, including the format
		/// indexes, returns null.
		/// </summary>
		internal string GetCaption(int Index)
		{
			string result = default(string);
			switch (Index)
			{
				case 0: 
					result = FXCaption.cpLabel; 
					 
					break;
				case 1: 
					result = FY1Caption.cpLabel; 
					 
					break;
				case 2: 
					result = FY2Caption.cpLabel; 
					break;
			}
			return result;
		}
		/// <summary>
		/// Attribute slots per series are: 1 Y axis, 2 bar style, 3 marker style, 4 marker size, 5
		/// pen width, 6 pen style. Changing the axis moves the series between axis ranges, so a
		/// full recalculation is needed.
		/// </summary>
		internal void SetYAxis(int ASeries, TYAxis Value)
		{
			sdSetAData(ASeries, 1, (int) (int) Value);
			CUpdate(SCMain.TCStatus.csCalcAll);
		}
		internal TYAxis GetYAxis(int ASeries)
		{
			return (TYAxis) (/*unchecked*/(byte) (sdGetAData(ASeries, 1)));
		}
		/// <summary>
		/// Accepts 0 (a linear axis) or a base whose absolute value is above 1, and stores it as
		/// absolute. For example, -10 is stored as 10. Values 0.5 and 1 are ignored without any
		/// update.
		/// </summary>
		internal void SetYLog(int Index, float Value)
		{
			float c = (float) Math.Abs(Value);
			if (c == 0 || c > 1)
			{
				switch (Index)
				{
					case 0: 
						FYLog[0] = (float) Math.Abs(Value); 
						 
						break;
					case 1: 
						FYLog[1] = (float) Math.Abs(Value); 
						break;
				}
				
				CUpdate(SCMain.TCStatus.csCalcAll);
			}
		}
		/// <summary>
		/// Any index other than 0 or 1 returns 0.
		/// </summary>
		internal float GetYLog(int Index)
		{
			float result = default(float);
			switch (Index)
			{
				case 0: 
					result = FYLog[0]; 
					 
					break;
				case 1: 
					result = FYLog[1]; 
					break;
			}
			return result;
		}
		/// <summary>
		/// Attached as the OnChange handler of both init-value objects, so editing their Min, Max
		/// or Enabled relays out the chart.
		/// </summary>
		internal void YInitValueChanged(object Sender)
		{
			CUpdate(SCMain.TCStatus.csCalcAll);
		}
		/// <summary>
		/// Markers do not affect the layout, so only a redraw is requested. The same holds for
		/// marker size, pen width and pen style below.
		/// </summary>
		internal void SetMarkerStyle(int ASeries, SCMain.TMarkerStyle Value)
		{
			sdSetAData(ASeries, 3, (int) (int) Value);
			CUpdate(SCMain.TCStatus.csRedraw);
		}
		internal SCMain.TMarkerStyle GetMarkerStyle(int ASeries)
		{
			return (SCMain.TMarkerStyle) (/*unchecked*/(byte) (sdGetAData(ASeries, 3)));
		}
		internal void SetMarkerSize(int ASeries, int Value)
		{
			sdSetAData(ASeries, 4, Value);
			CUpdate(SCMain.TCStatus.csRedraw);
		}
		internal int GetMarkerSize(int ASeries)
		{
			return sdGetAData(ASeries, 4);
		}
		internal void SetPenWidth(int ASeries, int Value)
		{
			sdSetAData(ASeries, 5, Value);
			CUpdate(SCMain.TCStatus.csRedraw);
		}
		internal int GetPenWidth(int ASeries)
		{
			return sdGetAData(ASeries, 5);
		}
		internal void SetPenStyle(int ASeries, TPenStyle Value)
		{
			sdSetAData(ASeries, 6, (int) Value);
			CUpdate(SCMain.TCStatus.csRedraw);
		}
		internal TPenStyle GetPenStyle(int ASeries)
		{
			return (TPenStyle) (/*unchecked*/(byte) (sdGetAData(ASeries, 6)));
		}
		internal void SetBarStyle(int ASeries, SCMain.TBarStyle Value)
		{
			sdSetAData(ASeries, 2, (int) (int) Value);
			CUpdate(SCMain.TCStatus.csCalcAll);
		}
		/// <summary>
		/// Stored values outside 0 to 3 fall back to bsBar.
		/// </summary>
		internal SCMain.TBarStyle GetBarStyle(int ASeries)
		{
			int d = 0;
			SCMain.TBarStyle result = SCMain.TBarStyle.bsBar;
			d = sdGetAData(ASeries, 2);
			if (SCMain.Unit.InRange(0, 3, (int) d))
				result = (SCMain.TBarStyle) (/*unchecked*/(byte) (int) d);
			return result;
		}
		/// <summary>
		/// Values outside 1 to 100 are ignored without any update.
		/// </summary>
		internal void SetPercent3D(int Value)
		{
			if (SCMain.Unit.InRange(1, 100, (int) Value))
			{
				FPercent3D = Value; 
				CUpdate(SCMain.TCStatus.csCalcAll);
			}
		}
		/// <summary>
		/// Accepts 1 to NPoint and keeps the window inside the data. Example: NPoint 10, FLeftVP 8,
		/// new count 5 gives d = 6, so FLeftVP becomes 6 and FRightVP 10.
		/// </summary>
		internal void SetNVP(int Value)
		{
			if (SCMain.Unit.InRange(1, (int) NPoint, (int) Value) && FNVP != Value)
			{
				FNVP = (int) Value; 
				int d = NPoint - FNVP + 1;
				if (FLeftVP > d)
					FLeftVP = d; 
				FRightVP = FLeftVP + FNVP - 1; 
				CUpdate(SCMain.TCStatus.csCalcAll);
			}
		}
		/// <summary>
		/// Values above NPoint - FNVP + 1 are clamped. Example: NPoint 10, FNVP 4, Value 9 gives
		/// FLeftVP 7 and FRightVP 10. FXPos only covers visible points, so it is rebuilt for row 1.
		/// The axis ranges span all points, so a redraw is enough.
		/// </summary>
		internal void SetLeftVP(int Value)
		{
			if (Value > 0 && FLeftVP != Value)
			{
				int c = NPoint - FNVP + 1;
				if (Value > c)
					FLeftVP = c; 
				else
					 
					FLeftVP = (int) Value; 
				FRightVP = FLeftVP + FNVP - 1; 
				FCRow = 0; 
				CalcXPos(1); 
				CUpdate(SCMain.TCStatus.csRedraw);
			}
		}
		/// <summary>
		/// Slots 1 and 2 hold high and low. HLC keeps close in slot 3; the other price kinds keep
		/// open in slot 3 and close in slot 4.
		/// </summary>
		internal void SetDataHLOC(int ASeries, int APoint, THLOC Value)
		{
			sdSetValue(ASeries, APoint, 1, Value.High);
			sdSetValue(ASeries, APoint, 2, Value.Low);
			if (GetKind(ASeries) == TChartKind.ckHLC)
				sdSetValue(ASeries, APoint, 3, Value.Close);
			else
			{
				sdSetValue(ASeries, APoint, 3, Value.Open);
				sdSetValue(ASeries, APoint, 4, Value.Close);
			}
			CUpdate(SCMain.TCStatus.csCalcAll);
		}
		/// <summary>
		/// For HLC, Open stays at its default of 0. Every other kind reads slot 3 as open and slot
		/// 4 as close.
		/// </summary>
		internal THLOC GetDataHLOC(int ASeries, int APoint)
		{
			THLOC Result = default(THLOC);
			Result.High = sdGetValue(ASeries, APoint, 1);
			Result.Low = sdGetValue(ASeries, APoint, 2);
			if (GetKind(ASeries) == TChartKind.ckHLC)
				Result.Close = sdGetValue(ASeries, APoint, 3);
			else
			{
				Result.Open = sdGetValue(ASeries, APoint, 3);
				Result.Close = sdGetValue(ASeries, APoint, 4);
			}
			return Result;
		}
		/// <summary>
		/// The get_/set_ pairs that follow give indexed, property-style names to the per-series
		/// accessors. Each one forwards to the matching Get or Set method, so the update rules are
		/// those of that method.
		/// </summary>
		[SpecialName]
	   public THLOC get_DataHLOC(int ASeries, int APoint)
		{
			return GetDataHLOC(ASeries,APoint);
		}
		[SpecialName]
		public void set_DataHLOC(int ASeries, int APoint, THLOC Value)
		{
			SetDataHLOC(ASeries, APoint, Value);
		}
		[SpecialName]
		public TYAxis get_YAxis(int ASeries)
		{
			return GetYAxis(ASeries);
		}
		[SpecialName]
		public void set_YAxis(int ASeries, TYAxis Value)
		{
			SetYAxis(ASeries, Value);
		}
		[SpecialName]
		public SCMain.TMarkerStyle get_MarkerStyle(int ASeries)
		{
			return GetMarkerStyle(ASeries);
		}
		[SpecialName]
		public void set_MarkerStyle(int ASeries, SCMain.TMarkerStyle Value)
		{
			SetMarkerStyle(ASeries, Value);
		}
		[SpecialName]
		public int get_MarkerSize(int ASeries)
		{
			return GetMarkerSize(ASeries);
		}
		[SpecialName]
		public void set_MarkerSize(int ASeries, int Value)
		{
			SetMarkerSize(ASeries, Value);
		}
		[SpecialName]
		public int get_PenWidth(int ASeries)
		{
			return GetPenWidth(ASeries);
		}
		[SpecialName]
		public void set_PenWidth(int ASeries, int Value)
		{
			SetPenWidth(ASeries, Value);
		}
		[SpecialName]
		public TPenStyle get_PenStyle(int ASeries)
		{
			return GetPenStyle(ASeries);
		}
		[SpecialName]
		public void set_PenStyle(int ASeries, TPenStyle Value)
		{
			SetPenStyle(ASeries, Value);
		}
		[SpecialName]
		public SCMain.TBarStyle get_BarStyle(int ASeries)
		{
			return GetBarStyle(ASeries);
		}
		[SpecialName]
		public void set_BarStyle(int ASeries, SCMain.TBarStyle Value)
		{
			SetBarStyle(ASeries, Value);
		}
		/// <summary>
		/// These hide the base accessors with identical ones that forward unchanged.
		/// </summary>
		[SpecialName]
	   new public string get_PointLabels(int APoint)
		{
			return base.get_PointLabels(APoint);
		}
		[SpecialName]
		new public void set_PointLabels(int APoint, string Value)
		{
			base.set_PointLabels(APoint, Value);
		}
		[SpecialName]
		new public TColor get_ColorValues(int ASeries)
		{
			return base.get_ColorValues(ASeries);
		}
		[SpecialName]
		new public void set_ColorValues(int ASeries, TColor AColor)
		{
			base.set_ColorValues(ASeries, AColor);
		}
		[SpecialName]
		new public float get_DataValues(int ASeries, int APoint)
		{
			return base.get_DataValues(ASeries, APoint);
		}
		[SpecialName]
		new public void set_DataValues(int ASeries, int APoint, float Value)
		{
			base.set_DataValues(ASeries, APoint, Value);
		}
		/// <summary>
		/// The base properties are re-declared with Browsable(true) so the designer shows them. Get
		/// and set go straight to the base.
		/// </summary>
		[Browsable(true)]
		new public int NSeries
		  {
			 
			get
			{
				return base.NSeries;
			}
			 
			set
			{
				base.NSeries = value;
			}
		}
		[Browsable(true)]
		new public int NPoint
		  {
			 
			get
			{
				return base.NPoint;
			}
			 
			set
			{
				base.NPoint = value;
			}
		}
		[Browsable(true)]
		new public int BorderWidth
		  {
			 
			get
			{
				return base.BorderWidth;
			}
			 
			set
			{
				base.BorderWidth = value;
			}
		}
		[Browsable(true)]
		new public string TopCaption
		  {
			 
			get
			{
				return base.TopCaption;
			}
			 
			set
			{
				base.TopCaption = value;
			}
		}
		[Browsable(true)]
		new public string BottomCaption
		  {
			 
			get
			{
				return base.BottomCaption;
			}
			 
			set
			{
				base.BottomCaption = value;
			}
		}
		[Browsable(true)]
		new public TColor ForeColor
		  {
			 
			get
			{
				return base.ForeColor;
			}
			 
			set
			{
				base.ForeColor = value;
			}
		}
		[Browsable(true)]
		new public TColor BackColor
		  {
			 
			get
			{
				return base.BackColor;
			}
			 
			set
			{
				base.BackColor = value;
			}
		}
		[Browsable(true)]
		new public SCMain.TLegend Legend
		  {
			 
			get
			{
				return base.Legend;
			}
			 
			set
			{
				base.Legend = value;
			}
		}
		[Browsable(true)]
		new public SCMain.TAntiAlias AntiAlias
		  {
			 
			get
			{
				return base.AntiAlias;
			}
			 
			set
			{
				base.AntiAlias = value;
			}
		}
		[Browsable(true)]
		[DefaultValue((short)(-1))]
		new public bool Chart3D
		  {
			 
			get
			{
				return base.Chart3D;
			}
			 
			set
			{
				base.Chart3D = value;
			}
		}
		/// <summary>
		/// The three caption properties share the SetCaption and GetCaption index scheme: 0 for X,
		/// 1 for left, 2 for right.
		/// </summary>
		[Browsable(true)]
		public string XCaption
		  {
			 
			get
			{
				return GetCaption(0);
			}
			 
			set
			{
				SetCaption(0, value);
			}
		}
		[Browsable(true)]
		public string YLeftCaption
		  {
			 
			get
			{
				return GetCaption(1);
			}
			 
			set
			{
				SetCaption(1, value);
			}
		}
		[Browsable(true)]
		public string YRightCaption
		  {
			 
			get
			{
				return GetCaption(2);
			}
			 
			set
			{
				SetCaption(2, value);
			}
		}
		/// <summary>
		/// The getter reads the field directly. The setter goes through SetCaption(3) so the plot
		/// is laid out again for the new label widths.
		/// </summary>
		[Browsable(true)]
		public string ValueFormatLeft
		  {
			 
			get
			{
				return valueFormatLeft;
			}
			 
			set
			{
				SetCaption(3, value);
			}
		}
		[Browsable(true)]
		public string ValueFormatRight
		  {
			 
			get
			{
				return valueFormatRight;
			}
			 
			set
			{
				SetCaption(4, value);
			}
		}
		[Browsable(true)]
		public SCMisc.TAxisOptions XAxis
		  {
			 
			get
			{
				return FXAxis;
			}
			 
			set
			{
				SetAxis(0, value);
			}
		}
		[Browsable(true)]
		public SCMisc.TAxisOptions YLeftAxis
		  {
			 
			get
			{
				return FY1Axis;
			}
			 
			set
			{
				SetAxis(1, value);
			}
		}
		[Browsable(true)]
		public SCMisc.TAxisOptions YRightAxis
		  {
			 
			get
			{
				return FY2Axis;
			}
			 
			set
			{
				SetAxis(2, value);
			}
		}
		[Browsable(true)]
		public TCOptions Options
		  {
			 
			get
			{
				return FOptions;
			}
			 
			set
			{
				SetOptions(value);
			}
		}
		[Browsable(true)]
		public TColor WallColor
		  {
			 
			get
			{
				return FWallColor;
			}
			 
			set
			{
				SetColor(0, value);
			}
		}
		[Browsable(true)]
		public TColor XGridColor
		  {
			 
			get
			{
				return FXGridColor;
			}
			 
			set
			{
				SetColor(1, value);
			}
		}
		[Browsable(true)]
		public TColor YLeftGridColor
		  {
			 
			get
			{
				return FY1GridColor;
			}
			 
			set
			{
				SetColor(2, value);
			}
		}
		[Browsable(true)]
		public TColor YRightGridColor
		  {
			 
			get
			{
				return FY2GridColor;
			}
			 
			set
			{
				SetColor(3, value);
			}
		}
		[Browsable(true)]
		public int Percent3D
		  {
			  
			get
			{
				return FPercent3D;
			}
			 
			set
			{
				SetPercent3D(value);
			}
		}
		/// <summary>
		/// Replacing the object rebinds the handler, so later edits to the new object still trigger
		/// recalculation. The call that follows then recalculates for the new values straight away.
		/// </summary>
		[Browsable(true)]
		public SCMisc.TYInitValue YLeftInitValue
		  {
			 
			get
			{
				return FInit1;
			}
			 
			set
			{
				FInit1 = value;
				FInit1.set_OnChange(new TNotifyEvent(YInitValueChanged));
				YInitValueChanged(this);
			}
		}
		[Browsable(true)]
		public SCMisc.TYInitValue YRightInitValue
		  {
			 
			get
			{
				return FInit2;
			}
			 
			set
			{
				FInit2 = value;
				FInit2.set_OnChange(new TNotifyEvent(YInitValueChanged));
				YInitValueChanged(this);
			}
		}
		[Browsable(true)]
		public int NVisiblePoint
		  {
			 
			get
			{
				return FNVP;
			}
			 
			set
			{
				SetNVP(value);
			}
		}
		[Browsable(true)]
		public int LeftVisiblePoint
		  {
			 
			get
			{
				return FLeftVP;
			}
			 
			set
			{
				SetLeftVP(value);
			}
		}
		[Browsable(true)]
		public float YLeftLogBase
		  {
			 
			get
			{
				return GetYLog(0);
			}
			 
			set
			{
				SetYLog(0, value);
			}
		}
		[Browsable(true)]
		public float YRightLogBase
		  {
			 
			get
			{
				return GetYLog(1);
			}
			 
			set
			{
				SetYLog(1, value);
			}
		}
		/// <summary>
		/// The setter requests no update; the flags are read the next time a hint or focus is
		/// built.
		/// </summary>
		[Browsable(true)]
		public THintOptions HintOptions
		  {
			 
			get
			{
				return FHintOptions;
			}
			 
			set
			{
				FHintOptions = (THintOptions) value;
			}
		}
		/// <summary>
		/// Rows and groups are rebuilt from scratch by every CalcPlotArea, so nothing is kept per
		/// series here.
		/// </summary>
		protected internal override void NSeriesChanged(int NewSeries)
		{
		}
		/// <summary>
		/// FXPos is resized to NPoint + 1 while keeping the old entries. The visible window is then
		/// shrunk and clamped. Example: going from 10 points to 4 with FNVP 6 and FLeftVP 3 gives
		/// FNVP 4, l = 1, FLeftVP 1 and FRightVP 4.
		/// </summary>
		protected internal override void NPointChanged(int OldPoint)
		{
			int[] NewXPos = new int[Math.Max(NPoint + 1, 0)];
			if (FXPos != null)
				Array.Copy(FXPos, NewXPos, Math.Min(FXPos.Length, NewXPos.Length));
			FXPos = NewXPos;
			if (NPoint < FNVP)
				FNVP = (int) NPoint; 
			int l = NPoint - FNVP + 1;
			if (FLeftVP > l)
				FLeftVP = l; 
			FRightVP = FLeftVP + FNVP - 1; 
			// At design time every series gets sample values; Random(9) gives 0 to 8, so the
			// values run from 1 to 9.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
			{
				for (int s = 1; s <= NSeries; s ++)
				{
					for (int p = 1; p <= NPoint; p ++)
						sdSetValue(s, p, 1, (float) (Borland.Delphi.System.Unit.Random(9) + 1));
				}
			}
			CUpdate(SCMain.TCStatus.csCalcAll);
		}
		protected internal override string LegendLabel(int Index)
		{
			return get_SeriesLabels(Index);
		}
		/// <summary>
		/// Example: with a format of %.2f, the value 3.14159 reads 3.14. If Format raises
		/// EConvertError for a bad format, the label is empty instead of failing the paint.
		/// </summary>
		protected internal string ValueLabelF(TYAxis AYAxis, float Value)
		{
			string result = default(string);
			string S = "";
			if (((TYAxis) AYAxis) == TYAxis.yaLeft) S = valueFormatLeft;else
				S = valueFormatRight;
			if (S != null && S.Length > 0)
			{
				try
				{
					result = Borland.Vcl.SysUtils.Unit.Format(S, new object[] { Value });
				}
				catch (Borland.Delphi.System.EConvertError)
				{
					result = ""; 
				}
			}
			else
				result = Borland.Vcl.SysUtils.Unit.FloatToStr(Value);
			return result;
		}
		/// <summary>
		/// A row runs from its first series to one before the next row's first series, or to
		/// NSeries for the last row. Example: FRow = {1, 3, 4} with FNRow 3 gives row 2 as series 3
		/// to 3 and row 3 as series 4 to NSeries.
		/// </summary>
		protected internal void GetSeriesOnRow(int ARow, ref int s1, ref int s2)
		{
			s1 = FRow[ARow - 1];
			if (ARow == FNRow)
				s2 = NSeries;
			else
				s2 = FRow[ARow] - 1;
		}
		/// <summary>
		/// A linear search over the rows. A series found in no row ends the loop with row = FNRow +
		/// 1.
		/// </summary>
		protected internal int GetRow(int ASeries)
		{
			int s1 = 0, s2 = 0;
			int row = 1;
			for (row = 1; row <= FNRow; row ++)
			{
				GetSeriesOnRow(row, ref s1, ref s2);
				if (ASeries >= s1 && ASeries <= s2)
					break;
			}
			return row;
		}
		/// <summary>
		/// The same scheme as GetSeriesOnRow, but over FGroup.
		/// </summary>
		protected internal void GetSeriesOnGroup(int AGroup, ref int s1, ref int s2)
		{
			s1 = FGroup[AGroup - 1];
			if (AGroup == FNGroup)
				s2 = NSeries;
			else
				s2 = FGroup[AGroup] - 1;
		}
		/// <summary>
		/// The same as GetRow, but over groups; a series not found gives FNGroup + 1.
		/// </summary>
		protected internal int GetGroup(int ASeries)
		{
			int s1 = 0, s2 = 0;
			int group = 1;
			for (group = 1; group <= FNGroup; group ++)
			{
				GetSeriesOnGroup(group, ref s1, ref s2);
				if (ASeries >= s1 && ASeries <= s2)
					break;
			}
			return group;
		}
		/// <summary>
		/// When MinValue is 0, Min becomes 1 so that its log is 0. The ends are then rounded out to
		/// whole powers of the base. Example: base 10 with 3 and 450 gives Min 0 and Max 3, that is
		/// 1 to 1000.
		/// </summary>
		protected internal float MinMaxLog(ref float Min, ref float Max, float MinValue, float MaxValue, float Base)
		{
			if (MinValue == 0)
				/*unchecked*/Min = (float) 1;
			Min = (float) Math.Floor(SCMain.Unit.Log(Min, (float) Base));
			Max = (float) Math.Ceiling(SCMain.Unit.Log(Max, (float) Base));
			float Range = Max - Min;
			Range = Range / Range;
			return Range;
		}
		/// <summary>
		/// Sets the defaults. The left and right axes have grids and the X axis does not. Both init
		/// values start disabled at 0 to 0.
		/// </summary>
		public TSCChart(Component AOwner) : base((Component) AOwner)
		{
			FYLog = new float[2];
			FPercent3D = 25;
			FXGridColor = TColor.clBtnShadow;
			FY1GridColor = TColor.clBtnShadow;
			FY2GridColor = TColor.clBtnShadow;
			FWallColor = TColor.clBtnFace;
			FXAxis = (SCMisc.TAxisOptions) SCMisc.TAxisOptions.aoVisible | SCMisc.TAxisOptions.aoLabel | SCMisc.TAxisOptions.aoLine | SCMisc.TAxisOptions.aoTick;
			FY1Axis = (SCMisc.TAxisOptions) SCMisc.TAxisOptions.aoVisible | SCMisc.TAxisOptions.aoLabel | SCMisc.TAxisOptions.aoLine | SCMisc.TAxisOptions.aoTick | SCMisc.TAxisOptions.aoGrid;
			FY2Axis = (SCMisc.TAxisOptions) SCMisc.TAxisOptions.aoVisible | SCMisc.TAxisOptions.aoLabel | SCMisc.TAxisOptions.aoLine | SCMisc.TAxisOptions.aoTick | SCMisc.TAxisOptions.aoGrid;
			FOptions = (TCOptions) 0;
			FHintOptions = THintOptions.hoSeries | THintOptions.hoPoint | THintOptions.hoValue | THintOptions.hoPercent | THintOptions.hoFocus;
			FInit1 = (SCMisc.TYInitValue) new SCMisc.TYInitValue();
			FInit2 = (SCMisc.TYInitValue) new SCMisc.TYInitValue();
			FInit1.Min = (float) 0;
			FInit1.Max = (float) 0;
			FInit1.Enabled = false;
			FInit1.set_OnChange(new TNotifyEvent(YInitValueChanged));
			FInit2.Min = (float) 0;
			FInit2.Max = (float) 0;
			FInit2.Enabled = false;
			FInit2.set_OnChange(new TNotifyEvent(YInitValueChanged));
			// At design time a sample line series is added so the control shows something.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) AddLineSeries(TYAxis.yaLeft, TColor.clBlue, "Series 1", SCMain.TMarkerStyle.msSquare, (byte) 3, (byte) 1, (TPenStyle) TPenStyle.psSolid);
			// NPointChanged runs here while FNVP is still 0 and leaves the window unset. That is
			// why the window is assigned explicitly afterwards.
			NPoint = 6; 
			FNVP = 6; 
			FLeftVP = 1; 
			FRightVP = 6;
		}
		/// <summary>
		/// The new series is appended, so it becomes number NSeries.
		/// </summary>
		public void AddSeries(TChartKind AKind, TYAxis AYAxis, TColor AColor, string ALabel)
		{
			NewSeries(AKind, AYAxis, AColor, ALabel); 
			CUpdate(SCMain.TCStatus.csCalcAll);
		}
		/// <summary>
		/// Overwrites the marker and pen defaults that NewSeries has just written to attribute
		/// slots 3 to 6.
		/// </summary>
		public void AddLineSeries(TYAxis AYAxis, TColor AColor, string ALabel, SCMain.TMarkerStyle AMarkerStyle, byte AMarkerSize, byte APenWidth, TPenStyle APenStyle)
		{
			NewSeries(TChartKind.ckLine, AYAxis, AColor, ALabel); 
			sdSetAData(NSeries, 3, (int) (int) AMarkerStyle); 
			sdSetAData(NSeries, 4, (int) AMarkerSize); 
			sdSetAData(NSeries, 5, (int) APenWidth); 
			sdSetAData(NSeries, 6, (int) APenStyle); 
			CUpdate(SCMain.TCStatus.csCalcAll);
		}
		/// <summary>
		/// Only the bar style (slot 2) differs from the defaults NewSeries writes.
		/// </summary>
		public void AddBarSeries(TChartKind AKind, TYAxis AYAxis, TColor AColor, string ALabel, SCMain.TBarStyle ABarStyle)
		{
			NewSeries(AKind, AYAxis, AColor, ALabel); 
			sdSetAData(NSeries, 2, (int) (int) ABarStyle); 
			CUpdate(SCMain.TCStatus.csCalcAll);
		}
		/// <summary>
		/// Uses the range and log base of the chosen axis. CalcXPos(GetRow) both returns the row's
		/// 3D lift and rebuilds FXPos for that row, so FXPos is reset to row 1 before returning.
		/// Example (linear): FMin1 0, FScale1 100, FPlotHeight 200, bottom 250, value 25 and row 1
		/// give 250 - 50 - 0 = 200.
		/// </summary>
		public int CalcYValue(TYAxis AYAxis, int ASeries, float AYValue)
		{
			int result = 0;
			float Min = FMin1, Scale = FScale1, dLog = FYLog[0];
			if (AYAxis == TYAxis.yaRight)
			{
				Min = FMin2;
				Scale = FScale2;
				dLog = FYLog[1];
			}
			// The same mapping as CalcChartData, then lifted by the 3D offset of the series' row.
			if (dLog > 0)
				if (AYValue == 0)
					AYValue = Min;
				else
					AYValue = SCMain.Unit.Log((float) Math.Abs(AYValue), dLog);
			// Scale is turned from the axis span into pixels per axis unit.
			Scale = FPlotHeight / Scale;
			result = FRPlot.Bottom - (int) Math.Round((double) ((AYValue - Min) * Scale)) - CalcXPos(GetRow(ASeries));
			CalcXPos(1);
			return result;
		}
		/// <summary>
		/// Returns 0 when the point is outside the data or the visible window. Otherwise it returns
		/// the X for the series' row, and FXPos is then reset to row 1.
		/// </summary>
		public int CalcXPoint(int ASeries, int APoint)
		{
			int result = 0;
			CalcXPos(GetRow(ASeries));
			if (InPointRange(APoint) && APoint >= FLeftVP && APoint <= FRightVP)
				result = FXPos[APoint];
			CalcXPos(1);
			return result;
		}
		/// <summary>
		/// With no series nothing is drawn. The pass with text draws only captions and labels. The
		/// pass without text draws the wall, grid and ticks first, so the series cover them.
		/// </summary>
		protected internal override void DrawChart(TCanvas c, bool DrawText)
		{
			if (NSeries != 0)
			{
				DrawBackground(c, DrawText);
				if (!DrawText)
				     DoDrawChart(c, FNRow);
			}
		}
		/// <summary>
		/// Lays the chart out: rows and groups from the kinds, the range of each Y axis, the plot
		/// rectangle less the room of labels, captions and 3D depth, the zero line and the X
		/// positions.
		/// </summary>
		protected internal override void CalcPlotArea(TCanvas c, TRect ARect)
		{
			int hh = 0, hb = 0, w = 0, s1 = 0, s2 = 0;
			float V = 0;
			bool b = false;
			TChartKind k;
			FRPlot = ARect;
			// The height of "Wg" gives a full text line (hh) and half of one (hb), both scaled by
			// FFontScale.
			hh = c.TextHeight("Wg");
			hb = hh / 2;
			hh = hh * FFontScale;
			hb = hb * FFontScale;
			// A group is one stack: following series of the same stacked kind on the same axis.
			// A row is one depth in 3D: a group, or following groups of the clustered kinds, which
			// stand side by side.
			FRow = new int[NSeries];
			FGroup = new int[NSeries];
			FNRow = 0;
			FNGroup = 0;
			// Example with series Line, SArea, SArea, Line all on one axis: groups start at series
			// 1, 2 and 4. Series 3 joins series 2, because it has the same stacked kind and the
			// same axis. None of these kinds is clustered, so the rows are the same as the groups.
			for (int s = 1; s <= NSeries; s ++)
			{
				k = GetKind(s);
				b = s > 1 && k >= TChartKind.ckSArea && k == GetKind(s - 1) && GetYAxis(s) == GetYAxis(s - 1);
				if (!b)
				{
					FGroup[FNGroup] = s;
					FNGroup ++;
					if (!(s > 1 && IsClustered(k) && IsClustered(GetKind(s - 1))))
					{
						FRow[FNRow] = s;
						FNRow ++;
					}
				}
			}
			// The 100 % kinds keep each series' share of the absolute sum of its stack.
			for (int g = 1; g <= FNGroup; g ++)
			{
				// Example: values 30, -10 and 60 give V = 100, so the percentages are 30, 10 and
				// 60. A point whose values are all 0 uses V = 1, so each share is 0 and there is
				// no division by zero.
				GetSeriesOnGroup(g, ref s1, ref s2);
				if (GetKind(s1) >= TChartKind.ckS100Area)
				{
					for (int p = 1; p <= NPoint; p ++)
					{
						V = 0;
						for (int s = s1; s <= s2; s ++)
							V = V + (float) Math.Abs(sdGetValue(s, p, 1));
						if (V == 0)
							V = 1;
						for (int s = s1; s <= s2; s ++)
							sdSetPercent(s, p, (float) (100.0 * Math.Abs(sdGetValue(s, p, 1)) / V));
					}
				}
			}
			// Each axis gets its range, step and span, and is flagged as used or not.
			showY1 = CalcMinMax(TYAxis.yaLeft, FInit1, FYLog[0], ref FMin1, ref FMax1, ref FDiv1, ref FScale1);
			showY2 = CalcMinMax(TYAxis.yaRight, FInit2, FYLog[1], ref FMin2, ref FMax2, ref FDiv2, ref FScale2);
			// When both axes are used and both are linear, SyncMinMax adjusts the two ranges
			// together. The spans are then recomputed from the adjusted ranges.
			if (showY1 && showY2 && FYLog[0] == 0 && FYLog[1] == 0)
			{
				SCMisc.Unit.SyncMinMax(ref FMin1, ref FMax1, ref FDiv1, ref FMin2, ref FMax2, ref FDiv2);
				FScale1 = FMax1 - FMin1;
				FScale2 = FMax2 - FMin2;
			}
			// Half a line above the plot for the top value label.
			FRPlot.Top = FRPlot.Top + hb;
			// The left caption column takes a line and a half. The left labels take their widest
			// text plus half a line.
			if (showY1)
			{
				if (FY1Caption.cpLabel != null && FY1Caption.cpLabel.Length > 0)
				{
					FY1Caption.CaptionX = FRPlot.Left;
					FRPlot.Left = FRPlot.Left + hh + hb;
				}
				if ((FY1Axis & SCMisc.TAxisOptions.aoVisible) != 0 && (FY1Axis & SCMisc.TAxisOptions.aoLabel) != 0)
					FRPlot.Left = FRPlot.Left + YLabelWidth(c, TYAxis.yaLeft, FMin1, FMax1, FDiv1, FScale1, FYLog[0]) + hb;
			}
			// The right caption is placed a line in from the right edge, with half a line of space
			// inside it. When the right axis is unused, only half a line is kept on the right.
			if (showY2)
			{
				if (FY2Caption.cpLabel != null && FY2Caption.cpLabel.Length > 0)
				{
					FRPlot.Right = FRPlot.Right - hh;
					FY2Caption.CaptionX = FRPlot.Right;
					FRPlot.Right = FRPlot.Right - hb;
				}
				if ((FY2Axis & SCMisc.TAxisOptions.aoVisible) != 0 && (FY2Axis & SCMisc.TAxisOptions.aoLabel) != 0)
					FRPlot.Right = FRPlot.Right - YLabelWidth(c, TYAxis.yaRight, FMin2, FMax2, FDiv2, FScale2, FYLog[1]) - hb;
			}
			else
				FRPlot.Right = FRPlot.Right - hb;
			// The X caption takes a line at the bottom plus half a line above it.
			if (FXCaption.cpLabel != null && FXCaption.cpLabel.Length > 0)
			{
				FRPlot.Bottom = FRPlot.Bottom - hh;
				FXCaption.CaptionY = FRPlot.Bottom;
				FRPlot.Bottom = FRPlot.Bottom - hb;
			}
			if ((FXAxis & SCMisc.TAxisOptions.aoVisible) != 0 && (FXAxis & SCMisc.TAxisOptions.aoLabel) != 0)
			{
				// Rotated labels take their widest text below the axis; staggered ones a second
				// line. Rotation wins, as in DrawBackground.
				if ((FOptions & TCOptions.coRotateXLabel) != 0)
				{
					// Only the visible points' labels are measured, because only those are drawn.
					w = 0;
					for (int p = FLeftVP; p <= FRightVP; p ++)
						w = Math.Max(w, c.TextWidth(get_PointLabels(p)) * FFontScale);
					FRPlot.Bottom = FRPlot.Bottom - w - hh;
				}
				else
				{
					FRPlot.Bottom = FRPlot.Bottom - hh - hb;
					if ((FOptions & TCOptions.coStaggerXLabel) != 0)
						FRPlot.Bottom = FRPlot.Bottom - hh;
				}
			}
			// In 3D each row gets Percent3D of a point's slot as depth, two thirds of it for the
			// row's shapes; the whole depth is taken at the top and right.
			FDepth = 0;
			FBDepth = 0;
			if (Chart3D && FNRow > 0)
			{
				// Example: plot width 600, 6 visible points, 2 rows and 25 % give 600 / 6 × 2 × 25
				// × 0.01 = 50. This is then capped at half of the smaller plot side. FBDepth
				// becomes 25 - 8 = 17.
				FDepth = (int) Math.Round((double) (FRPlot.Right - FRPlot.Left) / FNVP * FNRow * FPercent3D * 0.01);
				FDepth = Math.Min(FDepth, Math.Min(FRPlot.Right - FRPlot.Left, FRPlot.Bottom - FRPlot.Top) / 2);
				FRPlot.Top = FRPlot.Top + FDepth;
				FRPlot.Right = FRPlot.Right - FDepth;
				FBDepth = FDepth / FNRow;
				FBDepth = FBDepth - FBDepth / 3;
			}
			// Fixed only after every margin and the 3D depth have been removed, because all the
			// value mappings use it.
			FPlotHeight = FRPlot.Bottom - FRPlot.Top;
			// Bars stand on the zero line of the left axis (of the right one when only it shows),
			// kept inside the plot; on a log axis they stand on the bottom.
			if (showY1 || !showY2)
				zeroLineY = FRPlot.Bottom + (int) Math.Round((double) (FMin1 / FScale1 * FPlotHeight));
			else
				zeroLineY = FRPlot.Bottom + (int) Math.Round((double) (FMin2 / FScale2 * FPlotHeight));
			// Example: FMin1 -20, FScale1 100, FPlotHeight 200, bottom 300 give 300 - 40 = 260. A
			// positive minimum would put the line below the bottom, so it is clamped up to the
			// bottom.
			if (zeroLineY > FRPlot.Bottom || (showY1 || !showY2) && FYLog[0] > 0 || !(showY1 || !showY2) && FYLog[1] > 0)
				zeroLineY = FRPlot.Bottom;
			if (zeroLineY < FRPlot.Top)
				zeroLineY = FRPlot.Top;
			// The plot rectangle has changed, so the cached X positions are invalid. FCRow = 0
			// forces CalcXPos to rebuild them.
			FCRow = 0;
			CalcXPos(1);
		}
		/// <summary>
		/// Only these three kinds share a row with neighbouring groups.
		/// </summary>
		internal static bool IsClustered(TChartKind AKind)
		{
			return AKind == TChartKind.ckCBar || AKind == TChartKind.ckCSBar || AKind == TChartKind.ckCS100Bar;
		}
		/// <summary>
		/// The range of one Y axis over the groups on it, starting from its init value when that is
		/// Enabled; answers whether any series uses the axis. Missing values (OValue, NValue) are
		/// left out.
		/// </summary>
		protected internal bool CalcMinMax(TYAxis AYAxis, SCMisc.TYInitValue AInit, float ALog, ref float AMin, ref float AMax, ref float ADiv, ref float AScale)
		{
			bool result = false;
			int s1 = 0, s2 = 0;
			float v = 0, PosSum = 0, NegSum = 0;
			TChartKind k;
			// An enabled init value is the starting range, so data can widen it but never narrow
			// it.
			if (AInit.Enabled)
			{
				AMin = AInit.Min;
				AMax = AInit.Max;
			}
			else
			{
				// Starting from an inverted range means the first value sets both ends.
				AMin = SCMain.Unit.MaxDataValue;
				AMax = -AMin;
			}
			for (int g = 1; g <= FNGroup; g ++)
			{
				GetSeriesOnGroup(g, ref s1, ref s2);
				// Groups on the other axis are skipped. Finding any group on this axis makes the
				// result true.
				if (GetYAxis(s1) != AYAxis)
					continue;
				result = true;
				k = GetKind(s1);
				for (int p = 1; p <= NPoint; p ++)
				{
					PosSum = 0;
					NegSum = 0;
					// Stacks stand on zero, so their axis holds it.
					if (k >= TChartKind.ckSArea && AMin > 0)
						AMin = 0;
					if (k >= TChartKind.ckSArea && AMax < 0)
						AMax = 0;
					for (int s = s1; s <= s2; s ++)
					{
						// Every value slot of the kind is visited, so price kinds cover high, low,
						// open and close. For the 100 % kinds the same percentage is read for each
						// slot.
						for (int d = 1; d <= Unit.NData[(byte) k]; d ++)
						{
							if (k >= TChartKind.ckS100Area)
								v = sdGetPercent(s, p);
							else
								v = sdGetValue(s, p, d);
							// Missing values do not widen the range and do not add to the stack
							// sums.
							if (v == Unit.OValue || v == Unit.NValue)
								continue;
							// Log axes and 3D area stacks take absolute values, as
							// StackSeriesValues and StackPosNegValues do when drawing.
							if (ALog > 0 || Chart3D && (k == TChartKind.ckSArea || k == TChartKind.ckS100Area))
								v = (float) Math.Abs(v);
							// Area stacks add up in order (StackSeriesValues); bar stacks add
							// positive and negative values apart (StackPosNegValues).
							if (k == TChartKind.ckSArea || k == TChartKind.ckS100Area)
								v = PosSum = PosSum + v;
							else if (k >= TChartKind.ckSArea)
								if (v >= 0)
									v = PosSum = PosSum + v;
								else
									v = NegSum = NegSum + v;
							// A full 100 % stack counts as 99 so that MinMax ends the axis at 100.
							if (k >= TChartKind.ckS100Area && v >= 100)
								v = 99;
							if (v < AMin)
								AMin = v;
							if (v > AMax)
								AMax = v;
						}
					}
				}
			}
			// With no values on the axis the range collapses to 0 to 0 before rounding.
			if (AMin > AMax)
			{
				AMin = 0;
				AMax = 0;
			}
			// On a log axis a negative minimum becomes 0, which MinMaxLog maps to exponent 0. A
			// non-positive maximum becomes 1. If the ends still meet after rounding, one step of
			// one power is used.
			if (ALog > 0)
			{
				if (AMin < 0)
					AMin = 0;
				if (AMax <= 0)
					AMax = 1;
				ADiv = MinMaxLog(ref AMin, ref AMax, AMin, AMax, ALog);
				if (AMax <= AMin)
				{
					AMax = AMin + 1;
					ADiv = 1;
				}
			}
			else
				ADiv = SCMisc.Unit.MinMax(ref AMin, ref AMax, AMin, AMax);
			// The span in axis units, or in exponents on a log axis; it can be 0 for an axis with
			// no data.
			AScale = AMax - AMin;
			return result;
		}
		/// <summary>
		/// The widest value label of an axis, over the same steps that DrawBackground labels.
		/// </summary>
		protected internal int YLabelWidth(TCanvas c, TYAxis AYAxis, float AMin, float AMax, float ADiv, float AScale, float ALog)
		{
			int result = 0;
			float V = 0;
			string str = "";
			// Labels start one step beyond the end and step back. Example: 0 to 100 with a step of
			// 20 starts at V = 120 and labels 100, 80, …, 0, which is six labels.
			if (ADiv > 0)
				V = AMax + ADiv;
			else
				V = AMin + ADiv;
			// Log labels show the base raised to the exponent V.
			for (int l = 0; l <= (int) Math.Abs(AScale / ADiv); l ++)
			{
				V = V - ADiv;
				if (ALog > 0)
					str = ValueLabelF(AYAxis, (float) Math.Pow(ALog, V));
				else
					str = ValueLabelF(AYAxis, V);
				result = Math.Max(result, c.TextWidth(str) * FFontScale);
			}
			return result;
		}
		/// <summary>
		/// The screen Y of every value row of every point into its draw slot; stacked kinds through
		/// StackSeriesValues (areas) or StackPosNegValues (bars).
		/// </summary>
		protected internal override void CalcChartData()
		{
			AxisScaleInfo Info = default(AxisScaleInfo);
			int s1 = 0, s2 = 0;
			TChartKind k;
			for (int g = 1; g <= FNGroup; g ++)
			{
				GetSeriesOnGroup(g, ref s1, ref s2);
				k = GetKind(s1);
				if (GetYAxis(s1) == TYAxis.yaLeft)
				{
					Info.Min = FMin1;
					// Pixels per axis unit. Example: FPlotHeight 200 and FScale1 50 give 4, so a
					// value of 10 over a minimum of 0 lands 40 px above the bottom.
					Info.Scale = FPlotHeight / FScale1;
					Info.dLog = FYLog[0];
				}
				else
				{
					Info.Min = FMin2;
					Info.Scale = FPlotHeight / FScale2;
					Info.dLog = FYLog[1];
				}
				Info.bLog = Info.dLog > 0;
				Info.bPercent = k >= TChartKind.ckS100Area;
				if (k == TChartKind.ckSArea || k == TChartKind.ckS100Area)
					StackSeriesValues(ref Info, this, s1, s2);
				else if (k >= TChartKind.ckSArea)
					StackPosNegValues(ref Info, this, s1, s2);
				else
				{
					// A group of a kind below ckSArea holds only its first series, so mapping s1
					// covers the whole group. Every value slot gets its own draw slot.
					for (int p = 1; p <= NPoint; p ++)
					{
						for (int d = 1; d <= Unit.NData[(byte) k]; d ++)
						{
							Info.Delta = sdGetValue(s1, p, d);
							// On a log axis a zero lies on the bottom.
							if (Info.bLog)
								if (Info.Delta == 0)
									Info.Delta = Info.Min;
								else
									Info.Delta = SCMain.Unit.Log((float) Math.Abs(Info.Delta), Info.dLog);
							sdSetDraw(s1, p, d, FRPlot.Bottom - (int) Math.Round((double) ((Info.Delta - Info.Min) * Info.Scale)));
						}
					}
				}
			}
		}
		/// <summary>
		/// Draws the rows from ARow (the back) to 1 (the front), each series by its kind.
		/// </summary>
		protected internal void DoDrawChart(TCanvas c, int ARow)
		{
			SeriesDrawInfo Info = default(SeriesDrawInfo);
			SCMain.TSArea SArea = default(SCMain.TSArea);
			TPoint P = Borland.Vcl.Types.Unit.Point(0, 0);
			int s1 = 0, s2 = 0, k = 0;
			TChartKind Kind;
			for (int row = ARow; row >= 1; row --)
			{
				GetSeriesOnRow(row, ref s1, ref s2);
				// The row's 3D lift is passed to each drawing method as Y0 and subtracted from
				// every Y. This moves back rows up, while CalcXPos has already moved their X
				// positions right.
				k = CalcXPos(row);
				Kind = GetKind(s1);
				// The pen colour and a solid brush are reset for each row, because the drawing
				// methods change them.
				c.Pen.Color = ForeColor;
				c.Brush.Style = TBrushStyle.bsSolid;
				switch (Kind)
				{
					case TChartKind.ckLine:
					case TChartKind.ckStair:
						Info.SeriesTotal = s1;
						Info.BarBottom = k;
						Info.Canvas = c;
						Info.hColor = get_ColorValues(s1);
						Info.lKind = Kind;
						Info.MStyle = get_MarkerStyle(s1);
						Info.MSize = get_MarkerSize(s1) * FFontScale;
						DrawLineSeries(ref Info, this);
						break;
					case TChartKind.ckArea:
					case TChartKind.ckSArea:
					case TChartKind.ckS100Area:
						DrawArea(c, s1, s2, k, SCMain.TCMode.cmDraw, P, ref SArea);
						break;
					case TChartKind.ckBar:
					case TChartKind.ckSBar:
					case TChartKind.ckS100Bar:
						DrawBar(c, row, SCMain.TCMode.cmDraw, P, ref SArea);
						break;
					case TChartKind.ckCBar:
					case TChartKind.ckCSBar:
					case TChartKind.ckCS100Bar:
						DrawCBar(c, row, k, SCMain.TCMode.cmDraw, P, ref SArea);
						break;
					default:
						DrawPrice(c, s1, k, SCMain.TCMode.cmDraw, P, ref SArea);
						break;
				}
			}
			c.Pen.Color = ForeColor;
			c.Pen.Width = 1;
		}
		/// <summary>
		/// The areas of series ASeries1 to ASeries2 of one stack, each a shape from its line down
		/// to the line below it (the zero line for the first), extruded by FBDepth in 3D. In
		/// cmCalcSArea the front series are tested first; cmDrawSArea outlines ASArea's series.
		/// </summary>
		protected internal bool DrawArea(TCanvas c, int ASeries1, int ASeries2, int Y0, SCMain.TCMode Mode, TPoint P, ref SCMain.TSArea ASArea)
		{
			bool result = false;
			// The polygon holds the n top points from left to right, then the n bottom points from
			// right to left, so it closes by itself. Example: n = 3 puts the tops at indexes 0 to
			// 2 and the bottoms of the right, middle and left points at 3, 4 and 5.
			int n = FRightVP - FLeftVP + 1, y = 0, s = 0;
			TPoint[] Pnts = new TPoint[n << 1];
			TColor c1 = TColor.clBlack, c2 = TColor.clBlack;
			for (int i = ASeries1; i <= ASeries2; i ++)
			{
				s = i;
				// For a hit test the series are visited from the last one back, so the shapes in
				// front are tested first.
				if (Mode == SCMain.TCMode.cmCalcSArea)
					s = ASeries2 + ASeries1 - i;
				else if (Mode == SCMain.TCMode.cmDrawSArea && s != ASArea.Series)
					continue;
				for (int p = FLeftVP; p <= FRightVP; p ++)
				{
					// In a stack each area's lower edge is the top of the previous series. The
					// first series stands on the zero line.
					Pnts[p - FLeftVP] = Borland.Vcl.Types.Unit.Point(FXPos[p], sdGetDraw(s, p, 1) - Y0);
					if (s > ASeries1)
						y = sdGetDraw(s - 1, p, 1) - Y0;
					else
						y = zeroLineY - Y0;
					Pnts[(n << 1) - 1 - (p - FLeftVP)] = Borland.Vcl.Types.Unit.Point(FXPos[p], y);
				}
				// In 3D the top edge and the right end are extruded before the front face is
				// filled over them.
				if (Mode == SCMain.TCMode.cmDraw)
				{
					c1 = get_ColorValues(s);
					c2 = SCMain.Unit.GetShadowColor(c1);
					if (Chart3D)
					{
						for (int p = 0; p <= n - 2; p ++)
							SCMisc.Unit.Line3D(c, Pnts[p].X, Pnts[p].Y, Pnts[p + 1].X, Pnts[p + 1].Y, FBDepth, c1, c2, false);
						SCMisc.Unit.Line3D(c, Pnts[n].X, Pnts[n].Y, Pnts[n - 1].X, Pnts[n - 1].Y, FBDepth, c1, c2, false);
					}
					c.Brush.Color = c1;
				}
				// In the hit-test modes the brush and pen are set black by the caller, so the
				// polygon marks the mask.
				c.Polygon(Pnts);
				if (Mode == SCMain.TCMode.cmCalcSArea && FMB_IsBlack(P.X, P.Y))
				{
					result = true;
					ASArea.Series = s;
					ASArea.Point = NearPoint(P);
					break;
				}
			}
			return result;
		}
		/// <summary>
		/// A row of the clustered kinds: its groups stand side by side within the bar width of
		/// DrawBar, each drawn as a stack by DrawBarBC or DrawBarPC.
		/// </summary>
		protected internal bool DrawCBar(TCanvas c, int ARow, int Y0, SCMain.TCMode Mode, TPoint P, ref SCMain.TSArea ASArea)
		{
			bool result = false;
			int s1 = 0, s2 = 0, g1 = 0, g2 = 0, w = 0, bw = 0, x = 0, p = 0, g = 0;
			SCMain.TBarStyle style;
			GetSeriesOnRow(ARow, ref s1, ref s2);
			g1 = GetGroup(s1);
			g2 = GetGroup(s2);
			// The groups share 60 % of the point slot. Example: FBWidth 100 and 3 groups give w =
			// 60 and bw = 20, so the groups start 30 px left of the point, then 10 px left, then
			// 10 px right.
			w = (int) Math.Round((double) (FBWidth * 0.6));
			bw = w / (g2 - g1 + 1);
			for (int h = 0; h <= FNVP - 1; h ++)
			{
				for (int i = g1; i <= g2; i ++)
				{
					// Hit testing goes from right to left, front shapes first, as in DrawBar.
					if (Mode == SCMain.TCMode.cmCalcSArea)
					{
						p = FRightVP - h;
						g = g2 + g1 - i;
					}
					else
					{
						p = FLeftVP + h;
						g = i;
					}
					GetSeriesOnGroup(g, ref s1, ref s2);
					// Each group gets its own stack of series from its own first series, not from
					// the row's.
					x = FXPos[p] - w / 2 + (g - g1) * bw;
					style = get_BarStyle(s1);
					// Pyramid and cone styles go to DrawBarPC; plain bars and cylinders go to
					// DrawBarBC.
					if (style != SCMain.TBarStyle.bsBar && style != SCMain.TBarStyle.bsCylinder)
						result = DrawBarPC(c, s1, s2, p, x, bw, FBDepth, Y0, Mode, P, ref ASArea);
					else
						result = DrawBarBC(c, s1, s2, p, x, bw, FBDepth, Y0, Mode, P, ref ASArea);
					if (result)
						return result;
				}
			}
			return result;
		}
		/// <summary>
		/// The price points of a series through DrawOhlcPoint: lines in the series' colour, candles
		/// outlined in ForeColor. cmCalcSArea tests from right to left; cmDrawSArea draws ASArea's
		/// point only.
		/// </summary>
		protected internal bool DrawPrice(TCanvas c, int ASeries, int Y0, SCMain.TCMode Mode, TPoint P, ref SCMain.TSArea ASArea)
		{
			bool result = false;
			ColumnDrawInfo Info = default(ColumnDrawInfo);
			Info.Kind = GetKind(ASeries);
			Info.Canvas = c;
			Info.BaseY = Y0;
			// The open and close ticks are 30 % of the slot long.
			Info.bWidth = (int) Math.Round((double) (FBWidth * 0.3));
			Info.Mode = Mode;
			Info.hColor = TColor.clBlack;
			if (Mode == SCMain.TCMode.cmDraw)
			{
				Info.hColor = get_ColorValues(ASeries);
				// Candles keep the pen set by the caller for their outline. The other price kinds
				// draw in the series' colour.
				if (Info.Kind != TChartKind.ckCStick)
					c.Pen.Color = Info.hColor;
			}
			if (Mode == SCMain.TCMode.cmDrawSArea)
				DrawOhlcPoint(this, ref Info, ASeries, ASArea.Point);
			else
			{
				for (int h = 0; h <= FNVP - 1; h ++)
				{
					if (Mode == SCMain.TCMode.cmCalcSArea)
					{
						DrawOhlcPoint(this, ref Info, ASeries, FRightVP - h);
						result = FMB_IsBlack(P.X, P.Y);
						if (result)
						{
							ASArea.Series = ASeries;
							ASArea.Point = FRightVP - h;
							break;
						}
					}
					else
						DrawOhlcPoint(this, ref Info, ASeries, FLeftVP + h);
				}
			}
			c.Pen.Color = ForeColor;
			return result;
		}
		/// <summary>
		/// The point whose slot holds P.X (GetPOnPoint), or on a slot's edge the nearest visible
		/// one.
		/// </summary>
		protected internal int NearPoint(TPoint P)
		{
			int result = GetPOnPoint(P);
			if (result == 0)
			{
				// Among the visible points, the first one with the smallest horizontal distance
				// wins.
				result = FLeftVP;
				for (int p = FLeftVP + 1; p <= FRightVP; p ++)
					if (Math.Abs(P.X - FXPos[p]) < Math.Abs(P.X - FXPos[result]))
						result = p;
			}
			return result;
		}
		/// <summary>
		/// The marker of a line series used for hit tests and focus: its own style in 2D, a
		/// square where it has none or in 3D, at least 3 pixels.
		/// </summary>
		internal SCMain.TMarkerStyle HitMarker(int ASeries, ref int ASize)
		{
			SCMain.TMarkerStyle result = get_MarkerStyle(ASeries);
			// Sizes below 3 are raised to 3 so that a small or hidden marker can still be hit.
			ASize = Math.Max(get_MarkerSize(ASeries), 3);
			if (result == SCMain.TMarkerStyle.msNone || Chart3D || GetKind(ASeries) == TChartKind.ckStair)
				result = SCMain.TMarkerStyle.msSquare;
			return result;
		}
		/// <summary>
		/// Hit test on the mask, front row first: bars, price points, line markers then segments
		/// (widened by two pixels), area shapes.
		/// </summary>
		protected internal override bool CalcSArea(TCanvas c, TPoint APoint, ref SCMain.TSArea ASArea)
		{
			bool result = false;
			int s1 = 0, s2 = 0, k = 0, n = 0, y1 = 0, y2 = 0;
			TChartKind Kind;
			SCMain.TMarkerStyle MStyle;
			// Rows are tested from the front (row 1) to the back, and the first hit stops the
			// loop.
			for (int row = 1; row <= FNRow && !result; row ++)
			{
				GetSeriesOnRow(row, ref s1, ref s2);
				k = CalcXPos(row);
				Kind = GetKind(s1);
				// Everything is drawn in black for the mask test.
				c.Pen.Color = TColor.clBlack;
				c.Brush.Color = TColor.clBlack;
				c.Brush.Style = TBrushStyle.bsSolid;
				switch (Kind)
				{
					case TChartKind.ckLine:
					case TChartKind.ckStair:
						MStyle = HitMarker(s1, ref n);
						// Markers are tested from right to left. ASArea.Point is written on every
						// pass, so after a hit it holds the point that was hit.
						for (int p = FRightVP; p >= FLeftVP && !result; p --)
						{
							SCMisc.Unit.DrawMarker(c, Borland.Vcl.Types.Unit.Point(FXPos[p], sdGetDraw(s1, p, 1) - k), MStyle, n, true);
							result = FMB_IsBlack(APoint.X, APoint.Y);
							ASArea.Point = p;
						}
						// Segments are drawn two pixels wider than the pen so that a thin line is
						// easier to hit.
						c.Pen.Width = get_PenWidth(s1) + 2;
						for (int p = FRightVP; p > FLeftVP && !result; p --)
						{
							y1 = sdGetDraw(s1, p - 1, 1) - k;
							y2 = sdGetDraw(s1, p, 1) - k;
							// A stair segment runs flat at the previous point's level, then
							// straight up or down to the new value.
							if (Kind == TChartKind.ckStair)
								y2 = y1;
							if (Chart3D)
								SCMisc.Unit.Line3D(c, FXPos[p - 1], y1, FXPos[p], y2, FBDepth, TColor.clBlack, TColor.clBlack, false);
							else
								SCMain.Unit.Line2D(c, FXPos[p - 1], y1, FXPos[p], y2);
							if (Kind == TChartKind.ckStair)
								if (Chart3D)
									SCMisc.Unit.Line3D(c, FXPos[p], y1, FXPos[p], sdGetDraw(s1, p, 1) - k, FBDepth, TColor.clBlack, TColor.clBlack, false);
								else
									SCMain.Unit.Line2D(c, FXPos[p], y1, FXPos[p], sdGetDraw(s1, p, 1) - k);
							result = FMB_IsBlack(APoint.X, APoint.Y);
							ASArea.Point = NearPoint(APoint);
						}
						c.Pen.Width = 1;
						if (result)
							ASArea.Series = s1;
						break;
					case TChartKind.ckArea:
					case TChartKind.ckSArea:
					case TChartKind.ckS100Area:
						result = DrawArea(c, s1, s2, k, SCMain.TCMode.cmCalcSArea, APoint, ref ASArea);
						break;
					case TChartKind.ckBar:
					case TChartKind.ckSBar:
					case TChartKind.ckS100Bar:
						result = DrawBar(c, row, SCMain.TCMode.cmCalcSArea, APoint, ref ASArea);
						break;
					case TChartKind.ckCBar:
					case TChartKind.ckCSBar:
					case TChartKind.ckCS100Bar:
						result = DrawCBar(c, row, k, SCMain.TCMode.cmCalcSArea, APoint, ref ASArea);
						break;
					default:
						result = DrawPrice(c, s1, k, SCMain.TCMode.cmCalcSArea, APoint, ref ASArea);
						break;
				}
			}
			// A miss clears the point, and DrawFocus draws nothing for a point of 0.
			if (!result)
				ASArea.Point = 0;
			// The rows tested have moved FXPos, so it is restored to row 1.
			CalcXPos(1);
			return result;
		}
		/// <summary>
		/// Lines of the hint, joined by &lt;br&gt;: series label, point label, value (high and low
		/// for the price kinds, open and close with hoOpenClose), stacked total, percentage and
		/// stacked percentage.
		/// </summary>
		protected internal override string DefaultHint(SCMain.TSArea ASArea)
		{
			string result = "", Text = "";
			float Sum = 0, Value = 0;
			int s1 = 0, s2 = 0;
			bool Positive = false;
			TChartKind Kind = GetKind(ASArea.Series);
			TYAxis Axis = GetYAxis(ASArea.Series);
			if ((FHintOptions & THintOptions.hoSeries) != 0)
			{
				Text = get_SeriesLabels(ASArea.Series);
				if (!string.IsNullOrEmpty(Text))
					result = Text + "<br>";
			}
			if ((FHintOptions & THintOptions.hoPoint) != 0)
			{
				Text = get_PointLabels(ASArea.Point);
				if (!string.IsNullOrEmpty(Text))
					result = result + Text + "<br>";
			}
			// These checks rely on the price kinds lying between ckHL and ckCStick in the enum.
			if (Kind >= TChartKind.ckHL && Kind <= TChartKind.ckCStick)
			{
				if ((FHintOptions & THintOptions.hoValue) != 0)
					result = result + "H: " + ValueLabelF(Axis, sdGetValue(ASArea.Series, ASArea.Point, 1)) + "<br>L: " + ValueLabelF(Axis, sdGetValue(ASArea.Series, ASArea.Point, 2)) + "<br>";
				if ((FHintOptions & THintOptions.hoOpenClose) != 0 && Kind != TChartKind.ckHL)
				{
					if (Kind != TChartKind.ckHLC)
						result = result + "O: " + ValueLabelF(Axis, sdGetValue(ASArea.Series, ASArea.Point, 3)) + "<br>";
					// The close is read from the kind's last value slot.
					result = result + "C: " + ValueLabelF(Axis, sdGetValue(ASArea.Series, ASArea.Point, Unit.NData[(byte) Kind])) + "<br>";
				}
			}
			else
			{
				Text = "";
				if ((FHintOptions & THintOptions.hoValue) != 0)
					Text = ValueLabelF(Axis, sdGetValue(ASArea.Series, ASArea.Point, 1));
				// The stacked total runs from the first series of the stack to this one: in order
				// for areas (absolute in 3D), over the values of this one's sign for bars, as
				// they are drawn.
				if (Kind >= TChartKind.ckSArea && (FHintOptions & THintOptions.hoStackedValue) != 0)
				{
					GetSeriesOnGroup(GetGroup(ASArea.Series), ref s1, ref s2);
					// For bar stacks only values of the same sign as this series are summed, which
					// matches how StackPosNegValues draws them.
					Positive = sdGetValue(ASArea.Series, ASArea.Point, 1) >= 0;
					Sum = 0;
					for (int s = s1; s <= ASArea.Series; s ++)
					{
						Value = sdGetValue(s, ASArea.Point, 1);
						if (Kind == TChartKind.ckSArea || Kind == TChartKind.ckS100Area)
							Sum = Sum + (Chart3D ? (float) Math.Abs(Value) : Value);
						else if (Value >= 0 == Positive)
							Sum = Sum + Value;
					}
					if (Text.Length > 0)
						Text = Text + " ";
					Text = Text + "(" + ValueLabelF(Axis, Sum) + ")";
				}
				if (Text.Length > 0)
					result = result + Text + "<br>";
				if (Kind >= TChartKind.ckS100Area)
				{
					Text = "";
					if ((FHintOptions & THintOptions.hoPercent) != 0)
						Text = SCMain.Unit.PercentLabelF(sdGetPercent(ASArea.Series, ASArea.Point), false);
					if ((FHintOptions & THintOptions.hoStackedPercent) != 0)
					{
						GetSeriesOnGroup(GetGroup(ASArea.Series), ref s1, ref s2);
						Sum = 0;
						for (int s = s1; s <= ASArea.Series; s ++)
							Sum = Sum + sdGetPercent(s, ASArea.Point);
						if (Text.Length > 0)
							Text = Text + " ";
						Text = Text + SCMain.Unit.PercentLabelF(Sum, true);
					}
					if (Text.Length > 0)
						result = result + Text + "<br>";
				}
			}
			// Removes the trailing "<br>" (four characters). Example: "A<br>B<br>" becomes
			// "A<br>B".
			if (result.Length > 0)
				result = result.Substring(0, result.Length - 4);
			return result;
		}
		/// <summary>
		/// With hoFocus, the legend focus and then the element outlined with the inverting pen:
		/// the bar's outline, the line's marker, the area's shape or the price point, so that a
		/// second call takes it away.
		/// </summary>
		protected internal override void DrawFocus(TCanvas c, ref SCMain.TSArea ASArea, bool Show)
		{
			int s1 = 0, s2 = 0, k = 0, n = 0;
			TChartKind Kind;
			if ((FHintOptions & THintOptions.hoFocus) != 0)
			{
				// The legend focus is drawn first, so it shows even when no chart element is
				// selected.
				DrawLegendFocus(c, ref ASArea, false);
				if (ASArea.Series > 0 && ASArea.Point > 0)
				{
					// X positions and the lift come from the selected series' row.
					k = CalcXPos(GetRow(ASArea.Series));
					Kind = GetKind(ASArea.Series);
					// The pmNot pen inverts what is under it, so drawing the same outline again
					// with Show false restores the chart.
					c.Pen.Mode = TPenMode.pmNot;
					c.Pen.Width = 1;
					c.Brush.Style = TBrushStyle.bsClear;
					switch (Kind)
					{
						case TChartKind.ckLine:
						case TChartKind.ckStair:
							SCMisc.Unit.DrawMarker(c, Borland.Vcl.Types.Unit.Point(FXPos[ASArea.Point], sdGetDraw(ASArea.Series, ASArea.Point, 1) - k), HitMarker(ASArea.Series, ref n), n + 2, false);
							break;
						case TChartKind.ckArea:
						case TChartKind.ckSArea:
						case TChartKind.ckS100Area:
							GetSeriesOnGroup(GetGroup(ASArea.Series), ref s1, ref s2);
							DrawArea(c, s1, s2, k, SCMain.TCMode.cmDrawSArea, Borland.Vcl.Types.Unit.Point(0, 0), ref ASArea);
							break;
						case TChartKind.ckHL:
						case TChartKind.ckHLC:
						case TChartKind.ckHLOC:
						case TChartKind.ckCStick:
							DrawPrice(c, ASArea.Series, k, SCMain.TCMode.cmDrawSArea, Borland.Vcl.Types.Unit.Point(0, 0), ref ASArea);
							break;
						default:
							// Bar kinds reuse the rectangle stored in ASArea.R by the hit test, so
							// no row or point position is needed.
							DrawBar(c, 0, SCMain.TCMode.cmDrawSArea, Borland.Vcl.Types.Unit.Point(0, 0), ref ASArea);
							break;
					}
					c.Pen.Mode = TPenMode.pmCopy;
					c.Brush.Style = TBrushStyle.bsSolid;
					CalcXPos(1);
				}
			}
		}
		/// <summary>
		/// Returns the row's 3D lift, round((ARow - 1) / FNRow × FDepth), on every call. FXPos and
		/// FBWidth are rebuilt only when the row differs from FCRow.
		/// </summary>
		protected internal int CalcXPos(int ARow)
		{
			int result = 0;
			int l = 0, s = 0;
			if (FNRow > 0)
				result = (int) Math.Round((double) (ARow - 1) / FNRow * FDepth);
			else
				result = 0;
			if (FCRow != ARow)
			{
				l = FRPlot.Right - FRPlot.Left; 
				// Half a slot of margin is kept on each side. Example: width 600 and 6 visible
				// points give s = 50 and l = 500, so the points sit at Left + 50, 150, …, 550 and
				// FBWidth is 100.
				s = l / (FNVP << 1); 
				/*unchecked*/l = l - (s << 1);
				for (int p = 0; p <= FNVP - 1; p ++)
					FXPos[p + FLeftVP] = FRPlot.Left + s + (int) Math.Round((double) p / Math.Max(FNVP - 1, 1) * l);
				// In 3D all X positions move right by the row's lift. Example: row 2 of 2 with
				// FDepth 40 moves every point 20 px.
				if (Chart3D)
				{
					for (int p = FLeftVP; p <= FRightVP; p ++)
						FXPos[p] += result;
				}
				FCRow = ARow; 
				// One visible point has the whole width as its slot.
				if (FNVP > 1)
					FBWidth = FXPos[FLeftVP + 1] - FXPos[FLeftVP];
				else
					FBWidth = s << 1;
			}
			return result;
		}
		/// <summary>
		/// The bounds are strict, so an X exactly halfway between two points matches neither. It
		/// returns 0, and NearPoint then picks the closer point.
		/// </summary>
		protected internal int GetPOnPoint(TPoint P)
		{
			int result = 0;
			int l = 0;
			result = 0;
			/*unchecked*/l = (FBWidth / 2);
			for (int p = FLeftVP; p <= FRightVP; p ++)
			{
				if (P.X > FXPos[p] - l && P.X < FXPos[p] + l)
				{
					result = p; 
					break;
				}
			}
			return result;
		}
		/// <summary>
		/// Drawn in two passes. The text pass draws captions and labels. The other pass draws the
		/// wall, axis lines, grids and ticks. Both passes step through the axes with the same
		/// positions.
		/// </summary>
		protected internal void DrawBackground(TCanvas c, bool DrawText)
		{
			float V = 0;
			int d = 0, j = 0, n = 0, H = 0, THH = 0, Y = 0, W = 0;
			string str = "";
			bool bTextFixed = false, bTextShow = false;
			bool bDrawLog = false;
			TRect R = default(TRect);
			// In the text loop below, rotation is tested first, so it wins when both flags are
			// set.
			bTextFixed = (FOptions & TCOptions.coStaggerXLabel) != 0;
			bTextShow = (FOptions & TCOptions.coRotateXLabel) != 0;
			if (DrawText)
			{
				c.Brush.Style = TBrushStyle.bsClear;
				// The Y captions are centred on the middle of the plot's height.
				d = FRPlot.Top + FPlotHeight / 2;
				if (showY1)
				{
					if (FY1Caption.cpLabel != null && FY1Caption.cpLabel.Length > 0)
					{
						FY1Caption.CaptionY = d + c.TextWidth(FY1Caption.cpLabel) / 2; 
						SCMain.Unit.TextOutAngle(c, FY1Caption.CaptionX, FY1Caption.CaptionY, 900, FY1Caption.cpLabel);
					}
				}
				if (showY2)
				{
					if (FY2Caption.cpLabel != null && FY2Caption.cpLabel.Length > 0)
					{
						// The right caption is raised by the depth, because the right axis stands
						// on the back wall in 3D.
						FY2Caption.CaptionY = d + c.TextWidth(FY2Caption.cpLabel) / 2 - FDepth; 
						SCMain.Unit.TextOutAngle(c, FY2Caption.CaptionX, FY2Caption.CaptionY, 900, FY2Caption.cpLabel);
					}
				}
				if (FXCaption.cpLabel != null && FXCaption.cpLabel.Length > 0)
				{
					FXCaption.CaptionX = FRPlot.Left + (FRPlot.Right - FRPlot.Left) / 2 - c.TextWidth(FXCaption.cpLabel) / 2; 
					c.TextOut(FXCaption.CaptionX, FXCaption.CaptionY, FXCaption.cpLabel);
				}
			}
			else
			{
				// With coHideWall set, the wall and the Y grids are skipped.
				if ((FOptions & TCOptions.coHideWall) == 0)
				{
					c.Brush.Style = TBrushStyle.bsSolid;
					c.Brush.Color = FWallColor; 
					c.Pen.Color = ForeColor;
					// In 3D the back wall sits up and right by FDepth. The left side and floor are
					// extruded towards it, and the zero line is extruded across the plot.
					if (Chart3D)
					{
						SCMain.Unit.Bar(c, FRPlot.Left + FDepth, FRPlot.Top - FDepth, FRPlot.Right + FDepth, FRPlot.Bottom - FDepth, FWallColor, (bool) false);
						SCMisc.Unit.Line3D(c, FRPlot.Left, FRPlot.Top, FRPlot.Left, FRPlot.Bottom, FDepth, FWallColor, FWallColor, (bool) false);
						SCMisc.Unit.Line3D(c, FRPlot.Left, FRPlot.Bottom, FRPlot.Right, FRPlot.Bottom, FDepth, FWallColor, FWallColor, (bool) false);
						SCMisc.Unit.Line3D(c, FRPlot.Left, zeroLineY, FRPlot.Right, zeroLineY, FDepth, FWallColor, FWallColor, (bool) true);
					}
					else
					{
						SCMain.Unit.Bar(c, FRPlot.Left, FRPlot.Top, FRPlot.Right, FRPlot.Bottom, FWallColor, (bool) false);
					}
				}
			}
			/*unchecked*/H = (int) c.TextHeight("Wg"); 
			THH = H / 2; 
			W = H / 4; 
			c.Brush.Style = TBrushStyle.bsClear;
			if ((FXAxis & SCMisc.TAxisOptions.aoVisible) != 0)
			{
				if (!DrawText && (FXAxis & SCMisc.TAxisOptions.aoLine) != 0)
				{
					c.Pen.Color = ForeColor;
					SCMain.Unit.Line2D(c, FRPlot.Left, FRPlot.Bottom, FRPlot.Right, FRPlot.Bottom);
				}
				for (int l = FLeftVP; l <= FRightVP; l ++)
				{
					if (DrawText)
					{
						if ((FXAxis & SCMisc.TAxisOptions.aoLabel) != 0)
						{
							str = get_PointLabels(l);
							if (bTextShow)
							{
								SCMain.Unit.TextOutAngle(c, FXPos[l] - THH, FRPlot.Bottom + c.TextWidth(str) + THH, 900, str);
							}
							else
							{
								// Staggered labels put the even points one line lower.
								j = FRPlot.Bottom + THH; 
								if (bTextFixed && (l & 1) == 0)
								{
									j = j + H;
								}
								// DrawHText runs twice. First, into an empty rectangle, it gives
								// the label's width and height. Then the rectangle is centred
								// under the point and the text is drawn.
								R = Borland.Vcl.Types.Unit.Rect(0, 0, 0, 0);
								str = "<center>" + str;
								SCHint.Unit.DrawHText(c, str, ref R, (bool) false);
								R.Left = FXPos[l] - R.Right / 2; 
								R.Top = j; 
								R.Right = R.Right + R.Left; 
								R.Bottom = R.Bottom + j;
								SCHint.Unit.DrawHText(c, str, ref R, (bool) true);
							}
						}
					}
					else
					{
						if ((FXAxis & SCMisc.TAxisOptions.aoGrid) != 0)
						{
							c.Pen.Color = FXGridColor;
							// The X grid lines run on the back wall. In 3D each line then
							// continues with LineTo down to the point on the front floor.
							SCMain.Unit.Line2D(c, FXPos[l] + FDepth, FRPlot.Top - FDepth, FXPos[l] + FDepth, FRPlot.Bottom - FDepth);
							if (Chart3D)
							{
								c.LineTo(FXPos[l], FRPlot.Bottom);
							}
						}
						if ((FXAxis & SCMisc.TAxisOptions.aoTick) != 0)
						{
							c.Pen.Color = ForeColor;
							SCMain.Unit.Line2D(c, FXPos[l], FRPlot.Bottom - W, FXPos[l], FRPlot.Bottom + W);
						}
					}
				}
			}
			if (showY1 && (FY1Axis & SCMisc.TAxisOptions.aoVisible) != 0)
			{
				if (!DrawText && (FY1Axis & SCMisc.TAxisOptions.aoLine) != 0)
				{
					c.Pen.Color = ForeColor;
					SCMain.Unit.Line2D(c, FRPlot.Left, FRPlot.Top, FRPlot.Left, FRPlot.Bottom);
				}
				// These are the same steps that YLabelWidth measured, so the reserved room fits
				// these labels.
				if (FDiv1 > 0)
					V = FMax1 + FDiv1;
				else
					V = FMin1 + FDiv1;
				n = (int) Math.Abs(FScale1 / FDiv1);
				bDrawLog = FYLog[0] > 0;
				for (int l = 0; l <= n; l ++)
				{
					V = V - FDiv1;
					// Example: FMin1 0, FScale1 100, FPlotHeight 200, bottom 250 put the value 40
					// at Y = 170.
					Y = FRPlot.Bottom - (int) Math.Round((double) ((V - FMin1) / FScale1) * FPlotHeight);
					if (DrawText)
					{
						if ((FY1Axis & SCMisc.TAxisOptions.aoLabel) != 0)
						{
							if (bDrawLog)
							{
								str = ValueLabelF(TYAxis.yaLeft, (float) Math.Pow(FYLog[0], V));
							}
							else
							{
								str = ValueLabelF(TYAxis.yaLeft, V);
							}
							c.TextOut(FRPlot.Left - THH - c.TextWidth(str), Y - THH, str);
						}
					}
					else
					{
						// The first and last steps fall on the plot edges, so grid lines are drawn
						// only between them.
						if ((FY1Axis & SCMisc.TAxisOptions.aoGrid) != 0 && (FOptions & TCOptions.coHideWall) == 0 && l > 0 && l < n)
						{
							c.Pen.Color = FY1GridColor;
							SCMain.Unit.Line2D(c, FRPlot.Right + FDepth, Y - FDepth, FRPlot.Left + FDepth, Y - FDepth);
							if (Chart3D)
							{
								c.LineTo(FRPlot.Left, Y);
							}
						}
						if ((FY1Axis & SCMisc.TAxisOptions.aoTick) != 0)
						{
							c.Pen.Color = ForeColor;
							SCMain.Unit.Line2D(c, FRPlot.Left - W, Y, FRPlot.Left + W, Y);
						}
					}
				}
			}
			if (showY2 && (FY2Axis & SCMisc.TAxisOptions.aoVisible) != 0)
			{
				if (!DrawText && (FY2Axis & SCMisc.TAxisOptions.aoLine) != 0)
				{
					c.Pen.Color = ForeColor;
					// The right axis line stands on the back wall in 3D, so it is moved by the
					// depth.
					SCMain.Unit.Line2D(c, FRPlot.Right + FDepth, FRPlot.Top - FDepth, FRPlot.Right + FDepth, FRPlot.Bottom - FDepth);
				}
				if (FDiv2 > 0)
					V = FMax2 + FDiv2;
				else
					V = FMin2 + FDiv2;
				n = (int) Math.Abs(FScale2 / FDiv2);
				bDrawLog = FYLog[1] > 0;
				for (int l = 0; l <= n; l ++)
				{
					V = V - FDiv2;
					Y = FRPlot.Bottom - (int) Math.Round((double) ((V - FMin2) / FScale2) * FPlotHeight);
					if (DrawText)
					{
						if ((FY2Axis & SCMisc.TAxisOptions.aoLabel) != 0)
						{
							if (bDrawLog)
							{
								str = ValueLabelF(TYAxis.yaRight, (float) Math.Pow(FYLog[1], V));
							}
							else
							{
								str = ValueLabelF(TYAxis.yaRight, V);
							}
							// Right labels follow the axis line onto the back wall.
							c.TextOut(FRPlot.Right + THH + FDepth, Y - THH - FDepth, str);
						}
					}
					else
					{
						if ((FY2Axis & SCMisc.TAxisOptions.aoGrid) != 0 && (FOptions & TCOptions.coHideWall) == 0 && l > 0 && l < n)
						{
							c.Pen.Color = FY2GridColor;
							SCMain.Unit.Line2D(c, FRPlot.Right + FDepth, Y - FDepth, FRPlot.Left + FDepth, Y - FDepth);
							if (Chart3D)
							{
								c.LineTo(FRPlot.Left, Y);
							}
						}
						if ((FY2Axis & SCMisc.TAxisOptions.aoTick) != 0)
						{
							c.Pen.Color = ForeColor;
							SCMain.Unit.Line2D(c, FRPlot.Right - W + FDepth, Y - FDepth, FRPlot.Right + W + FDepth, Y - FDepth);
						}
					}
				}
			}
		}
		/// <summary>
		/// In cmDrawSArea only the stored hit rectangle is outlined. Otherwise each visible point's
		/// stack is drawn, or tested from right to left with points skipped by X.
		/// </summary>
		protected internal bool DrawBar(TCanvas c, int ARow, SCMain.TCMode Mode, TPoint P, ref SCMain.TSArea ASArea)
		{
			bool result = false;
			int i = 0, j = 0, k = 0, x = 0, w = 0, d = 0;
			if ((Mode == SCMain.TCMode.cmDrawSArea))
			{
				SCMain.TBarStyle s = get_BarStyle(ASArea.Series);
				if (s != SCMain.TBarStyle.bsBar && s != SCMain.TBarStyle.bsCylinder)
					DrawBarPC(c, 0, 0, 0, 0, 0, FBDepth, 0, Mode, P, ref ASArea);
				else
					DrawBarBC(c, 0, 0, 0, 0, 0, FBDepth, 0, Mode, P, ref ASArea);
			}
			else
			{
				GetSeriesOnRow(ARow, ref i, ref j);
				if (Chart3D)
					/*unchecked*/k = CalcXPos(ARow);
				else
					k = 0;
				// Example: FBWidth 100 gives x = 50, w = 60 and d = 30, so each bar runs from 30
				// px left of the point to 30 px right.
				x = (int) (FBWidth / 2); 
				w = (int) Math.Round((double) /*unchecked*/(FBWidth * 0.6)); 
				d = w / 2;
				for (int h = 0; h <= FNVP - 1; h ++)
				{
					int s = 0;
					if ((Mode == SCMain.TCMode.cmCalcSArea))
					{
						s = FRightVP - h;
						// A point whose slot, widened by the bar depth, does not hold the mouse X
						// is skipped without drawing.
						if (P.X <= FXPos[s] - x || P.X >= FXPos[s] + x + FBDepth)
							continue;
					}
					else
						s = FLeftVP+h;
					SCMain.TBarStyle style = get_BarStyle(i);
					if (style != SCMain.TBarStyle.bsBar && style != SCMain.TBarStyle.bsCylinder)
						result = DrawBarPC(c, i, j, s, FXPos[s] - d, w, (int) FBDepth, k, Mode, P, ref ASArea);
					else
						result = DrawBarBC(c, i, j, s, FXPos[s] - d, w, (int) FBDepth, k, Mode, P, ref ASArea);
					if ((Mode == SCMain.TCMode.cmCalcSArea) & result)
					{
						break;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Stacks one point's series as flat bars or cylinders. Positives grow up from the zero
		/// line, with h tracking their top. Negatives grow down, with OldTop tracking their bottom.
		/// </summary>
		protected internal bool DrawBarBC(TCanvas c, int ASeries1, int ASeries2, int APoint, int XLeft, int BWidth, int BDepth, int Y0, SCMain.TCMode Mode, TPoint P, ref SCMain.TSArea ASArea)
		{
			int d = 0, h = 0, i = 0;
			bool b = false;
			TRect R = default(TRect), Rold = default(TRect);
			bool Cylinder = false, Shade = false;
			int OldTop = 0;
			int Series = 0;
			TColor c1 = TColor.clBlack, c2 = TColor.clBlack;
			// The focus outline uses the rectangle saved by the hit test.
			if ((Mode == SCMain.TCMode.cmDrawSArea))
			{
				if ((get_BarStyle(ASArea.Series) == SCMain.TBarStyle.bsCylinder))
					Unit.DrawCylinder(c, ASArea.R.Left, ASArea.R.Top, ASArea.R.Right, ASArea.R.Bottom, (int) BDepth, TColor.clBlack, (bool) true, (bool) true, (bool) false, (bool)Chart3D);
				else
					SCMain.Unit.Bar(c, ASArea.R.Left, ASArea.R.Top, ASArea.R.Right, ASArea.R.Bottom, TColor.clBlack, (bool) true);
			}
			else
			{
				Cylinder = (get_BarStyle(ASeries1) == SCMain.TBarStyle.bsCylinder);
				if (Mode == SCMain.TCMode.cmDraw && (FOptions & TCOptions.coBarShade) != 0)
					Shade = true;
				else
					Shade = false;
				R.Left = XLeft; 
				R.Right = XLeft + BWidth; 
				h = (int) zeroLineY - Y0; 
				OldTop = h; 
				Series = ASeries1;
				for (i = ASeries1; i <= ASeries2; i ++)
				{
					if (Mode == SCMain.TCMode.cmDraw)
					{
						c1 = get_ColorValues(i);
						c2 = SCMain.Unit.GetShadowColor(c1);
					}
					d = (int) (sdGetDraw(i, APoint, 1));
					if (d <= zeroLineY)
					{
						R.Bottom = h; 
						R.Top = d - Y0;
						/*unchecked*/h = (int) R.Top;
						Series = i;
						if (i > ASeries1)
							Rold = R;
					}
					else
					{
						R.Top = OldTop; 
						R.Bottom = d - Y0; 
						OldTop = R.Bottom;
					}
					// Rold keeps the rectangle of the last positive series, or of the first
					// series, for the cap hit test.
					if (i == ASeries1)
						Rold = R;
					if (Mode == SCMain.TCMode.cmDraw)
					{
						if (Cylinder)
						{
							Unit.DrawCylinder(c, R.Left, R.Top, R.Right, R.Bottom, (int) BDepth, c1, (bool) false, (bool) false, (bool) Shade, (bool) true);
							// After the last series the top gets a cap in the colour of the
							// highest positive series. In 2D a cylinder gets a line instead.
							if (i == ASeries2)
								if (Chart3D)
									Unit.DrawCylinder(c, R.Left, h, R.Right, h, (int) BDepth, get_ColorValues(Series), (bool) true, (bool) false, (bool) Shade, (bool) true);
								else
								{
									c.MoveTo(R.Left, h);
									c.LineTo(R.Right, h);
								}
						}
						else
						{
							if (Chart3D)
							{
								SCMain.Unit.Bar3D(c, R.Left, R.Top, R.Right, R.Bottom, (int) BDepth, c1, c2, (bool) false, (bool) true);
								if (i == ASeries2)
									SCMain.Unit.Bar3D(c, R.Left, h, R.Right, h, (int) BDepth, get_ColorValues(Series), TColor.clBlack, (bool) true, (bool) false);
							}
							else
								SCMain.Unit.Bar(c, R.Left, R.Top, R.Right, R.Bottom, c1, (bool) false);
						}
					}
					else
					{
						if (Cylinder)
							Unit.DrawCylinder(c, R.Left, R.Top, R.Right, R.Bottom, (int) BDepth, TColor.clBlack, (bool) false, (bool) false, (bool)false, (bool) true);
						else if (Chart3D)
						   SCMain.Unit.Bar3D(c, R.Left, R.Top, R.Right, R.Bottom, (int) BDepth, TColor.clBlack, TColor.clBlack, 
						       (bool) false, (bool) true);
						else
							SCMain.Unit.Bar(c, R.Left, R.Top, R.Right, R.Bottom, c1, (bool) false);
						// Without a hit, the loop ends with i one past ASeries2.
						b = FMB_IsBlack(P.X, P.Y);
						if (b)
						{
							break;
						}
					}
				}
				// In 3D the cap is tested last. On a hit it is credited to the highest positive
				// series with its rectangle.
				if ((Mode == SCMain.TCMode.cmCalcSArea && Chart3D) && !b)
				{
					i = Series; 
					R = Rold;
					if (Cylinder)
						Unit.DrawCylinder(c, R.Left, h, R.Right, h, (int) BDepth, TColor.clBlack, (bool) true, (bool) false, (bool) false, (bool) true);
					else
						SCMain.Unit.Bar3D(c, R.Left, h, R.Right, h, (int) BDepth, TColor.clBlack, TColor.clBlack, (bool) true, (bool) false);
					b = FMB_IsBlack(P.X, P.Y);
				}
				// The rectangle is stored so that DrawFocus can outline this segment later.
				if (b)
				{
					ASArea.Series = i; 
					ASArea.Point = (int) APoint; 
					ASArea.R = R;
				}
			}
			return b;
		}
		/// <summary>
		/// Draws or tests one point's stack as a pyramid (bsPyramid) or a cone (other non-bar
		/// styles). One shape spans the positive stack and another the negative stack. Each series
		/// is given the edge where the previous series on its side ended.
		/// </summary>
		protected internal bool DrawBarPC(TCanvas c, int ASeries1, int ASeries2, int APoint, int XLeft, int BWidth, int BDepth, int Y0, SCMain.TCMode Mode, TPoint P, ref SCMain.TSArea ASArea)
		{
			int d = 0, y = 0, i = 0;
			bool b = false;
			TRect R = default(TRect);
			TPoint[] Pnts = new TPoint[4];
			bool Cylinder = false, Shade = false;
			int OldTop = 0, NewTop = 0;
			TColor c1 = TColor.clBlack, c2 = TColor.clBlack;
			int k = 0, n = 0, w = 0, l = 0;
			b = false;
			if (Mode == SCMain.TCMode.cmDrawSArea)
			{
				// DrawBar passes Y0 as 0 in this mode, so the lift is recomputed from the selected
				// series' row.
				w = (int) GetRow(ASArea.Series);
				if (Chart3D)
					Y0 = (int) CalcXPos(w);
				else
					Y0 = 0;
				Cylinder = get_BarStyle(ASArea.Series) == SCMain.TBarStyle.bsPyramid;
				i = (int) sdGetDraw(ASArea.Series, ASArea.Point, 1);
				if (i < zeroLineY)
					if (Cylinder)
						Unit.DrawPyramid(c, ASArea.R.Left, ASArea.R.Top, ASArea.R.Right, zeroLineY-Y0, TDDirection.dUp, i-Y0, ASArea.R.Bottom, (int) BDepth, Left, Top, TColor.clBlack, TColor.clBlack, (bool) true, (bool)Chart3D);
					else
						Unit.Cone(c, ASArea.R.Left, ASArea.R.Top, ASArea.R.Right, zeroLineY-Y0, TDDirection.dUp, i-Y0, ASArea.R.Bottom, (int) BDepth, Left, Top, TColor.clBlack, (bool) true, (bool)false, (bool)Chart3D);
				else
					if (Cylinder)
					Unit.DrawPyramid(c, ASArea.R.Left, zeroLineY-Y0, ASArea.R.Right, ASArea.R.Bottom, TDDirection.dDown, ASArea.R.Top, i-Y0, (int) BDepth, Left, Top, TColor.clBlack, TColor.clBlack, (bool) true,(bool)Chart3D);
				else
					Unit.Cone(c, ASArea.R.Left, zeroLineY-Y0, ASArea.R.Right, ASArea.R.Bottom, TDDirection.dDown, ASArea.R.Top, i-Y0, (int) BDepth, Left, Top, TColor.clBlack, (bool) true, (bool)false, (bool)Chart3D);
			}
			else
			{
				Cylinder = get_BarStyle(ASeries1) == SCMain.TBarStyle.bsPyramid;
				if (Mode == SCMain.TCMode.cmCalcSArea)
				{
					c1 = TColor.clBlack;
					c2 = TColor.clBlack;
					Shade = false;
				}
				else
					 Shade = (FOptions & TCOptions.coBarShade) != 0;
				R.Left = XLeft; 
				R.Right = XLeft + BWidth; 
				k = (int) zeroLineY - Y0; 
				OldTop = (int) k; 
				NewTop = zeroLineY; 
				n = (int) zeroLineY;
				// NewTop becomes the top of the positive stack (the last value at or above the
				// zero line). n becomes the bottom of the negative stack.
				for (d = ASeries1; d <= ASeries2; d ++)
				{
					y = (int) sdGetDraw(d, APoint, 1);
					if (y <= zeroLineY)
						NewTop = y; 
					else
						n = y;
				}
				NewTop -= Y0; 
				n -= Y0; 
				R.Top = NewTop;
				for (int s = ASeries1; s <= ASeries2; s ++)
				{
					if (Mode == SCMain.TCMode.cmDraw)
					{
						d = s; 
						y = (int) sdGetDraw(d, APoint, 1); 
						c1 = get_ColorValues(d); 
						c2 = SCMain.Unit.GetShadowColor(c1);
					}
					else
					{
						// Hit tests go from the last series back. For each series, the previous
						// one on the same side is found; without one, the zero line is used as its
						// lower edge.
						d = ASeries2 + (ASeries1 - s);
						y = (int) sdGetDraw(d, APoint, 1);
						if (y < zeroLineY)
						{
							k = y;
							if (d == ASeries1)
								k = zeroLineY;
							else
							{
								for (l = d - 1; l >= ASeries1; l --)
								{
									k = (int) sdGetDraw(l, APoint, 1);
									if (k < zeroLineY && k >= y)
									{
										break;
									}
								}
								if (l < ASeries1 && y == k || k > zeroLineY)
									k = zeroLineY;
							}
							k -= Y0;
						}
						else if (y > zeroLineY)
						{
							OldTop = y;
							if (d == ASeries1)
								OldTop = zeroLineY;
							else
							{
								for (l = d - 1; l >= ASeries1; l --)
								{
									OldTop = (int) sdGetDraw(l, APoint, 1);
									if (OldTop > zeroLineY && OldTop <= y)
									{
										break;
									}
								}
								if (l < ASeries1 && y == OldTop || OldTop < zeroLineY)
									OldTop = zeroLineY;
							}
							OldTop -= Y0;
						}
					}
					if (y < zeroLineY)
					{
						R.Bottom = zeroLineY-Y0; 
						R.Top = NewTop;
						if (Cylinder)
							Unit.DrawPyramid(c, R.Left, R.Top, R.Right, R.Bottom, TDDirection.dUp, 0, k, (int) BDepth, 0, 0, c1, c2, (bool) false, (bool)Chart3D);
						else
							Unit.Cone(c, R.Left, R.Top, R.Right, R.Bottom, TDDirection.dUp, 0, k, (int) BDepth, 0, 0, c1, (bool) false, (bool) Shade, (bool)Chart3D);
						// In draw mode each series' top becomes the lower edge for the next
						// positive series; OldTop does the same for negatives.
						if (Mode == SCMain.TCMode.cmDraw)
						    k = y - Y0;
					}
					else if (y > zeroLineY)
					{
						R.Bottom = n; 
						R.Top = zeroLineY-Y0;
						if (Cylinder)
							Unit.DrawPyramid(c, R.Left, R.Top, R.Right, R.Bottom, TDDirection.dDown, OldTop, 0, (int) BDepth, 0, 0, c1, c2, (bool) false, (bool)Chart3D);
						else
							Unit.Cone(c, R.Left, R.Top, R.Right, R.Bottom, TDDirection.dDown, OldTop, 0, (int) BDepth, 0, 0, c1, (bool) false, (bool) Shade, (bool)Chart3D);
						if (Mode == SCMain.TCMode.cmDraw)
						    OldTop = y - Y0;
					}
					if (Mode == SCMain.TCMode.cmCalcSArea)
					{
						b = FMB_IsBlack(P.X, P.Y);
						if (b)
						{
							break;
						}
					}
				}
				// In 3D a stack with no positive values gets a face at the zero line: a
				// parallelogram for a pyramid or an ellipse for a cone. The brush colour is
				// restored afterwards.
				if ((Chart3D && NewTop == zeroLineY - Y0))
				{
					c1 = c.Brush.Color;
					if (Mode == SCMain.TCMode.cmDraw)
						c.Brush.Color = get_ColorValues(ASeries1);
					if (Cylinder)
					{
						Pnts[0] = Borland.Vcl.Types.Unit.Point(R.Left, R.Top);
						Pnts[1] = Borland.Vcl.Types.Unit.Point(R.Right, R.Top);
						Pnts[2] = Borland.Vcl.Types.Unit.Point(R.Right + BDepth, R.Top - BDepth);
						Pnts[3] = Borland.Vcl.Types.Unit.Point(R.Left + BDepth, Pnts[2].Y);
						c.Polygon(Pnts);
					}
					else
					{
						i = BDepth / 2;
						c.Ellipse(R.Left + i, zeroLineY - Y0 - BDepth, R.Right + i, zeroLineY-Y0);
					}
					c.Brush.Color = c1;
				}
				// The face is tested last; a hit there records the zero line as the segment's
				// lower edge.
				if ((Mode == SCMain.TCMode.cmCalcSArea && !(b)))
				{
					b = FMB_IsBlack(P.X, P.Y);
					if (b)
						k = (int) zeroLineY;
				}
				// The rectangle runs from the stack top to the hit segment's lower edge, or from
				// the upper edge to the stack bottom. DrawFocus passes it back in cmDrawSArea.
				if (b)
				{
					ASArea.Series = (int) d; 
					ASArea.Point = (int) APoint;
					if (y <= zeroLineY)
						ASArea.R = Borland.Vcl.Types.Unit.Rect(R.Left, NewTop, R.Right, k); 
					else
						ASArea.R = Borland.Vcl.Types.Unit.Rect(R.Left, OldTop, R.Right, n); 
				}
			}
			return b;
		}
		protected internal void NewSeries(TChartKind AKind, TYAxis AYAxis, TColor AColor, string ALabel)
		{
			// A series gets as many value slots as its kind needs and six attribute slots; the
			// last flag is set only for the 100 % kinds, which read percentages.
			sdNewSeries(Unit.NData[(byte) (int) AKind], 6, (bool) true, AKind >= TChartKind.ckS100Area);
			sdSetKind(NSeries, (int) (int) AKind);
			sdSetAData(NSeries, 1, (int) (int) AYAxis);
			// Defaults: bar style 0, marker style 1, marker size 3, pen width 1, pen style 0. The
			// Add methods overwrite some of these.
			sdSetAData(NSeries, 2, (int) 0);
			sdSetAData(NSeries, 3, (int) 1);
			sdSetAData(NSeries, 4, (int) 3);
			sdSetAData(NSeries, 5, (int) 1);
			sdSetAData(NSeries, 6, (int) 0);
			sdSetColor(NSeries, AColor);
			sdSetLabel(NSeries, ALabel);
		}
		/// <summary>
		/// The event accessors here forward to the base. They are marked Synchronized, so each call
		/// locks the instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public SCMain.TClickOnChartEvent get_OnClickOnChart()
		{
			return base.get_OnClickOnChart();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnClickOnChart(SCMain.TClickOnChartEvent Value)
		{
			base.set_OnClickOnChart(Value);
		}
		public event SCMain.TClickOnChartEvent OnClickOnChart {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				base.OnClickOnChart += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				base.OnClickOnChart -= value;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public SCMain.TGetHintEvent get_OnGetHint()
		{
			return base.get_OnGetHint();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnGetHint(SCMain.TGetHintEvent Value)
		{
			base.set_OnGetHint(Value);
		}
		public event SCMain.TGetHintEvent OnGetHint {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				base.OnGetHint += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				base.OnGetHint -= value;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnChange()
		{
			return base.get_OnChange();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnChange(TNotifyEvent Value)
		{
			base.set_OnChange(Value);
		}
		 
		public event TNotifyEvent OnChange {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				base.OnChange += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				base.OnChange -= value;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnAfterDraw()
		{
			return base.get_OnAfterDraw();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnAfterDraw(TNotifyEvent Value)
		{
			base.set_OnAfterDraw(Value);
		}
		 
		public event TNotifyEvent OnAfterDraw {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				base.OnAfterDraw += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				base.OnAfterDraw -= value;
			}
		}
		/// <summary>
		/// Align, Enabled, Font and the other control members below republish base members for the
		/// designer and forward unchanged.
		/// </summary>
		[Browsable(true)]
		[DefaultValue((short)0)]
		public TAlign Align
		  {
			 
			get
			{
				return base.Align;
			}
			 
			set
			{
				base.Align = (TAlign) value;
			}
		}
		 
		[SpecialName]
		public bool get_Enabled()
		{
			return base.Enabled;
		}
		 
		[SpecialName]
		public void set_Enabled(bool Value)
		{
			base.Enabled = (bool) Value;
		}
		 
		/// <summary>
		/// The stored_ methods forward the base's decision on whether a value is saved.
		/// </summary>
		public new bool stored_Enabled()
		{
			return base.stored_Enabled();
		}
		 
		[SpecialName]
		public TFont get_Font()
		{
			return base.Font;
		}
		 
		[SpecialName]
		public void set_Font(TFont Value)
		{
			base.Font = (TFont) Value;
		}
		 
		public new bool stored_Font()
		{
			return base.stored_Font();
		}
		 
		[DefaultValue((short)(-1))]
		[Browsable(true)]
		public bool ParentFont
		  {
			 
			get
			{
				return base.ParentFont;
			}
			 
			set
			{
				base.ParentFont = value;
			}
		}
		 
		[Browsable(true)]
		[DefaultValue((short)(-1))]
		public bool ParentShowHint
		  {
			 
			get
			{
				return base.ParentShowHint;
			}
			 
			set
			{
				base.ParentShowHint = value;
			}
		}
		 
		[Browsable(true)]
		public TPopupMenu PopupMenu
		  {
			 
			get
			{
				return base.PopupMenu;
			}
			 
			set
			{
				base.PopupMenu = value;
			}
		}
		 
		[SpecialName]
		public bool get_ShowHint()
		{
			return base.ShowHint;
		}
		 
		[SpecialName]
		public void set_ShowHint(bool Value)
		{
			base.ShowHint = Value;
		}
		 
		public new bool stored_ShowHint()
		{
			return base.stored_ShowHint();
		}
		 
		[SpecialName]
		public bool get_Visible()
		{
			return base.Visible;
		}
		 
		[SpecialName]
		public void set_Visible(bool Value)
		{
			base.Visible = Value;
		}
		 
		public new bool stored_Visible()
		{
			return base.stored_Visible();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnClick()
		{
			return base.OnClick;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnClick(TNotifyEvent Value)
		{
			base.OnClick = (TNotifyEvent) Value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public bool stored_OnClick()
		{
			return base.stored_OnClick();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnDblClick()
		{
			return base.OnDblClick;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnDblClick(TNotifyEvent Value)
		{
			base.OnDblClick = (TNotifyEvent) Value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDragDropEvent get_OnDragDrop()
		{
			return base.OnDragDrop;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnDragDrop(TDragDropEvent Value)
		{
			base.OnDragDrop = (TDragDropEvent) Value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDragOverEvent get_OnDragOver()
		{
			return base.OnDragOver;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnDragOver(TDragOverEvent Value)
		{
			base.OnDragOver = (TDragOverEvent) Value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TEndDragEvent get_OnEndDrag()
		{
			return base.OnEndDrag;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnEndDrag(TEndDragEvent Value)
		{
			base.OnEndDrag = (TEndDragEvent) Value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TMouseEvent get_OnMouseDown()
		{
			return base.OnMouseDown;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnMouseDown(TMouseEvent Value)
		{
			base.OnMouseDown = (TMouseEvent) Value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TMouseMoveEvent get_OnMouseMove()
		{
			return base.OnMouseMove;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnMouseMove(TMouseMoveEvent Value)
		{
			base.OnMouseMove = (TMouseMoveEvent) Value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TMouseEvent get_OnMouseUp()
		{
			return base.OnMouseUp;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnMouseUp(TMouseEvent Value)
		{
			base.OnMouseUp = (TMouseEvent) Value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TStartDragEvent get_OnStartDrag()
		{
			return base.OnStartDrag;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnStartDrag(TStartDragEvent Value)
		{
			base.OnStartDrag = (TStartDragEvent) Value;
		}
		[SpecialName]
		public TAnchors get_Anchors()
		{
			return base.Anchors;
		}
		[SpecialName]
		public void set_Anchors(TAnchors Value)
		{
			base.Anchors = (TAnchors) Value;
		}
		public new bool stored_Anchors()
		{
			return base.stored_Anchors();
		}
		/// <summary>
		/// The cast only restates the type; the value is passed through.
		/// </summary>
		[Browsable(true)]
		public TSizeConstraints Constraints
		  {
			 
			get
			{
				return (TSizeConstraints) base.Constraints;
			}
			 
			set
			{
				base.Constraints = (TSizeConstraints) value;
			}
		}
	}
}
