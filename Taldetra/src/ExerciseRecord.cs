/*
 * Holds one exercise step; Number orders it within its protocol, and ProtocolId, when set, ties it
 * to the ProtocolRecord reached through Protocol.
 */
#nullable disable

namespace Taldetra
{
    public partial class ExerciseRecord
    {
        public long Id { get; set; }
        public long Number { get; set; }
        public string Exercise { get; set; }
        public long MaskSample { get; set; }
        public bool? Exclude { get; set; }
        public long? ProtocolId { get; set; }

        public virtual ProtocolRecord Protocol { get; set; }
    }
}
