/*
 * Converts between screen angles, percentages of a full circle and points on a pie's rim. GetAngle
 * gives an angle in [-π/2, 3π/2) radians, which AngleToPercent maps onto 0..100, with 0 at -π/2.
 * PercentToPt goes back from a percentage to a point, halving the vertical radius for 3D.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Types;
using Borland.Vcl.Windows;
using Borland.Vcl.Menus;
using Borland.Vcl.Graphics;

namespace SCPie
{
    public class Unit
    {
        public const double HalfPi = Math.PI / 2;
        
        public const double TwoPi = Math.PI * 2;
        
        /// <summary>
        /// Computes the arctangent of y/x quadrant by quadrant; the axes are handled first, so no
        /// division by zero occurs, and (0,0) gives π/2.
        /// </summary>
        public static float GetAngle(int x, int y)
        {
            float Result;
            float t;
            if (x == 0)
                if (y < 0)
                    Result = (float)-HalfPi;
                else
                    Result = (float)HalfPi;
            else if (y == 0)
                if (x < 0)
                    Result = (float)Math.PI;
                else
                    Result = 0;
            else
            {
                t = (float)(Borland.Delphi.System.Unit.ArcTan(Math.Abs((double)y / x)));
                if (x > 0)
                    if (y > 0)
                        Result = t;
                    else
                        Result = -t;
                else if (y > 0)
                    Result = (float)(Math.PI - t);
                else
                    Result = (float)(Math.PI + t);
            }
            return Result;
        }
        
        /// <summary>
        /// Returns which quarter of 0..100 holds P: below 25 gives 1, exactly 25 gives 2, and 75 or
        /// more (including values above 100) gives 4.
        /// </summary>
        public static int GetPercentRegion(float P)
        {
            int Result;
            if (P < 25)
                Result = 1;
            else if (P < 50)
                Result = 2;
            else if (P < 75)
                Result = 3;
            else
                Result = 4;
            return Result;
        }
        
        public static float AngleToPercent(float A)
        {
            float Result = (float)((A + HalfPi) / TwoPi * 100);
            return Result;
        }

        /// <summary>
        /// Example: P=25, r=100 gives A=0 and the point (100,0); P=0 gives (0,-100), or (0,-50)
        /// with Chart3D.
        /// </summary>
        public static Borland.Vcl.Types.TPoint PercentToPt(float P, int r, bool Chart3D)
        {
            Borland.Vcl.Types.TPoint Result;
            int t;
            float A = (float)(P * 0.01 * TwoPi - HalfPi);
            Result.X = (int)(Math.Round(r * Borland.Delphi.System.Unit.Cos(A)));
            if (Chart3D)
                t = r / 2;
            else
                t = r;
            Result.Y = (int)(Math.Round(t * Borland.Delphi.System.Unit.Sin(A)));
            return Result;
        }
    }
}
