/*
 * Static helpers that show the program's dialogs: the digital-channel rename form, the harmonics
 * form, and message boxes for errors, information, questions and warnings. A second class turns on
 * double buffering for any control.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Common
{
  public class CUtility
  {
    static public bool RenameDigitalChannel(string deviceName, CCollectionBase map)
    {
      FormRenameDigitalChannel frm = new FormRenameDigitalChannel();
      frm.DigitalNameMap = map;
      frm.DeviceName = deviceName;

      // Returns true only when the form closes with OK.
      if (frm.ShowDialog() == DialogResult.OK)
      {
        return true;
      }
      return false;
    }

    static public void ShowHarmonics(IntPtr parent, CHarmonicsCollection harmonics, double markPosition)
    {
      FormHarmonics.ShowForm(parent, harmonics, markPosition);
    }

    static public void SetHarmonicsMark(double markPosition)
    {
      // The mark is forwarded only when the harmonics form exists and is showing; otherwise the
      // call does nothing.
      if (FormHarmonics.Instance != null && FormHarmonics.Instance.Visible)
      {
        FormHarmonics.Instance.SetMarkPostion(markPosition);
      }
    }

    // Display error message
    static public void ShowErrorMessage(string text, string caption="")
    {
      // The title is "Error " followed by caption, so the default caption leaves just "Error ".
      MessageBox.Show(text, "Error " + caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    // Display information
    static public void ShowInformationMessage(string text, string title)
    {
      MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    // Display question and wait for answer
    static public DialogResult ShowQuestionYesNo(string text, string title)
    {
      return MessageBox.Show(text, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
    }

    // Display warning message
    static public DialogResult ShowWarningMessage(string text)
    { 
      // Shows Yes and No buttons, so callers check the returned DialogResult.
      return MessageBox.Show(text, "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
    }
  }

  public static class ControlExtensions
  {
    public static void DoubleBuffered(this Control control, bool enable)
    {
      // DoubleBuffered is a protected Control property, so it is set through reflection on the
      // control's runtime type.
      control.GetType().GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(control, enable, null);
    }
  }
}
