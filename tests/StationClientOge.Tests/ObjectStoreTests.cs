namespace StationClientOge.Tests;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Db4objects.Db4o;
using Xunit;

public class ObjectStoreTests
{
  private class Part
  {
    public Part(Guid key, string name) { Key = key; Name = name; }
    public Guid Key { get; }
    public string Name { get; private set; }
    public DateTime? Seen { get; set; }
    public List<Part> Children { get; } = new List<Part>();
    public event Action Changed;
    public void Change() => Changed?.Invoke();
  }

  [Fact]
  public void StoredObjectsAreKeptFoundAndRemovedAcrossReopen()
  {
    var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    try
    {
      var key = Guid.NewGuid();
      var seen = new DateTime(2024, 5, 20, 9, 30, 15, DateTimeKind.Local);
      using (var db = Db4oEmbedded.OpenFile(Db4oEmbedded.NewConfiguration(), file))
      {
        var parent = new Part(key, "parent") { Seen = seen };
        parent.Children.Add(new Part(Guid.NewGuid(), "child"));
        parent.Changed += () => { };
        db.Store(parent);
        db.Store(new List<Part> { new Part(Guid.NewGuid(), "listed") });
        db.Commit();
        Assert.Same(parent, db.Query<Part>(p => p.Key == key).Single());
      }
      Assert.True(File.Exists(file));

      using (var db = Db4oEmbedded.OpenFile(file))
      {
        Assert.Equal(new[] { "parent", "child", "listed" }, db.Query<Part>().Select(p => p.Name));
        var parent = db.Query<Part>(p => p.Key == key).Single();
        Assert.Equal(seen, parent.Seen);
        Assert.Same(db.Query<Part>(p => p.Name == "child").Single(), parent.Children.Single());
        db.Delete(db.Query<Part>(p => p.Name == "listed").Single());
        parent.Seen = null;
        db.Store(parent);
        db.Ext().Backup(file + ".bak");
      }

      using (var db = Db4oEmbedded.OpenFile(file))
      {
        Assert.Equal(new[] { "parent", "child" }, db.Query<Part>().Select(p => p.Name));
        Assert.Null(db.Query<Part>(p => p.Key == key).Single().Seen);
        db.Ext().Configure().ObjectClass(typeof(Part)).ObjectField("Key").Indexed(true);
        db.Dispose();
        Assert.True(db.Ext().IsClosed());
      }
      using (var db = Db4oEmbedded.OpenFile(file + ".bak"))
      {
        Assert.Equal(3, db.Query<Part>().Count);
      }
    }
    finally
    {
      File.Delete(file);
      File.Delete(file + ".bak");
    }
  }
}
