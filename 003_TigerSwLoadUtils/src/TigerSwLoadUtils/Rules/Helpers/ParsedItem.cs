using System;
using System.Collections.Generic;
using System.Linq;

namespace TigerSwLoadUtils.Rules.Helpers
{
    /// <summary>
    /// Parses the char numbers and values of an item.
    /// </summary>
    public class ParsedItem
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="item">The item to parse.</param>
        public ParsedItem(Item item)
        {
            this.Item = item;
            ParseCharNumbersAndValues();
        }

        #endregion

        #region Methods - Private

        /// <summary>
        /// Parses the char numbers and values of an item.
        /// </summary>
        private void ParseCharNumbersAndValues()
        {
            // Each position maps to its part of Value. Dictionary.Add throws on a repeated
            // position.
            _parsedValue = new Dictionary<int, string>();

            // A null CharNo throws here.
            if (this.Item.CharNo.Contains(","))
            {
                // Split char numbers.
                string[] seperatedCharNos = this.Item.CharNo.Split(new char[] { ',' });
                char[] chars = this.Item.Value.ToCharArray();

                // Match them up togheter.
                for (int i = 0; i < seperatedCharNos.Length; i++)
                {
                    string charNo = seperatedCharNos[i];

                    int charNoParsed;
                    // TryParse accepts surrounding spaces, so "3, 4" still parses.
                    if (!Int32.TryParse(charNo, out charNoParsed)) throw new Exception(charNo + " is not a valid integer!");

                    _parsedValue.Add(charNoParsed, this.Item.Value[i].ToString());
                }
            }
            else
            {
                int charNoParsed;
                if (!Int32.TryParse(this.Item.CharNo, out charNoParsed)) throw new Exception(this.Item.CharNo + " is not a valid integer!");

                // A single position takes the whole Value: CharNo "5" with Value "XY" gives
                // {5:"XY"}.
                _parsedValue.Add(charNoParsed, this.Item.Value);
            }
        }

        #endregion

        #region Methods - Public

        /// <summary>
        /// The description of the parsed item.
        /// </summary>
        /// <returns>The description.</returns>
        public override string ToString()
        {
            return Value + " (" + Description + ")";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the item.
        /// </summary>
        public Item Item { get; private set; }

        /// <summary>
        /// Gets value.
        /// </summary>
        public string Value
        {
            get { return this.Item.Value; }
        }

        /// <summary>
        /// Gets the parsed value.
        /// </summary>
        public Dictionary<int, string> ParsedValue
        {
            get { return _parsedValue; }
        }

        /// <summary>
        /// Gets description.
        /// </summary>
        public string Description
        {
            get
            {
                // Null or empty descriptions get fixed text, so ToString always has something in
                // the parentheses.
                if (!string.IsNullOrEmpty(this.Item.Desc)) return this.Item.Desc;
                else return "Description not available.";
            }
        }

        #endregion

        #region Fields

        private Dictionary<int, string> _parsedValue;

        #endregion
    }
}
