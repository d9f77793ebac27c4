/*
 * Holds one test protocol's timing and settings, with its exercise steps reachable through the
 * ExerciseRecord collection.
 */
using System.Collections.Generic;

#nullable disable

namespace Taldetra
{
    public partial class ProtocolRecord
    {
        /// <summary>
        /// Starts ExerciseRecord as an empty set so code can add steps to a new protocol without a
        /// null check.
        /// </summary>
        public ProtocolRecord()
        {
            ExerciseRecord = new HashSet<ExerciseRecord>();
        }

        public long Id { get; set; }
        public string ProtocolName { get; set; }
        public string ProtocolModel { get; set; }
        public long AmbientPurge { get; set; }
        public long AmbientSample { get; set; }
        public long MaskPurge { get; set; }
        public long NumExercises { get; set; }
        public string Period { get; set; }
        public byte[] EndOnFail { get; set; }
        public long Algorithm { get; set; }
        public byte[] N95 { get; set; }

        public virtual ICollection<ExerciseRecord> ExerciseRecord { get; set; }
    }
}
