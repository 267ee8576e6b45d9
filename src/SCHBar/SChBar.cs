/*
 * Lays out, scales and draws a horizontal bar chart on top of TSCMain, with plain, stacked and 100
 * %-stacked rows in bar, cylinder, pyramid and cone styles, and supports hit-testing and hints.
 * CalcPlotArea groups series into rows (CalcRow), finds the value range (CalcMinMax) and sets the
 * plot rectangle, band edges, zero line, bar width and 3D depth. CalcChartData reads FPlotWidth
 * and FCScale from that step to turn values into x pixel ends, which it stores with sdSetDraw.
 * DrawChart, CalcSArea and DrawFocus then replay DrawHBar or DrawSHBar in one of three modes:
 * paint, find the bar under a point, or outline one bar. These steps share the row table, the
 * range fields and the layout fields, so the layout pass has to run before the data and drawing
 * passes.
 */
namespace SCHBar {
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;
using Borland.Vcl.Menus;
using Borland.Vcl.Controls;
using Borland.Vcl.Types;
using SCMain;
using SCMisc;

public partial class TSCHBar: TSCMain
 {
  // call from SCMain, indicate new number of series is given 
  protected internal override void NSeriesChanged(int NewSeries)
  {
    // no additional initialization needed
  }

  // call from SCMain, indicate new number of points is given 
  protected internal override void NPointChanged(int OldPoint)
  {
    // Only at design time: every series gets a random whole value from 1 to 9 at each point
    // (Random(9) yields 0..8), so the designer shows a sample chart, and the layout is then
    // recalculated.
    if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csDesigning) != 0)
    {
      for (int Series = 1; Series <= NSeries; Series++)
        for (int Point = 1; Point <= NPoint; Point++)
          sdSetValue(Series, Point, 1, (float)(Borland.Delphi.System.Unit.Random(9) + 1));
      CUpdate(TCStatus.csCalcAll);
    }
  }

  // legend label of the given series
  protected internal override String LegendLabel(int Index)
  {
    // The legend has one entry per series, so its label is the series label.
    return get_SeriesLabels(Index);
  }

  // public methods

  // Construction of the TSCHBar instance

  public TSCHBar(System.ComponentModel.Component AOwner): base(AOwner)
  {
    // The Y (value) axis gets a grid by default and the X (category) axis does not.
    FYAxis = TAxisOptions.aoVisible | TAxisOptions.aoLabel | TAxisOptions.aoLine | TAxisOptions.aoTick | TAxisOptions.aoGrid;
    FXAxis = TAxisOptions.aoVisible | TAxisOptions.aoLabel | TAxisOptions.aoLine | TAxisOptions.aoTick;
    FXGridColor = Borland.Vcl.Graphics.Unit.clBtnShadow;
    FYGridColor = Borland.Vcl.Graphics.Unit.clBtnShadow;
    FWallColor = Borland.Vcl.Graphics.Unit.clBtnFace;
    // Stacked totals are not in the default hint; DefaultHint shows them only when hoStackedValue
    // or hoStackedPercent is added.
    FHintOptions = THintOptions.hoSeries | THintOptions.hoPoint | THintOptions.hoValue | THintOptions.hoPercent | THintOptions.hoFocus;
    // Assigned directly, without SetPercent3D; 25 lies inside the 1..50 range that setter accepts.
    FPercent3D = 25;
    FXLabelPos = TXLabelPos.xlLeft;
    // With Enabled false, CalcMinMax takes the range from the data alone. Hooking OnChange makes
    // later edits of the range recalculate the layout.
    FYInit = new TYInitValue();
    FYInit.Min = 0;
    FYInit.Max = 0;
    FYInit.Enabled = false;
    FYInit.set_OnChange(InitValueChanged);
    // At design time one plain sample series is added, so the control is not empty on the form.
    if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csDesigning) != 0)
    {
      // design time での表示
      AddSeries(THKind.ckHBar, TBarStyle.bsBar, "Series 1", Borland.Vcl.Graphics.Unit.clBlue);
    }
    // Set after the sample series exists, because NPointChanged fills values only for series
    // already present.
    NPoint = 6;
  }

  /// <summary>
  /// Appends one series. Every call below addresses it as NSeries, so they depend on sdNewSeries
  /// having added it as the last series.
  /// </summary>
  public void AddSeries(THKind AKind, TBarStyle ABarStyle, String ALabel, TColor AColor)
  {
    // The last flag is true only for ckS100HBar, the same flag SetKind passes to sdReAllocData
    // when a series becomes 100 %-stacked, so the storage matches what a later kind change would
    // give.
    sdNewSeries(1, 1, true, (AKind == THKind.ckS100HBar));
    sdSetKind(NSeries, (byte)AKind);
    sdSetLabel(NSeries, ALabel);
    sdSetColor(NSeries, AColor);
    // The bar style is kept as a byte in slot 1 of the series' AData; GetBarStyle and SetBarStyle
    // read and write the same slot.
    sdSetAData(NSeries, 1, (byte)ABarStyle);
    CUpdate(TCStatus.csCalcAll);
  }

  /// <summary>
  /// Bar style per series number, exposed as an indexer named BarStyle. It is hidden from the
  /// property browser because it needs an index.
  /// </summary>
  [IndexerName("BarStyle")]
  [Browsable(false)]
  public TBarStyle this[int ASeries]
  {
    get
    {
      return GetBarStyle(ASeries);
    }
    set
    {
      SetBarStyle(ASeries, value);
    }
  }

  /// <summary>
  /// Kind per series; a change goes through SetKind, which reallocates the series' storage when
  /// ckS100HBar is entered or left.
  /// </summary>
  public THKind get_Kind(int ASeries)
  {
    return GetKind(ASeries);
  }

  public void set_Kind(int ASeries, THKind Value)
  {
    SetKind(ASeries, Value);
  }

  /// <summary>
  /// These accessors re-expose the base class's indexed label, colour and data accessors as public
  /// members and forward to them without change.
  /// </summary>
  public new String get_PointLabels(int APoint)
  {
    return base.get_PointLabels(APoint);
  }

  public new void set_PointLabels(int APoint, String Value)
  {
    base.set_PointLabels(APoint, Value);
  }

  public new TColor get_ColorValues(int ASeries)
  {
    return base.get_ColorValues(ASeries);
  }

  public new void set_ColorValues(int ASeries, TColor AColor)
  {
    base.set_ColorValues(ASeries, AColor);
  }

  public new float get_DataValues(int ASeries, int APoint)
  {
    return base.get_DataValues(ASeries, APoint);
  }

  public new void set_DataValues(int ASeries, int APoint, float Value)
  {
    base.set_DataValues(ASeries, APoint, Value);
  }


  /// <summary>
  /// Setting goes through SetOptions, which drops one of coRotateYLabel and coStaggerYLabel when
  /// both would be set.
  /// </summary>
  [Browsable(true)]
  public THCOptions Options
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

  /// <summary>
  /// Index 0 in SetCaption. In this horizontal layout the X caption is drawn rotated in a column
  /// left of the plot.
  /// </summary>
  [Browsable(true)]
  public String XCaption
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

  /// <summary>
  /// Index 1 in SetCaption; drawn centred below the plot.
  /// </summary>
  [Browsable(true)]
  public String YCaption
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

  /// <summary>
  /// Axis flags change the space reserved for labels, so the setter triggers a full recalculation.
  /// </summary>
  [Browsable(true)]
  public TAxisOptions XAxis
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
  public TAxisOptions YAxis
  {
    get
    {
      return FYAxis;
    }
    set
    {
      SetAxis(1, value);
    }
  }

  /// <summary>
  /// Colour setters request only a redraw (csRedraw), since colours do not change the layout.
  /// </summary>
  [Browsable(true)]
  public Borland.Vcl.Graphics.TColor WallColor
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
  public Borland.Vcl.Graphics.TColor XGridColor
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
  public Borland.Vcl.Graphics.TColor YGridColor
  {
    get
    {
      return FYGridColor;
    }
    set
    {
      SetColor(2, value);
    }
  }

  /// <summary>
  /// Values outside 1..50 are ignored by SetPercent3D without any error.
  /// </summary>
  [Browsable(true)]
  public Int32 Percent3D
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
  /// The stored range object drives CalcMinMax when its Enabled flag is set.
  /// </summary>
  [Browsable(true)]
  public TYInitValue YInitValue
  {
    get
    {
      return FYInit;
    }
    set
    {
      // The value must not be null, because its OnChange is set at once. The new object is wired
      // to this control, and the range is recalculated immediately.
      FYInit = value;
      FYInit.set_OnChange(InitValueChanged);
      InitValueChanged(this);
    }
  }

  /// <summary>
  /// Label position changes the space reserved around the plot, so the setter recalculates.
  /// </summary>
  [Browsable(true)]
  public TXLabelPos XLabelPos
  {
    get
    {
      return FXLabelPos;
    }
    set
    {
      SetXLabelPos(value);
    }
  }

  /// <summary>
  /// Only stored; DefaultHint and DrawFocus read it when a hint or focus is shown, so no
  /// recalculation is needed.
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
      FHintOptions = value;
    }
  }

  /// <summary>
  /// This and the following members are redeclared with new only to publish base members as
  /// browsable. Each simply forwards to the base.
  /// </summary>
  [Browsable(true)]
  public new int NSeries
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
  public new int NPoint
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
  public new int BorderWidth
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
  public new String TopCaption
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
  public new String BottomCaption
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
  public new Borland.Vcl.Graphics.TColor ForeColor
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
  public new Borland.Vcl.Graphics.TColor BackColor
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
  public new TLegend Legend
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
  public new TAntiAlias AntiAlias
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

  [DefaultValue((short)(-1))]
  [Browsable(true)]
  public new Boolean Chart3D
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

  [Browsable(true)]
  public new string ValueFormat
  {
    get
    {
      return base.ValueFormat;
    }
    set
    {
      base.ValueFormat = value;
    }
  }

  /// <summary>
  /// Events and accessors below forward to the base. Synchronized makes each instance accessor lock
  /// on the control while it runs.
  /// </summary>
  public new event TClickOnChartEvent OnClickOnChart
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      base.OnClickOnChart += value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      base.OnClickOnChart -= value;
    }
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TClickOnChartEvent get_OnClickOnChart()
  {
    return base.get_OnClickOnChart();
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnClickOnChart(TClickOnChartEvent Value)
  {
    base.set_OnClickOnChart(Value);
  }

  public new event TGetHintEvent OnGetHint
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      base.OnGetHint += value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      base.OnGetHint -= value;
    }
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TGetHintEvent get_OnGetHint()
  {
    return base.get_OnGetHint();
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnGetHint(TGetHintEvent Value)
  {
    base.set_OnGetHint(Value);
  }

  public new event TNotifyEvent OnChange
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      base.OnChange += value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      base.OnChange -= value;
    }
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TNotifyEvent get_OnChange()
  {
    return base.get_OnChange();
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnChange(TNotifyEvent Value)
  {
    base.set_OnChange(Value);
  }

  public new event TNotifyEvent OnAfterDraw
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      base.OnAfterDraw += value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      base.OnAfterDraw -= value;
    }
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TNotifyEvent get_OnAfterDraw()
  {
    return base.get_OnAfterDraw();
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnAfterDraw(TNotifyEvent Value)
  {
    base.set_OnAfterDraw(Value);
  }

  [Browsable(true)]
  [DefaultValue((short)0)]
  public new TAlign Align
  {
    get
    {
      return base.Align;
    }
    set
    {
      base.Align = value;
    }
  }

  /// <summary>
  /// Property-style accessor methods that forward to the base property and to the base's stored_
  /// check, which decides whether the value is streamed.
  /// </summary>
  public Boolean get_Enabled()
  {
    return base.Enabled;
  }

  public void set_Enabled(Boolean Value)
  {
    base.Enabled = Value;
  }

  public Boolean stored_Enabled()
  {
    return base.stored_Enabled();
  }

  public Borland.Vcl.Graphics.TFont get_Font()
  {
    return base.Font;
  }

  public void set_Font(Borland.Vcl.Graphics.TFont Value)
  {
    base.Font = Value;
  }

  public Boolean stored_Font()
  {
    return base.stored_Font();
  }

  [DefaultValue((short)(-1))]
  [Browsable(true)]
  public new Boolean ParentFont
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

  [DefaultValue((short)(-1))]
  [Browsable(true)]
  public new Boolean ParentShowHint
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
  public new TPopupMenu PopupMenu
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

  public Boolean get_ShowHint()
  {
    return base.ShowHint;
  }

  public void set_ShowHint(Boolean Value)
  {
    base.ShowHint = Value;
  }

  public Boolean stored_ShowHint()
  {
    return base.stored_ShowHint();
  }

  public Boolean get_Visible()
  {
    return base.Visible;
  }

  public void set_Visible(Boolean Value)
  {
    base.Visible = Value;
  }

  public Boolean stored_Visible()
  {
    return base.stored_Visible();
  }

  /// <summary>
  /// Handler accessors for the inherited mouse, click and drag events, forwarded to the base
  /// properties under an instance lock.
  /// </summary>
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TNotifyEvent get_OnClick()
  {
    return base.OnClick;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnClick(TNotifyEvent Value)
  {
    base.OnClick = Value;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new Boolean stored_OnClick()
  {
    return base.stored_OnClick();
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TNotifyEvent get_OnDblClick()
  {
    return base.OnDblClick;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnDblClick(TNotifyEvent Value)
  {
    base.OnDblClick = Value;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TDragDropEvent get_OnDragDrop()
  {
    return base.OnDragDrop;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnDragDrop(TDragDropEvent Value)
  {
    base.OnDragDrop = Value;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TDragOverEvent get_OnDragOver()
  {
    return base.OnDragOver;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnDragOver(TDragOverEvent Value)
  {
    base.OnDragOver = Value;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TEndDragEvent get_OnEndDrag()
  {
    return base.OnEndDrag;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnEndDrag(TEndDragEvent Value)
  {
    base.OnEndDrag = Value;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TMouseEvent get_OnMouseDown()
  {
    return base.OnMouseDown;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnMouseDown(TMouseEvent Value)
  {
    base.OnMouseDown = Value;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TMouseMoveEvent get_OnMouseMove()
  {
    return base.OnMouseMove;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnMouseMove(TMouseMoveEvent Value)
  {
    base.OnMouseMove = Value;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TMouseEvent get_OnMouseUp()
  {
    return base.OnMouseUp;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnMouseUp(TMouseEvent Value)
  {
    base.OnMouseUp = Value;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TStartDragEvent get_OnStartDrag()
  {
    return base.OnStartDrag;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnStartDrag(TStartDragEvent Value)
  {
    base.OnStartDrag = Value;
  }

  public TAnchors get_Anchors()
  {
    return base.Anchors;
  }

  public void set_Anchors(TAnchors Value)
  {
    base.Anchors = Value;
  }

  public Boolean stored_Anchors()
  {
    return base.stored_Anchors();
  }

  /// <summary>
  /// Size constraints forwarded to the base control.
  /// </summary>
  [Browsable(true)]
  public new Borland.Vcl.Controls.TSizeConstraints Constraints
  {
    get
    {
      return base.Constraints;
    }
    set
    {
      base.Constraints = value;
    }
  }

  // public methods end

  // protected and internal methods

  // set procedures

  internal void SetAxis(int Index, TAxisOptions Value)
  {
    // 0 selects the X axis and 1 the Y axis. Any other index changes nothing but still
    // recalculates.
    switch (Index)
   {
      case 0:
        FXAxis = Value;
        break;
      case 1:
        FYAxis = Value;
        break;
    }
    CUpdate(TCStatus.csCalcAll);
  }

  /// <summary>
  /// Equal values return early. Otherwise the new set is stored and the layout is recalculated.
  /// </summary>
  internal void SetOptions(THCOptions Value)
  {
    if (Value != FOptions)
    {
      // Rotate and stagger exclude each other: the flag that was already set gives way to the
      // newly requested one. Example: FOptions {Rotate}, Value {Rotate, Stagger} gives {Stagger}.
      // If neither flag was set before, the value is kept as given; DrawBackground then applies
      // rotation first.
      if (((FOptions & THCOptions.coRotateYLabel) != 0) && ((Value & THCOptions.coStaggerYLabel) != 0))
        Value = (Value & (~THCOptions.coRotateYLabel));
      else if (((FOptions & THCOptions.coStaggerYLabel) != 0) && ((Value & THCOptions.coRotateYLabel) != 0))
        Value = (Value & (~THCOptions.coStaggerYLabel));
      
      FOptions = Value;
      CUpdate(TCStatus.csCalcAll);
    }
  }

  /// <summary>
  /// 0 selects the wall, 1 the X grid and 2 the Y grid colour. Any other index only redraws.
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
        FYGridColor = Value;
        break;
    }
    CUpdate(TCStatus.csRedraw);
  }

  /// <summary>
  /// Recalculates because CalcPlotArea reserves a column or row only for a non-empty caption.
  /// </summary>
  internal void SetCaption(int Index, String Value)
  {
    switch (Index)
   {
      case 0:
        FXCaption.cpLabel = Value;
        break;
      case 1:
        FYCaption.cpLabel = Value;
        break;
    }
    CUpdate(TCStatus.csCalcAll);
  }

  /// <summary>
  /// Any index other than 0 or 1 returns null.
  /// </summary>
  internal String GetCaption(int Index)
  {
    String result = default;
    switch (Index)
   {
      case 0:
        result = FXCaption.cpLabel;
        break;
      case 1:
        result = FYCaption.cpLabel;
        break;
    }
    return result;
  }

  /// <summary>
  /// Accepts 1..50 only. Example: 60 or 0 is dropped and the old value stays. An accepted value
  /// recalculates even when it equals the current one.
  /// </summary>
  internal void SetPercent3D(int Value)
  {
    if ((Value > 0) && (Value <= 50))
   {
      FPercent3D = Value;
      CUpdate(TCStatus.csCalcAll);
    }
  }

  /// <summary>
  /// Equal values are skipped, so the layout is recalculated only on a real change.
  /// </summary>
  internal void SetXLabelPos(TXLabelPos Value)
  {
    if (Value != FXLabelPos)
   {
      FXLabelPos = Value;
      CUpdate(TCStatus.csCalcAll);
    }
  }

  // required by YInitValue
  internal void InitValueChanged(System.Object Sender)
  {
    // Any change to the initial range can move FMin, FMax and FDiv, so the whole layout is
    // rebuilt.
    CUpdate(TCStatus.csCalcAll);
  }

  /// <summary>
  /// Byte comparison against the stored slot skips the recalculation when the style is unchanged.
  /// </summary>
  internal void SetBarStyle(int ASeries, TBarStyle Value)
  {
    if ((byte)sdGetAData(ASeries, 1) != (byte)Value)
    {
      sdSetAData(ASeries, 1, (byte)Value);
      CUpdate(TCStatus.csCalcAll);
    }
  }

  /// <summary>
  /// Reads the same AData slot 1 that AddSeries and SetBarStyle write.
  /// </summary>
  internal TBarStyle GetBarStyle(int ASeries)
  {
    return (TBarStyle)(byte)sdGetAData(ASeries, 1);
  }

  /// <summary>
  /// Nothing happens when the kind is unchanged. Leaving ckS100HBar reallocates the series without
  /// the percent flag, and entering it reallocates with the flag. Switching between two other kinds
  /// keeps the existing storage.
  /// </summary>
  internal void SetKind(int ASeries, THKind Value)
  {
    if ((byte)sdGetKind(ASeries) != (byte)Value)
    {
      // 圧縮棒グラフでなくなった時
      if ((byte)sdGetKind(ASeries) == (byte)THKind.ckS100HBar)
        sdReAllocData(ASeries, 1, 1, true, false);
      
      // 圧縮棒グラフになった時：データ用の領域を余分に確保する。
      if (Value == THKind.ckS100HBar)
        sdReAllocData(ASeries, 1, 1, true, true);
      
      // The kind is stored only after reallocation, so the first test above still sees the old
      // kind.
      sdSetKind(ASeries, (byte)Value);
      CUpdate(TCStatus.csCalcAll);
    }
  }

  /// <summary>
  /// Kinds are stored as bytes and cast back to THKind here.
  /// </summary>
  internal THKind GetKind(int ASeries)
  {
    return (THKind)(byte)sdGetKind(ASeries);
  }

  // calculate area for series data and other miscellaneus informations required for series
  protected internal override void CalcPlotArea(TCanvas ACanvas, TRect ARect)
  {
    var Extent = default(int); var Span = default(int); var Space = default(int);
    float Value;
    FRPlot = ARect;
    // hb is halved before scaling, so it is half the unscaled height times FFontScale. Example:
    // text height 13 and scale 2 give hb 6*2 = 12 and hh 26.
    int hh = ACanvas.TextHeight("Wg");
    int hb = hh / 2;
    hh = (hh * FFontScale);
    hb = (hb * FFontScale);
    
    // 各 series の値の要素数を調べる。
    CalcRow();
    // With no series only the row table is updated and the rest of the layout keeps its earlier
    // values; DrawChart returns early on the same condition.
    if (NSeries == 0)
      return;
    
    // set maximum and minimum values
    CalcMinMax();
    
    // caption に関する計算
    if (!String.IsNullOrEmpty(FXCaption.cpLabel))
   {
      // The rotated X caption takes a column of hh + hb on the left; its x is fixed here and its y
      // is set at draw time.
      FXCaption.CaptionX = FRPlot.Left;
      FRPlot.Left = FRPlot.Left + (hh + hb);
    }
    if (!String.IsNullOrEmpty(FYCaption.cpLabel))
   {
      // The Y caption takes one line at the bottom. Its y is fixed here, and DrawBackground
      // centres its x.
      FYCaption.CaptionY = FRPlot.Bottom - hh;
      FRPlot.Bottom = FRPlot.Bottom - hh;
    }
    
    // Only left-placed category labels need a column; top and middle labels are drawn inside the
    // plot.
    if ((FXAxis & TAxisOptions.aoVisible) != 0 && (FXAxis & TAxisOptions.aoLabel) != 0)
    {
      // X 軸ラベルが表示される時
      // X ラベルの位置を計算：位置が左の時
      Span = 0;
      // When every series has its own band (F1PointHBar), the bands are labelled with series
      // labels, otherwise with point labels; the widest label plus hb sets the column width.
      if (FXLabelPos == TXLabelPos.xlLeft)
      {
        // label の最大文字幅を求める。
        if (F1PointHBar)
        {
          for (int Series = 1; Series <= NSeries; Series++)
          {
            // Widths are scaled by FFontScale, like hh and hb, so the reserved column fits the
            // scaled text.
            Extent = ACanvas.TextWidth(get_SeriesLabels(Series)) * FFontScale;
            if (Extent > Span)
           {
              Span = Extent;
            }
          }
        }
        else
        {
          for (int Point = 1; Point <= NPoint; Point++)
          {
            Extent = ACanvas.TextWidth(get_PointLabels(Point)) * FFontScale;
            if (Extent > Span)
           {
              Span = Extent;
            }
          }
        }
        Span = Span + hb;
        FRPlot.Left = FRPlot.Left + Span;
      }
    }
    
    // The value labels sit below the plot: one line high, two when staggered. When rotated, the
    // row is as high as the widest label text, measured at the same levels DrawBackground draws.
    if (((FYAxis & TAxisOptions.aoVisible) != 0) && ((FYAxis & TAxisOptions.aoLabel) != 0))
    {
      // Y 軸ラベルが表示される時
      Space = hh;
      if (((FOptions & THCOptions.coStaggerYLabel) != 0))
        // YLabel をずらして表示する時
        Space = Space + hh;
      
      if (((FOptions & THCOptions.coRotateYLabel) != 0))
      {
        // Y ラベルが回転して表示される時
        Space = 0;
        // Starts one step past the end, so the first subtraction lands on FMax (or FMin when FDiv
        // is negative). Example: FMax 100, FMin 0, FDiv 20 starts at 120, and steps 0..5 measure
        // 100, 80, 60, 40, 20, 0.
        if (FDiv > 0.0f)
          Value = FMax + FDiv;
        else
          Value = FMin + FDiv;
        
        for (int Step = 0; Step <= Math.Round(Math.Abs((float)(FCScale / FDiv))); Step++)
       {
          Value = Value - FDiv;
          Extent = ACanvas.TextWidth(ValueLabelF(Value)) * FFontScale;
          if (Extent > Space)
          {
            Space = Extent;
          }
        }
      }
      Space = Space + hb;
      FRPlot.Bottom = FRPlot.Bottom - Space;
    }
    
    // Both depths stay zero in 2D, so the 3D offsets below have no effect on the 2D drawing.
    FDepth = 0;
    FBDepth = 0;
    // Depth is Percent3D percent of one bar's share of the plot height. Example: height 300, 6
    // points, 1 row gives 300/6 = 50, and 50*0.25 = 12.5, which rounds to 12 (Math.Round rounds
    // halves to even). The plot then loses 12 px at the top and right, and FBDepth is 12 - 4 = 8.
    if (Chart3D)
    {
      // height of Plot area
      Extent = FRPlot.Bottom - FRPlot.Top;
      
      // number of bars
      // 1 point merge の時は、NSeries 個
      // そうでないときは、NPoint * FNRow 個
      if (F1PointHBar)
        Span = NSeries;
      else
        Span = NPoint * FNRow;
      
      // number of blank space
      if (FXLabelPos == TXLabelPos.xlTop)
      {
        // With top labels, one text line per band is taken out of the height before the depth is
        // worked out.
        if (F1PointHBar)
          Space = NSeries * hh;
        else
          Space = NPoint * hh;
        Extent = Extent - Space;
      }
      
      // ratio for 3D display
      Value = FPercent3D * 0.01f;
      
      // 3D 表示の時の奥行き depth
      FDepth = (int)(Math.Round(((double)Extent / (double)Span) * Value));
      FRPlot.Top = FRPlot.Top + FDepth;
      FRPlot.Right = FRPlot.Right - FDepth;
      
      // 3D 表示の時の背後の壁
      // depth may be / 3
      FBDepth = FDepth - (FDepth / 3);
    }
    
    // graph の幅、0 の位置などを計算する。
    FPlotWidth = FRPlot.Right - FRPlot.Left;
    // When the range spans zero, the zero line is placed proportionally. Example: FMin -50, FMax
    // 150 (FCScale 200) and width 400 give Left + 100. Otherwise it sits at the left edge when
    // FDiv is positive, else at the right edge.
    if (FMax > 0.0f && FMin < 0.0f)
   {
      ZeroPosition = (int)(FRPlot.Left + Math.Round(-(double)FMin / FCScale * FPlotWidth));
    }
    else
    {
      if (FDiv > 0.0f)
        ZeroPosition = FRPlot.Left;
      else
        ZeroPosition = FRPlot.Right;
    }
    
    // One more entry than bands, because FYPos holds band edges, not centres.
    if (F1PointHBar)
   {
      Array.Resize(ref FYPos, NSeries + 1);
    }
    else
    {
      Array.Resize(ref FYPos, NPoint + 1);
    }
    
    // 値のある点の y 位置
    Span = FRPlot.Bottom - FRPlot.Top;
    // Edges run from the bottom up, so point or series 1 is the lowest band. Example: Bottom 400,
    // Top 100, 6 bands give 400, 350, …, 100.
    if (F1PointHBar)
   {
      for (int Series = 0; Series <= NSeries; Series++)
     {
        FYPos[Series] = (int)(FRPlot.Bottom - Math.Round(((double)Series / (double)NSeries) * Span));
      }
    }
    else
   {
      for (int Point = 0; Point <= NPoint; Point++)
     {
        FYPos[Point] = (int)(FRPlot.Bottom - Math.Round(((double)Point / (double)NPoint) * Span));
      }
    }
    
    // bar の幅と gap
    Extent = FYPos[0] - FYPos[1];
    // Top labels take a text line out of each band before the bar width is taken from it.
    if (FXLabelPos == TXLabelPos.xlTop)
      Extent = Extent - hh;
    
    // Bars fill 70 % of the band and the rest is split into equal gaps. Example: band 50 gives
    // width 35 and gap 7. With 2 rows, each row's bar is 35/2 = 17 px, and GetYPos stacks them
    // upward.
    FBWidth = (int)Math.Round(Extent * 0.7);
    FBGap = (Extent - FBWidth) / 2;
    if (!F1PointHBar)
   {
      FBWidth = FBWidth / FNRow;
    }
  }

  // calculate series data
  protected internal override void CalcChartData()
  {
    float Value;
    var FirstSeries = default(int); var LastSeries = default(int);
    float PosSum; float NegSum; float Scale;
    // Pixels per value unit; FPlotWidth and FCScale come from CalcPlotArea and CalcMinMax.
    Scale = (float)((double)FPlotWidth / FCScale);
    
    for (int Row = 0; Row < FNRow; Row++)
   {
      GetSeriesOnRow(Row, ref FirstSeries, ref LastSeries);
      // CalcRow puts only series of one kind on a row, so the first series' kind stands for the
      // row. A plain row has one series: x = Left + (v - FMin)*Scale, e.g. FMin -50, Scale 2, v
      // 100 gives Left + 300.
      if (get_Kind(FirstSeries) == THKind.ckHBar)
     {
        for (int Point = 1; Point <= NPoint; Point++)
       {
          sdSetDraw(FirstSeries, Point, 1, (int)(FRPlot.Left + Math.Round((sdGetValue(FirstSeries, Point, 1) - FMin) * Scale)));
        }
      }
      else
     {
        for (int Point = 1; Point <= NPoint; Point++)
       {
          // Positive and negative segments pile up separately from zero. Raw values are used for
          // ckSHBar and percents otherwise. Example: values 30, -10, 20 end at running sums 30,
          // -10 and 50.
          PosSum = 0.0f;
          NegSum = 0.0f;
          for (int Series = FirstSeries; Series <= LastSeries; Series++)
         {
            if (get_Kind(FirstSeries) == THKind.ckSHBar)
              Value = sdGetValue(Series, Point, 1);
            else
              Value = sdGetPercent(Series, Point);
            
            if (Value >= 0)
            {
              PosSum = PosSum + Value;
              sdSetDraw(Series, Point, 1, (int)(FRPlot.Left + Math.Round((PosSum - FMin) * Scale)));
            }
            else
            {
              NegSum = NegSum + Value;
              sdSetDraw(Series, Point, 1, (int)(FRPlot.Left + Math.Round((NegSum - FMin) * Scale)));
            }
          }
        }
      }
    }
  }

  // draw chart
  protected internal override void DrawChart(TCanvas ACanvas, Boolean DrawText)
  {
    TSArea ASArea = default(TSArea);
    // Called once with DrawText true for the text pass (captions, axis labels and X labels) and
    // once with false for the graphics pass (wall, grid, ticks and bars).
    if (NSeries == 0)
      return;
    // background
    DrawBackground(ACanvas, DrawText);
    if (DrawText)
      DrawXLabel(ACanvas);
    else
   {
      // draw series
      for (int Row = 0; Row <= FNRow - 1; Row++)
     {
        // FRow[Row] is the row's first series, and its kind picks the plain or stacked routine.
        if (get_Kind(FRow[Row]) == THKind.ckHBar)
          DrawHBar(ACanvas, Row, TCMode.cmDraw, Borland.Vcl.Types.Unit.Point(0, 0), ref ASArea);
        else
          DrawSHBar(ACanvas, Row, TCMode.cmDraw, Borland.Vcl.Types.Unit.Point(0, 0), ref ASArea);
      }
      // The zero line is drawn after the bars, so it stays visible over them.
      ACanvas.MoveTo(ZeroPosition, FRPlot.Top);
      ACanvas.LineTo(ZeroPosition, FRPlot.Bottom);
    }
  }

  // calculate SArea containing given point
  protected internal override Boolean CalcSArea(TCanvas ACanvas, TPoint APoint, ref TSArea ASArea)
  {
    var Row = default(int);
    Boolean Found = false;
    // Rows are tried from the last to the first, the reverse of drawing order, so where bars
    // overlap the one drawn last is found. With no rows, Found stays false.
    for (Row = FNRow - 1; Row >= 0; Row--)
    {
      if (get_Kind(FRow[Row]) == THKind.ckHBar)
        Found = DrawHBar(ACanvas, Row, TCMode.cmCalcSArea, APoint, ref ASArea);
      else
        Found = DrawSHBar(ACanvas, Row, TCMode.cmCalcSArea, APoint, ref ASArea);
      if (Found)
     {
        break;
      }
    }
    return Found;
  }

  // generate default hint
  protected internal override String DefaultHint(TSArea ASArea)
  {
    // Lines are joined with "<br>", and the trailing one is cut off at the end.
    String result = ""; float Value; var Text = default(string); float Sum; var FirstSeries = default(int);
    Boolean Positive;
    int LastSeries = 0;
    // series/point
    if (((FHintOptions & THintOptions.hoSeries) != 0))
   {
      Text = (get_SeriesLabels(ASArea.Series));
      if (!String.IsNullOrEmpty(Text))
        result = Text + "<br>";
    }
    if (((FHintOptions & THintOptions.hoPoint) != 0))
   {
      Text = (get_PointLabels(ASArea.Point));
      if (!String.IsNullOrEmpty(Text))
        result = result + Text + "<br>";
    }
    
    // values
    if (((FHintOptions & THintOptions.hoValue) != 0))
   {
      result = result + ValueLabelF(sdGetValue(ASArea.Series, ASArea.Point, 1));
    }
    Text = "";
    // total
    if ((byte)get_Kind(ASArea.Series) >= (byte)THKind.ckSHBar)
    {
      if ((FHintOptions & THintOptions.hoStackedValue) != 0)
     {
        Sum = 0.0f;
        // The total adds only series of the hovered value's sign, from the row's first series up
        // to the hovered one, which is where its segment ends. Example: values 30, -10, 20 with
        // series 3 hovered give 30 + 20 = 50.
        Positive = sdGetValue(ASArea.Series, ASArea.Point, 1) >= 0.0f;
        LastSeries = ASArea.Series;
        FirstSeries = FRow[GetRow(ASArea.Series)];
        for (int Series = FirstSeries; Series <= LastSeries; Series++)
       {
          Value = sdGetValue(Series, ASArea.Point, 1);
          if (Positive)
         {
            if (Value > 0.0f)
         {
                Sum = Sum + Value;
            }
          }
          else
         {
            if (Value < 0.0f)
         {
              Sum = Sum + Value;
            }
          }
        }
        Text = "(" + ValueLabelF(Sum) + ")";
        if (((FHintOptions & THintOptions.hoValue) != 0))
          Text = " " + Text;
      }
    }
    // "<br>" is always added here, so the result always ends with it. Example: labels S1 and P2
    // with a plain value give "S1<br>P2<br>" + value + "<br>".
    result = result + Text + "<br>";
    
    // percent
    if (get_Kind(ASArea.Series) == THKind.ckS100HBar)
   {
      if (((FHintOptions & THintOptions.hoPercent) != 0))
     {
        result = result + SCMain.Unit.PercentLabelF(sdGetPercent(ASArea.Series, ASArea.Point), false);
      }
      
      // percent total
      Text = "";
      if (((FHintOptions & THintOptions.hoStackedPercent) != 0))
     {
        Sum = 0.0f;
        // The same sign-matched running sum as above, taken over the stored percents.
        Positive = sdGetPercent(ASArea.Series, ASArea.Point) >= 0.0f;
        LastSeries = ASArea.Series;
        FirstSeries = FRow[GetRow(ASArea.Series)];
        for (int Series = FirstSeries; Series <= LastSeries; Series++)
       {
          Value = sdGetPercent(Series, ASArea.Point);
          if (Positive)
         {
            if (Value > 0.0f)
         {
                Sum = Sum + Value;
            }
          }
          else
         {
            if (Value < 0.0f)
         {
              Sum = Sum + Value;
            }
          }
        }
        Text = SCMain.Unit.PercentLabelF(Sum, true);
        if (((FHintOptions & THintOptions.hoPercent) != 0))
          Text = " " + Text;
      }
      result = result + Text + "<br>";
    }
    
    // "<br>" を除く
    if (!String.IsNullOrEmpty(result))
   {
      // Drops the final four characters, the "<br>" that is always appended. With every option
      // off, the result becomes empty.
      result = result.Substring(0, result.Length - 4);
    }
    return result;
  }

  // draw focus
  protected internal override void DrawFocus(TCanvas ACanvas, ref TSArea ASArea, Boolean Show)
  {
    // The legend focus is drawn first, then the bar outline is drawn only when the area names a
    // real series and point (both above zero).
    if (((FHintOptions & THintOptions.hoFocus) != 0))
   {
      DrawLegendFocus(ACanvas, ref ASArea, false);
      if (ASArea.Series > 0 && ASArea.Point > 0)
     {
        // pmNot inverts the pixels it draws, so drawing the same outline a second time restores
        // them. Pen mode is set back to pmCopy so later drawing is unaffected.
        ACanvas.Pen.Mode = Borland.Vcl.Graphics.TPenMode.pmNot;
        // The row argument 0 is not used in focus mode, because DrawHBar and DrawSHBar take the
        // row from ASArea.Series.
        if (get_Kind(ASArea.Series) == THKind.ckHBar)
          DrawHBar(ACanvas, 0, TCMode.cmDrawSArea, Borland.Vcl.Types.Unit.Point(0, 0), ref ASArea);
        else
          DrawSHBar(ACanvas, 0, TCMode.cmDrawSArea, Borland.Vcl.Types.Unit.Point(0, 0), ref ASArea);
        ACanvas.Pen.Mode = Borland.Vcl.Graphics.TPenMode.pmCopy;
      }
    }
  }

  // internal methods

  // calculate rows: a ckHBar series is a row of its own, consecutive series of one stacked kind
  // share a row. With one point and every series on a row of its own, each series gets its band.
  protected internal void CalcRow()
  {
    // FRow is sized for the worst case of one row per series; only the first FNRow entries are
    // used. Example: kinds HBar, SHBar, SHBar, S100HBar, HBar give row starts 1, 2, 4, 5 and FNRow
    // 4.
    FRow = new int[NSeries];
    FNRow = 0;
    for (int Series = 1; Series <= NSeries; Series++)
    {
      if (Series == 1 || get_Kind(Series) == THKind.ckHBar || get_Kind(Series) != get_Kind(Series - 1))
      {
        FRow[FNRow] = Series;
        FNRow = FNRow + 1;
      }
    }
    // Example: one point and three plain series give three bands, one per series, labelled with
    // series labels, instead of one band split three ways.
    F1PointHBar = (NPoint == 1) && (FNRow == NSeries);
  }

  // draw the bars of a ckHBar row from ZeroPosition to their draw values (cmDraw), find the bar
  // under APoint on the mask (cmCalcSArea) or outline the bar of ASArea (cmDrawSArea)
  protected internal Boolean DrawHBar(TCanvas ACanvas, int Row, TCMode Mode, TPoint APoint, ref TSArea ASArea)
  {
    Boolean result = false;
    int Series, Point, FirstPoint, LastPoint, x, x1, x2, y1, y2, oX = 0, oY = 0;
    TColor fColor = TColor.clBlack;
    THDirection Dir;
    Boolean Focus = (Mode == TCMode.cmDrawSArea);
    Boolean Shade = (Mode == TCMode.cmDraw) && ((FOptions & THCOptions.coBarShade) != 0);
    if (Focus)
    {
      // the focus is drawn on the control's canvas, whose clip regions are in the parent's
      // coordinates
      Series = ASArea.Series;
      Row = GetRow(Series);
      FirstPoint = ASArea.Point;
      LastPoint = ASArea.Point;
      // Left and Top are the control's own position, passed on to the pyramid and cone routines as
      // the offset.
      oX = Left;
      oY = Top;
    }
    else
    {
      Series = FRow[Row];
      FirstPoint = 1;
      LastPoint = NPoint;
    }
    // Only painting uses the series colour. The other modes keep fColor at clBlack, matching what
    // FMB_IsBlack tests for.
    if (Mode == TCMode.cmDraw)
    {
      fColor = get_ColorValues(Series);
      ACanvas.Pen.Color = ForeColor;
    }
    for (int Index = FirstPoint; Index <= LastPoint; Index++)
    {
      // the mask is tested from the top band down, the reverse of the drawing order
      if (Mode == TCMode.cmCalcSArea)
        Point = LastPoint + FirstPoint - Index;
      else
        Point = Index;
      // x1 and x2 are ordered, so the bar spans from zero to its value on either side. Dir tells
      // the pyramid and cone routines which end is the tip.
      x = sdGetDraw(Series, Point, 1);
      x1 = Math.Min(x, ZeroPosition);
      x2 = Math.Max(x, ZeroPosition);
      if (x >= ZeroPosition)
        Dir = THDirection.dRight;
      else
        Dir = THDirection.dLeft;
      // With one band per series the band index is the series number, otherwise the point number;
      // GetYPos adds the row offset.
      if (F1PointHBar)
        y2 = GetYPos(Series, Row);
      else
        y2 = GetYPos(Point, Row);
      // y2 is the bar's lower edge and FBWidth its thickness.
      y1 = y2 - FBWidth;
      switch (GetBarStyle(Series))
      {
        case TBarStyle.bsBar:
          Unit.HBar(ACanvas, x1, y1, x2, y2, FBDepth, fColor, SCMain.Unit.GetShadowColor(fColor), true, Focus, Chart3D);
          break;
        case TBarStyle.bsCylinder:
          Unit.HCyl(ACanvas, x1, y1, x2, y2, FBDepth, fColor, true, Focus, Shade, Chart3D);
          break;
        case TBarStyle.bsPyramid:
          Unit.HPyr(ACanvas, x1, y1, x2, y2, Dir, x1, x2, FBDepth, oX, oY, fColor, SCMain.Unit.GetShadowColor(fColor), Focus, Chart3D);
          break;
        default:
          Unit.HCone(ACanvas, x1, y1, x2, y2, Dir, x1, x2, FBDepth, oX, oY, fColor, Focus, Shade, Chart3D);
          break;
      }
      // The mask is tested right after each bar is drawn, so the first hit stops the loop and
      // fills ASArea.
      if (Mode == TCMode.cmCalcSArea && FMB_IsBlack(APoint.X, APoint.Y))
      {
        ASArea.Series = Series;
        ASArea.Point = Point;
        ASArea.R = Borland.Vcl.Types.Unit.Rect(x1, y1, x2, y2);
        result = true;
        break;
      }
    }
    return result;
  }

  // the same for a stacked row: each series' segment starts where the previous one of the same sign
  // ended, positive to the right of zero and negative to the left. A pyramid or cone spans the whole
  // pile of its side, and each series paints it from the start of its segment to the tip, so the
  // segments are drawn in series order and tested on the mask in the reverse order.
  protected internal Boolean DrawSHBar(TCanvas ACanvas, int Row, TCMode Mode, TPoint APoint, ref TSArea ASArea)
  {
    Boolean result = false;
    int FirstSeries = 0, LastSeries = 0, FirstPoint, LastPoint, Series, CapSeries, PosEnd, NegEnd, y1, y2, oX = 0, oY = 0;
    int[] X1, X2;
    Boolean[] Positive;
    TColor fColor = TColor.clBlack;
    TBarStyle Style;
    Boolean Focus = (Mode == TCMode.cmDrawSArea);
    Boolean Shade = (Mode == TCMode.cmDraw) && ((FOptions & THCOptions.coBarShade) != 0);
    if (Focus)
    {
      Row = GetRow(ASArea.Series);
      FirstPoint = ASArea.Point;
      LastPoint = ASArea.Point;
      oX = Left;
      oY = Top;
    }
    else
    {
      FirstPoint = 1;
      LastPoint = NPoint;
    }
    // The whole row uses the first series' bar style and kind.
    GetSeriesOnRow(Row, ref FirstSeries, ref LastSeries);
    Style = GetBarStyle(FirstSeries);
    // Indexed directly by series number, so the arrays run to LastSeries and entries below
    // FirstSeries stay unused.
    X1 = new int[LastSeries + 1];
    X2 = new int[LastSeries + 1];
    Positive = new Boolean[LastSeries + 1];
    if (Mode == TCMode.cmDraw)
      ACanvas.Pen.Color = ForeColor;
    for (int PIndex = FirstPoint; PIndex <= LastPoint; PIndex++)
    {
      // the mask is tested from the top band down, the reverse of the drawing order, as in DrawHBar
      int Point = (Mode == TCMode.cmCalcSArea) ? LastPoint + FirstPoint - PIndex : PIndex;
      if (F1PointHBar)
        y2 = GetYPos(FirstSeries, Row);
      else
        y2 = GetYPos(Point, Row);
      y1 = y2 - FBWidth;
      // segments: X1 is the left end and X2 the right end; the cap on the right end takes the
      // colour of the last positive series
      PosEnd = ZeroPosition;
      NegEnd = ZeroPosition;
      CapSeries = FirstSeries;
      // Example: zero at 100, values 30, -10, 20 drawn to 160, 80, 200 give series 1 100..160,
      // series 2 80..100 and series 3 160..200, with CapSeries 3 and PosEnd 200.
      for (Series = FirstSeries; Series <= LastSeries; Series++)
      {
        if (get_Kind(FirstSeries) == THKind.ckSHBar)
          Positive[Series] = sdGetValue(Series, Point, 1) >= 0.0f;
        else
          Positive[Series] = sdGetPercent(Series, Point) >= 0.0f;
        if (Positive[Series])
        {
          X1[Series] = PosEnd;
          PosEnd = sdGetDraw(Series, Point, 1);
          X2[Series] = PosEnd;
          CapSeries = Series;
        }
        else
        {
          X2[Series] = NegEnd;
          NegEnd = sdGetDraw(Series, Point, 1);
          X1[Series] = NegEnd;
        }
      }
      for (int Index = FirstSeries; Index <= LastSeries; Index++)
      {
        if (Mode == TCMode.cmCalcSArea)
          Series = LastSeries + FirstSeries - Index;
        else
          Series = Index;
        // In focus mode only the hovered series is outlined, though all segments were worked out
        // so its ends and the pile's tip are known.
        if (Focus && Series != ASArea.Series)
          continue;
        if (Mode == TCMode.cmDraw)
          fColor = get_ColorValues(Series);
        switch (Style)
        {
          case TBarStyle.bsBar:
            Unit.HBar(ACanvas, X1[Series], y1, X2[Series], y2, FBDepth, fColor, SCMain.Unit.GetShadowColor(fColor), false, Focus, Chart3D);
            break;
          case TBarStyle.bsCylinder:
            Unit.HCyl(ACanvas, X1[Series], y1, X2[Series], y2, FBDepth, fColor, false, Focus, Shade, Chart3D);
            break;
          case TBarStyle.bsPyramid:
            // A pyramid is shaped over the whole pile of its side (ZeroPosition to PosEnd, or
            // NegEnd to ZeroPosition), and X1 and X2 give the slice this series paints.
            if (Positive[Series])
              Unit.HPyr(ACanvas, ZeroPosition, y1, PosEnd, y2, THDirection.dRight, X1[Series], X2[Series], FBDepth, oX, oY, fColor, SCMain.Unit.GetShadowColor(fColor), Focus, Chart3D);
            else
              Unit.HPyr(ACanvas, NegEnd, y1, ZeroPosition, y2, THDirection.dLeft, X1[Series], X2[Series], FBDepth, oX, oY, fColor, SCMain.Unit.GetShadowColor(fColor), Focus, Chart3D);
            break;
          default:
            if (Positive[Series])
              Unit.HCone(ACanvas, ZeroPosition, y1, PosEnd, y2, THDirection.dRight, X1[Series], X2[Series], FBDepth, oX, oY, fColor, Focus, Shade, Chart3D);
            else
              Unit.HCone(ACanvas, NegEnd, y1, ZeroPosition, y2, THDirection.dLeft, X1[Series], X2[Series], FBDepth, oX, oY, fColor, Focus, Shade, Chart3D);
            break;
        }
        if (Mode == TCMode.cmCalcSArea && FMB_IsBlack(APoint.X, APoint.Y))
        {
          result = true;
          break;
        }
      }
      // in 3D the right end of the pile gets its end face, tested last as a part of CapSeries
      if (Chart3D && !Focus && !result && (Style == TBarStyle.bsBar || Style == TBarStyle.bsCylinder))
      {
        Series = CapSeries;
        if (Mode == TCMode.cmDraw)
          fColor = get_ColorValues(Series);
        if (Style == TBarStyle.bsBar)
          Unit.HBar(ACanvas, PosEnd, y1, PosEnd, y2, FBDepth, fColor, SCMain.Unit.GetShadowColor(fColor), true, false, true);
        else
          Unit.HCyl(ACanvas, PosEnd, y1, PosEnd, y2, FBDepth, fColor, true, false, Shade, true);
        // A hit on the cap reports CapSeries, because Series was set to it just above.
        result = (Mode == TCMode.cmCalcSArea) && FMB_IsBlack(APoint.X, APoint.Y);
      }
      // ASArea.R is the hit segment's own rectangle, not the whole pile.
      if (result)
      {
        ASArea.Series = Series;
        ASArea.Point = Point;
        ASArea.R = Borland.Vcl.Types.Unit.Rect(X1[Series], y1, X2[Series], y2);
        break;
      }
    }
    return result;
  }

  // calculate series list number of the given row
  protected internal void GetSeriesOnRow(int ARow, ref int s1, ref int s2)
  {
    // The last row runs to NSeries, and every other row ends just before the next row's first
    // series. Example: starts 1, 2, 4, 5 with NSeries 5 give row 1 as series 2..3.
    s1 = FRow[ARow];
    if (ARow == FNRow - 1)
   {
      s2 = NSeries;
    }
    else
   {
      s2 = FRow[ARow + 1] - 1;
    }
  }

  // return row no. containing the given series no.
  protected internal int GetRow(int ASeries)
  {
    int result; var FirstSeries = default(int); var LastSeries = default(int);
    // A linear search. For a series in no row the loop runs out and FNRow is returned.
    for (result = 0; result <= FNRow - 1; result++)
   {
      GetSeriesOnRow(result, ref FirstSeries, ref LastSeries);
      if (ASeries >= FirstSeries && ASeries <= LastSeries)
     {
        break;
      }
    }
    return result;
  }

  // calculate the maximum and minimum values

  protected internal void CalcMinMax()
  {
    var Value = default(float);
    var FirstSeries = default(int); var LastSeries = default(int);
    float PosSum;
    float NegSum;
    // 初期値
    if (FYInit.Enabled)
   {
      FMin = FYInit.Min;
      FMax = FYInit.Max;
    }
    else
   {
      FMin = SCMain.Unit.MaxDataValue;
      FMax = (float)-FMin;
    }
    
    // 各点の最大、最小
    for (int Row = 0; Row <= FNRow - 1; Row++)
   {
      GetSeriesOnRow(Row, ref FirstSeries, ref LastSeries);
      // A plain row compares each raw value against the range.
      if (get_Kind(FirstSeries) == THKind.ckHBar)
     {
        for (int Point = 1; Point <= NPoint; Point++)
       {
          Value = sdGetValue(FirstSeries, Point, 1);
          if (Value < FMin)
            FMin = Value;
          
          if (Value > FMax)
         {
            FMax = Value;
          }
        }
      }
      else
     {
        if (get_Kind(FirstSeries) == THKind.ckS100HBar)
       {
          // カテゴリごとの和、データを百分率に
          for (int Point = 1; Point <= NPoint; Point++)
         {
            Value = 0.0f;
            for (int Series = FirstSeries; Series <= LastSeries; Series++)
           {
              Value = (float)(Value + Math.Abs(sdGetValue(Series, Point, 1)));
            }
            if (Value == 0.0f)
              Value = 1.0f;
            for (int Series = FirstSeries; Series <= LastSeries; Series++)
           {
              sdSetPercent(Series, Point, (float)(100.0 * Math.Abs(sdGetValue(Series, Point, 1)) / Value));
            }
          }
        }
        
        // The pile extents (the positive sum and the negative sum) set the range, not the single
        // values.
        for (int Point = 1; Point <= NPoint; Point++)
       {
          PosSum = 0.0f;
          NegSum = 0.0f;
          for (int Series = FirstSeries; Series <= LastSeries; Series++)
         {
            if (get_Kind(FirstSeries) == THKind.ckSHBar)
           {
              Value = sdGetValue(Series, Point, 1);
            }
            else
           {
              Value = sdGetPercent(Series, Point);
            }
            if (Value >= 0)
            {
              PosSum = PosSum + Value;
            }
            else
            {
              NegSum = NegSum + Value;
            }
          }
          if (FMax < PosSum)
         {
            FMax = PosSum;
          }
          
          if (FMin > NegSum)
         {
            FMin = NegSum;
          }
        }
        // 百分率で 100 % にならないように
        if (get_Kind(FirstSeries) == THKind.ckS100HBar)
       {
          if (FMax >= 100)
         {
            FMax = 99;
          }
          
          if (FMin <= -100)
         {
            FMin = -99;
          }
        }
      }
    }
    // MinMax may adjust FMin and FMax in place, and it returns the label step stored in FDiv.
    // FCScale is the resulting span, the divisor for every value-to-pixel conversion.
    FDiv = SCMisc.Unit.MinMax(ref FMin, ref FMax, FMin, FMax);
    FCScale = FMax - FMin;
  }

  // return grid position of the given point no.
  protected internal int GetYPos(int Index, int ARow)
  {
    // Index is 1-based: the bar sits FBGap above its band's lower edge, and each further row moves
    // it up by one bar width. Example: edge 350, gap 7, width 17, row 1 gives 326.
    int result = FYPos[Index - 1] - FBGap;
    if (!F1PointHBar)
      result = result - (ARow * FBWidth);
    return result;
  }

  // draw background for the graph
  protected internal void DrawBackground(TCanvas ACanvas, Boolean DrawText)
  {
    var Index = default(int);
    float Level;
    var Count = default(int);
    // THCOptions.coHideWall のチェック
    if (!DrawText && ((FOptions & THCOptions.coHideWall) == 0))
   {
      ACanvas.Brush.Style = Borland.Vcl.Graphics.TBrushStyle.bsSolid;
      ACanvas.Brush.Color = FWallColor;
      ACanvas.Pen.Color = ForeColor;
      // In 3D the back wall is the plot rectangle shifted right and up by FDepth, and the left and
      // bottom edges and the zero line get depth lines.
      if (Chart3D)
     {
        // 背後の壁
        SCMain.Unit.Bar(ACanvas, FRPlot.Left + FDepth, FRPlot.Top - FDepth, FRPlot.Right + FDepth, FRPlot.Bottom - FDepth, FWallColor, false);
        
        // 外枠
        SCMisc.Unit.Line3D(ACanvas, FRPlot.Left, FRPlot.Top, FRPlot.Left, FRPlot.Bottom, FDepth, FWallColor, FWallColor, false);
        SCMisc.Unit.Line3D(ACanvas, FRPlot.Left, FRPlot.Bottom, FRPlot.Right, FRPlot.Bottom, FDepth, FWallColor, FWallColor, false);
        
        // 原点
        SCMisc.Unit.Line3D(ACanvas, ZeroPosition, FRPlot.Top, ZeroPosition, FRPlot.Bottom, FDepth, FWallColor, FWallColor, true);
      }
      else
     {
        SCMain.Unit.Bar(ACanvas, FRPlot.Left, FRPlot.Top, FRPlot.Right, FRPlot.Bottom, FWallColor, false);
        SCMain.Unit.Line2D(ACanvas, ZeroPosition, FRPlot.Top, ZeroPosition, FRPlot.Bottom);
      }
    }
    
    // caption
    int hh = ACanvas.TextHeight("Wg");
    // hb is half a line and hg a quarter line; hg is the tick half-length used below.
    int hb = hh / 2;
    int hg = hh / 4;
    ACanvas.Brush.Style = Borland.Vcl.Graphics.TBrushStyle.bsClear;
    
    if (DrawText)
   {
      if (!String.IsNullOrEmpty(FYCaption.cpLabel))
     {
        // The Y caption is centred under the plot at the y fixed by CalcPlotArea.
        FYCaption.CaptionX = FRPlot.Left + (FPlotWidth / 2) - (ACanvas.TextWidth(FYCaption.cpLabel) / 2);
        ACanvas.TextOut(FYCaption.CaptionX, FYCaption.CaptionY, FYCaption.cpLabel);
      }
      
      if (!String.IsNullOrEmpty(FXCaption.cpLabel))
     {
        // The X caption uses the x fixed by CalcPlotArea and a y taken from the plot's vertical
        // middle and half its text width, so the rotated text is centred along the plot's height.
        FXCaption.CaptionY = FRPlot.Top + ((FRPlot.Bottom - FRPlot.Top) / 2) + (ACanvas.TextWidth(FXCaption.cpLabel) / 2);
        SCMain.Unit.TextOutAngle(ACanvas, FXCaption.CaptionX, FXCaption.CaptionY, 900, FXCaption.cpLabel);
      }
    }
    
    if (!DrawText && ((FXAxis & TAxisOptions.aoVisible) != 0))
   {
      if ((FXAxis & TAxisOptions.aoLine) != 0)
     {
        // 軸
        ACanvas.Pen.Color = ForeColor;
        SCMain.Unit.Line2D(ACanvas, FRPlot.Left, FRPlot.Top, FRPlot.Left, FRPlot.Bottom);
      }
      
      if (F1PointHBar)
     {
        Count = NSeries;
      }
      else
     {
        Count = NPoint;
      }
      // Runs over all band edges, 0..Count. Grid lines skip the first and last edge, which are the
      // plot's own borders. In 3D each grid line runs along the back wall and then diagonally to
      // the front-left edge.
      for (int Point = 0; Point <= Count; Point++)
     {
        // grid
        if ((FXAxis & TAxisOptions.aoGrid) != 0 && (FOptions & THCOptions.coHideWall) == 0 && Point > 0 && Point < Count)
       {
          ACanvas.Pen.Color = FXGridColor;
          SCMain.Unit.Line2D(ACanvas, FRPlot.Right + FDepth, FYPos[Point] - FDepth, FRPlot.Left + FDepth, FYPos[Point] - FDepth);
          if (Chart3D)
         {
            ACanvas.LineTo(FRPlot.Left, FYPos[Point]);
          }
        }
        
        // tick
        if ((FXAxis & TAxisOptions.aoTick) != 0)
       {
          ACanvas.Pen.Color = ForeColor;
          // Ticks cross the left edge by hg on each side at every band edge.
          SCMain.Unit.Line2D(ACanvas, FRPlot.Left - hg, FYPos[Point], FRPlot.Left + hg, FYPos[Point]);
        }
      }
    }
    
    if ((FYAxis & TAxisOptions.aoVisible) != 0)
   {
      // When both flags are set, the rotate branch is taken, so rotation wins over staggering.
      bool Stagger = (FOptions & THCOptions.coStaggerYLabel) != 0;
      bool Rotate = (FOptions & THCOptions.coRotateYLabel) != 0;
      if (!DrawText && ((FYAxis & TAxisOptions.aoLine) != 0))
     {
        // 軸
        ACanvas.Pen.Color = ForeColor;
        SCMain.Unit.Line2D(ACanvas, FRPlot.Left, FRPlot.Bottom, FRPlot.Right, FRPlot.Bottom);
      }
      
      // Start one step beyond the end so that the first subtraction inside the loop lands exactly
      // on FMax (or FMin when FDiv is negative). CalcPlotArea measures the same levels.
      if (FDiv > 0.0f)
     {
        Level = FMax + FDiv;
      }
      else
     {
        Level = FMin + FDiv;
      }
      // The same level walk as in CalcPlotArea, so the labels drawn here fit the space reserved
      // there. Grid lines again skip the first and last step.
      int Steps = (int)Math.Round(Math.Abs((float)(FCScale / FDiv)));
      for (Index = 0; Index <= Steps; Index++)
     {
        Level = Level - FDiv;
        int Pos = (int)(FRPlot.Left + Math.Round((double)((Level - FMin) / FCScale) * FPlotWidth));
        if (DrawText)
       {
          if ((FYAxis & TAxisOptions.aoLabel) != 0)
         {
            String Text = ValueLabelF(Level);
            if (Rotate)
           {
              SCMain.Unit.TextOutAngle(ACanvas, Pos - hb, FRPlot.Bottom + ACanvas.TextWidth(Text) + hb, 900, Text);
            }
            else
           {
              int TextTop = FRPlot.Bottom + hb;
              // Staggering moves every even-numbered label (0, 2, 4, …) down one line, so
              // neighbouring labels do not overlap.
              if (Stagger && ((Index & 1) == 0))
                TextTop = TextTop + hh;
              ACanvas.TextOut(Pos - (ACanvas.TextWidth(Text) / 2), TextTop, Text);
            }
          }
          // The text pass draws labels only; grid lines and ticks belong to the graphics pass.
          continue;
        }
        
        if ((FYAxis & TAxisOptions.aoGrid) != 0 && (FOptions & THCOptions.coHideWall) == 0 && Index > 0 && Index < Steps)
       {
          ACanvas.Pen.Color = FYGridColor;
          SCMain.Unit.Line2D(ACanvas, Pos + FDepth, FRPlot.Top - FDepth, Pos + FDepth, FRPlot.Bottom - FDepth);
          if (Chart3D)
         {
            ACanvas.LineTo(Pos, FRPlot.Bottom);
          }
        }
        
        if ((FYAxis & TAxisOptions.aoTick) != 0)
       {
          ACanvas.Pen.Color = ForeColor;
          SCMain.Unit.Line2D(ACanvas, Pos, FRPlot.Bottom - hg, Pos, FRPlot.Bottom + hg);
        }
      }
    }
  }

  // draw X axis label
  protected internal void DrawXLabel(TCanvas ACanvas)
  {
    ACanvas.Brush.Style = Borland.Vcl.Graphics.TBrushStyle.bsClear;
    var Count = default(int);
    int hh = ACanvas.TextHeight("Wg");
    int hb = hh / 2;
    // Half a band's height, used to centre each label on its band; the bands are of equal height.
    int HalfBand = (FYPos[0] - FYPos[1]) / 2;
    String Text;
    if ((FXAxis & TAxisOptions.aoVisible) != 0 && (FXAxis & TAxisOptions.aoLabel) != 0)
   {
      if (F1PointHBar)
     {
        Count = NSeries;
      }
      else
     {
        Count = NPoint;
      }
      for (int Point = 1; Point <= Count; Point++)
     {
        if (F1PointHBar)
          Text = get_SeriesLabels(Point);
        else
          Text = get_PointLabels(Point);
        switch (FXLabelPos)
       {
          case TXLabelPos.xlLeft:
            // Left labels are right-aligned hb px short of the plot's left edge, inside the column
            // CalcPlotArea reserved.
            ACanvas.TextOut(FRPlot.Left - hb - ACanvas.TextWidth(Text), FYPos[Point - 1] - HalfBand - hb, Text);
            break;
          case TXLabelPos.xlTop:
            // Top labels sit in the space above the bar that CalcPlotArea reserved. FYPos[Point - 1]
            // is the band's lower edge, so FYPos[Point] is the upper edge.
            ACanvas.TextOut(FRPlot.Left + hb, FYPos[Point], Text);
            break;
          case TXLabelPos.xlMiddle:
            // Middle labels start inside the plot, hb px from its left edge, centred on the band
            // like left labels.
            ACanvas.TextOut(FRPlot.Left + hb, FYPos[Point - 1] - HalfBand - hb, Text);
            break;
        }
      }
    }
  }

  // fields

  internal TAxisOptions FYAxis;
  internal TAxisOptions FXAxis;
  internal THCOptions FOptions;
  internal TColor FXGridColor;
  internal TColor FYGridColor;
  internal TColor FWallColor;
  internal SCMain.TCaption FYCaption;
  internal SCMain.TCaption FXCaption;
  internal TXLabelPos FXLabelPos;
  internal THintOptions FHintOptions;
  internal int FDepth;
  /// <summary>
  /// Depth of the bars themselves: two thirds of FDepth, rounded by integer division.
  /// </summary>
  internal int FBDepth;
  /// <summary>
  /// Pixel x of value zero, or of the range end when zero lies outside it; bars grow from here.
  /// </summary>
  internal int ZeroPosition;
  internal int FPercent3D;
  /// <summary>
  /// Band edges from bottom to top, one more than the number of bands.
  /// </summary>
  internal int[] FYPos;
  internal float FMin;
  internal float FMax;
  /// <summary>
  /// Label step returned by MinMax; its sign chooses whether levels are walked down from FMax or
  /// from FMin.
  /// </summary>
  internal float FDiv;
  /// <summary>
  /// FMax - FMin, the value span mapped onto FPlotWidth.
  /// </summary>
  internal float FCScale;
  internal TRect FRPlot;
  internal int FPlotWidth;
  /// <summary>
  /// First series number of each row, in order; only the first FNRow entries are valid.
  /// </summary>
  internal int[] FRow;
  internal int FNRow;
  internal int FBWidth;
  internal int FBGap;
  /// <summary>
  /// True when there is one point and every series is on its own row; then bands, labels and
  /// positions go by series instead of by point.
  /// </summary>
  internal Boolean F1PointHBar;
  internal TYInitValue FYInit;

  // fields end
}
}
