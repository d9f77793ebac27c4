/*
 * Holds one protocol row as flat properties. These are its ID, name and model; the purge and
 * sample timings; twelve exercise slots numbered 1 to 12, each an exercise name, a nullable mask
 * sample and a nullable exclude flag; then the period, the algorithm and the end-on-fail flag.
 * Json.NET writes the read-only type property under "#Type" with a fixed value. Equals compares
 * every public property through Utils.PublicInstancePropertiesEqual. The hash uses only ProtocolID
 * and ProtocolName, which Equals also compares, so two equal protocols always share a hash.
 */
using Newtonsoft.Json;

namespace FitTest
{
    /// <summary>
    /// One test protocol: timings plus twelve numbered exercise slots, saved with a fixed type tag.
    /// </summary>
    public class Protocol
    {
        /// <summary>
        /// Has only a getter, so every instance reports the same tag whatever a loaded file held in
        /// it.
        /// </summary>
        [JsonProperty(PropertyName = "#Type")]
        public string type
        {
            get { return "MaskFit.Models.Database.Protocol"; }
        }

        /// <summary>
        /// One of the two fields the hash is built from; Equals also compares it, along with every
        /// other property.
        /// </summary>
        public int ProtocolID { get; set; }
        public string ProtocolName { get; set; }
        public string Model { get; set; }
        /// <summary>
        /// The nullable timings hold null when no value is set; object.Equals counts null as equal
        /// only to null.
        /// </summary>
        public int? AmbientPurge { get; set; }
        public int? AmbientSample { get; set; }
        public int? MaskPurge { get; set; }
        /// <summary>
        /// Slot 1 of twelve: each slot is the three properties that share a number, and code
        /// reading slot n must use that same n for all three.
        /// </summary>
        public string Exercise1 { get; set; }
        public int? MaskSample1 { get; set; }
        public bool? Exclude1 { get; set; }
        public string Exercise2 { get; set; }
        public int? MaskSample2 { get; set; }
        public bool? Exclude2 { get; set; }
        public string Exercise3 { get; set; }
        public int? MaskSample3 { get; set; }
        public bool? Exclude3 { get; set; }
        public string Exercise4 { get; set; }
        public int? MaskSample4 { get; set; }
        public bool? Exclude4 { get; set; }
        public string Exercise5 { get; set; }
        public int? MaskSample5 { get; set; }
        public bool? Exclude5 { get; set; }
        public string Exercise6 { get; set; }
        public int? MaskSample6 { get; set; }
        public bool? Exclude6 { get; set; }
        public string Exercise7 { get; set; }
        public int? MaskSample7 { get; set; }
        public bool? Exclude7 { get; set; }
        public string Exercise8 { get; set; }
        public int? MaskSample8 { get; set; }
        public bool? Exclude8 { get; set; }
        public string Exercise9 { get; set; }
        public int? MaskSample9 { get; set; }
        public bool? Exclude9 { get; set; }
        public string Exercise10 { get; set; }
        public int? MaskSample10 { get; set; }
        public bool? Exclude10 { get; set; }
        public string Exercise11 { get; set; }
        public int? MaskSample11 { get; set; }
        public bool? Exclude11 { get; set; }
        public string Exercise12 { get; set; }
        public int? MaskSample12 { get; set; }
        public bool? Exclude12 { get; set; }
        public int? Period { get; set; }
        public int? Algorithm { get; set; }
        /// <summary>
        /// A plain bool, unlike the nullable Exclude flags, so it is false when no value is set.
        /// </summary>
        public bool EndOnExFitFactorFail { get; set; }

        /// <summary>
        /// Equal only to another Protocol, as judged by Utils.PublicInstancePropertiesEqual.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as Protocol;
            if (other != null)
            {
                // Reflection covers every public instance property, including the constant type
                // tag, which always matches.
                return Utils.PublicInstancePropertiesEqual(this, other);
            }
            return false;
        }

        /// <summary>
        /// Built from fields that Equals also compares, so equal protocols share a hash and
        /// Database.Union drops the duplicates.
        /// </summary>
        public override int GetHashCode()
        {
            // Protocols that differ only in an exercise slot share a hash but are not equal;
            // Equals still tells them apart.
            return System.HashCode.Combine(ProtocolID, ProtocolName);
        }
    }
}
