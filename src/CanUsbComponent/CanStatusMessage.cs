/*
 * Two decoders for CAN status bits that share no state. CanStatusMessage unpacks the low eight
 * bits of a short into a reusable bool array. CanStatusFlags reads one byte into named fields and
 * renders them as text.
 */
using System;

namespace CanUsbComponent
{
    public class CanStatusMessage
    {
        /// <summary>
        /// Indexed by bit position, with index 0 holding the least significant bit. Flags hands out
        /// this same array, so a later readFlags call changes what earlier callers hold.
        /// </summary>
        private bool[] _aStatusFlag = new bool[8];

        public bool[] Flags
        {
            get { return (_aStatusFlag); }
        }

        public CanStatusMessage()
        {
        }

        /// <summary>
        /// Bits 8 to 15 of num are ignored. For num 0x0105 the low byte is 0x05, so indexes 0 and 2
        /// become true and the rest false.
        /// </summary>
        public void readFlags(short num)
        {
            for (int i = 0; i < 8; i++)
            {
                if (((num >> i) & 1) == 1)
                    _aStatusFlag[i] = true;
                else
                    _aStatusFlag[i] = false;
            }
        }
    }

    public struct CanStatusFlags
    {
        public bool RxFifoFull; // Receiver FIFO full
        public bool TxFifoFull; // Transmit FIFO full
        public bool ErrorWarning; // Error warning (EI), see SJA1000 datasheet
        public bool DataOverrun; // Data overrun (DOI), see SJA1000 datasheet
        public bool ErrorPassive; // Error passive (EPI), see SJA1000 datasheet
        public bool ArbitrationLost; // Arbitration lost (ALI), see SJA1000 datasheet
        public bool BusError; // Bus error (BEI), see SJA1000 datasheet

        /// <summary>
        /// Each field is set from one mask, and no field reads bit 0x10. For flags 0x81, RxFifoFull
        /// and BusError are true and every other field is false.
        /// </summary>
        public CanStatusFlags(Byte flags)
        {
            if ((flags & Convert.ToByte(0x01)) == 0x00)
                RxFifoFull = false;
            else
                RxFifoFull = true;

            if ((flags & Convert.ToByte(0x02)) == 0x00)
                TxFifoFull = false;
            else
                TxFifoFull = true;

            if ((flags & Convert.ToByte(0x04)) == 0x00)
                ErrorWarning = false;
            else
                ErrorWarning = true;

            if ((flags & Convert.ToByte(0x08)) == 0x00)
                DataOverrun = false;
            else
                DataOverrun = true;

            if ((flags & Convert.ToByte(0x20)) == 0x00)
                ErrorPassive = false;
            else
                ErrorPassive = true;

            if ((flags & Convert.ToByte(0x40)) == 0x00)
                ArbitrationLost = false;
            else
                ArbitrationLost = true;

            if ((flags & Convert.ToByte(0x80)) == 0x00)
                BusError = false;
            else
                BusError = true;
        }

        /// <summary>
        /// Builds name=value pairs in field order, separated by a comma and a space, with bools
        /// shown as True or False, for example RxFifoFull=True, TxFifoFull=False.
        /// </summary>
        public override String ToString()
        {
            System.Text.StringBuilder b = new System.Text.StringBuilder();
            b.Append("RxFifoFull=");
            b.Append(this.RxFifoFull);
            b.Append(", ");
            b.Append("TxFifoFull=");
            b.Append(this.TxFifoFull);
            b.Append(", ");
            b.Append("ErrorWarning=");
            b.Append(this.ErrorWarning);
            b.Append(", ");
            b.Append("DataOverrun=");
            b.Append(this.DataOverrun);
            b.Append(", ");
            b.Append("ErrorPassive=");
            b.Append(this.ErrorPassive);
            b.Append(", ");
            b.Append("ArbitrationLost=");
            b.Append(this.ArbitrationLost);
            b.Append(", ");
            b.Append("BusError=");
            b.Append(this.BusError);
            return b.ToString();
        }
    }
}
