/*
 * Keeps key/value pairs as CacheItem wrappers in a dictionary, with a SortedList from access time
 * to key, so the least recently accessed keys sit at the front. RefreshAccessTime gives a key a
 * new, strictly later time stamp, and RemoveEarliestItems drops keys from the oldest end. Both
 * collections hold the same keys, one time stamp per key, and that stamp must match the AccessTime
 * in the key's CacheItem. Public members lock on one static object, which every instance with the
 * same type arguments shares. Keys, Values, CopyTo and enumeration work on copies built under that
 * lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace System.Collections.Generic
{
    /// <summary> 
    /// 访问时间优先缓存 
    /// </summary> 
    /// <typeparam name="TKey"></typeparam> 
    /// <typeparam name="TValue"></typeparam> 
    public partial class LatestPriorityDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        #region 字段、构造函数及属性定义

        /// <summary> 
        /// 缓存项 
        /// </summary> 
        internal class CacheItem
        {
            /// <summary>
            /// AccessTime serves as the key of the key's entry in the sorted list, so it has to be
            /// updated whenever that entry is replaced.
            /// </summary>
            public CacheItem(TValue value, DateTime accessTime)
            {
                this.Value = value;
                this.AccessTime = accessTime;
            }

            /// <summary> 
            /// 数值 
            /// </summary> 
            public TValue Value { get; set; }

            /// <summary> 
            /// 访问时间，必须是唯一的 
            /// </summary> 
            public DateTime AccessTime { get; set; }
        }

        /// <summary> 
        /// 线程锁 
        /// </summary> 
        private static readonly object _SyncRoot = new object();

        /// <summary> 
        /// 数据字典 
        /// </summary> 
        private Dictionary<TKey, CacheItem> _CacheItems;

        /// <summary> 
        /// 排序字典 
        /// </summary> 
        private SortedList<DateTime, TKey> _CacheKeys;

        /// <summary>
        /// Code that locks on this object blocks every instance with the same TKey and TValue, not
        /// just this one.
        /// </summary>
        public object SyncRoot { get { return LatestPriorityDictionary<TKey, TValue>._SyncRoot; } }

        /// <summary> 
        /// 构造函数 
        /// </summary> 
        public LatestPriorityDictionary()
            : this(15)
        {
        }

        /// <summary> 
        /// 构造函数 
        /// </summary> 
        /// <param name="capacity">集合容量</param> 
        public LatestPriorityDictionary(int capacity)
        {
            // The parameterless constructor passes 15. The sorted list is not pre-sized.
            this._Capacity = capacity;
            this._CacheItems = new Dictionary<TKey, CacheItem>(capacity);
            this._CacheKeys = new SortedList<DateTime, TKey>();
        }

        /// <summary> 
        /// 缓存容量 
        /// </summary> 
        private int _Capacity;

        #endregion

        #region 私有方法

        /// <summary> 
        /// 把最早（最远未被访问）的元素移除缓存。 
        /// </summary> 
        /// <param name="count">移除项的数量</param> 
        private void RemoveEarliestItems(int count)
        {
            // The count is clamped to the current size: with 3 entries and a request for 5, three
            // are removed. A count of zero or less removes nothing.
            count = Math.Min(this.Count, count);
            for (int i = count - 1; i >= 0; i--)
            {
                // Index 0 of the sorted list is the earliest access time, so each pass removes the
                // oldest remaining key from both collections.
                TKey key = this._CacheKeys.Values[0];
                this._CacheItems.Remove(key);
                this._CacheKeys.RemoveAt(0);
            }
        }

        /// <summary> 
        /// 更新数据的最后访问时间 
        /// </summary> 
        /// <param name="key"></param> 
        /// <returns>返回修改的新 时间</returns> 
        private DateTime RefreshAccessTime(TKey key)
        {
            // MinValue applies only when the sorted list is empty, and then the current time is
            // used as is.
            DateTime latestTime = DateTime.MinValue;
            DateTime newTime = DateTime.Now;
            int count = this._CacheKeys.Count;
            if (count > 0)
            {
                // The last key of the sorted list is the latest stamp handed out so far.
                latestTime = this._CacheKeys.Keys[count - 1];
                //当前时间小于缓存中记录的最后时间时，以缓存中最后时间为准 
                if (newTime <= latestTime)
                {
                    //这里添加一个极小的时间，确保时间值的唯一性 
                    newTime = latestTime.AddMilliseconds(1);
                }
            }
            // A linear scan of the sorted list values. When the key is found, its old stamp is
            // read from the CacheItem, so the dictionary must already hold the key.
            if (this._CacheKeys.Values.Contains(key))
            {
                //删除旧的时间值 
                this._CacheKeys.Remove(this._CacheItems[key].AccessTime);
            }
            //添加新的数据 
            this._CacheKeys.Add(newTime, key);
            // The caller has to store this time in the CacheItem's AccessTime, or a later refresh
            // or removal will look up the wrong stamp.
            return newTime;
        }

        #endregion

        #region IDictionary<TKey,TValue> 接口成员

        public bool ContainsKey(TKey key)
        {
            lock (LatestPriorityDictionary<TKey, TValue>._SyncRoot)
            {
                return this._CacheItems.ContainsKey(key);
            }
        }

        public ICollection<TKey> Keys
        {
            get
            {
                lock (LatestPriorityDictionary<TKey, TValue>._SyncRoot)
                {
                    // A snapshot list of keys, like Values.
                    return this._CacheItems.Keys.ToList();
                }
            }
        }

        public bool Remove(TKey key)
        {
            lock (LatestPriorityDictionary<TKey, TValue>._SyncRoot)
            {
                if (this._CacheItems.ContainsKey(key))
                {
                    CacheItem cacheItem = this._CacheItems[key];
                    // The && skips the sorted-list removal when the dictionary removal returns
                    // false.
                    return this._CacheItems.Remove(key) && this._CacheKeys.Remove(cacheItem.AccessTime);
                }
                return false;
            }
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (LatestPriorityDictionary<TKey, TValue>._SyncRoot)
            {
                value = default(TValue);
                CacheItem cacheItem;
                bool result = this._CacheItems.TryGetValue(key, out cacheItem);
                // A missing key leaves cacheItem null, and value stays at its default.
                if (cacheItem != null)
                {
                    value = cacheItem.Value;
                }
                return result;
            }
        }

        public ICollection<TValue> Values
        {
            get
            {
                lock (LatestPriorityDictionary<TKey, TValue>._SyncRoot)
                {
                    // ConvertAll unwraps each CacheItem into a new list.
                    return this._CacheItems.Values.ToList().ConvertAll<TValue>(p => p.Value);
                }
            }
        }

        #endregion

        #region ICollection<KeyValuePair<TKey,TValue>> 接口成员

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            this.Add(item.Key, item.Value);
        }

        public void Clear()
        {
            lock (LatestPriorityDictionary<TKey, TValue>._SyncRoot)
            {
                this._CacheItems.Clear();
                this._CacheKeys.Clear();
            }
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            // Only the key is compared; the pair's value is ignored.
            return this.ContainsKey(item.Key);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            lock (LatestPriorityDictionary<TKey, TValue>._SyncRoot)
            {
                // The pairs follow dictionary enumeration order, not access order.
                List<KeyValuePair<TKey, TValue>> list = new List<KeyValuePair<TKey, TValue>>(this.Count);
                foreach (KeyValuePair<TKey, CacheItem> kv in this._CacheItems)
                {
                    list.Add(new KeyValuePair<TKey, TValue>(kv.Key, kv.Value.Value));
                }
                // List.CopyTo throws when the array cannot hold every pair from arrayIndex on.
                list.CopyTo(array, arrayIndex);
            }
        }

        public int Count
        {
            get
            {
                lock (LatestPriorityDictionary<TKey, TValue>._SyncRoot)
                {
                    return this._CacheItems.Count;
                }
            }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            // Removes by key even if the stored value differs from the pair's value.
            return this.Remove(item.Key);
        }

        #endregion

        #region IEnumerable<KeyValuePair<TKey,TValue>> 接口成员

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // A snapshot of pairs, built under the lock, so the dictionary may change while the
            // caller enumerates.
            lock (LatestPriorityDictionary<TKey, TValue>._SyncRoot)
            {
                List<KeyValuePair<TKey, TValue>> list = new List<KeyValuePair<TKey, TValue>>(this.Count);
                foreach (KeyValuePair<TKey, CacheItem> kv in this._CacheItems)
                {
                    list.Add(new KeyValuePair<TKey, TValue>(kv.Key, kv.Value.Value));
                }
                return list.GetEnumerator();
            }
        }

        #endregion

        #region IEnumerable 接口成员

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}
