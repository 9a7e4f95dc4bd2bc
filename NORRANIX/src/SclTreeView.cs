using System;
using ALLAVO.UI;

namespace NORRANIX
{
	/// <summary>
	/// Holds one configuration object, one top tree node and one viewer tree per edition, and each
	/// edition's members are used only through that edition's properties.
	/// </summary>
	public class SclTreeView
	{
		//
		//Added to support Edition 2 objects
		//
		IEC61850.SCL.SCL				_scl;
		IEC61850.SCL.ED2.SCL			_sclEd2;
		IEC61850.SCL.ED2A1.SCL			_sclEd2A1;
		IEC61850.SCL.ALNELIO.SCL			_sclAlneLio;
		//Top nodes of the tree view
		public TopSclNode				tpsclnode;
		public ALLAVO.UI.ED2.TopSclNode	tpsclnodeEd2;
		public ALLAVO.UI.ED2A1.TopSclNode	tpsclnodeEd2A1;
        public ALLAVO.UI.ALNELIO.TopSclNode tpsclnodeAlneLio;

		ALLAVO.Object	_sclobj;
		ALLAVOED2.Object _sclobjEd2;
		ALLAVOED2A1.Object _sclobjEd2A1;
		ALLAVOEDMIX.Object _sclobjAlneLio;
		//
		//sclviewertree
		public ALLAVO.UI.SclViewerTree _sclTreeview;
		public ALLAVO.UI.ED2.SclViewerTree	_sclTreeviewEd2;
		public ALLAVO.UI.ED2A1.SclViewerTree	_sclTreeviewEd2A1;
        public ALLAVO.UI.ALNELIO.SclViewerTree _sclTreeviewAlneLio;

		public SclTreeView()
		{
		}

		/// <summary>
		/// Only the editions whose flag is true get objects. The others stay null, so their title
		/// and scl setters do nothing, while their sclobj setters throw.
		/// </summary>
		public SclTreeView(bool Edition1, bool Edition2, bool Edition2A1, bool EditionMIX)
		{

			if(Edition1)
			{
				_scl = new IEC61850.SCL.SCL();
				tpsclnode = new TopSclNode();
				_sclTreeview = new SclViewerTree();
			}
			if(Edition2)
			{
				_sclEd2		 = new IEC61850.SCL.ED2.SCL();
				tpsclnodeEd2 = new ALLAVO.UI.ED2.TopSclNode();
				_sclTreeviewEd2 = new ALLAVO.UI.ED2.SclViewerTree();
			}
			if(Edition2A1)
			{
				_sclEd2A1		 = new IEC61850.SCL.ED2A1.SCL();
				tpsclnodeEd2A1 = new ALLAVO.UI.ED2A1.TopSclNode();
				_sclTreeviewEd2A1 = new ALLAVO.UI.ED2A1.SclViewerTree();
			}
            if(EditionMIX)
            {
                _sclAlneLio		= new IEC61850.SCL.ALNELIO.SCL();
                tpsclnodeAlneLio = new ALLAVO.UI.ALNELIO.TopSclNode();
                _sclTreeviewAlneLio = new ALLAVO.UI.ALNELIO.SclViewerTree();
            }
		}
		//Reset the values in any Edition1 object to NULL. That will 
		//make the form to disappear and declare the objetc as ready to
		//be used again.
		public void	Clean_Edition1_Objects()
		{
			// The configuration is dropped even when no top node exists, so a later scl read
			// returns null.
			_scl = null;
			if(tpsclnode != null)
			{
				tpsclnode.Text = "";
				tpsclnode.Nodes.Clear();
				// Once this node is null, setting scl or title for this edition does nothing until
				// a new node is assigned to the public field.
				tpsclnode = null;
			}
		}

		public IEC61850.SCL.SCL scl
		{
			get { return(_scl); }
			set { 
					// The value is stored before the old nodes are cleared, because add_nodes
					// reads it back through the getter.
					_scl = value;
					if(tpsclnode != null) 
					{
						// Nodes are cleared first so a new configuration replaces the old tree
						// instead of being added to it.
						tpsclnode.Nodes.Clear();
						add_nodes(); 
					}
				}
		}

		public string title
		{						 
			set { 
					if(tpsclnode != null) 
						tpsclnode.Text = value;
				}
		}
 
		public ALLAVO.Object sclobj
		{
			get { return(_sclobj); }
			set { 
					_sclobj = value;
					// The viewer tree is not null-checked, unlike the top node, so this needs the
					// edition to have been enabled in the constructor.
					_sclTreeview.sclobj = value;
				}
		}
	
		private void add_nodes()
		{
			tpsclnode.scl = scl;
		}

		//
		//Methods to work with Edition 2 objects
		//
		public IEC61850.SCL.ED2.SCL sclEd2
		{
			get { return(_sclEd2); }
			set { 
					_sclEd2 = value;
					if(tpsclnodeEd2 != null) 
					{
						tpsclnodeEd2.Nodes.Clear();
						add_nodes_Ed2(); 
					}
				}
		}

		public string titleEd2
		{						 
			set { 
					if(tpsclnodeEd2 != null) 
						tpsclnodeEd2.Text = value;
				}
		}
 
		public ALLAVOED2.Object sclobjEd2
		{
			get { return(_sclobjEd2); }
			set { 
					_sclobjEd2 = value;
					// Needs _sclTreeviewEd2, which exists only when Edition2 was true in the
					// constructor.
					_sclTreeviewEd2.sclobj = value;
				}
		}
	
		private void add_nodes_Ed2()
		{
			tpsclnodeEd2.scl = sclEd2;
		}

		//Reset the values in any Edition2 object to null. That will 
		//make the form to disappear and declare the objetc as ready to
		//be used again.
		public void	Clean_Edition2_Objects()
		{
			_sclEd2 = null;
			if(tpsclnodeEd2 != null)
			{
				tpsclnodeEd2.Text = "";
				tpsclnodeEd2.Nodes.Clear();
				tpsclnodeEd2 = null;
			}
		}

		//
		//Methods to work with Edition 2A1 objects
		//
		public IEC61850.SCL.ED2A1.SCL sclEd2A1
		{
			get { return(_sclEd2A1); }
			set { 
					_sclEd2A1 = value;
					if(tpsclnodeEd2A1 != null) 
					{
						tpsclnodeEd2A1.Nodes.Clear();
						add_nodes_Ed2A1(); 
					}
				}
		}

		public string titleEd2A1
		{						 
			set { 
					if(tpsclnodeEd2A1 != null) 
						tpsclnodeEd2A1.Text = value;
				}
		}
 
		public ALLAVOED2A1.Object sclobjEd2A1
		{
			get { return(_sclobjEd2A1); }
			set { 
					_sclobjEd2A1 = value;
					// Needs _sclTreeviewEd2A1, which exists only when Edition2A1 was true in the
					// constructor.
					_sclTreeviewEd2A1.sclobj = value;
				}
		}
	
		private void add_nodes_Ed2A1()
		{
			tpsclnodeEd2A1.scl = sclEd2A1;
		}

		//Reset the values in any Edition2A1 object to NULL. That will 
		//make the form to disappear and declare the objetc as ready to
		//be used again.
		public void	Clean_Edition2A1_Objects()
		{
			_sclEd2A1 = null;
			if(tpsclnodeEd2A1 != null)
			{
				tpsclnodeEd2A1.Text = "";
				tpsclnodeEd2A1.Nodes.Clear();
				tpsclnodeEd2A1 = null;
			}
		}
        //
        //Methods to work with EditionMIX objects
        //
        public IEC61850.SCL.ALNELIO.SCL sclAlneLio
        {
            get { return(_sclAlneLio); }
            set { 
                _sclAlneLio = value;
                if(tpsclnodeAlneLio != null) 
                {
                    tpsclnodeAlneLio.Nodes.Clear();
                    add_nodes_AlneLio(); 
                }
            }
        }

        public string titleAlneLio
        {						 
            set { 
                if(tpsclnodeAlneLio != null) 
                    tpsclnodeAlneLio.Text = value;
            }
        }
 
        public ALLAVOEDMIX.Object sclobjAlneLio
        {
            get { return(_sclobjAlneLio); }
            set { 
                _sclobjAlneLio = value;
                // Needs _sclTreeviewAlneLio, which exists only when EditionMIX was true in the
                // constructor.
                _sclTreeviewAlneLio.sclobj = value;
            }
        }
	
        private void add_nodes_AlneLio()
        {
            tpsclnodeAlneLio.scl = sclAlneLio;
        }

        //Reset the values in any EditionMIX object to NULL. That will 
        //make the form to disappear and declare the object as ready to
        //be used again.
        public void	Clean_EditionMIX_Objects()
        {
            _sclAlneLio = null;
            if(tpsclnodeAlneLio != null)
            {
                tpsclnodeAlneLio.Text = "";
                tpsclnodeAlneLio.Nodes.Clear();
                tpsclnodeAlneLio = null;
            }
        }
	}
}
