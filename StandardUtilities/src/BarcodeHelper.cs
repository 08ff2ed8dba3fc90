/*
 * Turns numeric codes into character strings for printing EAN-8, EAN-13 and Interleaved 2 of 5
 * barcodes, and decodes 13-digit barcodes that carry a PLU together with a price or weight. The
 * encoders map each digit, or each pair of digits, to a character and add fixed marker characters.
 * EAN_ttf picks the EAN-8 or EAN-13 encoder from the digit count, and I2of5_ttf first normalizes
 * its input through I2of5_text. The decoder matches a barcode against newline-separated format
 * lines such as DefaultCustomFormats and checks the check digit with GetEAN13CheckDigit. Each
 * public method logs exceptions through TraceHelper and returns an empty string or null instead of
 * throwing.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using StandardPure;

namespace StandardUtilities
{
	/// <summary>
	///  BarcodeHelper Class.
	/// </summary>
	public class BarcodeHelper
	{
		#region Constants

		/// <summary>
		/// Letters used in format lines: A marks PLU digits, P marks price digits and W marks
		/// weight digits. A C in the last position asks for the check digit to be verified, and '.'
		/// is the implied decimal point of a price or weight field. Any digit in a format must
		/// appear literally at the same place in the barcode.
		/// </summary>
		private const char cfPLUChar = 'A';
		private const char cfPriceChar = 'P';
		private const char cfWeightChar = 'W';
		private const char cfChecksumChar = 'C';
		private const char cfDecSepChar = '.';

		/// <summary>
		/// Six format lines, one for each leading prefix 20–25. Prefixes 20–22 carry a price with
		/// two, one or no decimals, and 23–25 carry a weight with three, two or one decimals. In
		/// each line the field follows a three-digit PLU and is followed by a check digit.
		/// </summary>
		public const string DefaultCustomFormats = "20AAAPPPPP.PPC\r\n21AAAPPPPPP.PC\r\n22AAAPPPPPPPC\r\n23AAAWWWW.WWWC\r\n24AAAWWWWW.WWC\r\n25AAAWWWWWW.WC";

		#endregion
		
		/// <summary>
		/// Metodo per la generazione del codice Barcode.
		/// </summary>
		/// <param name="barcode">Codice Barcode.</param>
		public static string EAN_ttf(long? barcode)
		{
			try
			{
				// Only 8- and 13-digit values produce output; a leading zero lost by ToString
				// is restored, so 7 and 12 digits are read as 8 and 13.
				if (barcode != null)
				{
					// A negative value keeps its '-' sign, so the encoders' digits-only check
					// rejects it and the result is empty.
					string strLettura = barcode.Value.ToString();
					
					if (strLettura.Length == 7 || strLettura.Length == 12)
					{
						strLettura = "0" + strLettura;
					}
					
					if (strLettura.Length == 8) 
					{
						return EAN8_ttf(strLettura);
					}
					else if (strLettura.Length == 13) 
					{
						return EAN13_ttf(strLettura);
					}
				}

				return string.Empty;
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(BarcodeHelper), false, false);
				
				return string.Empty;
			}
		}

		/// <summary>
		/// Metodo per la generazione del codice EAN13 da inviare alla stampante.
		/// </summary>
		public static string EAN13_ttf(string chaine)
		{
			try
			{
                if(string.IsNullOrEmpty(chaine)) 
				{
					return string.Empty;
				}
								
				if(Regex.IsMatch(chaine, "^\\d{13}$"))
				{
					int i, firstNumber;
					string sortie = "";
					// Output starts with the first digit as it is, then the second digit as a
					// letter from A–J (65 + digit), so "4006381333931" starts "4A".
					sortie = chaine.Substring(0,1) + Convert.ToChar(65 + Convert.ToInt32(chaine.Substring(1,1))).ToString();
					firstNumber = Convert.ToInt32(chaine.Substring(0,1));
					
					// Digits at indexes 2–6 become A–J (65 + digit) or K–T (75 + digit), chosen
					// for each position by the first digit. First digit 0 puts every position in
					// A–J, and first digit 1 does so only at indexes 2 and 4. Tracing
					// "4006381333931" with first digit 4, indexes 2–6 give K, G, D, S, L.
					for(i=2; i<7; i++)
					{
						var isNameChar = false;
						
						switch(i)
						{
							case 2:
								{
									if(firstNumber >= 0 && firstNumber <= 3) isNameChar = true;
									break;
								}
							case 3:
								{
									if(firstNumber == 0 ||
									   firstNumber == 4 ||
									   firstNumber == 7 ||
									   firstNumber == 8) 
									{
										isNameChar = true;
									}
									break;
								}
							case 4:
								{
									if(firstNumber == 0 ||
									   firstNumber == 1 ||
									   firstNumber == 4 ||								   
									   firstNumber == 5 ||
									   firstNumber == 9) 
									{
										isNameChar = true;
									}
									break;
								}
							case 5:
								{
									if(firstNumber == 0 ||
									   firstNumber == 2 ||
									   firstNumber == 5 ||
									   firstNumber == 6 ||
									   firstNumber == 7) 
									{
										isNameChar = true;
									}
									break;
								}
							case 6:
								{
									if(firstNumber == 0 ||
									   firstNumber == 3 ||
									   firstNumber == 6 ||
									   firstNumber == 8 ||								   
									   firstNumber == 9) 
									{
										isNameChar = true;
									}
									break;
								}					
						}
							
						if(isNameChar) 
						{
							sortie += Convert.ToChar(65 + Convert.ToInt32(chaine.Substring(i,1))).ToString();
						}
						else 
						{
							sortie += Convert.ToChar(75 + Convert.ToInt32(chaine.Substring(i,1))).ToString();
						}
					}
					
					// '*' separates the halves, the last six digits (check digit included) map to
					// a–j (97 + digit), and '+' ends the string, so "4006381333931" becomes
					// "4AKGDSL*dddjdb+".
					sortie += "*";
				
					for(i=7; i<13; i++)
					{
						sortie += Convert.ToChar(97 + Convert.ToInt32(chaine.Substring(i,1))).ToString();
					}
					
					sortie += "+";
					
					return sortie;
				}

				return string.Empty;
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(BarcodeHelper), false, false);

				return string.Empty;
			}
		}

		/// <summary>
		/// Metodo per la generazione del codice EAN8 da inviare alla stampante.
		/// </summary>
		public static string EAN8_ttf(string chaine)
		{
			try
			{
                if(string.IsNullOrEmpty(chaine)) 
				{
					return string.Empty;
				}
								
				if(Regex.IsMatch(chaine, "^\\d{8}$"))
				{
					int i;				
					string sortie = "";
					// EAN-8 output is ':', the first four digits as A–J, '*', the last four digits
					// as a–j, then '+'; "12345670" gives ":BCDE*fgha+".
					sortie= ":";
					
					for(i=0; i<4; i++) 
					{
						sortie += Convert.ToChar(65 + Convert.ToInt32(chaine.Substring(i,1))).ToString();
					}
					
					sortie += "*";
				
					for(i=4; i<8; i++) 
					{
						sortie += Convert.ToChar(97 + Convert.ToInt32(chaine.Substring(i,1))).ToString();
					}
					
					sortie += "+";
					
					return sortie;
				}
				
				return string.Empty;
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(BarcodeHelper), false, false);

				return string.Empty;
			}
		}

		/// <summary>
		/// Metodo per la generazione del codice I2of5 da inviare alla stampante.
		/// </summary>
		public static string I2of5_text(string i2of5)
		{
			try
			{
                if(string.IsNullOrEmpty(i2of5))
				{
					return string.Empty;
				}
				
				// Only the first run of digits is kept, so "AB12345X9" yields "12345" and the
				// trailing 9 is dropped.
				Match match = Regex.Match(i2of5, @"[0-9]+");
				
				if(!match.Success) 
				{
					return string.Empty;	
				}
				
				// extracting new barcode and removing excessing chars
				string _barcode = match.Value;
				
				// Short values are padded to six digits, and longer odd-length values gain one
				// leading zero, so the result always has an even length of at least six. For
				// example "12345" becomes "012345" and "1234567" becomes "01234567".
				if(_barcode.Length < 6)
				{
					_barcode = _barcode.PadLeft(6,'0');
				}
				else if((_barcode.Length % 2) != 0) 
				{
					_barcode = _barcode.PadLeft(_barcode.Length + 1, '0');
				}

				return _barcode;
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(BarcodeHelper), false, false);

				return string.Empty;
			}
		}

		/// <summary>
		/// Metodo per la generazione del codice I2of5 da inviare alla stampante.
		/// </summary>
		public static string I2of5_ttf(string chaine)
		{
			try
			{
				chaine = I2of5_text(chaine);
				
                if(string.IsNullOrEmpty(chaine)) 
				{
					return string.Empty;
				}			
				
				string barcodeSymbol = "";
				
				// Reads the even-length text two digits at a time, because each output character
				// encodes one pair.
				for(int i=0; i < chaine.Length - 1; i += 2)
				{
					int num = int.Parse(chaine.Substring(i, 2));
					// Pairs 00–93 map to characters 33–126 and pairs 94–99 map to characters
					// 195–200; "12" gives 45 ('-') and "95" gives 196.
					num = num < 94 ? num + 33 : num + 101;
					barcodeSymbol += Convert.ToChar(num);
				}
				
				// The pair characters are placed between character 201 and character 202.
				return Convert.ToChar(201) + barcodeSymbol + Convert.ToChar(202);
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(BarcodeHelper), false, false);

				return string.Empty;
			}
		}

		/// <summary>
		/// Returns the PLU from the first format line that fits the barcode, with the price and
		/// weight of that line in the out parameters. A line fits when, without '.', it is 13
		/// characters long and its digits equal the barcode's at the same places. Its P or W field
		/// and its A field must also parse, and, if it ends in C, the check digit must agree.
		/// Returns null when the barcode is missing or not 13 digits, when formats are missing,
		/// when no line fits, or on an exception.
		/// </summary>
		public static int? DecodePluWeightPriceBarcode(string barcodeStr, string customFormats, out decimal? priceOut, out decimal? weightOut)
		{
			priceOut = null;
			weightOut = null;

			try
			{
				if (StrHelper.IsNOE(customFormats) || 
					StrHelper.IsNOE(barcodeStr) ||
					barcodeStr.Length != 13 ||
					!barcodeStr.All(char.IsDigit))
				{
					return null;
				}
				
				// Lines may be separated by CR, LF or both; blank entries are dropped and each
				// line is trimmed before use.
				foreach (var cf in customFormats.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
				{
					var c = cf.Trim();
					var cfWithoutDecSep = c.Replace(cfDecSepChar.ToString(), "");
					
					if (cfWithoutDecSep.Length != 13)
					{
						continue;
					}
					
					// check numeric char contains in format is equals to barcode
					int i;
					// Only the digits in a format are compared and letters act as placeholders, so
					// "20AAAPPPPPPPC" accepts any barcode starting with 20. A mismatch breaks out
					// of the loop with i below 13, and the line is skipped.
					for (i = 0; i < 13; i++)
					{
						if (char.IsDigit(cfWithoutDecSep[i]) && cfWithoutDecSep[i] != barcodeStr[i])
						{
							break;
						}
					}

					if (i < 13)
					{
						continue;
					}
					
					// --> PRICE, WEIGHT

					var pricePos = c.IndexOf(cfPriceChar);
					var weightPos = c.IndexOf(cfWeightChar);

					// A line that matches but has neither a price nor a weight field is skipped.
					if (pricePos <= -1 && weightPos <= -1)
					{
						continue;
					}
					
					// PRICE

					priceOut = null;
					
					if (pricePos > -1)
					{
						var priceDecLastPos = c.LastIndexOf(cfPriceChar);
						// The field runs from the first P to the last P of the trimmed line,
						// separator included. In "20AAAPPPPP.PPC" it starts at 5 and is 8
						// characters long, with the separator at offset 5.
						var priceLen = 1 + priceDecLastPos - pricePos;
						var priceStr = c.Substring(pricePos, priceLen);
						
						var priceDecSeparatorIndex = priceStr.IndexOf(cfDecSepChar);
						
						// The start index found in the format is used directly in the barcode, and
						// one character fewer is read when a separator is present. Barcode
						// "2012300123455" therefore yields the digits "0012345" at indexes 5–11.
						// If the field does not parse as an int, the loop moves on to the next
						// line.
						if (!int.TryParse(barcodeStr.Substring(pricePos, priceDecSeparatorIndex == -1 ? priceLen : priceLen - 1), out int priceTemp))
						{
							continue;
						}

						if (priceDecSeparatorIndex != -1)
						{
							// The divisor is 10 raised to the number of field characters after the
							// separator: 8 - 1 - 5 = 2, so 12345 / 100 gives a price of 123.45.
							var priceDivaluator = (int)System.Numerics.BigInteger.Pow(10, priceStr.Length - 1 - priceDecSeparatorIndex);
							priceOut = (decimal)priceTemp / priceDivaluator;
						}
						else
						{
							priceOut = priceTemp;
						}
					}
					
					// WEIGHT

					weightOut = null;
					
					// Weight is parsed the same way as price: "24AAAWWWWW.WWC" reads seven digits
					// from index 5 and divides them by 100.
					if (weightPos > -1)
					{
						var weightDecLastPos = c.LastIndexOf(cfWeightChar);
						var weightLen = 1 + weightDecLastPos - weightPos;
						var weightStr = c.Substring(weightPos, weightLen);
						
						var weightDecSeparatorIndex = weightStr.IndexOf(cfDecSepChar);
						
						if (!int.TryParse(barcodeStr.Substring(weightPos, weightDecSeparatorIndex == -1 ? weightLen : weightLen - 1), out int weightTemp))
						{
							continue;
						}

						if (weightDecSeparatorIndex != -1)
						{
							var weightDivaluator = (int)System.Numerics.BigInteger.Pow(10, weightStr.Length - 1 - weightDecSeparatorIndex);
							weightOut = (decimal)weightTemp / weightDivaluator;
						}
						else
						{
							weightOut = weightTemp;
						}
					}

					// CHECK CHECKSUM
					if (cfWithoutDecSep[12] == cfChecksumChar)
					{
						// For "2012300123455" the computed digit is '5', equal to the last
						// character, so the line is kept; a mismatch moves on to the next line.
						var bcChecksum = GetEAN13CheckDigit(barcodeStr);

						if (bcChecksum != barcodeStr[12])
						{
							continue;
						}
					}

					// --> PLU

					var pluPos = cfWithoutDecSep.IndexOf(cfPLUChar);
					
					if (pluPos > -1)
					{
						// The PLU span is located on the line without separators; in the example
						// it covers indexes 2–4 and gives 123. A line with no A, or with a PLU
						// that does not parse, falls through to the next line.
						var pluLen = 1 + cfWithoutDecSep.LastIndexOf(cfPLUChar) - pluPos;
						
						if (int.TryParse(barcodeStr.Substring(pluPos, pluLen), out int plu))
						{
							return plu;
						}
					}
				}
				
				return null;
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(BarcodeHelper), false, false);
				return null;
			}
		}

		/// <summary>
		/// Computes the EAN-13 check digit of the first 12 characters and returns it as a
		/// character, or '\0' when that fails, for example on fewer than 12 characters or on
		/// non-digits.
		/// </summary>
		private static char GetEAN13CheckDigit(string strBarcode)
		{
			try
			{
				// The 12 digits are read as one number and taken from the right. The rightmost
				// digit and every second digit before it are weighted 3, which matches EAN-13
				// weights counted from the left. For 201230012345 the weighted sum is 45, and 10 -
				// 5 gives 5.
				var dataUllong = ulong.Parse(strBarcode.Remove(12));
				// i valori dispari vanno moltiplicati per 3
				var ean13CheckDigit
						= 10 -
						  ((dataUllong % 10 * 3
							+ dataUllong % 100 / 10
							+ dataUllong % 1000 / 100 * 3
							+ dataUllong % 10000 / 1000
							+ dataUllong % 100000 / 10000 * 3
							+ dataUllong % 1000000 / 100000
							+ dataUllong % 10000000 / 1000000 * 3
							+ dataUllong % 100000000 / 10000000
							+ dataUllong % 1000000000 / 100000000 * 3
							+ dataUllong % 10000000000 / 1000000000
							+ dataUllong % 100000000000 / 10000000000 * 3
							+ dataUllong % 1000000000000 / 100000000000) % 10);
				// A sum ending in 0 would give 10, and this turns it into 0 so the result is
				// always a single digit.
				ean13CheckDigit %= 10;
				return ean13CheckDigit.ToString()[0];
			}
			catch
			{
				return '\0';
			}
		}

		
	}
}
