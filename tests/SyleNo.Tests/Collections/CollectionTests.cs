/*
 * Checks the library collections reached through the SyleNoLib extern alias: HashList looked up by
 * index and by a derived key, LatestPriorityDictionary dropping entries beyond its capacity, a
 * blocking subclass of the library's Queue, and extension methods on sets and NameValueCollection.
 * BlockingQueue keeps its own item queue but uses the base class's monitor, count and isOpen
 * fields. Its Waiting event lets the test know that a thread is already blocked in Remove before
 * it releases that thread.
 */
extern alias SyleNoLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using Xunit;

namespace SyleNo.Tests.Collections
{
    public class CollectionTests
    {
        private class Item
        {
            public string Code;
            public int Value;
        }

        /// <summary>
        /// Code is the key, so list["a"], ContainsKey and Remove(string) all match on it.
        /// </summary>
        private class ItemList : HashList<string, Item>
        {
            protected override string GetKey(Item item)
            {
                return item.Code;
            }
        }

        /// <summary>
        /// Every member locks the base monitor, and count is kept equal to _items.Count so that the
        /// base class's view of the size stays right.
        /// </summary>
        private class BlockingQueue : SyleNoLib::System.Collections.Queue
        {
            private readonly System.Collections.Generic.Queue<object> _items = new System.Collections.Generic.Queue<object>();

            /// <summary>Set under the lock just before a Remove waits, so a pulse after it is not missed.</summary>
            public readonly ManualResetEventSlim Waiting = new ManualResetEventSlim();

            public override void Add(object _object)
            {
                // Waiters are pulsed after each enqueue, so a Remove blocked on an empty queue
                // wakes and takes the item.
                lock (monitor) { _items.Enqueue(_object); count++; Monitor.PulseAll(monitor); }
            }

            public override object Peek() { return Peek(Timeout.Infinite); }

            public override object Peek(int _millisecondsTimeout)
            {
                // Peek never blocks: the timeout is ignored and null is returned when the queue is
                // empty.
                lock (monitor) { return _items.Count > 0 ? _items.Peek() : null; }
            }

            public override object Remove() { return Remove(Timeout.Infinite); }

            public override object Remove(int _millisecondsTimeout)
            {
                // Waiting is set inside the lock just before Wait, so a caller that takes the lock
                // after seeing it can only pulse once the waiter has released it. The wait happens
                // at most once; after a timeout, Close or a pulse with nothing added, count is
                // still 0 and null is returned.
                lock (monitor)
                {
                    if (count == 0 && isOpen)
                    {
                        Waiting.Set();
                        Monitor.Wait(monitor, _millisecondsTimeout);
                    }
                    if (count == 0) return null;
                    count--;
                    return _items.Dequeue();
                }
            }

            public override void Close()
            {
                // Clearing isOpen and pulsing all waiters makes each blocked Remove return null,
                // and later ones return at once.
                lock (monitor) { isOpen = false; Monitor.PulseAll(monitor); }
            }

            public override void Clear()
            {
                // Clear sends no pulse; a blocked Remove stays blocked until an Add, Close or
                // timeout.
                lock (monitor) { _items.Clear(); count = 0; }
            }
        }

        [Fact]
        public void HashListFindsItemsByIndexAndKey()
        {
            var list = new ItemList();
            list.Add(new Item { Code = "a", Value = 1 });
            // A second item with key "a" is ignored: Count ends at 2 and list["a"] still has Value
            // 1, while Insert(0) puts "b" in front.
            list.Add(new Item { Code = "a", Value = 9 });
            list.Insert(0, new Item { Code = "b", Value = 2 });

            Assert.Equal(2, list.Count);
            Assert.Equal("b", list[0].Code);
            Assert.Equal(1, list["a"].Value);
            Assert.True(list.ContainsKey("b"));
            Assert.True(list.Contains(list["a"]));

            Assert.True(list.Remove("b"));
            Assert.Equal(1, list.Count);
            Assert.False(list.ContainsKey("b"));

            list.Add(new Item { Code = "c", Value = 3 });
            list[1] = new Item { Code = "a", Value = 7 };
            Assert.Equal(3, list["c"].Value);
            // Remove with a new Item of key "a" returns false and "a" stays, so removal by item
            // does not match on the key alone.
            Assert.False(list.Remove(new Item { Code = "a" }));
            Assert.True(list.ContainsKey("a"));
        }

        [Fact]
        public void HashListKeySetterReplacesTheItemOfThatKey()
        {
            var list = new ItemList();
            list.Add(new Item { Code = "a", Value = 1 });
            list.Add(new Item { Code = "b", Value = 2 });

            // The key setter replaces the item in its place: index 0 and the count of 2 are
            // unchanged.
            list["a"] = new Item { Code = "a", Value = 5 };

            Assert.Equal(2, list.Count);
            Assert.Equal(5, list[0].Value);
            Assert.Equal(5, list["a"].Value);
        }

        [Fact]
        public void LatestPriorityDictionaryDropsTheLeastRecentlySetEntries()
        {
            var cache = new LatestPriorityDictionary<string, int>(2);
            cache.Add("a", 1);
            cache.Add("b", 2);
            // Setting "a" makes "b" the least recently set of the two, so adding "c" beyond
            // capacity 2 drops "b".
            cache["a"] = 10;
            cache.Add("c", 3);

            Assert.Equal(2, cache.Count);
            Assert.False(cache.ContainsKey("b"));
            Assert.Equal(10, cache["a"]);
            Assert.Equal(3, cache["c"]);
            // Adding a key that is already present throws ArgumentException instead of replacing
            // the value.
            Assert.Throws<ArgumentException>(() => cache.Add("a", 0));

            var pairs = ((IEnumerable)cache).Cast<KeyValuePair<string, int>>().OrderBy(p => p.Key).ToList();
            Assert.Equal(new[] { "a", "c" }, pairs.Select(p => p.Key));
            Assert.True(cache.Remove("a"));
            cache.Add("d", 4);
            Assert.Equal(2, cache.Count);
            // Removing each key while iterating Keys empties the cache without throwing.
            foreach (string key in cache.Keys)
            {
                cache.Remove(key);
            }
            Assert.Empty(cache);
        }

        [Fact]
        public void QueueDrainsAndReleasesWaitingThreads()
        {
            var queue = new BlockingQueue();
            queue.Add(1);
            queue.Add(2);
            // RemoveAll returns the items in order and an empty array once the queue is drained.
            Assert.Equal(new object[] { 1, 2 }, queue.RemoveAll());
            Assert.Empty(queue.RemoveAll());

            // taken starts non-null, so the Null check proves that the waiter's Remove really
            // returned null.
            object taken = "not yet";
            var waiter = new Thread(() => taken = queue.Remove());
            waiter.Start();
            // Waiting ensures the thread is inside Remove before ReleaseWaitingThreads is called;
            // the queue stays open afterwards.
            Assert.True(queue.Waiting.Wait(5000));
            queue.ReleaseWaitingThreads();
            Assert.True(waiter.Join(5000));
            Assert.Null(taken);
            Assert.True(queue.IsOpen);
        }

        [Fact]
        public void ExtensionsVisitAndMatchIgnoringCase()
        {
            var seen = new List<int>();
            new HashSet<int> { 1, 2, 3 }.ForEach(seen.Add);
            Assert.Equal(3, seen.Count);

            // ContainsKey and ContainsValue ignore case, and a key with two values reads as "A,B",
            // which "a,b" matches; Values() gives one joined string per key.
            var values = new NameValueCollection { { "Name", "Tower" }, { "Code", "A" }, { "Code", "B" } };
            Assert.True(values.ContainsKey("name"));
            Assert.False(values.ContainsKey("id"));
            Assert.True(values.ContainsValue("TOWER"));
            Assert.True(values.ContainsValue("a,b"));
            Assert.Equal(new[] { "Tower", "A,B" }, values.Values());
            // An entry with a null key does not make ContainsKey("id") true.
            values.Add(null, "loose");
            Assert.False(values.ContainsKey("id"));
        }
    }
}
