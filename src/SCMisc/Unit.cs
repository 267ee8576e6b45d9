/*
 * Static helpers for drawing on a VCL canvas and for choosing value ranges. Line3D fills or
 * outlines a slanted face behind a segment, and DrawMarker draws one of five marker shapes around
 * a point. MinMax rounds data extremes out to a range with a round gridline step, and SyncMinMax
 * changes the ends of two such ranges so that zero falls at the same relative height on both. None
 * of the methods keeps state between calls; each works only on its arguments and, for the drawing
 * helpers, on the canvas brush.
 */
using SCMisc;
using System;
using Borland.Vcl.Windows;
using Borland.Vcl;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Messages;
using Borland.Vcl.Menus;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Classes;
using Borland.Delphi;
using System.Security;
using SCMain;
using System.Runtime.CompilerServices;
using Borland.Delphi.System;
using Borland.Vcl.Types;

namespace SCMisc
{
    public class Unit
    {
        /// <summary>
        /// Forces the class constructors of the listed units to run, in this order, before anything
        /// in this class is used, and then calls SCMisc.
        /// </summary>
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Windows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Types.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Graphics.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(SCMain.Unit).TypeHandle);
            SCMisc();
        }

        /// <summary>
        /// Draws the four-sided face between the segment (x1,y1)-(x2,y2) and a copy of it shifted d
        /// pixels right and d pixels up. With Transparent only the outline is drawn; otherwise the
        /// face is filled.
        /// </summary>
        public static void Line3D(Borland.Vcl.Graphics.TCanvas c, int x1, int y1, int x2, int y2, int d, TColor fColor, TColor bColor, bool Transparent)
        {
            TColor prev;
            TPoint[] ap = new TPoint[5];

            prev = c.Brush.Color;
            ap[0] = Borland.Vcl.Types.Unit.Point(x1, y1);
            ap[1] = Borland.Vcl.Types.Unit.Point(x1 + d, y1 - d);
            ap[2] = Borland.Vcl.Types.Unit.Point(x2 + d, y2 - d);
            ap[3] = Borland.Vcl.Types.Unit.Point(x2, y2);
            // Repeating the first vertex closes the outline when Polyline draws it.
            ap[4] = ap[0];
            if (Transparent)
                c.Polyline(ap);
            else
            {
                // A rising segment taller than it is wide gets bColor and every other segment gets
                // fColor, e.g. (0,10)-(2,0) has width 2 and rise 10 and takes bColor, while
                // (0,10)-(10,10) takes fColor.
                if (x2 - x1 < y1 - y2 & y2 < y1)
                    c.Brush.Color = bColor;
                else
                    c.Brush.Color = fColor;
                c.Polygon(ap);
                // Puts back the caller's brush colour so that later fills are not affected by this
                // call.
                c.Brush.Color = prev;
            }
        }

        /// <summary>
        /// Draws a marker of half-size ASize centred on APoint, filled when Draw is true and
        /// outlined with a clear brush when it is false.
        /// </summary>
        public static void DrawMarker(Borland.Vcl.Graphics.TCanvas c, TPoint APoint, TMarkerStyle AStyle, int ASize, bool Draw)
        {
            TPoint[] Points = new TPoint[5];

            if (AStyle == SCMain.TMarkerStyle.msRound)
            {
                if (Draw == false)
                    c.Brush.Style = Borland.Vcl.Graphics.TBrushStyle.bsClear;
                c.Ellipse(APoint.X - ASize, APoint.Y - ASize, APoint.X + ASize, APoint.Y + ASize);
                // Resets the brush to solid after every round marker, whatever style it had on
                // entry.
                c.Brush.Style = Borland.Vcl.Graphics.TBrushStyle.bsSolid;
            }
            else
            {
                switch (AStyle)
                {
                    case SCMain.TMarkerStyle.msSquare:
                        Points[0] = Borland.Vcl.Types.Unit.Point(APoint.X - ASize, APoint.Y - ASize);
                        Points[1] = Borland.Vcl.Types.Unit.Point(APoint.X + ASize, Points[0].Y);
                        Points[2] = Borland.Vcl.Types.Unit.Point(Points[1].X, APoint.Y + ASize);
                        Points[3] = Borland.Vcl.Types.Unit.Point(Points[0].X, Points[2].Y);
                        Points[4] = Points[0];
                        break;
                    case SCMain.TMarkerStyle.msDiamond:
                        Points[0] = Borland.Vcl.Types.Unit.Point(APoint.X, APoint.Y - ASize);
                        Points[1] = Borland.Vcl.Types.Unit.Point(APoint.X + ASize, APoint.Y);
                        Points[2] = Borland.Vcl.Types.Unit.Point(APoint.X, APoint.Y + ASize);
                        Points[3] = Borland.Vcl.Types.Unit.Point(APoint.X - ASize, APoint.Y);
                        Points[4] = Points[0];
                        break;
                    case SCMain.TMarkerStyle.msUpTri:
                        Points[0] = Borland.Vcl.Types.Unit.Point(APoint.X, APoint.Y - ASize);
                        Points[1] = Borland.Vcl.Types.Unit.Point(APoint.X + ASize, APoint.Y + ASize);
                        Points[2] = Borland.Vcl.Types.Unit.Point(APoint.X - ASize, Points[1].Y);
                        // Triangles need only three corners, so the spare slots repeat the first
                        // point and the path still ends where it began.
                        Points[3] = Points[0];
                        Points[4] = Points[0];
                        break;
                    case SCMain.TMarkerStyle.msDownTri:
                        Points[0] = Borland.Vcl.Types.Unit.Point(APoint.X - ASize, APoint.Y - ASize);
                        Points[1] = Borland.Vcl.Types.Unit.Point(APoint.X + ASize, Points[0].Y);
                        Points[2] = Borland.Vcl.Types.Unit.Point(APoint.X, APoint.Y + ASize);
                        Points[3] = Points[0];
                        Points[4] = Points[0];
                        break;
                }
                // Polygon fills with the current brush, while Polyline draws only the edges along
                // the closed path.
                if (Draw)
                    c.Polygon(Points);
                else
                    c.Polyline(Points);
            }
        }

        /// <summary>
        /// Sets Min and Max to a range enclosing MinValue and MaxValue with ends on multiples of a
        /// round step and returns the gridline interval; if both inputs are zero the range is 0 to
        /// 1 with interval 0.25.
        /// </summary>
        public static float MinMax(ref float Min, ref float Max, float MinValue, float MaxValue)
        {
            int Count;
            float Interval;
            float Limit;
            float Top;
            float Step;
            string S;

            Min = 0f;
            Max = 0f;
            if (MaxValue == 0f && MinValue == 0f)
            {
                Max = 1f;
                Interval = 0.25f;
            }
            else
            {
                if (System.Math.Abs(MinValue) > MaxValue)
                    Limit = System.Math.Abs(MinValue);
                else
                    Limit = MaxValue;
                // The larger magnitude is written with two mantissa digits and rounded up at the
                // leading digit; for 1234, "12E+2" becomes "20E+2", so Top is 2000.
                S = Borland.Vcl.SysUtils.Unit.FormatFloat("##E+0", (double)Limit);
                if (S[1] != '0')
                {
                    switch (S[0])
                    {
                        case '6':
                            S = "80" + S.Substring(2);
                            break;
                        case '9':
                            S = "100" + S.Substring(2);
                            break;
                        default:
                            S = (char)(S[0] + 1) + "0" + S.Substring(2);
                            break;
                    }
                }
                Top = (float)Borland.Vcl.SysUtils.Unit.StrToFloat(S);
                // The leading digit of Top picks how many steps divide it: 2000 gives Count 5 and
                // a step of 400, and a leading 7 keeps Count 7.
                Count = Borland.Vcl.SysUtils.Unit.StrToInt(S.Substring(0, 1));
                if (Count != 0)
                {
                    switch (Count)
                    {
                        case 1:
                        case 2:
                        case 5:
                            Count = 5;
                            break;
                        case 3:
                        case 6:
                            Count = 6;
                            break;
                        case 4:
                        case 8:
                            Count = 4;
                            break;
                        case 9:
                            Count = 3;
                            break;
                    }
                }
                Step = (float)((double)Top / (double)Count);
                // Steps Top down while it is above Limit and then adds one step back if it went
                // under; for 1234 Top ends at 1200, so Count 4 gives an end of 1600.
                while (Top > Limit)
                {
                    Top = Top - Step;
                    Count -= 1;
                }
                if (Top < Limit)
                    Count += 1;
                // The end with the larger magnitude becomes the anchor, and the other end is
                // walked step by step until it passes its data value; with MinValue -300 and
                // MaxValue 1234 the result is 1600 and -400 over 5 steps.
                if (System.Math.Abs(MinValue) > MaxValue)
                {
                    Min = (float)(-((double)Count * (double)Step));
                    Count = 0;
                    Max = Min;
                    while (Max < MaxValue)
                    {
                        Max = Max + Step;
                        Count += 1;
                    }
                    // When a negative maximum lands exactly on a step, one more step is added so
                    // that the data does not sit on the range's end.
                    if ((MaxValue < 0f) && (Max == MaxValue))
                    {
                        Max = Max + Step;
                        Count += 1;
                    }
                }
                else
                {
                    Max = (float)((double)Count * (double)Step);
                    Count = 0;
                    Min = Max;
                    while (Min > MinValue)
                    {
                        Min = Min - Step;
                        Count += 1;
                    }
                    if ((MinValue > 0f) && (Min == MinValue))
                    {
                        Min = Min - Step;
                        Count += 1;
                    }
                }
                // With too many gridlines, each end is pushed out to an even number of steps and
                // the count is halved, so every other line is kept.
                if (Count > 9)
                {
                    if (checked((long)System.Math.Round((double)Max / Step)) % 2L == 1L)
                    {
                        Max = Max + Step;
                        Count += 1;
                    }
                    // The C# remainder of a negative odd count is -1, so only a negative Min is
                    // widened here.
                    if (checked((long)System.Math.Round((double)Min / Step)) % 2L == -1L)
                    {
                        Min = Min - Step;
                        Count += 1;
                    }
                    if (Count > 10)
                    {
                        Count = Count / 2;
                    }
                }
                Interval = (float)((double)(Max - Min) / (double)Count);
                // A negative interval tells the caller that the range was built from its lower
                // end.
                if (System.Math.Abs(MinValue) > MaxValue)
                    Interval = -Interval;
            }
            return Interval;
        }

        /// <summary>
        /// Moves ends of two ranges so that zero divides both in the same ratio; FDiv1 and FDiv2
        /// stay unchanged, and only the ends are rewritten.
        /// </summary>
        public static void SyncMinMax(ref float FMin1, ref float FMax1, ref float FDiv1, ref float FMin2, ref float FMax2, ref float FDiv2)
        {
            float Min1;
            float Max1;
            float Min2;
            float Max2;
            float Ext1;
            float Ext2;

            // Each end is turned into a signed count of divisions, and the sign comes from the end
            // and not from the division, so a negative interval from MinMax gives the same counts
            // as a positive one.
            Min1 = System.Math.Abs(FMin1 / FDiv1);
            if (FMin1 < 0f)
                Min1 = -Min1;
            Max1 = System.Math.Abs(FMax1 / FDiv1);
            if (FMax1 < 0f)
                Max1 = -Max1;
            Min2 = System.Math.Abs(FMin2 / FDiv2);
            if (FMin2 < 0f)
                Min2 = -Min2;
            Max2 = System.Math.Abs(FMax2 / FDiv2);
            if (FMax2 < 0f)
                Max2 = -Max2;

            // A pair whose ends all lie on one side of zero is left as it is.
            if (Min1 <= 0f && Max1 <= 0f && Min2 <= 0f && Max2 <= 0f)
                return;
            if (Min1 >= 0f && Max1 >= 0f && Min2 >= 0f && Max2 >= 0f)
                return;

            // If one range lies lower on both ends, both take the union in division counts; for
            // -4..2 and -1..3 both become -4..3.
            if (Min1 <= Min2 && Max1 <= Max2)
            {
                FMax1 = System.Math.Abs(Max2 * FDiv1);
                FMin2 = -System.Math.Abs(Min1 * FDiv2);
            }
            else if (Min2 <= Min1 && Max2 <= Max1)
            {
                FMin1 = -System.Math.Abs(Min2 * FDiv1);
                FMax2 = System.Math.Abs(Max1 * FDiv2);
            }
            else
            {
                // Otherwise the end of each axis with the larger magnitude is taken as its extent.
                // The axis with the larger extent keeps its shape, and the other moves whichever
                // end widens it, so that none of its data falls off.
                if (System.Math.Abs(Min1) > Max1)
                    Ext1 = Min1;
                else
                    Ext1 = Max1;
                if (System.Math.Abs(Min2) > Max2)
                    Ext2 = Min2;
                else
                    Ext2 = Max2;
                if (System.Math.Abs(Ext1) > System.Math.Abs(Ext2))
                {
                    // Example with axis 1 at -4..8: axis 2 at -3..4 has Max2 raised to 6, and at
                    // -1..3 it has Min2 lowered to -1.5, matching -4:8 in both cases.
                    if (Max1 * Min2 / Min1 > Max2)
                    {
                        Max2 = Max1 * Min2 / Min1;
                        FMax2 = Max2 * System.Math.Abs(FDiv2);
                    }
                    else
                    {
                        Min2 = Max2 * Min1 / Max1;
                        FMin2 = Min2 * System.Math.Abs(FDiv2);
                    }
                }
                else if (Max2 * Min1 / Min2 > Max1)
                {
                    Max1 = Max2 * Min1 / Min2;
                    FMax1 = Max1 * System.Math.Abs(FDiv1);
                }
                else
                {
                    Min1 = Max1 * Min2 / Max2;
                    FMin1 = Min1 * System.Math.Abs(FDiv1);
                }
            }
        }

        /// <summary>
        /// Has an empty body; the static constructor calls it once, after the other units have been
        /// initialised.
        /// </summary>
        public static void SCMisc()
        {
        }
    }
}
