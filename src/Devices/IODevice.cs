using System;

namespace Devices
{
    /// <summary>
    /// Base for digital, analog and I2C test devices. Subclasses implement the abstract members;
    /// lastError and Error are plain state that only subclasses or callers set.
    /// </summary>
    public abstract class IODevice
    {
        /// <summary>
        /// Crystal frequency in Hz, 4 MHz by default; a subclass may derive timer rates from it.
        /// </summary>
        public int Xtal = 4000000;
        public string lastError { get; set; }

        /// <summary>
        /// Function to set a value on an analog output channel
        /// </summary>
        /// <param name="channel">The analog out channel (1 = channel A, 2 = channel B)</param>
        /// <param name="value">The analog out value in Volts</param>
        public abstract void AnalogOut(int channel, double value);

        /// <summary>
        /// Function to set a value on a digital output channel
        /// </summary>
        /// <param name="channel">The digital out channel (e.g. 1 = DOUT 1, 2 = DOUT 2)</param>
        /// <param name="value">True or False (on or off)</param>
        public abstract void DigitalOut(int channel, bool value);

        /// <summary>
        /// Pulse a digital output channel with a user defined impulse length in ms
        /// </summary>
        /// <param name="channel">The digital out channel (e.g. 1 = DOUT 1, 2 = DOUT 2)</param>
        public abstract void DigitalPulse(int channel, int value = 10);

        /// <summary>
        /// Set a pwm value (0% ... 100%) on an output channel
        /// </summary>
        /// <param name="channel">The digital out channel (e.g. 1 = DOUT 1, 2 = DOUT 2)</param>
        /// <param name="percentage">the PWM value</param>
        public abstract void DutyCycleOut(int channel, int divider, int percentage);

        /// <summary>
        /// Set a pwm value (0% ... 100.0%) on an output channel
        /// </summary>
        /// <param name="channel">The digital out channel (e.g. 1 = DOUT 3)</param>
        /// <param name="promille">the PWM value</param>
        public abstract void DutyCyclePromilleOut(int channel, int divider, int promille);

        /// <summary>
        /// Set the timer base frequency divisor (1 ... 255), gui will recalculate baserate and all scalers!	
        /// </summary>
        /// <param name="divisor">The frequency divisor</param>
        public abstract void SetDivisor(int divisor);

        /// <summary>
        /// Set the timer base frequency (1kHz ... 16MHz)
        /// </summary>
        /// <param name="frequency">the base frequency</param>
        public abstract void SetTimerBaseFrequency(int frequency);

        /// <summary>
        /// Polls the device for new input. When sampleChannels is true the channels are sampled as
        /// well, and the result tells whether the poll worked.
        /// </summary>
        public abstract bool GetIncomingValues(bool sampleChannels = false);

        /// <summary>
        /// Write to the I2C device
        /// </summary>
        /// <param name="data">Byte to write to the interrface</param>
        public abstract bool WriteI2CDIRA(byte data);

        /// <summary>
        /// Write to the I2C device
        /// </summary>
        /// <param name="data">Byte to write to the interrface</param>
        public abstract bool WriteI2CDIRB(byte data);

        /// <summary>
        /// Write to the I2C device
        /// </summary>
        /// <param name="data">Byte to write to the interrface</param>
        public abstract bool WriteI2CMSB(byte data);

        /// <summary>
        /// Write to the I2C device
        /// </summary>
        /// <param name="data">Byte to write to the interrface</param>
        public abstract bool WriteI2CLSB(byte data);

        /// <summary>
        /// Sets up the I2C interface; implementations may expect this before the WriteI2C calls.
        /// </summary>
        public abstract void setI2C();

        private bool _Error;

        public bool Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        public event EventHandler MessageReceived;

        /// <summary>
        /// The DeviceResponse is passed as the event sender, so handlers must cast sender to
        /// DeviceResponse rather than to the device.
        /// </summary>
        protected virtual void OnMessagereceived(DeviceResponse Response, EventArgs e)
        {
            // This reads MessageReceived once for the null test and again for the call, so an
            // unsubscribe between the two can raise NullReferenceException.
            if (MessageReceived != null)
                MessageReceived(Response, e);
        }

        /// <summary>
        /// Resets the given timer; waarde is a value passed through to the timer, 0 by default.
        /// </summary>
        public abstract bool ResetTimer(int timerNr, double waarde = 0);

        public abstract bool SetFrequency(int divider);

        public abstract void close();

        public abstract void Reset();
    }
}
