using System.Windows.Forms;
using DeviceDataSet;

namespace S7679_Module
{
	/// <summary>The device screen of the M-7679 (firmware 347…).</summary>
	public partial class FormContext1 : FormContextBase
	{
		public ToolStripMenuItem iEC61850ToolStripMenuItem;

		public FormContext1(Form owner, string firmware, string spfFile, string swVersion)
			: base(owner, firmware, spfFile, swVersion, "M-7679", 150)
		{
			iEC61850ToolStripMenuItem = new ToolStripMenuItem("IEC 61850", null, iEC61850ToolStripMenuItem_Click) { Name = "iEC61850ToolStripMenuItem" };
			menuStripContext.Items.Add(iEC61850ToolStripMenuItem);
			UpdateMenus();
		}

		/// <summary>IEC 61850 is offered only when the device reports the option purchased.</summary>
		protected override void UpdateMenus()
		{
			if (iEC61850ToolStripMenuItem != null)
				iEC61850ToolStripMenuItem.Enabled = ContextStaticVaris.IECpurchase;
		}

		/// <summary>Run by CDeviceContext.SwitchContextToMain (found by its name).</summary>
		public void FormContext1_FormClosing(object sender, FormClosingEventArgs e)
		{
			ContextClosing();
		}
	}
}
