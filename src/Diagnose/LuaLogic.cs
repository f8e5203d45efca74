/*
 * Bit helpers on int and byte values. They shift and OR integers, turn two character codes into a
 * string, and render 32-bit and 8-bit values as strings of binary digits.
 */
namespace Diagnose
{
    class LuaLogic
    {
        /// <summary>
        /// Arithmetic shift, so the sign is kept: -8 &gt;&gt; 1 gives -4. C# uses only the low five
        /// bits of b, so a shift of 33 acts as a shift of 1.
        /// </summary>
        public int ShiftRight(int a, int b)
        {
            return a >> b;

        }
        /// <summary>
        /// Bits shifted past bit 31 are lost, and the sign can flip: 1 &lt;&lt; 31 gives
        /// int.MinValue.
        /// </summary>
        public int ShiftLeft(int a, int b)
        {
            return a << b;
        }
        public int LogicOr(int a, int b)
        {
            return a | b;

        }
        /// <summary>
        /// Each int is cast to a UTF-16 char: 72 and 105 give "Hi".
        /// </summary>
        public string AddChars(int a, int b)
        {
            return ((char)a).ToString() + ((char)b).ToString();
        }

        /// <summary>
        /// Bit i is written at index 31 - i, so bit 0 ends up as the last character. For example, 5
        /// gives 29 zeros followed by "101", and a negative number starts with "1".
        /// </summary>
        public string GetIntBinary(int n)
        {
            char[] b = new char[32];
            int pos = 31;
            int i = 0;

            while (i < 32)
            {
                if ((n & (1 << i)) != 0)
                {
                    b[pos] = '1';
                }
                else
                {
                    b[pos] = '0';
                }
                pos--;
                i++;
            }

            return new string(b);

        }

        /// <summary>
        /// Same scheme over 8 bits: 5 gives "00000101".
        /// </summary>
        public string GetByteBinary(byte n)
        {
            char[] b = new char[8];
            int pos = 7;
            int i = 0;

            while (i < 8)
            {
                if ((n & (1 << i)) != 0)
                {
                    b[pos] = '1';
                }
                else
                {
                    b[pos] = '0';
                }
                pos--;
                i++;
            }

            return new string(b);

        }

    }

}
