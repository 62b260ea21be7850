// Stand-in for the federal portal's LogUploadDataService.svc: a station's confirmation that its blanks are sent.
using ClientConnectors.DataContracts.Federal;

namespace StandInServers.Services
{
    public partial class LogUploadDataService
    {
        public void ConfirmUpload(LogUploadConfirmationDto uploadConfirmation)
        {
            _standIn.Store.Change(s => s.UploadConfirmations.Add(uploadConfirmation));
        }
    }
}
