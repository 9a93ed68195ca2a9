using System;

namespace TigerSwLoadUtils.Rules.Helpers
{
    /// <summary>
    /// The character numbers and comma-separated values of an item, and one pair set per value.
    /// </summary>
    internal class ItemWrapper
    {
        public ItemWrapper(Item item)
        {
            CharNumbers = ItemUtils.GetCharacterNumbers(item.CharNo);
            Values = ItemUtils.GetValues(item.Value);
            Pairs = new CharNumberValuePairs[Values.Length];
            for (int i = 0; i < Values.Length; i++)
            {
                Pairs[i] = new CharNumberValuePairs(CharNumbers, Values[i]);
            }
        }

        public int[] CharNumbers { get; private set; }

        public String[] Values { get; private set; }

        public CharNumberValuePairs[] Pairs { get; private set; }
    }
}
