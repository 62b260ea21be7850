// Stand-in for the federal portal: the full packages (internet packages and reserve PDF archives) it
// issues to stations, kept in state.json; their files are under fullpackages/ in the data folder.
using System;
using System.Collections.Generic;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;

namespace StandInServers
{
    public partial class State
    {
        /// <summary>Null until FullPackages.svc is first called, which makes the seeded ones.</summary>
        public List<FullPackage> FullPackages { get; set; }
    }

    /// <summary>
    /// One package file for one station and exam. The number is unique across both kinds, as the
    /// client names its local copy and changes the status by the number alone.
    /// </summary>
    public class FullPackage
    {
        public int Number { get; set; }

        public FullPackageType Type { get; set; }

        public int RegionCode { get; set; }

        public int StationCode { get; set; }

        public DateTime ExamDate { get; set; }

        public int SubjectCode { get; set; }

        public string SubjectName { get; set; }

        /// <summary>Name of the file under fullpackages/.</summary>
        public string FileName { get; set; }

        public long Length { get; set; }

        /// <summary>MD5 of the file, 32 lower-case hex digits.</summary>
        public string Hash { get; set; }

        /// <summary>Password of a PDF archive; null for an internet package.</summary>
        public string Password { get; set; }

        public FullPackageStatuses Status { get; set; }

        public DateTime CreateDate { get; set; }

        public DateTime? LastModifydDate { get; set; }
    }
}
