using System;

namespace Buffer
{
    /// <summary>
    /// Ring of received bytes shared between the port thread and its reader; all access goes
    /// through a lock. When a write does not fit, the oldest bytes are overwritten, so the buffer
    /// always holds the newest capacity bytes.
    /// </summary>
    public class CircularBuffer
    {
        private readonly byte[] buffer;
        private int start = 0;
        private int count = 0;

        public CircularBuffer(int capacity)
        {
            buffer = new byte[capacity];
        }

        public int Count
        {
            get
            {
                lock (buffer)
                {
                    return count;
                }
            }
        }

        public void Write(byte[] data)
        {
            lock (buffer)
            {
                foreach (byte b in data)
                {
                    buffer[(start + count) % buffer.Length] = b;
                    if (count < buffer.Length)
                    {
                        count++;
                    }
                    else
                    {
                        // full: the oldest byte was just overwritten
                        start = (start + 1) % buffer.Length;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the oldest count bytes, or all bytes held when there are fewer. With peek the
        /// bytes stay in the buffer; otherwise they are removed.
        /// </summary>
        public byte[] Read(int count, bool peek)
        {
            lock (buffer)
            {
                int n = Math.Min(count, this.count);
                byte[] result = new byte[n];
                for (int i = 0; i < n; i++)
                {
                    result[i] = buffer[(start + i) % buffer.Length];
                }
                if (!peek)
                {
                    start = (start + n) % buffer.Length;
                    this.count -= n;
                }
                return result;
            }
        }

        /// <summary>
        /// Position of the first occurrence of pattern counted from the oldest byte, or -1.
        /// </summary>
        public int IndexOf(byte[] pattern)
        {
            lock (buffer)
            {
                for (int i = 0; i + pattern.Length <= count; i++)
                {
                    int j = 0;
                    while (j < pattern.Length && buffer[(start + i + j) % buffer.Length] == pattern[j])
                    {
                        j++;
                    }
                    if (j == pattern.Length)
                    {
                        return i;
                    }
                }
                return -1;
            }
        }

        public void Reset()
        {
            lock (buffer)
            {
                start = 0;
                count = 0;
            }
        }
    }
}
