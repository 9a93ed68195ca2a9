/*
 * Builds a new XmlDocument from a ProductInfo object, with one ProductInfo root element. The root
 * holds scalar child elements first, then list elements for plus codes, modules, software packages
 * and extra tests, in that order. The values come from ProductInfo and from its Left2DData and
 * Right2DData parts, which are used without null checks. Each list element is written even when
 * its source collection is null, so readers find an empty element rather than a missing one. Any
 * exception thrown while building is wrapped in a new Exception with a fixed message, and the
 * original exception is kept as its inner exception.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using TigerSwLoadUtils.Objects;
using TigerSwLoadUtils.Variants.Objects;

namespace TigerSwLoadUtils.XML
{
    public static class XMLUtils
    {
        public static XmlDocument ConvertToToXML(ProductInfo productInfo)
        {
            try
            {
                // Every element must be created by this same document, because XmlDocument does
                // not accept child nodes owned by another document.
                XmlDocument doc = new XmlDocument();
                //Product object
                XmlElement productInfoElement = doc.CreateElement("ProductInfo");
                // The order of the AppendChild calls sets the order of the child elements in the
                // output.
                XmlElement seriesElement = doc.CreateElement("Series");
                seriesElement.InnerText = productInfo.Series;
                productInfoElement.AppendChild(seriesElement);
                XmlElement modelElement = doc.CreateElement("Model");
                modelElement.InnerText = productInfo.Model;
                productInfoElement.AppendChild(modelElement);
                XmlElement marketingAreaElement = doc.CreateElement("MarketingArea");
                marketingAreaElement.InnerText = productInfo.MarketingArea;
                productInfoElement.AppendChild(marketingAreaElement);
                XmlElement softwareVersionElement = doc.CreateElement("SoftwareVersion");
                softwareVersionElement.InnerText = productInfo.SoftwareVersion;
                productInfoElement.AppendChild(softwareVersionElement);
                XmlElement configurationElement = doc.CreateElement("Configuration");
                configurationElement.InnerText = productInfo.Configuration;
                productInfoElement.AppendChild(configurationElement);

                XmlElement orderCodeElement = doc.CreateElement("OrderCode");
                // A null Left2DData or Right2DData throws NullReferenceException here or on the
                // serial number line. The catch block below wraps that exception.
                orderCodeElement.InnerText = productInfo.Left2DData.Ordercode;
                productInfoElement.AppendChild(orderCodeElement);
                XmlElement serialNumberElement = doc.CreateElement("SerialNumber");
                serialNumberElement.InnerText = productInfo.Right2DData.SerialNumber;
                productInfoElement.AppendChild(serialNumberElement);
                XmlElement hwRevisionElement = doc.CreateElement("HwRevision");
                hwRevisionElement.InnerText = productInfo.HwRevision;
                productInfoElement.AppendChild(hwRevisionElement);
                // Both MAC values come from Left2DData, while the serial number above comes from
                // Right2DData.
                XmlElement mac1Element = doc.CreateElement("MAC1");
                mac1Element.InnerText = productInfo.Left2DData.MAC1;
                productInfoElement.AppendChild(mac1Element);
                XmlElement mac2Element = doc.CreateElement("MAC2");
                mac2Element.InnerText = productInfo.Left2DData.MAC2;
                productInfoElement.AppendChild(mac2Element);
                XmlElement productionDateElement = doc.CreateElement("ProductionDate");
                // The custom format gives a four-digit year, then a two-digit month and a
                // two-digit day, joined by hyphens.
                productionDateElement.InnerText = productInfo.ProductionDate.ToString("yyyy-MM-dd");
                productInfoElement.AppendChild(productionDateElement);

                XmlElement pluscodeList = doc.CreateElement("Pluscodes");
                // A null plus code list yields an empty Pluscodes element. Otherwise each code
                // becomes its own Pluscode child, in list order.
                if (productInfo.Left2DData.Pluscodes != null)
                {
                    foreach (String pluscode in productInfo.Left2DData.Pluscodes)
                    {
                        XmlElement pluscodeElement = doc.CreateElement("Pluscode");
                        pluscodeElement.InnerText = pluscode;
                        pluscodeList.AppendChild(pluscodeElement);
                    }
                }
                productInfoElement.AppendChild(pluscodeList);

                XmlElement moduleList = doc.CreateElement("Modules");
                // A null module list yields an empty Modules element. Otherwise each module gets
                // one Module element with eleven child elements.
                if (productInfo.Right2DData.Modules != null)
                {
                    foreach (Objects.Module module in productInfo.Right2DData.Modules)
                    {
                        XmlElement moduleElement = doc.CreateElement("Module");
                        
                        XmlElement bomElement = doc.CreateElement("BOM");
                        // The BOM is written without its revision. The minimum and current
                        // revisions get their own elements below.
                        bomElement.InnerText = module.BOMWithoutRevision;
                        moduleElement.AppendChild(bomElement);
                        
                        XmlElement minimumRevisionElement = doc.CreateElement("MinimumRevision");
                        minimumRevisionElement.InnerText = module.MinimumRevision.ToString();
                        moduleElement.AppendChild(minimumRevisionElement);
                        
                        XmlElement currentRevisionElement = doc.CreateElement("CurrentRevision");
                        currentRevisionElement.InnerText = module.CurrentRevision;
                        moduleElement.AppendChild(currentRevisionElement);

                        XmlElement connectionElement = doc.CreateElement("Connection");
                        connectionElement.InnerText = module.Connection;
                        moduleElement.AppendChild(connectionElement);
                        
                        XmlElement idElement= doc.CreateElement("ID");
                        idElement.InnerText = module.ID;
                        moduleElement.AppendChild(idElement);
                        
                        XmlElement interfaceIdElement = doc.CreateElement("InterfaceID");
                        interfaceIdElement.InnerText = module.InterfaceID;
                        moduleElement.AppendChild(interfaceIdElement);
                        
                        XmlElement slotElement = doc.CreateElement("Slot");
                        slotElement.InnerText = module.Slot;
                        moduleElement.AppendChild(slotElement);

                        XmlElement lnElement = doc.CreateElement("LN");
                        lnElement.InnerText = module.LN;
                        moduleElement.AppendChild(lnElement);
                        
                        // This SerialNumber is nested under Module, so it does not clash with the
                        // product SerialNumber directly under the root.
                        XmlElement moduleSerialNumberElement = doc.CreateElement("SerialNumber");
                        moduleSerialNumberElement.InnerText = module.SerialNumber;
                        moduleElement.AppendChild(moduleSerialNumberElement);

                        XmlElement descriptionElement = doc.CreateElement("Description");
                        descriptionElement.InnerText = module.Description;
                        moduleElement.AppendChild(descriptionElement);
                        XmlElement typeElement = doc.CreateElement("Type");
                        // The type text comes from the module's GetTypeText method rather than
                        // from a stored property.
                        typeElement.InnerText = module.GetTypeText();
                        moduleElement.AppendChild(typeElement);
                        moduleList.AppendChild(moduleElement);
                    }
                }
                productInfoElement.AppendChild(moduleList);

                XmlElement softwarePackageList = doc.CreateElement("SoftwarePackages");
                if (productInfo.Right2DData.SoftwarePackages != null)
                {
                    foreach (Software software in productInfo.Right2DData.SoftwarePackages)
                    {
                        XmlElement softwarePackageElement = doc.CreateElement("SoftwarePackage");

                        XmlElement bomElement = doc.CreateElement("BOM");
                        bomElement.InnerText = software.BOM;
                        softwarePackageElement.AppendChild(bomElement);

                        XmlElement descriptionElement = doc.CreateElement("Description");
                        descriptionElement.InnerText = software.Description;
                        softwarePackageElement.AppendChild(descriptionElement);

                        // Priority is optional. When it is null, the SoftwarePackage element has
                        // no Priority child at all rather than an empty one.
                        if (software.Priority != null)
                        {
                            XmlElement priorityElement = doc.CreateElement("Priority");
                            priorityElement.InnerText = software.Priority.ToString();
                            softwarePackageElement.AppendChild(priorityElement);
                        }

                        softwarePackageList.AppendChild(softwarePackageElement);
                    }
                }
                productInfoElement.AppendChild(softwarePackageList);
            
                XmlElement extraTestList = doc.CreateElement("ExtraTests");
                if (productInfo.Right2DData.ExtraTests != null)
                {
                    // Extra tests are Module objects, but each one is written as a single text
                    // element from GetTreeNodeText(false), not in the per-field layout used for
                    // modules.
                    foreach (Objects.Module extraTest in productInfo.Right2DData.ExtraTests)
                    {
                        XmlElement extraTestElement = doc.CreateElement("ExtraTest");
                        extraTestElement.InnerText = extraTest.GetTreeNodeText(false);
                        extraTestList.AppendChild(extraTestElement);
                    }
                }
                productInfoElement.AppendChild(extraTestList);
                // The root element is attached only after all of its children are built. It is the
                // document's single top-level element.
                doc.AppendChild(productInfoElement);
                return doc;
            }
            catch (Exception ex)
            {
                // Every failure, including a null reference from a missing part, reaches the
                // caller as this general Exception. The actual cause is in InnerException.
                throw new Exception("Failed to export tree view to XML document.", ex);
            }

        }
        
    }
}
