/*
 * Checks that ScheduleManager, given the OGE region and subject sources, lists regions and
 * subjects with unique codes and the expected names for a few known codes.
 */
namespace StationClientOge.Tests;

using System.Linq;
using Scheduler.Core;
using Scheduler.Oge;
using Xunit;

public class ScheduleManagerTests
{
  private static readonly ScheduleManager Manager = new ScheduleManager(new RegionSourceOge(), new SubjectSourceOge());

  [Fact]
  public void RegionsAreTheRussianRegionsByCode()
  {
    var regions = Manager.GetRegions();
    // Equal counts before and after Distinct mean no code appears twice; every region code must
    // also lie within 1 to 99.
    Assert.Equal(regions.Count, regions.Select(r => r.RegionCode).Distinct().Count());
    Assert.All(regions, r => Assert.InRange(r.RegionCode, 1, 99));
    Assert.Equal("Республика Адыгея", regions.Single(r => r.RegionCode == 1).RegionName);
    Assert.Equal("Москва", regions.Single(r => r.RegionCode == 77).RegionName);
    Assert.Equal("Севастополь", regions.Single(r => r.RegionCode == 92).RegionName);
  }

  [Fact]
  public void SubjectsAreTheOgeSubjectsByCode()
  {
    var subjects = Manager.GetSubjects();
    Assert.Equal(subjects.Count, subjects.Select(s => s.SubjectCode).Distinct().Count());
    Assert.Equal("Русский язык", subjects.Single(s => s.SubjectCode == 1).SubjectName);
    Assert.Equal("Математика", subjects.Single(s => s.SubjectCode == 2).SubjectName);
    Assert.Equal("Литература", subjects.Single(s => s.SubjectCode == 18).SubjectName);
  }
}
