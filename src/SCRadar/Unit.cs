/*
 * Holds two angle constants in radians for shared use: PiPer2 is a quarter turn (pi / 2) and Pi2 a
 * full turn (2 pi).
 */
using System;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Messages;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Types;
using Borland.Vcl.Windows;
using SCHint;
using SCMain;

namespace SCRadar
{
	public class Unit
	{
		public const double PiPer2 = Math.PI / 2;
		public const double Pi2 = Math.PI * 2;
	}
}
