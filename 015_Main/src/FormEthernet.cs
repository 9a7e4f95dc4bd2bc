using System;
using Utility;

namespace Main
{
	public class FormEthernet : FormConnectionbase
	{
		public FormEthernet(bool reconnect, RecentFiles mru) { throw new NotImplementedException(); }
		public void _Connect_Click_AlvoliaSuite(string[] args) { throw new NotImplementedException(); }
	}
}
