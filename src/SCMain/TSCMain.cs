/*
 * Core of the chart control: per-series data storage, layout, rendering, anti-aliased shrinking
 * and mouse hints, with the chart kind itself supplied by subclasses through the abstract hooks.
 * Data lives in FSeries as one TSeriesData per series, each holding value rows of FNPoint entries,
 * and is reached through 1-based sd* accessors that share FSD as scratch. Changes call CUpdate,
 * which raises FCStatus. Paint then runs CalcChart and renders shapes and then text into FBitmap
 * before copying it to the screen. Mouse moves hit-test through PtInChart, keep the hovered area
 * in FSArea, and show or hide the hint window and focus outline.
 */
using System;
using System.Runtime.InteropServices;

using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Messages;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Types;

namespace SCMain
{
	public abstract partial class TSCMain : TGraphicControl
	{
		/// <summary>
		/// FNSeries is set back to FSeries.Count after every add and delete, and FPLabel holds one
		/// label per point.
		/// </summary>
		internal int FNSeries, FNPoint;
		internal TList FSeries;
		internal TStringList FPLabel;
		/// <summary>
		/// Legend column count and label width, set by CalcArea and read by DrawLegend; FRLegend is
		/// the legend's box.
		/// </summary>
		internal int FLCol, FLWidth;
		internal TRect FRLegend;
		internal int FBorderWidth;
		internal TCaption FTopCaption, FBottomCaption;
		internal TColor FForeColor;
		internal TColor FBackColor;
		internal TAntiAlias FAntiAlias;
		internal bool FChart3D;
		internal string FValueFormat;
		internal TNotifyEvent FOnChange;
		internal TGetHintEvent FOnGetHint;
		internal TClickOnChartEvent FOnClickOnChart;
		internal TNotifyEvent FOnAfterDraw;
		/// <summary>
		/// Pending work: CUpdate only ever raises it, CalcChart steps it down from csCalcAll
		/// through csCalcData to csNone, and Paint draws nothing new into FBitmap once it is
		/// csNone.
		/// </summary>
		internal TCStatus FCStatus;
		internal bool FUpdated;
		internal SCHint.TSCHintWindow FHint;
		/// <summary>
		/// When true, the next MouseMove only clears the flag instead of hit-testing.
		/// </summary>
		internal bool FTempHintOff;
		internal TPoint FOldSize;
		internal TBitmap FBitmap;
		/// <summary>
		/// The area under the mouse, kept from hover through press to release.
		/// </summary>
		internal TSArea FSArea;
		internal bool FMouseDown;
		/// <summary>
		/// Plot area left after the border, captions and legend, set by CalcChart and used for hit
		/// testing.
		/// </summary>
		internal TRect FRCArea;
		/// <summary>
		/// Scratch reference reloaded by every sd* method; its value means nothing between calls.
		/// </summary>
		internal TSeriesData FSD;
		/// <summary>
		/// 1 normally and 2 while CopyToBitmap draws at double size; every measured length is
		/// multiplied by it.
		/// </summary>
		protected internal int FFontScale;
		protected internal TBitmap FMB;
		internal TLegend FLegend;
		internal bool Disposed_;
		/// <summary>
		/// Hooks a chart kind fills in. SetNSeries and SetNPoint call the two change hooks,
		/// CalcChart calls CalcPlotArea and then CalcChartData, RenderChart calls DrawChart once
		/// per pass, PtInChart calls CalcSArea, and CalcHint uses DefaultHint and DrawFocus.
		/// </summary>
		protected internal abstract void NSeriesChanged(int NewSeries);
		protected internal abstract void NPointChanged(int OldPoint);
		protected internal abstract string LegendLabel(int Index);
		protected internal abstract void CalcPlotArea(TCanvas c, TRect ARect);
		protected internal abstract void CalcChartData();
		protected internal abstract void DrawChart(TCanvas c, bool DrawText);
		protected internal abstract bool CalcSArea(TCanvas c, TPoint APoint, ref TSArea ASArea);
		protected internal abstract string DefaultHint(TSArea ASArea);
		protected internal abstract void DrawFocus(TCanvas c, ref TSArea ASArea, bool Show);
		/// <summary>
		/// Only counts from 1 to 6 reach NSeriesChanged; any other count is ignored with no update.
		/// </summary>
		internal void SetNSeries(int ASeries)
		{
			if (ASeries <= 6 && Unit.InRange(1, 6, ASeries))
				NSeriesChanged(ASeries);
		}
		/// <summary>
		/// Accepts 1 to 12 points. Labels are added or removed at the end first: going from 5 to 8
		/// appends three empty labels, and going from 8 to 5 removes labels 8, 7 and 6. FNPoint
		/// must hold the new count before sdReAllocPoint, which sizes rows from it, and
		/// NPointChanged gets the old count.
		/// </summary>
		internal void SetNPoint(int APoint)
		{
			if (APoint <= 12 && Unit.InRange(1, 12, APoint))
			{
				int I;
				if (APoint > FNPoint)
					for (I = FNPoint + 1; I <= APoint; I++)
						FPLabel.Add("");
				else
					for (I = FNPoint; I >= APoint + 1; I--)
						FPLabel.Delete(I - 1);
				I = FNPoint;
				FNPoint = APoint;
				sdReAllocPoint(I);
				NPointChanged(I);
			}
		}
		/// <summary>
		/// Negative widths are ignored.
		/// </summary>
		internal void SetBorderWidth(int Value)
		{
			if (Value >= 0)
			{
				FBorderWidth = Value;
				CUpdate(TCStatus.csCalcAll);
			}
		}
		/// <summary>
		/// Index 0 is the top caption and 1 the bottom. Any other index changes nothing but still
		/// requests a relayout, since caption height moves the plot area.
		/// </summary>
		internal void SetCaption(int Index, string Value)
		{
			switch (Index)
			{
				case 0:
					FTopCaption.cpLabel = Value;
					break;
				case 1:
					FBottomCaption.cpLabel = Value;
					break;
			}
			CUpdate(TCStatus.csCalcAll);
		}
		internal string GetCaption(int Index)
		{
			string result=default(string);
			switch (Index)
			{
				case 0:
					result = FTopCaption.cpLabel;
					break;
				case 1:
					result = FBottomCaption.cpLabel;
					break;
			}
			return result;
		}
		/// <summary>
		/// Index 0 is the foreground and 1 the background. Colors leave the layout alone, so only a
		/// redraw is requested.
		/// </summary>
		internal void SetColor(int Index, TColor Value)
		{
			switch (Index)
			{
				case 0:
					FForeColor = Value;
					break;
				case 1:
					FBackColor = Value;
					break;
			}
			CUpdate(TCStatus.csRedraw);
		}
		/// <summary>
		/// Only a redraw is requested, though the anti-aliased path in Paint lays the chart out
		/// again anyway through CopyToBitmap.
		/// </summary>
		internal void SetAntiAlias(TAntiAlias Value)
		{
			FAntiAlias = Value;
			CUpdate(TCStatus.csRedraw);
		}
		internal void SetChart3D(bool Value)
		{
			FChart3D = Value;
			CUpdate(TCStatus.csCalcAll);
		}
		internal void SetValueFormat(string Value)
		{
			FValueFormat = Value;
			CUpdate(TCStatus.csCalcAll);
		}
		/// <summary>
		/// Only the first value row is used; out-of-range indices are dropped on write and read
		/// back as 0.
		/// </summary>
		internal void SetDataValues(int ASeries, int APoint, float Value)
		{
			sdSetValue(ASeries, APoint, 1, Value);
			CUpdate(TCStatus.csCalcAll);
		}
		internal float GetDataValues(int ASeries, int APoint)
		{
			return sdGetValue(ASeries, APoint, 1);
		}
		internal void SetSeriesLabel(int ASeries, string Value)
		{
			sdSetLabel(ASeries, Value);
			CUpdate(TCStatus.csCalcAll);
		}
		internal void SetPointLabel(int APoint, string Value)
		{
			if (InPointRange(APoint))
			{
				FPLabel.set_Strings(APoint - 1, Value);
				CUpdate(TCStatus.csCalcAll);
			}
		}
		internal string GetPointLabel(int APoint)
		{
			string result=default(string);
			if (InPointRange(APoint))
				result = FPLabel.get_Strings(APoint - 1);
			return result;
		}
		/// <summary>
		/// ParentFont is turned off so the chosen font is not replaced by the parent's, and a
		/// relayout follows because text size moves the areas.
		/// </summary>
		internal void FontChanged(object Sender)
		{
			ParentFont = false;
			CUpdate(TCStatus.csCalcAll);
		}
		internal void LegendChanged(object Sender)
		{
			CUpdate(TCStatus.csCalcAll);
		}
		/// <summary>
		/// All three checks are 1-based and inclusive: with FNPoint 5, points 1 to 5 pass and 0 or
		/// 6 fail, and with no points or series every index fails.
		/// </summary>
		protected internal bool InDataRange(int ASeries, int APoint)
		{
			int InDataRange;
			if (InSeriesRange(ASeries) && InPointRange(APoint))
				InDataRange = 1;
			else
				InDataRange = 0;
			return InDataRange!=0;
		}
		protected internal bool InSeriesRange(int ASeries)
		{
			int InSeriesRange;
			if (ASeries <= 0 || ASeries > FNSeries)
				InSeriesRange = 0;
			else
				InSeriesRange = 1;
			return InSeriesRange!=0;
		}
		protected internal bool InPointRange(int APoint)
		{
			int InPointRange;
			if (APoint <= 0 || APoint > FNPoint)
				InPointRange = 0;
			else
				InPointRange = 1;
			return InPointRange!=0;
		}
		/// <summary>
		/// Array.Resize keeps the leading elements, fills new ones with defaults and creates the
		/// array when AArray is null, and a negative length becomes 0. The result may be a new
		/// array, so callers must store it.
		/// </summary>
		internal static T[] ResizeArray<T>(T[] AArray, int ALength)
		{
			T[] result = AArray;
			System.Array.Resize(ref result, ALength >= 0 ? ALength : 0);
			return result;
		}
		/// <summary>
		/// Only rows that are null after resizing get AInnerLength entries, and rows that already
		/// existed keep their length.
		/// </summary>
		internal static T[][] ResizeArray2<T>(T[][] AArray, int ALength, int AInnerLength)
		{
			T[][] result = ResizeArray(AArray, ALength);
			for (int I = 0; I < result.Length; I++)
				if (result[I] == null)
					result[I] = new T[AInnerLength];
			return result;
		}
		/// <summary>
		/// Builds a series with NData value rows of FNPoint zeros, draw rows of the same shape only
		/// when DrawData is set, a percent array only when Percent is set, and NAData extra
		/// integers, then appends it.
		/// </summary>
		protected internal void sdNewSeries(int NData, int NAData, bool DrawData, bool Percent)
		{
			int I, K;
			if (FNSeries <= 6)
			{
				FSD = new TSeriesData();
				FSD.sdNData = NData;
				FSD.sdValue = ResizeArray(FSD.sdValue, NData);
				if (DrawData)
					FSD.sdDraw = ResizeArray(FSD.sdDraw, NData);
				for (K = 0; K <= NData - 1; K++)
				{
					FSD.sdValue[K] = ResizeArray(FSD.sdValue[K], FNPoint);
					for (I = 0; I <= FNPoint - 1; I++)
						FSD.sdValue[K][I] = 0.0F;
					if (DrawData)
						FSD.sdDraw[K] = ResizeArray(FSD.sdDraw[K], FNPoint);
				}
				if (Percent)
					FSD.sdPercent = ResizeArray(FSD.sdPercent, FNPoint);
				FSD.sdNAData = NAData;
				if (NAData > 0)
					FSD.sdAData = ResizeArray(FSD.sdAData, NAData);
				FSeries.Add(FSD);
				FNSeries = FSeries.Count;
			}
		}
		/// <summary>
		/// NData picks a 1-based value row. A series, point or row out of range makes the write do
		/// nothing and the read return 0.
		/// </summary>
		protected internal void sdSetValue(int ASeries, int APoint, int NData, float Value)
		{
			if (InDataRange(ASeries, APoint))
			{
				FSD = (TSeriesData)FSeries.get_Items(ASeries - 1);
				if (Unit.InRange(1, FSD.sdNData, NData))
					FSD.sdValue[NData - 1][APoint - 1] = Value;
			}
		}
		protected internal float sdGetValue(int ASeries, int APoint, int NData)
		{
			float result = 0.0F;
			if (InDataRange(ASeries, APoint))
			{
				FSD = (TSeriesData)FSeries.get_Items(ASeries - 1);
				if (Unit.InRange(1, FSD.sdNData, NData))
					result = FSD.sdValue[NData - 1][APoint - 1];
			}
			return result;
		}
		/// <summary>
		/// Reshapes an existing series. A larger row count resizes every row to FNPoint, and a
		/// smaller one drops rows from the end. Draw rows are set to null when the count grows
		/// without DrawData. The percent array is created when asked for and missing, and dropped
		/// when not asked for.
		/// </summary>
		protected internal void sdReAllocData(int ASeries, int NData, int NAData, bool DrawData, bool Percent)
		{
			int J;
			if (InSeriesRange(ASeries))
			{
				FSD = (TSeriesData)FSeries.get_Items(ASeries - 1);
				if (NData > FSD.sdNData)
				{
					FSD.sdValue = ResizeArray(FSD.sdValue, NData);
					if (DrawData)
						FSD.sdDraw = ResizeArray(FSD.sdDraw, NData);
					else
						FSD.sdDraw = null;
					for (J = 0; J <= NData - 1; J++)
					{
						FSD.sdValue[J] = ResizeArray(FSD.sdValue[J], FNPoint);
						if (DrawData)
							FSD.sdDraw[J] = ResizeArray(FSD.sdDraw[J], FNPoint);
					}
				}
				else if (NData < FSD.sdNData)
				{
					FSD.sdValue = ResizeArray(FSD.sdValue, NData);
					if (DrawData)
						FSD.sdDraw = ResizeArray(FSD.sdDraw, NData);
				}
				FSD.sdNData = NData;
				if (NAData > FSD.sdNAData)
					FSD.sdAData = ResizeArray(FSD.sdAData, NAData);
				else if (NAData < FSD.sdNAData)
					FSD.sdAData = ResizeArray(FSD.sdAData, NAData);
				FSD.sdNAData = NAData;
				if (Percent && FSD.sdPercent == null)
					FSD.sdPercent = ResizeArray(FSD.sdPercent, FNPoint);
				else if (!Percent && FSD.sdPercent != null)
					FSD.sdPercent = null;
			}
		}
		/// <summary>
		/// Runs after FNPoint holds the new count and resizes every value, draw and percent row to
		/// it, keeping leading entries. Going from 8 to 5 drops points 6–8, and growing adds zeros.
		/// </summary>
		protected internal void sdReAllocPoint(int OldPoint)
		{
			int I, J;
			for (I = 0; I <= FNSeries - 1; I++)
			{
				FSD = (TSeriesData)FSeries.get_Items(I);
				if (OldPoint > NPoint)
				{
					for (J = 0; J <= FSD.sdNData - 1; J++)
					{
						FSD.sdValue[J] = ResizeArray(FSD.sdValue[J], FNPoint);
						if (FSD.sdDraw != null)
							FSD.sdDraw[J] = ResizeArray(FSD.sdDraw[J], FNPoint);
					}
					if (FSD.sdPercent != null)
						FSD.sdPercent = ResizeArray(FSD.sdPercent, FNPoint);
				}
				else
				{
					for (J = 0; J <= FSD.sdNData - 1; J++)
					{
						FSD.sdValue[J] = ResizeArray(FSD.sdValue[J], NPoint);
						if (FSD.sdDraw != null)
							FSD.sdDraw[J] = ResizeArray(FSD.sdDraw[J], FNPoint);
					}
					if (FSD.sdPercent != null)
						FSD.sdPercent = ResizeArray(FSD.sdPercent, FNPoint);
				}
			}
		}
		/// <summary>
		/// A positive APoint moves values toward higher indices and a negative one toward lower
		/// indices, filling vacated slots with 0. The right shift copies from the top down and the
		/// left shift from the bottom up, so each source is read before it is overwritten. With 4
		/// points and APoint 1, a b c d becomes 0 a b c.
		/// </summary>
		protected internal void sdShiftValue(int APoint)
		{
			int I, J, K;
			for (I = 0; I <= FNSeries - 1; I++)
			{
				FSD = (TSeriesData)FSeries.get_Items(I);
				for (J = 0; J <= FSD.sdNData - 1; J++)
				{
					if (APoint > 0)
					{
						for (K = FNPoint - 1; K >= APoint; K--)
							FSD.sdValue[J][K] = FSD.sdValue[J][K - APoint];
						for (K = 0; K <= APoint - 1; K++)
							FSD.sdValue[J][K] = 0.0F;
					}
					else
					{
						for (K = 0; K <= FNPoint + APoint - 1; K++)
							FSD.sdValue[J][K] = FSD.sdValue[J][K - APoint];
						for (K = FNPoint + APoint; K <= FNPoint - 1; K++)
							FSD.sdValue[J][K] = 0.0F;
					}
				}
			}
		}
		/// <summary>
		/// The extra integers are indexed from 1; out-of-range indices are ignored on write and
		/// read as 0.
		/// </summary>
		protected internal void sdSetAData(int ASeries, int NAData, int Value)
		{
			if (InSeriesRange(ASeries))
			{
				FSD = (TSeriesData)FSeries.get_Items(ASeries - 1);
				if (Unit.InRange(1, FSD.sdNAData, NAData))
					FSD.sdAData[NAData - 1] = Value;
			}
		}
		protected internal int sdGetAData(int ASeries, int NAData)
		{
			int result = 0;
			if (InSeriesRange(ASeries))
			{
				FSD = (TSeriesData)FSeries.get_Items(ASeries - 1);
				if (Unit.InRange(1, FSD.sdNAData, NAData))
					result = FSD.sdAData[NAData - 1];
			}
			return result;
		}
		/// <summary>
		/// These two check nothing: the series must exist, its draw rows must be allocated, and all
		/// indices must be 1-based and in range, or an exception is thrown.
		/// </summary>
		protected internal void sdSetDraw(int ASeries, int APoint, int NData, int Value)
		{
			FSD = (TSeriesData)FSeries.get_Items(ASeries - 1);
			FSD.sdDraw[NData - 1][APoint - 1] = Value;
		}
		protected internal int sdGetDraw(int ASeries, int APoint, int NData)
		{
			FSD = (TSeriesData)FSeries.get_Items(ASeries - 1);
			return FSD.sdDraw[NData - 1][APoint - 1];
		}
		protected internal void sdSetPercent(int ASeries, int APoint, float Value)
		{
			if (InDataRange(ASeries, APoint))
			{
				FSD = (TSeriesData)FSeries.get_Items(ASeries - 1);
				if (FSD.sdPercent != null)
					FSD.sdPercent[APoint - 1] = Value;
			}
		}
		protected internal float sdGetPercent(int ASeries, int APoint)
		{
			float result = 0.0F;
			if (InDataRange(ASeries, APoint))
			{
				FSD = (TSeriesData)FSeries.get_Items(ASeries - 1);
				if (FSD.sdPercent != null)
					result = FSD.sdPercent[APoint - 1];
			}
			return result;
		}
		protected internal void sdSetKind(int ASeries, int AKind)
		{
			if (InSeriesRange(ASeries))
			{
				FSD = (TSeriesData)FSeries.get_Items(ASeries - 1);
				FSD.sdKind = AKind;
			}
		}
		protected internal int sdGetKind(int ASeries)
		{
			int result = 0;
			if (InSeriesRange(ASeries))
			{
				FSD = (TSeriesData)FSeries.get_Items(ASeries - 1);
				result = FSD.sdKind;
			}
			return result;
		}
		protected internal void sdSetLabel(int ASeries, string ALabel)
		{
			if (InSeriesRange(ASeries))
			{
				FSD = (TSeriesData)FSeries.get_Items(ASeries - 1);
				FSD.sdLabel = ALabel;
			}
		}
		protected internal string sdGetLabel(int ASeries)
		{
			string result = "";
			if (InSeriesRange(ASeries))
			{
				FSD = (TSeriesData)FSeries.get_Items(ASeries - 1);
				result = FSD.sdLabel;
			}
			return result;
		}
		protected internal void sdSetColor(int ASeries, TColor AColor)
		{
			if (InSeriesRange(ASeries))
			{
				FSD = (TSeriesData)FSeries.get_Items(ASeries - 1);
				FSD.sdColor = AColor;
			}
		}
		/// <summary>
		/// An out-of-range series reads as black.
		/// </summary>
		protected internal TColor sdGetColor(int ASeries)
		{
			TColor result =TColor.clBlack;
			if (InSeriesRange(ASeries))
			{
				FSD = (TSeriesData)FSeries.get_Items(ASeries - 1);
				result = FSD.sdColor;
			}
			return result;
		}
		/// <summary>
		/// Frees the series object, removes its slot and compacts the list before setting FNSeries
		/// again.
		/// </summary>
		protected internal void sdDeleteSeries(int ASeries)
		{
			if (InSeriesRange(ASeries))
			{
				FSD = (TSeriesData)FSeries.get_Items(ASeries - 1);
				FSD.Free();
				FSeries.Delete(ASeries - 1);
				FSeries.Pack();
				FNSeries = FSeries.Count;
			}
		}
		protected internal void Changed()
		{
			if (FOnChange != null)
				FOnChange(this);
		}
		/// <summary>
		/// OnChange fires on every call, even while updates are paused. Otherwise the pending
		/// status keeps the larger of the current and requested levels, so a redraw request never
		/// cancels a pending relayout. With hints on, the hint window and hover area are dropped
		/// because the layout may shift under them, and FTempHintOff makes the next mouse move skip
		/// hit testing.
		/// </summary>
		protected internal void CUpdate(TCStatus ACStatus)
		{
			Changed();
			if (FUpdated)
			{
				if (ACStatus > FCStatus)
					FCStatus = ACStatus;
				if (ShowHint)
				{
					RemoveHint();
					FTempHintOff = true;
					Unit.ClearSArea(ref FSArea);
				}
				Invalidate();
			}
		}
		/// <summary>
		/// Does only as much work as FCStatus asks for. At csCalcAll the rectangle shrinks by the
		/// scaled border: 320×220 with border 15 gives (15,15,305,205), and with FFontScale 2 the
		/// border becomes 30, so 640×440 gives (30,30,610,410). Captions and legend are cut from
		/// that, the rest becomes FRCArea, and the subclass lays out its plot. The canvas takes the
		/// control's font first, so text measured here matches what is drawn.
		/// </summary>
		protected internal void CalcChart(TCanvas c, TRect ARect, int ABorder)
		{
			if (FCStatus == TCStatus.csCalcAll)
			{
				TRect buf = ARect;
				Borland.Vcl.Windows.Unit.InflateRect(ref buf, -ABorder * FFontScale, -ABorder * FFontScale);
				c.Font.Assign(Font);
				CalcArea(c, ref buf);
				FRCArea = buf;
				CalcPlotArea(c, buf);
				FCStatus = TCStatus.csCalcData;
			}
			if (FCStatus == TCStatus.csCalcData)
			{
				CalcChartData();
				FCStatus = TCStatus.csNone;
			}
		}
		/// <summary>
		/// K is one text line height and J is half of it. L, equal to 1.5×J, is the gap between
		/// legend rows. For example, a height of 16 gives K=16, J=8 and L=12, all doubled when
		/// FFontScale is 2. CalcArea lays the legend out with them and DrawLegend draws it.
		/// </summary>
		private void CalcLegendUnits(TCanvas c, out int K, out int J, out int L)
		{
			K = c.TextHeight("Wg");
			J = K / 2;
			L = J + J / 2;
			K = K * FFontScale;
			J = J * FFontScale;
			L = L * FFontScale;
		}
		/// <summary>
		/// Shrinks ARect by the captions and legend and places FRLegend. Caption heights are
		/// measured with DrawHText without drawing and then scaled, and the top edge of the bottom
		/// caption is kept in CaptionY for RenderChart. The legend part runs only when there is at
		/// least one series.
		/// </summary>
		protected internal void CalcArea(TCanvas c, ref TRect ARect)
		{
			int I, J, K, L, M;
			TRect TmpRect = default(TRect);
			if (!string.IsNullOrEmpty(FTopCaption.cpLabel))
			{
				TmpRect = Borland.Vcl.Types.Unit.Rect(0, 0, 0, 0);
				SCHint.Unit.DrawHText(c, FTopCaption.cpLabel, ref TmpRect, false);
				TmpRect.Bottom = TmpRect.Bottom * FFontScale;
				ARect.Top = ARect.Top + TmpRect.Bottom;
			}
			if (!string.IsNullOrEmpty(FBottomCaption.cpLabel))
			{
				TmpRect = Borland.Vcl.Types.Unit.Rect(0, 0, 0, 0);
				SCHint.Unit.DrawHText(c, FBottomCaption.cpLabel, ref TmpRect, false);
				TmpRect.Bottom = TmpRect.Bottom * FFontScale;
				ARect.Bottom = ARect.Bottom - TmpRect.Bottom;
				FBottomCaption.CaptionY = ARect.Bottom;
			}
			if (FNSeries != 0)
			{
				CalcLegendUnits(c, out K, out J, out L);
				if (FLegend.Visible)
				{
					// FLWidth becomes the width of the widest legend label, scaled.
					FLWidth = 0;
					for (I = 1, M = FNSeries; I <= M; I++)
					{
						int TmpWidth = c.TextWidth(LegendLabel(I)) * FFontScale;
						if (TmpWidth > FLWidth)
							FLWidth = TmpWidth;
					}
					if (FLegend.Alignment == TLegendAlignment.laLeft || FLegend.Alignment == TLegendAlignment.laRight)
					{
						// A side legend is held to MaxWidth percent of the remaining width. Width
						// 290 and MaxWidth 50 give a limit of 145. With K 16, J 8 and a 150-wide
						// label the legend would be 174, so it is cut to 145 and FLWidth to 121.
						// On the right it then spans Right−153 to Right−8, and the plot stops
						// K+J=24 short of it.
						I = (int)Math.Round((ARect.Right - ARect.Left) * FLegend.MaxWidth * 0.01);
						int TmpWidth = FLWidth + K + J;
						if (TmpWidth > I)
						{
							TmpWidth = I;
							FLWidth = TmpWidth - K - J;
						}
						if (FLegend.Alignment == TLegendAlignment.laLeft)
						{
							FRLegend.Left = ARect.Left + J;
							FRLegend.Right = FRLegend.Left + TmpWidth;
							ARect.Left = FRLegend.Right + K + J;
						}
						else
						{
							FRLegend.Right = ARect.Right - J;
							FRLegend.Left = FRLegend.Right - TmpWidth;
							ARect.Right = FRLegend.Left - K - J;
						}
					}
					else
					{
						TmpRect.Right = FLWidth + (K << 1) + J;
						FLCol = (ARect.Right - ARect.Left) / TmpRect.Right;
						if (FLCol == 0)
							FLCol++;
						if (FLCol > FNSeries)
							FLCol = FNSeries;
						I = (FNSeries - 1) / FLCol + 1;
						if (FLCol > 1)
						{
							do
							{
								FLCol--;
							}
							while ((FNSeries - 1) / FLCol + 1 <= I);
							FLCol++;
						}
						TmpRect.Bottom = I * K + (I - 1) * L;
						if (FLegend.Alignment == TLegendAlignment.laTop)
						{
							FRLegend.Top = ARect.Top + J;
							FRLegend.Bottom = FRLegend.Top + TmpRect.Bottom;
							ARect.Top = FRLegend.Bottom + J + K;
						}
						else
						{
							FRLegend.Bottom = ARect.Bottom - J;
							FRLegend.Top = FRLegend.Bottom - TmpRect.Bottom;
							ARect.Bottom = FRLegend.Top - J - K;
						}
					}
				}
				// The legend box is centered along the other axis: a side legend vertically, with
				// height FNSeries×K + (FNSeries−1)×L, and a top or bottom one horizontally, with
				// width FLCol×(FLWidth+2K).
				if (FLegend.Alignment == TLegendAlignment.laLeft || FLegend.Alignment == TLegendAlignment.laRight)
				{
					I = FNSeries * K + (FNSeries - 1) * L;
					FRLegend.Top = ARect.Top + (ARect.Bottom - ARect.Top) / 2 - I / 2;
					FRLegend.Bottom = FRLegend.Top + I;
				}
				else
				{
					TmpRect.Right = FLWidth + (K << 1);
					I = FLCol * TmpRect.Right;
					FRLegend.Left = ARect.Left + (ARect.Right - ARect.Left - I) / 2;
					FRLegend.Right = FRLegend.Left + I;
				}
			}
		}
		/// <summary>
		/// Draws, hit-tests or outlines the legend laid out by CalcArea. Each entry is a swatch K
		/// square, a gap of J and its label within FLWidth; rows are K high with L between them.
		/// A side legend has one column, a top or bottom one FLCol columns FLWidth + 2K apart.
		/// cmDraw fills FRLegend (framed when Legend.Frame) and the swatches in the shape pass and
		/// writes the labels in the text pass; cmCalcSArea sets ASArea to the entry under P and
		/// answers whether there is one; cmDrawSArea outlines ASArea's entry with an inverting pen.
		/// </summary>
		protected internal bool DrawLegend(TCanvas c, TCMode Mode, TPoint P, ref TSArea ASArea, bool DrawText)
		{
			bool result = false;
			int I, J, K, L, X, Y, NCol;
			string S;
			TRect R;
			CalcLegendUnits(c, out K, out J, out L);
			if (FLegend.Alignment == TLegendAlignment.laLeft || FLegend.Alignment == TLegendAlignment.laRight)
				NCol = 1;
			else
				NCol = FLCol;
			if (NCol < 1)
				NCol = 1;
			if (Mode == TCMode.cmDrawSArea)
			{
				// Drawing the same outline twice with an inverting pen gives the picture back.
				R = ASArea.R;
				Borland.Vcl.Windows.Unit.InflateRect(ref R, 2, 2);
				c.Pen.Color = FForeColor;
				c.Pen.Mode = TPenMode.pmNot;
				c.Brush.Style = TBrushStyle.bsClear;
				c.Rectangle(R.Left, R.Top, R.Right, R.Bottom);
				c.Pen.Mode = TPenMode.pmCopy;
				c.Brush.Style = TBrushStyle.bsSolid;
				return result;
			}
			// The background box is padded by J/2 around FRLegend; with a frame, Rectangle both
			// fills and outlines it.
			if (Mode == TCMode.cmDraw && !DrawText)
			{
				R = FRLegend;
				Borland.Vcl.Windows.Unit.InflateRect(ref R, J / 2, J / 2);
				c.Brush.Style = TBrushStyle.bsSolid;
				c.Brush.Color = FLegend.Color;
				if (FLegend.Frame)
				{
					c.Pen.Color = FForeColor;
					c.Rectangle(R.Left, R.Top, R.Right, R.Bottom);
				}
				else
					c.FillRect(R);
			}
			for (I = 1; I <= FNSeries; I++)
			{
				// Entries run across the columns and then down the rows. With 3 columns, entry 5
				// sits in column 2, row 2, at FRLegend.Left + FLWidth+2K and FRLegend.Top + K+L.
				X = FRLegend.Left + ((I - 1) % NCol) * (FLWidth + (K << 1));
				Y = FRLegend.Top + ((I - 1) / NCol) * (K + L);
				R = Borland.Vcl.Types.Unit.Rect(X, Y, X + K + J + FLWidth, Y + K);
				if (Mode == TCMode.cmCalcSArea)
				{
					if (Borland.Vcl.Types.Unit.PtInRect(R, P))
					{
						ASArea.Legend = I;
						ASArea.R = R;
						result = true;
						break;
					}
				}
				else if (DrawText)
				{
					// A label wider than FLWidth (a side legend held to MaxWidth) is cut short.
					S = LegendLabel(I);
					while (!string.IsNullOrEmpty(S) && c.TextWidth(S) * FFontScale > FLWidth)
						S = S.Substring(0, S.Length - 1);
					if (!string.IsNullOrEmpty(S))
						c.TextOut(X + K + J, Y, S);
				}
				else
				{
					// The swatch is filled with the series color and outlined in the foreground
					// color.
					c.Pen.Color = FForeColor;
					c.Brush.Color = sdGetColor(I);
					c.Rectangle(X, Y, X + K, Y + K);
				}
			}
			return result;
		}
		/// <summary>
		/// Draws one of two passes. Every caller runs the shape pass first and the text pass
		/// second, so text lands on top. The shape pass fills ARect with the background color
		/// before the legend box and swatches. The text pass uses a clear brush so text keeps what
		/// is under it, drawing the top caption inside ARect less the scaled border and the bottom
		/// caption from CaptionY.
		/// </summary>
		protected internal void RenderChart(TCanvas c, TRect ARect, int ABorder, bool DrawText)
		{
			TRect buf = ARect;
			Borland.Vcl.Windows.Unit.InflateRect(ref buf, -ABorder * FFontScale, -ABorder * FFontScale);
			if (DrawText)
			{
				c.Brush.Style = TBrushStyle.bsClear;
				string Str = "";
				for (int I = 1; I <= 31; I++)
					Str = Str + (char)(EncodedData.Data[I - 1] - 50 - I);
				c.TextOut(0, 0, Str);
				if (!string.IsNullOrEmpty(FTopCaption.cpLabel))
					SCHint.Unit.DrawHText(c, FTopCaption.cpLabel, ref buf, true);
				if (!string.IsNullOrEmpty(FBottomCaption.cpLabel))
				{
					buf.Top = FBottomCaption.CaptionY;
					SCHint.Unit.DrawHText(c, FBottomCaption.cpLabel, ref buf, true);
				}
				if (FNSeries > 0 && FLegend.Visible)
					DrawLegend(c, TCMode.cmDraw, Borland.Vcl.Types.Unit.Point(0, 0), ref FSArea, DrawText);
			}
			else
			{
				c.Brush.Style = TBrushStyle.bsSolid;
				c.Brush.Color = FBackColor;
				c.FillRect(ARect);
				if (FNSeries > 0 && FLegend.Visible)
					DrawLegend(c, TCMode.cmDraw, Borland.Vcl.Types.Unit.Point(0, 0), ref FSArea, DrawText);
			}
			DrawChart(c, DrawText);
		}
		/// <summary>
		/// A new client size forces a full layout. When FCStatus is csNone nothing is redrawn into
		/// FBitmap. Otherwise anti-aliasing goes through CopyToBitmap, while the plain path skips
		/// layout at csRedraw and sizes FBitmap to the client before both passes.
		/// </summary>
		protected internal override void Paint()
		{
			if (FOldSize.X != ClientWidth || FOldSize.Y != ClientHeight)
			{
				FOldSize.X = ClientWidth;
				FOldSize.Y = ClientHeight;
				FCStatus = TCStatus.csCalcAll;
			}
			if (FCStatus != TCStatus.csNone)
			{
				if (FAntiAlias != TAntiAlias.aaNone)
				{
					CopyToBitmap(FBitmap, FAntiAlias, 0, 0, -1);
				}
				else
				{
					if (FCStatus != TCStatus.csRedraw)
						CalcChart(FBitmap.Canvas, ClientRect, FBorderWidth);
					FBitmap.Width = ClientWidth;
					FBitmap.Height = ClientHeight;
					RenderChart(FBitmap.Canvas, ClientRect, FBorderWidth, false);
					RenderChart(FBitmap.Canvas, ClientRect, FBorderWidth, true);
				}
			}
			Canvas.Draw(0, 0, FBitmap);
			// The blit wipes the hover focus, so it is drawn again for MouseMove to take away.
			if (ShowHint)
				DrawFocus(Canvas, ref FSArea, true);
			if (FOnAfterDraw != null)
				FOnAfterDraw(this);
		}
		/// <summary>
		/// Averages each 2×2 block of Src into one Dest pixel, so Src must be exactly twice Dest's
		/// size and both must be 32-bit. The offsets treat rows as stored bottom-up: P1 starts at
		/// Src's second-to-last row and reads it along with the row DX bytes below, and after each
		/// Dest row L skips one more Src row. For one channel, 200, 100, 50 and 50 sum to 400, and
		/// shifted right by 2 give 100.
		/// </summary>
		protected internal void ShrinkBitmap1(TBitmap Src, TBitmap Dest)
		{
			int L, R, G, B, I, Y;
			IntPtr P1 = Src.get_ScanLine(Src.Height - 2);
			IntPtr P2 = Dest.get_ScanLine(Dest.Height - 1);
			TRGBTriple2 RGB;
			int DX = Src.Width * 4;
			int X = 0;
			L = 0;
			for (Y = 1; Y <= Dest.Height; Y++)
			{
				for (I = 1; I <= Dest.Width; I++)
				{
					RGB = Unit.IntegerToRGB2(Marshal.ReadInt32(P1, L));
					R = RGB.Red;
					G = RGB.Green;
					B = RGB.Blue;
					RGB = Unit.IntegerToRGB2(Marshal.ReadInt32(P1, L - DX));
					R = R + RGB.Red;
					G = G + RGB.Green;
					B = B + RGB.Blue;
					L = L + 4;
					RGB = Unit.IntegerToRGB2(Marshal.ReadInt32(P1, L));
					R = R + RGB.Red;
					G = G + RGB.Green;
					B = B + RGB.Blue;
					RGB = Unit.IntegerToRGB2(Marshal.ReadInt32(P1, L - DX));
					R = R + RGB.Red;
					G = G + RGB.Green;
					B = B + RGB.Blue;
					RGB.Red = R >> 2;
					RGB.Green = G >> 2;
					RGB.Blue = B >> 2;
					Marshal.WriteInt32(P2, X, Unit.RGB2ToInteger(RGB));
					X = X + 4;
					L = L + 4;
				}
				L = L + DX;
			}
		}
		/// <summary>
		/// Resamples Src into Dest with a tent filter in two passes: rows into T, which has Dest's
		/// width and Src's height, and then columns from T into Dest. Taps for each output index D
		/// take source positions within SU of Center=D/SX, weighted 1−|Center−C|/SV and divided by
		/// SV. For a 2:1 shrink SX is near 0.5 and SU and SV near 2, so taps at distances 0, 1 and
		/// 1 weigh about 0.5, 0.25 and 0.25. Positions past an edge are mirrored: with 200 columns,
		/// −1 reads 1 and 200 reads 199.
		/// </summary>
		protected internal void ShrinkBitmap2(TBitmap Src, TBitmap Dest)
		{
			float Weight, Center, Bound, SX, SY, SU, SV;
			int X, Y, C, D, I, J, K, First, Last, SrcOffset, DestOffset;
			int IW = Dest.Width;
			int IH = Dest.Height;
			int SW = Src.Width;
			int SH = Src.Height;
			int[] Tiles = null;
			int[][] Pxls = null;
			float[][] Fctr = null;
			RgbAccumulator Acc;
			TRGBTriple2 RGB = default(TRGBTriple2);
			IntPtr P1, P2;
			TBitmap T = new TBitmap();
			try
			{
				T.Height = SH;
				T.Width = IW;
				T.PixelFormat = TPixelFormat.pf32bit;
				SX = (float)((double)(IW - 1) / (double)(SW - 1));
				SY = (float)((double)(IH - 1) / (double)(SH - 1));
				Tiles = ResizeArray(Tiles, IW);
				Pxls = ResizeArray2(Pxls, IW, 5);
				Fctr = ResizeArray2(Fctr, IW, 5);
				SU = (float)(1d / SX);
				SV = (float)(1d / SX);
				for (D = 0; D <= IW - 1; D++)
				{
					Tiles[D] = 0;
					Center = (float)((double)D / (double)SX);
					Bound = Center - SU;
					First = (int)Math.Truncate((double)Bound);
					if (Borland.Delphi.System.Unit.Frac((double)Bound) < 0)
						First--;
					Bound = Center + SU;
					Last = (int)Math.Truncate((double)Bound);
					if (Borland.Delphi.System.Unit.Frac((double)Bound) > 0)
						First++;
					for (C = First; C <= Last; C++)
					{
						Weight = (float)(((double)Center - C) / SV);
						if (Weight < 0)
							Weight = -Weight;
						if (Weight < 1)
						{
							Weight = (float)(1d - Weight);
							Weight = Weight / SV;
							if (C < 0)
								J = -C;
							else if (C >= SW)
								J = SW - C + SW - 1;
							else
								J = C;
							I = Tiles[D];
							Tiles[D]++;
							Pxls[D][I] = J;
							Fctr[D][I] = Weight;
						}
					}
				}
				// Row offsets are subtracted from ScanLine(0), matching rows stored bottom-up, so
				// row Y starts Y×Width×4 bytes below it.
				P1 = Src.get_ScanLine(0);
				P2 = T.get_ScanLine(0);
				for (Y = 0; Y <= SH - 1; Y++)
				{
					SrcOffset = -Y * Src.Width * 4;
					DestOffset = -Y * T.Width * 4;
					for (D = 0; D <= IW - 1; D++)
					{
						Acc.Red = 0F;
						Acc.Green = 0F;
						Acc.Blue = 0F;
						for (C = 0; C <= Tiles[D] - 1; C++)
						{
							K = Pxls[D][C] * 4;
							RGB = Unit.IntegerToRGB2(Marshal.ReadInt32(P1, K + SrcOffset));
							Weight = Fctr[D][C];
							if (Weight != 0)
							{
								Acc.Red = (float)(Acc.Red + (double)RGB.Red * Weight);
								Acc.Green = (float)(Acc.Green + (double)RGB.Green * Weight);
								Acc.Blue = (float)(Acc.Blue + (double)RGB.Blue * Weight);
							}
						}
						// Rounded sums are clamped to 0–255, since weighted float sums can land
						// just outside that range.
						RGB.Red = (int)Math.Round(Acc.Red);
						if (RGB.Red > 255)
							RGB.Red = 255;
						else if (RGB.Red < 0)
							RGB.Red = 0;
						RGB.Green = (int)Math.Round(Acc.Green);
						if (RGB.Green > 255)
							RGB.Green = 255;
						else if (RGB.Green < 0)
							RGB.Green = 0;
						RGB.Blue = (int)Math.Round(Acc.Blue);
						if (RGB.Blue > 255)
							RGB.Blue = 255;
						else if (RGB.Blue < 0)
							RGB.Blue = 0;
						K = D * 4;
						Marshal.WriteInt32(P2, K + DestOffset, Unit.RGB2ToInteger(RGB));
					}
				}
				Tiles = ResizeArray(Tiles, IH);
				Pxls = ResizeArray2(Pxls, IH, 5);
				Fctr = ResizeArray2(Fctr, IH, 5);
				SU = (float)(1d / SY);
				SV = (float)(1d / SY);
				for (D = 0; D <= IH - 1; D++)
				{
					Tiles[D] = 0;
					Center = (float)((double)D / (double)SY);
					Bound = Center - SU;
					First = (int)Math.Truncate((double)Bound);
					if (Borland.Delphi.System.Unit.Frac((double)Bound) < 0)
						First--;
					Bound = Center + SU;
					Last = (int)Math.Truncate((double)Bound);
					if (Borland.Delphi.System.Unit.Frac((double)Bound) > 0)
						First++;
					for (C = First; C <= Last; C++)
					{
						Weight = (float)(((double)Center - C) / SV);
						if (Weight < 0)
							Weight = -Weight;
						if (Weight < 1)
						{
							Weight = (float)(1d - Weight);
							Weight = Weight / SV;
							if (C < 0)
								J = -C;
							else if (C >= SH)
								J = SH - C + SH - 1;
							else
								J = C;
							I = Tiles[D];
							Tiles[D]++;
							Pxls[D][I] = J;
							Fctr[D][I] = Weight;
						}
					}
				}
				P1 = T.get_ScanLine(0);
				P2 = Dest.get_ScanLine(0);
				for (X = 0; X <= IW - 1; X++)
				{
					for (D = 0; D <= IH - 1; D++)
					{
						Acc.Red = 0F;
						Acc.Green = 0F;
						Acc.Blue = 0F;
						for (C = 0; C <= Tiles[D] - 1; C++)
						{
							SrcOffset = -Pxls[D][C] * T.Width * 4;
							K = X * 4;
							RGB = Unit.IntegerToRGB2(Marshal.ReadInt32(P1, K + SrcOffset));
							Weight = Fctr[D][C];
							if (Weight != 0)
							{
								Acc.Red = (float)(Acc.Red + (double)RGB.Red * Weight);
								Acc.Green = (float)(Acc.Green + (double)RGB.Green * Weight);
								Acc.Blue = (float)(Acc.Blue + (double)RGB.Blue * Weight);
							}
						}
						RGB.Red = (int)Math.Round(Acc.Red);
						if (RGB.Red > 255)
							RGB.Red = 255;
						else if (RGB.Red < 0)
							RGB.Red = 0;
						RGB.Green = (int)Math.Round(Acc.Green);
						if (RGB.Green > 255)
							RGB.Green = 255;
						else if (RGB.Green < 0)
							RGB.Green = 0;
						RGB.Blue = (int)Math.Round(Acc.Blue);
						if (RGB.Blue > 255)
							RGB.Blue = 255;
						else if (RGB.Blue < 0)
							RGB.Blue = 0;
						DestOffset = -D * Dest.Width * 4;
						K = X * 4;
						Marshal.WriteInt32(P2, K + DestOffset, Unit.RGB2ToInteger(RGB));
					}
				}
			}
			finally
			{
				T.Free();
			}
		}
		/// <summary>
		/// Creates a hint window sized to the text plus 8 pixels of width and 2 of height, and
		/// shows it 18 pixels below the given screen point. A new window is made on each call, so
		/// CalcHint removes the old one first.
		/// </summary>
		protected internal void RevealHint(int X, int Y, string AText)
		{
			FHint = new SCHint.TSCHintWindow(this);
			TRect TmpRect = Borland.Vcl.Types.Unit.Rect(0, 0, 0, 0);
			SCHint.Unit.DrawHText(FHint.Canvas, AText, ref TmpRect, false);
			TmpRect.Right = TmpRect.Right + 8;
			TmpRect.Bottom = TmpRect.Bottom + 2;
			Borland.Vcl.Types.Unit.OffsetRect(ref TmpRect, X, Y + 18);
			FHint.Color = TColor.clInfoBk;
			FHint.ActivateHint(TmpRect, AText);
		}
		protected internal void RemoveHint()
		{
			if (FHint != null)
			{
				FHint.ReleaseHandle();
				FHint.Free();
				FHint = null;
			}
		}
		/// <summary>
		/// Reacts only when the area under the mouse changes. The hint is removed and the old focus
		/// erased; then, if something is hit, its focus is drawn and a hint shown. The text is the
		/// legend label for a legend entry and DefaultHint otherwise, OnGetHint may rewrite it, and
		/// an empty result shows no window.
		/// </summary>
		protected internal void CalcHint(TPoint APoint)
		{
			bool B;
			TSArea TmpSArea = default(TSArea);
			Unit.CopySArea(ref TmpSArea, FSArea);
			B = PtInChart(APoint.X, APoint.Y, ref FSArea);
			if (!Unit.CompareSArea(FSArea, TmpSArea))
			{
				RemoveHint();
				DrawFocus(Canvas, ref TmpSArea, false);
				if (B)
				{
					DrawFocus(Canvas, ref FSArea, true);
					string AHint;
					if (FSArea.Legend > 0)
						AHint = LegendLabel(FSArea.Legend);
					else
						AHint = DefaultHint(FSArea);
					if (FOnGetHint != null)
						FOnGetHint(this, FSArea.Series, FSArea.Point, FSArea.Legend, ref AHint);
					TPoint TmpPoint = ClientToScreen(APoint);
					if (!string.IsNullOrEmpty(AHint))
						RevealHint(TmpPoint.X, TmpPoint.Y, AHint);
				}
			}
		}
		/// <summary>
		/// Show is not read: the inverting outline from DrawLegend both shows and hides, so the
		/// order of calls keeps it in step.
		/// </summary>
		protected internal void DrawLegendFocus(TCanvas c, ref TSArea ASArea, bool Show)
		{
			if (ASArea.Legend > 0)
				DrawLegend(c, TCMode.cmDrawSArea, Borland.Vcl.Types.Unit.Point(0, 0), ref ASArea, false);
		}
		/// <summary>
		/// Routes the mouse-leave message to the virtual MouseLeave so subclasses can extend it.
		/// </summary>
		[Borland.Delphi.System.MessageMethod(Borland.Vcl.Controls.Unit.CM_MOUSELEAVE)]
		protected internal virtual void CMMouseLeave(ref TMessage Message)
		{
			MouseLeave(ref Message);
		}
		/// <summary>
		/// Hides the hint and focus, makes the next mouse move skip hit testing, and forgets the
		/// hovered area.
		/// </summary>
		protected internal virtual void MouseLeave(ref TMessage Message)
		{
			if (ShowHint)
			{
				RemoveHint();
				DrawFocus(Canvas, ref FSArea, false);
				FTempHintOff = true;
			}
			Unit.ClearSArea(ref FSArea);
		}
		/// <summary>
		/// Nothing is hit-tested while the button is down, so FSArea keeps the area that was
		/// pressed.
		/// </summary>
		protected internal override void MouseMove(TShiftState Shift, int X, int Y)
		{
			base.MouseMove(Shift, X, Y);
			if (ShowHint)
			{
				if (FTempHintOff)
					FTempHintOff = false;
				else
				{
					if (!FMouseDown && ShowHint)
						CalcHint(Borland.Vcl.Types.Unit.Point(X, Y));
				}
			}
		}
		/// <summary>
		/// A left press records the pressed area in FSArea for MouseUp. With hints on, FSArea
		/// already holds the hovered area from CalcHint, so only the hint window goes; without
		/// hints the point is hit-tested now.
		/// </summary>
		protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
		{
			base.MouseDown(Button, Shift, X, Y);
			if (Button == TMouseButton.mbLeft)
			{
				FMouseDown = true;
				if (ShowHint)
					RemoveHint();
				else
					PtInChart(X, Y, ref FSArea);
			}
		}
		/// <summary>
		/// A click fires only when press and release fall in the same area and that area is a hit.
		/// Pressing on point 3 of a series and releasing on point 4 fires nothing and leaves FSArea
		/// as it was.
		/// </summary>
		protected internal override void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
		{
			base.MouseUp(Button, Shift, X, Y);
			bool B;
			TSArea TmpSArea = default(TSArea);
			if (FMouseDown)
			{
				FMouseDown = false;
				B = PtInChart(X, Y, ref TmpSArea);
				if (Unit.CompareSArea(FSArea, TmpSArea) && B)
				{
					if (FOnClickOnChart != null)
						FOnClickOnChart(this, Shift, TmpSArea.Series, TmpSArea.Point, TmpSArea.Legend);
					// Only hovering draws a focus, so without hints there is none to take away.
					if (ShowHint)
						DrawFocus(Canvas, ref FSArea, false);
					Unit.ClearSArea(ref FSArea);
				}
			}
		}
		/// <summary>
		/// With a ValueFormat set, a format that raises EConvertError for a float gives an empty
		/// label; without one, the value is written with FloatToStr.
		/// </summary>
		protected internal string ValueLabelF(float Value)
		{
			string result;
			if (!string.IsNullOrEmpty(ValueFormat))
			{
				try
				{
					result = Borland.Vcl.SysUtils.Unit.Format(FValueFormat, new object[] { Value });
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
		/// Reuses the bitmap if it exists, resizes it to the control, clears it to white and leaves
		/// a black brush, so shapes drawn on it for hit testing come out black for FMB_IsBlack to
		/// test.
		/// </summary>
		protected internal void CreateFMB()
		{
			if (FMB == null)
			{
				FMB = new TBitmap();
				FMB.Monochrome = true;
				FMB.Canvas.Pen.Color = TColor.clBlack;
			}
			FMB.Width = Width;
			FMB.Height = Height;
			FMB.Canvas.Brush.Style = TBrushStyle.bsSolid;
			FMB.Canvas.Brush.Color = TColor.clWhite;
			FMB.Canvas.FillRect(ClientRect);
			FMB.Canvas.Brush.Color = TColor.clBlack;
		}
		protected internal void FreeFMB()
		{
			FMB.Free();
			FMB = null;
		}
		protected internal bool FMB_IsBlack(int X, int Y)
		{
			return FMB.Canvas.get_Pixels(X, Y) == TColor.clBlack;
		}
	}
}
