/*
 * Parses a delimited barcode string into a serial number, tested and untested module lists,
 * software package BOM codes and extra tests, and keeps the raw text for XML serialization. The
 * string holds a serial number, then '|'-separated tested modules, then '<...>' groups read in a
 * fixed order: untested modules, then software package BOMs, then extra tests for the third and
 * any later group. A character-by-character state machine in ParseData does the work, creating
 * each list only at its first token. Computed properties marked XmlIgnore build display text and
 * split SoftwarePackages into the first package with no language ID and the language packages.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TigerSwLoadUtils.Objects.Barcode
{
    [Serializable]
    public class Right2DData
    {
        public string ProductSeries { get; set; }
        public string RawData { get; set; }
        public string SerialNumber { get; set; }
        /// <summary>
        /// Derived from SerialNumber, so it is left out of the XML.
        /// </summary>
        [XmlIgnore]
        public string SerialNumberNodeText
        {
            get
            {
                // With no serial number only the label is returned; with "SN1" the result is
                // "Serial number: SN1".
                string serialNumberNodeText = "Serial number: ";

                if (!string.IsNullOrEmpty(SerialNumber))
                    serialNumberNodeText += SerialNumber;

                return serialNumberNodeText;
            }
        }
        public List<Module> Modules { get; set; }
        public List<string> SoftwarePackageBOMs { get; set; }
        /// <summary>
        /// Not serialized, so after XML deserialization this holds the empty list created by the
        /// parameterless constructor.
        /// </summary>
        [XmlIgnore]
        public List<Software> SoftwarePackages { get; set; }
        public List<Module> ExtraTests { get; set; }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; this one leaves every parsed
        /// field null.
        /// </summary>
        public Right2DData()
        {
            SoftwarePackages = new List<Software>();
        }

        /// <summary>
        /// Parses at once, so a malformed string makes construction throw the wrapped exception
        /// from ParseData. ProductSeries must be set before parsing because each Module created
        /// during parsing receives it.
        /// </summary>
        public Right2DData(string productSeries, string data)
        {
            SoftwarePackages = new List<Software>();

            ProductSeries = productSeries;
            RawData = data;
            ParseData(data);
        }

        private void ParseData(string data)
        {
            try
            {
                // True only until the first flush, which stores the leading token as the serial
                // number.
                bool isSerialNumber = true;

                // The started flags choose which list a flushed token goes to, checked in the
                // order of the branches below. The finished flags never reset, so each '<' opens
                // the group after the last one closed.
                bool startedReadingModule = false;
                bool startedReadingUntestedModule = false;
                bool finishedReadingUntestedModules = false;
                bool startedReadingSwPackage = false;
                bool finishedReadingSwPackages = false;
                bool startedReadingExtraTest = false;

                // Marks the token collected in tempData as complete, so it is flushed after the
                // current character.
                bool readWholeString = false;

                bool groupClosed = false;

                string tempData = string.Empty;

                for (int i = 0; i < data.Length; i++)
                {
                    char currentChar = data[i];

                    //Check if we are reading one of the modules.
                    switch (currentChar)
                    {
                        // '|' separates tokens and is not kept itself.
                        case '|':
                            readWholeString = true;
                            break;
                        // Which group '<' opens depends only on the finished flags.
                        case '<':
                            if (!finishedReadingUntestedModules)
                            {
                                //Untested modules list has not been read yet, meaning we are reading tested modules right now.
                                startedReadingModule = false;

                                //Start reading untested modules now.
                                startedReadingUntestedModule = true;
                            }
                            else if (!finishedReadingSwPackages)
                            {
                                //Untested modules list has been read and we are reading Software package BOM list.
                                startedReadingUntestedModule = false;

                                //Start reading software packages now.
                                startedReadingSwPackage = true;
                            }
                            else
                            {
                                //Software packages have been read. We are reading extra test list.
                                startedReadingSwPackage = false;

                                startedReadingExtraTest = true;
                            }

                            break;
                        // Only the first two groups record a finished flag here; the extra-test
                        // group sets none, so a later '<' opens another extra-test group.
                        case '>':
                            if (startedReadingUntestedModule)
                            {
                                finishedReadingUntestedModules = true;
                            }
                            else if (startedReadingSwPackage)
                            {
                                finishedReadingSwPackages = true;
                            }

                            // Tells the flush below that a group has just closed, so the
                            // group's state is left once its last token is stored.
                            groupClosed = true;
                            readWholeString = true;

                            break;
                        // '=' has no role of its own: it falls through to default and stays in the
                        // token like any other character.
                        case '=':
                        default:
                            tempData += currentChar;
                            break;
                    }

                    // Looking ahead flushes the token just before a '<' into the current list
                    // before the '<' switches groups. E.g. "SN|B<C>" stores "SN" as the serial
                    // number, "B" as a tested module and "C" as an untested one.
                    if ((i + 1) < data.Length)
                    {
                        switch (data[i + 1]) //lookahead to see if we should write this char to string.
                        {
                            case '<':
                                readWholeString = true;
                                break;
                        }
                    }

                    // A token is stored only when a '|', a '>' or a following '<' ends it, so text
                    // after the last delimiter stays unstored, and empty tokens such as the one
                    // between "||" are skipped.
                    if (readWholeString)
                    {
                        // The first flushed token is taken as the serial number; when it is empty,
                        // SerialNumber keeps its previous value, and tested-module reading starts
                        // either way.
                        if (isSerialNumber)
                        {
                            if (!string.IsNullOrEmpty(tempData))
                                SerialNumber = tempData;

                            tempData = string.Empty;

                            isSerialNumber = false;
                            readWholeString = false;
                            startedReadingModule = true;
                        }
                        else if (startedReadingModule)
                        {
                            // Lists are created lazily, so a string without a given group leaves
                            // that list null rather than empty.
                            if (Modules == null)
                                Modules = new List<Module>();

                            if (!string.IsNullOrEmpty(tempData))
                                Modules.Add(new Module(ProductSeries, ModuleType.Tested, tempData));
                            tempData = string.Empty;
                            readWholeString = false;
                        }
                        else if (startedReadingUntestedModule)
                        {
                            if (Modules == null)
                                Modules = new List<Module>();

                            if (!string.IsNullOrEmpty(tempData))
                                Modules.Add(new Module(ProductSeries,ModuleType.Untested, tempData));

                            // Only a flush triggered by '>' leaves the group; a '|' flush keeps
                            // reading the same group. The BOM and extra-test branches below follow
                            // the same rule.
                            if (groupClosed)
                            {
                                startedReadingUntestedModule = false;
                                groupClosed = false;
                            }

                            tempData = string.Empty;
                            readWholeString = false;
                        }
                        else if (startedReadingSwPackage)
                        {
                            if (SoftwarePackageBOMs == null)
                                SoftwarePackageBOMs= new List<string>();

                            if (!string.IsNullOrEmpty(tempData))
                                SoftwarePackageBOMs.Add(tempData);

                            if(groupClosed)
                            {
                                startedReadingSwPackage = false;
                                groupClosed = false;
                            }

                            tempData = string.Empty;
                            readWholeString = false;
                        }
                        else if (startedReadingExtraTest)
                        {
                            if (ExtraTests == null)
                                ExtraTests = new List<Module>();

                            if (!string.IsNullOrEmpty(tempData))
                                ExtraTests.Add(new Module(ProductSeries,ModuleType.Extra, tempData));

                            if (groupClosed)
                            {
                                startedReadingExtraTest = false;
                                groupClosed = false;
                            }

                            tempData = string.Empty;
                            readWholeString = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, e.g. from a null data string, is rethrown with the original
                // exception as InnerException.
                throw new Exception("Failed to parse right 2D data.", ex);
            }
        }

        //Get IED Software Package BOM.
        [XmlIgnore]
        public string IEDSoftwarePackageBOM
        {
            get
            {
                // Returns the BOM of the first package with an empty language ID, or "N/A" when
                // there is no such package.
                foreach (Software packageItem in SoftwarePackages)
                {
                    if (string.IsNullOrEmpty(packageItem.LanguageID))
                    {
                        return packageItem.BOM;
                    }
                }

                return "N/A";
            }
        }

        //Get Language Packages.
        [XmlIgnore]
        public List<LanguagePackage> LanguagePackages
        {
            get
            {
                // Built fresh on each read from the packages that do have a language ID, in list
                // order, so it selects the packages IEDSoftwarePackageBOM skips.
                List<LanguagePackage> langPackages = new List<LanguagePackage>();

                foreach (Software packageItem in SoftwarePackages)
                {
                    if (!string.IsNullOrEmpty(packageItem.LanguageID))
                    {
                        langPackages.Add(new LanguagePackage(packageItem.Description, packageItem.LanguageID));
                    }
                }

                return langPackages;
            }
        }
    }

    /// <summary>
    /// Name and ID pair built by LanguagePackages; both are set only through the constructor.
    /// </summary>
    public class LanguagePackage
    {
        public string Name { get; private set; }
        public string ID { get; private set; }

        public LanguagePackage(string name, string id)
        {
            Name = name;
            ID = id;
        }
    }
}
