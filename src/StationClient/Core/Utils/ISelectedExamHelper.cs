/*
 * Shares one nullable selected exam date that can be read and written.
 */
using System;

namespace StationClient.Core.Utils
{
    public interface ISelectedExamHelper
    {
        DateTime? SelectedExam { get; set; }
    }
}
