/*
 * Renders a small HTML-like markup onto a VCL canvas in two passes that share one HintState
 * record. The measuring pass walks the text and applies the b, i, u, s, font, br and
 * left/center/right tags to the canvas font. It records each line's width, height, descent and
 * alignment in LList. The drawing pass walks the same text again and places each run using those
 * records. Font tags push the previous font onto FList so a closing tag can restore it, and
 * DrawHText owns both lists and restores the canvas font afterwards.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Windows;
using Borland.Vcl.Messages;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;
using Borland.Vcl.Controls;
using Borland.Vcl.Types;
using Windows = Borland.Vcl.Windows;
using SysUtils = Borland.Vcl.SysUtils;

namespace SCHint
{
	public partial class Unit
	{
/// <summary>
/// Finds the first AName= in S and returns its value, trimmed: up to the closing double quote if
/// the value is quoted, otherwise up to the next space. For example, 'font size=3 face=x' with size
/// gives "3". With no match the default comes back unchanged, and since Pos is case-sensitive,
/// callers pass lowercased tag text.
/// </summary>
public static String GetValueStr(String S, String AName, String ADefault)
{
String result;
int i;
int L;
char Quote;
String V;
	result =  ADefault;
	i = Borland.Delphi.System.Unit.Pos(AName+"=", S);
	if (i!=0) 
	{
	  // Pos is 1-based, so adding the name length plus one for '=' gives the 1-based index of the
	  // value's first character, read as S[i - 1].
	  i = i+(AName?.Length ?? 0)+1;
	  if (S[i - 1]=='"') 
	  {
	    Quote = S[i - 1];
	    i = i+1;
	  }
	  else Quote = ' ';
	  V = "";
	  for(L = i;L <= S.Length;L++) 
	  {
	    if (S[L - 1]==Quote)
	      break;
	    V = V+S[L - 1];
	  }
	  result = SysUtils.Unit.Trim(V);
	}
	return result;
}

/// <summary>
/// The colour a font tag names, as #rrggbb or as one of the sixteen basic HTML colour names, in
/// TColor's 0x00BBGGRR order. For example, "#ff8000" gives 0x000080FF and "red" gives 0x000000FF.
/// An empty or unknown value gives ADefault.
/// </summary>
public static TColor GetHTMLColor(String S, TColor ADefault)
{
TColor result;
int i;
	result = ADefault;
	S = SysUtils.Unit.LowerCase(SysUtils.Unit.Trim(S ?? ""));
	if ((S.Length == 7) && (S[0] == '#'))
	{
	  // Text that doesn't parse as hex keeps ADefault.
	  if (int.TryParse(S.Substring(1), System.Globalization.NumberStyles.AllowHexSpecifier, null, out i))
	    result = (TColor)(((i >> 16) & 255) | (i & 65280) | ((i & 255) << 16));
	}
	else switch (S)
	{
	  case "black": result = (TColor)0x000000; break;
	  case "maroon": result = (TColor)0x000080; break;
	  case "green": result = (TColor)0x008000; break;
	  case "olive": result = (TColor)0x008080; break;
	  case "navy": result = (TColor)0x800000; break;
	  case "purple": result = (TColor)0x800080; break;
	  case "teal": result = (TColor)0x808000; break;
	  case "gray": result = (TColor)0x808080; break;
	  case "silver": result = (TColor)0xC0C0C0; break;
	  case "red": result = (TColor)0x0000FF; break;
	  case "lime": result = (TColor)0x00FF00; break;
	  case "yellow": result = (TColor)0x00FFFF; break;
	  case "blue": result = (TColor)0xFF0000; break;
	  case "fuchsia": result = (TColor)0xFF00FF; break;
	  case "aqua": result = (TColor)0xFFFF00; break;
	  case "white": result = (TColor)0xFFFFFF; break;
	}
	return result;
}

/// <summary>
/// While measuring, Height and Baseline grow to the tallest font height and largest descent seen on
/// the line. While drawing, Width is the pen X and Height the line's bottom, and text goes at
/// Height - Baseline, the bottom raised by the descent. Both modes advance Width by the run's
/// width, so runs sit end to end.
/// </summary>
internal static void HTextOut(TCanvas c, String s, ref int Width, ref int Height, ref int Baseline, bool Draw)
{
tagTEXTMETRIC TM;
	if (Draw)
	  Windows.Unit.ExtTextOut(c.Handle, Width, Height - Baseline, 0, IntPtr.Zero, s, s?.Length ?? 0, null);
	else 
	{
	  Windows.Unit.GetTextMetrics(c.Handle, out TM);
	  if (Height<TM.tmHeight) Height = TM.tmHeight;
	  if (Baseline<TM.tmDescent) Baseline = TM.tmDescent;
	}
	Width = Width+c.TextWidth(s);
}

/// <summary>
/// Centring splits the spare space: Left 10, Right 110 and width 40 give 10 + 60 / 2 = 40. A line
/// wider than R starts left of R.Left when centred or right-aligned.
/// </summary>
internal static int GetAlignedX(TRect R, TAlignment Alignment, int Width)
{
int result;
  result =  0;
	switch (Alignment) 
	{
	  case TAlignment.taLeftJustify: 
	    result = R.Left;
	    break;
	  case TAlignment.taCenter: 
	    result = R.Left+(R.Right-R.Left-Width) / 2;
	    break;
	  case TAlignment.taRightJustify: 
	    result = R.Right-Width;
	    break;
	  
	}
	return result;
}

/// <summary>
/// Measuring an empty run gives the new line the current font's height and descent, so a line with
/// no text, as between two br tags, still takes up space.
/// </summary>
internal static void AddLine([System.Runtime.InteropServices.In] ref HintState b, TAlignment Alignment)
{
	b.HTLine = new THTLine();
	b.HTLine.Width = 0;
	b.HTLine.Height = 0;
	b.HTLine.Baseline = 0;
	b.HTLine.Alignment = Alignment;
	b.LList.Add(b.HTLine);
	HTextOut (b.Canvas, "", ref b.HTLine.Width, ref b.HTLine.Height, ref b.HTLine.Baseline, false);
}

/// <summary>
/// One pass over s. Measuring builds line records, and drawing reads them back in order through
/// cLine, so both passes need the same s and starting font or cLine could run past the measured
/// lines. Text between tags collects in g and is flushed before each tag and at the end, and Column
/// and Row hold the scan position and length.
/// </summary>
internal static void RenderHtmlText([System.Runtime.InteropServices.In] ref TRect R, [System.Runtime.InteropServices.In] ref HintState b, TCanvas c, String s, bool Draw)
{
String d;
String g;
	if (Draw) 
	{
	  b.cLine = 0;
	  b.HTLine = (THTLine) b.LList[b.cLine];
	  // Y starts at the bottom of the first line, because HTextOut lifts text by the line's
	  // descent.
	  b.X = GetAlignedX(R, b.HTLine.Alignment, b.HTLine.Width);
	  b.Y = R.Top+b.HTLine.Height;
	}
	else 
	{
	  AddLine(ref b, TAlignment.taLeftJustify);
	  b.X = 0;
	}
	b.Row = s?.Length ?? 0;
	g = "";
	for(b.Column = 1;b.Column <= b.Row;b.Column++) 
	{
	  // A '<' that ends the text opens no tag and is printed.
	  if (s[b.Column - 1]=='<' && b.Column < b.Row) 
	  {
	    if (g != "")
	    {
	      if (Draw) 
	      {
	        b.HTLine = (THTLine) b.LList[b.cLine];
	        HTextOut (c, g, ref b.X, ref b.Y, ref b.HTLine.Baseline, Draw);
	      }
	      else 
	      {
	        b.HTLine = (THTLine) b.LList[b.LList.Count - 1];
	        HTextOut (c, g, ref b.HTLine.Width, ref b.HTLine.Height, ref b.HTLine.Baseline, Draw);
	      }
	      g = "";
	    }
	    // Skips the '<' and gathers the tag's characters up to '>' or the end; Column is left on
	    // the '>', which the for loop then steps past.
	    b.Column = b.Column+1;
	    d = "";
	    do 
	    {
	    d = d + s[b.Column - 1];
	    b.Column = b.Column+1;
	    }
	    while (!((b.Column == b.Row || s[b.Column - 1]=='>' || b.Column > b.Row)));
	    // Trimming and lowercasing make '< B >' act like '<b>' and let GetValueStr match lowercase
	    // attribute names.
	    d = (SysUtils.Unit.LowerCase(SysUtils.Unit.Trim(d)));
	    // A closing tag clears its style bit, or for font restores the face, size and colour saved
	    // by the opening tag and drops that entry; a closing font tag with nothing saved is
	    // ignored.
	    if (d[0]=='/') 
	    { 
      d = d.Substring(1);
	      if (d == "b") 
	        c.Font.Style = c.Font.Style & ~((TFontStyles)(1 << (int)TFontStyle.fsBold));
	      else if (d == "i")
	        c.Font.Style = c.Font.Style & ~((TFontStyles)(1 << (int)TFontStyle.fsItalic));
	      else if (d == "u")
	        c.Font.Style = c.Font.Style & ~((TFontStyles)(1 << (int)TFontStyle.fsUnderline));
	      else if (d == "s")
	        c.Font.Style = c.Font.Style & ~((TFontStyles)(1 << (int)TFontStyle.fsStrikeOut));
        else if ((d == "font") && (b.FList.Count> 0)) 
	      {
	        b.HTFont = (THTFont) b.FList[b.FList.Count - 1];
	        c.Font.Name = b.HTFont.Face;
	        c.Font.Size = b.HTFont.Size;
	        c.Font.Color = ( (TColor)(b.HTFont.Color) );
	        b.HTFont.Free();
	        b.FList.Delete(b.FList.Count-1);
	      }
	    }
	    else 
	    {
	      if (d == "b")
	        c.Font.Style = c.Font.Style | (TFontStyles)(1 << (int)TFontStyle.fsBold);
        else if (d == "i")
	        c.Font.Style = c.Font.Style | (TFontStyles)(1 << (int)TFontStyle.fsItalic);
	      else if (d == "u")
	        c.Font.Style = c.Font.Style | (TFontStyles)(1 << (int)TFontStyle.fsUnderline);
	      else if (d == "s")
	        c.Font.Style = c.Font.Style | (TFontStyles)(1 << (int)TFontStyle.fsStrikeOut);
	      else if (d == "br")
	      if (Draw) 
	      {
	        // The drawing pass moves to the next measured line, realigns X to that line's width
	        // and moves Y down by its height.
	        b.cLine = b.cLine+1;
	        b.HTLine = (THTLine) b.LList[b.cLine];
	        b.X = GetAlignedX(R, b.HTLine.Alignment, b.HTLine.Width);
	        b.Y = b.Y+b.HTLine.Height;
	      }
	      else 
	      {
	        // The measuring pass starts a new line that inherits the current line's alignment.
	        b.HTLine = (THTLine) b.LList[b.LList.Count - 1];
	        AddLine(ref b, b.HTLine.Alignment);
	        b.X = 0;
	      }
	      else if (d.StartsWith("font", StringComparison.Ordinal)) 
	      {
	        // Saves the current face, size and colour before applying the tag's attributes, and
	        // missing attributes keep the current values. A size that isn't an integer makes
	        // StrToInt raise.
	        b.HTFont = new THTFont();
	        b.HTFont.Face = c.Font.Name;
	        b.HTFont.Size = c.Font.Size;
	        b.HTFont.Color = System.Convert.ToInt32(c.Font.Color);
	        b.FList.Add(b.HTFont);
	        c.Font.Name = GetValueStr(d, "face", c.Font.Name);
	        c.Font.Size = SysUtils.Unit.StrToInt(GetValueStr(d, "size", SysUtils.Unit.IntToStr(c.Font.Size)));
	        c.Font.Color = GetHTMLColor(GetValueStr(d, "color", ""), c.Font.Color);
	      }
	      // Alignment tags act only while measuring and set the whole current line's alignment,
	      // wherever in the line they appear.
	      if (!Draw) 
	      {
	        b.HTLine = (THTLine) b.LList[b.LList.Count - 1];
	        if (d == "left")
	          b.HTLine.Alignment = TAlignment.taLeftJustify;
	        else if (d == "center")
	          b.HTLine.Alignment = TAlignment.taCenter;
	        else if (d == "right")
	          b.HTLine.Alignment = TAlignment.taRightJustify;
	      }
	    }
	  }
	  else
	    g = g + s[b.Column - 1];
	}
	// Flushes the text after the last tag.
	if (g != "")
	if (Draw) 
	{
	  b.HTLine = (THTLine) b.LList[b.cLine];
	  HTextOut (c, g, ref b.X, ref b.Y, ref b.HTLine.Baseline, Draw);
	}
	else 
	{
	  b.HTLine = (THTLine) b.LList[b.LList.Count - 1];
	  HTextOut (c, g, ref b.HTLine.Width, ref b.HTLine.Height, ref b.HTLine.Baseline, Draw);
	}
}

/// <summary>
/// With Draw false, measures s and sets R's right and bottom to fit the widest line and the summed
/// line heights, leaving Left and Top alone. With Draw true, measures and then draws inside R,
/// starting in the caller's canvas font.
/// </summary>
public static void DrawHText(TCanvas c, String s, ref TRect R, bool Draw)
{
HintState b = new HintState();
int i;
TFont ScreenFont;
	b.Canvas = c;
	b.LList = new TList();
	b.FList = new TList();
	ScreenFont = new TFont();
	ScreenFont.Assign(b.Canvas.Font);
	try
	{
	  if (Draw) 
	  {
	    // Line sizes are needed before any run is placed, so drawing measures first and then
	    // resets the font so both passes start alike.
	    RenderHtmlText(ref R, ref b, b.Canvas, s, false);
	    b.Canvas.Font.Assign(ScreenFont);
	    // SetTextAlign returns the previous setting, which is put back after drawing.
	    i = (int)Windows.Unit.SetTextAlign(b.Canvas.Handle, 24);
	    RenderHtmlText(ref R, ref b, b.Canvas, s, true);
	    Windows.Unit.SetTextAlign(b.Canvas.Handle, (uint)i);
	  }
	  else 
	  {
	    RenderHtmlText(ref R, ref b, b.Canvas, s, false);
	    // Row and i are reused as the widest line and total height, so lines of 50x16 and 80x20
	    // give Right = Left + 80 and Bottom = Top + 36.
	    b.Row = 0;
	    i = 0;
	    for(b.Column = 0;b.Column <= b.LList.Count - 1;b.Column++) 
	    {
	      b.HTLine = (THTLine) b.LList[b.Column];
	      if (b.Row<b.HTLine.Width) b.Row = b.HTLine.Width;
	      i = i+b.HTLine.Height;
	    }
	    R.Right = R.Left+b.Row;
	    R.Bottom = R.Top+i;
	  }
	}
	finally
	{
	  // The canvas font is restored after either pass, and after a tag that raises an exception,
	  // so tags never leave a changed font behind.
	  b.Canvas.Font.Assign(ScreenFont);
	  ScreenFont.Free();
	  // Frees every line record, plus any font entries left by opening font tags that had no
	  // closing tag.
	  for(b.Column = 0;b.Column <= b.LList.Count - 1;b.Column++) 
	  {
	    b.HTLine = (THTLine) b.LList[b.Column];
	    b.HTLine.Free();
	  }
	  b.LList.Free();
	  for(b.Column = 0;b.Column <= b.FList.Count - 1;b.Column++) 
	  {
	    b.HTFont = (THTFont) b.FList[b.Column];
	    b.HTFont.Free();
	  }
	  b.FList.Free();
	}
}
	}
}
