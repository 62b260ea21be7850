/*
 * Ways of grouping saved blanks, from no grouping up to exam date with station code.
 */
namespace RegionService.Infrastructure.Enums
{
    public enum BlankSaveGroupType
    {
        None = 0,
        ByStation = 1,
        ByExamDateAndSubject = 2,
        ByExamDate = 3,
        ByExamDateAndStationCode = 4
    }
}
