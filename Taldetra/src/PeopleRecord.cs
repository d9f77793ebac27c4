/*
 * Holds one person: name, identification, company, location and a note, plus four custom label and
 * value pairs and an Inactive flag kept as raw bytes.
 */
#nullable disable

namespace Taldetra
{
    public partial class PeopleRecord
    {
        public long Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string IdNumber { get; set; }
        public string Company { get; set; }
        public string Location { get; set; }
        public string Note { get; set; }
        /// <summary>
        /// Each custom slot stores its own label next to its value in this row.
        /// </summary>
        public string Custom1Label { get; set; }
        public string Custom1Data { get; set; }
        public string Custom2Label { get; set; }
        public string Custom2Data { get; set; }
        public string Custom3Label { get; set; }
        public string Custom3Data { get; set; }
        public string Custom4Label { get; set; }
        public string Custom4Data { get; set; }
        public byte[] Inactive { get; set; }
    }
}
