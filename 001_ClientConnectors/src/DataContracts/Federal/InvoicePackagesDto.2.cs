using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Evvetia.Common.Infrastructure.Enums;

namespace ClientConnectors.DataContracts.Federal
{
  using System;

  /// <summary>
  /// One invoice package; its contents travel inline as bytes, so large files increase the message
  /// size.
  /// </summary>
  [DataContract]
  public class InvoicePackagesDto
  {
    [DataMember]
    public string PackageNumber { get; set; }

    [DataMember]
    public byte[] Package { get; set; }

    [DataMember]
    public string FileName { get; set; }
  }

  /// <summary>
  /// Member order fixes the numeric values; inserting a member changes what existing stored values
  /// mean.
  /// </summary>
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

  [DataContract]
  public class InvoiceDto
  {

    [DataMember]
    public int Number { get; set; }

    [DataMember]
    public int RegionCode { get; set; }

    [DataMember]
    public int? StationCode { get; set; }

    [DataMember]
    public DateTime CreateDateUtc { get; set; }

    /// <summary>
    /// Counts of packages of size 5 and size 15 on this invoice.
    /// </summary>
    [DataMember]
    public int Package5Count { get; set; }

    [DataMember]
    public int Package15Count { get; set; }

    /// <summary>
    /// Null when the status is not known.
    /// </summary>
    [DataMember]
    public InvoiceStatus? Status { get; set; }

    [DataMember]
    public DateTime? CloseDateUtc { get; set; }

    [DataMember]
    public InvoicePackagesDto[] InvoicePackages { get; set; }
  }

  [DataContract]
  public class InvoicesArg
  {
    [DataMember]
    public int RegionCode { get; set; }

    [DataMember]
    public int StationCode { get; set; }

    /// <summary>
    /// Sent in plain form inside the argument.
    /// </summary>
    [DataMember]
    public string Password { get; set; }

  }
}
