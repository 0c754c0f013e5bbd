using System;
using System.Collections.Generic;

namespace System.Collections.Generic
{
    public partial class LatestPriorityDictionary<TKey, TValue>
    {
        #region IDictionary<TKey,TValue> 接口成员

        /// <summary>
        /// 添加缓存项，超出容量时移除最早访问的项
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            lock (LatestPriorityDictionary<TKey, TValue>._SyncRoot)
            {
                if (this._CacheItems.ContainsKey(key))
                {
                    throw new ArgumentException("An item with the same key has already been added.", "key");
                }
                this.RemoveEarliestItems(this.Count - this._Capacity + 1);
                this._CacheItems.Add(key, new CacheItem(value, this.RefreshAccessTime(key)));
            }
        }

        /// <summary>
        /// 取值或设置值，设置时刷新访问时间
        /// </summary>
        public TValue this[TKey key]
        {
            get
            {
                lock (LatestPriorityDictionary<TKey, TValue>._SyncRoot)
                {
                    return this._CacheItems[key].Value;
                }
            }
            set
            {
                lock (LatestPriorityDictionary<TKey, TValue>._SyncRoot)
                {
                    CacheItem cacheItem;
                    if (this._CacheItems.TryGetValue(key, out cacheItem))
                    {
                        cacheItem.AccessTime = this.RefreshAccessTime(key);
                        cacheItem.Value = value;
                    }
                    else
                    {
                        this.Add(key, value);
                    }
                }
            }
        }

        #endregion
    }
}
