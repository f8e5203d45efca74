/*
 * Presents an FTDI chip as an IODevice. The constructor with no arguments succeeds and opens
 * nothing. ResetTimer and SetFrequency report success with true without touching any device. The
 * constructor taking a serial number and every other override throw NotImplementedException, so
 * code that uses this type through IODevice must keep to the members that return.
 */
using System;

namespace FTDIport
{
    public class FTDIIOPort : Devices.IODevice
    {
        /// <summary>
        /// Leaves the inherited members at their initial values, such as Xtal at 4000000 and Error
        /// at false.
        /// </summary>
        public FTDIIOPort()
                {

                }

        public FTDIIOPort(string SerialNumber)
        {
            throw new NotImplementedException("IODevice through FTDI chip is Not implemented yet!");
        }

        /// <summary>
        /// Returns true for any timerNr and waarde, so callers that check the result always see
        /// success.
        /// </summary>
        public override bool ResetTimer(int timerNr, double waarde = 0)
        {
            return true;
        }

        /// <summary>
        /// Likewise returns true for any divider.
        /// </summary>
        public override bool SetFrequency(int divider)
        {
            return true;
        }

        public override void AnalogOut(int channel, double value)
        {
            throw new NotImplementedException();
        }

        public override void DigitalOut(int channel, bool value)
        {
            throw new NotImplementedException();
        }

        public override void DigitalPulse(int channel, int value = 10)
        {
            throw new NotImplementedException();
        }

        public override bool GetIncomingValues(bool sampleChannels = false)
        {
            throw new NotImplementedException();
        }

        public override bool WriteI2CDIRA(byte data)
        {
            throw new NotImplementedException();
        }

        public override bool WriteI2CDIRB(byte data)
        {
            throw new NotImplementedException();
        }

        public override bool WriteI2CMSB(byte data)
        {
            throw new NotImplementedException();
        }

        public override bool WriteI2CLSB(byte data)
        {
            throw new NotImplementedException();
        }

        public override void setI2C()
        {
            throw new NotImplementedException();
        }

        public override void DutyCycleOut(int channel, int divider, int percentage)
        {
            throw new NotImplementedException();
        }

        public override void DutyCyclePromilleOut(int channel, int divider, int promille)
        {
            throw new NotImplementedException();
        }

        public override void SetDivisor(int divisor)
        {
            throw new NotImplementedException();
        }

        public override void SetTimerBaseFrequency(int frequency)
        {
            throw new NotImplementedException();
        }

        public override void close()
        {
            throw new NotImplementedException();
        }

        public override void Reset()
        {
            throw new NotImplementedException();
        }
    }
}
