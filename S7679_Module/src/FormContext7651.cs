using System.Windows.Forms;

namespace S7679_Module
{
	/// <summary>The device screen of the M-7651A (firmware 339…).</summary>
	public class FormContext7651 : FormContextBase
	{
		public FormContext7651(Form owner, string firmware, string spfFile, string swVersion)
			: base(owner, firmware, spfFile, swVersion, "M-7651A", 151)
		{
		}

		/// <summary>Run by CDeviceContext.SwitchContextToMain (found by its name).</summary>
		public void FormContext7651_FormClosing(object sender, FormClosingEventArgs e)
		{
			ContextClosing();
		}
	}
}
