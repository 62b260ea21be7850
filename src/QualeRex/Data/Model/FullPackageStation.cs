/*
 * Entity linking one station to one full package, with that pair's status and an optional
 * last-modified time. The unique index UX_FullPackageId_Station spans both foreign keys, so a
 * package and station pair can appear at most once.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;

namespace QualeRex.Data.Model
{
    [Table(nameof(FullPackageStation))]
    public class FullPackageStation : BaseTable
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public override int Id { get; set; }

        [ForeignKey(nameof(Station))]
        [Index("UX_FullPackageId_Station", IsUnique = true, Order = 1)]
        public int StationId { get; set; }
        public Stations Station { get; set; }

        [ForeignKey(nameof(FullPackage))]
        [Index("UX_FullPackageId_Station", IsUnique = true, Order = 0)]
        public int FullPackageId { get; set; }
        public FullPackage FullPackage { get; set; }

        public DateTime? LastModifydDate { get; set; }
        public FullPackageStatuses Status { get; set; }

    }
}
