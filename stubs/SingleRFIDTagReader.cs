// Stand-in for the GenTop reader device, which cannot be had here: the reader is the file named by GENTOP_READER.
using System;
using System.IO;
using System.Linq;

namespace ValviVik.CribMaster.Util.Communication
{
  public class SingleRFIDTagReader
  {
    string _path = Environment.GetEnvironmentVariable("GENTOP_READER");
    int _next = 1;

    public bool ReaderExists { get { return File.Exists(_path); } }
    public string FirmWareVersion { get { return File.ReadLines(_path).FirstOrDefault(); } }
    public string GenTopSerial { get { return _path; } }
    public bool IsTagAvailable { get; private set; }
    public string GetTagValue { get; private set; }

    public void ReadGenTop(string serial)
    {
      var lines = File.ReadAllLines(serial);
      IsTagAvailable = _next < lines.Length;
      GetTagValue = IsTagAvailable ? lines[_next++] : null;
    }
  }
}
