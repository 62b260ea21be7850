/*
 * Folder roles, given distinct bit values.
 */
namespace RegionService.Infrastructure.Enums
{
    public enum FolderType
    {
        ToDownload   = 0x01,
        ToSave       = 0x02
    }
}
