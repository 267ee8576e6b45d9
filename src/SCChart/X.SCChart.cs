/*
 * Draws single chart bars on a VCL canvas as cylinders, pyramids and cones, and also holds
 * attribute codes, two float limits and a builder for THLOC records. Each drawing routine saves
 * the brush colour and builds one or more GDI regions, which it selects as the canvas clip region.
 * It then fills the shape, either solidly or as a run of one-pixel lines whose colour steps across
 * the width, clears the clip, deletes the regions and draws the outline. When C3D is set the shape
 * moves right and up by half of the depth d and gets elliptical or slanted faces. Cone passes a
 * ThreeDBarInfo record to DrawConeRim so the same rim code draws the edge at either level.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Types;
using Borland.Vcl.Windows;
using Borland.Vcl.Menus;
using Borland.Vcl.Graphics;

namespace SCChart
{
    public class Unit
    {
        /// <summary>
        /// Fifteen entries, each one of the ad codes declared below; adPenWidth and adPenStyle
        /// never occur in it.
        /// </summary>
        public static readonly byte[] NData = new byte[] { Unit.adYAxis, Unit.adYAxis, Unit.adYAxis, Unit.adYAxis, Unit.adBarStyle, Unit.adMarkerStyle, Unit.adMarkerSize, Unit.adMarkerSize, Unit.adYAxis, Unit.adYAxis, Unit.adYAxis, Unit.adYAxis, Unit.adYAxis, Unit.adYAxis, Unit.adYAxis };
        
        /// <summary>
        /// Equal to the highest ad code, adPenStyle.
        /// </summary>
        public const byte NAData = 6;
        
        public const byte adYAxis = 1;
        
        public const byte adBarStyle = 2;
        
        public const byte adMarkerStyle = 3;
        
        public const byte adMarkerSize = 4;
        
        public const byte adPenWidth = 5;
        
        public const byte adPenStyle = 6;
        
        /// <summary>
        /// float.Epsilon, the smallest positive single value.
        /// </summary>
        public static readonly float OValue = float.Epsilon;
        
        /// <summary>
        /// Just below float.MaxValue, which is about 3.4028235E+38.
        /// </summary>
        public static readonly float NValue = 3.4E+38f;
        
        /// <summary>
        /// Copies the four arguments into the matching fields; the values are not checked against
        /// each other, so High may end up below Low.
        /// </summary>
        public static THLOC HLOC(float AHi, float ALo, float AOpen, float AClose)
        {
            THLOC Result = default(THLOC);
            Result.High = AHi;
            Result.Low = ALo;
            Result.Open = AOpen;
            Result.Close = AClose;
            return Result;
        }
        
        /// <summary>
        /// Fills and outlines a cylinder (C3D) or a flat rectangle spanning x1..x2 and y1..y2; with
        /// Focus set only the outline is drawn. The brush colour is restored at the end, and the
        /// pen colour right after the fill.
        /// </summary>
        public static void DrawCylinder(Borland.Vcl.Graphics.TCanvas c, int x1, int y1, int x2, int y2, int d, Borland.Vcl.Graphics.TColor fColor, bool Top, bool Focus, bool Shade, bool C3D)
        {
            int x;
            int y;
            int d2;
            int xUp;
            Borland.Vcl.Graphics.TColor oColor;
            Borland.Vcl.Graphics.TColor juColor;
            uint h1;
            uint h12;
            int x21;
            Borland.Vcl.Graphics.TColor lColor;
            int i;
            oColor = c.Brush.Color;
            c.Brush.Color = fColor;
            // Half the depth is both the vertical radius of the end ellipses and the shift applied
            // to the whole shape; in 2D it is 0, so every offset below drops out.
            if (C3D)
                d2 = d / 2;
            else
                d2 = 0;
            // Example: x1=100, x2=140, y1=50, d=10 with C3D gives d2=5, x=105, x2=145, xUp=40 and
            // y=45.
            x = x1 + d2;
            x2 = x2 + d2;
            xUp = x2 - x;
            y = y1 - d2;
            if (!Focus)
            {
                // A zero-height bar gets no body, only its ends and side lines.
                if (y2 != y1)
                {
                    // Region mode 2 (RGN_OR) adds the bottom ellipse so the rounded base is
                    // filled. Mode 4 (RGN_DIFF) removes the top ellipse, which is left to the
                    // Ellipse call further down.
                    h1 = Borland.Vcl.Windows.Unit.CreateRectRgn(x, y, x2, y2 - d2);
                    if (C3D)
                    {
                        h12 = Borland.Vcl.Windows.Unit.CreateEllipticRgn(x, y2, x2, y2 - d);
                        Borland.Vcl.Windows.Unit.CombineRgn(h1, h1, h12, 2);
                        Borland.Vcl.Windows.Unit.DeleteObject(h12);
                        h12 = Borland.Vcl.Windows.Unit.CreateEllipticRgn(x, y1, x2, y1 - d);
                        Borland.Vcl.Windows.Unit.CombineRgn(h1, h1, h12, 4);
                        Borland.Vcl.Windows.Unit.DeleteObject(h12);
                    }
                    // The fill changes the pen colour, so the caller's pen colour is kept here and
                    // put back once the clip region is released.
                    juColor = c.Pen.Color;
                    Borland.Vcl.Windows.Unit.SelectClipRgn(c.Handle, h1);
                    // Draws one vertical line per pixel column, clipped to the body region. The
                    // colour step goes from 0 at the left edge to -96 at the right; with xUp=40,
                    // column 20 gets -48.
                    if (Shade)
                    {
                        lColor = SCMain.Unit.GetPalerColor(fColor, 48);
                        for (i = 0; i <= xUp; i++)
                        {
                            c.Pen.Color = SCMain.Unit.GetPalerColor(lColor, -(int)System.Math.Round((double)i / xUp * 96));
                            x21 = x + i;
                            SCMain.Unit.Line2D(c, x21, y, x21, y2);
                        }
                    }
                    else
                    {
                        // Solid fill: Rectangle paints with the fColor brush, and the pen is set
                        // to the same colour so no separate border shows.
                        c.Pen.Color = fColor;
                        c.Rectangle(x, y, x2, y2);
                    }
                    // Selecting region 0 removes clipping before the handle is freed, so later
                    // drawing on the canvas is not confined to the body.
                    Borland.Vcl.Windows.Unit.SelectClipRgn(c.Handle, 0);
                    Borland.Vcl.Windows.Unit.DeleteObject(h1);
                    c.Pen.Color = juColor;
                }
                // The top face is a filled ellipse of height d drawn over the body; it is skipped
                // when Top is false.
                if (C3D & Top)
                    c.Ellipse(x, y1 - d, x2, y1);
            }
            // Outline: in 3D, half of each end ellipse is traced between the two ends of its
            // horizontal middle line; in 2D, straight top and bottom edges are drawn instead.
            if (C3D)
            {
                c.Arc(x, y1, x2, y1 - d, x, y, x2, y - 1);
                c.Arc(x, y2, x2, y2 - d, x, y2 - d2, x2, y2 - d2 - 1);
            }
            else
            {
                SCMain.Unit.Line2D(c, x, y1, x2, y1);
                SCMain.Unit.Line2D(c, x, y2, x2, y2);
            }
            // The side lines stop at y2-d2, the middle of the bottom ellipse, where the arc takes
            // over.
            SCMain.Unit.Line2D(c, x, y, x, y2 - d2);
            SCMain.Unit.Line2D(c, x2, y, x2, y2 - d2);
            c.Brush.Color = oColor;
        }
        
        /// <summary>
        /// Draws a pyramid bar whose apex is at y1 when Dir is dUp and at y2 otherwise. Without
        /// Focus, the front face is filled with fColor (plus a bColor side face in 3D) from the
        /// apex to the ybot level for dUp, or to the ytop level otherwise. With Focus, only the
        /// edges of the band between both levels are drawn. Nothing is drawn when y1 equals y2,
        /// which also keeps the divisions by y2-y1 from seeing zero.
        /// </summary>
        public static void DrawPyramid(Borland.Vcl.Graphics.TCanvas c, int x1, int y1, int x2, int y2, TDDirection Dir, int ytop, int ybot, int d, int oX, int oY, Borland.Vcl.Graphics.TColor fColor, Borland.Vcl.Graphics.TColor bColor, bool Focus, bool C3D)
        {
            Borland.Vcl.Types.TPoint[] p = new Borland.Vcl.Types.TPoint[3];
            int n;
            int nh;
            int yb;
            Borland.Vcl.Types.TPoint d1;
            Borland.Vcl.Types.TPoint d2;
            int x;
            float f;
            uint h;
            bool up;
            int n2;
            Borland.Vcl.Graphics.TColor oColor;
            int x12;
            if (y1 != y2)
            {
                oColor = c.Brush.Color;
                up = Dir == TDDirection.dUp;
                // x is the distance from x1 to the apex and x12 the distance from the apex to x2;
                // in 3D the apex moves right by half the depth, so the two differ.
                x = (x2 - x1) / 2;
                n2 = d / 2;
                if (C3D)
                {
                    x += n2;
                }
                x12 = x2 - x1 - x;
                if (up)
                {
                    // n is the apex row and nh the height from apex to base. yb is the cut level,
                    // moved up by the share of n2 that matches its distance from the base. f is
                    // the fraction of nh lying between base and cut, so f=0 at the base and f=1 at
                    // the apex.
                    if (C3D)
                    {
                        n = y1 - n2;
                        yb = ybot - (int)System.Math.Round((double)(y2 - ybot) / (y2 - y1) * n2);
                    }
                    else
                    {
                        n = y1;
                        yb = ybot;
                    }
                    nh = y2 - n;
                    f = (float)((double)(y2 - yb) / nh);
                }
                else
                {
                    if (C3D)
                    {
                        n = y2 - n2;
                        yb = ytop - (int)System.Math.Round((double)(ytop - y1) / (y2 - y1) * n2);
                    }
                    else
                    {
                        n = y2;
                        yb = ytop;
                    }
                    nh = n - y1;
                    // A height of zero or less would give a zero or negative divisor, so the
                    // routine leaves before any canvas state is changed.
                    if (nh <= 0)
                    {
                        return;
                    }
                    f = (float)((double)(yb - y1) / nh);
                }
                // d1 and d2 are where the left and right edges cross the cut level. Example: x1=0,
                // x2=40, y1=0, y2=100, ybot=50, 2D, dUp gives x=x12=20, f=0.5, apex (20,0),
                // d1=(10,50) and d2=(30,50).
                p[0] = Borland.Vcl.Types.Unit.Point(x1 + x, n);
                d1 = Borland.Vcl.Types.Unit.Point((int)(x1 + System.Math.Round(f * (double)x)), yb);
                d2 = Borland.Vcl.Types.Unit.Point((int)(x2 - System.Math.Round(f * (double)x12)), yb);
                // Focus: both slanted edges are drawn as one polyline running base corner, apex,
                // base corner, clipped to the rows between the two cut levels. Each cut is then
                // closed with a horizontal line, after yb and f are recomputed for the second
                // level with the same formulas.
                if (Focus)
                {
                    p[1] = p[0];
                    if (up)
                    {
                        if (C3D)
                        {
                            yb = ytop - (int)System.Math.Round((double)(y2 - ytop) / (y2 - y1) * n2);
                        }
                        else
                        {
                            yb = ytop;
                        }
                        f = (float)((double)(y2 - yb) / nh);
                        p[0] = Borland.Vcl.Types.Unit.Point(x1, y2);
                        p[2] = Borland.Vcl.Types.Unit.Point(x2, y2);
                        h = Borland.Vcl.Windows.Unit.CreateRectRgn(x1, yb, x2 + 1, d1.Y - 1);
                    }
                    else
                    {
                        if (C3D)
                        {
                            yb = ybot - (int)System.Math.Round((double)(ybot - y1) / (y2 - y1) * n2);
                        }
                        else
                        {
                            yb = ybot;
                        }
                        f = (float)((double)(yb - y1) / nh);
                        p[0] = Borland.Vcl.Types.Unit.Point(x1, y1);
                        p[2] = Borland.Vcl.Types.Unit.Point(x2, y1);
                        h = Borland.Vcl.Windows.Unit.CreateRectRgn(x1, yb, x2 + 1, d1.Y + 1);
                    }
                    // The clip rectangle is shifted by oX, oY before it is selected; SelectClipRgn
                    // takes device coordinates, unlike the canvas drawing calls.
                    Borland.Vcl.Windows.Unit.OffsetRgn(h, oX, oY);
                    Borland.Vcl.Windows.Unit.SelectClipRgn(c.Handle, h);
                    c.Polyline(p);
                    Borland.Vcl.Windows.Unit.SelectClipRgn(c.Handle, 0);
                    Borland.Vcl.Windows.Unit.DeleteObject(h);
                    // The line at the recomputed level starts one pixel right of its left-edge
                    // crossing; d1-d2 closes the first level.
                    SCMain.Unit.Line2D(c, (int)(x1 + System.Math.Round(f * (double)x)) + 1, yb, (int)(x2 - System.Math.Round(f * (double)x12)), yb);
                    SCMain.Unit.Line2D(c, d1.X, d1.Y, d2.X, d2.Y);
                }
                else
                {
                    // Without Focus, the 3D side face is drawn first. The front triangle is then
                    // filled under a clip so only the rows between apex and cut show, and the cut
                    // edge is drawn last.
                    if (up)
                    {
                        if (C3D)
                        {
                            p[1] = d1;
                            p[2] = d2;
                            // n2 is the depth at the cut, shrinking from d at the base to 0 at the
                            // apex; with d=10 and f=0.5 it is 5. The back points sit n2 to the
                            // right of and n2 above the front points.
                            n2 = d - (int)System.Math.Round(f * (double)d);
                            // Shift binds looser than minus, so this tests width > 2*height. For
                            // such wide bars, two fColor triangles are drawn from the apex towards
                            // the back edge of the cut face and towards d1 before the side face is
                            // painted.
                            if (x2 - x1 > y2 - y1 << 1)
                            {
                                c.Brush.Color = fColor;
                                p[1] = Borland.Vcl.Types.Unit.Point(d2.X + n2, yb - n2);
                                p[2] = Borland.Vcl.Types.Unit.Point(d1.X + n2, yb - n2);
                                c.Polygon(p);
                                p[1] = d1;
                                c.Polygon(p);
                                p[2] = d2;
                            }
                            // The side face runs through the apex, the back-right corner and d2.
                            // It is filled in bColor with no pen, and then only its apex-to-back
                            // and back-to-front edges are stroked.
                            c.Brush.Color = bColor;
                            p[1] = Borland.Vcl.Types.Unit.Point(p[2].X + n2, yb - n2);
                            c.Pen.Style = Borland.Vcl.Graphics.TPenStyle.psClear;
                            c.Polygon(p);
                            c.Pen.Style = Borland.Vcl.Graphics.TPenStyle.psSolid;
                            SCMain.Unit.Line2D(c, p[0].X, p[0].Y, p[1].X, p[1].Y);
                            c.LineTo(p[2].X, p[2].Y);
                        }
                        // The front triangle runs from the apex to the full base; the clip
                        // rectangle from the apex row to yb+1 trims it at the cut level.
                        p[1] = Borland.Vcl.Types.Unit.Point(x1, y2);
                        p[2] = Borland.Vcl.Types.Unit.Point(x2, y2);
                        h = Borland.Vcl.Windows.Unit.CreateRectRgn(x1, n, x2 + 1, yb + 1);
                    }
                    else
                    {
                        if (C3D)
                        {
                            c.Brush.Color = bColor;
                            n2 = d - (int)System.Math.Round(f * (double)d);
                            p[2] = d2;
                            p[1] = Borland.Vcl.Types.Unit.Point(p[2].X + n2, yb - n2);
                            c.Pen.Style = Borland.Vcl.Graphics.TPenStyle.psClear;
                            c.Polygon(p);
                            c.Pen.Style = Borland.Vcl.Graphics.TPenStyle.psSolid;
                            SCMain.Unit.Line2D(c, p[0].X, p[0].Y, p[1].X, p[1].Y);
                            c.LineTo(p[2].X, p[2].Y);
                        }
                        // The base is at y1 here, and the clip keeps the rows from the cut level
                        // yb to the apex row.
                        p[1] = Borland.Vcl.Types.Unit.Point(x1, y1);
                        p[2] = Borland.Vcl.Types.Unit.Point(x2, y1);
                        h = Borland.Vcl.Windows.Unit.CreateRectRgn(x1, yb, x2 + 1, n + 1);
                    }
                    Borland.Vcl.Windows.Unit.SelectClipRgn(c.Handle, h);
                    c.Brush.Color = fColor;
                    c.Polygon(p);
                    Borland.Vcl.Windows.Unit.SelectClipRgn(c.Handle, 0);
                    Borland.Vcl.Windows.Unit.DeleteObject(h);
                    // The cut edge d1-d2 is drawn last, over both faces.
                    SCMain.Unit.Line2D(c, d1.X, d1.Y, d2.X, d2.Y);
                }
                // Only the brush colour needs restoring: the pen style was already set back to
                // solid, and the pen colour is never changed in this routine.
                c.Brush.Color = oColor;
            }
        }
        
        /// <summary>
        /// Draws a cone rim at row b.Top. In 3D this is half of an ellipse spanning
        /// StartPoint.X..EndPoint.X with vertical radius DeltaY, traced between its left and right
        /// ends; otherwise it is the straight line from StartPoint to EndPoint. The record is only
        /// read.
        /// </summary>
        internal static void DrawConeRim(ref ThreeDBarInfo b)
        {
            if (b.C3D)
                b.Canvas.Arc(b.StartPoint.X, b.Top - b.DeltaY, b.EndPoint.X, b.Top + b.DeltaY, b.StartPoint.X, b.Top, b.EndPoint.X, b.Top - 1);
            else
                SCMain.Unit.Line2D(b.Canvas, b.StartPoint.X, b.StartPoint.Y, b.EndPoint.X, b.EndPoint.Y);
        }
        
        /// <summary>
        /// Draws a cone bar whose apex is at y1 for dUp and at y2 otherwise, cut at ybot (dUp) or
        /// ytop. The rim geometry at a level is kept in hh so DrawConeRim can draw it. In Focus
        /// mode nothing is filled; the edges and the rims at both levels are drawn instead. Nothing
        /// is drawn when y1 equals y2.
        /// </summary>
        public static void Cone(Borland.Vcl.Graphics.TCanvas c, int x1, int y1, int x2, int y2, TDDirection Dir, int ytop, int ybot, int d, int oX, int oY, Borland.Vcl.Graphics.TColor fColor, bool Focus, bool Shade, bool C3D)
        {
            ThreeDBarInfo hh = default(ThreeDBarInfo);
            hh.C3D = C3D;
            hh.Canvas = c;
            int n;
            float f;
            int x1Up;
            Borland.Vcl.Graphics.TColor lColor;
            Borland.Vcl.Graphics.TColor oColor;
            int y;
            Borland.Vcl.Types.TPoint[] p = new Borland.Vcl.Types.TPoint[3];
            int w2;
            Borland.Vcl.Types.TPoint p4;
            bool up;
            uint h1;
            uint h2;
            int w;
            if (y1 != y2)
            {
                oColor = hh.Canvas.Brush.Color;
                hh.Canvas.Brush.Color = fColor;
                up = Dir == TDDirection.dUp;
                // In 3D the whole cone moves right and up by n = d/2, which is also the vertical
                // radius of a full-width rim; y holds half the shifted width, not a row.
                if (hh.C3D)
                {
                    n = d / 2;
                }
                else
                {
                    n = 0;
                }
                x1Up = x1 + n;
                x2 = x2 + n;
                y = (x2 - x1Up) / 2;
                if (up)
                {
                    // p[1] is the apex, and p[0] and p[2] are the base corners. f starts as the
                    // height between base and cut and is turned into a fraction of y2-y1 below.
                    p[1] = Borland.Vcl.Types.Unit.Point(x1Up + y, y1 - n);
                    p[0] = Borland.Vcl.Types.Unit.Point(x1Up, y2 - n);
                    p[2] = Borland.Vcl.Types.Unit.Point(x2, y2 - n);
                    hh.Top = ybot - n;
                    f = (float)(y2 - ybot);
                }
                else
                {
                    p[1] = Borland.Vcl.Types.Unit.Point(x1Up + y, y2 - n);
                    p[0] = Borland.Vcl.Types.Unit.Point(x1Up, y1 - n);
                    p[2] = Borland.Vcl.Types.Unit.Point(x2, y1 - n);
                    hh.Top = ytop - n;
                    f = (float)(ytop - y1);
                }
                // w is how far the rim is inset from each side and DeltaY its vertical radius;
                // both shrink toward the apex. Example: x1=0, x2=40, d=0, y1=0, y2=100, ybot=50,
                // dUp gives f=0.5, w=10 and a rim from (10,50) to (30,50). With d=10, n=5 and
                // Math.Round(2.5) gives 2 (half to even), so DeltaY=3.
                f = (float)(f / (y2 - y1));
                w = (int)System.Math.Round(f * y);
                hh.DeltaY = (int)(n - System.Math.Round(f * n));
                hh.StartPoint = Borland.Vcl.Types.Unit.Point(x1Up + w, hh.Top);
                hh.EndPoint = Borland.Vcl.Types.Unit.Point(x2 - w, hh.Top);
                // Focus: the rim is drawn at the first level, then the side edges, clipped to the
                // rows between the two levels (clip shifted by oX, oY). The rim at the second
                // level follows once its w and DeltaY are recomputed from the other cut.
                if (Focus)
                {
                    DrawConeRim(ref hh);
                    if (up)
                    {
                        hh.Top = ytop - n;
                        h1 = Borland.Vcl.Windows.Unit.CreateRectRgn(x1Up, hh.Top, x2 + 1, hh.StartPoint.Y - 1);
                    }
                    else
                    {
                        hh.Top = ybot - n;
                        h1 = Borland.Vcl.Windows.Unit.CreateRectRgn(x1Up, hh.StartPoint.Y + 1, x2 + 1, hh.Top);
                    }
                    Borland.Vcl.Windows.Unit.OffsetRgn(h1, oX, oY);
                    Borland.Vcl.Windows.Unit.SelectClipRgn(hh.Canvas.Handle, h1);
                    hh.Canvas.Polyline(p);
                    Borland.Vcl.Windows.Unit.SelectClipRgn(hh.Canvas.Handle, 0);
                    Borland.Vcl.Windows.Unit.DeleteObject(h1);
                    if (up)
                    {
                        f = (float)(y2 - ytop);
                    }
                    else
                    {
                        f = (float)(ybot - y1);
                    }
                    f = (float)(f / (y2 - y1));
                    w = (int)System.Math.Round(f * y);
                    hh.DeltaY = (int)(n - System.Math.Round(f * n));
                    hh.StartPoint = Borland.Vcl.Types.Unit.Point(x1Up + w, hh.Top);
                    hh.EndPoint = Borland.Vcl.Types.Unit.Point(x2 - w, hh.Top);
                    DrawConeRim(ref hh);
                }
                else
                {
                    if (up)
                    {
                        // Up: the clip is the triangle (a WINDING polygon region combined by
                        // RGN_AND) limited to the rows from the apex to the rim row. In 3D, the
                        // rim ellipse grown by one pixel is added with RGN_OR.
                        h1 = Borland.Vcl.Windows.Unit.CreateRectRgn(x1Up, p[1].Y, x2 + 1, hh.Top);
                        h2 = Borland.Vcl.Windows.Unit.CreatePolygonRgn(p, 3, 2);
                        Borland.Vcl.Windows.Unit.CombineRgn(h1, h1, h2, 1);
                        Borland.Vcl.Windows.Unit.DeleteObject(h2);
                        if (hh.C3D)
                        {
                            h2 = Borland.Vcl.Windows.Unit.CreateEllipticRgn(hh.StartPoint.X - 1, hh.Top - hh.DeltaY - 1, hh.EndPoint.X + 1, hh.Top + hh.DeltaY + 1);
                            Borland.Vcl.Windows.Unit.CombineRgn(h1, h1, h2, 2);
                            Borland.Vcl.Windows.Unit.DeleteObject(h2);
                        }
                        // The fan is widened by 2d, and its end point p4 is moved d right and n
                        // down, so shaded lines reach past both base corners. With d=10 and a base
                        // at x 5..45, w2 becomes 60 and the lines end from x=-5 to x=55 on row y2.
                        w2 = d << 1;
                        p4 = Borland.Vcl.Types.Unit.Point(p[2].X + d, p[2].Y + n);
                    }
                    else
                    {
                        // Down: the clip covers the rows from the rim to the apex, with the rim
                        // ellipse removed by RGN_DIFF in 3D. The fan here covers only the base
                        // width and ends at p[2].
                        h1 = Borland.Vcl.Windows.Unit.CreateRectRgn(x1Up, hh.Top, x2 + 1, p[1].Y);
                        if (hh.C3D)
                        {
                            h2 = Borland.Vcl.Windows.Unit.CreateEllipticRgn(hh.StartPoint.X, hh.Top - hh.DeltaY, hh.EndPoint.X, hh.Top + hh.DeltaY);
                            Borland.Vcl.Windows.Unit.CombineRgn(h1, h1, h2, 4);
                            Borland.Vcl.Windows.Unit.DeleteObject(h2);
                        }
                        w2 = 0;
                        p4 = p[2];
                    }
                    // The pen colour is kept and restored after the fill because both fill paths
                    // overwrite it.
                    lColor = hh.Canvas.Pen.Color;
                    Borland.Vcl.Windows.Unit.SelectClipRgn(hh.Canvas.Handle, h1);
                    if (Shade)
                    {
                        fColor = SCMain.Unit.GetPalerColor(fColor, -48);
                        w2 = w2 + p[2].X - p[0].X;
                        w = w2;
                        // Lines are fanned from the apex to each base point, from the far end back
                        // to zero. A cone of no width (w2=0) divides by 1 in the colour step, so its
                        // one line gets the colour of w = 0.
                        if (w >= 0)
                        {
                            do
                            {
                                hh.Canvas.Pen.Color = SCMain.Unit.GetPalerColor(fColor, (int)System.Math.Round((double)w / System.Math.Max(w2, 1) * 96));
                                SCMain.Unit.Line2D(hh.Canvas, p[1].X, p[1].Y, p4.X - w, p4.Y);
                                w -= 1;
                            } while (w != -1);
                        }
                    }
                    else
                    {
                        hh.Canvas.Pen.Color = fColor;
                        // Up fills the whole bounding rectangle and lets the triangle clip give it
                        // shape; down fills the triangle itself and lets the clip cut it at the
                        // rim. Both fills use the fColor brush set at the start.
                        if (up)
                        {
                            hh.Canvas.Rectangle(x1Up, p[1].Y, x2, y2);
                        }
                        else
                        {
                            hh.Canvas.Polygon(p);
                        }
                    }

                    Borland.Vcl.Windows.Unit.SelectClipRgn(hh.Canvas.Handle, 0);
                    Borland.Vcl.Windows.Unit.DeleteObject(h1);
                    hh.Canvas.Pen.Color = lColor;
                    // The outline is drawn unclipped with the caller's pen: both sides through the
                    // apex, then the rim.
                    hh.Canvas.Polyline(p);
                    DrawConeRim(ref hh);
                }
                hh.Canvas.Brush.Color = oColor;
            }
        }
    }
}
