/*
 * Maps a SQLite database onto Entity Framework Core, building the connection from a file path
 * given to either constructor. The connection string is stored in a field and applied in
 * OnConfiguring, but only when no provider came in through options. OnModelCreating maps each of
 * the nine DbSet entity types to a fixed table, or in one case a view, with explicit lower-camel
 * column names and SQLite column types. It also declares unique indexes and drops CLR properties
 * that have no column. Seven of the nine types are keyless; CustomFieldRecord and ExerciseRecord
 * take their key from an Id the caller supplies.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace Taldetra
{
    public class TaldetraContext : DbContext
    {
        /// <summary>
        /// Set once by whichever constructor ran and read only inside OnConfiguring, so the path
        /// chosen at construction fixes the database file for the life of this context instance.
        /// </summary>
        readonly string m_ConnectionString;

        /// <summary>
        /// Calls the parameterless DbContext constructor, so no options reach the builder and
        /// OnConfiguring always falls back to UseSqlite with this path. The path is inserted as is:
        /// a path of fit.db becomes Data Source=fit.db; with nothing escaped or checked.
        /// </summary>
        public TaldetraContext(string path)
        {
            m_ConnectionString = $"Data Source={path};";
            // Prints the full connection string to standard output every time a context is
            // constructed, whichever constructor is used.
            Console.WriteLine(m_ConnectionString);
        }

        /// <summary>
        /// Hands options to DbContext first. If those options already add a provider, IsConfigured
        /// is true in OnConfiguring and path only changes the printed string. If they add none, the
        /// SQLite path is used exactly as in the other constructor.
        /// </summary>
        public TaldetraContext(string path, DbContextOptions<TaldetraContext> options)
            : base(options)
        {
            m_ConnectionString = $"Data Source={path};";
            Console.WriteLine(m_ConnectionString);
        }

        /// <summary>
        /// The set names are what LINQ queries use, while the SQL names come from ToTable and
        /// ToView below, for example DailyCheckRecord reads dailyCheckRecord and MaskRecord reads
        /// maskRecord. The sets are virtual, so a derived class can override them.
        /// </summary>
        public virtual DbSet<CustomFieldRecord> CustomFieldRecord { get; set; }
        public virtual DbSet<FitTest.Daily> DailyCheckRecord { get; set; }
        public virtual DbSet<DbInfo> DbInfo { get; set; }
        public virtual DbSet<DueDateRecord> DueDateRecord { get; set; }
        public virtual DbSet<ExerciseRecord> ExerciseRecord { get; set; }
        public virtual DbSet<FitTest.FitTest> FitTestRecord { get; set; }
        public virtual DbSet<FitTest.Respirator> MaskRecord { get; set; }
        public virtual DbSet<FitTest.People> PeopleRecord { get; set; }
        public virtual DbSet<FitTest.Protocol> ProtocolRecord { get; set; }

        /// <summary>
        /// Options passed to the constructor take precedence. m_ConnectionString is used only when
        /// those options configured no provider.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // IsConfigured turns true once any provider has been added to the builder, which the
            // base constructor does before this method runs when it was given options that name
            // one.
            if (!optionsBuilder.IsConfigured)
            {
                optionsBuilder.UseSqlite(m_ConnectionString);
            }
        }

        /// <summary>
        /// EF Core builds this model once per context type and reuses it for later instances, so
        /// nothing here may depend on per-instance state such as m_ConnectionString. Renaming a
        /// property requires the matching lambda or Ignore string below to change with it.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The only table here with a per-column default is customFieldRecord. It holds ten
            // optional option text slots next to a required label.
            modelBuilder.Entity<CustomFieldRecord>(entity =>
            {
                entity.ToTable("customFieldRecord");

                // Id is the key by the Id naming convention. ValueGeneratedNever makes EF send the
                // caller's Id on insert instead of letting SQLite assign one, so two new records
                // both left at 0 cannot be added to one context.
                entity.Property(e => e.Id)
                    .HasColumnName("id")
                    .ValueGeneratedNever();

                // HasDefaultValueSql puts DEFAULT 0 into a schema that EF creates. On insert, EF
                // leaves out a property still at its CLR default, so a new record with Active
                // false gets its value from that database default.
                entity.Property(e => e.Active)
                    .IsRequired()
                    .HasColumnName("active")
                    .HasColumnType("BOOLEAN")
                    .HasDefaultValueSql("0");

                entity.Property(e => e.Combo)
                    .IsRequired()
                    .HasColumnName("combo")
                    .HasColumnType("BOOLEAN")
                    .HasDefaultValueSql("0");

                entity.Property(e => e.Enabled)
                    .IsRequired()
                    .HasColumnName("enabled")
                    .HasColumnType("BOOLEAN")
                    .HasDefaultValueSql("1");

                // SQLite does not enforce the length in a declared type such as CHAR(10), so a
                // longer label is stored whole; the limit holds only if callers keep to it.
                entity.Property(e => e.LabelName)
                    .IsRequired()
                    .HasColumnName("labelName")
                    .HasColumnType("CHAR(10)");

                // Option0 to Option9 are not marked required, so for string properties EF allows
                // NULL in each of the ten columns.
                entity.Property(e => e.Option0)
                    .HasColumnName("option0")
                    .HasColumnType("CHAR(25)");

                entity.Property(e => e.Option1)
                    .HasColumnName("option1")
                    .HasColumnType("CHAR(25)");

                entity.Property(e => e.Option2)
                    .HasColumnName("option2")
                    .HasColumnType("CHAR(25)");

                entity.Property(e => e.Option3)
                    .HasColumnName("option3")
                    .HasColumnType("CHAR(25)");

                entity.Property(e => e.Option4)
                    .HasColumnName("option4")
                    .HasColumnType("CHAR(25)");

                entity.Property(e => e.Option5)
                    .HasColumnName("option5")
                    .HasColumnType("CHAR(25)");

                entity.Property(e => e.Option6)
                    .HasColumnName("option6")
                    .HasColumnType("CHAR(25)");

                entity.Property(e => e.Option7)
                    .HasColumnName("option7")
                    .HasColumnType("CHAR(25)");

                entity.Property(e => e.Option8)
                    .HasColumnName("option8")
                    .HasColumnType("CHAR(25)");

                entity.Property(e => e.Option9)
                    .HasColumnName("option9")
                    .HasColumnType("CHAR(25)");

                entity.Property(e => e.Required)
                    .IsRequired()
                    .HasColumnName("required")
                    .HasColumnType("BOOLEAN")
                    .HasDefaultValueSql("0");
            });

            // dailyCheckRecord rows are read through FitTest.Daily. Only Date, MaximumFitFactor,
            // N95Compliant, Particle, SerialNumber and Zero are mapped, and eight further members
            // are ignored at the end of this block.
            modelBuilder.Entity<FitTest.Daily>(entity =>
            {
                entity.ToTable("dailyCheckRecord");

                // Allows only one row per pair of serial number and exact Date value. EF does not
                // check this itself; SQLite rejects a duplicate pair on insert when the index
                // exists in the file.
                entity.HasIndex(e => new { e.SerialNumber, e.Date })
                    .IsUnique();

                // Keyless types are never change-tracked, so rows of this set can be queried but
                // not inserted, updated or deleted through SaveChanges. Any writes to this table
                // have to go through SQL.
                entity.HasNoKey();

                // In SQLite the declared DATETIME is only a type affinity. The EF Core SQLite
                // provider writes DateTime values as formatted text, and Date comparisons in SQL
                // run on that text.
                entity.Property(e => e.Date)
                    .IsRequired()
                    .HasColumnName("date")
                    .HasColumnType("DATETIME");

                entity.Property(e => e.MaximumFitFactor).HasColumnName("maxFf");

                entity.Property(e => e.N95Compliant)
                    .IsRequired()
                    .HasColumnName("n95")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Particle).HasColumnName("particle");

                // This configures the same Particle property as the call above. The fluent calls
                // add up, so this one adds IsRequired and INTEGER to the column name the first
                // call already set.
                entity.Property(e => e.Particle)
                    .IsRequired()
                    .HasColumnName("particle")
                    .HasColumnType("INTEGER");

                entity.Property(e => e.SerialNumber)
                    .IsRequired()
                    .HasColumnName("serialNumber")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Zero).HasColumnName("zero");

                // Ignore by name takes these members out of the model, so EF neither reads nor
                // writes them. Each string has to be spelled as the property is, including the
                // lower-case type.
                entity.Ignore("type");
                entity.Ignore("DbInfo");
                entity.Ignore("Future1");
                entity.Ignore("Future2");
                entity.Ignore("MinimumFitFactor");
                entity.Ignore("Pass");
                entity.Ignore("Ambient");
                entity.Ignore("Sample");
            });

            // dbInfo has no key and maps only DbVersion explicitly, so it can be queried but not
            // saved through the context.
            modelBuilder.Entity<DbInfo>(entity =>
            {
                entity.HasNoKey();

                entity.ToTable("dbInfo");

                entity.Property(e => e.DbVersion).HasColumnName("dbVersion");
            });

            modelBuilder.Entity<DueDateRecord>(entity =>
            {
                entity.HasNoKey();

                // ToView maps this type to an existing view. EF schema creation does not create
                // views, so dueDateRecord must already be in the database file, and as a keyless
                // type its rows are read-only here.
                entity.ToView("dueDateRecord");

                entity.Property(e => e.Company)
                    .HasColumnName("company")
                    .HasColumnType("CHAR(64)");

                // No column type is given, so DueDate's storage follows the provider's default for
                // its CLR type.
                entity.Property(e => e.DueDate).HasColumnName("dueDate");

                entity.Property(e => e.FirstName)
                    .HasColumnName("firstName")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.IdNumber)
                    .HasColumnName("idNumber")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Inactive)
                    .HasColumnName("inactive")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.LastName)
                    .HasColumnName("lastName")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.MaskDescription)
                    .HasColumnName("maskDescription")
                    .HasColumnType("CHAR(64)");
            });

            // exerciseRecord holds one row per exercise, keyed by a caller-set Id like
            // customFieldRecord and tied to a protocol through ProtocolId.
            modelBuilder.Entity<ExerciseRecord>(entity =>
            {
                entity.ToTable("exerciseRecord");

                entity.Property(e => e.Id)
                    .HasColumnName("id")
                    .ValueGeneratedNever();

                // The column allows null, and a null Exclude is read as null.
                entity.Property(e => e.Exclude)
                    .IsRequired(false)
                    .HasColumnName("exclude")
                    .HasColumnType("BOOLEAN");

                // Exercise is the only column in this table marked required, so a created schema
                // makes it NOT NULL.
                entity.Property(e => e.Exercise)
                    .IsRequired()
                    .HasColumnName("exercise")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.MaskSample).HasColumnName("maskSample");

                entity.Property(e => e.Number).HasColumnName("number");

                entity.Property(e => e.ProtocolId).HasColumnName("protocolId");

                // Declares ProtocolId as the foreign key from each exercise row to a Protocol and
                // pairs this navigation with Protocol.ExerciseRecord. OnDelete Cascade asks for
                // dependent exercise rows to be deleted along with their protocol.
                entity.HasOne(d => d.Protocol)
                    .WithMany(p => p.ExerciseRecord)
                    .HasForeignKey(d => d.ProtocolId)
                    .OnDelete(DeleteBehavior.Cascade);
            });

            // fitTestRecord stores a whole test as one wide row. It has twelve numbered exercise
            // slots, each with Exercise, MaskSample, FitFactor, Pass and Exclude columns, next to
            // copies of person, mask and protocol fields.
            modelBuilder.Entity<FitTest.FitTest>(entity =>
            {
                entity.ToTable("fitTestRecord");

                // A serial number can appear in at most one fitTestRecord row once this index
                // exists in the database; EF itself does not check it.
                entity.HasIndex(e => new { e.SerialNumber })
                    .IsUnique();

                entity.HasNoKey();

                entity.Property(e => e.Algorithm).HasColumnName("algorithm");

                entity.Property(e => e.AmbientPurge).HasColumnName("ambientPurge");

                entity.Property(e => e.AmbientSample).HasColumnName("ambientSample");

                entity.Property(e => e.Approval)
                    .HasColumnName("approval")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.AverageAmbient).HasColumnName("avgAmbient");

                entity.Property(e => e.Company)
                    .HasColumnName("company")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom1Data)
                    .HasColumnName("custom1Data")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom1Label)
                    .HasColumnName("custom1Label")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom2Data)
                    .HasColumnName("custom2Data")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom2Label)
                    .HasColumnName("custom2Label")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom3Data)
                    .HasColumnName("custom3Data")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom3Label)
                    .HasColumnName("custom3Label")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom4Data)
                    .HasColumnName("custom4Data")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom4Label)
                    .HasColumnName("custom4Label")
                    .HasColumnType("CHAR(64)");

                // Description is configured a second time further down with CHAR(64). Fluent calls
                // on the same property apply in order, so the type declared here does not survive
                // into the model.
                entity.Property(e => e.Description)
                    .HasColumnName("description")
                    .HasColumnType("CHAR(255)");

                // DueDate uses DATE while TestDate uses DATETIME. Both are only affinities in
                // SQLite, and the stored text format comes from the provider.
                entity.Property(e => e.DueDate)
                    .HasColumnName("dueDate")
                    .HasColumnType("DATE");

                // The Exclude, Exercise, FitFactor, MaskSample and Pass groups each run 1 to 12.
                // Adding a thirteenth slot needs a property and a mapping in each group, plus
                // matching Ignore entries in the Protocol block.
                entity.Property(e => e.Exclude1)
                    .HasColumnName("exclude1")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude10)
                    .HasColumnName("exclude10")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude11)
                    .HasColumnName("exclude11")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude12)
                    .HasColumnName("exclude12")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude2)
                    .HasColumnName("exclude2")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude3)
                    .HasColumnName("exclude3")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude4)
                    .HasColumnName("exclude4")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude5)
                    .HasColumnName("exclude5")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude6)
                    .HasColumnName("exclude6")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude7)
                    .HasColumnName("exclude7")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude8)
                    .HasColumnName("exclude8")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude9)
                    .HasColumnName("exclude9")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exercise1)
                    .HasColumnName("exercise1")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise10)
                    .HasColumnName("exercise10")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise11)
                    .HasColumnName("exercise11")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise12)
                    .HasColumnName("exercise12")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise2)
                    .HasColumnName("exercise2")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise3)
                    .HasColumnName("exercise3")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise4)
                    .HasColumnName("exercise4")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise5)
                    .HasColumnName("exercise5")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise6)
                    .HasColumnName("exercise6")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise7)
                    .HasColumnName("exercise7")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise8)
                    .HasColumnName("exercise8")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise9)
                    .HasColumnName("exercise9")
                    .HasColumnType("CHAR(64)");

                // FLOAT is declared only for the pass level; the per-slot fit factors and
                // OverallFitFactor take the provider's default type for their CLR types.
                entity.Property(e => e.FitFactorPassLevel)
                    .HasColumnName("ffPassLevel")
                    .HasColumnType("FLOAT");

                entity.Property(e => e.FirstName)
                    .HasColumnName("firstName")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.FitFactor1).HasColumnName("fitFactor1");

                entity.Property(e => e.FitFactor10).HasColumnName("fitFactor10");

                entity.Property(e => e.FitFactor11).HasColumnName("fitFactor11");

                entity.Property(e => e.FitFactor12).HasColumnName("fitFactor12");

                entity.Property(e => e.FitFactor2).HasColumnName("fitFactor2");

                entity.Property(e => e.FitFactor3).HasColumnName("fitFactor3");

                entity.Property(e => e.FitFactor4).HasColumnName("fitFactor4");

                entity.Property(e => e.FitFactor5).HasColumnName("fitFactor5");

                entity.Property(e => e.FitFactor6).HasColumnName("fitFactor6");

                entity.Property(e => e.FitFactor7).HasColumnName("fitFactor7");

                entity.Property(e => e.FitFactor8).HasColumnName("fitFactor8");

                entity.Property(e => e.FitFactor9).HasColumnName("fitFactor9");

                entity.Property(e => e.IdNumber)
                    .HasColumnName("idNumber")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.LastName)
                    .HasColumnName("lastName")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Location)
                    .HasColumnName("location")
                    .HasColumnType("CHAR(64)");

                // This second configuration of Description keeps the description column name and
                // replaces the CHAR(255) type set above with CHAR(64).
                entity.Property(e => e.Description)
                    .HasColumnName("description")
                    .HasColumnType("CHAR(64)");

                // Manufacturer and Model use the same maskManufacturer and maskModel names as
                // maskRecord. A test row holds its own respirator columns, and no relationship to
                // maskRecord is configured.
                entity.Property(e => e.Manufacturer)
                    .HasColumnName("maskManufacturer")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Model)
                    .HasColumnName("maskModel")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.MaskPurge).HasColumnName("maskPurge");

                entity.Property(e => e.MaskSample1).HasColumnName("maskSample1");

                entity.Property(e => e.MaskSample10).HasColumnName("maskSample10");

                entity.Property(e => e.MaskSample11).HasColumnName("maskSample11");

                entity.Property(e => e.MaskSample12).HasColumnName("maskSample12");

                entity.Property(e => e.MaskSample2).HasColumnName("maskSample2");

                entity.Property(e => e.MaskSample3).HasColumnName("maskSample3");

                entity.Property(e => e.MaskSample4).HasColumnName("maskSample4");

                entity.Property(e => e.MaskSample5).HasColumnName("maskSample5");

                entity.Property(e => e.MaskSample6).HasColumnName("maskSample6");

                entity.Property(e => e.MaskSample7).HasColumnName("maskSample7");

                entity.Property(e => e.MaskSample8).HasColumnName("maskSample8");

                entity.Property(e => e.MaskSample9).HasColumnName("maskSample9");

                entity.Property(e => e.MaskSize)
                    .HasColumnName("maskSize")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.MaskStyle)
                    .HasColumnName("maskStyle")
                    .HasColumnType("CHAR(64)");

                // PeopleNote maps to the column note, as in peopleRecord. IsRequired(false) lets a
                // test row store NULL there.
                entity.Property(e => e.PeopleNote)
                    .HasColumnName("note")
                    .HasColumnType("CHAR(64)")
                    .IsRequired(false);

                entity.Property(e => e.Operator)
                    .HasColumnName("operator")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.OverallFitFactor).HasColumnName("overallFf");

                entity.Property(e => e.OverallPass).HasColumnName("overallPass");

                entity.Property(e => e.Pass1)
                    .HasColumnName("pass1")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass10)
                    .HasColumnName("pass10")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass11)
                    .HasColumnName("pass11")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass12)
                    .HasColumnName("pass12")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass2)
                    .HasColumnName("pass2")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass3)
                    .HasColumnName("pass3")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass4)
                    .HasColumnName("pass4")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass5)
                    .HasColumnName("pass5")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass6)
                    .HasColumnName("pass6")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass7)
                    .HasColumnName("pass7")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass8)
                    .HasColumnName("pass8")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass9)
                    .HasColumnName("pass9")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Period)
                    .HasColumnName("period")
                    .HasColumnType("CHAR(64)");

                // ProtocolModel and ProtocolName hold the protocol as text copied into the row.
                // They match protocolRecord's unique pair of protocolModel and protocolName, but
                // no relationship is declared.
                entity.Property(e => e.ProtocolModel)
                    .HasColumnName("protocolModel")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.ProtocolName)
                    .HasColumnName("protocolName")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.SerialNumber)
                    .HasColumnName("serialNumber")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.TestDate)
                    .HasColumnName("testDate")
                    .HasColumnType("DATETIME");

                // Among the ignored members are MiddleName and the two epoch values. Only the
                // mapped TestDate and DueDate columns persist the dates.
                entity.Ignore("Class");
                entity.Ignore("IsSelected");
                entity.Ignore("type");
                entity.Ignore("MiddleName");
                entity.Ignore("TestTime");
                entity.Ignore("DueDateEpoch");
                entity.Ignore("TestDateEpoch");
            });

            // maskRecord is keyless like the other lookup tables, so its rows are read through
            // this context but written by other means.
            modelBuilder.Entity<FitTest.Respirator>(entity =>
            {
                entity.ToTable("maskRecord");

                // Makes the combination of manufacturer, model and style unique, so two masks may
                // share a model as long as their style differs.
                entity.HasIndex(e => new { e.Manufacturer, e.Model, e.MaskStyle })
                    .IsUnique();

                entity.HasNoKey();

                // IsRequired makes these columns NOT NULL in a schema that EF creates, so SQLite
                // rejects an insert with a null Approval, Description, Manufacturer, Model or
                // MaskStyle.
                entity.Property(e => e.Approval)
                    .IsRequired()
                    .HasColumnName("approval")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.AutoDescription)
                    .IsRequired()
                    .HasColumnName("autoDescription")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.FitFactorPassLevel)
                    .HasColumnName("ffPassLevel");

                // Here Description maps to maskDescription, while in fitTestRecord the same
                // property name maps to description, so queries written in SQL must use the
                // table's own name.
                entity.Property(e => e.Description)
                    .IsRequired()
                    .HasColumnName("maskDescription")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Manufacturer)
                    .IsRequired()
                    .HasColumnName("maskManufacturer")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Model)
                    .IsRequired()
                    .HasColumnName("maskModel")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.MaskStyle)
                    .IsRequired()
                    .HasColumnName("maskStyle")
                    .HasColumnType("CHAR(64)");

                // These members, including Respirator_Data_ID and the resistance values, have no
                // column in maskRecord and stay at whatever value the object is given in code.
                entity.Ignore("IsSelected");
                entity.Ignore("type");
                entity.Ignore("Class");
                entity.Ignore("LocalTempVal");
                entity.Ignore("Future2");
                entity.Ignore("DbInfo");
                entity.Ignore("ResistanceHigh");
                entity.Ignore("ResistanceLow");
                entity.Ignore("Respirator_Data_ID");
            });

            // peopleRecord holds one person per row with four label and data pairs for custom
            // values. It is keyless, so it is query-only through this context.
            modelBuilder.Entity<FitTest.People>(entity =>
            {
                entity.ToTable("peopleRecord");

                // Two people may share first and last name as long as IdNumber differs; all three
                // parts are also required columns.
                entity.HasIndex(e => new { e.FirstName, e.LastName, e.IdNumber })
                    .IsUnique();

                entity.HasNoKey();

                entity.Property(e => e.Company)
                    .HasColumnName("company")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom1Data)
                    .HasColumnName("custom1Data")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom1Label)
                    .HasColumnName("custom1Label")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom2Data)
                    .HasColumnName("custom2Data")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom2Label)
                    .HasColumnName("custom2Label")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom3Data)
                    .HasColumnName("custom3Data")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom3Label)
                    .HasColumnName("custom3Label")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom4Data)
                    .HasColumnName("custom4Data")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom4Label)
                    .HasColumnName("custom4Label")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.FirstName)
                    .IsRequired()
                    .HasColumnName("firstName")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.IdNumber)
                    .IsRequired()
                    .HasColumnName("idNumber")
                    .HasColumnType("CHAR(64)");

                // Inactive defaults to 0 in a created schema. As with Active above, a new row left
                // at false gets its value from that default.
                entity.Property(e => e.Inactive)
                    .IsRequired()
                    .HasColumnName("inactive")
                    .HasColumnType("BOOLEAN")
                    .HasDefaultValueSql("0");

                entity.Property(e => e.LastName)
                    .IsRequired()
                    .HasColumnName("lastName")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Location)
                    .HasColumnName("location")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.PeopleNote)
                    .HasColumnName("note")
                    .HasColumnType("CHAR(64)");

                // DueDate, TestDate, Respirator, MaskSize and MedicalClearance are not stored in
                // peopleRecord. Any values they hold on a People object are set in code, not
                // loaded from this table.
                entity.Ignore("IsSelected");
                entity.Ignore("type");
                entity.Ignore("Respirator");
                entity.Ignore("MaskSize");
                entity.Ignore("MiddleName");
                entity.Ignore("DueDate");
                entity.Ignore("TestDate");
                entity.Ignore("MedicalClearance");
                entity.Ignore("LocalTempVal");
            });

            // protocolRecord keeps only protocol-level settings. Its exercises live in
            // exerciseRecord, reached through the ExerciseRecord navigation set up in the
            // ExerciseRecord block.
            modelBuilder.Entity<FitTest.Protocol>(entity =>
            {
                entity.ToTable("protocolRecord");

                // ProtocolName and Model together must be unique, so one protocol name can exist
                // once for each model.
                entity.HasIndex(e => new { e.ProtocolName, e.Model })
                    .IsUnique();

                entity.HasNoKey();

                entity.Property(e => e.Algorithm).HasColumnName("algorithm");

                entity.Property(e => e.AmbientPurge).HasColumnName("ambientPurge");

                entity.Property(e => e.AmbientSample).HasColumnName("ambientSample");

                // EndOnExFitFactorFail is stored in endOnFail as a required BOOLEAN, so a created
                // schema gives it no NULL state.
                entity.Property(e => e.EndOnExFitFactorFail)
                    .IsRequired()
                    .HasColumnName("endOnFail")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.MaskPurge).HasColumnName("maskPurge");

                // ProtocolID is stored in the column id. Its spelling differs from
                // ExerciseRecord.ProtocolId, so both names must be kept apart when writing
                // queries.
                entity.Property(e => e.ProtocolID).HasColumnName("id");

                entity.Property(e => e.Period)
                    .IsRequired()
                    .HasColumnName("period")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Model)
                    .IsRequired()
                    .HasColumnName("protocolModel")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.ProtocolName)
                    .IsRequired()
                    .HasColumnName("protocolName")
                    .HasColumnType("CHAR(64)");

                entity.Ignore("type");
                entity.Ignore("LocalTempVal");
                // The twelve numbered Exercise, MaskSample and Exclude slots on Protocol are
                // ignored here in groups of three. Protocol rows therefore hold none of these
                // values, unlike fitTestRecord, which stores the same slots as columns.
                entity.Ignore("Exercise1");
                entity.Ignore("MaskSample1");
                entity.Ignore("Exclude1");
                entity.Ignore("Exercise2");
                entity.Ignore("MaskSample2");
                entity.Ignore("Exclude2");
                entity.Ignore("Exercise3");
                entity.Ignore("MaskSample3");
                entity.Ignore("Exclude3");
                entity.Ignore("Exercise4");
                entity.Ignore("MaskSample4");
                entity.Ignore("Exclude4");
                entity.Ignore("Exercise5");
                entity.Ignore("MaskSample5");
                entity.Ignore("Exclude5");
                entity.Ignore("Exercise6");
                entity.Ignore("MaskSample6");
                entity.Ignore("Exclude6");
                entity.Ignore("Exercise7");
                entity.Ignore("MaskSample7");
                entity.Ignore("Exclude7");
                entity.Ignore("Exercise8");
                entity.Ignore("MaskSample8");
                entity.Ignore("Exclude8");
                entity.Ignore("Exercise9");
                entity.Ignore("MaskSample9");
                entity.Ignore("Exclude9");
                entity.Ignore("Exercise10");
                entity.Ignore("MaskSample10");
                entity.Ignore("Exclude10");
                entity.Ignore("Exercise11");
                entity.Ignore("MaskSample11");
                entity.Ignore("Exclude11");
                entity.Ignore("Exercise12");
                entity.Ignore("MaskSample12");
                entity.Ignore("Exclude12");
            });
        }
    }
}
