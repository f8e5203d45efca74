using System;
using System.Collections.Generic;
using System.Globalization;

namespace LocalComponents
{
    class CanMsgConvert
    {
        #region _public-funtions_
        // wandelt boolean in den einzutragenden Wert in der Tabelle "ExpectCanMsgTab" um
        public string ExtIdToStr(bool pExtId)
        {
            if (pExtId == false)
            {
                return "11";  // 11 Bit Id
            }
            else
            {
                return "29";  // 29 Bit Id
            }            
        }

        // wandelt CanId in den einzutragenden Wert in der Tabelle "ExpectCanMsgTab" um
        public string CanIdToString(int pCanId)
        {
            // Always eight digits, e.g. 0x1A5 -> "000001A5", so values compare as text in the
            // table; a negative int turns into its two's-complement form.
            return pCanId.ToString("X8");
        }
        // wandelt CanId in den einzutragenden Wert in der Tabelle "ExpectCanMsgTab" um
        public string CanIdToString(int pCanId, bool leadingZeros)
        {
            if (leadingZeros)
            {
                return pCanId.ToString("X8");
            }
            else
            {
                // No padding, e.g. 0x1A5 -> "1A5"; StrToCanId still reads it back.
                return pCanId.ToString("X");
            }
        }

        // wandelt rtr in den einzutragenden Wert in der Tabelle "ExpectCanMsgTab" um
        public string RtrToStr(bool pRtr)
        {
            if (pRtr == false)
            {
                return "0";  // kein Remote Frame
            }
            else
            {
                return "1";  // Remote Frame angefordert
            }            
        }

        // wandelt DataLen in den einzutragenden Wert in der Tabelle "ExpectCanMsgTab" um
        public string DataLenToStr(int pDataLen)
        {
            // "X1" is only a minimum width, so lengths 0..15 give one digit (12 -> "C") and 16
            // gives "10".
            return pDataLen.ToString("X1");
        }

        // wandelt DataByte in den einzutragenden Wert in der Tabelle "ExpectCanMsgTab" um
        public string DataByteToStr(Byte pDataByte)
        {
            return pDataByte.ToString("X2");
        }

        // wandelt CanId in den einzutragenden Wert in der Tabelle "ExpectCanMsgTab" um
        public List<string> ListIntIdToListStrId(List<int> listIntId)
        {
            List<string> listStrId = new List<string>();

            foreach (int intId in listIntId)
            {
                listStrId.Add(intId.ToString("X8"));
            }
            return listStrId;
        }
        #endregion

        #region _revers_functions_
        // wandelt "ExpectCanMsgTab.ExtId" wieder in boolean um
        public Boolean StrToExtId(string pExtId)
        {
            // Only the exact text "29" means extended; any other value, including null or "29 "
            // with a space, reads as an 11-bit identifier.
            if (pExtId == "29")
            {
                return true;  // "ExtId" ist 29 Bit Id
            }
            else
            {
                return false;  // "ExtId" ist 11 Bit Id
            }
        }

        // wandelt "ExpectCanMsgTab.CanId" wieder in int um
        public int StrToCanId(string pCanId)
        {
            // HexNumber takes no "0x" prefix or sign, and text above 7FFFFFFF overflows int, so
            // only identifiers written by CanIdToString read back; null or empty text throws.
            return int.Parse(pCanId, System.Globalization.NumberStyles.HexNumber);
        }

        // wandelt "ExpectCanMsgTab.Rtr" wieder in boolean um
        public Boolean StrToRtr(string pRtr)
        {
            // Only "1" marks a remote frame; anything else, null included, counts as a data frame.
            if (pRtr == "1")
            {
                return true;   // Remote Frame angefordert
            }
            else
            {
                return false;  // Remote Frame nicht angefordert
            }
        }

        // wandelt "ExpectCanMsgTab.DataLen" wieder in int um
        public int StrToDataLen(string pDataLen)
        {
            return int.Parse(pDataLen, System.Globalization.NumberStyles.HexNumber);
        }

        // wandelt "ExpectCanMsgTab.DataBuffer" wieder in Byte um
        public Byte StrToDataByte(string pDataByte)
        {
            // Parsed as int first, so text over two hex digits such as "1FF" gets past the parse
            // and then makes Convert.ToByte throw OverflowException; empty or non-hex text throws
            // FormatException.
            return Convert.ToByte(int.Parse(pDataByte, System.Globalization.NumberStyles.HexNumber));
        }

        // wandelt die CanId's aus der Tabelle "ExpectCanMsgTab" wieder in int um
        public List<int> ListStrIdToListIntId(List<string> listStrId)
        {
            List<int> listIntId = new List<int>();

            foreach (string strId in listStrId )
            {
                // The first entry that is not valid hex throws, and no list is returned.
                listIntId.Add(int.Parse(strId, System.Globalization.NumberStyles.HexNumber));
            }
            return listIntId;
        }
        #endregion
    }
}
