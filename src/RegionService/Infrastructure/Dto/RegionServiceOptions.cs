/*
 * Plain settings holder with an auth server string, timing and chunk-size integers, and an
 * optional region time-zone offset.
 */
namespace RegionService.Infrastructure.Dto
{
    public class RegionServiceOptions
    {
        public string AuthServer { get; set; }
        public int RequestTime { get; set; }
        public int ChunkSize { get; set; }
        public int CheckComplectSeconds { get; set; }

        /// <summary>
        /// Nullable, so a missing offset is kept distinct from zero.
        /// </summary>
        public double? RegionTimeZone { get; set; }

        public int SeatingRefresh { get; set; }
    }
}
