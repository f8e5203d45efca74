using System;

namespace CanBus
{
  /// <summary>
  /// Arguments of TransferData (the sender is the log file name): MainFile is true for the log of
  /// incoming messages and false for the outgoing one.
  /// </summary>
  public class CanArgs : EventArgs
  {
    public bool MainFile = false;
  }
}
