/*
 * Holds one daily check reading per instrument serial number, with the date kept as raw bytes and
 * only Classifier allowed to be null.
 */
#nullable disable

namespace Taldetra
{
    public partial class DailyCheckRecord
    {
        public long Id { get; set; }
        public string SerialNumber { get; set; }
        public byte[] Date { get; set; }
        public long Particle { get; set; }
        public long? Classifier { get; set; }
        public long Zero { get; set; }
        public long MaxFf { get; set; }
        public byte[] N95 { get; set; }
    }
}
