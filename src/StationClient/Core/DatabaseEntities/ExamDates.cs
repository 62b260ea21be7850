/*
 * Datasource record storing an exam date together with a federal connection string.
 */
using Evvetia.Common.Services;
using System;

namespace StationClient.Core.DatabaseEntities
{
    public class ExamDates : DatasourceEnity
    {
        public string FederalConnectionString { get; set; }

        public DateTime ExamDate { get; set; }
    }
}
