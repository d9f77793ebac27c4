/*
 * Holds one respirator entry from the mask table; FfPassLevel is required here, while the same
 * column on FitTestRecord may be null, and the flag columns stay as raw bytes.
 */
#nullable disable

namespace Taldetra
{
    public partial class MaskRecord
    {
        public long Id { get; set; }
        public string MaskManufacturer { get; set; }
        public string MaskModel { get; set; }
        public string MaskStyle { get; set; }
        public string Approval { get; set; }
        public long FfPassLevel { get; set; }
        public byte[] N95 { get; set; }
        public string MaskDescription { get; set; }
        public byte[] AutoDescription { get; set; }
    }
}
