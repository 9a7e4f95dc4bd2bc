using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using IPSLogicCmn;

namespace GatesWpf
{
    /// <summary>
    /// The editor the equation maker starts as
    /// GatesWpf.exe "&lt;dir&gt;\&lt;Profile&gt;_&lt;Logic&gt;.gcg" &lt;folder&gt; -dlN -elN -llN -clN -glN -fvN
    /// (free delay, edge, latch, counter and global latch gates, and the release). It shows the
    /// edited (unnamed) circuit's gates and prints one result on standard output, which the
    /// equation maker parses: Save = true, Save = remove, CopyTo&lt;mask&gt;CopyList or
    /// MakeAmber. Closing without a choice prints nothing, which the equation maker takes as cancel.
    /// </summary>
    public class EditorWindow : Window
    {
        private const string EditedGates = "/CircuitGroup/Circuit[not(@Name)]/Gates/Gate";
        private static readonly Dictionary<string, string> LimitNames = new Dictionary<string, string>
        {
            { "dl", "delay" }, { "el", "edge" }, { "ll", "latch" }, { "cl", "counter" }, { "gl", "global latch" }, { "fv", "release" }
        };

        private readonly string m_fileName;
        private readonly XmlDocument m_doc = new XmlDocument();
        private readonly ClassStatusBitsConversion m_statusBits;
        private readonly TextBlock m_info = new TextBlock { Margin = new Thickness(4), TextWrapping = TextWrapping.Wrap };

        [STAThread]
        public static void Main(string[] args)
        {
            new Application().Run(new EditorWindow(args));
        }

        public EditorWindow(string[] args)
        {
            m_fileName = args[0];
            Title = Path.GetFileName(m_fileName) + (args.Length > 1 ? " - " + args[1] : "");
            m_doc.Load(m_fileName);
            // The equation maker names LED circuits Color_<colour>_LED<n>.gcg.
            bool isLed = Path.GetFileName(m_fileName).StartsWith("Color");
            try
            {
                m_statusBits = new ClassStatusBitsConversion(Path.Combine(Path.GetDirectoryName(m_fileName), "statusbits.txt"),
                                                             isLed ? IPSLogic.LogicType.LED : IPSLogic.LogicType.IPS);
            }
            catch (IOException)
            {
                // The filter dialog then opens with an empty list.
            }

            var gates = new WrapPanel();
            foreach (XmlElement node in m_doc.SelectNodes(EditedGates))
                gates.Children.Add(new Gate(node));

            var free = args.Skip(2).Where(a => a.Length > 3 && LimitNames.ContainsKey(a.Substring(1, 2)))
                           .Select(a => LimitNames[a.Substring(1, 2)] + " " + a.Substring(3));
            m_info.Text = "Wires: " + m_doc.SelectNodes("/CircuitGroup/Circuit[not(@Name)]/Wires/Wire").Count +
                          ". Free: " + string.Join(", ", free);

            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            AddButton(buttons, "Save", () => Finish("Save = true"));
            AddButton(buttons, "Remove", Remove);
            AddButton(buttons, "Copy To...", CopyToClicked);
            AddButton(buttons, "Status bits...", FilterClicked);
            if (isLed)
                AddButton(buttons, "Make Amber", MakeAmber);
            AddButton(buttons, "Cancel", Close);

            var dock = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            DockPanel.SetDock(m_info, Dock.Bottom);
            dock.Children.Add(buttons);
            dock.Children.Add(m_info);
            dock.Children.Add(new ScrollViewer { Content = gates });
            Content = dock;
            Width = 640;
            Height = 480;
            Loaded += (sender, e) => Fader.AnimateGateOpacity(1, gates.Children.OfType<Gate>().ToArray());
        }

        private static void AddButton(Panel panel, string text, Action click)
        {
            var button = new Button { Content = text, Margin = new Thickness(4), Padding = new Thickness(8, 2, 8, 2) };
            button.Click += (sender, e) => click();
            panel.Children.Add(button);
        }

        /// <summary>
        /// Saves the circuit file in place, prints the result for the equation maker and exits.
        /// </summary>
        private void Finish(string result)
        {
            m_doc.Save(m_fileName);
            Console.WriteLine(result);
            Close();
        }

        /// <summary>
        /// Empties the edited circuit down to its UserOutput, which the equation maker reads as an
        /// empty logic (IPSn = EMPTY).
        /// </summary>
        private void Remove()
        {
            var nodes = m_doc.SelectNodes(EditedGates + "[not(@Type='UserOutput')] | /CircuitGroup/Circuit[not(@Name)]/Wires/Wire");
            foreach (XmlNode node in nodes.Cast<XmlNode>().ToList())
                node.ParentNode.RemoveChild(node);
            Finish("Save = remove");
        }

        /// <summary>
        /// Names the edited circuit's output Amber&lt;n&gt; (n: the LED of Color_&lt;colour&gt;_LED&lt;n&gt;.gcg),
        /// which the equation maker turns into both of LED n's outputs, IPSn and IPS(n+23).
        /// </summary>
        private void MakeAmber()
        {
            string name = Path.GetFileNameWithoutExtension(m_fileName);
            foreach (XmlElement output in m_doc.SelectNodes(EditedGates + "[@Type='UserOutput']"))
                output.SetAttribute("Name", "Amber" + name.Substring(name.LastIndexOf("LED") + 3));
            Finish("MakeAmber");
        }

        private void CopyToClicked()
        {
            // The file name (ProfileN_IPSLogicM) tells the dialog which profile and slot are this one.
            var dialog = new CopyTo { FileName = m_fileName, Owner = this };
            dialog.ShowDialog();
            if (dialog.CopyList != 0)
                Finish("CopyTo" + dialog.CopyList + "CopyList");
        }

        private void FilterClicked()
        {
            var dialog = new filterselection(m_statusBits) { Owner = this };
            dialog.ShowDialog();
            if (!string.IsNullOrEmpty(dialog.FilterString))
                m_info.Text = dialog.FilterString;
        }
    }
}
