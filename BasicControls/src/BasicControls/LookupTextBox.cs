/*
 * Text box with a lookup button docked inside its right edge. The constructor builds the button,
 * swaps its image between normal and pressed on mouse events, and forwards its click as
 * OnLookupButtonClick. Text edits are raised as ControlChanged with the box as sender. On each
 * resize the button is resized from the client area, and the native right text margin is set to
 * the button's width so typed text stops short of the button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using BasicControls.Resources;

namespace BasicControls
{
    public class LookupTextBox : TextBox
    {
        /// <summary>
        /// Child control of this text box. Its background image shows the pressed or enabled state.
        /// </summary>
        private readonly Button _button;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

        public LookupTextBox()
        {
            _button = new Button
                          {
                              Cursor = Cursors.Default,
                              Dock = DockStyle.Right,
                              BackColor = SystemColors.Control,
                              FlatStyle = FlatStyle.Flat,
                              BackgroundImage = Resources.Resources.button_triangle,
                              BackgroundImageLayout = ImageLayout.Stretch
                          };
            _button.FlatAppearance.BorderSize = 0;
            _button.Size = getLookupButtonSize();
            _button.MouseDown += buttonPresed;
            _button.MouseLeave += buttonUnPressed;
            _button.MouseUp += buttonUnPressed;
            _button.Click += buttonClicked;
            Controls.Add(_button);
            TextChanged += TextChangedHandler;
            EnabledChanged += lookupTextBox_EnabledChanged;
        }

        public event Event_LookupButtonClick OnLookupButtonClick;

        private void TextChangedHandler(object sender, EventArgs e)
        {
            if (ControlChanged != null)
                ControlChanged(this);
        }

        public event Utility.Event_ControlChanged ControlChanged;

        private void buttonClicked(object sender, EventArgs e)
        {
            if (OnLookupButtonClick != null)
                OnLookupButtonClick(this, e);
        }


        private void buttonUnPressed(Object sender, EventArgs e)
        {
            _button.BackgroundImage = Resources.Resources.button_triangle;
        }

        private void buttonPresed(Object sender, MouseEventArgs e)
        {
            _button.BackgroundImage = Resources.Resources.button_triangle_press;
        }

        /// <summary>
        /// Disabling the box shows the disabled button image, and re-enabling shows the normal one.
        /// </summary>
        private void lookupTextBox_EnabledChanged(object sender, EventArgs e)
        {
            _button.BackgroundImage = Enabled ? Resources.Resources.button_triangle : Resources.Resources.button_triangle_dis;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            _button.Size = getLookupButtonSize();
            // The right margin travels in the high word of lParam, so the width is shifted left 16
            // bits. Only EC_RIGHTMARGIN is passed, so the left margin is not touched.
            SendMessage(Handle, 0xD3, //EM_SETMARGINS
                        (IntPtr) 2, //EC_RIGHTMARGIN
                        (IntPtr) (_button.Width << 16)); //right margin
        }

        private Size getLookupButtonSize()
        {
            // Width is 1.2 times the client height, capped at half the client width, and height
            // never exceeds width or client height. For example, a 100x20 client gives 24x20 and a
            // 30x20 client gives 15x15.
            int width = Math.Min((int) (ClientSize.Height*1.2f), ClientSize.Width/2);
            int heigth = Math.Min(width, ClientSize.Height);
            return new Size(width, heigth);
        }
    }
}
