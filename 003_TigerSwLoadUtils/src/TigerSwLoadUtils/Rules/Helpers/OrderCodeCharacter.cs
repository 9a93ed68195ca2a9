using System;

namespace TigerSwLoadUtils.Rules.Helpers
{
    /// <summary>
    /// One character group of an order code, as the order code view shows it.
    /// </summary>
    public class OrderCodeCharacter
    {
        /// <summary>
        /// Indexes and Characters are fixed at construction, and only Description can be changed
        /// afterwards.
        /// </summary>
        public OrderCodeCharacter(String indexes, String characters, String description)
        {
            this.Indexes = indexes;
            this.Characters = characters;
            this.Description = description;
        }

        public String Indexes { get; private set; }

        public String Characters { get; private set; }

        public String Description { get; set; }
    }
}
