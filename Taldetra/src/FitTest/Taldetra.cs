/*
 * Reads a Taldetra database file into the program's in-memory Database; writing one back is not
 * supported. Import opens a context on the file and copies the mask, people, protocol and fit test
 * tables into observable collections. It then folds the separate exercise rows into the matching
 * protocols' numbered slots. Daily checks are not read and start empty. The fold must run after
 * Protocol_Data is filled, since it finds protocols there by ProtocolID, and change registration
 * runs last on the finished collections.
 */
using System.Collections.ObjectModel;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.IO;

namespace FitTest
{
    /// <summary>
    /// Handles the Taldetra file format through the DataManager overrides Export and Import.
    /// </summary>
    public class Taldetra : DataManager
    {
        /// <summary>
        /// Fills the twelve exercise slots of each protocol already in db.Protocol_Data from the
        /// exercise rows. A row with no ProtocolId belongs to no protocol and is skipped; a null
        /// Exclude is copied as null.
        /// </summary>
        private void AddExerciseInfoToProtocols(Database db, DbSet<Protocol> protocols, DbSet<global::Taldetra.ExerciseRecord> exercises)
        {
            // Loads every exercise row into memory first, then groups them by protocol with each
            // group sorted by Number; when two rows share a Number, the later one in the original
            // order is written last and wins.
            var exercisesByProtocol = exercises.ToList().Where(x => x.ProtocolId != null).GroupBy(x => x.ProtocolId).ToDictionary(group => group.Key, group => group.OrderBy(x => x.Number).ToList());
            foreach (var key in exercisesByProtocol.Keys)
            {
                // Looks the protocol up in the collection already built, not in the context; if no
                // protocol has that ProtocolID, the whole group is dropped.
                var protocol = db.Protocol_Data.Where(x => x.ProtocolID == key).FirstOrDefault();
                if (protocol != null)
                {
                    foreach (var exercise in exercisesByProtocol[key])
                    {
                        // Number is zero based: 0 fills slot 1 and 11 fills slot 12, so Number 3
                        // writes Exclude4, Exercise4 and MaskSample4. Any other Number matches no
                        // case and is ignored.
                        switch (exercise.Number)
                        {
                            case 0:
                                protocol.Exclude1 = exercise.Exclude;
                                protocol.Exercise1 = exercise.Exercise;
                                // MaskSample is a long in the record and is narrowed to int for
                                // the protocol.
                                protocol.MaskSample1 = (int)exercise.MaskSample;
                                break;
                            case 1:
                                protocol.Exclude2 = exercise.Exclude;
                                protocol.Exercise2 = exercise.Exercise;
                                protocol.MaskSample2 = (int)exercise.MaskSample;
                                break;
                            case 2:
                                protocol.Exclude3 = exercise.Exclude;
                                protocol.Exercise3 = exercise.Exercise;
                                protocol.MaskSample3 = (int)exercise.MaskSample;
                                break;
                            case 3:
                                protocol.Exclude4 = exercise.Exclude;
                                protocol.Exercise4 = exercise.Exercise;
                                protocol.MaskSample4 = (int)exercise.MaskSample;
                                break;
                            case 4:
                                protocol.Exclude5 = exercise.Exclude;
                                protocol.Exercise5 = exercise.Exercise;
                                protocol.MaskSample5 = (int)exercise.MaskSample;
                                break;
                            case 5:
                                protocol.Exclude6 = exercise.Exclude;
                                protocol.Exercise6 = exercise.Exercise;
                                protocol.MaskSample6 = (int)exercise.MaskSample;
                
                                break;
                            case 6:
                                protocol.Exclude7 = exercise.Exclude;
                                protocol.Exercise7 = exercise.Exercise;
                                protocol.MaskSample7 = (int)exercise.MaskSample;
                                break;
                            case 7:
                                protocol.Exclude8 = exercise.Exclude;
                                protocol.Exercise8 = exercise.Exercise;
                                protocol.MaskSample8 = (int)exercise.MaskSample;
                                break;
                            case 8:
                                protocol.Exclude9 = exercise.Exclude;
                                protocol.Exercise9 = exercise.Exercise;
                                protocol.MaskSample9 = (int)exercise.MaskSample;
                
                                break;
                            case 9:
                                protocol.Exclude10 = exercise.Exclude;
                                protocol.Exercise10 = exercise.Exercise;
                                protocol.MaskSample10 = (int)exercise.MaskSample;
                                break;
                            case 10:
                                protocol.Exclude11 = exercise.Exclude;
                                protocol.Exercise11 = exercise.Exercise;
                                protocol.MaskSample11 = (int)exercise.MaskSample;
                                break;
                            case 11:
                                protocol.Exclude12 = exercise.Exclude;
                                protocol.Exercise12 = exercise.Exercise;
                                protocol.MaskSample12 = (int)exercise.MaskSample;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only reading is offered for this format; every call throws NotSupportedException.
        /// </summary>
        public override void Export(string filename, Database contents)
        {
            throw new System.NotSupportedException();
        }

        public override Database Import(string filename)
        {
            // The context is disposed when the block ends, so every table has to be read before
            // returning; the collection constructors copy the rows in at once.
            using (var context = new global::Taldetra.TaldetraContext(filename))
            {
                var masks = context.MaskRecord;
                var people = context.PeopleRecord;
                var fitTests = context.FitTestRecord;
                var protocols = context.ProtocolRecord;
                var exercises = context.ExerciseRecord;
                // DatabaseName is the file name without folder or extension, so a file named
                // site.db gives site; Location keeps the full path passed in.
                Database db = new Database
                {
                    Respirator_Data = new ObservableCollection<Respirator>(masks),
                    Daily_Data = new ObservableCollection<Daily>(),
                    People_Data = new ObservableCollection<People>(people),
                    Protocol_Data = new ObservableCollection<Protocol>(protocols),
                    FitTest_Data = new ObservableCollection<FitTest>(fitTests),
                    DatabaseName = Path.GetFileNameWithoutExtension(filename),
                    Location = filename,
                    Format = "Taldetra"
                };
                // Works on the Protocol objects held in db, so its changes show up in the returned
                // collection.
                AddExerciseInfoToProtocols(db, protocols, exercises);
                db.RegisterAllCollectionChanges();
                return db;
            }
        }
    }
}
