/*
 * View contract for choosing act files to upload and for showing related data: software versions,
 * upload history, already uploaded reports by hash and full packages.
 */
using System;
using System.Collections.Generic;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.ProtocolEntities;

namespace StationClient.Core.MVP.Interfaces.DocumentUploads
{
    public interface IActUploadSelector : IView
    {
        string[] FileNames { get; }

        /// <summary>
        /// Each entry pairs a string key with raw file bytes and the BaseReport that goes with
        /// them.
        /// </summary>
        KeyValuePair<string, Tuple<byte[], BaseReport>>[] Data { get; }

        void Clear();

        void UpdateSoftVersion(SoftVersionDto[] softVersions);

        void UpdateUploadedHistory(UploadHistory[] uploadedHistory);

        void UpdateUploadedBaseReports(string[] hashes);

        void UpdateFullPackages(FullPackageDto[] fullPackages);

        void RefreshVisibility(bool enableSendActs);
    }
}
