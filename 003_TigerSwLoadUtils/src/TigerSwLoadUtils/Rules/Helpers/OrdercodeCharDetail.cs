using System;

namespace TigerSwLoadUtils.Rules.Helpers
{
    /// <summary>
    /// Helper class for material rule definitions.
    /// </summary>
    public class OrdercodeCharDetail
    {
        /// <summary>
        /// Index and Character are fixed at construction, and only Description can be changed
        /// afterwards.
        /// </summary>
        public OrdercodeCharDetail(String index, String character, String description)
        {
            this.Index = index;
            this.Character = character;
            this.Description = description;
        }

        public String Index { get; private set; }

        public String Character { get; private set; }

        public String Description { get; set; }
    }
}
