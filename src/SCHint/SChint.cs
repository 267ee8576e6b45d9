/*
 * Declares plain line and font records and a hint window that paints its caption itself: it fills
 * the background with the window colour, then passes the caption to Unit.DrawHText inside an inset
 * rectangle.
 */
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl.Classes;
using Borland.Vcl;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Types;

namespace SCHint {
	public partial class THTLine {
		public int Width;
		public int Height;
		public int Baseline;
		public TAlignment Alignment;
	} // THTLine
  public partial class THTFont {
		public string Face;
		public int Size;
		public int Color;
	}
  public partial class TSCHintWindow : THintWindow {
    protected internal override void Paint() {
      Canvas.Brush.Color=Color;
      Canvas.Brush.Style=TBrushStyle.bsSolid;
      // Shrinks the area by 3 pixels on each side and 1 on top and bottom, so a 100x20 client area
      // becomes 94x18.
      var R=ClientRect; Borland.Vcl.Windows.Unit.InflateRect(ref R,-3,-1);
      Unit.DrawHText(Canvas,Caption,ref R,true);
    }
    [BrowsableAttribute(false)]
    public new TCanvas Canvas { get { return base.Canvas; } }
    public TSCHintWindow(Component AOwner) : base(AOwner) {
    }
  }
}
