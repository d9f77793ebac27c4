using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace FitTest
{
    /// <summary>
    /// One respirator model, saved with a fixed type tag.
    /// </summary>
    public class Respirator : ICloneable, INotifyPropertyChanged
    {
        /// <summary>
        /// Screen selection only; it is never saved.
        /// </summary>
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

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnChanged(string prop)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }

        [JsonProperty(PropertyName = "#Type")]
        public string type
        {
            get { return "MaskFit.Models.Database.Respirator"; }
        }

        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string MaskStyle { get; set; }
        public string Approval { get; set; }
        public float? FitFactorPassLevel { get; set; }
        public string Description { get; set; }
        public bool? Class { get; set; }
        public bool AutoDescription { get; set; }
        public string DbInfo { get; set; }
        public string Future2 { get; set; }
        // Set by the respirator split; no database column holds them.
        public double ResistanceHigh { get; set; }
        public double ResistanceLow { get; set; }
        public int Respirator_Data_ID { get; set; }

        /// <summary>
        /// Equal only to another Respirator, as judged by Utils.PublicInstancePropertiesEqual.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as Respirator;
            if (other != null)
            {
                return Utils.PublicInstancePropertiesEqual(this, other);
            }
            return false;
        }

        /// <summary>
        /// Built from fields that Equals also compares, so equal respirators share a hash and
        /// Database.Union drops the duplicates.
        /// </summary>
        public override int GetHashCode()
        {
            return System.HashCode.Combine(Manufacturer, Model, MaskStyle);
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
