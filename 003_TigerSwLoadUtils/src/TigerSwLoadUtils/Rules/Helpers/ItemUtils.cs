/*
 * Splits comma-separated rule text into parts, either as parsed integers or as raw strings.
 */
using System;
using System.Linq;
using TigerSwLoadUtils.Rules.Helpers;
using System.Xml.Serialization;

namespace TigerSwLoadUtils.Rules.Helpers
{
    internal class ItemUtils
    {
        /// <summary>
        /// Each part goes through Int32.TryParse, which accepts surrounding spaces: "3, 7" gives
        /// {3, 7}, but "3,,7" or "3,x" throws on the bad part.
        /// </summary>
        internal static int[] GetCharacterNumbers(String charNo)
        {
            String[] charNos;
            if (charNo.Contains(","))
                charNos = charNo.Split(',');
            else
                charNos = new String[] { charNo };

            int[] numbers = new int[charNos.Length];
            for (int i = 0; i < charNos.Length; i++)
            {
                int no;
                if (Int32.TryParse(charNos[i], out no))
                    numbers[i] = no;
                else
                    throw new Exception(charNos[i] + " is not valid integer!");
            }
            return numbers;
        }

        /// <summary>
        /// Parts are returned untrimmed, so "a, b" yields "a" and " b".
        /// </summary>
        internal static String[] GetValues(String value)
        {
            String[] values;
            if (value.Contains(","))
                values = value.Split(',');
            else
                values = new String[] { value };

            return values;
        }
    }
}
