/*
 * A JSON-serializable record holding a serial number, a timestamp, particle and decimal readings,
 * fit-factor limits and pass flags, written with a fixed "#Type" tag and with Date in yyyy-MM-dd
 * HH:mm:ss form. Equality with another instance is delegated to
 * Utils.PublicInstancePropertiesEqual, and the hash uses only SerialNumber and Date, which is what
 * Database.Union relies on when merging lists of these records.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace FitTest
{
    public class Daily : ICloneable
    {
        [JsonProperty(PropertyName = "#Type")]
        public string type
        {
            get { return "MaskFit.Models.Database.Daily"; }
        }
        public string SerialNumber { get; set; }
        [JsonConverter(typeof(DateTimeConverter_yMdHms))] public DateTime? Date { get; set; }
        public float Particle { get; set; }
        public decimal Zero { get; set; }
        public decimal MaximumFitFactor { get; set; }
        public decimal Ambient { get; set; }
        public decimal Sample { get; set; }
        public decimal MinimumFitFactor { get; set; }
        public string DbInfo { get; set; }
        public string Future1 { get; set; }
        public string Future2 { get; set; }
        public bool N95Compliant { get; set; }
        public bool Pass { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as Daily;
            if (other != null)
            {
                return Utils.PublicInstancePropertiesEqual(this, other);
            }
            return false;
        }

        /// <summary>
        /// Built from fields that Equals also compares, so equal checks share a hash and
        /// Database.Union drops the duplicates.
        /// </summary>
        public override int GetHashCode()
        {
            return System.HashCode.Combine(SerialNumber, Date);
        }

        public object Clone()
        {
            // Every member is a string, number, bool or nullable DateTime, so this shallow copy
            // shares nothing that can be changed in place.
            return this.MemberwiseClone();
        }
    }
}
