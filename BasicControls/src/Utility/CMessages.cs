/*
 * Static helpers that show standard message boxes with fixed button and icon sets, open two custom
 * dialog forms, and write debug errors to the console.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using DeviceDataSet;

namespace Utility
{
   public class CMessages
    {
        /// <summary>The level at which a failure is reported.</summary>
        public enum MsgLVL { DEBUG, ERROR }

        public static void ShowErrorMessage(string text, string caption = "")
        {
            // The caption always starts with "Error ", so the default empty caption shows as
            // "Error " alone.
            MessageBox.Show(text, "Error "+ caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        public static void ShowInformationMessage(string text, string title)
        {
            MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        public static DialogResult ShowQuestionYesNo(string text, string title)
        {
            return MessageBox.Show(text, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
        public static DialogResult ShowWarningMessage(string text)
        {
            // Although this is named like a notice, it offers Yes and No, so callers should act on
            // the returned result.
            return MessageBox.Show(text,"Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }

        public static DialogResult ShowOKWarningMessage(string text)
        {
            return MessageBox.Show(text, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static DialogResult ShowConfirmationMessage(string text, string title)
        {
            return MessageBox.Show(text, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
        }
        public static void ShowLoadSetpointsErrorMessage()
        {
            // The text includes the data flow's last error message.
            MessageBox.Show("Failed to load data from the device.    \nError: " + CDataSet.DataSet.DataFlow.LastErrorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        public static DialogResult ShowConfirmationBox(string text, string title, bool isBold = false, int type = 0, bool remChk = false, string regValName = "")
        {
            MessageBoxWithConfirm confirmBox = new Utility.MessageBoxWithConfirm(text, title, isBold, type, remChk, regValName);
            return confirmBox.ShowDialog();
        }

        public static DialogResult ShowMessageBoxWithCustomButtons(string text, string title, string txtBtn1, string txtBtn2, bool enableBtn1 = true, bool enableBtn2 = true)
        {
            MessageBoxWithCustomButtons messageBox = new Utility.MessageBoxWithCustomButtons(text, title, txtBtn1, txtBtn2, enableBtn1, enableBtn2);
            return messageBox.ShowDialog();
        }
        public static void ShowDebugErrorMessage(String v)
        {
            // Frame 1 is the method that called this one, so the console line names the reporting
            // method. No dialog is shown.
            StackFrame sf = new StackTrace().GetFrame(1);
            Console.WriteLine(v + " Func: " + sf.GetMethod().Name);
        }

        public static DialogResult ShowQuestionYesNoCancel(string text, string title)
        {
            return MessageBox.Show(text, title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }


    }
}
