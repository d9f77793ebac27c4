using System;
using System.Linq;
using FitTest;
using Xunit;

namespace Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void UnionKeepsFirstDatabaseItemsThenTheOthersAndIsFlagged()
        {
            var a = Sample.Database("A");
            var b = new Database();
            var bob = Sample.Person("Bob", "Jones", null);
            b.People_Data.Add(bob);
            b.People_Data.Add(a.People_Data[0]);
            var union = a.Union(b);
            Assert.Equal(new[] { a.People_Data[0], bob }, union.People_Data);
            Assert.Same(bob, union.People_Data[1]);
            Assert.Equal(a.FitTest_Data, union.FitTest_Data);
            Assert.True(union.PendingChanges);
            Assert.Single(b.People_Data, bob);
        }

        [Fact]
        public void SplitMovesTheGivenFitTestsMatchedByValue()
        {
            var db = new Database();
            var t1 = Sample.Test("Ann", "6200", true, null);
            var t2 = Sample.Test("Bob", "6200", false, null);
            db.FitTest_Data.Add(t1);
            db.FitTest_Data.Add(t2);
            var copy = Sample.Test("Bob", "6200", false, null);
            copy.TestTime = t2.TestTime;

            var split = db.Split(new[] { copy });
            Assert.Equal(new[] { t1 }, db.FitTest_Data);
            Assert.Same(copy, Assert.Single(split.FitTest_Data));
            Assert.Empty(split.People_Data);
            Assert.True(db.PendingChanges);
            Assert.True(split.PendingChanges);
        }

        [Fact]
        public void OnlyRegisteredCollectionsFlagEdits()
        {
            var db = new Database();
            db.People_Data.Add(Sample.Person("Ann", "Smith", null));
            Assert.False(db.PendingChanges);
            db.RegisterAllCollectionChanges();
            db.Daily_Data.Add(Sample.Daily());
            Assert.True(db.PendingChanges);
        }
    }
}
