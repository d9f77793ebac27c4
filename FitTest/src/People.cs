using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace FitTest
{
    /// <summary>
    /// One person who is fit tested, saved with a fixed type tag.
    /// </summary>
    public class People : ICloneable, INotifyPropertyChanged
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
            get { return "MaskFit.Models.Database.People"; }
        }

        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string IdNumber { get; set; }
        public string Company { get; set; }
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
        public bool Inactive { get; set; }
        /// <summary>
        /// Saved with seconds; a value saved as a day only also loads.
        /// </summary>
        [JsonConverter(typeof(MultiFormatDateConverter), "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd")]
        public DateTime? TestDate { get; set; }
        /// <summary>
        /// Saved as a day only; a value saved with seconds also loads.
        /// </summary>
        [JsonConverter(typeof(MultiFormatDateConverter), "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss")]
        public DateTime? DueDate { get; set; }

        /// <summary>
        /// Equal only to another People, as judged by Utils.PublicInstancePropertiesEqual.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as People;
            if (other != null)
            {
                return Utils.PublicInstancePropertiesEqual(this, other);
            }
            return false;
        }

        /// <summary>
        /// Built from fields that Equals also compares, so equal people share a hash and
        /// Database.Union drops the duplicates.
        /// </summary>
        public override int GetHashCode()
        {
            return System.HashCode.Combine(FirstName, LastName, IdNumber);
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
