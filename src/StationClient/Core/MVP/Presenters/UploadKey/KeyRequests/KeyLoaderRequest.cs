/*
 * Fetches a reserve key for the selected exam from the remote key service. GetKey fills the
 * caller's ReserveKeyArgs with the exam date from the selected-exam helper and the station and
 * region codes from the authorization helper. It then runs GetReserveKey through the manager and
 * returns the resulting byte array and string pair.
 */
namespace StationClient.Core.MVP.Presenters.UploadKey.KeyRequests
{
    using StationClient.Core.CheckConnectors;
    using StationClient.Core.Utils;
    using ClientConnectors.Entities;
    using ClientConnectors.ServiceInterfaces;
    using System;

    public class KeyLoaderRequest : IKeyLoaderRequest
    {
        private readonly IQualeRexManager _qualeRexManager;
        private readonly IAuthorizationHelper _authorizationHelper;
        private readonly ISelectedExamHelper _selectedExamHelper;

        public KeyLoaderRequest(IQualeRexManager qualeRexManager, IAuthorizationHelper authorizationHelper,
            ISelectedExamHelper selectedExamHelper)
        {
            _qualeRexManager = qualeRexManager;
            _authorizationHelper = authorizationHelper;
            _selectedExamHelper = selectedExamHelper;
        }

        public Tuple<byte[], string> GetKey(ReserveKeyArgs arg)
        {
            // SelectedExam is nullable and .Value throws InvalidOperationException when no exam is
            // selected, so an exam must be chosen before this is called; the passed args object is
            // changed in place.
            arg.ExamDate = _selectedExamHelper.SelectedExam.Value;
            arg.StationCode = _authorizationHelper.StationCode;
            arg.RegionCode = _authorizationHelper.RegionCode;

            return _qualeRexManager.Execute<IKeyService, Tuple<byte[], string>>(c => c.GetReserveKey(arg), false, 120);
        }
    }
}
