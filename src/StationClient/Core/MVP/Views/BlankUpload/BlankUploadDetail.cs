/*
 * A WinForms user control that lists file transfer entries in a read-only grid, bound through a
 * BindingSource to a BindingListView of FileTransferInfoItem wrappers. Initialize builds the whole
 * list from FileTransferInfo objects, and UpdateTask then merges single updates by Key and assigns
 * the list again, which raises HasSendData each time. Each wrapper subscribes to its info's status
 * and comment events and raises PropertyChanged for the bound columns, so rows refresh without a
 * rebind. Selection changes clear IsBold on unselected rows, and CellFormatting keeps the
 * CommentRCOI font weight in step with that flag. Header clicks are the only sort path, switching
 * between ascending and descending per column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Evvetia.Common.Extensions;
using RegionService.Infrastructure.Enums;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.Properties;
using UICommon;
using EnumExtensions = Evvetia.Extension.EnumExtensions;
using TypeFile = Evvetia.Common.Infrastructure.Enums.TypeFile;

namespace StationClient.Core.MVP.Views.BlankUpload
{
    public class BlankUploadDetail : UserControl
    {
        #region Fields
        /// <summary>
        /// Owns the image lists and the BindingSource, which are created with it, so Dispose
        /// releases them through this container.
        /// </summary>
        private IContainer components;
        private Panel panel2;
        private ImageList LargeimageList1;
        private ImageList SmalimageList1;
        private DataGridView _dgvDetails;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private DataGridViewImageColumn dataGridViewImageColumn2;
        private BindingSource _fileTransferInfoItemBS;
        private DataGridViewImageColumn _clmn1;
        private DataGridViewImageColumn _deleteOnClient;
        private DataGridViewTextBoxColumn typeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn transferStatusDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn LastChange;
        private DataGridViewTextBoxColumn uploadedProcentDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn CommentRCOI;
        private DataGridViewTextBoxColumn CommentPPE;
        #endregion

        #region Events
        /// <summary>
        /// Both events start with an empty handler, so they can be raised without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event Action OnRowSelected = () => { };
        /// <summary>
        /// Raised from the DataSource setter, so Initialize and each accepted UpdateTask report it.
        /// </summary>
        public event Action<bool> HasSendData = (a) => { };
        #endregion

        #region Properties
        private BindingListView<FileTransferInfoItem> DataSource
        {
            // Before Initialize the source holds only the item type, so the cast fails and a fresh
            // empty list is returned. UpdateTask then fills that list and assigns it, which makes
            // it the real source.
            get { return _fileTransferInfoItemBS.DataSource as BindingListView<FileTransferInfoItem> ?? new BindingListView<FileTransferInfoItem>(); }
            set
            {
                // BindingSource ignores assigning the instance it already holds, so the empty list
                // is set first. This makes the grid rebind when UpdateTask passes back the same
                // list it read.
                _fileTransferInfoItemBS.DataSource = new BindingListView<FileTransferInfoItem>();
                _fileTransferInfoItemBS.DataSource = value;
                // Raised on every assignment. It is true only if some row is not a BlankComment; a
                // null or empty list gives false.
                HasSendData(value != null && value.Any(x => x.FileType != TypeFile.BlankComment));
            }
        }
        #endregion

        #region Constructors

        public BlankUploadDetail()
        {
            InitializeComponent();
            // With a descending glyph, the first click on this column sorts it ascending.
            _dgvDetails.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Descending;
        }

        #endregion

        #region Public Methods
        public void Initialize(IEnumerable<FileTransferInfo> fileNames)
        {
            SuspendLayout();
            // Replaces the whole list. Keys are not checked for duplicates here, so two entries
            // with the same Key give two rows, and UpdateTask then updates only the first match.
            DataSource = new BindingListView<FileTransferInfoItem>(fileNames.Select(x => new FileTransferInfoItem(x,this)).ToList());
            ResumeLayout();
        }

        public void UpdateTask(ITransferInfo task)
        {
            // Other ITransferInfo kinds are ignored.
            if (task is FileTransferInfo)
            {
                var listData = DataSource;
                // Rows are matched by Key. An existing item is updated in place and keeps its
                // event subscriptions; only unknown keys add a row.
                var el = listData.FirstOrDefault(x => x.Key == task.Key);
                // New rows are wrapped with this control as owner, like the rows from Initialize.
                if (el == null) listData.Add(new FileTransferInfoItem(task, this));
                else el.Update(task);
                // Assigning the list again rebinds the grid and raises HasSendData, even when only
                // an existing row changed.
                DataSource = listData;
            }
        }

        /// <summary>
        /// Returns an empty list when nothing is selected. Rows bound to anything else are skipped.
        /// </summary>
        public IEnumerable<ITransferInfo> GetSelectedItems()
        {
            var list = new List<ITransferInfo>();
            if (_dgvDetails.SelectedRows.Count > 0)
            {
                foreach (var selectedRow in _dgvDetails.SelectedRows)
                {
                    // SelectedRows enumerates as object, so each entry is type-checked before its
                    // bound item is read.
                    if (selectedRow is DataGridViewRow row)
                    {
                        if (row.DataBoundItem is FileTransferInfoItem item)
                            list.Add(item.TransferInfo);
                    }
                }
            }

            return list;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// IsBold writes through to the transfer info, so clearing it here outlasts a rebind. Every
        /// row outside the current selection loses the flag.
        /// </summary>
        private void _dgvDetails_SelectionChanged(object sender, EventArgs e)
        {
            // Only the flag is cleared here. The font changes when CellFormatting next runs for
            // the cell.
            foreach (DataGridViewRow row in _dgvDetails.Rows)
            {
                if (!row.Selected)
                    if (row.DataBoundItem is FileTransferInfoItem item)
                        item.IsBold = false;
            }

            // Raised after the flags are cleared, so handlers already see the updated IsBold
            // values.
            OnRowSelected();
        }

        /// <summary>
        /// Columns use programmatic sort mode, so the grid only sorts here. Any glyph other than
        /// Ascending, including None, gives an ascending sort, and the glyph and direction must
        /// stay in step.
        /// </summary>
        private void _dgvDetails_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var newColumn = _dgvDetails.Columns[e.ColumnIndex];

            // Toggle from the current glyph: Ascending gives Descending, while Descending or None
            // gives Ascending. The list direction below is worked out from the same glyph, so both
            // always agree.
            var sortOrder = newColumn.HeaderCell.SortGlyphDirection == SortOrder.Ascending
                ? SortOrder.Descending
                : SortOrder.Ascending;

            var direction = newColumn.HeaderCell.SortGlyphDirection == SortOrder.Ascending
                ? ListSortDirection.Descending
                : ListSortDirection.Ascending;

            newColumn.HeaderCell.SortGlyphDirection = sortOrder;
            // With a bound grid, the sort is carried out by the bound list that the BindingSource
            // exposes.
            _dgvDetails.Sort(newColumn, direction);
        }

        /// <summary>
        /// This path only adds bold and never removes it. Going back to Regular happens in
        /// CellFormatting.
        /// </summary>
        private void _dgvDetails_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only the regional center comment column gets the bold style.
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0 && _dgvDetails.Columns[e.ColumnIndex].Name == CommentRCOI.Name)
            {
                var row = _dgvDetails.Rows[e.RowIndex];
                if (_dgvDetails.Rows[e.RowIndex].DataBoundItem is FileTransferInfoItem item)
                    if (item.IsBold)
                    {
                        var style = new DataGridViewCellStyle
                        {
                            Font = new Font(_dgvDetails.Font.FontFamily, _dgvDetails.Font.Size, FontStyle.Bold)
                        };

                        row.Cells[CommentRCOI.Name].Style.ApplyStyle(style);
                    }
            }
        }

        private void _dgvDetails_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Checks the indices against the current collections before indexing, and skips the
            // header row and column (-1).
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0 &&
                _dgvDetails.Columns.Count > e.ColumnIndex && _dgvDetails.Rows.Count > e.RowIndex &&
                _dgvDetails.Columns[e.ColumnIndex].Name == CommentRCOI.Name)
            {
                var row = _dgvDetails.Rows[e.RowIndex];
                // A cell with no font of its own gives null, and null != false is true. So a new
                // unflagged row gets a Regular font once, and later repaints compare false ==
                // false and skip the work.
                if (row.DataBoundItem is FileTransferInfoItem item && row.Cells[CommentRCOI.Name].Style.Font?.Bold != item.IsBold)
                {
                    // The grid font is used, not the bold default style of this column. Rows without
                    // the flag get Regular, so they lose the designer's bold. A font is
                    // made only when the cell's weight changes, not on every repaint.
                    var style = new DataGridViewCellStyle
                    {
                        Font = new Font(_dgvDetails.Font.FontFamily, _dgvDetails.Font.Size,
                            item.IsBold ? FontStyle.Bold : FontStyle.Regular)
                    };

                    // ApplyStyle copies only the properties set on the new style, here the font,
                    // onto the cell's own style.
                    row.Cells[CommentRCOI.Name].Style.ApplyStyle(style);
                }
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The grid and panel are child controls, so base.Dispose releases them. The components
        /// container covers only the non-control parts.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid columns bind to wrapper properties by DataPropertyName, and every column has
        /// programmatic sort mode. The grid runs with VirtualMode on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlankUploadDetail));
            System.Windows.Forms.DataGridViewCellStyle nameCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle uploadedCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle commentRcoiCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle commentPpeCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel2 = new System.Windows.Forms.Panel();
            this.LargeimageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SmalimageList1 = new System.Windows.Forms.ImageList(this.components);
            this._dgvDetails = new System.Windows.Forms.DataGridView();
            this._clmn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this._deleteOnClient = new System.Windows.Forms.DataGridViewImageColumn();
            this.typeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.transferStatusDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LastChange = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.uploadedProcentDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CommentRCOI = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CommentPPE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._fileTransferInfoItemBS = new System.Windows.Forms.BindingSource(this.components);
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
            ((System.ComponentModel.ISupportInitialize)(this._dgvDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._fileTransferInfoItemBS)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1000, 8);
            this.panel2.TabIndex = 13;
            // 
            // LargeimageList1
            // 
            this.LargeimageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("LargeimageList1.ImageStream")));
            this.LargeimageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.LargeimageList1.Images.SetKeyName(0, "check_green.png");
            // 
            // SmalimageList1
            // 
            this.SmalimageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("SmalimageList1.ImageStream")));
            this.SmalimageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.SmalimageList1.Images.SetKeyName(0, "Upload Off.png");
            this.SmalimageList1.Images.SetKeyName(1, "play-circle.png");
            this.SmalimageList1.Images.SetKeyName(2, "pause.png");
            this.SmalimageList1.Images.SetKeyName(3, "OK2_16.png");
            this.SmalimageList1.Images.SetKeyName(4, "Delete.png");
            this.SmalimageList1.Images.SetKeyName(5, "Arrow.png");
            this.SmalimageList1.Images.SetKeyName(6, "down16.png");
            this.SmalimageList1.Images.SetKeyName(7, "up16.png");
            // 
            // _dgvDetails
            // 
            this._dgvDetails.AllowUserToAddRows = false;
            this._dgvDetails.AllowUserToDeleteRows = false;
            this._dgvDetails.AllowUserToResizeRows = false;
            this._dgvDetails.AutoGenerateColumns = false;
            this._dgvDetails.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this._dgvDetails.BackgroundColor = System.Drawing.Color.White;
            this._dgvDetails.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvDetails.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._clmn1,
            this._deleteOnClient,
            this.typeDataGridViewTextBoxColumn,
            this.nameDataGridViewTextBoxColumn,
            this.transferStatusDataGridViewTextBoxColumn,
            this.LastChange,
            this.uploadedProcentDataGridViewTextBoxColumn,
            this.CommentRCOI,
            this.CommentPPE});
            this._dgvDetails.DataSource = this._fileTransferInfoItemBS;
            this._dgvDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvDetails.Location = new System.Drawing.Point(0, 8);
            this._dgvDetails.Name = "_dgvDetails";
            this._dgvDetails.ReadOnly = true;
            this._dgvDetails.RowHeadersVisible = false;
            this._dgvDetails.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._dgvDetails.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dgvDetails.Size = new System.Drawing.Size(1000, 474);
            this._dgvDetails.TabIndex = 15;
            this._dgvDetails.VirtualMode = true;
            this._dgvDetails.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._dgvDetails_CellFormatting);
            this._dgvDetails.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgvDetails_CellValueChanged);
            this._dgvDetails.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._dgvDetails_ColumnHeaderMouseClick);
            this._dgvDetails.SelectionChanged += new System.EventHandler(this._dgvDetails_SelectionChanged);
            // 
            // _clmn1
            // 
            this._clmn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this._clmn1.DataPropertyName = "Image";
            this._clmn1.FillWeight = 106.599F;
            this._clmn1.HeaderText = "";
            this._clmn1.Name = "_clmn1";
            this._clmn1.ReadOnly = true;
            this._clmn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this._clmn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this._clmn1.Width = 25;
            // 
            // _deleteOnClient
            // 
            this._deleteOnClient.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this._deleteOnClient.DataPropertyName = "DeleteOnClient";
            this._deleteOnClient.HeaderText = "";
            this._deleteOnClient.Name = "_deleteOnClient";
            this._deleteOnClient.ReadOnly = true;
            this._deleteOnClient.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this._deleteOnClient.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this._deleteOnClient.Width = 25;
            // 
            // typeDataGridViewTextBoxColumn
            // 
            this.typeDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.typeDataGridViewTextBoxColumn.DataPropertyName = "Type";
            this.typeDataGridViewTextBoxColumn.FillWeight = 98.90017F;
            this.typeDataGridViewTextBoxColumn.HeaderText = "Тип";
            this.typeDataGridViewTextBoxColumn.Name = "typeDataGridViewTextBoxColumn";
            this.typeDataGridViewTextBoxColumn.ReadOnly = true;
            this.typeDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.typeDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.typeDataGridViewTextBoxColumn.Width = 50;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            nameCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.nameDataGridViewTextBoxColumn.DefaultCellStyle = nameCellStyle;
            this.nameDataGridViewTextBoxColumn.FillWeight = 98.90017F;
            this.nameDataGridViewTextBoxColumn.HeaderText = "Имя файла";
            this.nameDataGridViewTextBoxColumn.MinimumWidth = 300;
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            this.nameDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // transferStatusDataGridViewTextBoxColumn
            // 
            this.transferStatusDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.transferStatusDataGridViewTextBoxColumn.DataPropertyName = "TransferStatus";
            this.transferStatusDataGridViewTextBoxColumn.FillWeight = 98.90017F;
            this.transferStatusDataGridViewTextBoxColumn.HeaderText = "Статус";
            this.transferStatusDataGridViewTextBoxColumn.Name = "transferStatusDataGridViewTextBoxColumn";
            this.transferStatusDataGridViewTextBoxColumn.ReadOnly = true;
            this.transferStatusDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.transferStatusDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.transferStatusDataGridViewTextBoxColumn.Width = 95;
            // 
            // LastChange
            // 
            this.LastChange.DataPropertyName = "LastChange";
            this.LastChange.HeaderText = "Изменен";
            this.LastChange.Name = "LastChange";
            this.LastChange.ReadOnly = true;
            this.LastChange.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.LastChange.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // uploadedProcentDataGridViewTextBoxColumn
            // 
            this.uploadedProcentDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.uploadedProcentDataGridViewTextBoxColumn.DataPropertyName = "UploadedProcent";
            uploadedCellStyle.Format = "N2";
            uploadedCellStyle.NullValue = null;
            this.uploadedProcentDataGridViewTextBoxColumn.DefaultCellStyle = uploadedCellStyle;
            this.uploadedProcentDataGridViewTextBoxColumn.FillWeight = 98.90017F;
            this.uploadedProcentDataGridViewTextBoxColumn.HeaderText = "Передано, %";
            this.uploadedProcentDataGridViewTextBoxColumn.Name = "uploadedProcentDataGridViewTextBoxColumn";
            this.uploadedProcentDataGridViewTextBoxColumn.ReadOnly = true;
            this.uploadedProcentDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.uploadedProcentDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // CommentRCOI
            // 
            this.CommentRCOI.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.CommentRCOI.DataPropertyName = "CommentRCOI";
            commentRcoiCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            commentRcoiCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CommentRCOI.DefaultCellStyle = commentRcoiCellStyle;
            this.CommentRCOI.HeaderText = "Комментарий РЦОИ";
            this.CommentRCOI.Name = "CommentRCOI";
            this.CommentRCOI.ReadOnly = true;
            this.CommentRCOI.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // CommentPPE
            // 
            this.CommentPPE.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.CommentPPE.DataPropertyName = "CommentPPE";
            commentPpeCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CommentPPE.DefaultCellStyle = commentPpeCellStyle;
            this.CommentPPE.HeaderText = "Комментарий ППЭ";
            this.CommentPPE.Name = "CommentPPE";
            this.CommentPPE.ReadOnly = true;
            this.CommentPPE.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // _fileTransferInfoItemBS
            // 
            this._fileTransferInfoItemBS.DataSource = typeof(BlankUploadDetail.FileTransferInfoItem);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewImageColumn1.DataPropertyName = "Image";
            this.dataGridViewImageColumn1.HeaderText = "";
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewImageColumn2
            // 
            this.dataGridViewImageColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewImageColumn2.DataPropertyName = "Image";
            this.dataGridViewImageColumn2.FillWeight = 106.599F;
            this.dataGridViewImageColumn2.HeaderText = "";
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            this.dataGridViewImageColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewImageColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dataGridViewImageColumn2.Width = 40;
            // 
            // BlankUploadDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._dgvDetails);
            this.Controls.Add(this.panel2);
            this.Name = "BlankUploadDetail";
            this.Size = new System.Drawing.Size(1000, 482);
            ((System.ComponentModel.ISupportInitialize)(this._dgvDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._fileTransferInfoItemBS)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Nested type: FileTransferInfoItem

        /// <summary>
        /// Exposes one ITransferInfo as bindable properties. Change notices are raised through
        /// DoInvoke on the owning control.
        /// </summary>
        public class FileTransferInfoItem : INotifyPropertyChanged
        {
            /// <summary>
            /// Replaced by Update, so every property reads whichever info object was passed in
            /// last.
            /// </summary>
            private ITransferInfo _ti;
            /// <summary>
            /// Owning control whose DoInvoke wraps each batch of change notices.
            /// </summary>
            private readonly Control _control;

            /// <summary>
            /// Swaps in the new info and refreshes every property that can change. Name, Type and
            /// Key are not refreshed.
            /// </summary>
            public void Update(ITransferInfo ti)
            {
                // Assigned before the notices are raised, so the bound columns read the new
                // values.
                _ti = ti;

                _control.DoInvoke(new Action(() =>
                {
                    OnPropertyChanged(nameof(TransferStatus));
                    OnPropertyChanged(nameof(UploadedProcent));
                    OnPropertyChanged(nameof(CommentPPE));
                    OnPropertyChanged(nameof(CommentRCOI));
                    OnPropertyChanged(nameof(Image));
                    OnPropertyChanged(nameof(DeleteOnClient));
                    OnPropertyChanged(nameof(LastChange));
                }));
            }

            public FileTransferInfoItem(ITransferInfo ti, Control control)
            {
                _ti = ti;
                _control = control;

                // A status change refreshes status, time and icons. A comment change refreshes
                // only the two comment columns.
                ti.OnStatusChange += () => _control.DoInvoke(new Action(() =>
                {
                    OnPropertyChanged(nameof(TransferStatus));
                    OnPropertyChanged(nameof(LastChange));
                    OnPropertyChanged(nameof(Image));
                    OnPropertyChanged(nameof(LastChange));
                    OnPropertyChanged(nameof(DeleteOnClient));
                }));
                // The string passed with the event is not used. Both comment columns are read
                // again from the current _ti.
                ti.OnCommentChange += (s) => _control.DoInvoke(new Action(() =>
                {
                    OnPropertyChanged(nameof(CommentPPE));
                    OnPropertyChanged(nameof(CommentRCOI));
                }));
            }

            /// <summary>
            /// Returns the current info object. GetSelectedItems hands this out for selected rows.
            /// </summary>
            public ITransferInfo TransferInfo => _ti;

            public DateTime LastChange => _ti.LastChange;
            public string Type => EnumExtensions.GetDescription(_ti.TypeFile, ", ");
            public TypeFile FileType => _ti.TypeFile;
            public string ExamDate => _ti.ExamDate.ToString("dd.MM.yyyy");
            public string Name => _ti.Name;
            public Guid Key => _ti.Key;
            /// <summary>
            /// The bound column formats this with N2, so 45.5 is shown as 45.50, with the current
            /// culture's separator.
            /// </summary>
            public decimal UploadedProcent => _ti.UploadedProcent;

            /// <summary>
            /// Undefined shows a fixed text instead of the enum description.
            /// </summary>
            public string TransferStatus =>
                _ti.TransferStatus == FileTransferStatus.Undefined ? "Отсутствует" : EnumExtensions.GetDescription(_ti.TransferStatus, ", ");

            public string CommentPPE => _ti.CommentPPE;
            /// <summary>
            /// Not bound to a column. It is read by the formatting handlers and written by the
            /// selection handler.
            /// </summary>
            public bool IsBold { get => _ti.IsBold; set => _ti.IsBold = value; }
            public string CommentRCOI => _ti.CommentRCOI;
            /// <summary>
            /// Worked out again on every read, so a status change shows up once PropertyChanged for
            /// Image reaches the grid.
            /// </summary>
            public Bitmap Image => GetStateImage(_ti);
            /// <summary>
            /// All bits of Locked must be set to show the empty icon.
            /// </summary>
            public Bitmap DeleteOnClient => (_ti.SystemStatus & FileSystemStatus.Locked) == FileSystemStatus.Locked
                ? Resources.empty_16
                : Resources.clip_16;

            /// <summary>
            /// DeleteOnService wins over any transfer status. Statuses not listed fall back to the
            /// Success icon.
            /// </summary>
            private Bitmap GetStateImage(ITransferInfo transferInfo)
            {
                // Checked before the transfer status. For example, a Transfering entry that has
                // the DeleteOnService bit still shows the DeleteOnService icon, not the arrow.
                if ((transferInfo.SystemStatus & FileSystemStatus.DeleteOnService) == FileSystemStatus.DeleteOnService)
                    return Resources.DeleteOnService_16;

                switch (transferInfo.TransferStatus)
                {
                    case FileTransferStatus.Success: return Resources.OK216;
                    case FileTransferStatus.Transfering: return Resources.Arrow16;
                    case FileTransferStatus.Pause: return Resources.pause16;
                    default: return Resources.OK216;
                }
            }

            /// <summary>
            /// The binding layer subscribes to this event to refresh a single row. With no
            /// subscriber, the notices do nothing.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            protected virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
