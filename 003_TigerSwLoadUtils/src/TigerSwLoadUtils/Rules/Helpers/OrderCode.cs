using System;
using System.Collections.Generic;

namespace TigerSwLoadUtils.Rules.Helpers
{
    /// <summary>
    /// An order code described by the rule that accepted it: one character entry per character
    /// group of the rule's allowed characters. It is valid when every group holds an allowed value.
    /// </summary>
    public class OrderCode
    {
        public OrderCode(String orderCode, Rule rule)
        {
            Code = orderCode;
            MaterialCode = rule.ROOT.MaterialCode;
            Valid = true;
            Characters = new List<OrderCodeCharacter>();

            // Allowed items grouped by their character numbers, in the order they first appear.
            List<String> groups = new List<String>();
            Dictionary<String, List<ParsedItem>> itemsByGroup = new Dictionary<String, List<ParsedItem>>();
            foreach (Item item in rule.ROOT.AllowedChars)
            {
                ParsedItem parsedItem = new ParsedItem(item);
                String group = String.Join(",", parsedItem.ParsedValue.Keys);
                if (!itemsByGroup.ContainsKey(group))
                {
                    groups.Add(group);
                    itemsByGroup.Add(group, new List<ParsedItem>());
                }
                itemsByGroup[group].Add(parsedItem);
            }

            foreach (String group in groups)
            {
                // Character numbers are 1-based.
                String characters = String.Empty;
                foreach (int number in ItemUtils.GetCharacterNumbers(group))
                {
                    characters += Code[number - 1];
                }

                ParsedItem allowed = itemsByGroup[group].Find(p => String.Concat(p.ParsedValue.Values) == characters);
                if (allowed == null) Valid = false;

                Characters.Add(new OrderCodeCharacter(group, characters, allowed != null ? allowed.Description : "Not an allowed value."));
            }
        }

        public String Code { get; private set; }

        public String MaterialCode { get; private set; }

        public Boolean Valid { get; private set; }

        public List<OrderCodeCharacter> Characters { get; private set; }
    }
}
