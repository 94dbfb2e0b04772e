/*
 * Each test writes a fake reader file to a temporary path, points GENTOP_READER at it, and builds
 * a FenvarexReader whose handler records the first tag id of each TagListChanged event. xUnit
 * builds a new instance per test, so Dispose deletes only that test's file.
 */
using Xunit;
using ZalbeDor;

public class FenvarexReaderTests : IDisposable
{
  List<string> _tags = new List<string>();
  string _path = Path.GetTempFileName();

  FenvarexReader Open(string reader)
  {
    File.WriteAllText(_path, reader);
    // The stub reader reads this variable when it is built, so the variable must be set before
    // construction.
    Environment.SetEnvironmentVariable("GENTOP_READER", _path);
    var fenvarex = new FenvarexReader();
    fenvarex.TagListChanged += (r, tags) => _tags.Add(tags[0].TagId);
    return fenvarex;
  }

  public void Dispose()
  {
    File.Delete(_path);
  }

  [Fact]
  public void HarvestingDeliversTagsInOrderUntilDisposed()
  {
    var reader = Open("fw 1.2\nA1\nB2\n");
    Assert.True(reader.Initialize());
    reader.StartHarvesting();
    // The first line is firmware, so the tags are A1 and B2.
    SpinWait.SpinUntil(() => _tags.Count >= 2, 5000);
    reader.Dispose();
    // C3 would arrive if harvesting ran past Dispose.
    File.AppendAllText(_path, "C3\n");
    Thread.Sleep(300);
    Assert.Equal(new[] { "A1", "B2" }, _tags);
  }

  [Fact]
  public void ReaderInfoGivesFirmwareOrFalseWithoutReader()
  {
    var reader = Open("fw 1.2\n");
    reader.Initialize();
    Assert.True(reader.GetReaderInfo(out var info));
    Assert.Equal("fw 1.2", info);
    Environment.SetEnvironmentVariable("GENTOP_READER", "/no/such/reader");
    reader = new FenvarexReader();
    Assert.False(reader.Initialize());
    Assert.False(reader.GetReaderInfo(out info));
  }

  [Fact]
  public void AcceptBarCodeDeliversTheBarcodeAsATag()
  {
    var reader = Open("fw 1.2\n");
    Assert.True(reader.AcceptBarCode("BC-7"));
    Assert.Equal(new[] { "BC-7" }, _tags);
  }
}
