/*
 * Adapts a single-tag reader to the RFID tag reader interface by polling it on a timer. Initialize
 * creates the reader and a 100 ms timer, and StartHarvesting and StopHarvesting, along with
 * Suspend and Resume, start and stop that timer. On each tick the reader is read, and when a tag
 * is available TagListChanged is raised with a one-element list. Bar codes passed to AcceptBarCode
 * are reported the same way. Initialize must run before harvesting, because the timer exists only
 * after it.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using ValviVik.ATR.Hardware;
using ValviVik.ATR.Hardware.Hardware;
using ValviVik.ATR.MachineManagement;
using ValviVik.ATR.MachineManagement.Hardware;
using ValviVik.CribMaster.Util.Communication;

namespace ZalbeDor
{
  [FriendlyName("Near-Field RFID Reader")]
  public class FenvarexReader : IRFIDTagReader, IDisposable, IInterceptBarCodes
  {
    public List<RFIDTagInfo> QueryTags() { throw new NotSupportedException(); }
    event Action<IRFIDTagReader, List<RFIDTagInfo>> _changed;
    public event Action<IRFIDTagReader, List<RFIDTagInfo>> TagListChanged { add { _changed += value; } remove { _changed -= value; } }
    event EventHandler<TagReaderEventArgs> _readerEvent;
    public event EventHandler<TagReaderEventArgs> ReaderEvent { add { _readerEvent += value; } remove { _readerEvent -= value; } }
    public string ReaderName { get; set; }
    public string IpAddress { get; set; }

    SingleRFIDTagReader _reader;
    Timer _tagTimer;

    public bool Initialize()
    {
      _reader = new SingleRFIDTagReader();

      // Created stopped, so polling begins only at StartHarvesting; Elapsed runs on a thread-pool
      // thread, so subscribers are called off the caller's thread.
      _tagTimer = new Timer(100);
      _tagTimer.Elapsed += _tagTimer_Elapsed;

      // Reports whether hardware was found, but the reader and timer are created either way.
      return _reader.ReaderExists;
    }

    void _tagTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
      if (_reader != null)
      {
        _reader.ReadGenTop(_reader.GenTopSerial);
        if (_reader.IsTagAvailable)
        {
          OnTagAdded(String.Format("{0}", _reader.GetTagValue));
        }
      }
    }

    void OnTagAdded(string tag)
    {
      if (_changed != null)
      {
        // Each report carries only this one tag, not every tag in range.
        _changed.Invoke(this, new List<RFIDTagInfo> { new RFIDTagInfo(tag) });
      }
    }

    public bool InitializeLPR(Func<DateTime> timeGetter) { throw new NotSupportedException(); }
    public void StartHarvesting() { _tagTimer.Start(); }
    public void StopHarvesting() { _tagTimer.Stop(); }
    public void DisposeLPR() { }
    public void PurgeTags() { }
    public void SuspendHarvesting() { StopHarvesting(); }
    public void ResumeHarvesting() { StartHarvesting(); }

    public void SetTransmitPower(int power) { }

    public int GetTransmitPower()
    {
      // Fixed value, since SetTransmitPower ignores its argument.
      return 100;
    }

    public bool GetReaderInfo(out string info)
    {
      if (_reader != null && _reader.ReaderExists)
      {
        info = _reader.FirmWareVersion;
        return true;
      }
      info = String.Empty;
      return false;
    }

    public void Dispose()
    {
      if (_tagTimer != null)
      {
        // Stopping the timer ends polling so no further tick reaches the reader.
        _tagTimer.Stop();
      }
    }

    public bool AcceptBarCode(string data)
    {
      OnTagAdded(data);
      // Every bar code is accepted and reported as a tag.
      return true;
    }

    public bool ReaderOk { get; set; }
    public event EventHandler<DomesticTagRequestEventArgs> DomesticTagRequest;
  }
}
