/*
 * Draws a pie or doughnut chart on top of the TSCMain chart base and maps mouse points back to the
 * slice under them. Property setters store options and call CUpdate(csCalcAll). CalcPlotArea then
 * turns each point's series values into percentages and fits FRPlot, the square or, in 3D,
 * flattened box of the chart. DrawPie paints labels, slices, rings and the 3D side band inside
 * that box. Hit testing redraws slices or rings on the off-screen FMB bitmap and reads whether the
 * pixel under the mouse is black, while focus outlines are drawn with a not-xor pen over the
 * finished chart.
 */
using System;
using SCMain;
using Borland.Vcl.SysUtils;
using Borland.Delphi;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;
using Borland.Vcl.Windows;
using Borland.Vcl.Messages;
using Borland.Vcl.Controls;
using Borland.Vcl;
using Borland.Vcl.Types;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Borland.Vcl.Menus;

namespace SCPie {

    public partial class PieComponent : SCMain.TSCMain {

        /// <summary>
        /// Mask tested against ComponentState in the constructor, NSeriesChanged and NPointChanged;
        /// when the bit is set, new series get random sample values and "Slice n" labels.
        /// </summary>
        private const int DesigningState = 16;

        /// <summary>
        /// Selects pie or doughnut; most layout, drawing and hit-test code branches on it, and pies
        /// use only point 1 while doughnuts draw one ring per point.
        /// </summary>
        internal TPieKind FKind;
        /// <summary>
        /// Bit set of coShowLabel, coShowValue and coShowPercent; zero means no slice labels are
        /// measured or drawn.
        /// </summary>
        internal TPieOptions FPieOptions;
        /// <summary>
        /// Per-series explode flags indexed by series - 1; allocated only while FKind is ckPie and
        /// null otherwise, so every reader checks the kind first.
        /// </summary>
        internal bool[] FExplodes;
        /// <summary>
        /// Global explode switch; setting any single series flag to true also turns it on, and
        /// CalcPlotArea reserves room for exploded slices only while it is true.
        /// </summary>
        internal bool FExploded;
        /// <summary>
        /// Distance an exploded slice moves outward, as a percentage of the pie's horizontal
        /// radius, kept within 0..50; the constructor sets 30.
        /// </summary>
        internal int FPercentExplode;
        /// <summary>
        /// Hint and focus flags, read only when a hint or focus outline is produced.
        /// </summary>
        internal THintOptions FHintOptions;
        /// <summary>
        /// Box of the pie's top face, or of the outermost doughnut ring, set by CalcPlotArea and
        /// read by every drawing and hit-test path.
        /// </summary>
        internal TRect FRPlot;
        /// <summary>
        /// Largest measured label width and height plus padding; stays zero when no label option is
        /// set.
        /// </summary>
        internal TPoint FLabelSize;
        
        internal void SetKind(TPieKind Value)
        {
            if (FKind != Value) 
            { FKind = Value;
              // Switching to pie allocates NSeries explode flags, all false; switching away drops
              // them, so explode state does not survive a round trip through doughnut.
              if (FKind == TPieKind.ckPie)  { Array.Resize(ref FExplodes, Math.Max(NSeries, 0)); for ( int i = 0; i < NSeries; i++ ) FExplodes[i] = false; } else FExplodes = null;
              CUpdate(SCMain.TCStatus.csCalcAll); }
        }
        internal void SetPieOptions(TPieOptions Value)
        {
            // Stored without a change check, so every assignment forces a full recalculation,
            // which re-measures labels in CalcPlotArea.
            FPieOptions = Value;
            CUpdate(SCMain.TCStatus.csCalcAll);
        }
        /// <summary>
        /// ASeries is 1-based. Ignored for doughnuts or series outside InSeriesRange. Setting true
        /// also turns Exploded on, but setting false leaves Exploded on even when no flag remains
        /// set.
        /// </summary>
        internal void SetExplodes(int ASeries, bool Value)
        {
            if ((FKind == TPieKind.ckPie) && InSeriesRange(ASeries)) 
              { FExplodes[ASeries - 1] = Value;
                if (Value) FExploded = Value; CUpdate(SCMain.TCStatus.csCalcAll); }
        }
        /// <summary>
        /// Returns false for doughnuts, where FExplodes is null, and for out-of-range series.
        /// </summary>
        internal bool GetExplodes(int ASeries)
        {
            if ((FKind == TPieKind.ckPie) && InSeriesRange(ASeries)) return FExplodes[ASeries - 1];
            else return false;
        }
        /// <summary>
        /// Acts only for pies. Turning Exploded off clears every per-series flag; turning it back
        /// on restores none, so slices stay in place until SetExplodes marks them again.
        /// </summary>
        internal void SetExplode(bool Value)
        { 
            if ((FKind == TPieKind.ckPie) && FExploded != Value)
              { FExploded = Value;
                if (!FExploded) for ( int i = 0; i < NSeries; i++ ) FExplodes[i] = false;
                CUpdate(SCMain.TCStatus.csCalcAll); }
        }
        internal void SetPercentExplode(int Value)
        { 
            // Values rejected by InRange(0, 50, ...) or equal to the current value are ignored;
            // doughnuts store the value without a recalculation because only pie layout reads it.
            if ((Value != FPercentExplode) && SCMain.Unit.InRange(0, 50, Value)) 
               { FPercentExplode = Value;
                 if ((FKind == TPieKind.ckPie)) CUpdate(SCMain.TCStatus.csCalcAll); }
        }
        /// <summary>
        /// No CUpdate here: the flags are read each time DefaultHint or DrawFocus runs.
        /// </summary>
        internal void SetHintOptions(THintOptions Value) => FHintOptions = Value;
        /// <summary>
        /// NSeries is read as the count before the change. Growing adds one series per new index;
        /// shrinking calls sdDeleteSeries(NSeries) OldSeries - NewSeries times.
        /// </summary>
        protected internal override void NSeriesChanged(int NewSeries)
        {
            int OldSeries = NSeries;
            if (NewSeries > OldSeries)
               for ( int i1 = OldSeries + 1, stop = NewSeries; i1 <= stop; i1++ ) 
               { sdNewSeries(1, 0, false, true);
                 // Colours cycle through 12 SColor entries: series 1 takes index 0, series 12
                 // index 11, and series 13 wraps back to index 0.
                 sdSetColor(i1, SCMain.Unit.SColor[((i1 - 1) % 12) + 1 - 1]);
                 // Random values and "Slice n" labels are given to new series only at design time.
                 if ((((int)TComponentHelper.get_ComponentState(this)) & DesigningState) != 0) 
                    { RandomFill(i1);
                      set_SeriesLabels(i1, "Slice " + Borland.Vcl.SysUtils.Unit.IntToStr(i1)); } }
            else
               for ( int i1 = OldSeries, stop = NewSeries + 1; i1 >= stop; i1-- ) sdDeleteSeries(NSeries);
            // Keeps FExplodes the same length as the series count; the 0-based slots
            // OldSeries..NewSeries-1 belong to the added series and start false.
            if (FKind == TPieKind.ckPie)
               if (NewSeries > OldSeries)  { Array.Resize(ref FExplodes, NewSeries); for ( int i1 = OldSeries, stop = NewSeries - 1; i1 <= stop; i1++ ) FExplodes[i1] = false; }
               else Array.Resize(ref FExplodes, Math.Max(NewSeries, 0));
            CUpdate(SCMain.TCStatus.csCalcAll);
        }
        /// <summary>
        /// At design time, growing the point count refills every point of every series with random
        /// values, not only the new points.
        /// </summary>
        protected internal override void NPointChanged(int OldPoint)
        {
            if (((((int)TComponentHelper.get_ComponentState(this)) & DesigningState) != 0) && (OldPoint < NPoint))
               for ( int i = 1, stop = NSeries; i <= stop; i++ ) RandomFill(i);
            CUpdate(SCMain.TCStatus.csCalcAll);
        }
        protected internal override string LegendLabel(int Index) => get_SeriesLabels(Index);
        /// <summary>
        /// Runs before drawing: converts values to percentages, measures labels, then shrinks ARect
        /// to the pie box stored in FRPlot.
        /// </summary>
        protected internal override void CalcPlotArea(TCanvas c, TRect ARect)
        {
            // Percentages are computed per point across all series from absolute values, so
            // negative values still give positive slices. Example: values 2, -3 and 5 give t = 10
            // and percents 20, 30 and 50.
            for ( int i = 1, stop = NPoint; i <= stop; i++ )
            { float t = 0f;
              for ( int j = 1, stop1 = NSeries; j <= stop1; j++ ) t = (float)(t + Math.Abs(sdGetValue(j, i, 1)));
              // A point whose values are all zero divides by 1 instead of 0, leaving every percent
              // at 0.
              if (t == 0) t = 1;
              for ( int j = 1, stop1 = NSeries; j <= stop1; j++ ) sdSetPercent(j, i, (float)(100.0 * Math.Abs(sdGetValue(j, i, 1)) / t)); }
            FRPlot = ARect;
            // Padding is half the height of a sample text line, scaled by FFontScale, and is added
            // once to each label dimension.
            var s = c.TextHeight("Wg");
            int w = s / 2;
            w = w * FFontScale;
            FLabelSize = Borland.Vcl.Types.Unit.Point(0, 0);
            if (FPieOptions != 0)
            { int j;
              // Pies label only point 1 and doughnuts label every point; j is the number of points
              // to measure.
              if (FKind == TPieKind.ckPie) j = 1; else j = NPoint;
              for ( int i = 1, stop = j; i <= stop; i++ )
              for ( int j1 = 1, stop1 = NSeries; j1 <= stop1; j1++ )
              { string Text = GetPieLabel(j1, i);
                TRect rect = Borland.Vcl.Types.Unit.Rect(0, 0, 0, 0);
                // DrawHText gets an empty rect and false, and the Right and Bottom it leaves are
                // taken as the label extent before scaling.
                SCHint.Unit.DrawHText(c, Text, ref rect, false);
                rect.Right = rect.Right * FFontScale;
                rect.Bottom = rect.Bottom * FFontScale;
                if ((rect.Right > FLabelSize.X)) FLabelSize.X = rect.Right;
                if ((rect.Bottom > FLabelSize.Y)) FLabelSize.Y = rect.Bottom; }
              FLabelSize.X += w;
              FLabelSize.Y += w; }
            // Pies reserve a full label size on each side because their labels are placed outside
            // the slices; doughnut labels are placed on the rings, so only a quarter is reserved.
            if (FKind == TPieKind.ckPie)
            { TRect rplot = FRPlot;
              Borland.Vcl.Windows.Unit.InflateRect(ref rplot, -FLabelSize.X, -FLabelSize.Y);
              FRPlot = rplot;
              // Extra margin for exploded slices. Example with p.X = 200 and PercentExplode = 30:
              // r = round(100 * 0.3) = 30, h2 = round(70 * 0.3) = 21, averaged to (30 + 21) / 2 =
              // 25, so the box shrinks by 25 horizontally and by 25, or 12 in 3D, vertically.
              if (FExploded)
                 { int r = FRPlot.Right - FRPlot.Left;
                   int h2 = FRPlot.Bottom - FRPlot.Top;
                   TPoint p = CalcPieSize(r, h2);
                   r = (int)Math.Round(p.X * 0.5 * FPercentExplode * 0.01);
                   h2 = (int)Math.Round((p.X * 0.5 - r) * FPercentExplode * 0.01);
                   h2 = (r + h2) / 2;
                   if (Chart3D) Borland.Vcl.Windows.Unit.InflateRect(ref FRPlot, -h2, -(h2 / 2));
                   else Borland.Vcl.Windows.Unit.InflateRect(ref FRPlot, -h2, -h2); } }
            else
            { TRect rplot = FRPlot;
              Borland.Vcl.Windows.Unit.InflateRect(ref rplot, -(FLabelSize.X / 4), -(FLabelSize.Y / 4));
              FRPlot = rplot; }
            { int r = FRPlot.Right - FRPlot.Left;
              int h2 = FRPlot.Bottom - FRPlot.Top;
              TPoint p = CalcPieSize(r, h2);
              // Width parity depends on Win32Platform: platform id 2 makes p.X even, platform id 1
              // makes it odd, and other ids leave it unchanged.
              if ((Borland.Vcl.SysUtils.Unit.Win32Platform == 2))
              { if ((p.X & 1) != 0) p.X -= 1; }
              else if ((Borland.Vcl.SysUtils.Unit.Win32Platform == 1) && ((p.X & 1) == 0)) p.X -= 1;
              // Centres the fitted box in the available area. Example: r = 300 and p.X = 200 move
              // Left right by 50 and set Right to Left + 200.
              TRect rplot = FRPlot;
              rplot.Left += (r - p.X) / 2;
              FRPlot = rplot;
              FRPlot.Right = FRPlot.Left + p.X;
              TRect rplot1 = FRPlot;
              rplot1.Top += (h2 - p.Y) / 2;
              FRPlot = rplot1;
              FRPlot.Bottom = FRPlot.Top + p.Y;
              // In 3D the height from CalcPieSize includes a depth band of p.X / 10. Removing it
              // leaves FRPlot as the top face only, height p.X / 2, which matches DrawPie's
              // RadiusY = RadiusX / 2.
              if (Chart3D) { TRect rplot2 = FRPlot; rplot2.Bottom -= p.X / 10; FRPlot = rplot2; } }
        }
        /// <summary>
        /// Percentages are already computed in CalcPlotArea, so nothing is done here.
        /// </summary>
        protected internal override void CalcChartData()
        {
        }
        /// <summary>
        /// The area argument is not read in draw mode; DrawText is passed through, true painting
        /// only labels and false only slices and rings.
        /// </summary>
        protected internal override void DrawChart(TCanvas c, bool DrawText)
        {
            TSArea ASArea = default(TSArea);
            DrawPie(c, SCMain.TCMode.cmDraw, Borland.Vcl.Types.Unit.Point(0, 0), ref ASArea, DrawText);
        }
        /// <summary>
        /// Handles three modes. cmDraw paints, cmCalcSArea hit-tests point P and fills ASArea, and
        /// any other mode outlines ASArea with a not-xor pen. Returns true only when a hit test
        /// finds a slice.
        /// </summary>
        protected internal bool DrawPie(TCanvas c, SCMain.TCMode Mode, TPoint P, ref TSArea ASArea, bool DrawText)
        {
            PieSlice Enter = default(PieSlice);
            bool OnPie;
            int j, R1, R2;
            uint NewEllipticRgn;

            Enter.Mode = Mode;
            // Enter starts with RadiusX as half the box width, RadiusY halved in 3D, side depth
            // Width of width / 10, and RExplode as PercentExplode percent of RadiusX. Example: a
            // 200-pixel 3D box gives RadiusX 100, RadiusY 50, Width 20 and RExplode 30 at 30%.
            OnPie = false; R1 = FRPlot.Right - FRPlot.Left; Enter.RadiusX = R1 / 2; if (Chart3D) Enter.RadiusY = Enter.RadiusX / 2; else Enter.RadiusY = Enter.RadiusX; Enter.Width = R1 / 10; Enter.RExplode = (int)Math.Round(Enter.RadiusX * (FPercentExplode * 0.01));
            // j is the point whose percentages the slices use: 1 for pies, and NPoint for
            // doughnuts, whose ring fills the full FRPlot box.
            if (FKind == TPieKind.ckPie)
               j = 1;
            else
               j = NPoint;
            c.Pen.Color = ForeColor;
            if (Enter.Mode == SCMain.TCMode.cmDraw)
            { if (DrawText)
              { c.Brush.Style = TBrushStyle.bsClear;
                if (FPieOptions != 0)
                { if (FKind == TPieKind.ckPie)
                  { if (Chart3D) Enter.Width = R1 / 10 + c.TextHeight("Wg") / 2; else Enter.Width = 0;
                    // Label anchor radius is half the box width, plus half a text line, plus half
                    // the label box diagonal, plus RExplode when Exploded. Example: width 200,
                    // text height 16 and a 60 by 30 label give 100 + 8 + round(sqrt(900 + 225)) =
                    // 142.
                    R1 = R1 / 2 + c.TextHeight("Wg") / 2;
                    // j is reused here as half the label height. This call does not read it again
                    // as a point index, because slice painting is in the other branch.
                    R2 = FLabelSize.X / 2; j = FLabelSize.Y / 2;
                    R1 = (int)(R1 + Math.Round(Borland.Delphi.System.Unit.Sqrt(R2 * R2 + j * j)));
                    if (FExploded) R1 += Enter.RExplode;
                    Enter.percentE = 0;
                    for ( int i = 1, stop = NSeries; i <= stop; i++ )
                    { string Text = GetPieLabel(i, 1);
                      // Each label is centred at its slice's mid angle, the start plus half the
                      // slice. Example: slices of 20 and 30 percent put labels at 10 and 35.
                      Enter.percentS = Enter.percentE + sdGetPercent(i, 1) * 0.5f;
                      Enter.pointS = Unit.PercentToPt(Enter.percentS, R1, Chart3D);
                      Enter.pointS.X += FRPlot.Left + Enter.RadiusX;
                      Enter.pointS.Y += FRPlot.Top + Enter.RadiusY;
                      // When GetPercentRegion returns 2 or 3, the anchor moves down by Width.
                      int k = Unit.GetPercentRegion(Enter.percentS);
                      if ((k == 2 || k == 3)) Enter.pointS.Y += Enter.Width;
                      Enter.R.Left = Enter.pointS.X - R2;
                      Enter.R.Right = Enter.R.Left + FLabelSize.X;
                      Enter.R.Top = Enter.pointS.Y - j;
                      Enter.R.Bottom = Enter.R.Top + FLabelSize.Y;
                      SCHint.Unit.DrawHText(c,"<center>" + Text, ref Enter.R, true);
                      Enter.percentE = Enter.percentE + sdGetPercent(i, 1); }
                    }
                  else
                  { if (NPoint == 1)
                      Enter.Width = (int)Math.Round(Enter.RadiusY * 0.25);
                    else
                      Enter.Width = (int)Math.Round(Enter.RadiusY * 0.65 * (1 / (double) NPoint) * 0.5);
                    for ( int i = 1, stop = NPoint; i <= stop; i++ )
                    { Enter.R = FRPlot;
                      DInflateRect(ref Enter.R, i);
                      Borland.Vcl.Windows.Unit.InflateRect(ref Enter.R, 0, -Enter.Width);
                      if (Chart3D) 
                         Borland.Vcl.Windows.Unit.InflateRect(ref Enter.R,  -(Enter.Width << 1), 0);
                      else
                         Borland.Vcl.Windows.Unit.InflateRect(ref Enter.R, -Enter.Width, 0);
                      Enter.RadiusX = (Enter.R.Right - Enter.R.Left) / 2;
                      Enter.pointE.X = Enter.R.Left + Enter.RadiusX - FLabelSize.X / 2;
                      Enter.pointE.Y = Enter.R.Top - FLabelSize.Y / 2;
                      if (Chart3D) Enter.pointE.Y += Enter.RadiusX / 2; else Enter.pointE.Y += Enter.RadiusX;
                      Enter.percentE = 0;
                      for ( int j2 = 1, stop1 = NSeries; j2 <= stop1; j2++ )
                      { string Text;

                        Enter.percentS = Enter.percentE + sdGetPercent(j2, i) * 0.5f;
                        Enter.pointS = Unit.PercentToPt(Enter.percentS, Enter.RadiusX, Chart3D);
                        Enter.pointS.X += Enter.pointE.X;
                        Enter.pointS.Y += Enter.pointE.Y;
                        Enter.R.Left = Enter.pointS.X; Enter.R.Right = Enter.R.Left + FLabelSize.X; Enter.R.Top = Enter.pointS.Y; Enter.R.Bottom = Enter.R.Top + FLabelSize.Y;
                        Text = GetPieLabel(j2, i);
                        SCHint.Unit.DrawHText(c,"<center>" + Text, ref Enter.R, true);
                        Enter.percentE = Enter.percentE + sdGetPercent(j2, i); } } } } }
              else
              { c.Brush.Style = TBrushStyle.bsSolid;
                // 3D side bands are drawn before any top face. Slices are taken forward from 0%
                // while their end stays at or below 50%, then backward from 100% down to the slice
                // that crosses 50%, which is painted last. If none crosses, i ends at NSeries + 1
                // and the backward pass draws nothing.
                if (Chart3D)
                { int i, stop;
                  Enter.percentS = 0;
                    for ( i = 1, stop = NSeries; i <= stop; i++ )
                    { Enter.R = FRPlot; Enter.percentE = Enter.percentS + sdGetPercent(i, j);
                      if ((Enter.percentE) > 50) break;
                      DrawPieSlice(this, ref Enter, c, i, ForeColor, sdGetColor(i), Chart3D, false);
                      Enter.percentS = Enter.percentE;
                         }
                  Enter.percentE = 100;
                  for ( int i2 = NSeries, stop2 = i; i2 >= stop2; i2-- )
                  { Enter.R = FRPlot;
                    Enter.percentS = Enter.percentE - sdGetPercent(i2, j);
                    DrawPieSlice(this, ref Enter, c, i2, ForeColor, sdGetColor(i2), Chart3D, false);
                    Enter.percentE = Enter.percentS; } }
                // Top faces are drawn after all side bands, with Draw3D false and Top true, in
                // series order from 0%.
                if (FKind == TPieKind.ckPie)
                 { Enter.percentS = 0;
                   for ( int i = 1, stop = NSeries; i <= stop; i++ )
                   { Enter.R = FRPlot; Enter.percentE = Enter.percentS + sdGetPercent(i, j);
                     DrawPieSlice(this, ref Enter, c, i, ForeColor, sdGetColor(i), false, true);
                     Enter.percentS = Enter.percentE; }   }
                else
                { for ( int i = NPoint; i >= 0; i-- )
                  { Enter.R = FRPlot; DInflateRect(ref Enter.R, i);
                    if (i == 0) break; DrawDPieChart(c, Enter.R, i);    }
                  c.Brush.Color = BackColor;
                  if (!Chart3D)
                     c.Ellipse(Enter.R.Left, Enter.R.Top, Enter.R.Right, Enter.R.Bottom);
                  else
                  { NewEllipticRgn = Borland.Vcl.Windows.Unit.CreateEllipticRgn(Enter.R.Left, Enter.R.Top, Enter.R.Right, Enter.R.Bottom);
                    Borland.Vcl.Windows.Unit.SelectClipRgn(c.Handle, NewEllipticRgn);
                    Enter.percentE = 0;
                    R2 = (Enter.R.Right - Enter.R.Left) / 2;
                    Enter.pointS.X = Enter.R.Left + R2;
                    for ( int i = 1, stop = NSeries; i <= stop; i++ )
                    { Enter.percentE = Enter.percentE + sdGetPercent(i, 1);
                      Enter.pointE = Unit.PercentToPt(Enter.percentE, R2, Chart3D);
                      { c.Brush.Color = SCMain.Unit.GetShadowColor(sdGetColor(i));
                        if ((Enter.pointE.Y > 0)) { c.Rectangle(Enter.pointS.X, Enter.R.Top, Enter.R.Right, Enter.R.Bottom); break; }
                        Enter.pointE.X += (Enter.R.Left + R2); c.Rectangle(Enter.pointS.X, Enter.R.Top, Enter.pointE.X + 1, Enter.R.Bottom); Enter.pointS.X = Enter.pointE.X; } }
                    Enter.percentE = 100; Enter.pointS.X = Enter.R.Left + R2;
                    for ( int i = NSeries, stop = 1; i >= stop; i-- )
                    { Enter.percentE = Enter.percentE - sdGetPercent(i, 1);
                      Enter.pointE = Unit.PercentToPt(Enter.percentE, R2, Chart3D);
                      { c.Brush.Color = SCMain.Unit.GetShadowColor(sdGetColor(i));
                        if ((Enter.pointE.Y > 0)) { c.Rectangle(Enter.R.Left, Enter.R.Top, Enter.pointS.X + 1, Enter.R.Bottom); break; }
                        Enter.pointE.X += (Enter.R.Left + R2); c.Rectangle(Enter.pointE.X, Enter.R.Top, Enter.pointS.X + 1, Enter.R.Bottom); Enter.pointS.X = Enter.pointE.X; } }
                    c.Brush.Color = BackColor;
                    // Refilling the hole shifted down by Width - 1 leaves the bands visible only
                    // between the two ellipses; the clip is then removed and the region freed.
                    c.Ellipse(Enter.R.Left, Enter.R.Top + Enter.Width - 1, Enter.R.Right, Enter.R.Bottom + Enter.Width - 1);
                    Borland.Vcl.Windows.Unit.SelectClipRgn(c.Handle, 0);
                    Borland.Vcl.Windows.Unit.DeleteObject(NewEllipticRgn);
                    R2 = (Enter.R.Right - Enter.R.Left) / 2;     
                    // Start and end points one pixel apart at the top centre make the arc run
                    // almost the whole rim of the hole.
                    c.Arc(Enter.R.Left, Enter.R.Top, Enter.R.Right, Enter.R.Bottom, Enter.R.Left + R2, Enter.R.Top + 1, Enter.R.Left + R2, Enter.R.Top); }
                  } } }
            else
               if (Enter.Mode == SCMain.TCMode.cmCalcSArea)
              { CreateFMB();
                // Finds the slice i whose cumulative end first passes 50%. Points left of the
                // centre are tested from that slice forward to the last series, and points on the
                // right from it backward to series 1. The first slice whose drawing makes P black
                // wins, with Point = 1.
                if (FKind == TPieKind.ckPie)
                { int i, stop;
                  Enter.percentE = 0;
                    for ( i = 1, stop = NSeries; i <= stop; i++ )
                    { Enter.percentE = Enter.percentE + sdGetPercent(i, 1);
                      if ((Enter.percentE) > 50) break; }
                  if ((P.X < FRPlot.Left + Enter.RadiusX))
                  { Enter.percentS = Enter.percentE - sdGetPercent(i, 1);
                    for ( int j2 = i, stop1 = NSeries; j2 <= stop1; j2++ )
                    { Enter.R = FRPlot; Enter.percentE = Enter.percentS + sdGetPercent(j2, 1);
                      DrawPieSlice(this, ref Enter, FMB.Canvas, j2, 0, 0, Chart3D, true);
                      if (FMB_IsBlack(P.X, P.Y)) { OnPie = true; ASArea.Series = j2; ASArea.Point = 1; return OnPie; }
                      Enter.percentS = Enter.percentE; }
                  }
                  else
                     for ( int i1 = i, stop1 = 1; i1 >= stop1; i1-- )
                     { Enter.R = FRPlot; Enter.percentS = Enter.percentE - sdGetPercent(i1, 1);
                       DrawPieSlice(this, ref Enter, FMB.Canvas, i1, 0, 0, Chart3D, true);
                       if (FMB_IsBlack(P.X, P.Y)) { OnPie = true; ASArea.Series = i1; ASArea.Point = 1; return OnPie; }
                       Enter.percentE = Enter.percentS; } }
                else
                { TPoint p = P; Enter.R = FRPlot;
                  FMB.Canvas.Ellipse(Enter.R.Left, Enter.R.Top, Enter.R.Right, Enter.R.Bottom);
                  DInflateRect(ref Enter.R, 0);
                  FMB.Canvas.Brush.Color = TColor.clWhite;
                  FMB.Canvas.Ellipse(Enter.R.Left, Enter.R.Top, Enter.R.Right, Enter.R.Bottom);
                  OnPie = FMB_IsBlack(p.X, p.Y);
                  // In 3D, a point on the side band also matches when tried Width or Width / 2
                  // pixels higher. On a match, p then walks upward until it is black, giving a
                  // top-face point for the ring and angle tests.
                  if ((Chart3D && !OnPie))
                  { OnPie = FMB_IsBlack(p.X, p.Y - Enter.Width); if ((!OnPie)) OnPie = FMB_IsBlack(p.X, p.Y - Enter.Width / 2);
                    if ((OnPie)) do { p.Y--; } while (!FMB_IsBlack(p.X, p.Y)); }
                  if ((OnPie))
                  { CreateFMB();
                    for ( int i = 1, stop = NPoint; i <= stop; i++ )
                    { Enter.R = FRPlot; DInflateRect(ref Enter.R, i);
                      FMB.Canvas.Ellipse(Enter.R.Left, Enter.R.Top, Enter.R.Right, Enter.R.Bottom);
                      if ((FMB_IsBlack(p.X, p.Y))) { ASArea.Point = i; break; } }
                    // The angle is measured from the pie centre, and in 3D the vertical offset is
                    // doubled to undo the half-height ellipse. The series is the first whose
                    // cumulative percent exceeds the angle's percent: slices 20, 30 and 50 with an
                    // angle at 35% give series 2.
                    p.X -= (FRPlot.Left + Enter.RadiusX); p.Y -= (FRPlot.Top + Enter.RadiusY);
                    if ((Chart3D)) p.Y <<= 1;
                    Enter.percentS = Unit.AngleToPercent(Unit.GetAngle(p.X, p.Y));
                    Enter.percentE = 0;
                    for ( int i = 1, stop = NSeries; i <= stop; i++ )
                    { Enter.percentE = Enter.percentE + sdGetPercent(i, ASArea.Point);
                      if ((Enter.percentS < Enter.percentE)) { ASArea.Series = i; return OnPie; } } } }
            }
            else
            { c.Pen.Mode = TPenMode.pmNotXor;
              c.Brush.Style = TBrushStyle.bsClear;
              if (FKind == TPieKind.ckPie)
              { Enter.percentS = 0;
                // The slice starts at the sum of the earlier series' percents at ASArea.Point. It
                // is outlined with Top true; the bsClear brush style set above keeps the white
                // brush from filling it.
                for ( int i = 1, stop = ASArea.Series - 1; i <= stop; i++ )
                   Enter.percentS = Enter.percentS + sdGetPercent(i, ASArea.Point);
                Enter.percentE = Enter.percentS + sdGetPercent(ASArea.Series, ASArea.Point);
                Enter.R = FRPlot;
                DrawPieSlice(this, ref Enter, c, ASArea.Series, ForeColor, TColor.clWhite, false, true); }
              else
              { c.Pen.Color = ForeColor;
                Enter.R = FRPlot;
                DInflateRect(ref Enter.R, ASArea.Point - 1);
                // The clip region is the control rectangle minus the inner ellipse of the next
                // ring in (CombineRgn mode 4 is RGN_DIFF), offset by Left and Top. The Pie drawn
                // through it outlines only the focused ring's band.
                NewEllipticRgn = Borland.Vcl.Windows.Unit.CreateEllipticRgn(Enter.R.Left, Enter.R.Top, Enter.R.Right, Enter.R.Bottom);
                uint OldRgn = Borland.Vcl.Windows.Unit.CreateRectRgn(0, 0, Width, Height);
                Borland.Vcl.Windows.Unit.CombineRgn(OldRgn, OldRgn, NewEllipticRgn, 4);
                Borland.Vcl.Windows.Unit.OffsetRgn(OldRgn, Left, Top);
                Borland.Vcl.Windows.Unit.DeleteObject(NewEllipticRgn);
                Enter.percentS = 0;
                for ( int i = 1, stop = ASArea.Series - 1; i <= stop; i++ )
                   Enter.percentS = Enter.percentS + sdGetPercent(i, ASArea.Point);
                Enter.percentE = Enter.percentS + sdGetPercent(ASArea.Series, ASArea.Point);
                if ((ASArea.Series == 1)) Enter.pointS = Borland.Vcl.Types.Unit.Point(0, -Enter.RadiusY); else Enter.pointS = Unit.PercentToPt(Enter.percentS, Enter.RadiusX << 1, Chart3D);
                Enter.pointE = Unit.PercentToPt(Enter.percentE, Enter.RadiusX << 1, Chart3D);
                Enter.pointS.X += (Enter.pointS.X + FRPlot.Left + Enter.RadiusX);
                Enter.pointS.Y += (Enter.pointS.Y + FRPlot.Top + Enter.RadiusY);
                Enter.pointE.X += (Enter.pointE.X + FRPlot.Left + Enter.RadiusX);
                Enter.pointE.Y += (Enter.pointE.Y + FRPlot.Top + Enter.RadiusY);
                // The arc follows the focused ring's inner edge, the DInflateRect(Point - 1) box,
                // between the slice's two radial points.
                c.Arc(Enter.R.Left, Enter.R.Top, Enter.R.Right, Enter.R.Bottom, Enter.pointE.X, Enter.pointE.Y, Enter.pointS.X, Enter.pointS.Y);
                Enter.R = FRPlot;
                DInflateRect(ref Enter.R, ASArea.Point);
                Borland.Vcl.Windows.Unit.SelectClipRgn(c.Handle, OldRgn);
                c.Pie(Enter.R.Left, Enter.R.Top, Enter.R.Right, Enter.R.Bottom, Enter.pointE.X, Enter.pointE.Y, Enter.pointS.X, Enter.pointS.Y);
                Borland.Vcl.Windows.Unit.SelectClipRgn(c.Handle, 0);
                Borland.Vcl.Windows.Unit.DeleteObject(OldRgn); }
              c.Pen.Mode = TPenMode.pmCopy;
            }
            return OnPie;
        }
        /// <summary>
        /// Paints one doughnut ring, with each series as a Pie wedge on R around FRPlot's centre.
        /// Radial points come from PercentToPt at the full box width, but GDI Pie uses only their
        /// direction. Passing end before start makes the counterclockwise Pie fill the wedge
        /// running from start to end.
        /// </summary>
        protected internal void DrawDPieChart(TCanvas c, TRect R, int APoint)
        {
            int R1, R2, i2;
            float percentS;

            R1 = FRPlot.Right - FRPlot.Left; R2 = R1 / 2; i2 = R2; if ((Chart3D)) i2 /= 2;
            R2 = R2 + FRPlot.Left; i2 += FRPlot.Top;
            TPoint pts = default(TPoint);
            pts.X = R2; pts.Y = FRPlot.Top;
            percentS = 0;
            for ( int i1 = 1, stop1 = NSeries; i1 <= stop1; i1++ )
            { TPoint pte;
              float p = sdGetPercent(i1, APoint);
              percentS = percentS + p;
              // The last series, or a running sum of exactly 100, ends one pixel below the top
              // centre instead of at a computed point.
              if (i1 == NSeries || percentS == 100) { pte.X = R2; pte.Y = FRPlot.Top + 1; }
              else
              { pte = Unit.PercentToPt(percentS, R1, Chart3D); pte.X += R2; pte.Y += i2; }
              c.Brush.Color = sdGetColor(i1);
              // Zero-percent series, and wedges whose two radial points coincide, are not painted,
              // but pts still advances.
              if (p != 0 && (pts.X != pte.X || pts.Y != pte.Y))
                 c.Pie(R.Left, R.Top, R.Right, R.Bottom, pte.X, pte.Y, pts.X, pts.Y);
              pts = pte; }
        }
        protected internal override bool CalcSArea(TCanvas c, TPoint P, ref TSArea ASArea)
        {
            bool Get = DrawPie(c, SCMain.TCMode.cmCalcSArea, P, ref ASArea, false);
            return Get;
        }
        /// <summary>
        /// Everything requires hoFocus. The legend focus call runs then, and the chart outline only
        /// when both ASArea.Series and ASArea.Point are positive.
        /// </summary>
        protected internal override void DrawFocus(TCanvas c, ref TSArea ASArea, bool Show)
        {
            if ((FHintOptions & THintOptions.hoFocus) != 0)
            { DrawLegendFocus(c, ref ASArea, false);
              if (ASArea.Series > 0 && ASArea.Point > 0) DrawPie(c, SCMain.TCMode.cmDrawSArea, Borland.Vcl.Types.Unit.Point(0, 0), ref ASArea, false);}
        }
        /// <summary>
        /// Random(9) + 1 yields integers 1 to 9 for every point of the series.
        /// </summary>
        protected internal void RandomFill(int ASeries)
        {
            for ( int i = 1, stop = NPoint; i <= stop; i++ )
               sdSetValue(ASeries, i, 1, Borland.Delphi.System.Unit.Random(9) + 1);
        }
        /// <summary>
        /// Fits the chart into AWidth by AHeight. In 2D it is a square of the smaller side. In 3D
        /// the height is half the width plus a tenth for depth; if too tall, the height becomes
        /// AHeight minus a fifth, the width twice that, and the height is recomputed. Example: 400
        /// by 200 gives 240 &gt; 200, then 160, width 320 and height 160 + 32 = 192.
        /// </summary>
        protected internal TPoint CalcPieSize(int AWidth, int AHeight)
        {
            TPoint p = default(TPoint);
            if ((Chart3D)) {p.X = AWidth; p.Y = p.X / 2 + p.X / 10;
                            if ((p.Y > AHeight)) {p.Y = AHeight - ((AHeight << 1) / 10); p.X = p.Y << 1; p.Y = p.X / 2 + p.X / 10;}
                          }
            else { p.X = AWidth; p.Y = AHeight; if (p.X > p.Y) p.X = p.Y;
                                                else p.Y = p.X; }
            return p;
        }
        /// <summary>
        /// Shrinks R to the box of ring APoint: APoint = NPoint leaves it unchanged. Otherwise the
        /// shrink is (NPoint - APoint) / NPoint of 65% (50% for a single point) of the half height,
        /// doubled horizontally in 3D. Example: NPoint 2 and half height 120 give 39 for APoint 1
        /// and 78 for APoint 0, the hole.
        /// </summary>
        protected internal void DInflateRect(ref TRect R, int APoint)
        {
            int r = (R.Bottom - R.Top) / 2;
            if (NPoint == 1) r = (int)Math.Round((NPoint - APoint) / (double) NPoint * 0.5 * r);
            else r = (int)Math.Round((NPoint - APoint) / (double) NPoint * 0.65 * r);
            Borland.Vcl.Windows.Unit.InflateRect(ref R, 0, -r);
            if ((Chart3D)) r <<= 1;
            Borland.Vcl.Windows.Unit.InflateRect(ref R, -r, 0);
        }
        protected internal string ValueLabel(int ASeries, int APoint) => ValueLabelF(sdGetValue(ASeries, APoint, 1));

        /// <summary>
        /// Builds &lt;br&gt;-separated text from the enabled options. With both label and value on,
        /// the value's trailing &lt;br&gt; is cut so the percent joins that line after a space. The
        /// final cut drops the last four characters, the closing &lt;br&gt;, so all three options
        /// give label&lt;br&gt;value percent.
        /// </summary>
        protected internal string GetPieLabel(int ASeries, int APoint)
        {
            float percentS;
            string s = "";
            if ((FPieOptions & TPieOptions.coShowLabel) != 0) s = get_SeriesLabels(ASeries) + "<br>";
            if ((FPieOptions & TPieOptions.coShowValue) != 0)
               s += ValueLabel(ASeries, APoint) + "<br>";
            if ((FPieOptions & TPieOptions.coShowPercent) != 0)
            { percentS = sdGetPercent(ASeries, APoint);
              if (((FPieOptions & TPieOptions.coShowLabel) != 0) && ((FPieOptions & TPieOptions.coShowValue) != 0))
              { int w = (s?.Length ?? 0) - 4;
                s = s.Length < w ? s.PadRight(w) : s.Substring(0, w);
                s += " " + SCMain.Unit.PercentLabelF(percentS, true) + "<br>"; }
                 else s += SCMain.Unit.PercentLabelF(percentS, false) + "<br>"; }
            { int w = (s?.Length ?? 0) - 4;
            s = s.Length < w ? s.PadRight(w) : s.Substring(0, w); }
            return s;
        }
        /// <summary>
        /// Adds hoPoint text (doughnuts only, "Point n" when the point has no label), hoSeries text
        /// (skipped when the series label is empty), hoValue and hoPercent text, each ending in
        /// &lt;br&gt;. The final &lt;br&gt; is removed only when something was added.
        /// </summary>
        protected internal override string DefaultHint(TSArea ASArea)
        {
            string s = "";
            if (FKind == TPieKind.ckDoughnut && (FHintOptions & THintOptions.hoPoint) != 0)
            { s = get_PointLabels(ASArea.Point);
              if (((s?.Length ?? 0) == 0))
               s = "Point " + Borland.Vcl.SysUtils.Unit.IntToStr(ASArea.Point) + "<br>"; else s += "<br>"; }
            if ((FHintOptions & THintOptions.hoSeries) != 0)
            { string str = get_SeriesLabels(ASArea.Series);
              if ((str?.Length ?? 0) > 0) s += get_SeriesLabels(ASArea.Series) + "<br>"; }
            if ((FHintOptions & THintOptions.hoValue) != 0)
               s += ValueLabel(ASArea.Series, ASArea.Point) + "<br>";
            if ((FHintOptions & THintOptions.hoPercent) != 0)
               s += SCMain.Unit.PercentLabelF(sdGetPercent(ASArea.Series, ASArea.Point), false) + "<br>";
            if ((s?.Length ?? 0) > 0) { int w = (s?.Length ?? 0) - 4; s = s.Length < w ? s.PadRight(w) : s.Substring(0, w); }
            return s;
        }

        /// <summary>
        /// Defaults are pie kind, no slice labels, every hint flag, Exploded on at 30% and one
        /// point; at design time six sample series are created.
        /// </summary>
        public PieComponent(Component AOwner) : base(AOwner)
        {
            FKind = TPieKind.ckPie;
            FPieOptions = 0;
            FHintOptions = THintOptions.hoSeries | THintOptions.hoPoint | THintOptions.hoValue | THintOptions.hoPercent | THintOptions.hoFocus;
            FExploded = true;
            FPercentExplode = 30;
            NPoint = 1;
            if ((((int)TComponentHelper.get_ComponentState(this)) & DesigningState) != 0)
                 NSeriesChanged(6);
        }
        /// <summary>
        /// Per-series explode flags as an indexer, 1-based like SetExplodes, hidden from the
        /// designer by Browsable(false).
        /// </summary>
        [IndexerName("Explodes")]
        [Browsable(false)]public bool this[int ASeries] {get => GetExplodes(ASeries);set => SetExplodes(ASeries, value);}
        /// <summary>
        /// The members from here on re-declare base members with new and forward to them without
        /// adding any behaviour.
        /// </summary>
        public new string get_PointLabels(int APoint) => base.get_PointLabels(APoint);
        public new void set_PointLabels(int APoint, string Value) => base.set_PointLabels(APoint, Value);
        public new TColor get_ColorValues(int ASeries) => base.get_ColorValues(ASeries);
        public new void set_ColorValues(int ASeries, TColor AColor) => base.set_ColorValues(ASeries, AColor);
        public new float get_DataValues(int ASeries, int APoint) => base.get_DataValues(ASeries, APoint);
        public new void set_DataValues(int ASeries, int APoint, float Value) => base.set_DataValues(ASeries, APoint, Value);
        [DefaultValue((short)0)][Browsable(true)]public TPieKind Kind {get => FKind;set => SetKind(value);}
        [Browsable(true)]public TPieOptions Options {get => FPieOptions;set => SetPieOptions(value);}
        [Browsable(true)]public bool Exploded {get => FExploded;set => SetExplode(value);}
        [Browsable(true)]public int PercentExplode {get => FPercentExplode;set => SetPercentExplode(value);}
        [Browsable(true)]public THintOptions HintOptions {get => FHintOptions;set => SetHintOptions(value);}
        [Browsable(true)]public new int NSeries { get => base.NSeries; set => base.NSeries = value; }
        [Browsable(true)]public new int NPoint { get => base.NPoint; set => base.NPoint = value; }
        [Browsable(true)]public new int BorderWidth { get => base.BorderWidth; set => base.BorderWidth = value; }
        [Browsable(true)]public new string TopCaption { get => base.TopCaption; set => base.TopCaption = value; }
        [Browsable(true)]public new string BottomCaption { get => base.BottomCaption; set => base.BottomCaption = value; }
        [Browsable(true)]public new TColor ForeColor { get => base.ForeColor; set => base.ForeColor = value; }
        [Browsable(true)]public new TColor BackColor { get => base.BackColor; set => base.BackColor = value; }
        [Browsable(true)]public new TLegend Legend { get => base.Legend; set => base.Legend = value; }
        [Browsable(true)]public new TAntiAlias AntiAlias { get => base.AntiAlias; set => base.AntiAlias = value; }
        [DefaultValue((short)-1)][Browsable(true)]public new bool Chart3D { get => base.Chart3D; set => base.Chart3D = value; }
        [Browsable(true)]public new string ValueFormat { get => base.ValueFormat; set => base.ValueFormat = value; }
        /// <summary>
        /// MethodImplOptions.Synchronized holds a lock on the instance for the duration of each of
        /// these event accessors.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TClickOnChartEvent get_OnClickOnChart() => base.get_OnClickOnChart();
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnClickOnChart(TClickOnChartEvent Value) => base.set_OnClickOnChart(Value);
        public new event TClickOnChartEvent OnClickOnChart
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add => base.OnClickOnChart += value;
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove => base.OnClickOnChart -= value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TGetHintEvent get_OnGetHint() => base.get_OnGetHint();
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnGetHint(TGetHintEvent Value) => base.set_OnGetHint(Value);
        public new event TGetHintEvent OnGetHint
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add => base.OnGetHint += value;
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove => base.OnGetHint -= value;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnChange() => base.get_OnChange();
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnChange(TNotifyEvent Value) => base.set_OnChange(Value);
        public new event TNotifyEvent OnChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add => base.OnChange += value;
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove => base.OnChange -= value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnAfterDraw() => base.get_OnAfterDraw();
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnAfterDraw(TNotifyEvent Value) => base.set_OnAfterDraw(Value);
        public new event TNotifyEvent OnAfterDraw
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add => base.OnAfterDraw += value;
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove => base.OnAfterDraw -= value;
        }
        [DefaultValue((short)0)][Browsable(true)]public new TAlign Align { get => base.Align; set => base.Align = value; }
        public new bool get_Enabled() => base.Enabled;
        public new void set_Enabled(bool Value) => base.Enabled = Value;
        public new bool stored_Enabled() => base.stored_Enabled();
        public new TFont get_Font() => base.Font;
        public new void set_Font(TFont Value) => base.Font = Value;
        public new bool stored_Font() => base.stored_Font();
        [DefaultValue((short)-1)][Browsable(true)]public new bool ParentFont { get => base.ParentFont; set => base.ParentFont = value; }
        [DefaultValue((short)-1)][Browsable(true)]public new bool ParentShowHint { get => base.ParentShowHint; set => base.ParentShowHint = value; }
        [Browsable(true)]public new TPopupMenu PopupMenu { get => base.PopupMenu; set => base.PopupMenu = value; }
        public new bool get_ShowHint() => base.ShowHint;
        public new void set_ShowHint(bool Value) => base.ShowHint = Value;
        public new bool stored_ShowHint() => base.stored_ShowHint();
        public new bool get_Visible() => base.Visible;
        public new void set_Visible(bool Value) => base.Visible = Value;
        public new bool stored_Visible() => base.stored_Visible();
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnClick() => base.OnClick;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnClick(TNotifyEvent Value) => base.OnClick = Value;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnClick() => base.stored_OnClick();
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnDblClick() => base.OnDblClick;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDblClick(TNotifyEvent Value) => base.OnDblClick = Value;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDragDropEvent get_OnDragDrop() => base.OnDragDrop;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDragDrop(TDragDropEvent Value) => base.OnDragDrop = Value;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDragOverEvent get_OnDragOver() => base.OnDragOver;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDragOver(TDragOverEvent Value) => base.OnDragOver = Value;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TEndDragEvent get_OnEndDrag() => base.OnEndDrag;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnEndDrag(TEndDragEvent Value) => base.OnEndDrag = Value;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseEvent get_OnMouseDown() => base.OnMouseDown;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseDown(TMouseEvent Value) => base.OnMouseDown = Value;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseMoveEvent get_OnMouseMove() => base.OnMouseMove;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseMove(TMouseMoveEvent Value) => base.OnMouseMove = Value;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseEvent get_OnMouseUp() => base.OnMouseUp;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseUp(TMouseEvent Value) => base.OnMouseUp = Value;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TStartDragEvent get_OnStartDrag() => base.OnStartDrag;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnStartDrag(TStartDragEvent Value) => base.OnStartDrag = Value;
        public new TAnchors get_Anchors() => base.Anchors;
        public new void set_Anchors(TAnchors Value) => base.Anchors = Value;
        public new bool stored_Anchors() => base.stored_Anchors();
        [Browsable(true)]public new TSizeConstraints Constraints { get => base.Constraints; set => base.Constraints = value; }

        /// <summary>
        /// Draws one slice from Slice.percentS to Slice.percentE. Draw3D paints the side band Width
        /// pixels lower in the shadow colour, and Top paints the face with pen FColor and brush
        /// BColor. Slice.R is offset in place for exploded slices and pointS and pointE are
        /// overwritten, so callers reset R before each call.
        /// </summary>
        private static void DrawPieSlice(PieComponent Self, ref PieSlice Slice, TCanvas c, int ASeries, TColor FColor, TColor BColor, bool Draw3D, bool Top)
        {
            PieDrawState State = default(PieDrawState);
            State.Canvas = c;
            State.Pts = new TPoint[4];
            // Equal start and end percents draw nothing.
            if (Slice.percentS != Slice.percentE)
            { if (Self.FKind == TPieKind.ckPie && Self.FExplodes[ASeries - 1])
              { State.PieCenter = Unit.PercentToPt((float)((Slice.percentS + Slice.percentE) * 0.5), Slice.RExplode, Self.Chart3D);
                Borland.Vcl.Types.Unit.OffsetRect(ref Slice.R, State.PieCenter.X, State.PieCenter.Y); }
              State.PieCenter.X = Slice.R.Left + Slice.RadiusX;
              State.PieCenter.Y = Slice.R.Top + Slice.RadiusY;
              TPoint ps;
              // Series 1 always starts at the top centre. ps and pe keep offsets from the centre;
              // adding them to the rim points doubles the radial distance, keeping the direction
              // GDI Pie uses while placing the point outside the ellipse.
              if (ASeries == 1)
              { Slice.pointS.X = State.PieCenter.X;
                Slice.pointS.Y = Slice.R.Top;
                ps = Borland.Vcl.Types.Unit.Point(0, -Slice.RadiusY); }
              else
              { Slice.pointS = Unit.PercentToPt(Slice.percentS, Slice.RadiusX, Self.Chart3D);
                ps = Slice.pointS;
                Slice.pointS.X += State.PieCenter.X;
                Slice.pointS.Y += State.PieCenter.Y; }
              TPoint pe;
              // The last series, or an end at exactly 100%, closes one pixel below the top centre
              // so its end differs from the top-centre start of series 1.
              if (ASeries == Self.NSeries || Slice.percentE == 100)
              { Slice.pointE.X = State.PieCenter.X;
                Slice.pointE.Y = Slice.R.Top + 1;
                pe = Borland.Vcl.Types.Unit.Point(0, -Slice.RadiusY); }
              else
              { Slice.pointE = Unit.PercentToPt(Slice.percentE, Slice.RadiusX, Self.Chart3D);
                pe = Slice.pointE;
                Slice.pointE.X += State.PieCenter.X;
                Slice.pointE.Y += State.PieCenter.Y; }
              // A slice thinner than a pixel has coincident end points, which would paint a full
              // ellipse too.
              if (Slice.pointS.X == Slice.pointE.X && Slice.pointS.Y == Slice.pointE.Y) return;
              // Side band: a Pie shifted down by Width, then flat walls from DrawSliceEdge at both
              // radials. A radial gets a bottom line when the start lies past 50% or the end lies
              // before 50%.
              if (Draw3D)
              { if (Slice.Mode == SCMain.TCMode.cmDraw) State.Canvas.Brush.Color = SCMain.Unit.GetShadowColor(BColor);
                State.Canvas.Pen.Color = State.Canvas.Brush.Color;
                State.Canvas.Pie(Slice.R.Left, Slice.R.Top + Slice.Width, Slice.R.Right, Slice.R.Bottom + Slice.Width, Slice.pointE.X + pe.X, Slice.pointE.Y + pe.Y + Slice.Width, Slice.pointS.X + ps.X, Slice.pointS.Y + ps.Y + Slice.Width);
                if (Slice.percentS <= 50) DrawSliceEdge(Self, ref Slice, ref State, Slice.pointS, false); else DrawSliceEdge(Self, ref Slice, ref State, Slice.pointS, true);
                if (Slice.percentE >= 50) DrawSliceEdge(Self, ref Slice, ref State, Slice.pointE, false); else DrawSliceEdge(Self, ref Slice, ref State, Slice.pointE, true);
                // Slices spanning 25% or 75% also get a wall and a vertical edge line at the right
                // (25%) or left (75%) extreme of the ellipse.
                if (Slice.percentS <= 25 && Slice.percentE >= 25)
                { DrawSliceEdge(Self, ref Slice, ref State, Borland.Vcl.Types.Unit.Point(Slice.R.Right - 1, Slice.R.Top + Slice.RadiusY), false);
                  SCMain.Unit.Line2D(State.Canvas, Slice.R.Right - 1, Slice.R.Top + Slice.RadiusY, Slice.R.Right - 1, Slice.R.Top + Slice.RadiusY + Slice.Width); }
                if (Slice.percentS <= 75 && Slice.percentE >= 75)
                { DrawSliceEdge(Self, ref Slice, ref State, Borland.Vcl.Types.Unit.Point(Slice.R.Left, Slice.R.Top + Slice.RadiusY), false);
                  SCMain.Unit.Line2D(State.Canvas, Slice.R.Left, Slice.R.Top + Slice.RadiusY, Slice.R.Left, Slice.R.Top + Slice.RadiusY + Slice.Width); }
                if (Slice.percentS >= 25) SCMain.Unit.Line2D(State.Canvas, Slice.pointS.X, Slice.pointS.Y, Slice.pointS.X, Slice.pointS.Y + Slice.Width);
                if (Slice.percentE <= 75) SCMain.Unit.Line2D(State.Canvas, Slice.pointE.X, Slice.pointE.Y, Slice.pointE.X, Slice.pointE.Y + Slice.Width);
                // Without a top face the lower rim arc is outlined, with endpoints beyond 25% or
                // 75% clamped to the side extremes. Slices lying wholly within 0–25% or 75–100%
                // get no arc.
                if (!Top)
                { if (Slice.percentE >= 75)
                  { Slice.pointE.X = Slice.R.Left;
                    Slice.pointE.Y = Slice.R.Top + Slice.RadiusY;
                    pe.X = -Slice.RadiusX;
                    pe.Y = 0; }
                  if (Slice.percentS <= 25)
                  { Slice.pointS.X = Slice.R.Right;
                    Slice.pointS.Y = Slice.R.Top + Slice.RadiusY;
                    ps.X = Slice.RadiusX;
                    ps.Y = 0; }
                  if (!(Slice.percentS >= 75) && !(Slice.percentE <= 25))
                     State.Canvas.Arc(Slice.R.Left, Slice.R.Top + Slice.Width, Slice.R.Right, Slice.R.Bottom + Slice.Width, Slice.pointE.X + pe.X, Slice.pointE.Y + pe.Y + Slice.Width, Slice.pointS.X + ps.X, Slice.pointS.Y + ps.Y + Slice.Width); } }
              // The top face is drawn after the side band, so its outline lies over it.
              if (Top)
              { State.Canvas.Pen.Color = FColor;
                State.Canvas.Brush.Color = BColor;
                State.Canvas.Pie(Slice.R.Left, Slice.R.Top, Slice.R.Right, Slice.R.Bottom, Slice.pointE.X + pe.X, Slice.pointE.Y + pe.Y, Slice.pointS.X + ps.X, Slice.pointS.Y + ps.Y); } }
        }
        /// <summary>
        /// Fills a slice wall between the centre and pT, Width pixels deep, in the current brush
        /// colour with a pen of the same colour. It then draws the centre's vertical edge in
        /// ForeColor and, when BottomLine is set, the wall's bottom edge.
        /// </summary>
        private static void DrawSliceEdge(PieComponent Self, ref PieSlice Slice, ref PieDrawState State, TPoint pT, bool BottomLine)
        {
            State.Canvas.Pen.Color = State.Canvas.Brush.Color;
            State.Pts[0] = Borland.Vcl.Types.Unit.Point(State.PieCenter.X, State.PieCenter.Y);
            State.Pts[1] = Borland.Vcl.Types.Unit.Point(pT.X, pT.Y);
            State.Pts[2] = Borland.Vcl.Types.Unit.Point(pT.X, pT.Y + Slice.Width);
            State.Pts[3] = Borland.Vcl.Types.Unit.Point(State.PieCenter.X, State.PieCenter.Y + Slice.Width);
            State.Canvas.Polygon(State.Pts);
            State.Canvas.Pen.Color = Self.ForeColor;
            SCMain.Unit.Line2D(State.Canvas, State.PieCenter.X, State.PieCenter.Y + Slice.Width, State.PieCenter.X, State.PieCenter.Y);
            if (BottomLine) SCMain.Unit.Line2D(State.Canvas, State.PieCenter.X, State.PieCenter.Y + Slice.Width, pT.X, pT.Y + Slice.Width);
        }
    }
}
