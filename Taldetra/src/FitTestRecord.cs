/*
 * Holds one fit test as a single flat row: test dates and results, the person, mask and protocol
 * details copied into the row, and twelve exercise slots of five columns each. The class has no
 * key or navigation property to a person, mask or protocol row. Columns are strings, nullable
 * longs or raw byte arrays, and no conversion happens here.
 */
#nullable disable

namespace Taldetra
{
    public partial class FitTestRecord
    {
        public long Id { get; set; }
        /// <summary>
        /// Dates and flag columns stay raw byte arrays here; this class parses none of them.
        /// </summary>
        public byte[] TestDate { get; set; }
        public byte[] DueDate { get; set; }
        public string Operator { get; set; }
        public string MaskSize { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Test results are nullable, so a row can hold a test with no ambient average, overall fit
        /// factor or pass value.
        /// </summary>
        public long? AvgAmbient { get; set; }
        public long? OverallFf { get; set; }
        public long? OverallPass { get; set; }
        public string SerialNumber { get; set; }
        public byte[] N95 { get; set; }
        /// <summary>
        /// Person columns repeat those of PeopleRecord except Id and Inactive, including the four
        /// custom label and data pairs.
        /// </summary>
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string IdNumber { get; set; }
        public string Company { get; set; }
        public string Location { get; set; }
        public string Note { get; set; }
        public string Custom1Label { get; set; }
        public string Custom1Data { get; set; }
        public string Custom2Label { get; set; }
        public string Custom2Data { get; set; }
        public string Custom3Label { get; set; }
        public string Custom3Data { get; set; }
        public string Custom4Label { get; set; }
        public string Custom4Data { get; set; }
        /// <summary>
        /// Mask columns repeat those of MaskRecord except Id and AutoDescription.
        /// </summary>
        public string MaskManufacturer { get; set; }
        public string MaskModel { get; set; }
        public string MaskStyle { get; set; }
        public string Approval { get; set; }
        /// <summary>
        /// FfPassLevel is nullable here although MaskRecord requires it, so readers must handle
        /// null.
        /// </summary>
        public long? FfPassLevel { get; set; }
        public string MaskDescription { get; set; }
        /// <summary>
        /// Protocol columns repeat those of ProtocolRecord, but the numeric settings are nullable
        /// here and the exercise steps are flattened into the numbered slots below.
        /// </summary>
        public string ProtocolName { get; set; }
        public string ProtocolModel { get; set; }
        public long? AmbientPurge { get; set; }
        public long? AmbientSample { get; set; }
        public long? MaskPurge { get; set; }
        public string Period { get; set; }
        public byte[] EndOnFail { get; set; }
        public long? Algorithm { get; set; }
        /// <summary>
        /// NumExercises is stored beside the twelve fixed slots; nothing in this class ties the two
        /// together.
        /// </summary>
        public long? NumExercises { get; set; }
        /// <summary>
        /// Slot n holds Exercise, MaskSample, Exclude, FitFactor and Pass for step n, numbered 1 to
        /// 12, the same numbering as the protocol slots.
        /// </summary>
        public string Exercise1 { get; set; }
        public long? MaskSample1 { get; set; }
        /// <summary>
        /// Exclude is raw bytes here, while ExerciseRecord keeps it as a nullable bool.
        /// </summary>
        public byte[] Exclude1 { get; set; }
        /// <summary>
        /// FitFactor and Pass exist only on the test row; protocol exercise rows carry no results.
        /// </summary>
        public long? FitFactor1 { get; set; }
        public byte[] Pass1 { get; set; }
        public string Exercise2 { get; set; }
        public long? MaskSample2 { get; set; }
        public byte[] Exclude2 { get; set; }
        public long? FitFactor2 { get; set; }
        public byte[] Pass2 { get; set; }
        public string Exercise3 { get; set; }
        public long? MaskSample3 { get; set; }
        public byte[] Exclude3 { get; set; }
        public long? FitFactor3 { get; set; }
        public byte[] Pass3 { get; set; }
        public string Exercise4 { get; set; }
        public long? MaskSample4 { get; set; }
        public byte[] Exclude4 { get; set; }
        public long? FitFactor4 { get; set; }
        public byte[] Pass4 { get; set; }
        public string Exercise5 { get; set; }
        public long? MaskSample5 { get; set; }
        public byte[] Exclude5 { get; set; }
        public long? FitFactor5 { get; set; }
        public byte[] Pass5 { get; set; }
        public string Exercise6 { get; set; }
        public long? MaskSample6 { get; set; }
        public byte[] Exclude6 { get; set; }
        public long? FitFactor6 { get; set; }
        public byte[] Pass6 { get; set; }
        public string Exercise7 { get; set; }
        public long? MaskSample7 { get; set; }
        public byte[] Exclude7 { get; set; }
        public long? FitFactor7 { get; set; }
        public byte[] Pass7 { get; set; }
        public string Exercise8 { get; set; }
        public long? MaskSample8 { get; set; }
        public byte[] Exclude8 { get; set; }
        public long? FitFactor8 { get; set; }
        public byte[] Pass8 { get; set; }
        public string Exercise9 { get; set; }
        public long? MaskSample9 { get; set; }
        public byte[] Exclude9 { get; set; }
        public long? FitFactor9 { get; set; }
        public byte[] Pass9 { get; set; }
        public string Exercise10 { get; set; }
        public long? MaskSample10 { get; set; }
        public byte[] Exclude10 { get; set; }
        public long? FitFactor10 { get; set; }
        public byte[] Pass10 { get; set; }
        public string Exercise11 { get; set; }
        public long? MaskSample11 { get; set; }
        public byte[] Exclude11 { get; set; }
        public long? FitFactor11 { get; set; }
        public byte[] Pass11 { get; set; }
        public string Exercise12 { get; set; }
        public long? MaskSample12 { get; set; }
        public byte[] Exclude12 { get; set; }
        public long? FitFactor12 { get; set; }
        public byte[] Pass12 { get; set; }
    }
}
