using System;
using System.Xml.Serialization;

/// <summary>
/// Root element of an order code definition.
/// </summary>
[Serializable()]
[System.ComponentModel.DesignerCategory("code")]
[System.Diagnostics.DebuggerStepThrough()]
[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.1432")]
[XmlType(AnonymousType = true)]
[XmlRoot(Namespace = "", IsNullable = false)]
public class ROOT
{
    private string plantField;

    private string macroIDField;

    private string productField;

    private string materialCodeField;

    private string plmMaterialCodeID;

    private string productFamilyField;

    private string prodSpecNameField;

    private string genDateField;

    private Item[] allowedCharsField;

    private Rules rulesField;

    private SelecticaID[] selecticaIDsField;

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Plant
    {
        get { return this.plantField; }
        set { this.plantField = value; }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string MacroID
    {
        get { return this.macroIDField; }
        set { this.macroIDField = value; }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Product
    {
        get { return this.productField; }
        set { this.productField = value; }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string MaterialCode
    {
        get { return this.materialCodeField; }
        set { this.materialCodeField = value; }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string PLM_MaterialCodeID
    {
        get { return this.plmMaterialCodeID; }
        set { this.plmMaterialCodeID = value; }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ProductFamily
    {
        get { return this.productFamilyField; }
        set { this.productFamilyField = value; }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ProdSpecName
    {
        get { return this.prodSpecNameField; }
        set { this.prodSpecNameField = value; }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string GenDate
    {
        get { return this.genDateField; }
        set { this.genDateField = value; }
    }

    [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [XmlArrayItem("Item", typeof(Item))]
    public Item[] AllowedChars
    {
        get { return this.allowedCharsField; }
        set { this.allowedCharsField = value; }
    }

    [XmlElement("Rules", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public Rules Rules
    {
        get { return this.rulesField; }
        set { this.rulesField = value; }
    }

    [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [XmlArrayItem("SelecticaID", typeof(SelecticaID), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public SelecticaID[] SelecticaIDs
    {
        get { return this.selecticaIDsField; }
        set { this.selecticaIDsField = value; }
    }
}
