/*
 * Holds one custom field: a label, four flag columns kept as raw byte arrays, and option strings.
 */
#nullable disable

namespace Taldetra
{
    public partial class CustomFieldRecord
    {
        public long Id { get; set; }
        public string LabelName { get; set; }
        public byte[] Required { get; set; }
        public byte[] Enabled { get; set; }
        public byte[] Combo { get; set; }
        public byte[] Active { get; set; }
        /// <summary>
        /// Options sit in ten fixed numbered columns rather than a collection, so a field can hold
        /// at most ten choices.
        /// </summary>
        public string Option0 { get; set; }
        public string Option1 { get; set; }
        public string Option2 { get; set; }
        public string Option3 { get; set; }
        public string Option4 { get; set; }
        public string Option5 { get; set; }
        public string Option6 { get; set; }
        public string Option7 { get; set; }
        public string Option8 { get; set; }
        public string Option9 { get; set; }
    }
}
