using System;
using System.Collections.Generic;

namespace TigerSwLoadUtils.Rules.Helpers
{
    /// <summary>
    /// Maps each character number of an item to its part of one value. A single character number
    /// takes the whole value; several take one character each, in order.
    /// </summary>
    internal class CharNumberValuePairs
    {
        public CharNumberValuePairs(int[] charNumbers, String value)
        {
            Pairs = new Dictionary<int, String>();
            if (charNumbers.Length == 1)
            {
                Pairs.Add(charNumbers[0], value);
            }
            else
            {
                for (int i = 0; i < charNumbers.Length; i++)
                {
                    Pairs.Add(charNumbers[i], value[i].ToString());
                }
            }
        }

        public Dictionary<int, String> Pairs { get; private set; }
    }
}
