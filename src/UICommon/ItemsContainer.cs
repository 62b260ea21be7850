/*
 * Shows checked items in a word-wrapped, owner-drawn list: red for Error, dark orange for Warning,
 * green otherwise. A private list is kept beside the ListBox's own items; AddItems,
 * RemoveSelectedItems and Clear change both. Whenever the selection or the items change, ShowError
 * rebuilds the read-only panel under the list from the selected item's DataError and hides the
 * panel when there is none.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Evvetia.ValidationMessage.Enums;

namespace UICommon
{
    /// <summary>
    /// Список проверенных файлов: each item in the colour of its check result; the selected item's
    /// DataError is shown under the list.
    /// </summary>
    public class ItemsContainer : UserControl
    {
        /// <summary>
        /// Kept in step with _lbItems.Items by every method here: same items, same order.
        /// </summary>
        private readonly List<Item> _items = new List<Item>();
        private readonly ListBox _lbItems;
        private readonly RichTextBox _rtbError;

        public ItemsContainer()
        {
            // OwnerDrawVariable makes the list ask MeasureItem for each row's height and DrawItem
            // to paint it. IntegralHeight off lets the list fill its area without snapping to
            // whole rows.
            _lbItems = new ListBox
            {
                Dock = DockStyle.Fill,
                BackColor = Color.White,
                DrawMode = DrawMode.OwnerDrawVariable,
                IntegralHeight = false,
                SelectionMode = SelectionMode.One
            };
            _lbItems.MeasureItem += _lbItems_MeasureItem;
            _lbItems.DrawItem += _lbItems_DrawItem;
            _lbItems.SelectedIndexChanged += (s, e) => ShowError();
            _rtbError = new RichTextBox
            {
                Dock = DockStyle.Bottom,
                Height = 110,
                ReadOnly = true,
                BackColor = Color.White,
                Visible = false
            };
            // Order matters: docking is laid out from the last-added control back, so the bottom
            // panel takes its 110 pixels first and the Fill list gets the rest.
            Controls.Add(_lbItems);
            Controls.Add(_rtbError);
        }

        /// <summary>The items in the order they were added.</summary>
        public IList<Item> DataSource => _items;

        public bool MultiSelect
        {
            get => _lbItems.SelectionMode == SelectionMode.MultiExtended;
            // With MultiExtended, SelectedItem is the first selected item, so the panel shows only
            // that item's DataError.
            set => _lbItems.SelectionMode = value ? SelectionMode.MultiExtended : SelectionMode.One;
        }

        /// <summary>The designer sets it; items here carry no station code, so none is shown.</summary>
        public bool VisibleStationCode { get; set; }

        public void AddItems(IEnumerable<Item> items)
        {
            foreach (var item in items)
            {
                _items.Add(item);
                _lbItems.Items.Add(item);
            }
        }

        public void RemoveSelectedItems()
        {
            // Copied first because removing items changes SelectedItems during the loop.
            // List.Remove drops the first equal item, so with duplicates the earliest goes.
            foreach (var item in _lbItems.SelectedItems.Cast<Item>().ToList())
            {
                _items.Remove(item);
                _lbItems.Items.Remove(item);
            }
            // Called directly so the panel follows the new selection whatever events the removals
            // raised.
            ShowError();
        }

        public void Clear()
        {
            _items.Clear();
            _lbItems.Items.Clear();
            ShowError();
        }

        private void ShowError()
        {
            // No selection, or an item without DataError, gives null; the panel is cleared either
            // way.
            var error = (_lbItems.SelectedItem as Item)?.DataError;
            _rtbError.Clear();
            _rtbError.Visible = error != null;
            if (error == null)
                return;
            // Fixed order, one line each; Append skips empty parts, so an error with only Title
            // and Text shows two lines, bold title then plain text.
            Append(error.Title, FontStyle.Bold, ForeColor);
            Append(error.RedText, FontStyle.Regular, Color.Red);
            Append(error.Header, FontStyle.Bold, ForeColor);
            Append(error.Text, FontStyle.Regular, ForeColor);
        }

        private void Append(string text, FontStyle style, Color color)
        {
            if (string.IsNullOrEmpty(text))
                return;
            // Moving the caret to the end first makes SelectionFont and SelectionColor apply to
            // the appended text, not earlier lines.
            _rtbError.SelectionStart = _rtbError.TextLength;
            _rtbError.SelectionFont = new Font(Font, style);
            _rtbError.SelectionColor = color;
            _rtbError.AppendText(text + Environment.NewLine);
        }

        private static Color ResultColor(CheckRuleResult result)
        {
            return result == CheckRuleResult.Error ? Color.Red
                : result == CheckRuleResult.Warning ? Color.DarkOrange
                : Color.Green;
        }

        private void _lbItems_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            var text = _lbItems.Items[e.Index].ToString();
            var size = TextRenderer.MeasureText(text, _lbItems.Font, new Size(_lbItems.ClientSize.Width, 0), TextFormatFlags.WordBreak);
            // Width-bound wrap plus 6 pixels for the inset in DrawItem; 255 is the tallest row a
            // ListBox accepts. For example, text 40 pixels high gives 46, and 300 gives 255,
            // cutting the text off.
            e.ItemHeight = Math.Min(255, size.Height + 6);
        }

        private void _lbItems_DrawItem(object sender, DrawItemEventArgs e)
        {
            // DrawItem can arrive with index -1 for an empty list; nothing is drawn then.
            if (e.Index < 0)
                return;
            var item = (Item)_lbItems.Items[e.Index];
            e.DrawBackground();
            var selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            // Shrinks by 2 at each side and 3 at top and bottom, matching the 6 pixels added in
            // MeasureItem.
            var bounds = Rectangle.Inflate(e.Bounds, -2, -3);
            // Selected rows use the highlight text colour to stay readable; others take their
            // result colour.
            TextRenderer.DrawText(e.Graphics, item.ToString(), e.Font, bounds,
                selected ? SystemColors.HighlightText : ResultColor(item.CheckResult), TextFormatFlags.WordBreak);
            e.DrawFocusRectangle();
        }
    }
}
