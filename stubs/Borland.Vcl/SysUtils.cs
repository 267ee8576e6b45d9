// A stand-in for Borland's VCL for .NET (Borland.Vcl.SysUtils): only what src/ calls, with Delphi's
// formatting rules.
using System;
using System.Globalization;
using System.Text;
using Borland.Delphi.System;

namespace Borland.Vcl.SysUtils
{
	/// <summary>
	/// Stands in for Delphi's SysUtils conversions and formatting: Format and FormatFloat read
	/// their patterns by hand and pass the number text to .NET format strings with the invariant
	/// culture.
	/// </summary>
	public class Unit
	{
		/// <summary>The platform: 2 is Windows NT.</summary>
		public static int Win32Platform = 2;

		/// <summary>
		/// Delphi takes the decimal and thousands separators, and the currency string used by %m,
		/// from the locale; this stub always uses the invariant ones and a fixed $.
		/// </summary>
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		public static string IntToStr(int Value) { return Value.ToString(Inv); }

		/// <summary>
		/// Delphi's StrToInt also reads a $-prefixed hexadecimal string; this stub accepts only
		/// decimal digits with an optional sign and surrounding white space.
		/// </summary>
		public static int StrToInt(string S)
		{
			int R;
			if (!int.TryParse(S == null ? "" : S.Trim(), NumberStyles.AllowLeadingSign, Inv, out R))
				throw new EConvertError("'" + S + "' is not a valid integer value");
			return R;
		}

		public static double StrToFloat(string S)
		{
			double R;
			if (!double.TryParse(S == null ? "" : S.Trim(), NumberStyles.Float, Inv, out R))
				throw new EConvertError("'" + S + "' is not a valid floating point value");
			return R;
		}

		/// <summary>Delphi's general format: 15 significant digits, no trailing zeros.</summary>
		public static string FloatToStr(double Value) { return General(Value, 15); }

		/// <summary>
		/// Delphi's Trim removes every character with a code up to the space (32) from both ends;
		/// this stub removes only these five.
		/// </summary>
		public static string Trim(string S) { return S == null ? "" : S.Trim(' ', '\t', '\r', '\n', '\0'); }

		public static string LowerCase(string S)
		{
			if (S == null) return "";
			StringBuilder B = new StringBuilder(S);
			for (int I = 0; I < B.Length; I++)
				if (B[I] >= 'A' && B[I] <= 'Z') B[I] = (char)(B[I] + 32);
			return B.ToString();
		}

		static string General(double Value, int Precision)
		{
			string S = Value.ToString("G" + Precision, Inv);
			int E = S.IndexOf('E');
			if (E < 0) return S;
			// Delphi writes the exponent with its sign and without leading zeros.
			string Exp = S.Substring(E + 2).TrimStart('0');
			return S.Substring(0, E + 2) + (Exp == "" ? "0" : Exp);
		}

		static string Grouped(double Value, int Decimals)
		{
			return Value.ToString("N" + Decimals, Inv);
		}

		static bool IsInteger(object A)
		{
			return A is int || A is long || A is short || A is sbyte || A is byte || A is ushort || A is uint || A is ulong;
		}

		static bool IsFloat(object A) { return A is float || A is double || A is decimal; }

		static double ToDouble(object A)
		{
			if (A is float) return (double)(float)A;
			return Convert.ToDouble(A, Inv);
		}

		/// <summary>
		/// Delphi's Format: %[index:][-][width][.precision]type with the types d u e f g n m p s x.
		/// An argument that does not fit its type raises EConvertError.
		/// </summary>
		public static string Format(string AFormat, object[] Args)
		{
			StringBuilder R = new StringBuilder();
			int ArgIndex = 0, I = 0;
			while (I < AFormat.Length)
			{
				char Ch = AFormat[I++];
				if (Ch != '%') { R.Append(Ch); continue; }
				if (I < AFormat.Length && AFormat[I] == '%') { R.Append('%'); I++; continue; }
				int Start = I - 1;
				bool Left = false;
				int Width = -1, Prec = -1;
				int N = ReadNumber(AFormat, ref I, Args, ref ArgIndex);
				if (I < AFormat.Length && AFormat[I] == ':') { ArgIndex = N; I++; N = ReadNumber(AFormat, ref I, Args, ref ArgIndex); }
				if (N < 0 && I < AFormat.Length && AFormat[I] == '-') { Left = true; I++; N = ReadNumber(AFormat, ref I, Args, ref ArgIndex); }
				Width = N;
				if (I < AFormat.Length && AFormat[I] == '.') { I++; Prec = ReadNumber(AFormat, ref I, Args, ref ArgIndex); if (Prec < 0) Prec = 0; }
				if (I >= AFormat.Length || Args == null || ArgIndex >= Args.Length)
					throw new EConvertError("Format '" + AFormat + "' invalid or incompatible with argument");
				char T = char.ToLowerInvariant(AFormat[I++]);
				object A = Args[ArgIndex++];
				string S;
				switch (T)
				{
					case 'd':
					case 'u':
					case 'x':
						if (!IsInteger(A)) throw Invalid(AFormat, Start);
						long L = Convert.ToInt64(A, Inv);
						if (T == 'u' && L < 0) L = (long)(uint)L;
						S = T == 'x' ? L.ToString("X", Inv) : Math.Abs(L).ToString(Inv);
						if (Prec > S.Length) S = S.PadLeft(Prec, '0');
						if (T != 'x' && L < 0) S = "-" + S;
						break;
					case 'e':
					case 'f':
					case 'g':
					case 'n':
					case 'm':
						if (!IsFloat(A)) throw Invalid(AFormat, Start);
						double V = ToDouble(A);
						// Delphi rounds a half away from zero.
						if ((T == 'f' || T == 'n' || T == 'm') && Math.Abs(V) < 1e15)
							V = Math.Round(V, Math.Min(Prec < 0 ? 2 : Prec, 15), MidpointRounding.AwayFromZero);
						if (T == 'f') S = V.ToString("F" + (Prec < 0 ? 2 : Prec), Inv);
						else if (T == 'n') S = Grouped(V, Prec < 0 ? 2 : Prec);
						else if (T == 'm') S = (V < 0 ? "-$" : "$") + Grouped(Math.Abs(V), Prec < 0 ? 2 : Prec);
						else if (T == 'g') S = General(V, Prec <= 0 ? 15 : Prec);
						else
						{
							// Delphi's %e: one digit, the point, Prec - 1 digits, E, sign and at least three digits.
							S = V.ToString((Prec <= 0 ? "0.00000000000000" : "0." + new string('0', Math.Max(Prec - 1, 0))) + "E+000", Inv);
						}
						break;
					case 's':
						if (!(A is string) && !(A is char)) throw Invalid(AFormat, Start);
						S = A.ToString();
						if (Prec >= 0 && Prec < S.Length) S = S.Substring(0, Prec);
						break;
					// Delphi's Format also takes %p for a pointer; this stub throws for it, as it
					// does for any type it does not know.
					default:
						throw Invalid(AFormat, Start);
				}
				if (Width > S.Length) S = Left ? S.PadRight(Width) : S.PadLeft(Width);
				R.Append(S);
			}
			return R.ToString();
		}

		static EConvertError Invalid(string AFormat, int Start)
		{
			return new EConvertError("Format '" + AFormat + "' invalid or incompatible with argument");
		}

		/// <summary>Reads a number or '*' (taken from the arguments); -1 when there is none.</summary>
		static int ReadNumber(string F, ref int I, object[] Args, ref int ArgIndex)
		{
			if (I < F.Length && F[I] == '*')
			{
				if (Args == null || ArgIndex >= Args.Length || !IsInteger(Args[ArgIndex])) throw Invalid(F, I);
				I++;
				return Convert.ToInt32(Args[ArgIndex++], Inv);
			}
			int Start = I;
			while (I < F.Length && char.IsDigit(F[I])) I++;
			return I > Start ? int.Parse(F.Substring(Start, I - Start), Inv) : -1;
		}

		/// <summary>
		/// Delphi's FormatFloat: up to three sections (positive;negative;zero), the placeholders 0 and
		/// #, the point, the thousands comma, E+ E- e+ e- exponents and quoted literals. An exponent
		/// format keeps as many mantissa digits as it has placeholders before the E (0 gives "00E+0"
		/// for "##E+0").
		/// </summary>
		public static string FormatFloat(string AFormat, double Value)
		{
			string[] Sections = SplitSections(AFormat);
			string F = Sections[0];
			bool Minus = Value < 0;
			if (Value == 0 && Sections.Length > 2 && Sections[2] != "") F = Sections[2];
			else if (Minus && Sections.Length > 1 && Sections[1] != "") { F = Sections[1]; Minus = false; }
			double V = Math.Abs(Value);
			// Splits the section into the text before the first placeholder, the number's pattern and the text after.
			int First = -1, Last = -1;
			for (int I = 0; I < F.Length; I++)
			{
				char C = F[I];
				if (C == '"' || C == '\'') { int J = F.IndexOf(C, I + 1); I = J < 0 ? F.Length : J; continue; }
				if (C == '0' || C == '#' || (C == '.' && First >= 0) || (C == ',' && First >= 0))
				{
					if (First < 0) First = I;
					Last = I;
				}
				else if ((C == 'E' || C == 'e') && First >= 0 && I + 1 < F.Length && (F[I + 1] == '+' || F[I + 1] == '-'))
				{
					I += 2;
					while (I < F.Length && F[I] == '0') I++;
					Last = I - 1;
					I--;
				}
			}
			if (First < 0) return (Minus ? "-" : "") + Literal(F);
			string Prefix = Literal(F.Substring(0, First)), Suffix = Literal(F.Substring(Last + 1));
			string P = F.Substring(First, Last - First + 1);
			int EPos = P.IndexOfAny(new char[] { 'E', 'e' });
			string Mant = EPos >= 0 ? P.Substring(0, EPos) : P;
			int Dot = Mant.IndexOf('.');
			string IntPart = Dot >= 0 ? Mant.Substring(0, Dot) : Mant, FracPart = Dot >= 0 ? Mant.Substring(Dot + 1) : "";
			bool Thousands = IntPart.IndexOf(',') >= 0;
			IntPart = IntPart.Replace(",", "");
			FracPart = FracPart.Replace(",", "");
			int IntDigits = IntPart.Length, FracMax = FracPart.Length, FracMin = FracPart.LastIndexOf('0') + 1;
			int IntMin = IntPart.IndexOf('0') < 0 ? 0 : IntDigits - IntPart.IndexOf('0');
			string IntText, FracText, ExpText = "";
			if (EPos >= 0)
			{
				int Digits = Math.Max(IntDigits + FracMax, 1);
				string E = V.ToString("E" + (Digits - 1), Inv);
				string D = E.Substring(0, E.IndexOf('E')).Replace(".", "");
				int Exp10 = int.Parse(E.Substring(E.IndexOf('E') + 1), Inv);
				int Shown = V == 0 ? 0 : Exp10 - (Math.Max(IntDigits, 1) - 1);
				IntText = D.Substring(0, Math.Min(Math.Max(IntDigits, 1), D.Length));
				FracText = D.Substring(IntText.Length);
				// The mantissa's placeholders all stand for digits: 0 fills them with zeros.
				if (V == 0) IntText = new string('0', Math.Max(IntDigits, 1));
				char Sign = P[EPos + 1];
				int ExpMin = P.Length - EPos - 2;
				ExpText = P[EPos] + (Shown < 0 ? "-" : (Sign == '+' ? "+" : "")) + Math.Abs(Shown).ToString(Inv).PadLeft(ExpMin, '0');
			}
			else
			{
				string S = V.ToString("F" + FracMax, Inv);
				int D = S.IndexOf('.');
				IntText = D >= 0 ? S.Substring(0, D) : S;
				FracText = D >= 0 ? S.Substring(D + 1) : "";
				IntText = IntText.TrimStart('0');
				if (IntText.Length < IntMin) IntText = IntText.PadLeft(IntMin, '0');
				if (Thousands)
					for (int I = IntText.Length - 3; I > 0; I -= 3) IntText = IntText.Insert(I, ",");
			}
			while (FracText.Length > FracMin && FracText.EndsWith("0")) FracText = FracText.Substring(0, FracText.Length - 1);
			string Number = IntText + (FracText != "" ? "." + FracText : "") + ExpText;
			if (Minus && Number.Trim('0', '.', ',') == "") Minus = false;
			return (Minus ? "-" : "") + Prefix + Number + Suffix;
		}

		static string[] SplitSections(string F)
		{
			System.Collections.Generic.List<string> L = new System.Collections.Generic.List<string>();
			int Start = 0;
			for (int I = 0; I < F.Length; I++)
			{
				char C = F[I];
				if (C == '"' || C == '\'') { int J = F.IndexOf(C, I + 1); I = J < 0 ? F.Length : J; }
				else if (C == ';') { L.Add(F.Substring(Start, I - Start)); Start = I + 1; }
			}
			L.Add(F.Substring(Start));
			return L.ToArray();
		}

		static string Literal(string S)
		{
			StringBuilder B = new StringBuilder();
			for (int I = 0; I < S.Length; I++)
			{
				char C = S[I];
				if (C == '"' || C == '\'')
				{
					int J = S.IndexOf(C, I + 1);
					if (J < 0) J = S.Length;
					B.Append(S, I + 1, J - I - 1);
					I = J;
				}
				else B.Append(C);
			}
			return B.ToString();
		}
	}
}
