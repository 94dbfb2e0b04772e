// Does the part of the ATR host, which cannot be had here.
using System;
using System.Reflection;
using ValviVik.ATR.MachineManagement;
using ZalbeDor;

var reader = new FenvarexReader();
// Prints the name from the class's FriendlyName attribute.
Console.WriteLine(typeof(FenvarexReader).GetCustomAttribute<FriendlyNameAttribute>().Name);
reader.TagListChanged += (r, tags) => tags.ForEach(t => Console.WriteLine("tag " + t.TagId));
// A false result ends with exit code 1 before harvesting starts.
if (!reader.Initialize())
{
  Console.WriteLine("no reader is attached");
  return 1;
}
reader.GetReaderInfo(out var info);
Console.WriteLine("firmware " + info);
reader.StartHarvesting();
string line;
// Each console line up to end of input is passed on as a barcode.
while ((line = Console.ReadLine()) != null)
{
  reader.AcceptBarCode(line);
}
reader.Dispose();
return 0;
