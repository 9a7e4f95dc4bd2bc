using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.IO;
using System.Xml.Serialization;

namespace IEC61850.SCL
{
    /// <summary>
    /// Base of the SCL schema classes (ED2, ED2A1, ALNELIO): keeps each member's value by name and
    /// raises PropertyChanged when one is set, as xsd's data-binding output does.
    /// </summary>
    public abstract class SclElement : INotifyPropertyChanged
    {
        public const string Namespace = "http://www.iec.ch/61850/2003/SCL";

        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        protected object Get([CallerMemberName] string name = null)
        {
            object value;
            return values.TryGetValue(name, out value) ? value : null;
        }

        protected void Set(object value, [CallerMemberName] string name = null)
        {
            values[name] = value;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>Reads an SCL file into the given root type (elements in the SCL namespace).</summary>
        public static T Read<T>(string file)
        {
            using (FileStream fs = File.OpenRead(file))
                return (T)new XmlSerializer(typeof(T), Namespace).Deserialize(fs);
        }
    }

    /// <summary>Edition 1 root: the editor builds no tree for it.</summary>
    [XmlRoot("SCL")]
    public class SCL : SclElement
    {
    }
}
