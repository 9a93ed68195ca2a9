using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using TigerSwLoadUtils.Variants.Objects;

namespace TigerSwLoadUtils.Variants
{
    /// <summary>
    /// Manages slots.
    /// </summary>
    public static class SlotManager
    {
        /// <summary>
        /// Deserializes slots from xml.
        /// </summary>
        private static void DeserializeFromXML()
        {
            TextReader textReader = null;

            try
            {
                // Read from list of slots stored in the helper assembly.
                Stream xmlFile = Assembly.GetExecutingAssembly().GetManifestResourceStream("TigerSwLoadUtils.Variants.Definitions.SlotList.xml");
                // Same naming rule as the variant list. A wrong name gives a null stream, and the
                // catch below wraps the failure.
                textReader = new StreamReader(xmlFile);

                XmlSerializer deserializer = new XmlSerializer(typeof(List<Slot>));
                List<Slot> slotList = (List<Slot>)deserializer.Deserialize(textReader);

                // Store the slots in a List type for easy search later.
                m_slots = new List<Slot>();

                foreach (Slot slot in slotList)
                {
                    // Kept in file order, duplicates included. The lookups below return the first
                    // match, so order in the file decides ties.
                    m_slots.Add(slot);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to deserialize slots from XML.", ex);
            }
            finally
            {
                if (textReader != null) textReader.Close();
            }
        }

        /// <summary>
        /// Returns a specific slot from slot index and connection.
        /// </summary>
        /// <param name="index">The slot index.</param>
        /// <param name="connection">The conncetion.</param>
        /// <returns>The slot or null if not found.</returns>
        public static Slot GetSlot(string index, string connection)
        {
            foreach (Slot s in Slots)
            {
                // A null or empty index matches on connection alone, giving the first slot in the
                // list with that connection.
                if (!string.IsNullOrEmpty(index))
                {
                    // String == is ordinal and case-sensitive. A null connection only matches
                    // slots whose connection is also null.
                    if (s.Index == index && s.Connection == connection)
                        return s;
                }
                else
                {
                    if (s.Connection == connection)
                        return s;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a specific slot from slots and connection.
        /// </summary>
        /// <param name="slots">The slots.</param>
        /// <param name="connection">The conncetion.</param>
        /// <returns>The slot or null if not found.</returns>
        public static Slot GetSlotBySlots(string slots, string connection)
        {
            foreach (Slot s in Slots)
            {
                // Exact, case-sensitive match on both the slot text and the connection.
                if (s.Slots == slots && s.Connection == connection)
                    return s;
            }

            return null;
        }

        /// <summary>
        /// Slots.
        /// </summary>
        public static List<Slot> Slots
        {
            get
            {
                // Loaded on first read. Setting null makes the next read load again.
                if (m_slots == null) DeserializeFromXML();
                return m_slots;
            }

            set
            {
                m_slots = value;
            }
        }

        #region Fields

        private static List<Slot> m_slots;

        #endregion
    }
}
