using System;
using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class Rules
{
    private MaterialCodeRule materialCodeRuleField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("MaterialCodeRule")]
    public MaterialCodeRule MaterialCodeRule
    {
        get
        {
            return this.materialCodeRuleField;
        }
        set
        {
            this.materialCodeRuleField = value;
        }
    }
}
