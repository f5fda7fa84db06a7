/*
 * Formats amounts as short numbers with a K, M, B or T suffix, either as one colour-tagged string
 * or as a pair of number and suffix.
 */
using System;
using UnityEngine;

public static class MetricSystem
{
	// colors inserted
	private static string[] affix = new string[]{"", "[ccbbaa] K[-]", "[bbbbcc] M[-]", "[ffcc77] B[-]", "[99bbff] T[-]"};
	
	public static string ConvertCurrencyToMetric(decimal number, int maxDecimals = 3, int minDecimals = 0, int minDigits = 1, int condenseAfter = 10)
	{
		if (number == 0) return "0";
		
		string result = "error";
		 
		int trailingZeros = 0;
		int digit = 0;
		// Counts the integer digits and the run of zeros at the low end, and leaves number below
		// 1; for example 12500 gives digit 5, trailingZeros 2 and 0.125.
		while (number >= 1)
		{
			if (number % 10 == 0 && trailingZeros == digit) trailingZeros++;
			digit++;
			number /= 10;
		}
		// trailing zeros matters
		// 0 = affix 0, 1 = affix 0...
		// 3 = affix 1, 4 = affix 1
		// 6 = affix 2
		// number of digits divided by 3 (rounded down) equals affix
		int place = Math.Min((trailingZeros + maxDecimals) / 3, affix.Length - 1);
		if (digit - (place * 3) < minDigits) place--; // given twelve digits start with 10.0K rather than 0.0T.

		for (; digit - (place*3) > condenseAfter; place++){}


		place = Math.Max(Math.Min(place, affix.Length - 1), 0);
		
		digit -= place * 3;
		// Multiplying back by ten once for each remaining digit leaves the value divided by 1000
		// to the power of place: 12500 reaches place 1 and digit 2, becomes 12.5, and is printed
		// as 12.5 with the K affix.
		for (; digit > 0; digit--) number *= 10;
		number = Math.Round(number, maxDecimals);
		
		
		string format = "#,###.";
		for (int i = 0; i < maxDecimals; i++)
		{
			format += (i < minDecimals ? '0' : '#');
		}
		
		result = number.ToString(format) + affix[place];
		
		return result;
	}

	public static string[] GetSplitConversion(float number){
		string[] result = new string[2];
		float maxDigit = 10.0F;
		// i ends as the integer digit count: 45678 stops at i = 5 and becomes "45.7" and "K"; from
		// 10^15 up no branch runs and both entries stay null.
		for (int i = 1; i < 16; i++)
		{
			if (number >= maxDigit){
				maxDigit *=  10;
				continue;
                     }
               else if (i <= 3){
				result[0] = number.ToString();
				result[1] = string.Empty;
				break;
			}
			else if (i > 12){ // T
				result[0] = (number / Mathf.Pow(10, 12)).ToString("###.#");
				result[1] = "T";
				break;
			}
			else if (i > 9){ // B
				result[0] = (number / Mathf.Pow(10, 9)).ToString("###.#");
				result[1] = "B";
				break;
			}
			else if (i > 6){ // M
				result[0] = (number / Mathf.Pow(10, 6)).ToString("###.#");
				result[1] = "M";
				break;
			}
			else if (i > 3){ // K
				result[0] = (number / Mathf.Pow(10, 3)).ToString("###.#");
				result[1] = "K";
				break;
			}
		}
		return result;

	}
	
}
