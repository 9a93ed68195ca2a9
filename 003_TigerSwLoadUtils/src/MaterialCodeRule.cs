using System;
using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
public class MaterialCodeRule
{
    private OrderingCodeChars orderingCodeCharsField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("OrderingCodeChars")]
    public OrderingCodeChars OrderingCodeChars
    {
        get
        {
            return this.orderingCodeCharsField;
        }
        set
        {
            this.orderingCodeCharsField = value;
        }
    }
}
