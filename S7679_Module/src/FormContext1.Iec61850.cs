using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ALLAVO.UI;
using NORRANIX;

namespace S7679_Module
{
	/// <summary>The IEC 61850 menu of the M-7679 device screen: opens an SCL file in the SCL tree editor.</summary>
	public partial class FormContext1
	{
		private void iEC61850ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog { Filter = "SCL files (*.icd;*.cid;*.scd;*.iid)|*.icd;*.cid;*.scd;*.iid|All files (*.*)|*.*" })
			{
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				try
				{
					OpenSclEditor(dlg.FileName).Show(this);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, "IEC 61850", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Reads the SCL file into the tree editor of its edition (version 2007 revision B: Edition 2
		/// Amendment 1; other 2007 revisions: Edition 2; otherwise MIX) and returns the editor's window.
		/// </summary>
		public static Form OpenSclEditor(string file)
		{
			string version, revision;
			using (XmlReader r = XmlReader.Create(file))
			{
				r.MoveToContent();
				version = r.GetAttribute("version");
				revision = r.GetAttribute("revision");
			}
			SclViewerControl viewer;
			TreeNode top;
			if (version == "2007" && revision == "B")
			{
				SclTreeView v = new SclTreeView(false, false, true, false);
				ALLAVOED2A1.Object o = new ALLAVOED2A1.Object();
				o.Load(file);
				v.sclobjEd2A1 = o;
				v.sclEd2A1 = o.Configuration;
				v.titleEd2A1 = Path.GetFileName(file);
				viewer = v._sclTreeviewEd2A1;
				top = v.tpsclnodeEd2A1;
			}
			else if (version == "2007")
			{
				SclTreeView v = new SclTreeView(false, true, false, false);
				ALLAVOED2.Object o = new ALLAVOED2.Object();
				o.Load(file);
				v.sclobjEd2 = o;
				v.sclEd2 = o.Configuration;
				v.titleEd2 = Path.GetFileName(file);
				viewer = v._sclTreeviewEd2;
				top = v.tpsclnodeEd2;
			}
			else
			{
				SclTreeView v = new SclTreeView(false, false, false, true);
				ALLAVOEDMIX.Object o = new ALLAVOEDMIX.Object();
				o.Load(file);
				v.sclobjAlneLio = o;
				v.sclAlneLio = o.Configuration;
				v.titleAlneLio = Path.GetFileName(file);
				viewer = v._sclTreeviewAlneLio;
				top = v.tpsclnodeAlneLio;
			}
			viewer.tree.Nodes.Add(top);
			Form form = new Form { Text = "IEC 61850 - " + file, Width = 900, Height = 600 };
			form.Controls.Add(viewer);
			return form;
		}
	}
}
