/*
 * A fit-test record that carries person, respirator and protocol fields and up to twelve exercise
 * results in one object, serialized as JSON under a fixed "#Type" tag. The numbered exercise,
 * sample, exclude, fit-factor and pass properties are views over five private twelve-slot arrays
 * whose setters turn null into a default, so the numeric and bool getters never return null.
 * TestDate and DueDate also have millisecond Unix epoch views that are not serialized. Equality is
 * delegated to a property helper, the hash uses names, ID, serial number and test date, and Clone
 * gives the copy its own arrays.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace FitTest
{
    public class FitTest : ICloneable, INotifyPropertyChanged
    {
        #region interface fields
        [JsonIgnore]
        private bool _IsSelected = false;
        [JsonIgnore]
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                _IsSelected = value;
                OnChanged("IsSelected");
            }
        }

        #endregion

        #region database fields by section
        /// <summary>
        /// Raised only by the IsSelected setter; edits to the record fields below notify nobody.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnChanged(string prop)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }

        /// <summary>
        /// Constant "#Type" tag; get-only, so reading JSON never changes it.
        /// </summary>
        [JsonProperty(PropertyName = "#Type")]
        public string type
        {
            get { return "MaskFit.Models.Database.FitTest"; }
        }

        // People
        [DisplayName("First")]
        public string FirstName { get; set; }
        /// <summary>
        /// DisplayName supplies the label shown for a property wherever the UI reads that
        /// attribute; the JSON still uses the property name.
        /// </summary>
        [DisplayName("Middle")]
        public string MiddleName { get; set; }
        [DisplayName("Last")]
        public string LastName { get; set; }
        [DisplayName("ID")]
        public string IdNumber { get; set; }
        [DisplayName("Organization")]
        public string Company { get; set; }
        [DisplayName("Location")]
        public string Location { get; set; }
        public string PeopleNote { get; set; }
        public string Custom1Label { get; set; }
        public string Custom1Data { get; set; }
        public string Custom2Label { get; set; }
        public string Custom2Data { get; set; }
        public string Custom3Label { get; set; }
        public string Custom3Data { get; set; }
        public string Custom4Label { get; set; }
        public string Custom4Data { get; set; }
        // Respirator
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        [DisplayName("Mask Style")]
        public string MaskStyle { get; set; }
        public string Approval { get; set; }
        /// <summary>
        /// A plain nullable that stays null when unset, unlike the numbered slots below.
        /// </summary>
        public float? FitFactorPassLevel { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Left out of written JSON while null, so a missing Class and a null Class read back the
        /// same.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? Class { get; set; }
        // Protocol
        [DisplayName("Protocol")]
        public string ProtocolName { get; set; }
        public string ProtocolModel { get; set; }
        public int? AmbientPurge { get; set; }
        public int? AmbientSample { get; set; }
        public int? MaskPurge { get; set; }

        /// <summary>
        /// Slot N maps to array index N-1. Exercise setters store "" for null, so an exercise reads
        /// null only before its first set.
        /// </summary>
        public string Exercise1 { get => _exercises[0]; set => _exercises[0] = value ?? ""; }
        /// <summary>
        /// Sample and exclude slots start at 0 and false and store those for null, so a JSON null
        /// reads back as 0 or false, never null.
        /// </summary>
        public int? MaskSample1 { get => _maskSamples[0]; set => _maskSamples[0] = value ?? 0; }
        public bool? Exclude1 { get => _excludes[0]; set => _excludes[0] = value ?? false; }
        public string Exercise2 { get => _exercises[1]; set => _exercises[1] = value ?? ""; }
        public int? MaskSample2 { get => _maskSamples[1]; set => _maskSamples[1] = value ?? 0; }
        public bool? Exclude2 { get => _excludes[1]; set => _excludes[1] = value ?? false; }
        public string Exercise3 { get => _exercises[2]; set => _exercises[2] = value ?? ""; }
        public int? MaskSample3 { get => _maskSamples[2]; set => _maskSamples[2] = value ?? 0; }
        public bool? Exclude3 { get => _excludes[2]; set => _excludes[2] = value ?? false; }
        public string Exercise4 { get => _exercises[3]; set => _exercises[3] = value ?? ""; }
        public int? MaskSample4 { get => _maskSamples[3]; set => _maskSamples[3] = value ?? 0; }
        public bool? Exclude4 { get => _excludes[3]; set => _excludes[3] = value ?? false; }
        public string Exercise5 { get => _exercises[4]; set => _exercises[4] = value ?? ""; }
        public int? MaskSample5 { get => _maskSamples[4]; set => _maskSamples[4] = value ?? 0; }
        public bool? Exclude5 { get => _excludes[4]; set => _excludes[4] = value ?? false; }
        public string Exercise6 { get => _exercises[5]; set => _exercises[5] = value ?? ""; }
        public int? MaskSample6 { get => _maskSamples[5]; set => _maskSamples[5] = value ?? 0; }
        public bool? Exclude6 { get => _excludes[5]; set => _excludes[5] = value ?? false; }
        public string Exercise7 { get => _exercises[6]; set => _exercises[6] = value ?? ""; }
        public int? MaskSample7 { get => _maskSamples[6]; set => _maskSamples[6] = value ?? 0; }
        public bool? Exclude7 { get => _excludes[6]; set => _excludes[6] = value ?? false; }
        public string Exercise8 { get => _exercises[7]; set => _exercises[7] = value ?? ""; }
        public int? MaskSample8 { get => _maskSamples[7]; set => _maskSamples[7] = value ?? 0; }
        public bool? Exclude8 { get => _excludes[7]; set => _excludes[7] = value ?? false; }
        public string Exercise9 { get => _exercises[8]; set => _exercises[8] = value ?? ""; }
        public int? MaskSample9 { get => _maskSamples[8]; set => _maskSamples[8] = value ?? 0; }
        public bool? Exclude9 { get => _excludes[8]; set => _excludes[8] = value ?? false; }
        public string Exercise10 { get => _exercises[9]; set => _exercises[9] = value ?? ""; }
        public int? MaskSample10 { get => _maskSamples[9]; set => _maskSamples[9] = value ?? 0; }
        public bool? Exclude10 { get => _excludes[9]; set => _excludes[9] = value ?? false; }
        public string Exercise11 { get => _exercises[10]; set => _exercises[10] = value ?? ""; }
        public int? MaskSample11 { get => _maskSamples[10]; set => _maskSamples[10] = value ?? 0; }
        public bool? Exclude11 { get => _excludes[10]; set => _excludes[10] = value ?? false; }
        public string Exercise12 { get => _exercises[11]; set => _exercises[11] = value ?? ""; }
        public int? MaskSample12 { get => _maskSamples[11]; set => _maskSamples[11] = value ?? 0; }
        public bool? Exclude12 { get => _excludes[11]; set => _excludes[11] = value ?? false; }
        /// <summary>
        /// Period keeps null, unlike Algorithm, which stores 0 for null.
        /// </summary>
        public int? Period { get; set; }
        public int? Algorithm { get => _algorithm; set => _algorithm = value ?? 0; }
        /// <summary>
        /// Field initializers run before any constructor body, so these arrays exist before a
        /// serializer sets the numbered properties; indices 0 to 11 serve Exercise1 to Exercise12,
        /// and a thirteenth slot would need all five arrays enlarged.
        /// </summary>
        private string[] _exercises = new string[12];
        private int[] _maskSamples = new int[12];
        private bool[] _excludes = new bool[12];
        private int _algorithm = 0;
        // Fit Test
        // An epoch is set as local time, the zone that the getters assume, so it reads back the same.
        [JsonIgnore]
        public long TestDateEpoch
        {
            // A null date gives 0. new DateTimeOffset(DateTime) applies the local offset to Local
            // or Unspecified values and zero to Utc ones, so a Utc and a Local value with the same
            // clock reading give different epochs.
            get => TestDate == null ? 0 : new DateTimeOffset(TestDate.Value).ToUnixTimeMilliseconds();
            // Setting 0 stores the Unix epoch instant as local time, not null, so 0 does not
            // round-trip back to a null date.
            set => TestDate = DateTimeOffset.FromUnixTimeMilliseconds(value).LocalDateTime;
        }
        [JsonIgnore]
        public long DueDateEpoch
        {
            get => DueDate == null ? 0 : new DateTimeOffset(DueDate.Value).ToUnixTimeMilliseconds();
            set => DueDate = DateTimeOffset.FromUnixTimeMilliseconds(value).LocalDateTime;
        }
        /// <summary>
        /// Each date has its own JSON format: TestDate full date and time, TestTime hours and
        /// minutes, DueDate the date alone; the epoch views above are JsonIgnore'd so they do not
        /// duplicate these.
        /// </summary>
        [JsonConverter(typeof(DateTimeConverter_yMdHms))]
        [DisplayName("Test Date")]
        public DateTime? TestDate { get; set; }
        [JsonConverter(typeof(DateTimeConverter_Hm))]
        public DateTime? TestTime { get; set; }
        [JsonConverter(typeof(DateTimeConverter_yMd))]
        [DisplayName("Due Date")]
        public DateTime? DueDate { get; set; }
        public string Operator { get; set; }
        [DisplayName("Size")]
        public string MaskSize { get; set; }

        /// <summary>
        /// Fit factors and pass flags follow the slot pattern: index N-1, with null stored as 0.0
        /// or false.
        /// </summary>
        public double? FitFactor1 { get => _fitFactors[0]; set => _fitFactors[0] = value ?? 0.0; }
        public bool? Pass1 { get => _passStates[0]; set => _passStates[0] = value ?? false; }
        public double? FitFactor2 { get => _fitFactors[1]; set => _fitFactors[1] = value ?? 0.0; }
        public bool? Pass2 { get => _passStates[1]; set => _passStates[1] = value ?? false; }
        public double? FitFactor3 { get => _fitFactors[2]; set => _fitFactors[2] = value ?? 0.0; }
        public bool? Pass3 { get => _passStates[2]; set => _passStates[2] = value ?? false; }
        public double? FitFactor4 { get => _fitFactors[3]; set => _fitFactors[3] = value ?? 0.0; }
        public bool? Pass4 { get => _passStates[3]; set => _passStates[3] = value ?? false; }
        public double? FitFactor5 { get => _fitFactors[4]; set => _fitFactors[4] = value ?? 0.0; }
        public bool? Pass5 { get => _passStates[4]; set => _passStates[4] = value ?? false; }
        public double? FitFactor6 { get => _fitFactors[5]; set => _fitFactors[5] = value ?? 0.0; }
        public bool? Pass6 { get => _passStates[5]; set => _passStates[5] = value ?? false; }
        public double? FitFactor7 { get => _fitFactors[6]; set => _fitFactors[6] = value ?? 0.0; }
        public bool? Pass7 { get => _passStates[6]; set => _passStates[6] = value ?? false; }
        public double? FitFactor8 { get => _fitFactors[7]; set => _fitFactors[7] = value ?? 0.0; }
        public bool? Pass8 { get => _passStates[7]; set => _passStates[7] = value ?? false; }
        public double? FitFactor9 { get => _fitFactors[8]; set => _fitFactors[8] = value ?? 0.0; }
        public bool? Pass9 { get => _passStates[8]; set => _passStates[8] = value ?? false; }
        public double? FitFactor10 { get => _fitFactors[9]; set => _fitFactors[9] = value ?? 0.0; }
        public bool? Pass10 { get => _passStates[9]; set => _passStates[9] = value ?? false; }
        public double? FitFactor11 { get => _fitFactors[10]; set => _fitFactors[10] = value ?? 0.0; }
        public bool? Pass11 { get => _passStates[10]; set => _passStates[10] = value ?? false; }
        public double? FitFactor12 { get => _fitFactors[11]; set => _fitFactors[11] = value ?? 0.0; }
        public bool? Pass12 { get => _passStates[11]; set => _passStates[11] = value ?? false; }

        /// <summary>
        /// These summary values are plain properties; nothing in this class derives
        /// OverallFitFactor or OverallPass from the twelve slots.
        /// </summary>
        public double? AverageAmbient { get; set; }
        [DisplayName("Overall FF")]
        public double? OverallFitFactor { get; set; }
        [DisplayName("Result")]
        public bool OverallPass { get; set; }
        [DisplayName("Accufit S/N")]
        public string SerialNumber { get; set; }
        /// <summary>
        /// Same initializer timing as the protocol arrays above.
        /// </summary>
        private double[] _fitFactors = new double[12];
        private bool[] _passStates = new bool[12];
        #endregion

        /// <summary>
        /// Anything that is not a FitTest, including null, gives false; a FitTest pair goes to
        /// Utils.PublicInstancePropertiesEqual.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as FitTest;
            if (other != null)
            {
                return Utils.PublicInstancePropertiesEqual(this, other);
            }
            return false;
        }

        /// <summary>
        /// Built from fields that Equals also compares, so equal tests share a hash and
        /// Database.Union drops the duplicates.
        /// </summary>
        public override int GetHashCode()
        {
            // HashCode.Combine is seeded per process, so the value differs between runs and must
            // not be stored; null parts are accepted.
            return System.HashCode.Combine(FirstName, LastName, IdNumber, SerialNumber, TestDate);
        }

        /// <summary>
        /// Shallow copy with its own twelve-slot arrays, so editing a numbered exercise, sample,
        /// exclude, fit factor or pass on the copy leaves the original unchanged. PropertyChanged
        /// subscribers are copied too.
        /// </summary>
        public object Clone()
        {
            // Copies every field, including the five array references, which the lines below then
            // replace with fresh arrays.
            var copy = (FitTest)this.MemberwiseClone();
            // Array.Clone makes a new array holding the same elements; the strings stay shared,
            // and since strings are immutable, an edit on one object cannot show on the other.
            copy._exercises = (string[])_exercises.Clone();
            copy._maskSamples = (int[])_maskSamples.Clone();
            copy._excludes = (bool[])_excludes.Clone();
            copy._fitFactors = (double[])_fitFactors.Clone();
            copy._passStates = (bool[])_passStates.Clone();
            return copy;
        }
    }
}
