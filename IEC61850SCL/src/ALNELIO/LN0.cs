using System;
using System.ComponentModel;

namespace IEC61850.SCL.ALNELIO
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.iec.ch/61850/2003/SCL")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.iec.ch/61850/2003/SCL", IsNullable = false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LN0 : tLN0
    {

    }
}
