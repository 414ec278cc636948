/*
 * Tests of RepositoryBase against a temporary SQLite file reached through the SqlServer command
 * and connection, which rewrite T-SQL. Item, Tag and Note are mapped entities with different
 * traits. Item reports property changes and has a generated key. Tag has a string key and an
 * IsDeleted flag. Note has no key. ItemRepository opens up RepositoryBase's protected operations
 * so that each test can call them and check the rows afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Linq.Mapping;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using RenneDor.Ezsocio.Core.Common;
using RenneDor.Ezsocio.Core.DataEntity;
using RenneDor.Ezsocio.Core.Repository;
using SqlServer;
using Xunit;

namespace RenneDor.Ezsocio.Core.Tests
{
    /// <summary>
    /// INotifyPropertyChanged lets Entity record each member set after the entity is created, which
    /// partial updates depend on.
    /// </summary>
    [Table(Name = "Items")]
    public class Item : Entity, INotifyPropertyChanged
    {
        private int id;
        private string name;
        private int? rank;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Storage names the backing field, so LINQ to SQL fills loaded rows through the fields.
        /// Loading therefore raises no Changed and records no changes.
        /// </summary>
        [Column(Storage = "id", IsPrimaryKey = true, IsDbGenerated = true)]
        public int Id { get { return id; } set { id = value; Changed("Id"); } }

        [Column(Storage = "name")]
        public string Name { get { return name; } set { name = value; Changed("Name"); } }

        [Column(Name = "Position", Storage = "rank")]
        public int? Rank { get { return rank; } set { rank = value; Changed("Rank"); } }

        private void Changed(string member)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(member));
        }
    }

    /// <summary>
    /// Tag does not notify changes. Deleting one sets IsDeleted instead of removing the row, as
    /// DeletesByMemberCriteriaAndKeys checks.
    /// </summary>
    [Table(Name = "Tags")]
    public class Tag : Entity
    {
        [Column(IsPrimaryKey = true)]
        public string Name { get; set; }

        [Column]
        public bool IsDeleted { get; set; }
    }

    /// <summary>
    /// Note has no primary key. It can be inserted, but deleting it throws NotSupportedException.
    /// </summary>
    [Table(Name = "Notes")]
    public class Note : Entity
    {
        [Column]
        public string Text { get; set; }
    }

    public class ItemRepository : RepositoryBase
    {
        /// <summary>
        /// With no connection given, the repository uses its default connection string, which
        /// ContextTracksOnlyWhenWritable checks.
        /// </summary>
        public ItemRepository() { }
        public ItemRepository(IDbConnection connection, bool isReadOnly) : base(connection, isReadOnly) { }
        public new IRepositoryContext Context { get { return base.Context; } }
        public Item Get(int id) { return GetEntity<Item>(i => i.Id == id); }
        public List<Item> Named(string name) { return GetEntities<Item>(i => i.Name == name).ToList(); }
        public List<T> All<T>() where T : class { return GetEntities<T>().ToList(); }
        public void Insert(Entity entity) { InsertEntity(entity); }
        public void Update(Entity entity) { UpdateEntity(entity); }
        public void Delete(Entity entity) { DeleteEntity(entity); }
        public void Delete(Expression<Func<Item, object>> member, object value) { DeleteEntity(member, value); }
        public void Delete(List<KeyValuePair<string, object>> criterias) { DeleteEntity(typeof(Item), criterias); }

        public List<Item> Query(string procedure, string name = null, object value = null)
        {
            // A null name calls the procedure with no arguments.
            return (name == null ? ExecuteStoredProcedure<Item>(procedure)
                : ExecuteStoredProcedure<Item>(procedure, new StoredProcedureArgument(name, value))).ToList();
        }

        public void Run(string procedure, string name, object value)
        {
            ExecuteStoredProcedure(procedure, new StoredProcedureArgument(name, value));
        }

        /// <summary>
        /// BeforeSaved, the insert, then AfterSaved. If the insert fails, SaveFailed is raised
        /// instead of AfterSaved and the exception is not rethrown.
        /// </summary>
        public void Save(Entity entity)
        {
            OnBeforeSaved(entity, SaveAction.Insert);
            try
            {
                InsertEntity(entity);
                OnAfterSaved(entity, SaveAction.Insert);
            }
            catch (Exception ex)
            {
                OnSaveFailed(entity, ex);
            }
        }
    }

    public class RepositoryTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own database file
        /// with Items rows a, b and c under ids 1 to 3.
        /// </summary>
        private readonly SqlServerConnection db = Database("CREATE TABLE Items (Id INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT DEFAULT 'none', Position INT);"
            + "CREATE TABLE Tags (Name TEXT PRIMARY KEY, IsDeleted BIT NOT NULL); CREATE TABLE Notes (Text TEXT);"
            + "INSERT INTO Items (Name, Position) VALUES ('a', 1), ('b', 2), ('c', 3);");

        private static SqlServerConnection Database(string sql)
        {
            // GetTempFileName creates an empty file, which SQLite opens as a new database.
            var connection = new SqlServerConnection("Data Source=" + Path.GetTempFileName());
            connection.Open();
            Execute(connection, sql);
            return connection;
        }

        private static void Execute(IDbConnection connection, string sql)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            command.ExecuteNonQuery();
        }

        private ItemRepository Reader()
        {
            // Passing true makes the repository read-only, so the entities it loads are not
            // tracked.
            return new ItemRepository(db, true);
        }

        [Fact]
        public void QueriesByLambdaAndAll()
        {
            var repository = Reader();
            Assert.Equal("b", repository.Get(2).Name);
            // A key with no row gives null, not an exception.
            Assert.Null(repository.Get(9));
            Assert.Equal(3, repository.Named("c").Single().Id);
            Assert.Equal(new[] { "a", "b", "c" }, repository.All<Item>().Select(i => i.Name));
        }

        [Fact]
        public void InsertsWithAndWithoutIdentity()
        {
            var repository = new ItemRepository(db, false);
            var inserted = new Item { Rank = 7 };
            repository.Insert(inserted);
            // AUTOINCREMENT continues after the three seeded rows, and the generated id is written
            // back into the entity, giving 4.
            Assert.Equal(4, inserted.Id);
            repository.Insert(new Tag { Name = "news" });
            repository.Insert(new Note { Text = "hello" });
            var item = Reader().Get(4);
            // Name was never set, and the row holds the column default 'none', so the insert did
            // not write a null Name.
            Assert.Equal("none", item.Name);
            Assert.Equal(7, item.Rank);
            Assert.Equal("news", Reader().All<Tag>().Single().Name);
            Assert.Equal("hello", Reader().All<Note>().Single().Text);
            // A null entity is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => repository.Insert(null));
        }

        [Fact]
        public void UpdatesOnlyChangedMembersOnce()
        {
            var repository = new ItemRepository(db, false);
            var item = Reader().Get(2);
            // Another writer changes Name after the item was loaded.
            Execute(db, "UPDATE Items SET Name = 'elsewhere' WHERE Id = 2");
            item.Rank = null;
            repository.Update(item);
            var saved = Reader().Get(2);
            // Only Rank was sent, so the other writer's Name survives.
            Assert.Equal("elsewhere", saved.Name);
            Assert.Null(saved.Rank);
            // A second update of the same changed entity throws, so an entity is updated only
            // once.
            Assert.Throws<InvalidOperationException>(() => repository.Update(item));

            var unchanged = Reader().Get(1);
            // An entity with no recorded changes can be passed to Update twice without throwing.
            repository.Update(unchanged);
            repository.Update(unchanged);
        }

        [Fact]
        public void DeletesByMemberCriteriaAndKeys()
        {
            var repository = new ItemRepository(db, false);
            // This deletes id 1 by Name and then id 2 by Position, leaving only id 3.
            repository.Delete(i => i.Name, "a");
            repository.Delete(i => i.Rank, 2);
            Assert.Equal(new[] { 3 }, Reader().All<Item>().Select(i => i.Id));
            // A member expression that is more than a plain member access is refused with
            // NotSupportedException.
            Assert.Throws<NotSupportedException>(() => repository.Delete(i => i.Name + "x", "a"));

            // AUTOINCREMENT does not reuse the deleted ids 1 and 2, so d, e and f get ids 4, 5 and
            // 6.
            Execute(db, "INSERT INTO Items (Name) VALUES ('d'), ('e'), ('f')");
            // An array value means "in". The criteria are combined with AND, so Id in (3, 4, 5)
            // with Name d removes only id 4.
            repository.Delete(new List<KeyValuePair<string, object>> {
                new KeyValuePair<string, object>("Id", new[] { 3, 4, 5 }), new KeyValuePair<string, object>("Name", "d") });
            Assert.Equal(new[] { "c", "e", "f" }, Reader().All<Item>().Select(i => i.Name));
            // An empty array and an empty criteria list are both refused.
            Assert.Throws<ArgumentOutOfRangeException>(() => repository.Delete(new List<KeyValuePair<string, object>> {
                new KeyValuePair<string, object>("Id", new int[0]) }));
            Assert.Throws<ArgumentException>(() => repository.Delete(new List<KeyValuePair<string, object>>()));

            // Get(6) is row f, which is deleted by its key.
            repository.Delete(Reader().Get(6));
            Assert.Equal(new[] { "c", "e" }, Reader().All<Item>().Select(i => i.Name));
            Execute(db, "INSERT INTO Tags VALUES ('news', 0)");
            repository.Delete(Reader().All<Tag>().Single());
            Assert.True(Reader().All<Tag>().Single().IsDeleted);
            Assert.Throws<NotSupportedException>(() => repository.Delete(new Note()));
        }

        [Fact]
        public void RunsStoredProcedures()
        {
            // The stub command keeps the procedure body in memory instead of creating it in
            // SQLite.
            Execute(db, "CREATE PROCEDURE AllItems AS SELECT * FROM Items");
            Execute(db, "CREATE PROCEDURE ItemsFrom AS SELECT * FROM Items WHERE Position >= @MinRank");
            Execute(db, "CREATE PROCEDURE RankAll AS UPDATE Items SET Position = @Rank");
            var repository = Reader();
            Assert.Equal(3, repository.Query("AllItems").Count);
            // Position is 1, 2 and 3, so MinRank 2 returns b and c.
            Assert.Equal(new[] { "b", "c" }, repository.Query("ItemsFrom", "@MinRank", 2).Select(i => i.Name));
            repository.Run("RankAll", "@Rank", 5);
            // RankAll set every Position to 5, so all three rows pass MinRank 5.
            Assert.Equal(3, repository.Query("ItemsFrom", "@MinRank", 5).Count);
        }

        [Fact]
        public void ContextTracksOnlyWhenWritable()
        {
            var reader = Reader();
            Assert.True(reader.IsReadOnly);
            // A read-only context does not track identity, so each load returns a new object.
            Assert.NotSame(reader.Get(1), reader.Get(1));
            var writer = new ItemRepository(db, false);
            Assert.False(writer.IsReadOnly);
            Assert.Same(writer.Get(1), writer.Get(1));
            var reset = Reader();
            reset.IsReadOnly = false;
            // Turning IsReadOnly off before the first query makes the context track entities, so
            // repeated loads return one instance.
            Assert.Same(reset.Get(1), reset.Get(1));

            var context = (RepositoryContext)reader.Context;
            // NEWID is backed by the SQLite function the connection registers, and each call
            // returns a new Guid.
            Assert.NotEqual(context.NEWID(), context.NEWID());
            Assert.Equal("Data Source=localhost;Initial Catalog=Ezsocio;Integrated Security=True",
                ((RepositoryContext)new ItemRepository().Context).Connection.ConnectionString);
        }

        [Fact]
        public void SaveEventsReachTheirHandlers()
        {
            var repository = new ItemRepository(db, false);
            var seen = new List<string>();
            repository.BeforeSaved += (s, e) => seen.Add("before " + ((Tag)e.Data).Name + " " + e.Action);
            repository.AfterSaved += (s, e) => seen.Add("after " + ((Tag)e.Data).Name + " " + e.Action);
            repository.SaveFailed += (s, e) => seen.Add("failed " + ((Tag)e.Data).Name + " " + e.Exception.GetType().Name);
            repository.Save(new Tag { Name = "x" });
            // The second Tag with key x breaks the primary key. SQLite throws, the test sees
            // SaveFailed instead of AfterSaved, and Save does not rethrow.
            repository.Save(new Tag { Name = "x" });
            Assert.Equal(new[] { "before x Insert", "after x Insert", "before x Insert", "failed x SqliteException" }, seen);
        }
    }
}
