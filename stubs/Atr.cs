// Stand-in for the ATR host's contract: the host program that loads the readers cannot be had here.
using System;
using System.Collections.Generic;

namespace ValviVik.ATR.MachineManagement
{
  public class FriendlyNameAttribute : Attribute
  {
    public FriendlyNameAttribute(string name) { Name = name; }
    public string Name { get; }
  }

  namespace Hardware
  {
    public interface IInterceptBarCodes
    {
      bool AcceptBarCode(string data);
    }

    public class DomesticTagRequestEventArgs : EventArgs { }
  }
}

namespace ValviVik.ATR.Hardware.Hardware
{
  public interface IRFIDTagReader
  {
    event Action<IRFIDTagReader, List<RFIDTagInfo>> TagListChanged;
    bool Initialize();
    void StartHarvesting();
    bool GetReaderInfo(out string info);
  }

  public class RFIDTagInfo
  {
    public RFIDTagInfo(string tagId) { TagId = tagId; }
    public string TagId { get; }
  }

  public class TagReaderEventArgs : EventArgs { }
}
