/*
 * Turns money amounts into readable text: the leading digit groups are shown with a dot after the
 * first group, followed by an English large-number name such as million or quattuordecillion. The
 * float overload works from fixed-point text and a fixed list of names. The double overload reads
 * invariant-culture text, including E notation, and builds names above nonillion from a units
 * prefix plus a tens name. The two short variants call the double overload and cut its result down
 * to a number and a short name. A separate method steps a shared counter through an input sequence
 * that opens the cheat menu.
 */
using UnityEngine;
public partial class Helper2 : TalroDorHelper
{
    public string formMoney(float money)
    {
        string output = string.Empty;
        bool negative = money < 0;
        // The "F" format gives two decimals, so the number of integer digits is the length minus
        // three: the separator plus two decimals.
        string moneyString = Mathf.Abs(money).ToString("F");

        int stepLowerZeros = moneyString.Length - 3; // count number from right to use when calculating too
        // This copy stays unchanged for choosing the name suffix, because stepLowerZeros is reused
        // below for the trimmed length.
        int stepLowerZerosInt = moneyString.Length - 3;

        // Below four integer digits the value is returned with its decimals, so 999.50 stays
        // "999.50".
        if (stepLowerZeros < 4)
        {
            return negative ? "-" + moneyString : moneyString;
        }

        // The remainder of the digit count by three gives the width of the leading group, and
        // three more digits are kept after it. For example, 1234567.89 has 7 digits and 7 % 3 ==
        // 1, so "1234" is kept.
        if (stepLowerZeros % 3 == 1)
        {
            moneyString = moneyString.Substring(0, 4);
        }

        if (stepLowerZeros % 3 == 2)
        {
            moneyString = moneyString.Substring(0, 5);
        }

        if (stepLowerZeros % 3 == 0)
        {
            moneyString = moneyString.Substring(0, 6);
        }

        stepLowerZeros = moneyString.Length; // count newly from left

        // Inserts the dot after the leading group, so "1234" becomes "1.234".
        if (stepLowerZeros == 4)
        {
            moneyString = moneyString.Substring(0, 1) + "." + moneyString.Substring(1, 3);
        }

        if (stepLowerZeros == 5)
        {
            moneyString = moneyString.Substring(0, 2) + "." + moneyString.Substring(2, 3);
        }

        if (stepLowerZeros == 6)
        {
            moneyString = moneyString.Substring(0, 3) + "." + moneyString.Substring(3, 3);
        }

        // Each later check overwrites the earlier one, so the smallest threshold the digit count
        // meets picks the name. With 7 digits the chain ends at million, giving "1.234 million".
        // Four to six digits get no name, so 12345.00 gives "12.345".
        if (stepLowerZerosInt <= 39)
        {
            output = string.Empty + moneyString + " undecillion";
        }

        if (stepLowerZerosInt <= 36) // E36
        {
            output = string.Empty + moneyString + " decillion";
        }

        if (stepLowerZerosInt <= 33) // E33
        {
            output = string.Empty + moneyString + " nonillion";
        }

        if (stepLowerZerosInt <= 30) // E30
        {
            output = string.Empty + moneyString + " octillion";
        }

        if (stepLowerZerosInt <= 27) // E27
        {
            output = string.Empty + moneyString + " septillion";
        }

        if (stepLowerZerosInt <= 24) // E24
        {
            output = string.Empty + moneyString + " sextillion";
        }

        if (stepLowerZerosInt <= 21) // E21
        {
            output = string.Empty + moneyString + " quintillion";
        }

        if (stepLowerZerosInt <= 18) // E18
        {
            output = string.Empty + moneyString + " quadrillion";
        }

        if (stepLowerZerosInt <= 15) // E15
        {
            output = string.Empty + moneyString + " trillion";
        }

        if (stepLowerZerosInt <= 12) // E12
        {
            output = string.Empty + moneyString + " billion";
        }

        if (stepLowerZerosInt <= 9) // E09
        {
            output = string.Empty + moneyString + " million";
        }

        if (stepLowerZerosInt <= 6)
        {
            output = string.Empty + moneyString;
        }

        // The digits came from the absolute value, so the sign is added back here.
        return negative ? "-" + output : output;
    }

    // here string as section for the huge numbers
    public string formMoney(double money)
    {
        bool negative = false;
        
        string totalMoney = string.Empty;
        // Invariant culture keeps the decimal point a dot, so the splits below work; the sign is
        // stripped here and restored at the end.
        string moneyString = money.ToString(System.Globalization.CultureInfo.InvariantCulture);
        if (moneyString.StartsWith("-"))
        {
            moneyString = moneyString.Substring(1);
            negative = true;
        }

        string minStr = string.Empty;
        string maxStr = string.Empty;

        // sub number, which exponent to display
        if (!moneyString.Contains("E"))
        {
            // Without E notation only the integer digits are kept, so the string length equals the
            // digit count.
            if (moneyString.Contains("."))
            {
                moneyString = moneyString.Split('.')[0];
            }
        }

        int moneyStringLength = moneyString.Length;
        int stepLowerZeros = moneyString.Length; // count number from right to use when calculating too

        // for small numbers
        if (moneyStringLength <= 3)
        {
            // Up to three digits, the value itself is rounded to two decimals, so its sign is
            // kept.
            return System.Math.Round( money, 2 ).ToString();
        }

        // for < 1mio
        if (moneyStringLength <= 6 && !moneyString.Contains("E"))
        {
            // Four to six digits use grouped formatting in the current culture, with no decimals.
            return money.ToString("N0"); 
        }

        if (moneyString.Contains("E"))
        {
            // for E notation
            if (moneyString.Contains("+"))
            {
                // The digit count is the exponent plus one, so "1E+16" gives 17.
                stepLowerZeros = int.Parse(moneyString.Split('+')[1]) + 1; // take out number from E
            }
            else if (moneyString.Contains("-"))
            {
                // A negative exponent means a value below one, so it is treated like a small
                // number.
                return System.Math.Round( money, 2 ).ToString();
            }

            moneyStringLength = stepLowerZeros; // here as has no . from double conversion!
            // The mantissa digits are joined without the dot and padded to at least six, so the
            // Substring calls below stay in range; "1E+16" becomes "100000".
            moneyString = moneyString.Split('E')[0].Replace(".", string.Empty);

            while (moneyString.Length < 6)
            {
                moneyString = moneyString + "0"; // add 0 for double E notation
            }
        }


        // This is the same grouping as in the float overload. With 17 digits, 17 % 3 == 2 keeps
        // "10000", which becomes "10.000".
        if (stepLowerZeros % 3 == 1)
        {
            moneyString = moneyString.Substring(0, 4);
        }

        if (stepLowerZeros % 3 == 2)
        {
            moneyString = moneyString.Substring(0, 5);
        }

        if (stepLowerZeros % 3 == 0)
        {
            moneyString = moneyString.Substring(0, 6);
        }

        stepLowerZeros = moneyString.Length; // count newly from left

        if (stepLowerZeros == 4)
        {
            moneyString = moneyString.Substring(0, 1) + "." + moneyString.Substring(1, 3);
        }

        if (stepLowerZeros == 5)
        {
            moneyString = moneyString.Substring(0, 2) + "." + moneyString.Substring(2, 3);
        }

        if (stepLowerZeros == 6)
        {
            moneyString = moneyString.Substring(0, 3) + "." + moneyString.Substring(3, 3);
        }

        // Counts the three-digit groups beyond the first two, so 7 to 9 digits give 1 and 34 to 36
        // digits give 10. Below 10 the name comes from the length chain; from 10 on it is built
        // from a prefix and a tens name.
        int tableValInt = (int)System.Math.Floor((moneyStringLength - 1.0 - 3.0) / 3.0);
		if (tableValInt < 10) // E99
        {
            if (moneyStringLength <= 6)
            {
                maxStr = string.Empty;
            }
            else if (moneyStringLength <= 9)
            {
                maxStr = "million";
            }
            else if (moneyStringLength <= 12)
            {
                maxStr = "billion";
            }
            else if (moneyStringLength <= 15)
            {
                maxStr = "trillion";
            }
            else if (moneyStringLength <= 18)
            {
                maxStr = "quadrillion";
            }
            else if (moneyStringLength <= 21)
            {
                maxStr = "quintillion";
            }
            else if (moneyStringLength <= 24)
            {
                maxStr = "sextillion";
            }
            else if (moneyStringLength <= 27)
            {
                maxStr = "septillion";
            }
            else if (moneyStringLength <= 30)
            {
                maxStr = "octillion";
            }
            else if (moneyStringLength <= 33)
            {
                maxStr = "nonillion";
            }
        }
        else
        {
            // The units digit picks the prefix and the rest picks the tens name. For example, 37
            // digits give 11, which becomes "un" + "decillion". A remainder of 0 leaves no prefix.
            int tableValRemainder = tableValInt % 10;
            int tableValReminderNeg = tableValInt - tableValRemainder;

            if (tableValRemainder == 1)
            {
                minStr = "un";
            }
            else if (tableValRemainder == 2)
            {
                minStr = "duo";
            }
            else if (tableValRemainder == 3)
            {
                minStr = "tre";
            }
            else if (tableValRemainder == 4)
            {
                minStr = "quattuor";
            }
            else if (tableValRemainder == 5)
            {
                minStr = "quin";
            }
            else if (tableValRemainder == 6)
            {
                minStr = "sex";
            }
            else if (tableValRemainder == 7)
            {
                minStr = "septen";
            }
            else if (tableValRemainder == 8)
            {
                minStr = "octo";
            }
            else if (tableValRemainder == 9)
            {
                minStr = "novem";
            }

            // The tens name goes up to centillion at 100, which 304 or more digits reach.
            if (tableValReminderNeg == 10)
            {
                maxStr = "decillion";
            }
            else if (tableValReminderNeg == 20)
            {
                maxStr = "vigintillion";
            }
            else if (tableValReminderNeg == 30)
            {
                maxStr = "trigintillion";
            }
            else if (tableValReminderNeg == 40)
            {
                maxStr = "quadragintillion";
            }
            else if (tableValReminderNeg == 50)
            {
                maxStr = "quinquagintillion";
            }
            else if (tableValReminderNeg == 60)
            {
                maxStr = "sexagintillion";
            }
            else if (tableValReminderNeg == 70)
            {
                maxStr = "septuagintillion";
            }
            else if (tableValReminderNeg == 80)
            {
                maxStr = "octogintillion";
            }
            else if (tableValReminderNeg == 90)
            {
                maxStr = "nonagintillion";
            }
            else if (tableValReminderNeg == 100)
            {
                maxStr = "centillion";
            }
        }

        // The space is added only when a name exists; otherwise the number stands alone.
        if (minStr != string.Empty || maxStr != string.Empty)
        {
            totalMoney = moneyString + " " + minStr + maxStr;
        }
        else {
            totalMoney = moneyString;
        }

        if (negative)
        {
            totalMoney = "-" + totalMoney;
        }
        return totalMoney;
    }

	// 1.234k
	public string formMoneyShort(double money) {
		// Only results with at least three characters after the first dot are shortened, which
		// leaves two-decimal results such as 123.45 unchanged.
		string name = formMoney(money);

        // not for < 1000
        if (name.Length > 4 && name.Contains(".") && name.Split('.')[1].Length >= 3)
        {
            string[] tokens = name.Split('.');

            // A dotted result of at most seven characters carries no name, so 12.345 becomes 12k.
            if (name.Length <= 7)
            {
                name = name = tokens[0] + "k";
            }

            // With a name, the first three letters of the name follow the leading group, so "1.234
            // million" becomes "1mil".
            if (tokens[1].Contains(" ")) {
                name = tokens[0] + tokens[1].Split(' ')[1].Substring(0, 3);
            }
        }

        return name;
	}

    // 1.2345k
    public string formMoneyShortComma(double money)
    {
        string name = formMoney(money);

        // not for < 1000
        if (name.Length > 4 && name.Contains(".") && name.Split('.')[1].Length >= 3)
        {
            string[] tokens = name.Split('.');

            if (name.Length <= 7)
            {
                // One digit after the dot is kept, so 12.345 becomes 12.3k.
                name = name = tokens[0] + "." + tokens[1][0] + "k";
            }

            if (tokens[1].Contains(" "))
            {
                // One decimal digit and the first letter of the name are kept, so "1.234 million"
                // becomes "1.2m".
                name = tokens[0] + "." + tokens[1][0] + tokens[1].Split(' ')[1].Substring(0, 1);
            }
        }
        else
        {
            // Any other result is parsed back and cut to its integer part; with a dot as decimal
            // separator, 123.45 becomes 123.
            name = ((int)double.Parse(name)).ToString();
        }

        return name;
    }


    /// <summary>
    /// Opens the cheat menu after the inputs 2, 2, 1, 2, 1 in a row, with the counter recording how
    /// many have matched so far.
    /// </summary>
    public void openCheatMenu ( int number ) {
        // While cheats are deactivated, input is ignored and the counter is left as it is.
        if (deactivateCheats)
        {
            return;
        }

        // Any input that doesn't match the next expected one resets the counter to 0, even a 2
        // that could start a new sequence.
        if ( openCheatMenu_counter == 0 && number == 2 ) {
			openCheatMenu_counter ++;
		}
		else if ( openCheatMenu_counter == 1 && number == 2 ) {
			openCheatMenu_counter ++;
		}
		else if ( openCheatMenu_counter == 2 && number == 1) {
			openCheatMenu_counter ++;
		}
		else if ( openCheatMenu_counter == 3 && number == 2) {
			openCheatMenu_counter ++;	
		}
		else if ( openCheatMenu_counter == 4 && number == 1) {
			// Resetting on completion means the full sequence must be entered again to reopen the
			// menu.
			openCheatMenu_counter = 0;
			cheatMenuObject.SetActive (true);
		}else
			openCheatMenu_counter = 0;
	}
}
