/*
 * Describes a software package folder. The folder name is taken as its BOM, which is looked up in
 * VariantManager.Variants to build a description and a language ID, and the folder's script.txt is
 * parsed for a load priority. Instances are ordered by that priority through CompareTo.
 */
using System;
using System.IO;
using System.Text;

using TigerSwLoadUtils.Variants;
using TigerSwLoadUtils.Variants.Objects;

namespace TigerSwLoadUtils.Objects
{
    [Serializable]
    public class Software : IComparable<Software>
    {
        public Software() { }

        public Software(String path)
        {
            this.Path = path;
            Init();
        }

        /// <summary>
        /// BOM must be resolved first because both lookups below use it as their key. If script.txt
        /// is missing, the path constructor throws instead of returning an object.
        /// </summary>
        private void Init()
        {
            // Resolve BOM from path
            DirectoryInfo parentDir = new DirectoryInfo(this.Path);
            // DirectoryInfo.Name is the last path segment, so a path ending in \ABC gives the BOM
            // "ABC".
            this.BOM = parentDir.Name;

            // Resolve description
            this.Description = GetSoftwareDescription();

            // Resolve language ID
            this.LanguageID = GetLanguageID();

            // Resolve priority
            String LOADFILE = "script.txt";
            String loadFile = System.IO.Path.Combine(this.Path, LOADFILE);
            if (!File.Exists(loadFile)) throw new System.Exception(LOADFILE + " not found from " + this.Path);

            TigerLoaderCoreUtils.ScriptParser scriptParser = new TigerLoaderCoreUtils.ScriptParser();
            scriptParser.ParseScriptFile(loadFile);

            this.Priority = scriptParser.Priority;
        }

        /// <summary>
        /// Joins the variant's non-empty fields, with the series and version separated by a space
        /// and the rest by backslashes. For example, series S, version 2, area A and product P give
        /// "S 2\A\P". An unknown BOM, or a variant whose fields are all empty, gives an empty
        /// string.
        /// </summary>
        private String GetSoftwareDescription()
        {
            StringBuilder description = new StringBuilder();
            if (VariantManager.Variants.Contains(this.BOM))
            {
                Variant variant = VariantManager.Variants[this.BOM] as Variant;

                if (!String.IsNullOrEmpty(variant.ProductSeries))
                    description.Append(variant.ProductSeries);

                if (!String.IsNullOrEmpty(variant.ProductSeriesVersion))
                    description.Append(" " + variant.ProductSeriesVersion);

                if (!String.IsNullOrEmpty(variant.MarketingArea))
                    description.Append(@"\" + variant.MarketingArea);

                if (!String.IsNullOrEmpty(variant.ProductName))
                    description.Append(@"\" + variant.ProductName);

                if (!String.IsNullOrEmpty(variant.SoftwareVersion))
                    description.Append(@"\" + variant.SoftwareVersion);

                if (!String.IsNullOrEmpty(variant.Configuration))
                    description.Append(@"\" + variant.Configuration);
            }

            return description.ToString();
        }

        private String GetLanguageID()
        {
            StringBuilder languageID = new StringBuilder();
            if (VariantManager.Variants.Contains(this.BOM))
            {
                Variant variant = VariantManager.Variants[this.BOM] as Variant;

                if (!String.IsNullOrEmpty(variant.LanguageID))
                    languageID.Append(variant.LanguageID);
            }

            return languageID.ToString();
        }

        #region IComparable<Software> members

        /// <summary>
        /// Orders by ascending priority, so 1 comes before 5. It throws when either side's priority
        /// is null, as it is for an instance made by the parameterless constructor.
        /// </summary>
        public int CompareTo(Software obj)
        {
            if (this.Priority == null || obj.Priority == null) throw new System.Exception("Cannot compare software priorities because one / both value(s) are null.");
            return Priority.Value.CompareTo(obj.Priority.Value);
        }

        #endregion

        #region Properties

        public String Path { get; set; }

        public String BOM { get; set; }

        public int? Priority { get; set; }

        public String Description { get; set; }

        public String LanguageID { get; set; }

        #endregion
    }
}
