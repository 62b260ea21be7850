/*
 * Draws a border in a chosen colour and style over the combo box after Windows has painted it, by
 * acting on each WM_PAINT message. Each property setter invalidates the control, so a new colour
 * or style shows at the next paint.
 */
using System.Drawing;
using System.Windows.Forms;

namespace UICommon.BorderControls
{
    /// <summary>
    /// A combo box that draws a border of its own colour and style over its edge.
    /// </summary>
    public class ComboBoxWithBorder : ComboBox
    {
        private const int WmPaint = 0xF;

        private Color _borderColor = Color.Black;
        private ButtonBorderStyle _borderStyle = ButtonBorderStyle.Solid;

        public Color BorderColor
        {
            get => _borderColor;
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        public ButtonBorderStyle BorderStyle
        {
            get => _borderStyle;
            set
            {
                _borderStyle = value;
                Invalidate();
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // Drawn after base.WndProc so the border lands on top of the native paint; style None
            // skips drawing and leaves the native edge.
            if (m.Msg == WmPaint && _borderStyle != ButtonBorderStyle.None)
            {
                using (var g = Graphics.FromHwnd(Handle))
                {
                    ControlPaint.DrawBorder(g, ClientRectangle, _borderColor, _borderStyle);
                }
            }
        }
    }
}
