/*
 * Public face of the chart control: building and tearing it down, editing data, exporting to a
 * bitmap or metafile, hit testing, and the properties and events callers use. Almost every change
 * goes through CUpdate, which raises the pending layout status and repaints unless BeginUpdate has
 * paused it. CopyToBitmap and CopyToMetafile reuse CalcChart and RenderChart from the core part
 * and always lay the chart out from scratch. Afterwards they restore the on-screen layout and the
 * pending status, so the next Paint still works from the control's own size. Series and point
 * indices passed in are 1-based, and the range-checked entries ignore indices outside the current
 * counts.
 */
using System.Runtime.InteropServices;

using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Types;

namespace SCMain
{
	public partial class TSCMain : TGraphicControl
	{
		/// <summary>
		/// Sets the defaults the other members rely on: a 320×220 opaque control with no series or
		/// points, a 15-pixel border, low anti-aliasing, 3D on, and a visible framed legend on the
		/// right held to half the width. FOldSize starts at (0,0), so the first Paint sees a new
		/// size and lays the whole chart out. FTempHintOff starts true, so the first mouse move
		/// only clears it instead of hit-testing.
		/// </summary>
		public TSCMain(System.ComponentModel.Component AOwner)
			: base(AOwner)
		{
			ControlStyle = ControlStyle | TControlStyle.csCaptureMouse | TControlStyle.csOpaque;
			SetBounds(0, 0, 320, 220);
			FNSeries = 0;
			FNPoint = 0;
			FSeries = new TList();
			FPLabel = new TStringList();
			FForeColor = TColor.clWindowText;
			FBackColor = TColor.clWindow;
			FBorderWidth = 15;
			FAntiAlias = TAntiAlias.aaLo;
			FFontScale = 1;
			FChart3D = true;
			FBitmap = new TBitmap();
			FMB = null;
			FOldSize = Borland.Vcl.Types.Unit.Point(0, 0);
			FLegend = new TLegend();
			TLegend tempWith = FLegend;
			tempWith.Visible = true;
			tempWith.Frame = true;
			tempWith.Color = TColor.clWindow;
			tempWith.Alignment = TLegendAlignment.laRight;
			tempWith.MaxWidth = 50;
			// Legend and font changes both lead to CUpdate with csCalcAll, because either can move
			// the plot area.
			FLegend.set_OnChange(LegendChanged);
			Font.OnChange = FontChanged;
			FHint = null;
			FTempHintOff = true;
			FMouseDown = false;
			FUpdated = true;
		}
		/// <summary>
		/// Disposed_ makes a second call do nothing.
		/// </summary>
		public override void Destroy()
		{
			if (!Disposed_)
			{
				FBitmap.Free();
				FreeFMB();
				// Series are deleted from the last down so each index stays within the shrinking
				// count. Counting up from 1 with 3 series would delete series 1, then the former
				// series 3, and leave one behind.
				for (int I = FNSeries; I >= 1; I--)
				{
					sdDeleteSeries(I);
				}
				FSeries.Free();
				FPLabel.Free();
				FLegend.Free();
				base.Destroy();
				Disposed_ = true;
			}
		}
		/// <summary>
		/// Only the series data objects are swapped, and the chart is laid out again.
		/// </summary>
		public virtual void SwapSeries(int Series1, int Series2)
		{
			if (InSeriesRange(Series1) && InSeriesRange(Series2))
			{
				FSeries.Exchange(Series1 - 1, Series2 - 1);
				CUpdate(TCStatus.csCalcAll);
			}
		}
		/// <summary>
		/// Moves every series' values and the point labels APoint places toward the first point.
		/// With 5 points and APoint 2, values a b c d e become c d e 0 0, and labels 1–3 take
		/// labels 3–5 while labels 4 and 5 keep their old text. APoint outside 1..NPoint does
		/// nothing.
		/// </summary>
		public virtual void SHLPoint(int APoint)
		{
			if (InPointRange(APoint))
			{
				sdShiftValue(-APoint);
				for (int I = 0; I <= FNPoint - APoint - 1; I++)
				{
					FPLabel.set_Strings(I, FPLabel.get_Strings(I + APoint));
				}
				CUpdate(TCStatus.csCalcAll);
			}
		}
		/// <summary>
		/// The mirror of SHLPoint: with 5 points and APoint 2, values a b c d e become 0 0 a b c.
		/// Labels are copied from the highest index down so none is overwritten before it is read,
		/// and labels 1 and 2 keep their old text.
		/// </summary>
		public virtual void SHRPoint(int APoint)
		{
			if (InPointRange(APoint))
			{
				sdShiftValue(APoint);
				for (int I = FNPoint - APoint - 1; I >= 0; I--)
				{
					FPLabel.set_Strings(I + APoint, FPLabel.get_Strings(I));
				}
				CUpdate(TCStatus.csCalcAll);
			}
		}
		/// <summary>
		/// Hit-tests a client point. ASArea is cleared first, so it is empty whenever false comes
		/// back. The monochrome scratch bitmap is prepared before either test because the legend
		/// test and CalcSArea both get its canvas. A point inside FRLegend goes to the legend even
		/// if it also lies in the plot area, and a point outside both returns false. Both
		/// rectangles come from the last CalcChart, so they match the layout only after one has
		/// run.
		/// </summary>
		public bool PtInChart(int X, int Y, ref TSArea ASArea)
		{
			bool result = false;
			TPoint APoint = Borland.Vcl.Types.Unit.Point(X, Y);
			Unit.ClearSArea(ref ASArea);
			CreateFMB();
			if (FLegend.Visible && Borland.Vcl.Types.Unit.PtInRect(FRLegend, APoint))
				result = DrawLegend(FMB.Canvas, TCMode.cmCalcSArea, APoint, ref ASArea, false);
			else if (Borland.Vcl.Types.Unit.PtInRect(FRCArea, APoint))
				result = CalcSArea(FMB.Canvas, APoint, ref ASArea);
			return result;
		}
		/// <summary>
		/// Pausing is a single flag, not a count, so one EndUpdate resumes however many BeginUpdate
		/// calls came before. While paused, CUpdate still fires OnChange but neither raises
		/// FCStatus nor repaints.
		/// </summary>
		public void BeginUpdate()
		{
			FUpdated = false;
		}
		public void EndUpdate()
		{
			FUpdated = true;
			// Changes made while paused raised nothing, so a full relayout is requested here.
			CUpdate(TCStatus.csCalcAll);
		}
		/// <summary>
		/// Renders the chart into ABitmap. A width or height of 0 means the client size, and a
		/// negative border means BorderWidth.
		/// </summary>
		public void CopyToBitmap(TBitmap ABitmap, [DefaultParameterValue(TAntiAlias.aaNone)] TAntiAlias AntiAlias, [DefaultParameterValue(0)] int AWidth, [DefaultParameterValue(0)] int AHeight, [DefaultParameterValue(-1)] int ABorder)
		{
			TCStatus OldStatus = FCStatus;
			if (AWidth == 0)
				ABitmap.Width = ClientWidth;
			else
				ABitmap.Width = AWidth;
			if (AHeight == 0)
				ABitmap.Height = ClientHeight;
			else
				ABitmap.Height = AHeight;
			TBitmap T;
			int B;
			TRect r = Borland.Vcl.Types.Unit.Rect(0, 0, ABitmap.Width, ABitmap.Height);
			if (ABorder < 0)
				B = FBorderWidth;
			else
				B = ABorder;
			// Anti-aliasing draws only the shapes at twice the size, with FFontScale 2 doubling
			// every layout measure, and then shrinks them into ABitmap. aaLo uses a 2×2 average
			// and any other mode uses ShrinkBitmap2. Both bitmaps are 32-bit because the shrink
			// routines read and write four bytes per pixel. For a 320×220 target, T is 640×440.
			if (AntiAlias != TAntiAlias.aaNone)
			{
				T = new TBitmap();
				try
				{
					FFontScale = 2;
					ABitmap.PixelFormat = TPixelFormat.pf32bit;
					T.Width = r.Right * FFontScale;
					T.Height = r.Bottom * FFontScale;
					T.PixelFormat = TPixelFormat.pf32bit;
					FCStatus = TCStatus.csCalcAll;
					CalcChart(T.Canvas, Borland.Vcl.Types.Unit.Rect(0, 0, T.Width, T.Height), B);
					RenderChart(T.Canvas, Borland.Vcl.Types.Unit.Rect(0, 0, T.Width, T.Height), B, false);
					FFontScale = 1;
					if (AntiAlias == TAntiAlias.aaLo)
						ShrinkBitmap1(T, ABitmap);
					else
						ShrinkBitmap2(T, ABitmap);
				}
				finally
				{
					T.Free();
				}
			}
			// The layout is always redone at real size, both to place the text and to leave
			// FRCArea and FRLegend in ABitmap's scale. Shapes are drawn here only without
			// anti-aliasing, but the text pass always runs, so text is drawn once at normal size
			// over any shrunk shapes.
			FCStatus = TCStatus.csCalcAll;
			CalcChart(ABitmap.Canvas, r, B);
			if (AntiAlias == TAntiAlias.aaNone)
				RenderChart(ABitmap.Canvas, r, B, false);
			RenderChart(ABitmap.Canvas, r, B, true);
			// A size or border other than the control's leaves the layout rectangles wrong for the
			// screen, so they are laid out again for FBitmap to keep hit testing in step.
			if (r.Right != ClientWidth || r.Bottom != ClientHeight || B != FBorderWidth)
			{
				FCStatus = TCStatus.csCalcAll;
				CalcChart(FBitmap.Canvas, ClientRect, FBorderWidth);
			}
			// Only ABitmap was drawn, so what the screen still awaited stays pending.
			if (ABitmap != FBitmap)
				FCStatus = OldStatus;
		}
		/// <summary>
		/// Uses the same size and border defaults as CopyToBitmap but no anti-aliasing: the layout,
		/// the shape pass and the text pass all go into a metafile canvas opened after AMetafile
		/// takes the target size. The finally block frees that canvas even when drawing raises.
		/// </summary>
		public void CopyToMetafile(ref TMetafile AMetafile, [DefaultParameterValue(0)] int AWidth, [DefaultParameterValue(0)] int AHeight, [DefaultParameterValue(-1)] int ABorder)
		{
			TCStatus OldStatus = FCStatus;
			int B;
			TMetafileCanvas M;
			TRect r = default(TRect);
			if (AWidth == 0)
				r.Right = ClientWidth;
			else
				r.Right = AWidth;
			if (AHeight == 0)
				r.Bottom = ClientHeight;
			else
				r.Bottom = AHeight;
			if (ABorder < 0)
				B = FBorderWidth;
			else
				B = ABorder;
			AMetafile.Width = r.Right;
			AMetafile.Height = r.Bottom;
			M = new TMetafileCanvas(AMetafile, 0);
			try
			{
				FCStatus = TCStatus.csCalcAll;
				CalcChart(M, r, B);
				RenderChart(M, r, B, false);
				RenderChart(M, r, B, true);
			}
			finally
			{
				M.Free();
			}
			if (r.Right != ClientWidth || r.Bottom != ClientHeight || B != FBorderWidth)
			{
				FCStatus = TCStatus.csCalcAll;
				CalcChart(FBitmap.Canvas, ClientRect, FBorderWidth);
			}
			// What the screen still awaited stays pending.
			FCStatus = OldStatus;
		}
		/// <summary>
		/// Clears values, series labels, point labels, or all of them. Array sizes and counts are
		/// kept, and the chart is laid out again.
		/// </summary>
		public virtual void ClearData(TClear Flag)
		{
			int I, J, K;
			if (Flag == TClear.clAll || Flag == TClear.clDataValue)
			{
				for (I = 0; I <= FNSeries - 1; I++)
				{
					FSD = (TSeriesData)FSeries.get_Items(I);
					for (J = 0; J <= FSD.sdNData - 1; J++)
					{
						for (K = 0; K <= FNPoint - 1; K++)
							FSD.sdValue[J][K] = 0.0F;
					}
				}
			}
			if (Flag == TClear.clAll || Flag == TClear.clSeriesLabel)
			{
				for (I = 0; I <= FNSeries - 1; I++)
				{
					FSD = (TSeriesData)FSeries.get_Items(I);
					FSD.sdLabel = "";
				}
			}
			if (Flag == TClear.clAll || Flag == TClear.clPointLabel)
			{
				for (I = 0; I <= FPLabel.Count - 1; I++)
					FPLabel.set_Strings(I, "");
			}
			CUpdate(TCStatus.csCalcAll);
		}
		/// <summary>
		/// An out-of-range index deletes nothing but still requests a relayout.
		/// </summary>
		public void DeleteSeries(int ASeries)
		{
			sdDeleteSeries(ASeries);
			CUpdate(TCStatus.csCalcAll);
		}
		/// <summary>
		/// Returns 0 when the indices are out of range or the series keeps no percent array.
		/// </summary>
		public float GetPercent(int ASeries, int APoint)
		{
			return sdGetPercent(ASeries, APoint);
		}
		[System.ComponentModel.Browsable(false)]
		public TCanvas Canvas
		{
			get
			{
				TCanvas result;
				result = base.Canvas;
				return result;
			}
		}
		/// <summary>
		/// The indexed accessors below are 1-based. Out-of-range reads give an empty series label,
		/// a null point label, black for a color and 0 for a value, and out-of-range writes are
		/// dropped. DataValues touches only the first value row of a series.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public string get_SeriesLabels(int ASeries)
		{
			return sdGetLabel(ASeries);
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void set_SeriesLabels(int ASeries, string Value)
		{
			SetSeriesLabel(ASeries, Value);
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string get_PointLabels(int APoint)
		{
			return GetPointLabel(APoint);
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void set_PointLabels(int APoint, string Value)
		{
			SetPointLabel(APoint, Value);
		}
		[System.Runtime.CompilerServices.SpecialName]
		public TColor get_ColorValues(int ASeries)
		{
			return sdGetColor(ASeries);
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void set_ColorValues(int ASeries, TColor AColor)
		{
			sdSetColor(ASeries, AColor);
		}
		[System.Runtime.CompilerServices.SpecialName]
		public float get_DataValues(int ASeries, int APoint)
		{
			return GetDataValues(ASeries, APoint);
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void set_DataValues(int ASeries, int APoint, float Value)
		{
			SetDataValues(ASeries, APoint, Value);
		}
		/// <summary>
		/// Accepted series counts go to the abstract NSeriesChanged; SetNSeries itself adds or
		/// removes no series.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public int NSeries
		{
			get
			{
				int result;
				result = FNSeries;
				return result;
			}
			set
			{
				SetNSeries(value);
			}
		}
		[System.ComponentModel.Browsable(false)]
		public int NPoint
		{
			get
			{
				int result;
				result = FNPoint;
				return result;
			}
			set
			{
				SetNPoint(value);
			}
		}
		[System.ComponentModel.Browsable(false)]
		public int BorderWidth
		{
			get
			{
				int result;
				result = FBorderWidth;
				return result;
			}
			set
			{
				SetBorderWidth(value);
			}
		}
		[System.ComponentModel.Browsable(false)]
		public string TopCaption
		{
			get
			{
				string result;
				result = GetCaption(0);
				return result;
			}
			set
			{
				SetCaption(0, value);
			}
		}
		[System.ComponentModel.Browsable(false)]
		public string BottomCaption
		{
			get
			{
				string result;
				result = GetCaption(1);
				return result;
			}
			set
			{
				SetCaption(1, value);
			}
		}
		/// <summary>
		/// Colors only request a redraw, not a relayout.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public TColor ForeColor
		{
			get
			{
				TColor result;
				result = FForeColor;
				return result;
			}
			set
			{
				SetColor(0, value);
			}
		}
		[System.ComponentModel.Browsable(false)]
		public TColor BackColor
		{
			get
			{
				TColor result;
				result = FBackColor;
				return result;
			}
			set
			{
				SetColor(1, value);
			}
		}
		[System.ComponentModel.Browsable(false)]
		public TLegend Legend
		{
			get
			{
				TLegend result;
				result = FLegend;
				return result;
			}
			// The previous legend is freed, and the new one's OnChange lays the chart out again.
			set
			{
				FLegend.Free();
				FLegend = value;
				FLegend.set_OnChange(LegendChanged);
				LegendChanged(this);
			}
		}
		[System.ComponentModel.Browsable(false)]
		public TAntiAlias AntiAlias
		{
			get
			{
				TAntiAlias result;
				result = FAntiAlias;
				return result;
			}
			set
			{
				SetAntiAlias(value);
			}
		}
		[System.ComponentModel.Browsable(false)]
		public bool Chart3D
		{
			get
			{
				bool result;
				result = FChart3D;
				return result;
			}
			set
			{
				SetChart3D(value);
			}
		}
		[System.ComponentModel.Browsable(false)]
		public string ValueFormat
		{
			get
			{
				string result;
				result = FValueFormat;
				return result;
			}
			set
			{
				SetValueFormat(value);
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public TClickOnChartEvent get_OnClickOnChart()
		{
			TClickOnChartEvent result;
			result = FOnClickOnChart;
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnClickOnChart(TClickOnChartEvent Value)
		{
			FOnClickOnChart = Value;
		}
		/// <summary>
		/// Each event holds one handler: adding replaces the current one, and removing clears it
		/// only when that same handler is passed.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public event TClickOnChartEvent OnClickOnChart
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnClickOnChart(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnClickOnChart() == value)
					set_OnClickOnChart(null);
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public TGetHintEvent get_OnGetHint()
		{
			TGetHintEvent result;
			result = FOnGetHint;
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnGetHint(TGetHintEvent Value)
		{
			FOnGetHint = Value;
		}
		[System.ComponentModel.Browsable(false)]
		public event TGetHintEvent OnGetHint
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnGetHint(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnGetHint() == value)
					set_OnGetHint(null);
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnChange()
		{
			TNotifyEvent result;
			result = FOnChange;
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnChange(TNotifyEvent Value)
		{
			FOnChange = Value;
		}
		[System.ComponentModel.Browsable(false)]
		public event TNotifyEvent OnChange
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnChange(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnChange() == value)
					set_OnChange(null);
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnAfterDraw()
		{
			TNotifyEvent result;
			result = FOnAfterDraw;
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnAfterDraw(TNotifyEvent Value)
		{
			FOnAfterDraw = Value;
		}
		[System.ComponentModel.Browsable(false)]
		public event TNotifyEvent OnAfterDraw
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnAfterDraw(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnAfterDraw() == value)
					set_OnAfterDraw(null);
			}
		}
	}
}
