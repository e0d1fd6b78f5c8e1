/*
 * Wraps a Queue<T> so that adding and taking items happen under one lock. TryDequeue hands back
 * default(T) with false when the queue is empty, so callers can poll it.
 */
using System.Collections.Generic;

namespace System.Collections.Concurrent
{
    public class ConcurrentQueue<T>
    {
        private Queue<T> m_Queue;
        /// <summary>
        /// A private lock object, so outside code cannot take the same lock.
        /// </summary>
        private object m_SyncRoot = new object();

        public ConcurrentQueue()
        {
            m_Queue = new Queue<T>();
        }

        public ConcurrentQueue( int capacity)
        {
            m_Queue = new Queue<T>(capacity);
        }

        public ConcurrentQueue(IEnumerable<T> collection)
        {
            m_Queue = new Queue<T>(collection);
        }

        public void Enqueue(T item)
        {
            lock (m_SyncRoot)
            {
                m_Queue.Enqueue(item);
            }
        }

        // Removes and returns the object at the beginning of the Queue<T>.
        public bool TryDequeue(out T item)
        {
            lock(m_SyncRoot)
            {
                // The count check and the dequeue share one lock, so no other thread can empty the
                // queue between them.
                if (m_Queue.Count > 0)
                {
                    item = m_Queue.Dequeue();
                    return true;
                }
                else
                {
                    item = default(T);
                    return false;
                }
            }
        }
    }
}
