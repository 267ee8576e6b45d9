/*
 * Draws one horizontal bar segment on a VCL canvas as a box, cylinder, pyramid or cone, each with
 * an optional 3D depth d. The pyramid and cone routines take the whole bar from x1 to x2 plus cut
 * columns xleft and xright. They draw only the slice next to a cut, sizing its cross section from
 * the cut's fractional distance along the bar. Shaped fills build a GDI region, select it as the
 * clip, paint, then clear the clip with 0 and delete the region. With Focus set only outlines are
 * drawn.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Messages;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Types;
using Borland.Vcl.Windows;
using SCHint;
using SCMain;
using static Borland.Vcl.Types.Unit;
using static SCMain.Unit;
using UnitHelpers = Borland.Vcl.Windows.Unit;

namespace SCHBar
{
	/// <summary>
	/// Each bit is 1 &lt;&lt; ordinal of the same-named THCOption member, so coBarShade, ordinal 3,
	/// is 8.
	/// </summary>
	[Serializable]
	[FlagsAttribute]
	[TSetElementTypeAttribute(typeof(THCOption))]
	public enum THCOptions : byte
	{
		coRotateYLabel = 1,
		coStaggerYLabel = 2,
		coHideWall = 4,
		coBarShade = 8
	}

	public enum THCOption : byte
	{
		coRotateYLabel,
		coStaggerYLabel,
		coHideWall,
		coBarShade
	}

	public enum THDirection : byte
	{
		dLeft,
		dRight
	}

	public enum THintOption : byte
	{
		hoSeries,
		hoPoint,
		hoValue,
		hoPercent,
		hoStackedValue,
		hoStackedPercent,
		hoFocus
	}

	public enum THKind : byte
	{
		ckHBar,
		ckSHBar,
		ckS100HBar
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct HBarConeArgs
	{
		public bool C3D;
		public TCanvas Canvas;
		public int CenterX;
		public int DeltaX;
		public TPoint StartPoint, EndPoint;
	}

	public class Unit
	{
		public static void HBar(TCanvas c, int x1, int y1, int x2, int y2, int d, 
			TColor fColor, TColor bColor, bool Right, bool Focus, bool C3D)
		{
			TColor iBrushColor;
			TPoint[] P = new TPoint[5];

			iBrushColor = c.Brush.Color;
			c.Brush.Color = fColor;
			c.Brush.Style = TBrushStyle.bsSolid;
			P[0] = Point(x1, y1);
			P[1] = Point(x2, y1);
			P[2] = Point(x2, y2);
			P[3] = Point(x1, y2);
			P[4] = P[0];

			// Focus only strokes the closed five-point path, so nothing is filled and the 3D faces
			// are skipped.
			if (Focus)
				c.Polyline(P);
			else
			{
				c.Polygon(P);

				if (C3D)
				{
					// Swapping the two lower corners turns the front face into the top face
					// (x1,y1), (x2,y1), (x2+d,y1-d), (x1+d,y1-d).
					P[2] = Point(x2 + d, y1 - d);
					P[3] = Point(x1 + d, y1 - d);
					c.Polygon(P);

					if (Right)
					{
						// P[1] and P[2] stay from the top face, giving the end face (x2,y2),
						// (x2,y1), (x2+d,y1-d), (x2+d,y2-d) in bColor.
						P[0] = Point(x2, y2);
						P[3] = Point(x2 + d, y2 - d);
						P[4] = P[0];

						c.Brush.Color = bColor;
						c.Polygon(P);
					}
				}
			}
			// Brush color is restored on both paths, since it was set to fColor before either.
			c.Brush.Color = iBrushColor;
		}

		public static void HCyl(TCanvas c, int x1, int y1, int x2, int y2, int d,
			TColor fColor, 
			bool Right, bool Focus, bool Shade, bool C3D)
		{
			int i, h1, h2, h3, j;
			TColor iBrushColor;

			iBrushColor = c.Brush.Color;
			c.Brush.Style = TBrushStyle.bsSolid;
			c.Brush.Color = fColor;

			// In 3D the body rises by half the depth and each end is an ellipse d wide.
			if (C3D) i = d / 2; else i = 0;

			h1 = y1 - i;
			h2 = y2 - i;

			if (!Focus)
			{
				// The body clip is the rectangle shifted right by i, joined with the left end
				// ellipse and cut by the right one, so the fill leaves the right end face alone.
				uint r = UnitHelpers.CreateRectRgn(x1 + i, h1, x2 + i, h2);

				if (C3D)
				{
					uint rgn = UnitHelpers.CreateEllipticRgn(x1, h1, x1 + d, h2);
					UnitHelpers.CombineRgn(r, r, rgn, UnitHelpers.RGN_OR);
					UnitHelpers.DeleteObject(rgn);

					rgn = UnitHelpers.CreateEllipticRgn(x2, h1, x2 + d, h2);
					UnitHelpers.CombineRgn(r, r, rgn, UnitHelpers.RGN_DIFF);
					UnitHelpers.DeleteObject(rgn);
				}

				UnitHelpers.SelectClipRgn(c.Handle, r);

				TColor p = c.Pen.Color;
				if (Shade)
				{
					TColor hC = GetPalerColor(fColor, 48);
					for (j = 0; j <= h2 - h1; j++)
					{
						// One line per row; the amount given to GetPalerColor falls from 0 on the
						// top row to -96 on the bottom, applied to fColor made paler by 48, e.g.
						// row 10 of 20 gets -48.
						c.Pen.Color = GetPalerColor(hC, -(int)(Math.Round(j / (double)(h2 - h1) * 96)));
						h3 = h1 + j;
						Line2D(c, x1, h3, x2 + i, h3);
					}
				}
				else
				{
					c.Pen.Color = fColor;
					c.Rectangle(x1, h1 - 1, x2 + i, h2 + 1);
				}
				c.Pen.Color = p;
				
				UnitHelpers.SelectClipRgn(c.Handle, 0);
				UnitHelpers.DeleteObject(r);

				if (C3D && Right) c.Ellipse(x2, h1, x2 + d, h2);
			}

			if (C3D)
			{
				// Arc runs counterclockwise by default, so going from top center to bottom center
				// it draws the left half of each end ellipse.
				c.Arc(x1, h1, x1 + d, h2, x1 + i + 1, h1, x1 + i, h2);
				c.Arc(x2, h1, x2 + d, h2, x2 + i + 1, h1, x2 + i, h2);
			}
			else
			{
				Line2D(c, x1, h1, x1, h2);
				Line2D(c, x2, h1, x2, h2);
			}
			Line2D(c, x1 + i, h1, x2 + i, h1);
			Line2D(c, x1 + i, h2, x2 + i, h2);

			c.Brush.Color = iBrushColor;
		}

		public static void HPyr(TCanvas c, int x1, int y1, int x2, int y2,
			THDirection Dir, int xleft, int xright, int d, int oX, int oY,
			TColor fColor, TColor bColor, 
			bool Focus, bool C3D)
		{
			int xr, iy, h1, h2, x, y, span;
			uint r;
			float t;
			TPoint p1, p2;
			TPoint[] P = new TPoint[3];
			TColor IBrushColor;
			bool BackToLeft;

			// A zero-length bar draws nothing, which also keeps x2 - x1 out of the divisors below.
			if (x1 != x2)
			{
				BackToLeft = (Dir == THDirection.dRight);
				IBrushColor = c.Brush.Color;
				c.Brush.Style = TBrushStyle.bsSolid;

				iy = (y2 - y1) / 2;
				h1 = d / 2;
				if (C3D) { iy += h1; }

				xr = y2 - y1 - iy;
				// dRight puts the apex at x2, the base at x1 and the cut at xleft; otherwise the
				// apex, base and cut are x1, x2 and xright. t is the cut's share of the way from
				// base to apex: x1 = 0, x2 = 100, flat, xleft = 25 gives t = 0.25.
				if (BackToLeft)
				{
					if (C3D)
					{
						x = x2 + h1;
						y = (int)(xleft + Math.Round((xleft - x1) / (double)(x2 - x1) * h1));
					}
					else
					{
						x = x2;
						y = xleft;
					}

					span = x - x1;
					t = (float)((y - x1) / (double)span);
				}
				else
				{
					if (C3D)
					{
						x = x1 + h1;
						y = (int)(xright + Math.Round((x2 - xright) / (double)(x2 - x1) * h1));
					}
					else
					{
						x = x1;
						y = xright;
					}

					span = x2 - x;
					if (span <= 0) return;
					t = (float)((x2 - y) / (double)span);
				}

				P[0] = Point(x, y2 - iy);
				// p1 and p2 are where the slanted edges cross the cut; in that example with a
				// 40-pixel-high bar, iy = xr = 20, so p1.Y = y1 + 5 and p2.Y = y2 - 5.
				p1 = Point(y, y1 + (int)Math.Round((double)t * xr));
				p2 = Point(y, y2 - (int)Math.Round((double)t * iy));

				// Focus outlines only the slice between both cuts: the second cut is found like
				// the first, the triangle is stroked with a clear brush inside a clip moved by oX,
				// oY, then lines mark both cuts.
				if (Focus)
				{
					if (BackToLeft)
					{
						if (C3D)
						{
							y = (int)(xright + Math.Round((xright - x1) / (double)(x2 - x1) * h1));
						}
						else
						{
							y = xright;
						}
						t = (float)((y - x1) / (double)span);
						P[1] = Point(x1, y1);
						P[2] = Point(x1, y2);
						r = UnitHelpers.CreateRectRgn(p1.X + 1, y1, y, y2 + 1);
					}
					else
					{
						if (C3D)
						{
							y = (int)(xleft + Math.Round((x2 - xleft) / (double)(x2 - x1) * h1));
						}
						else
						{
							y = xleft;
						}
						t = (float)((x2 - y) / (double)span);
						P[1] = Point(x2, y1);
						P[2] = Point(x2, y2);
						r = UnitHelpers.CreateRectRgn(y, y1, p1.X, y2 + 1);
					}
					UnitHelpers.OffsetRgn(r, oX, oY);
					UnitHelpers.SelectClipRgn(c.Handle, r);

					c.Brush.Style = TBrushStyle.bsClear;
					c.Polygon(P);
					c.Brush.Style = TBrushStyle.bsSolid;

					UnitHelpers.SelectClipRgn(c.Handle, 0);
					UnitHelpers.DeleteObject(r);
					SCMain.Unit.Line2D(c, y, y1 + (int)Math.Round((double)t * xr),
						y, y2 - (int)Math.Round((double)t * iy));
					SCMain.Unit.Line2D(c, p1.X, p1.Y, p2.X, p2.Y);
				}
				else
				{
					if (BackToLeft)
					{
						if (C3D)
						{
							// Side-face depth shrinks toward the apex: d = 10 and t = 0.3 give h2
							// = 7.
							h2 = (int)(d - Math.Round((double)t * d));
							// Back faces in bColor are added only when the bar is more than twice
							// as tall as it is long.
							if (y2 - y1 > (x2 - x1) << 1)
							{
								c.Brush.Color = bColor;
								P[1] = Point(p1.X + h2, p1.Y - h2);
								P[2] = Point(p2.X + h2, p2.Y - h2);
								c.Polygon(P);
								P[1] = p2;
								c.Polygon(P);
							}
							c.Brush.Color = fColor;
							P[1] = p1;
							P[2] = Point(y + h2, P[1].Y - h2);
							c.Pen.Style = TPenStyle.psClear;
							c.Polygon(P);
							c.Pen.Style = TPenStyle.psSolid;
							SCMain.Unit.Line2D(c, P[0].X, P[0].Y, P[2].X, P[2].Y);
							c.LineTo(P[1].X, P[1].Y);
						}
						c.Brush.Color = fColor;
						P[1] = Point(x1, y1);
						P[2] = Point(x1, y2);
						r = UnitHelpers.CreateRectRgn(y, y1, x, y2 + 1);
					}
					else
					{
						c.Brush.Color = fColor;
						if (C3D)
						{
							h2 = (int)(d - Math.Round((double)t * d));
							P[1] = p1;
							P[2] = Point(y + h2, P[1].Y - h2);
							c.Pen.Style = TPenStyle.psClear;
							c.Polygon(P);
							c.Pen.Style = TPenStyle.psSolid;
							SCMain.Unit.Line2D(c, P[0].X, P[0].Y, P[2].X, P[2].Y);
							c.LineTo(P[1].X, P[1].Y);
						}
						P[1] = Point(x2, y1);
						P[2] = Point(x2, y2);
						r = UnitHelpers.CreateRectRgn(x, y1, y, y2 + 1);
					}
					UnitHelpers.SelectClipRgn(c.Handle, r);
					c.Polygon(P);
					UnitHelpers.SelectClipRgn(c.Handle, 0);
					UnitHelpers.DeleteObject(r);
					SCMain.Unit.Line2D(c, p1.X, p1.Y, p2.X, p2.Y);
				}
				c.Brush.Color = IBrushColor;
			}
		}

		/// <summary>
		/// Draws a cone's cut edge: in 3D the left half of an ellipse centered on CenterX and 2 *
		/// DeltaX wide, from StartPoint down to EndPoint; otherwise a straight line between the two
		/// points.
		/// </summary>
		internal static void DrawConeEdge(in HBarConeArgs b)
		{
			if (b.C3D)
				b.Canvas.Arc(b.CenterX - b.DeltaX, b.StartPoint.Y, b.CenterX + b.DeltaX, b.EndPoint.Y, b.CenterX, b.StartPoint.Y,
					b.CenterX, b.EndPoint.Y);
			else
				SCMain.Unit.Line2D(b.Canvas, b.StartPoint.X, b.StartPoint.Y, b.EndPoint.X, b.EndPoint.Y);
		}

		public static void HCone(TCanvas c, int x1, int y1, int x2, int y2,
			THDirection Dir, int xleft, int xright, int d, int oX, int oY,
			TColor fColor,
			bool Focus, bool Shade, bool C3D)
		{
			HBarConeArgs b = new HBarConeArgs();
			int dx;
			float t;
			int y, ih1, ih2, iy, ih;
			TColor iBrushColor, iPenColor, iGdColor;
			bool BackToLeft;
			uint pr, er;
			TPoint p;
			TPoint[] P = new TPoint[3];

			b.C3D = C3D;
			b.Canvas = c;
			if (x1 != x2)
			{
				BackToLeft = (Dir == THDirection.dRight);
				iBrushColor = c.Brush.Color;
				c.Brush.Color = fColor;
				c.Brush.Style = TBrushStyle.bsSolid;

				if (b.C3D) {
					// In 3D the cone is shifted dx right and up, and dx is the cut ellipse's
					// half-width at the base.
					dx = d / 2;
				} else {
					dx = 0;
				}

				ih1 = y1 - dx;
				ih2 = y2 - dx;
				iy = (ih2 - ih1) / 2;
				if (BackToLeft)
				{
					P[1] = Point(x2 + dx, ih1 + iy);
					P[0] = Point(x1 + dx, ih1);
					P[2] = Point(x1 + dx, ih2);

					b.CenterX = xleft;
					t = xleft - x1;
				}
				else
				{
					P[1] = Point(x1 + dx, ih1 + iy);
					P[0] = Point(x2 + dx, ih1);
					P[2] = Point(x2 + dx, ih2);

					b.CenterX = xright;
					t = x2 - xright;
				}

				b.CenterX += dx;
				// t is the cut's share of the way from the base; with dRight, x1 = 0, x2 = 100, y1
				// = 40, y2 = 80, d = 20 and xleft = 50 give t = 0.5, y = 10, DeltaX = 5 and a cut
				// from (60, 40) to (60, 60).
				t = (float)((float)t / (x2 - x1));

				y = (int)Math.Round((double)t * iy);

				b.DeltaX = (int)(dx - Math.Round((double)t * dx));

				b.StartPoint = Point(b.CenterX, ih1 + y);
				b.EndPoint = Point(b.CenterX, ih2 - y);


				// Focus strokes the first cut edge, the triangle outline clipped between both cut
				// columns, then the second cut edge recomputed from the other cut.
				if (Focus)
				{
					DrawConeEdge(b);

					if (BackToLeft)
					{
						b.CenterX = xright + dx;
						pr = UnitHelpers.CreateRectRgn(b.StartPoint.X + 1, ih1, b.CenterX, ih2);
					}
					else
					{
						b.CenterX = xleft + dx;
						pr = UnitHelpers.CreateRectRgn(b.CenterX, ih1, b.StartPoint.X - 1, ih2);
					}
					UnitHelpers.OffsetRgn(pr, oX, oY);
					UnitHelpers.SelectClipRgn(c.Handle, pr);
					c.Polyline(P);
					UnitHelpers.SelectClipRgn(c.Handle, 0);
					UnitHelpers.DeleteObject(pr);

					if (BackToLeft) t = xright - x1;
					else t = x2 - xleft;
					t = (float)((float)t / (x2 - x1));
					y = (int)Math.Round((double)t * iy);
					b.DeltaX = (int)(dx - Math.Round((double)t * dx));

					b.StartPoint = Point(b.CenterX, ih1 + y);
					b.EndPoint = Point(b.CenterX, ih2 - y);

					DrawConeEdge(b);
				}
				else
				{
					iPenColor = c.Pen.Color;
					if (BackToLeft)
					{
						// The region is the triangle from the cut to the apex, plus the cut
						// ellipse in 3D so that face fills with the body.
						pr = UnitHelpers.CreateRectRgn(b.CenterX, ih1, P[1].X, ih2 + 1);

						er = UnitHelpers.CreatePolygonRgn(P, 3, UnitHelpers.WINDING);
						UnitHelpers.CombineRgn(pr, pr, er, UnitHelpers.RGN_AND);
						UnitHelpers.DeleteObject(er);

						if (b.C3D)
						{
							er = UnitHelpers.CreateEllipticRgn(b.CenterX - b.DeltaX, b.StartPoint.Y, b.CenterX + b.DeltaX, b.EndPoint.Y);
							UnitHelpers.CombineRgn(pr, pr, er, UnitHelpers.RGN_OR);
							UnitHelpers.DeleteObject(er);
						}

						p = Point(P[2].X - dx, P[2].Y + dx);
						ih = d;
					}
					else
					{
						pr = UnitHelpers.CreateRectRgn(P[1].X, ih1, b.CenterX, ih2);

						if (b.C3D)
						{
							er = UnitHelpers.CreateEllipticRgn(b.CenterX - b.DeltaX, b.StartPoint.Y, b.CenterX + b.DeltaX, b.EndPoint.Y);
							UnitHelpers.CombineRgn(pr, pr, er, UnitHelpers.RGN_DIFF);
							UnitHelpers.DeleteObject(er);
						}

						p = P[2];
						ih = 0;
					}
					UnitHelpers.SelectClipRgn(c.Handle, pr);

					if (Shade)
					{
						iGdColor = GetPalerColor(fColor, -48);
						// Lines fan from the apex to ih + 1 points stepping down to p, with the
						// GetPalerColor amount falling from 96 to 0; with dRight p starts dx left
						// of and below P[2] and ih grows by d, so the fan reaches past both base
						// corners.
						ih = ih + P[2].Y - P[0].Y;
						iy = ih;
						if (iy >= 0)
						{
							do
							{
								c.Pen.Color = GetPalerColor(iGdColor,
									(int)Math.Round((double)iy / ih * 96));
								Line2D(c, P[1].X, P[1].Y, p.X, p.Y - iy);
								iy--;
							} while (!(iy == -1));
						}
					}
					else
					{
						c.Pen.Color = fColor;
						if (BackToLeft) c.Rectangle(x1, ih1, P[1].X, ih2);
						else c.Polygon(P);
					}
					UnitHelpers.SelectClipRgn(c.Handle, 0);
					UnitHelpers.DeleteObject(pr);

					c.Pen.Color = iPenColor;
					c.Polyline(P);
					DrawConeEdge(b);
				}
				c.Brush.Color = iBrushColor;
			}
		}
	}
}
