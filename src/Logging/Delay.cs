/*
 * Busy-waits for a number of milliseconds by polling the clock. The constructor keeps the UI
 * responsive with Application.DoEvents, while StartDelay raises DelayMethod on every poll, passing
 * the string "delay" as sender.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace Logging
{
  public class Delay
  {
    public event EventHandler DelayMethod;
    protected void OnDelayMethod(string Message, EventArgs e)
    {
      if (DelayMethod != null)
        DelayMethod(Message, e);
    }

    private DateTime BlockTime = DateTime.Now;
    public Delay(int time = 100)
    {
      BlockTime = DateTime.Now;
      while (BlokTime(time))
      {
        Application.DoEvents();
      }
    }
    
    /// <summary>
    /// Returns true until time milliseconds have passed since BlockTime, then resets BlockTime and
    /// returns false. For example, with time 100 it is true at 99 ms and false at 100 ms.
    /// </summary>
    private bool BlokTime(int time)
    {
      bool result = true;
      if ((DateTime.Now - BlockTime).TotalMilliseconds >= time)
        {
          BlockTime = DateTime.Now;
          result = false;
        }
      return result;
    }

    private void WaitThread(int mls)
    {
      Thread.Sleep(mls);
    }

      public void StartDelay(int time = 100)
    {
        BlockTime = DateTime.Now;
        while (BlokTime(time))
        {
            this.OnDelayMethod("delay", EventArgs.Empty);
        }
    }
  }
}
