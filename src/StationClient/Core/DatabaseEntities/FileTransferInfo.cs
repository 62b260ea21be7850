/*
 * Persisted record of one file sent from a station, holding its length, hash, transfer and
 * file-system status, exam details and per-auditory rows. Loading stores the bytes through the
 * station file service and marks the record Loaded. Each status setter saves the record and, if it
 * can then be read back by key, queues a background upload when NeedUpload allows. It then raises
 * OnStatusChange. Equality and hashing rest on Hash alone.
 */
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Services;
using RegionService.Infrastructure.Enums;
using StationClient.Core.Core;
using StationClient.Core.Core.Upload;
using StationClient.Core.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace StationClient.Core.DatabaseEntities
{
	public class FileTransferInfo : DatasourceEnity, ITransferInfo
	{
		private string _file;
		public FileTransferInfo()
		{
			// The hash constructor leaves Auditory unset, which is why the count properties below
			// check for null.
			this.Auditory = new List<FileTransferInfoAuditory>();
		}

		public event Action OnStatusChange;
        public event Action<string> OnCommentChange;
		
		public long Length { get; private set; }
		public FileTransferStatus TransferStatus { get; private set; }
		public FileSystemStatus SystemStatus { get; private set; }
		public DateTime LastChange { get; set; }
		public Guid TransferKey => Key;
		public string Hash { get; private set; }
		public string Name { get; set; }

		public long LastBlockUploaded { get; set; }
		public TypeFile TypeFile { get; set; }
		public DateTime ExamDate { get; set; }
		public int SubjectCode { get; set; }
		public string SubjectName { get; set; }
		public string CommentPPE { get; set; }
		public string CommentRCOI { get; set; }
		public DateTime CreateDate { get; set; }
		public int RegionCode { get; set; }
		public int MsuCode { get; set; }
		public int StationCode { get; set; }

		public bool IsBold { get; set; }

		public List<FileTransferInfoAuditory> Auditory { get; set; }
		public int AuditoryCount
		{
			get
			{
				if (this.Auditory != null)
				{
					return this.Auditory.Count;
				}
				return 0;
			}
		}

		public int WorksCount
		{
			get
			{
				if (this.Auditory != null)
				{
					// Sums the blanks over all auditory rows; rows with 10 and 5 give 15.
					return this.Auditory.Sum(a => a.RegistrationBlanks);
				}
				return 0;
			}
		}

		public bool Checked
		{
			get
			{
				if (this.Auditory != null)
				{
					// All is true on an empty list, so a record with no auditory rows counts as
					// checked, while a null list gives false.
					return this.Auditory.All(a => a.IsCorrected);
				}
				return false;
			}
		}

		/// <summary>
		/// Resolved through the file service from Key on every read.
		/// </summary>
		public string Path => AutofacBuilder.Get<IStationFileService>().GetPath(Key);
		public bool FileExist => System.IO.File.Exists(Path);

		public string File
		{
			get
			{
				return this._file;
			}
			set
			{
				this._file = value;

				// Name follows File, so "C:\\a\\b.zip" sets Name to "b.zip"; FileInfo throws on a
				// null or empty path.
				var fileInfo = new FileInfo(File);
				this.Name = fileInfo.Name;
			}
		}
		/// <summary>
		/// For 512 of 2048 blocks this gives 25; when Length is 0 the decimal division throws.
		/// </summary>
		public decimal UploadedProcent => (decimal)LastBlockUploaded * 100 / Length;

		private IFileUploaderQueue Uploader => AutofacBuilder.Get<IFileUploaderQueue>();

		public FileTransferInfo(string hash)
		{
			this.Hash = hash;
			this.IsBold = true;
		}

		/// <summary>
		/// The caller supplies the hash here, whereas the byte-array overload computes it from the
		/// stored file.
		/// </summary>
		public void LoadFile(string filePath, string md5)
		{
			var fileService = AutofacBuilder.Get<IStationFileService>();
			fileService.SaveToTemp(filePath, Key);
			Length = fileService.GetLength(Key);
			Hash = md5;
			TransferStatus = FileTransferStatus.Loaded;
		}

		public void LoadFile(byte[] file)
		{
			var fileService = AutofacBuilder.Get<IStationFileService>();
			fileService.SaveToTemp(file, Key);
			Length = fileService.GetLength(Key);
			Hash = fileService.GetHash(Key);
			TransferStatus = FileTransferStatus.Loaded;
		}

		public bool NeedUpload()
		{
			switch (TransferStatus)
			{
				case FileTransferStatus.Loaded:
				case FileTransferStatus.Ready:
				case FileTransferStatus.Uploaded:
				// Only this exact flag combination matches; any other combination with Uploaded
				// falls to default.
				case FileTransferStatus.Uploaded | FileTransferStatus.Accepted:
					return true;
				default:
					return false;
			}
		}

		public void SetTransferStatus(FileTransferStatus status)
		{
			// An unchanged status does nothing: no save, no upload and no event.
			if (this.TransferStatus != status)
			{
				this.TransferStatus = status;
				this.LastChange = TimeService.ServerTime();
				AutofacBuilder.Get<IDatasourceService>().Save(this);
                // The upload is queued only if the saved record can be read back by its key.
                if (AutofacBuilder.Get<IDatasourceService>().Get<FileTransferInfo>(x => x.Key == this.TransferKey) != null)
				{
					// NeedUpload is evaluated when the work item runs, so it sees the status at
					// that time, not at queuing.
					TaskPool.WorkItem(() =>
					{
						if (NeedUpload())
						{
							Uploader.Upload(this);
						}
					});
				}

				if (this.OnStatusChange != null)
				{
					this.OnStatusChange();
				}
			}
		}

		public void SetSystemStatus(FileSystemStatus status)
		{
			// Flags only accumulate: with A set, adding A does nothing and adding B gives A|B; no
			// bit is cleared here.
			if ((this.SystemStatus & status) != status)
			{
				this.SystemStatus = this.SystemStatus | status;
				AutofacBuilder.Get<IDatasourceService>().Save(this);
				if (AutofacBuilder.Get<IDatasourceService>().Get<FileTransferInfo>(x => x.Key == this.TransferKey) != null)
				{
					TaskPool.WorkItem(() =>
					{
						if (NeedUpload())
						{
							Uploader.Upload(this);
						}
					});
				}

				if (this.OnStatusChange != null)
				{
					this.OnStatusChange();
				}
			}
		}

		public void UpdateItem(FileTransferStatus status, DateTime lastChange, string commentRcoi, FileSystemStatus systemStatus)
		{
            // A change in the comment alone does not trigger an update, but when one happens a
            // changed comment marks the row bold.
            if (this.TransferStatus != status || LastChange != lastChange || this.SystemStatus != systemStatus)
			{
			    if (CommentRCOI != commentRcoi)
			    {
					this.IsBold = true;
				}

                this.TransferStatus = status;
				this.LastChange = lastChange;
				this.CommentRCOI = commentRcoi;
				this.SystemStatus = systemStatus;
				AutofacBuilder.Get<IDatasourceService>().Save(this);
				if (AutofacBuilder.Get<IDatasourceService>().Get<FileTransferInfo>(x => x.Key == this.TransferKey) != null)
				{
					TaskPool.WorkItem(() =>
					{
						if (NeedUpload())
						{
							Uploader.Upload(this);
						}
					});
				}

				if (this.OnStatusChange != null)
				{
					this.OnStatusChange();
				}

			    // Raised on every update, even when the comment stayed the same.
			    if (this.OnCommentChange != null)
			    {
			        this.OnCommentChange(CommentRCOI);
			    }
			}
		}

		public override bool Equals(object obj)
		{
			return this.Equals(obj as FileTransferInfo);
		}
		protected bool Equals(FileTransferInfo other)
		{
			if (other == null)
			{
				return false;
			}
			// Two records with the same hash are equal whatever their keys, and two null hashes
			// are equal.
			return string.Equals(this.Hash, other.Hash);
		}
		
		public override int GetHashCode()
		{
			if (Hash == null)
			{
				return 0;
			}
			return this.Hash.GetHashCode();
		}
	}
}
