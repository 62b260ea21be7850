/*
 * Datasource record storing a Pass string for a given exam date.
 */
using Evvetia.Common.Services;
using System;

namespace StationClient.Core.DatabaseEntities
{
    public class KeyPassword : DatasourceEnity
    {
        public DateTime ExamDate { get; set; }

        public string Pass { get; set; }
    }
}
