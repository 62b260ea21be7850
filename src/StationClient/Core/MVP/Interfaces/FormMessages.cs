/*
 * Relays connection status and file-transfer changes to subscribers by raising the matching event.
 * Each raise method does nothing when no handler is attached.
 */
using System;
using Evvetia.DataTransfer;
using StationClient.Core.MVP.Interfaces.UploadKey;

namespace StationClient.Core.MVP.Interfaces
{
	public class FormMessages : IFormMessages
	{
		public event Action<ServerConnectionState, string> OnMessage;

		/// <summary>
		/// A call without a message passes null on to handlers.
		/// </summary>
		public void StatusMessage(ServerConnectionState state, string message = null)
		{
			if (OnMessage != null)
			{
				OnMessage(state, message);
			}
		}

		public event Action<Guid> OnFileTransferItemChange;

		public void FileTransferItemChange(Guid transferKey)
		{
			if (OnFileTransferItemChange != null)
			{
				OnFileTransferItemChange(transferKey);
			}
		}
	}
}
