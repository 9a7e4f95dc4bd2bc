/*
 * Drives the SCL editor through its UI. Each test writes an SCL document to a new temporary file,
 * opens it with FormContext1.OpenSclEditor and finds tree nodes by their exact text. Commands run
 * by clicking a node's context-menu item while a 100 ms timer closes message boxes, keeping their
 * text, and passes any other modal form to a callback. Assertions check both the tree text and the
 * SCL objects held in node Tag values, so an edit has to reach both. The casts on Tag show which
 * object model each fixture opens into: Ed2A1 into A1, Mix into MIX, and revision A into ED2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ALLAVO.UI;
using S7679_Module;
using Xunit;
using A1 = IEC61850.SCL.ED2A1;
using MIX = IEC61850.SCL.ALNELIO;

namespace Tests
{
	public class SclEditorTests
	{
		// IED1 subscribes (Inputs) to IED2's data set DS1, published by gcb1 whose IEDName entries name IED1 and IED3.
		const string Ed2A1 = @"<SCL xmlns='http://www.iec.ch/61850/2003/SCL' version='2007' revision='B'>
<Header id='T'/>
<Communication><SubNetwork name='W1'><ConnectedAP iedName='IED1' apName='AP1'><Address><P type='IP'>127.0.0.1</P></Address>
<GSE ldInst='LD0' cbName='gcb1'><MinTime unit='s' multiplier='m'>4</MinTime><MaxTime unit='s' multiplier='m'>1000</MaxTime></GSE></ConnectedAP></SubNetwork></Communication>
<IED name='IED1'><Services><GetDirectory/><ConfDataSet max='8'/><SettingGroups><SGEdit/></SettingGroups></Services>
<AccessPoint name='AP1'><Server><LDevice inst='LD0'><LN0 lnClass='LLN0' inst='' lnType='L0'><Inputs>
<ExtRef iedName='IED2' ldInst='LD0' lnClass='GGIO' lnInst='1' doName='Ind1' daName='stVal'/></Inputs></LN0></LDevice></Server></AccessPoint></IED>
<IED name='IED2'><AccessPoint name='AP1'><Server><LDevice inst='LD0'><LN0 lnClass='LLN0' inst='' lnType='L0'>
<DataSet name='DS1'><FCDA ldInst='LD0' lnClass='GGIO' lnInst='1' doName='Ind1' daName='stVal' fc='ST'/><FCDA ldInst='LD0' lnClass='GGIO' lnInst='1' doName='Ind2' daName='stVal' fc='ST'/></DataSet>
<GSEControl name='gcb1' datSet='DS1'><IEDName apRef='AP1' ldInst='LD0'>IED1</IEDName><IEDName apRef='AP1' ldInst='LD0'>IED3</IEDName></GSEControl>
</LN0></LDevice></Server></AccessPoint></IED>
<DataTypeTemplates><LNodeType id='L0' lnClass='LLN0'/></DataTypeTemplates></SCL>";

		// IED2 is imported: its own subnetwork W2, its own LNodeType G2, L0 shared with IED1, one history item naming it.
		const string Mix = @"<SCL xmlns='http://www.iec.ch/61850/2003/SCL'>
<Header id='M'><History><Hitem version='1' revision='A' when='now' why='made'/><Hitem version='1' revision='B' when='now' why='IED2 imported'/></History></Header>
<Communication><SubNetwork name='W1'><ConnectedAP iedName='IED1' apName='AP1'><GSE ldInst='LD0' cbName='g'>
<Address><P type='MAC-Address'>01-0C-CD-01-00-01</P></Address><MinTime>4</MinTime><MaxTime>1000</MaxTime></GSE></ConnectedAP></SubNetwork>
<SubNetwork name='W2'><ConnectedAP iedName='IED2' apName='AP1'/></SubNetwork></Communication>
<IED name='IED1'><Services><GSEDir/></Services><AccessPoint name='AP1'><Server><LDevice inst='LD0'><LN0 lnClass='LLN0' inst='' lnType='L0'/>
<LN lnClass='GGIO' inst='1' lnType='G1'/></LDevice></Server></AccessPoint></IED>
<IED name='IED2'><AccessPoint name='AP1'><Server><LDevice inst='LD0'><LN0 lnClass='LLN0' inst='' lnType='L0'/>
<LN lnClass='GGIO' inst='1' lnType='G2'/></LDevice></Server></AccessPoint></IED>
<DataTypeTemplates><LNodeType id='L0' lnClass='LLN0'/><LNodeType id='G1' lnClass='GGIO'/><LNodeType id='G2' lnClass='GGIO'/></DataTypeTemplates></SCL>";

		/// <summary>
		/// Path.GetTempFileName creates a new empty file on each call, so every Open reads its own
		/// copy of the fixture.
		/// </summary>
		static string Write(string xml)
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, xml);
			return path;
		}

		// Opens the file as the device screen's IEC 61850 item does, shows the editor and returns its view.
		static SclViewerControl Open(string xml)
		{
			Form form = FormContext1.OpenSclEditor(Write(xml));
			form.Show();
			// The cast throws InvalidCastException if the form's first control is not the viewer.
			return (SclViewerControl)form.Controls[0];
		}

		/// <summary>
		/// Each step takes the first child whose Text equals the given string. First throws
		/// InvalidOperationException when no child matches, so a missing node fails the test here,
		/// at the lookup, rather than later.
		/// </summary>
		static TreeNode Node(TreeNode n, params string[] path)
		{
			foreach (string p in path)
				n = n.Nodes.Cast<TreeNode>().First(c => c.Text == p);
			return n;
		}

		/// <summary>
		/// Keeps the children's order, because the tests compare these arrays element by element.
		/// </summary>
		static string[] Texts(TreeNode n) => n.Nodes.Cast<TreeNode>().Select(c => c.Text).ToArray();

		// Selects the node and clicks its context-menu item while a timer answers the modal forms:
		// a message box is closed and its text kept, any other form goes to dialog.
		static List<string> Click(TreeNode n, string item, Action<Form> dialog = null)
		{
			List<string> messages = new List<string>();
			n.TreeView.SelectedNode = n;
			// A Windows Forms timer ticks on the UI thread, and it keeps ticking inside the modal
			// loop that PerformClick enters, so it can answer dialogs that block the click.
			// Disposing the timer at the end of the using block stops it.
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					// ToArray takes a snapshot because closing a form changes
					// Application.OpenForms during the loop. If dialog is null, calling it throws
					// NullReferenceException, which is caught, so an unexpected form is closed and
					// its exception message shows up in the returned list.
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
						if (f.GetType().Name == "MessageBoxForm")
						{
							messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
							f.Close();
						}
						else try { dialog(f); } catch (Exception e) { messages.Add(e.Message); f.Close(); }
				};
				timer.Start();
				// First throws if no item has exactly this text. PerformClick returns only after
				// every modal form it opened is closed.
				n.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == item).PerformClick();
			}
			// An empty list means no message box appeared and the callback never threw.
			return messages;
		}

		[Fact]
		public void Ed2A1_OpensIntoTree_AndPropertyGridRenames()
		{
			SclViewerControl v = Open(Ed2A1);
			TreeNode top = v.tree.Nodes[0];
			// This file's communication section is shown as "Substation Networks", while Mix shows
			// "Communication".
			Assert.Equal(new[] { "Header", "Substation Networks", "IED1", "IED2", "DataTypeTemplates" }, Texts(top));
			// A connected access point is shown as iedName.apName, and a GSE as ldInst.cbName.
			TreeNode ap = Node(top, "Substation Networks", "W1", "IED1.AP1");
			Assert.Equal(new[] { "Address", "LD0.gcb1" }, Texts(ap));
			Assert.Equal("IP", Node(ap, "Address").Nodes[0].Text);
			Assert.Equal(new[] { "Min Time", "Max Time" }, Texts(Node(ap, "LD0.gcb1")));
			// The order differs from the file's order (GetDirectory, ConfDataSet, SettingGroups),
			// so child order comes from the model, not from the XML.
			Assert.Equal(new[] { "GetDirectory", "SettingGroups", "ConfDataSet" }, Texts(Node(top, "IED1", "Services")));
			// An ExtRef is shown as ldInst/lnClass+lnInst.doName.daName.
			Assert.Equal("LD0/GGIO1.Ind1.stVal", Node(top, "IED1", "AP1", "Server", "LD0", "LLN0", "Inputs").Nodes[0].Text);

			TreeNode ied = Node(top, "IED1");
			v.tree.SelectedNode = ied;
			object shown = v.grid.SelectedObject;
			// Assert.Same shows the grid edits the model instance itself, not a copy.
			Assert.Same(((A1.SCL)top.Tag).IED[0], shown);
			// Setting the value through its property descriptor is the same path a grid edit
			// takes, and the node text follows the change.
			TypeDescriptor.GetProperties(shown)["name"].SetValue(shown, "IED9");
			Assert.Equal("IED9", ied.Text);
			A1.tConnectedAP cap = (A1.tConnectedAP)ap.Tag;
			TypeDescriptor.GetProperties(cap)["iedName"].SetValue(cap, "IED9");
			Assert.Equal("IED9.AP1", ap.Text);
		}

		[Fact]
		public void Mix_OpensIntoTree()
		{
			TreeNode top = Open(Mix).tree.Nodes[0];
			Assert.Equal(new[] { "Header", "Communication", "IED1", "IED2", "DataTypeTemplates" }, Texts(top));
			// Header children are the why texts of the history items, in order.
			Assert.Equal(new[] { "made", "IED2 imported" }, Texts(Node(top, "Header")));
			Assert.Equal(new[] { "Address", "Min Time", "Max Time" }, Texts(Node(top, "Communication", "W1", "IED1.AP1", "LD0.g")));
			Assert.Equal(new[] { "Services", "AP1" }, Texts(Node(top, "IED1")));
			Assert.Equal(new[] { "GSEDir" }, Texts(Node(top, "IED1", "Services")));
			Assert.Equal(new[] { "LLN0", "GGIO1" }, Texts(Node(top, "IED1", "AP1", "Server", "LD0")));
		}

		[Fact]
		public void IedDelete_RefusesFirstIed_AndRemovesWhatOnlyTheImportedIedUses()
		{
			TreeNode top = Open(Mix).tree.Nodes[0];
			MIX.SCL scl = (MIX.SCL)top.Tag;
			// The first IED is refused with a message box, and the array keeps both entries.
			Assert.Equal(new[] { "Only Imported IED's can be deleted" }, Click(Node(top, "IED1"), "Delete"));
			Assert.Equal(2, scl.IED.Length);

			// Deleting IED2 also removes W2, the G2 type and the history item that names IED2,
			// because only IED2 uses them. The shared type L0 stays. The tree mirrors each
			// removal.
			Assert.Empty(Click(Node(top, "IED2"), "Delete"));
			Assert.Equal(new[] { "IED1" }, scl.IED.Select(i => i.name));
			Assert.Equal(new[] { "W1" }, scl.Communication.SubNetwork.Select(s => s.name));
			Assert.Equal(new[] { "L0", "G1" }, scl.DataTypeTemplates.LNodeType.Select(t => t.id));
			Assert.Equal(new[] { "made" }, scl.Header.History.Select(h => h.why));
			Assert.Equal(new[] { "Header", "Communication", "IED1", "DataTypeTemplates" }, Texts(top));
			Assert.Equal(new[] { "W1" }, Texts(Node(top, "Communication")));
			Assert.Equal(new[] { "L0", "G1" }, Texts(Node(top, "DataTypeTemplates")));
			Assert.Equal(new[] { "made" }, Texts(Node(top, "Header")));

			// An imported IED connected in three subnetworks loses all three.
			top = Open(Mix.Replace("<SubNetwork name='W2'><ConnectedAP iedName='IED2' apName='AP1'/></SubNetwork>",
				"<SubNetwork name='W2'><ConnectedAP iedName='IED2' apName='AP1'/></SubNetwork><SubNetwork name='W3'><ConnectedAP iedName='IED2' apName='AP2'/></SubNetwork>" +
				"<SubNetwork name='W4'><ConnectedAP iedName='IED2' apName='AP3'/></SubNetwork>")).tree.Nodes[0];
			// W2, W3 and W4 each connect only IED2, so all three go and W1 remains.
			Assert.Empty(Click(Node(top, "IED2"), "Delete"));
			Assert.Equal(new[] { "W1" }, ((MIX.SCL)top.Tag).Communication.SubNetwork.Select(s => s.name));
		}

		[Fact]
		public void RemoveInputs_DropsInputsFromLnAndTree()
		{
			TreeNode ln0 = Node(Open(Ed2A1).tree.Nodes[0], "IED1", "AP1", "Server", "LD0", "LLN0");
			Assert.Empty(Click(Node(ln0, "Inputs"), "Remove Inputs (Subscription)"));
			// The whole Inputs element is removed, not just its ExtRefs, so the LLN0 node has no
			// children left.
			Assert.Null(((A1.tLN0)ln0.Tag).Inputs);
			Assert.Empty(Texts(ln0));
		}

		[Fact]
		public void EditInputs_ListsPublishersDataSets_AndSubscribesChecked()
		{
			TreeNode inputs = Node(Open(Ed2A1).tree.Nodes[0], "IED1", "AP1", "Server", "LD0", "LLN0", "Inputs");
			string[] listed = null;
			bool[] checkedOnes = null;
			Click(inputs, "Edit Inputs(Subscription)", f =>
			{
				// The dialog lists every FCDA of each data set whose control block names IED1, in
				// the form "IED DataSet: reference". Existing ExtRefs start checked, so index 1 is
				// the unchecked Ind2.
				CheckedListBox list = ((ALLAVO.UI.ED2A1.InputsDialog)f).list;
				listed = list.Items.Cast<object>().Select(i => i.ToString()).ToArray();
				checkedOnes = Enumerable.Range(0, list.Items.Count).Select(list.GetItemChecked).ToArray();
				list.SetItemChecked(1, true);
				((Button)f.AcceptButton).PerformClick();
			});
			Assert.Equal(new[] { "IED2 DS1: LD0/GGIO1.Ind1.stVal", "IED2 DS1: LD0/GGIO1.Ind2.stVal" }, listed);
			Assert.Equal(new[] { true, false }, checkedOnes);
			// Accepting appends the new ExtRef after the existing one and adds a matching tree
			// node.
			Assert.Equal(new[] { "Ind1", "Ind2" }, ((A1.tInputs)inputs.Tag).ExtRef.Select(r => r.doName));
			Assert.Equal("LD0/GGIO1.Ind2.stVal", inputs.Nodes[1].Text);
		}

		[Fact]
		public void EditInputs_WithoutPublisherNamingTheIed_SaysSo()
		{
			// Only the IEDName element text matches ">IED1<", because attributes are quoted
			// (iedName='IED1'). So gcb1 names IED8 and IED3, and no control block names IED1 as a
			// subscriber.
			TreeNode inputs = Node(Open(Ed2A1.Replace(">IED1<", ">IED8<")).tree.Nodes[0], "IED1", "AP1", "Server", "LD0", "LLN0", "Inputs");
			Assert.Equal(new[] { "Inputs Cannot be Configured as Subscriber Control Block not configured." }, Click(inputs, "Edit Inputs(Subscription)"));
		}

		[Fact]
		public void RemoveSubscriberRef_RemovesThatIedNameOnly()
		{
			// The same file as Edition 2 (revision A).
			TreeNode gse = Node(Open(Ed2A1.Replace("revision='B'", "revision='A'")).tree.Nodes[0], "IED2", "AP1", "Server", "LD0", "LLN0", "gcb1");
			// Subscriber nodes are named IEDname_<name>_<position>.
			Assert.Equal(new[] { "IEDname_IED1_0", "IEDname_IED3_1" }, Texts(gse));
			Assert.Empty(Click(gse.Nodes[0], "Remove Subscriber Ref"));
			Assert.Equal(new[] { "IED3" }, ((IEC61850.SCL.ED2.tGSEControl)gse.Tag).IEDName.Select(n => n.Value));
			// The remaining node keeps its old position 1 in its text and is not renumbered.
			Assert.Equal(new[] { "IEDname_IED3_1" }, Texts(gse));
		}

		[Fact]
		public void Removal_RefusesWhatTheParentDoesNotHold()
		{
			ALLAVO.ObjectManagement m = new ALLAVO.ObjectManagement();
			A1.tGSEControl gcb = new A1.tGSEControl { IEDName = new[] { new A1.tControlWithIEDNameIEDName { Value = "IED1", apRef = "AP1", ldInst = "LD0" } } };
			// The lookup needs name, apRef and ldInst to all match, so AP2 returns -1.
			Assert.Equal(-1, gcb.GetGSE_SUB_IEDName("IED1", "AP2", "LD0"));
			// Index 1 is past the end of a one-element array, so the removal returns false.
			Assert.False(m.RemoveObjectOfArrayObjectOfParentObject(gcb.IEDName[0], 1, gcb));
			// The parent holds a different tInputs instance, so the delete is refused.
			Assert.False(m.DeleteSCLObject(new A1.tInputs(), new A1.tLN0 { Inputs = new A1.tInputs() }));
			// The refused calls left the array unchanged.
			Assert.Single(gcb.IEDName);
		}
	}
}
