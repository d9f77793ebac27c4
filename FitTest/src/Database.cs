/*
 * Holds six observable lists of records plus metadata, raises PropertyChanged from its metadata
 * setters except ReadOnly, and keeps a PendingChanges flag that list edits set once the lists are
 * subscribed through RegisterAllCollectionChanges. Union builds a new database holding the
 * distinct elements of both sides, relying on each record type's Equals and GetHashCode. The three
 * Split overloads move the given records of one kind into a new database and out of this one, and
 * mark both as changed. Selection, pending state, location and format stay out of JSON, while the
 * name, ReadOnly flag and lists are serialized.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace FitTest
{
    public class Database : INotifyPropertyChanged
    {
        #region database metadata fields
        /// <summary>
        /// Selection state, kept out of JSON; Union and Split leave it false on the database they
        /// build.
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
        /// <summary>
        /// The constructor subscribes AddPendingChangeHandler to this same event, so every call
        /// here also passes through that handler.
        /// </summary>
        private void OnChanged(string prop)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }

        /// <summary>
        /// Get-only constant written as "#Type" in the JSON to tag the object kind; with no setter,
        /// reading a file cannot change it.
        /// </summary>
        [JsonProperty(PropertyName = "#Type")]
        public string type
        {
            get { return "MaskFit.Models.Database.Database"; }
        }

        [JsonIgnore]
        private string _DatabaseName;
        public string DatabaseName
        {
            get { return _DatabaseName; }
            set
            {
                _DatabaseName = value;
                OnChanged("DatabaseName");
            }
        }

        /// <summary>
        /// Mirrors DatabaseName but raises no PropertyChanged of its own, so a binding to it is not
        /// told when the name changes.
        /// </summary>
        [JsonIgnore]
        public string DropdownName
        { get { return DatabaseName; } }

        [JsonIgnore]
        private bool pendingChanges = false;
        /// <summary>
        /// Not saved; collection edits, Union and Split set it true, and nothing in this class sets
        /// it back to false.
        /// </summary>
        [JsonIgnore]
        public bool PendingChanges
        {
            get => pendingChanges; set
            {
                pendingChanges = value;
                OnChanged("PendingChanges");
            }
        }

        [JsonIgnore]
        private string _location;
        [JsonIgnore]
        public string Location
        {
            get { return _location; }
            set
            {
                _location = value;
                OnChanged("Location");
            }
        }

        /// <summary>
        /// Serialized, since it has no JsonIgnore, and raises no change notification; Union and
        /// Split leave it false on the new database.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null, which is also what Union and Split give the
        /// new database.
        /// </summary>
        [JsonIgnore]
        private string _format = "";
        [JsonIgnore]
        public string Format
        {
            get { return _format; }
            set
            {
                _format = value;
                OnChanged("Format");
            }
        }
        #endregion


        /// <summary>
        /// The constructor creates each list, and these setters can replace one; a replacement
        /// raises no PropertyChanged, so its edits set PendingChanges only after
        /// RegisterAllCollectionChanges subscribes the new list.
        /// </summary>
        public ObservableCollection<People> People_Data { get; set; }
        public ObservableCollection<Respirator> Respirator_Data { get; set; }
        public ObservableCollection<Protocol> Protocol_Data { get; set; }
        public ObservableCollection<FitTest> FitTest_Data { get; set; }
        public ObservableCollection<Daily> Daily_Data { get; set; }
        /// <summary>
        /// Custom_Data is subscribed nowhere in this class, so its edits never set PendingChanges.
        /// </summary>
        public ObservableCollection<object> Custom_Data { get; set; }

        // set pending changes flag if child object lists are modified
        private void SetPendingChanges(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            // Any add, remove, replace, move or reset on a subscribed list marks the database
            // changed; the event details are not inspected.
            PendingChanges = true;
        }
        /// <summary>
        /// A PropertyChanged naming one of the five typed lists subscribes that list and marks the
        /// database changed; other names, such as those of the metadata setters, fall through all
        /// five checks with no effect.
        /// </summary>
        private void AddPendingChangeHandler(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "People_Data")
            {
                People_Data.CollectionChanged += SetPendingChanges;
                PendingChanges = true;
            }
            if (args.PropertyName == "Respirator_Data")
            {
                Respirator_Data.CollectionChanged += SetPendingChanges;
                PendingChanges = true;
            }
            if (args.PropertyName == "Protocol_Data")
            {
                Protocol_Data.CollectionChanged += SetPendingChanges;
                PendingChanges = true;
            }
            if (args.PropertyName == "FitTest_Data")
            {
                FitTest_Data.CollectionChanged += SetPendingChanges;
                PendingChanges = true;
            }
            if (args.PropertyName == "Daily_Data")
            {
                Daily_Data.CollectionChanged += SetPendingChanges;
                PendingChanges = true;
            }
        }

        /// <summary>
        /// Subscribes the five typed lists as they are now, so it must run again after a list is
        /// replaced, and every list must be non-null. Each call adds another subscription, so
        /// repeated calls run the handler more than once per edit, which only sets the same flag
        /// again.
        /// </summary>
        public void RegisterAllCollectionChanges()
        {
            People_Data.CollectionChanged += SetPendingChanges;
            Respirator_Data.CollectionChanged += SetPendingChanges;
            Protocol_Data.CollectionChanged += SetPendingChanges;
            FitTest_Data.CollectionChanged += SetPendingChanges;
            Daily_Data.CollectionChanged += SetPendingChanges;
        }


        /// <summary>
        /// Every list starts empty and non-null, but none is subscribed yet, so edits made straight
        /// after construction leave PendingChanges false until RegisterAllCollectionChanges runs.
        /// </summary>
        public Database()
        {
            // register property changed handler at constructor-time so that there's no order dependence with the JSON deserialization
            PropertyChanged += AddPendingChangeHandler;
            // These auto-property setters raise no PropertyChanged, so the handler subscribed
            // above is not triggered here.
            People_Data = new ObservableCollection<People>();
            Respirator_Data = new ObservableCollection<Respirator>();
            Protocol_Data = new ObservableCollection<Protocol>();
            FitTest_Data = new ObservableCollection<FitTest>();
            Daily_Data = new ObservableCollection<Daily>();
            Custom_Data = new ObservableCollection<object>();
        }

        /// <summary>
        /// Each list is Enumerable.Union of this database's list followed by otherDb's: order is
        /// kept, the first of an equal pair wins, and later duplicates are dropped using the
        /// element's Equals and GetHashCode. Example: Daily lists [A, B] and [B2, C], where B2
        /// equals B, give [A, B, C]. Elements are shared by reference, not copied; Custom_Data
        /// compares by each object's runtime Equals; the name, location, format and ReadOnly flag
        /// keep their defaults. otherDb must not be null.
        /// </summary>
        public Database Union(Database otherDb)
        {
            var union = new Database
            {
                People_Data = new ObservableCollection<People>(People_Data.Union(otherDb.People_Data)),
                Respirator_Data = new ObservableCollection<Respirator>(Respirator_Data.Union(otherDb.Respirator_Data)),
                Protocol_Data = new ObservableCollection<Protocol>(Protocol_Data.Union(otherDb.Protocol_Data)),
                FitTest_Data = new ObservableCollection<FitTest>(FitTest_Data.Union(otherDb.FitTest_Data)),
                Daily_Data = new ObservableCollection<Daily>(Daily_Data.Union(otherDb.Daily_Data)),
                Custom_Data = new ObservableCollection<object>(Custom_Data.Union(otherDb.Custom_Data))
            };
            // Runs after the object initializer has put the final lists in place, so the
            // subscriptions land on the lists the result keeps.
            union.RegisterAllCollectionChanges();
            union.PendingChanges = true;
            return union;
        }

        /// <summary>
        /// Copies filteredData into a new database's FitTest_Data, then removes the same items from
        /// this one; ObservableCollection.Remove matches by Equals and removes only the first
        /// match, so an item not found here is skipped without error. Every other list of the new
        /// database starts empty.
        /// </summary>
        public Database Split(IEnumerable<FitTest> filteredData)
        {
            var split = new Database
            {
                People_Data = new ObservableCollection<People>(),
                Respirator_Data = new ObservableCollection<Respirator>(),
                Protocol_Data = new ObservableCollection<Protocol>(),
                FitTest_Data = new ObservableCollection<FitTest>(filteredData),
                Daily_Data = new ObservableCollection<Daily>()
            };
            // filteredData is enumerated twice; taking a list first means removal walks this copy,
            // not a lazy query over FitTest_Data that would throw if the collection changed under
            // it.
            var filteredList = filteredData.ToList();
            foreach (var item in filteredList)
            {
                FitTest_Data.Remove(item);
            }
            split.RegisterAllCollectionChanges();
            // Both sides are marked changed: this one lost records and the new one gained them.
            this.PendingChanges = true;
            split.PendingChanges = true;
            return split;
        }

        /// <summary>
        /// The same move applied to People_Data; FitTest_Data is left untouched, so fit tests
        /// carrying that person's details stay in this database.
        /// </summary>
        public Database Split(IEnumerable<People> filteredData)
        {
            var split = new Database
            {
                People_Data = new ObservableCollection<People>(filteredData),
                Respirator_Data = new ObservableCollection<Respirator>(),
                Protocol_Data = new ObservableCollection<Protocol>(),
                FitTest_Data = new ObservableCollection<FitTest>(),
                Daily_Data = new ObservableCollection<Daily>()
            };
            var filteredList = filteredData.ToList();
            foreach (var item in filteredList)
            {
                People_Data.Remove(item);
            }
            split.RegisterAllCollectionChanges();
            this.PendingChanges = true;
            split.PendingChanges = true;
            return split;
        }

        /// <summary>
        /// The same move applied to Respirator_Data; the other lists of both databases are
        /// unaffected.
        /// </summary>
        public Database Split(IEnumerable<Respirator> filteredData)
        {
            var split = new Database
            {
                People_Data = new ObservableCollection<People>(),
                Respirator_Data = new ObservableCollection<Respirator>(filteredData),
                Protocol_Data = new ObservableCollection<Protocol>(),
                FitTest_Data = new ObservableCollection<FitTest>(),
                Daily_Data = new ObservableCollection<Daily>()
            };
            var filteredList = filteredData.ToList();
            foreach (var item in filteredList)
            {
                Respirator_Data.Remove(item);
            }
            split.RegisterAllCollectionChanges();
            this.PendingChanges = true;
            split.PendingChanges = true;
            return split;
        }
    }
}
