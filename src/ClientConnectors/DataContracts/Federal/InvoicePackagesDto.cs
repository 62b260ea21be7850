/*
 * Holds transfer types for invoice work: the per-package data contract, two plain enums of invoice
 * states and directions, and an argument class with region, station and password. The enums have
 * no explicit values, so their members are numbered from zero in declaration order. Reordering
 * them therefore changes every number already stored or sent.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Evvetia.Common.Infrastructure.Enums;

namespace ClientConnectors.DataContracts.Federal
{
    /// <summary>
    /// One invoice package; when Package is filled its contents travel inline as bytes, so large
    /// files increase the message size.
    /// </summary>
    [DataContract]
    public class InvoicePackagesDto
    {
        [DataMember]
        public int InvoicePackageId { get; set; }

        [DataMember]
        public string PackageNumber { get; set; }

        [DataMember]
        public int? NumberCount { get; set; }

        [DataMember]
        public int? RegionCode { get; set; }

        [DataMember]
        public string PackagePath { get; set; }

        /// <summary>
        /// FileLength is an int, so it cannot hold sizes above int.MaxValue bytes. FullPackageDto
        /// uses a long for the same name.
        /// </summary>
        [DataMember]
        public int FileLength { get; set; }

        [DataMember]
        public string PackageHash { get; set; }

        [DataMember]
        public byte[] Package { get; set; }

        [DataMember]
        public string FileName { get; set; }
    }

    public enum InvoiceStatus
    {
        Created,
        Processing,
        Processed,
        Closed,
        StatusCreating,
        Error,

    }

    public enum InvoiceTypes
    {
        Recieved,
        Send,
    }

    /// <summary>
    /// This InvoicesArg is a different type from the one in ClientConnectors.ServiceInterfaces. The
    /// namespace a file imports decides which one it uses.
    /// </summary>
    [DataContract]
    public class InvoicesArg
    {
        [DataMember]
        public int RegionCode { get; set; }

        [DataMember]
        public int StationCode { get; set; }

        [DataMember]
        public string Password { get; set; }

    }
}
