using System;
using System.Text;
using Diagnose;
using Logging;

namespace CanBus
{
  /// <summary>
  /// A CAN adapter. FactoryClass creates it by type, so every adapter needs a public
  /// parameterless constructor. Open connects to the adapter and sets the bus speed, Start puts
  /// it on the bus (active) and Stop takes it off again; Close ends the connection.
  /// MessageReceived is raised for every received frame with the CanMess as sender, on the
  /// adapter's receive thread.
  /// </summary>
  public abstract class CanBusDongle
  {
    public event EventHandler MessageReceived;

    protected void OnMessageReceived(CanMess message, EventArgs e)
    {
      if (MessageReceived != null)
        MessageReceived(message, e);
    }

    private int _handle = 0;
    private string _serialNumber = "";
    private bool _logging = false;

    public int Handle
    {
      get { return _handle; }
      set { _handle = value; }
    }

    public string SerialNumber
    {
      get { return _serialNumber; }
      set { _serialNumber = value; }
    }

    public bool logging
    {
      get { return _logging; }
      set { _logging = value; }
    }

    /// <summary>
    /// This log is created with an empty name and with logging off.
    /// </summary>
    protected Log log = new Log("", false);

    /// <summary>
    /// True while the adapter is on the bus (between Start and Stop).
    /// </summary>
    public abstract bool active { get; }

    /// <summary>
    /// Puts the serial number of the first adapter in buf (at most size characters, empty when
    /// there is none) and returns the number of adapters found.
    /// </summary>
    public abstract int getFirstAdapter(StringBuilder buf, int size);

    /// <summary>
    /// Puts the serial number of the next adapter in buf; returns a positive value when there was
    /// one.
    /// </summary>
    public abstract int getNextAdapter(StringBuilder buf, int size);

    public abstract bool Open(ECBps speed, uint rs232Baudrate);
    public abstract bool ReOpen();
    public abstract bool Start();
    public abstract bool Stop();
    public abstract bool Close();

    /// <summary>
    /// Sends the first DataLength bytes of message.AlterData.
    /// </summary>
    public abstract bool SendMsg(CanMess message);

    /// <summary>
    /// Status flags of the CAN controller: 0x01 receive FIFO full, 0x02 transmit FIFO full, 0x04
    /// error warning, 0x08 data overrun, 0x20 error passive, 0x40 arbitration lost, 0x80 bus
    /// error (CanUsbComponent.CanStatusFlags).
    /// </summary>
    public abstract byte GetStatusInfo();

    /// <summary>
    /// Extended status byte index (0..3) of adapters that have them.
    /// </summary>
    public abstract byte GetExtStatusInfo(int index);

    /// <summary>
    /// The bus speed as text.
    /// </summary>
    public abstract string BaudRate();

    /// <summary>
    /// Fills message.info with time, identifier, length and data bytes.
    /// </summary>
    public void makeinfo(CanMess message)
    {
      message.makeInfo();
    }
  }
}
