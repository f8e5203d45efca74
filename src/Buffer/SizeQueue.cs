/*
 * A size-capped FIFO guarded by a lock on its inner Queue, which is also the Monitor object that
 * Enqueue pulses and Dequeue waits on. Enqueue never blocks, while Dequeue waits up to a timeout
 * for an item to arrive.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Buffer
{
    public class SizeQueue<T>
    {
        private readonly int maxSize;
        private readonly Queue<T> queue = new Queue<T>();

        public SizeQueue(int maxSize)
        {
            this.maxSize = maxSize;
        }

        public void Enqueue(T item)
        {
            lock (queue)
            {
                // When the queue is full it is emptied instead of waiting. With maxSize 1000 and
                // 1000 items held, the next Enqueue drops all 1000 and then holds only the new
                // item.
                while (queue.Count >= maxSize)
                {
                    queue.Clear();
                }
                queue.Enqueue(item);
                if (queue.Count == 1)
                {
                    // wake up any blocked dequeue
                    Monitor.PulseAll(queue);
                }
            }
        }

        public bool Dequeue(out T item, int timeout)
        {
            item = default(T);

            lock (queue)
            {
                while (queue.Count == 0)
                {
                    // Wait releases the lock while it waits and returns false once timeout
                    // milliseconds pass with no pulse. With a timeout of 0, an empty queue returns
                    // false at once and item stays at default.
                    if (!Monitor.Wait(queue, timeout)) return false;
                }
                item = queue.Dequeue();
                if (queue.Count == maxSize - 1)
                {
                    // wake up any blocked enqueue
                    Monitor.PulseAll(queue);
                }

                return true;
            }
        }
        public int Count()
        {
            int nr;
            lock (queue)
            {
                nr = queue.Count;
            }
            return nr;
        }

        public void Clear()
        {
            lock (queue)
            {
                queue.Clear();
            }
        }
    }
}
