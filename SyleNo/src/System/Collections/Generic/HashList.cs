/*
 * Keeps items in a List for their order and in a Dictionary under the key that the derived class's
 * GetKey computes, so items can be reached by position or by key. Add, Insert and the setters
 * change both collections together, and an item whose key is already present is ignored without
 * error, so each key appears once. Removal by index, item or key takes the entry out of both
 * collections. Searches, enumeration and copying run over the list, so results follow list order,
 * while ContainsKey and the key indexer use the dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.Collections.Generic
{
    /// <summary>
    /// 可以通过键取值的列表
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    public abstract class HashList<TKey, TValue> : IList<TValue>
    {
        /// <summary>
        /// 内部集合
        /// </summary>
        Dictionary<TKey, TValue> _InnerHash;

        /// <summary>
        /// 内部列表
        /// </summary>
        List<TValue> _InnerList;

        /// <summary>
        /// 派生类必须实现的获取键的方法
        /// </summary>
        /// <param name="item">要获取相应键的对象</param>
        /// <returns></returns>
        protected abstract TKey GetKey(TValue item);

        public HashList()
        {
            _InnerHash = new Dictionary<TKey, TValue>();
            _InnerList = new List<TValue>();
        }

        /// <summary>
        /// Both collections are pre-sized with the same capacity, since they always hold the same
        /// number of entries.
        /// </summary>
        public HashList(int capacity)
        {
            _InnerHash = new Dictionary<TKey, TValue>(capacity);
            _InnerList = new List<TValue>(capacity);
        }

        /// <summary>
        /// 使用指定的集合初始化
        /// </summary>
        /// <param name="collection"></param>
        public HashList(IEnumerable<TValue> collection)
            : this()
        {
            // Items go through Add, so later items with a key already seen are dropped. GetKey of
            // the derived type runs here, before the derived constructor body has run.
            AddRange(collection);
        }

        public void AddRange(IEnumerable<TValue> collection)
        {
            // The first item with a given key wins: adding A then B with the same key keeps only
            // A.
            foreach (var v in collection)
                this.Add(v);
        }

        #region IList<TValue> 成员

        public int IndexOf(TValue item)
        {
            // Position is found by item equality in the list, not by key.
            return _InnerList.IndexOf(item);
        }

        public void Insert(int index, TValue item)
        {
            // Only Insert rejects null; Add passes the item straight to GetKey.
            if (item == null) throw new ArgumentNullException("item");
            TKey key = GetKey(item);
            // A key that is already present makes the call a no-op, whatever the index.
            if (!_InnerHash.ContainsKey(key))
            {
                _InnerHash[key] = item;
                _InnerList.Insert(index, item);
            }
        }

        public void RemoveAt(int index)
        {
            TValue v = _InnerList[index];
            // When the entry at the index is null, nothing is removed from either collection.
            if (v != null)
            {
                TKey key = GetKey(v);
                _InnerHash.Remove(key);
                _InnerList.RemoveAt(index);
            }
        }

        #endregion

        #region ICollection<TValue> 成员

        public void Add(TValue item)
        {
            // The caller gets no signal when the item is skipped for a duplicate key.
            TKey key = GetKey(item);
            if (!_InnerHash.ContainsKey(key))
            {
                _InnerHash[key] = item;
                _InnerList.Add(item);
            }
        }

        public void Clear()
        {
            // The Count check only saves the clear calls on an empty list.
            if (this.Count > 0)
            {
                _InnerHash.Clear();
                _InnerList.Clear();
            }
        }

        public bool Contains(TValue item)
        {
            // This is a linear search of the dictionary values by item equality, so an item that
            // only shares a key with a stored one is not reported as contained.
            return _InnerHash.ContainsValue(item);
        }

        public void CopyTo(TValue[] array, int arrayIndex)
        {
            _InnerList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _InnerList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(TValue item)
        {
            bool result = false;
            TKey key = GetKey(item);
            if (_InnerHash.ContainsKey(key))
            {
                // The key is removed only when the item itself was in the list, so an item that
                // merely shares the key leaves both collections unchanged.
                result = _InnerList.Remove(item) && _InnerHash.Remove(key);
            }
            // False when the key is absent, or when the stored item for that key is not equal to
            // the given one.
            return result;
        }

        public bool Remove(TKey key)
        {
            bool result = false;
            if (_InnerHash.ContainsKey(key))
            {
                TValue v = _InnerHash[key];
                // The non-short-circuit & runs both removals; the list drops the first occurrence
                // equal to the stored value.
                result = _InnerHash.Remove(key) & _InnerList.Remove(v);
            }
            return result;
        }

        #endregion

        #region IEnumerable<TValue> 成员

        public IEnumerator<TValue> GetEnumerator()
        {
            // Enumeration follows list order: append order, adjusted by Insert positions and index
            // sets.
            return _InnerList.GetEnumerator();
        }

        #endregion

        #region IEnumerable 成员

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        #region added functions

        /// <summary>
        /// 是否包含指定的索引
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ContainsKey(TKey key)
        {
            return _InnerHash.ContainsKey(key);
        }

        public TValue Find(Predicate<TValue> match)
        {
            // These search methods return list positions, the same positions that RemoveAt and the
            // int indexer use.
            return _InnerList.Find(match);
        }

        public List<TValue> FindAll(Predicate<TValue> match)
        {
            return _InnerList.FindAll(match);
        }

        public int FindIndex(Predicate<TValue> match)
        {
            return _InnerList.FindIndex(match);
        }

        public int FindIndex(int startIndex, Predicate<TValue> match)
        {
            return _InnerList.FindIndex(startIndex, match);
        }

        public int FindIndex(int startIndex, int count, Predicate<TValue> match)
        {
            return _InnerList.FindIndex(startIndex, count, match);
        }

        public TValue FindLast(Predicate<TValue> match)
        {
            return _InnerList.FindLast(match);
        }

        public int FindLastIndex(Predicate<TValue> match)
        {
            return _InnerList.FindLastIndex(match);
        }

        public int FindLastIndex(int startIndex, Predicate<TValue> match)
        {
            return _InnerList.FindLastIndex(startIndex, match);
        }

        public int FindLastIndex(int startIndex, int count, Predicate<TValue> match)
        {
            return _InnerList.FindLastIndex(startIndex, count, match);
        }

        public int LastIndexOf(TValue item)
        {
            return _InnerList.LastIndexOf(item);
        }

        public int LastIndexOf(TValue item, int index)
        {
            return _InnerList.LastIndexOf(item, index);
        }

        public int LastIndexOf(TValue item, int index, int count)
        {
            return _InnerList.LastIndexOf(item, index, count);
        }

        public void ForEach(Action<TValue> action)
        {
            _InnerList.ForEach(action);
        }

        /// <summary>
        /// 转换成数组
        /// </summary>
        /// <returns></returns>    
        public TValue[] ToArray()
        {
            // A new array in list order.
            return _InnerList.ToArray();
        }

        #endregion

        #region indexer

        public TValue this[TKey key]
        {
            get
            {
                // A missing key throws KeyNotFoundException, as Dictionary does.
                return _InnerHash[key];
            }
            set
            {
                // The value is stored under the given key rather than GetKey(value); it replaces
                // the item of that key in the list, or is appended. It is ignored when an equal
                // value is already present.
                if (!Contains(value))
                {
                    TValue old;
                    // The old item is located by equality with IndexOf, and the new value takes
                    // its position in the list, so order is kept.
                    if (_InnerHash.TryGetValue(key, out old))
                        _InnerList[_InnerList.IndexOf(old)] = value;
                    else
                        _InnerList.Add(value);
                    // The value is stored under the given key even when GetKey(value) would yield
                    // a different key.
                    _InnerHash[key] = value;
                }
            }
        }

        public TValue this[int index]
        {
            get
            {
                // This reads the list only; an index outside 0 to Count - 1 throws
                // ArgumentOutOfRangeException.
                return _InnerList[index];
            }
            set
            {
                // A value equal to one already stored leaves the list unchanged.
                if (!Contains(value))
                {
                    // The getter checks the index before any change is made.
                    TKey oldKey = GetKey(this[index]);
                    TKey newKey = GetKey(value);
                    // As in Add and Insert, a key held by another item makes this set a no-op.
                    if (!_InnerHash.Comparer.Equals(oldKey, newKey) && _InnerHash.ContainsKey(newKey))
                    {
                        return;
                    }
                    // When the old and new keys are equal, the key is removed and added again, and
                    // the list keeps its position.
                    _InnerHash.Remove(oldKey);
                    _InnerHash[newKey] = value;
                    _InnerList[index] = value;
                }
            }
        }
        #endregion

    }
}
