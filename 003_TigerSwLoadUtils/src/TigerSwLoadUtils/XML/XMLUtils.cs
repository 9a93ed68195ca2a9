using System;
using System.Windows.Forms;
using System.Xml;
using TigerSwLoadUtils.Objects;
using TigerSwLoadUtils.Variants.Objects;

namespace TigerSwLoadUtils.XML
{
    /// <summary>
    /// Builds XML documents from product data in memory. Nothing is written to disk here.
    /// </summary>
    public static class XMLUtils
    {
        /// <summary>
        /// The root element ProductInfo gets its children in a fixed order. Readers that depend on
        /// element order will break if the steps below are reordered.
        /// </summary>
        public static XmlDocument ConvertToToXML(ProductInfo productInfo)
        {
            // Any failure is rethrown as one Exception with the original kept as InnerException.
            // That includes a null productInfo, Left2DData or Right2DData.
            try
            {
                XmlDocument doc = new XmlDocument();
                //Product object
                XmlElement element1 = doc.CreateElement("ProductInfo");
                XmlElement element2 = doc.CreateElement("Series");
                element2.InnerText = productInfo.Series;
                element1.AppendChild(element2);
                XmlElement element3 = doc.CreateElement("Model");
                element3.InnerText = productInfo.Model;
                element1.AppendChild(element3);
                XmlElement element4 = doc.CreateElement("MarketingArea");
                element4.InnerText = productInfo.MarketingArea;
                element1.AppendChild(element4);
                XmlElement element5 = doc.CreateElement("SoftwareVersion");
                element5.InnerText = productInfo.SoftwareVersion;
                element1.AppendChild(element5);
                XmlElement element6 = doc.CreateElement("Configuration");
                element6.InnerText = productInfo.Configuration;
                element1.AppendChild(element6);

                XmlElement element7 = doc.CreateElement("OrderCode");
                // Left2DData and Right2DData are used without null checks. A missing one fails the
                // whole export.
                element7.InnerText = productInfo.Left2DData.Ordercode;
                element1.AppendChild(element7);
                XmlElement element8 = doc.CreateElement("SerialNumber");
                element8.InnerText = productInfo.Right2DData.SerialNumber;
                element1.AppendChild(element8);
                XmlElement element9 = doc.CreateElement("HwRevision");
                element9.InnerText = productInfo.HwRevision;
                element1.AppendChild(element9);
                XmlElement element11 = doc.CreateElement("MAC1");
                element11.InnerText = productInfo.Left2DData.MAC1;
                element1.AppendChild(element11);
                XmlElement element12 = doc.CreateElement("MAC2");
                element12.InnerText = productInfo.Left2DData.MAC2;
                element1.AppendChild(element12);
                XmlElement element13 = doc.CreateElement("ProductionDate");
                // Only the date part is kept, and the time of day is dropped.
                element13.InnerText = productInfo.ProductionDate.ToString("yyyy-MM-dd");
                element1.AppendChild(element13);

                // The list element is always written, even when the source list is null. Readers
                // always find it, possibly empty. Modules, SoftwarePackages and ExtraTests behave
                // the same way.
                XmlElement element14 = doc.CreateElement("Pluscodes");
                if (productInfo.Left2DData.Pluscodes != null)
                {
                    foreach (String plus in productInfo.Left2DData.Pluscodes)
                    {
                        XmlElement element15 = doc.CreateElement("Pluscode");
                        element15.InnerText = plus;
                        element14.AppendChild(element15);
                    }
                }
                element1.AppendChild(element14);

                XmlElement moduleList = doc.CreateElement("Modules");
                if (productInfo.Right2DData.Modules != null)
                {
                    foreach (Objects.Module module in productInfo.Right2DData.Modules)
                    {
                        XmlElement moduleElement = doc.CreateElement("Module");
                        
                        XmlElement moduleElement1 = doc.CreateElement("BOM");
                        // The BOM is written without its revision, which is carried separately in
                        // MinimumRevision and CurrentRevision.
                        moduleElement1.InnerText = module.BOMWithoutRevision;
                        moduleElement.AppendChild(moduleElement1);
                        
                        XmlElement moduleElement2 = doc.CreateElement("MinimumRevision");
                        moduleElement2.InnerText = module.MinimumRevision.ToString();
                        moduleElement.AppendChild(moduleElement2);
                        
                        XmlElement moduleElement3 = doc.CreateElement("CurrentRevision");
                        moduleElement3.InnerText = module.CurrentRevision;
                        moduleElement.AppendChild(moduleElement3);

                        XmlElement moduleElement4 = doc.CreateElement("Connection");
                        moduleElement4.InnerText = module.Connection;
                        moduleElement.AppendChild(moduleElement4);
                        
                        XmlElement moduleElement5= doc.CreateElement("ID");
                        moduleElement5.InnerText = module.ID;
                        moduleElement.AppendChild(moduleElement5);
                        
                        XmlElement moduleElement6 = doc.CreateElement("InterfaceID");
                        moduleElement6.InnerText = module.InterfaceID;
                        moduleElement.AppendChild(moduleElement6);
                        
                        XmlElement moduleElement7 = doc.CreateElement("Slot");
                        moduleElement7.InnerText = module.Slot;
                        moduleElement.AppendChild(moduleElement7);

                        XmlElement moduleElement8 = doc.CreateElement("LN");
                        moduleElement8.InnerText = module.LN;
                        moduleElement.AppendChild(moduleElement8);
                        
                        XmlElement moduleElement9 = doc.CreateElement("SerialNumber");
                        moduleElement9.InnerText = module.SerialNumber;
                        moduleElement.AppendChild(moduleElement9);

                        XmlElement moduleElement10 = doc.CreateElement("Description");
                        moduleElement10.InnerText = module.Description;
                        moduleElement.AppendChild(moduleElement10);
                        XmlElement moduleElement11 = doc.CreateElement("Type");
                        moduleElement11.InnerText = module.GetTypeText();
                        moduleElement.AppendChild(moduleElement11);
                        moduleList.AppendChild(moduleElement);
                    }
                }
                element1.AppendChild(moduleList);

                XmlElement softwarePackageList = doc.CreateElement("SoftwarePackages");
                if (productInfo.Right2DData.SoftwarePackages != null)
                {
                    foreach (Software software in productInfo.Right2DData.SoftwarePackages)
                    {
                        XmlElement softwarePackageElement = doc.CreateElement("SoftwarePackage");

                        XmlElement softwarePackageElement1 = doc.CreateElement("BOM");
                        softwarePackageElement1.InnerText = software.BOM;
                        softwarePackageElement.AppendChild(softwarePackageElement1);

                        XmlElement softwarePackageElement2 = doc.CreateElement("Description");
                        softwarePackageElement2.InnerText = software.Description;
                        softwarePackageElement.AppendChild(softwarePackageElement2);

                        // Priority is the only optional child. When it is null the element is left
                        // out, so readers must treat a missing Priority as none.
                        if (software.Priority != null)
                        {
                            XmlElement softwarePackageElement3 = doc.CreateElement("Priority");
                            softwarePackageElement3.InnerText = software.Priority.ToString();
                            softwarePackageElement.AppendChild(softwarePackageElement3);
                        }

                        softwarePackageList.AppendChild(softwarePackageElement);
                    }
                }
                element1.AppendChild(softwarePackageList);
            
                XmlElement extraTestList = doc.CreateElement("ExtraTests");
                if (productInfo.Right2DData.ExtraTests != null)
                {
                    foreach (Objects.Module extraTest in productInfo.Right2DData.ExtraTests)
                    {
                        XmlElement extraTestElement = doc.CreateElement("ExtraTest");
                        // Extra tests are Module objects, but only their tree node text is
                        // exported. Their separate fields are not written.
                        extraTestElement.InnerText = extraTest.GetTreeNodeText(false);
                        extraTestList.AppendChild(extraTestElement);
                    }
                }
                element1.AppendChild(extraTestList);
                // The root is attached only after every child is built. A failure partway through
                // returns no partial document.
                doc.AppendChild(element1);
                return doc;
            }
            catch (Exception ex)
            {
                // Callers must catch plain Exception here. The specific cause is found in
                // InnerException.
                throw new Exception("Failed to export tree view to XML document.", ex);
            }

        }
        
    }
}
