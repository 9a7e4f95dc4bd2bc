using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;
using Gates;
using Gates.BasicGates;

namespace GatesWpf
{
    /// <summary>
    /// One Gate element of the circuit file, shown as a box with its type, ID and name. The basic
    /// gates get their model from Gates.BasicGates, whose tooltip the box shows.
    /// </summary>
    public class Gate : Border
    {
        public XmlElement Node { get; }
        public AbstractGate Model { get; }

        public Gate(XmlElement node)
        {
            Node = node;
            string type = node.GetAttribute("Type");
            switch (type)
            {
                case "Buffer": Model = new Gates.BasicGates.Buffer(); break;
                case "BufferPEdge": Model = new BufferPEdge(); break;
                case "BufferNEdge": Model = new BufferNEdge(); break;
            }
            BorderBrush = Brushes.Black;
            BorderThickness = new Thickness(1);
            Margin = new Thickness(4);
            Padding = new Thickness(6);
            // Hidden until the window fades the gates in.
            Opacity = 0;
            ToolTip = Model?._Tooltip ?? type;
            Child = new TextBlock { Text = type + " " + node.GetAttribute("ID") + "\n" + node.GetAttribute("Name") };
        }
    }
}
