using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Evvetia.Common.Dialog
{
    /// <summary>
    /// Выбор съёмного накопителя: lists the removable drives that are ready.
    /// </summary>
    public partial class SelectDriveDialog : Form
    {
        public SelectDriveDialog()
        {
            InitializeComponent();
        }

        public string HeaderText
        {
            get => _lblHeader.Text;
            set => _lblHeader.Text = value;
        }

        /// <summary>Root of the chosen drive (DriveInfo.Name); null when none is chosen.</summary>
        public string SelectedDrive => (_lbDrives.SelectedItem as DriveItem)?.Drive.Name;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            RefreshDrives();
        }

        private void RefreshDrives()
        {
            _lbDrives.Items.Clear();
            foreach (var drive in DriveInfo.GetDrives().Where(x => IsRemovable(x) && x.IsReady))
                _lbDrives.Items.Add(new DriveItem(drive));
            if (_lbDrives.Items.Count > 0)
                _lbDrives.SelectedIndex = 0;
            _btnOk.Enabled = _lbDrives.SelectedItem != null;
        }

        /// <summary>
        /// Mono on Linux reports every disk, a USB stick too, as Fixed; there a drive mounted where
        /// removable media are mounted (/media, /run/media) counts as removable.
        /// </summary>
        private static bool IsRemovable(DriveInfo drive)
        {
            return drive.DriveType == DriveType.Removable ||
                   Environment.OSVersion.Platform == PlatformID.Unix &&
                   (drive.Name.StartsWith("/media/", StringComparison.Ordinal) || drive.Name.StartsWith("/run/media/", StringComparison.Ordinal));
        }

        private void _lbDrives_SelectedIndexChanged(object sender, EventArgs e)
        {
            _btnOk.Enabled = _lbDrives.SelectedItem != null;
        }

        private void _btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshDrives();
        }

        private class DriveItem
        {
            public DriveItem(DriveInfo drive)
            {
                Drive = drive;
            }

            public DriveInfo Drive { get; }

            public override string ToString()
            {
                return string.IsNullOrEmpty(Drive.VolumeLabel) ? Drive.Name : $"{Drive.Name} ({Drive.VolumeLabel})";
            }
        }
    }
}
