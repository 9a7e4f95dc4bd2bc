using System;
using System.Windows.Forms;
using Setpoint;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

namespace BasicControls
{
	/// <summary>
	/// Raised when a lookup button is clicked.
	/// </summary>
	public delegate void Event_LookupButtonClick(object sender, EventArgs e);
    /// <summary>
    /// Passes the control whose offset value should be updated.
    /// </summary>
    public delegate void Update_OffsetValue(Control sender);

    /// <summary>
    /// Interface class for the CIOControl.
    /// </summary>
    public delegate bool ChangeIOValueEvent(CIOControlBase sender, CSetpoint inputSp, int position);


    /// <summary>
    /// Delegate for the list control on custom form
    /// </summary>
    public delegate void SubItemChanged(ListViewItem item, int subItemIndex);


    /// <summary>
    /// Delegate in custom form, when a new item is dropped on a list
    /// </summary>
    public delegate void NewDropItemAdded(ListViewItem item);

    /// <summary>
    /// Delegete in custom form, when item is dragged beween lists
    /// </summary>
    public delegate bool BeforeDropItem(ListView source,ListView dest);

    /// <summary>
    /// Passes the link label that was clicked.
    /// </summary>
    public delegate void LinkClicked(LinkLabel item);

}

namespace Utility
{
    /// <summary>
    /// Passes a device property string for a USB event.
    /// </summary>
    public delegate void USBEvent(string devicePropertyValue);
	public delegate void Event_ControlChanged(Control control);
	public delegate void Event_RangeChanged(Control control);



}
