/*
 * Holds one settable nullable date, SelectedExam, which stays null until assigned.
 */
using System;

namespace StationClient.Core.Utils
{
    public class SelectedExamHelper: ISelectedExamHelper
    {
        public DateTime? SelectedExam { get; set; }
    }
}
