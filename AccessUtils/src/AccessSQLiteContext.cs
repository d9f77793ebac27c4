/*
 * Maps four record types onto the tables of a SQLite database file, so that derived contexts can
 * query them through Entity Framework Core. A derived class passes a file path, and optionally
 * prebuilt options, to a protected constructor. The path becomes the connection string, which
 * OnConfiguring applies when the options carry no provider. OnModelCreating then binds each
 * property to a fixed column name and SQL type and marks every entity as keyless. It uses the
 * m_is802x flag set at construction to drop six properties from the mapping, and it excludes by
 * name the properties that have no column.
 */
using FitTest;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;

namespace AccessUtils
{
    /// <summary>
    /// Only derived types can create it, because both constructors are protected. The DbContext
    /// base fills in the four DbSet properties when an instance is built, and each query through
    /// them uses the model that OnModelCreating produces.
    /// </summary>
    public class AccessSQLiteContext : DbContext
    {
        /// <summary>
        /// Set once in the constructor and read only by OnConfiguring. For path C:\data\fit.db it
        /// holds Data Source=C:\data\fit.db; with the path inserted verbatim and no quoting, so the
        /// path must be something the SQLite connection-string parser accepts as a data source.
        /// </summary>
        private readonly string m_ConnectionString;
        /// <summary>
        /// When true, OnModelCreating ignores six properties: ProtocolModel and Algorithm on the
        /// fit test entity, AutoDescription on Respirator, Inactive on People, and Model and
        /// Algorithm on Protocol. Queries then neither select nor expect those columns. The flag is
        /// read only while the model is built. EF Core by default caches one built model per
        /// context type, so the value seen by the first instance of a derived type decides the
        /// mapping for later instances of that type.
        /// </summary>
        private readonly bool m_is802x;

        /// <summary>
        /// Used when no options are supplied, which leaves the options builder unconfigured, so
        /// OnConfiguring applies the SQLite path. Both constructors write the connection string to
        /// standard output on every construction.
        /// </summary>
        protected AccessSQLiteContext(String path, bool is802x = false)
        {
            m_ConnectionString = "Data Source=" + path + ";";
            m_is802x = is802x;
            Console.WriteLine(m_ConnectionString);
        }

        /// <summary>
        /// Forwards the options to the DbContext base, which later hands them to OnConfiguring. The
        /// is802x value shapes the model whether or not these options already name a provider.
        /// </summary>
        protected AccessSQLiteContext(string path, DbContextOptions<AccessSQLiteContext> options, bool is802x = false)
        : base(options)
        {
            m_ConnectionString = "Data Source=" + path + ";";
            m_is802x = is802x;
            Console.WriteLine(m_ConnectionString);
        }

        /// <summary>
        /// Fully qualified because the using directive brings in a namespace also called FitTest. A
        /// bare FitTest would name the namespace, not the entity class.
        /// </summary>
        public virtual DbSet<FitTest.FitTest> FitTests { get; set; }
        public virtual DbSet<Respirator> Respirators { get; set; }
        public virtual DbSet<People> People { get; set; }
        public virtual DbSet<Protocol> Protocols { get; set; }

        /// <summary>
        /// EF Core calls this lazily, when the context first needs its options. That happens after
        /// a constructor has set m_ConnectionString, so the readonly field is already filled here.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // The file path is applied only when the options did not already configure a provider.
            // With configured options, m_ConnectionString is printed but not used.
            if (!optionsBuilder.IsConfigured)
            {
                optionsBuilder.UseSqlite(m_ConnectionString);
            }
        }

        /// <summary>
        /// Runs when EF Core builds the model, after construction, so m_is802x is fixed by then.
        /// Each entity block follows the same pattern: table name, unique index, keyless
        /// declaration, a column name and SQL type per property, then the flag-dependent properties
        /// and the excluded ones. SQLite treats declared types such as CHAR(64), FLOAT and BOOLEAN
        /// as affinity hints, so a CHAR(64) column keeps text longer than 64 characters without
        /// truncating it.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<FitTest.FitTest>(entity =>
            {
                // Table names here and below are fixed strings and must match the tables in the
                // database file.
                entity.ToTable("Fittest");

                // Declares SerialNumber unique in the model. This becomes a unique index only when
                // EF Core itself creates the schema.
                entity.HasIndex(e => new { e.SerialNumber })
                    .IsUnique();


                // Keyless: EF Core can query these rows but does not track them, so SaveChanges
                // cannot insert, update or delete through FitTests. The same holds for the other
                // three entities below.
                entity.HasNoKey();

                // Dates are stored as INTEGER epoch values in TESTDATE and DUEDATE, while TESTTIME
                // is a separate DATETIME column.
                entity.Property(e => e.TestDateEpoch).HasColumnName("TESTDATE")
                    .HasColumnType("INTEGER");

                entity.Property(e => e.TestTime).HasColumnName("TESTTIME")
                    .HasColumnType("DATETIME");

                entity.Property(e => e.DueDateEpoch).HasColumnName("DUEDATE")
                    .HasColumnType("INTEGER");

                // DueDate and TestDate are excluded by name, so EF Core never reads or writes
                // them. Only the epoch-valued properties above round-trip to the table.
                entity.Ignore("DueDate");
                entity.Ignore("TestDate");

                entity.Property(e => e.Operator).HasColumnName("OPERATOR")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.FirstName).HasColumnName("FIRSTNAME")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.LastName).HasColumnName("LASTNAME")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.IdNumber).HasColumnName("IDNUMBER")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Company).HasColumnName("COMPANY")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Location).HasColumnName("LOCATION")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.PeopleNote).HasColumnName("PEOPNOTE")
                    .HasColumnType("CHAR(64)");

                // Column names are short forms such as MANUFACTUR and PEOPNOTE, so new mappings
                // must copy the exact spelling used in the file.
                entity.Property(e => e.Manufacturer).HasColumnName("MANUFACTUR")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Model).HasColumnName("MODEL")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.MaskStyle).HasColumnName("MASKSTYLE")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.MaskSize).HasColumnName("MASKSIZE")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Approval).HasColumnName("APPROVAL")
                    .HasColumnType("CHAR(64)");

                // FLOAT here, while the same FFPASSLEV column name is typed CHAR(64) in the
                // Respirat mapping. The tables are configured independently, so changing one does
                // not change the other.
                entity.Property(e => e.FitFactorPassLevel).HasColumnName("FFPASSLEV")
                    .HasColumnType("FLOAT");

                // DESCRIPT is CHAR(255) in this table but CHAR(64) in Respirat.
                entity.Property(e => e.Description).HasColumnName("DESCRIPT")
                    .HasColumnType("CHAR(255)");

                entity.Property(e => e.ProtocolName).HasColumnName("PROTOCOL")
                    .HasColumnType("CHAR(64)");

                // In the narrower mode ProtocolModel is left out of every query. With the flag
                // false, PCMODEL is selected, and SQLite reports an unknown column if the table
                // lacks it.
                if (m_is802x)
                {
                    entity.Ignore("ProtocolModel");
                }
                else
                {
                    entity.Property(e => e.ProtocolModel).HasColumnName("PCMODEL")
                    .HasColumnType("CHAR(64)");
                }

                entity.Property(e => e.AmbientPurge).HasColumnName("AMBPURGE")
                    .HasColumnType("INTEGER");

                entity.Property(e => e.AmbientSample).HasColumnName("AMBSAMPLE")
                    .HasColumnType("INTEGER");

                entity.Property(e => e.MaskPurge).HasColumnName("MASKPURGE")
                    .HasColumnType("INTEGER");

                entity.Property(e => e.Exercise1).HasColumnName("EXERCISE1")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise10).HasColumnName("EXERCISE10")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise11).HasColumnName("EXERCISE11")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise12).HasColumnName("EXERCISE12")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise2).HasColumnName("EXERCISE2")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise3).HasColumnName("EXERCISE3")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise4).HasColumnName("EXERCISE4")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise5).HasColumnName("EXERCISE5")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise6).HasColumnName("EXERCISE6")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise7).HasColumnName("EXERCISE7")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise8).HasColumnName("EXERCISE8")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Exercise9).HasColumnName("EXERCISE9")
                    .HasColumnType("CHAR(64)");

                // The twelve MASKSAMP and twelve FITFACT columns carry no HasColumnType. When EF
                // Core creates the schema, the SQLite provider chooses each type from the
                // property's CLR type.
                entity.Property(e => e.MaskSample1).HasColumnName("MASKSAMP1");

                entity.Property(e => e.MaskSample10).HasColumnName("MASKSAMP10");

                entity.Property(e => e.MaskSample11).HasColumnName("MASKSAMP11");

                entity.Property(e => e.MaskSample12).HasColumnName("MASKSAMP12");

                entity.Property(e => e.MaskSample2).HasColumnName("MASKSAMP2");

                entity.Property(e => e.MaskSample3).HasColumnName("MASKSAMP3");

                entity.Property(e => e.MaskSample4).HasColumnName("MASKSAMP4");

                entity.Property(e => e.MaskSample5).HasColumnName("MASKSAMP5");

                entity.Property(e => e.MaskSample6).HasColumnName("MASKSAMP6");

                entity.Property(e => e.MaskSample7).HasColumnName("MASKSAMP7");

                entity.Property(e => e.MaskSample8).HasColumnName("MASKSAMP8");

                entity.Property(e => e.MaskSample9).HasColumnName("MASKSAMP9");

                entity.Property(e => e.FitFactor1).HasColumnName("FITFACT1");

                entity.Property(e => e.FitFactor10).HasColumnName("FITFACT10");

                entity.Property(e => e.FitFactor11).HasColumnName("FITFACT11");

                entity.Property(e => e.FitFactor12).HasColumnName("FITFACT12");

                entity.Property(e => e.FitFactor2).HasColumnName("FITFACT2");

                entity.Property(e => e.FitFactor3).HasColumnName("FITFACT3");

                entity.Property(e => e.FitFactor4).HasColumnName("FITFACT4");

                entity.Property(e => e.FitFactor5).HasColumnName("FITFACT5");

                entity.Property(e => e.FitFactor6).HasColumnName("FITFACT6");

                entity.Property(e => e.FitFactor7).HasColumnName("FITFACT7");

                entity.Property(e => e.FitFactor8).HasColumnName("FITFACT8");

                entity.Property(e => e.FitFactor9).HasColumnName("FITFACT9");

                // PERIOD is CHAR(64) here but INTEGER in the Protocol table.
                entity.Property(e => e.Period).HasColumnName("PERIOD")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.AverageAmbient).HasColumnName("AVGAMBIENT")
                    .HasColumnType("FLOAT");

                entity.Property(e => e.OverallFitFactor).HasColumnName("OVERALLFF")
                    .HasColumnType("FLOAT");

                entity.Property(e => e.SerialNumber).HasColumnName("SERIALNO")
                    .HasColumnType("CHAR(64)");

                // Four label and data pairs with upper-case names here. People maps the same
                // property names to lower-case columns.
                entity.Property(e => e.Custom1Label).HasColumnName("CUSTOM1LABEL")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom1Data).HasColumnName("CUSTOM1DATA")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom2Label).HasColumnName("CUSTOM2LABEL")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom2Data).HasColumnName("CUSTOM2DATA")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom3Label).HasColumnName("CUSTOM3LABEL")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom3Data).HasColumnName("CUSTOM3DATA")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom4Label).HasColumnName("CUSTOM4LABEL")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom4Data).HasColumnName("CUSTOM4DATA")
                    .HasColumnType("CHAR(64)");

                // SQLite has no boolean storage class, so these EXCLUDE and PASS columns hold
                // integers, which the provider reads as 0 for false and 1 for true.
                entity.Property(e => e.Exclude1).HasColumnName("EXCLUDE1")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude10).HasColumnName("EXCLUDE10")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude11).HasColumnName("EXCLUDE11")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude12).HasColumnName("EXCLUDE12")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude2).HasColumnName("EXCLUDE2")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude3).HasColumnName("EXCLUDE3")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude4).HasColumnName("EXCLUDE4")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude5).HasColumnName("EXCLUDE5")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude6).HasColumnName("EXCLUDE6")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude7).HasColumnName("EXCLUDE7")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude8).HasColumnName("EXCLUDE8")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exclude9).HasColumnName("EXCLUDE9")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass1).HasColumnName("PASS1")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass10).HasColumnName("PASS10")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass11).HasColumnName("PASS11")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass12).HasColumnName("PASS12")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass2).HasColumnName("PASS2")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass3).HasColumnName("PASS3")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass4).HasColumnName("PASS4")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass5).HasColumnName("PASS5")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass6).HasColumnName("PASS6")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass7).HasColumnName("PASS7")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass8).HasColumnName("PASS8")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Pass9).HasColumnName("PASS9")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.OverallPass).HasColumnName("OVERALLPAS")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Class).HasColumnName("CLASS")
                    .HasColumnType("BOOLEAN");

                // Algorithm follows the same flag rule as ProtocolModel above: ALGORITHM is
                // selected only when m_is802x is false.
                if (m_is802x)
                {
                    entity.Ignore("Algorithm");
                }
                else
                {
                    entity.Property(e => e.Algorithm).HasColumnName("ALGORITHM")
                    .HasColumnType("CHAR(64)");
                }

                // Other Ignores
                entity.Ignore("IsSelected");
                // These properties exist on the class but have no column. Without these calls, EF
                // Core would try to map them by convention. The names are strings, so renaming a
                // property means changing the string too.
                entity.Ignore("type");
                entity.Ignore("MiddleName");
            });

            // Same pattern as the fit test block, with a three-part unique index and several
            // required columns.
            modelBuilder.Entity<Respirator>(entity =>
            {
                entity.ToTable("Respirat");

                // Uniqueness spans the three columns together. For example, two rows may share a
                // manufacturer and model as long as their mask styles differ.
                entity.HasIndex(e => new { e.Manufacturer, e.Model, e.MaskStyle })
                    .IsUnique();

                // Keyless like FitTests, so respirator rows are read through queries only.
                entity.HasNoKey();

                // IsRequired makes the column NOT NULL when EF Core creates the schema; the same
                // applies to the other required properties in this block.
                entity.Property(e => e.Manufacturer).HasColumnName("MANUFACTUR")
                    .HasColumnType("CHAR(64)")
                    .IsRequired();

                entity.Property(e => e.Model).HasColumnName("MODEL")
                    .HasColumnType("CHAR(64)")
                    .IsRequired();

                entity.Property(e => e.MaskStyle).HasColumnName("MASKSTYLE")
                    .HasColumnType("CHAR(64)")
                    .IsRequired();

                entity.Property(e => e.Approval).HasColumnName("APPROVAL")
                    .HasColumnType("CHAR(64)");

                // Typed CHAR(64) here even though the fit test mapping types a column of the same
                // name as FLOAT.
                entity.Property(e => e.FitFactorPassLevel).HasColumnName("FFPASSLEV")
                    .HasColumnType("CHAR(64)")
                    .IsRequired();

                entity.Property(e => e.Description).HasColumnName("DESCRIPT")
                    .HasColumnType("CHAR(64)")
                    .IsRequired();

                entity.Property(e => e.DbInfo).HasColumnName("DBINFO")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Future2).HasColumnName("FUTURE2")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Class).HasColumnName("CLASS")
                    .HasColumnType("BOOLEAN")
                    .IsRequired();

                // AUTODESCRIPTION is mapped only when m_is802x is false, as a BOOLEAN column.
                if (m_is802x)
                {
                    entity.Ignore("AutoDescription");
                }
                else
                {
                    entity.Property(e => e.AutoDescription).HasColumnName("AUTODESCRIPTION")
                    .HasColumnType("BOOLEAN");
                }

                // Other Ignores
                entity.Ignore("IsSelected");
                // Like the fit test ignores, these names must match properties on Respirator
                // exactly, including Respirator_Data_ID, which gets no column.
                entity.Ignore("type");
                entity.Ignore("LocalTempVal");
                entity.Ignore("ResistanceHigh");
                entity.Ignore("ResistanceLow");
                entity.Ignore("Respirator_Data_ID");
            });

            modelBuilder.Entity<People>(entity =>
            {
                entity.ToTable("People");

                // All three index columns are required. Two people with the same first and last
                // names are distinct rows as long as their IdNumber values differ.
                entity.HasIndex(e => new { e.FirstName, e.LastName, e.IdNumber })
                    .IsUnique();

                entity.HasNoKey();

                entity.Property(e => e.FirstName).HasColumnName("FIRSTNAME")
                    .HasColumnType("CHAR(64)")
                    .IsRequired();

                entity.Property(e => e.LastName).HasColumnName("LASTNAME")
                    .HasColumnType("CHAR(64)")
                    .IsRequired();

                entity.Property(e => e.IdNumber).HasColumnName("IDNUMBER")
                    .HasColumnType("CHAR(64)")
                    .IsRequired();

                // These ignores sit among the property mappings. Their position does not matter,
                // because each call only records configuration before the model is finalized.
                entity.Ignore("Respirator");
                entity.Ignore("MaskSize");

                entity.Property(e => e.Company).HasColumnName("COMPANY")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Location).HasColumnName("LOCATION")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.PeopleNote).HasColumnName("PEOPNOTE")
                    .HasColumnType("CHAR(64)");

                // These eight custom columns use lower-case names. SQLite matches identifiers
                // without regard to ASCII case, so they also match columns spelled CUSTOM1LABEL
                // and so on.
                entity.Property(e => e.Custom1Label).HasColumnName("custom1Label")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom1Data).HasColumnName("custom1Data")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom2Label).HasColumnName("custom2Label")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom2Data).HasColumnName("custom2Data")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom3Label).HasColumnName("custom3Label")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom3Data).HasColumnName("custom3Data")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom4Label).HasColumnName("custom4Label")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.Custom4Data).HasColumnName("custom4Data")
                    .HasColumnType("CHAR(64)");

                // Inactive is the only flag-dependent property on People.
                if (m_is802x)
                {
                    entity.Ignore("Inactive");
                }
                else
                {
                    // When EF Core creates the table, this column gets NOT NULL and DEFAULT 0, so
                    // a row inserted without a value for it reads back as false.
                    entity.Property(e => e.Inactive).HasColumnName("inactive")
                    .HasColumnType("BOOLEAN").HasDefaultValueSql("0").IsRequired();
                }

                // Other Ignores
                entity.Ignore("IsSelected");
                entity.Ignore("type");
                entity.Ignore("MiddleName");
                entity.Ignore("DueDate");
                entity.Ignore("TestDate");
                entity.Ignore("MedicalClearance");
                entity.Ignore("LocalTempVal");
            });

            // Protocol rows carry twelve exercise slots, plus purge and sample settings.
            modelBuilder.Entity<Protocol>(entity =>
            {
                entity.ToTable("Protocol");

                // Unique over ProtocolName together with Model. For example, one protocol name may
                // appear once for each distinct model.
                entity.HasIndex(e => new { e.ProtocolName, e.Model })
                    .IsUnique();

                // Keyless like the other three entities.
                entity.HasNoKey();

                entity.Property(e => e.ProtocolName).HasColumnName("PROTOCOL")
                    .HasColumnType("CHAR(64)");

                // Model is required and mapped only when m_is802x is false.
                if (m_is802x)
                {
                    entity.Ignore("Model");
                }
                else
                {
                    entity.Property(e => e.Model).HasColumnName("MODEL")
                    .HasColumnType("CHAR(64)").IsRequired();
                }

                // AMBPURGE, AMBSAMPLE and MASKPURGE declare no type here, unlike the INTEGER types
                // in the fit test mapping, so their created type follows the CLR property type.
                entity.Property(e => e.AmbientPurge).HasColumnName("AMBPURGE");

                entity.Property(e => e.AmbientSample).HasColumnName("AMBSAMPLE");

                entity.Property(e => e.MaskPurge).HasColumnName("MASKPURGE");

                entity.Property(e => e.Exercise1).HasColumnName("EXERCISE1")
                    .HasColumnType("CHAR(64)");

                // Each slot maps to an EXERCISEn, MASKSAMPn and EXCLUDEn triple for n from 1 to
                // 12. Here MASKSAMPn is declared INTEGER, while the fit test mapping leaves those
                // columns untyped.
                entity.Property(e => e.MaskSample1).HasColumnName("MASKSAMP1")
                    .HasColumnType("INTEGER");

                entity.Property(e => e.Exclude1).HasColumnName("EXCLUDE1")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exercise2).HasColumnName("EXERCISE2")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.MaskSample2).HasColumnName("MASKSAMP2")
                    .HasColumnType("INTEGER");

                entity.Property(e => e.Exclude2).HasColumnName("EXCLUDE2")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exercise3).HasColumnName("EXERCISE3")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.MaskSample3).HasColumnName("MASKSAMP3")
                    .HasColumnType("INTEGER");

                entity.Property(e => e.Exclude3).HasColumnName("EXCLUDE3")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exercise4).HasColumnName("EXERCISE4")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.MaskSample4).HasColumnName("MASKSAMP4")
                    .HasColumnType("INTEGER");

                entity.Property(e => e.Exclude4).HasColumnName("EXCLUDE4")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exercise5).HasColumnName("EXERCISE5")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.MaskSample5).HasColumnName("MASKSAMP5")
                    .HasColumnType("INTEGER");

                entity.Property(e => e.Exclude5).HasColumnName("EXCLUDE5")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exercise6).HasColumnName("EXERCISE6")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.MaskSample6).HasColumnName("MASKSAMP6")
                    .HasColumnType("INTEGER");

                entity.Property(e => e.Exclude6).HasColumnName("EXCLUDE6")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exercise7).HasColumnName("EXERCISE7")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.MaskSample7).HasColumnName("MASKSAMP7")
                    .HasColumnType("INTEGER");

                entity.Property(e => e.Exclude7).HasColumnName("EXCLUDE7")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exercise8).HasColumnName("EXERCISE8")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.MaskSample8).HasColumnName("MASKSAMP8")
                    .HasColumnType("INTEGER");

                entity.Property(e => e.Exclude8).HasColumnName("EXCLUDE8")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exercise9).HasColumnName("EXERCISE9")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.MaskSample9).HasColumnName("MASKSAMP9")
                    .HasColumnType("INTEGER");

                entity.Property(e => e.Exclude9).HasColumnName("EXCLUDE9")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exercise10).HasColumnName("EXERCISE10")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.MaskSample10).HasColumnName("MASKSAMP10")
                    .HasColumnType("INTEGER");

                entity.Property(e => e.Exclude10).HasColumnName("EXCLUDE10")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exercise11).HasColumnName("EXERCISE11")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.MaskSample11).HasColumnName("MASKSAMP11")
                    .HasColumnType("INTEGER");

                entity.Property(e => e.Exclude11).HasColumnName("EXCLUDE11")
                    .HasColumnType("BOOLEAN");

                entity.Property(e => e.Exercise12).HasColumnName("EXERCISE12")
                    .HasColumnType("CHAR(64)");

                entity.Property(e => e.MaskSample12).HasColumnName("MASKSAMP12")
                    .HasColumnType("INTEGER");

                entity.Property(e => e.Exclude12).HasColumnName("EXCLUDE12")
                    .HasColumnType("BOOLEAN");

                // PERIOD is INTEGER here but CHAR(64) in the Fittest mapping.
                entity.Property(e => e.Period).HasColumnName("PERIOD")
                    .HasColumnType("INTEGER");

                if (m_is802x)
                {
                    entity.Ignore("Algorithm");
                }
                else
                {
                    // ALGORITHM gets no column type in this table, whereas the fit test mapping
                    // declares CHAR(64).
                    entity.Property(e => e.Algorithm).HasColumnName("ALGORITHM");
                }
                // ENDONEXFFFAIL is mapped in both modes, after the flag check rather than inside
                // it.
                entity.Property(e => e.EndOnExFitFactorFail).HasColumnName("ENDONEXFFFAIL")
                .HasColumnType("BOOLEAN");

                // Other Ignores
                entity.Ignore("type");
                entity.Ignore("LocalTempVal");
                // ProtocolID, like type and LocalTempVal, has no column in Protocol and is left
                // out of every query.
                entity.Ignore("ProtocolID");

            });
        }
    }
}
