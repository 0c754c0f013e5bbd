/*
 * Base class for blocking-style object queues. Derived classes provide adding, peeking and
 * removing, with or without a millisecond timeout, as well as Close and Clear. The base class
 * keeps the shared count, the open flag and the null-allowed flag, and guards them with one
 * monitor object that derived code is expected to lock as well. RemoveAll and
 * ReleaseWaitingThreads are built on top of the abstract Remove and Close.
 */
using System.Collections;

namespace System.Collections
{
    public abstract class Queue
    {
        protected int count;
        protected bool isNullAllowed;

        /// <summary>
        /// One empty array shared by all queues and returned whenever RemoveAll finds nothing.
        /// </summary>
        private static object[] EMPTY_OBJECT_ARRAY = new object[0];
        protected bool isOpen = true;
        protected object monitor = new object();

        protected Queue()
        {
        }

        public abstract void Add(object _object);

        public abstract object Peek();

        public abstract object Peek(int _millisecondsTimeout);

        public abstract object Remove();

        public abstract object Remove(int _millisecondsTimeout);

        public abstract void Close();

        public abstract void Clear();

        public virtual object[] RemoveAll()
        {
            lock (this.monitor)
            {
                if (this.count == 0)
                {
                    return Queue.EMPTY_OBJECT_ARRAY;
                }
                // The number of items is fixed when the call starts. Remove is called once per
                // slot while the monitor is still held, and C# lock is reentrant, so a derived
                // Remove may lock the monitor again.
                object[] items = new object[this.count];
                for (int i = 0; i < items.Length; i++)
                {
                    items[i] = this.Remove();
                }
                return items;
            }
        }

        public void ReleaseWaitingThreads()
        {
            lock (this.monitor)
            {
                // Close runs and then the previous open state is restored, so whatever Close does
                // for waiting threads, the queue ends up as open or closed as it was before.
                bool wasOpen = this.isOpen;
                this.Close();
                this.isOpen = wasOpen;
            }
        }

        public virtual void Open()
        {
            lock (this.monitor)
            {
                this.isOpen = true;
            }
        }

        public bool IsOpen
        {
            get
            {
                lock (this.monitor)
                {
                    return this.isOpen;
                }
            }
        }

        public int Count
        {
            get
            {
                lock (this.monitor)
                {
                    return this.count;
                }
            }
        }

        public bool IsNullAllowed
        {
            get
            {
                lock (this.monitor)
                {
                    return this.isNullAllowed;
                }
            }
            set
            {
                lock (this.monitor)
                {
                    this.isNullAllowed = value;
                }
            }
        }
    }
}
