/*
 * Keeps a most-recently-used list of file paths, newest first and capped at five entries, loaded
 * from and exported to a StringCollection. AddMRU moves an existing path to the front or inserts a
 * new one, dropping the oldest entry when the list is full. Each method rewraps failures in a
 * plain Exception whose message prefixes the inner message, so nested failures chain their step
 * names, e.g. "Failed to add MRU. Failed to remove MRU item. ...".
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace TigerSwLoadUtils.MRU
{
    public class MRUManager
    {
        //Variables.
        private const int m_maxMRUs = 5;
        /// <summary>
        /// Index 0 is the most recent path. MRUIsAsList returns this same instance, so callers who
        /// change it change the manager's state directly.
        /// </summary>
        private List<MRUItem> m_MRUItems = new List<MRUItem>();

        //Properties.
        public List<MRUItem> MRUIsAsList
        {
            get
            {
                return m_MRUItems;
            }
        }
        /// <summary>
        /// Built fresh on each read, so edits to the returned collection do not reach the manager.
        /// </summary>
        public StringCollection MRUIsAsStringCollection
        {
            get
            {
                return GetMRUIsAsStringCollection();
            }
        }

        //Constructor.
        /// <summary>
        /// Constructor for MRUManager.
        /// </summary>
        /// <param name="collection">MRU list string collection</param>
        public MRUManager(StringCollection collection)
        {
            try
            {
                // A null collection leaves the list empty; otherwise entries load in collection
                // order, so the first entry counts as the most recent.
                if (collection != null)
                    InitializeMRUs(collection);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to create MRU manager. " + ex.Message);
            }
        }

        //Private methods.
        private void InitializeMRUs(StringCollection collection)
        {
            foreach (string collectionItem in collection)
                m_MRUItems.Add(new MRUItem(collectionItem));
        }
        private bool MRUAlreadyExists(string filePath)
        {
            try
            {
                foreach (MRUItem mruItem in m_MRUItems)
                {
                    // The == operator compares strings ordinally and case-sensitively, so paths
                    // that differ only in case count as distinct entries.
                    if (mruItem.FilePath == filePath)
                        return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to check if MRU already exists. " + ex.Message);
            }
        }
        private void RemoveMRUI(string filePath)
        {
            try
            {
                foreach (MRUItem mruItem in m_MRUItems)
                {
                    if (mruItem.FilePath == filePath)
                    {
                        // Returning right after Remove ends the foreach before it would go on over
                        // a modified list, which throws.
                        m_MRUItems.Remove(mruItem);
                        return;
                    }
                }

                // Reached only when no item matches; AddMRU calls this method only after
                // MRUAlreadyExists has returned true.
                throw new Exception("MRU item for file path " + filePath + " not found.");
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to remove MRU item. " + ex.Message);
            }
        }
        private StringCollection GetMRUIsAsStringCollection()
        {
            StringCollection stringCollection = new StringCollection();

            foreach (MRUItem mruItem in m_MRUItems)
                stringCollection.Add(mruItem.FilePath);

            return stringCollection;
        }

        //Public methods.
        /// <summary>
        /// Add MRU to MRU list. Update if duplicate exists. 
        /// </summary>
        /// <param name="filePath">MRU file path.</param>
        public void AddMRU(string filePath)
        {
            try
            {
                // Null or empty paths are rejected before the list is touched.
                if (string.IsNullOrEmpty(filePath))
                    throw new Exception("File path can not be null or empty.");

                // Removing an existing path first makes re-adding it move it to the front instead
                // of duplicating it; this also frees a slot, so a full list loses nothing else.
                if (MRUAlreadyExists(filePath))
                {
                    RemoveMRUI(filePath);
                }

                // When the list is full, the last (oldest) item is dropped before the insert. E.g.
                // with five items and a new path, the item at index 4 goes and the new path lands
                // at index 0.
                if (m_MRUItems.Count == m_maxMRUs)
                {
                    m_MRUItems.RemoveAt(m_MRUItems.Count - 1);
                }

                m_MRUItems.Insert(0, new MRUItem(filePath));
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to add MRU. " + ex.Message);
            }
        }
    }
}
