/*
 * Datasource entity pairing a region code with its name. It supplies display text for pickers and
 * value equality over both fields.
 */
using Evvetia.Common.Services;
using System;

namespace StationClient.Core.DatabaseEntities
{
    public class Region : DatasourceEnity
    {
        public int RegionCode { get; set; }
        public string RegionName { get; set; }

        public Region()
        {            
        }

        public Region(int regionCode, string regionName)
        {
            RegionCode = regionCode;
            RegionName = regionName;
        }

        public string RegionNameString()
        {
            if (String.IsNullOrEmpty(RegionName))
            {
                // Placeholder text shown whenever the name is null or empty, whatever the code.
                return "Выберите регион...";
            }
            else
            {
                // Code 77 with a name gives "77 - " followed by that name.
                return String.Format("{0} - {1}", RegionCode, RegionName);
            }
        }

        public override string ToString()
        {
            return RegionNameString();
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Region);
        }
        protected bool Equals(Region other)
        {
            if (other == null)
            {
                return false;
            }

            return this.RegionCode == other.RegionCode && string.Equals(this.RegionName, other.RegionName);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Unchecked lets the multiplication wrap on overflow; a null name contributes 0,
                // matching Equals treating two null names as equal.
                return (RegionCode * 397) ^ (RegionName != null ? RegionName.GetHashCode() : 0);
            }
        }

    }
}
