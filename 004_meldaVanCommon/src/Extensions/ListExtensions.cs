using meldaVan.Common.Extensions.Objects;
using System.Data;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace meldaVan.Common.Extensions
{
    /// <summary>
    /// Contains general extension methods for collections.
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>
        /// Insert an element in a specific index only if not existing in the existing list.
        /// </summary>
        /// <typeparam name="T">Type of the collection.</typeparam>
        /// <param name="list">Collection to be inspected.</param>
        /// <param name="index">Index to be inserted at.</param>
        /// <param name="item">Item which should be inserted.</param>
        /// <returns>A <see cref="bool"/> value indicating whether the item was inserted or not.</returns>
        public static bool InsertUnique<T>(this IList<T> list, int index, T item)
        {
            // Uniqueness is checked with the list's own Contains, which uses default equality for
            // T. It is a linear scan, so filling a large list this way costs quadratic time.
            if (list.Contains(item)) return false;
            list.Insert(index, item);
            return true;
        }

        /// <summary>
        /// Insert all elements from an enumerable collection into the first collection only if there are not existing in the first collection.
        /// </summary>
        /// <typeparam name="T">Type of the first collection and the enumerable collection.</typeparam>
        /// <param name="list">An <see cref="IList{T}"/> collection type where the values should be inserted in.</param>
        /// <param name="startIndex">The index where the values should start to be inserted in.</param>
        /// <param name="items">An <see cref="IEnumerable{T}"/> collection from which the items should be inserted into the first collection.</param>
        /// <returns>A <see cref="int"/> count value representing the count of items added to the first collection.</returns>
        public static int InsertRangeUnique<T>(this IList<T> list, int startIndex, IEnumerable<T> items)
        {
            // Count runs InsertUnique for its side effect and counts only the items that were
            // really inserted, so the return value is that count. Every item goes in at
            // startIndex, which makes later items land before earlier ones. For example, list [a,
            // b] with startIndex 1 and items [x, y] becomes [a, y, x, b] and returns 2. A repeated
            // value inside items is skipped after its first copy, because by then that copy is in
            // the list.
            var newIndex = startIndex + items.Count(item => list.InsertUnique(startIndex, item));
            return newIndex - startIndex;
        }

        /// <summary>
        /// Gets the index of an item with a type of <see cref="T"/> of a collection with a given condition.
        /// </summary>
        /// <typeparam name="T">Type of the collection.</typeparam>
        /// <param name="list">Collection to search in.</param>
        /// <param name="comparison">A <see cref="Func{T, TResult}"/> which represents an expression which results in a  boolean value to determine wether the index of the item has been found or not.</param>
        /// <returns>The index with the given <see cref="{T}"/> item or -1 if none has been found.</returns>
        public static int IndexOf<T>(this IList<T> list, Func<T, bool> comparison)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (comparison(list[i])) return i;
            }
            return -1;
        }

        /// <summary>
        /// Randomize values in a collection by a generic type.
        /// </summary>
        /// <typeparam name="T">The generic type which fields should be randomized.</typeparam>
        /// <param name="input">A given collection of type.</param>
        public static void Randomize<T>(this IList<T> input) => Randomize((IList)input);

        /// <summary>
        /// Randomize values in a collection by a generic type.
        /// </summary>
        /// <param name="input">A given collection of type.</param>
        public static void Randomize(this IList input)
        {
            // A new Random is created on each call. The list is shuffled in place and nothing is
            // returned.
            var rnd = new Random();
            if (input == null) return;
            // This is a Fisher-Yates pass from the end down to index 1. An empty or one-item list
            // is left unchanged.
            for (int i = input.Count - 1; i > 0; i--)
            {
                // Next(i + 1) returns a value from 0 to i inclusive, so an item may stay in place.
                // That is needed for every permutation to be equally likely.
                int index = rnd.Next(i + 1);

                var temp = input[i];
                input[i] = input[index];
                input[index] = temp;
            }
        }

        /// <summary>
        /// Creates a new <see cref="Dictionary{TKey, TValue}"/> from a collecttion using the specific value and key.
        /// </summary>
        /// <typeparam name="TKey">Type of the key for the dictionary.</typeparam>
        /// <typeparam name="TValue">Type of the values for the dictionary.</typeparam>
        /// <param name="items">The items to be converted.</param>
        /// <param name="keySelector">Selector for the value to be used as key.</param>
        /// <returns>Returns a <see cref="Dictionary{TKey, TValue}"/> filled with the values from <see cref="IEnumerable{T}"/>.</returns>
        public static Dictionary<TKey, List<TValue>> ToDictionaryList<TKey, TValue>(this List<TValue> items, Func<TValue, TKey> keySelector)
        {
            var dict = new Dictionary<TKey, List<TValue>>();
            foreach (var item in items)
            {
                var key = keySelector(item);
                // An item whose key equals default(TKey) is skipped, not grouped. That is null for
                // reference keys and 0 for numeric keys. For example, an int key of 0 drops the
                // item.
                if (!EqualityComparer<TKey>.Default.Equals(key, default)) {
                    // The bucket is created on the first item for a key. Items keep their source
                    // order inside each bucket.
                    if (!dict.ContainsKey(key)) dict.Add(key, new List<TValue>());
                    dict[key].Add(item);
                }
            }
            return dict;
        }

        /// <summary>
        /// Creates a new <see cref="Dictionary{TKey, TValue}"/> from a collecttion using the specific value and key.
        /// </summary>
        /// <typeparam name="TKey">Type of the key for the dictionary.</typeparam>
        /// <typeparam name="TValue">Type of the values for the dictionary.</typeparam>
        /// <param name="items">The items to be converted.</param>
        /// <param name="keySelector">Selector for the value to be used as key.</param>
        /// <returns>Returns a <see cref="Dictionary{TKey, TValue}"/> filled with the values from <see cref="IEnumerable{T}"/>.</returns>
        public static Dictionary<TKey, List<TValue>> ToDictionaryList<TKey, TValue>(this IEnumerable<TValue> items, Func<TValue, TKey> keySelector)
        {
            var dict = new Dictionary<TKey, List<TValue>>();
            foreach (var item in items)
            {
                var key = keySelector(item);
                // Items with a default key are left out, as in the List overload.
                if (!EqualityComparer<TKey>.Default.Equals(key, default))
                {
                    if (!dict.ContainsKey(key)) dict.Add(key, new List<TValue>());
                    dict[key].Add(item);
                }
            }
            return dict;
        }

        /// <summary>
        /// Creates a new <see cref="Dictionary{TKey, TValue}"/> from a collecttion using the specific value and key.
        /// </summary>
        /// <typeparam name="TKey">Type of the key for the dictionary.</typeparam>
        /// <typeparam name="TValue">Type of the values for the dictionary.</typeparam>
        /// <param name="items">The items to be converted.</param>
        /// <param name="keySelector">Selector for the value to be used as key.</param>
        /// <returns>Returns a <see cref="Dictionary{TKey, TValue}"/> filled with the values from <see cref="IEnumerable{T}"/>.</returns>
        public static Dictionary<TKey, List<TValueOut>> ToDictionaryList<TKey, TValue, TValueOut>(this List<TValue> items, Func<TValue, TKey> keySelector, Func<TValue, TValueOut> valueSelector)
        {
            var dict = new Dictionary<TKey, List<TValueOut>>();
            foreach (var item in items)
            {
                var key = keySelector(item);
                // The key is tested before valueSelector runs, so values are never computed for
                // skipped items. A default value is still stored.
                if (!EqualityComparer<TKey>.Default.Equals(key, default))
                {
                    if (!dict.ContainsKey(key)) dict.Add(key, new List<TValueOut>());
                    dict[key].Add(valueSelector(item));
                }
            }
            return dict;
        }

        /// <summary>
        /// Creates a new <see cref="Dictionary{TKey, TValue}"/> from a collecttion using the specific value and key.
        /// </summary>
        /// <typeparam name="TKey">Type of the key for the dictionary.</typeparam>
        /// <typeparam name="TValue">Type of the values for the dictionary.</typeparam>
        /// <param name="items">The items to be converted.</param>
        /// <param name="keySelector">Selector for the value to be used as key.</param>
        /// <returns>Returns a <see cref="Dictionary{TKey, TValue}"/> filled with the values from <see cref="IEnumerable{T}"/>.</returns>
        public static Dictionary<TKey, List<TValueOut>> ToDictionaryList<TKey, TValue, TValueOut>(this IEnumerable<TValue> items, Func<TValue, TKey> keySelector, Func<TValue, TValueOut> valueSelector)
        {
            var dict = new Dictionary<TKey, List<TValueOut>>();
            foreach (var item in items)
            {
                var key = keySelector(item);
                if (!EqualityComparer<TKey>.Default.Equals(key, default))
                {
                    if (!dict.ContainsKey(key)) dict.Add(key, new List<TValueOut>());
                    dict[key].Add(valueSelector(item));
                }
            }
            return dict;
        }

        /// <summary>
        /// Creates a new <see cref="Dictionary{TKey, TValue}"/> from a collecttion using the specific value and key.
        /// </summary>
        /// <typeparam name="TKey">Type of the key for the dictionary.</typeparam>
        /// <typeparam name="TValue">Type of the values for the dictionary.</typeparam>
        /// <param name="items">The items to be converted.</param>
        /// <param name="keySelector">Selector for the value to be used as key.</param>
        /// <returns>Returns a <see cref="Dictionary{TKey, TValue}"/> filled with the values from <see cref="IEnumerable{T}"/>.</returns>
        public static Dictionary<TKey, HashSet<TValue>> ToDictionaryHashSet<TKey, TValue>(this List<TValue> items, Func<TValue, TKey> keySelector)
        {
            var dict = new Dictionary<TKey, HashSet<TValue>>();
            foreach (var item in items)
            {
                var key = keySelector(item);
                if (!EqualityComparer<TKey>.Default.Equals(key, default))
                {
                    // With a HashSet bucket, equal items under the same key are kept once.
                    if (!dict.ContainsKey(key)) dict.Add(key, new HashSet<TValue>());
                    dict[key].Add(item);
                }
            }
            return dict;
        }

        /// <summary>
        /// Creates a new <see cref="Dictionary{TKey, TValue}"/> from a collecttion using the specific value and key.
        /// </summary>
        /// <typeparam name="TKey">Type of the key for the dictionary.</typeparam>
        /// <typeparam name="TValue">Type of the values for the dictionary.</typeparam>
        /// <param name="items">The items to be converted.</param>
        /// <param name="keySelector">Selector for the value to be used as key.</param>
        /// <returns>Returns a <see cref="Dictionary{TKey, TValue}"/> filled with the values from <see cref="IEnumerable{T}"/>.</returns>
        public static Dictionary<TKey, HashSet<TValue>> ToDictionaryHashSet<TKey, TValue>(this IEnumerable<TValue> items, Func<TValue, TKey> keySelector)
        {
            var dict = new Dictionary<TKey, HashSet<TValue>>();
            foreach (var item in items)
            {
                var key = keySelector(item);
                if (!EqualityComparer<TKey>.Default.Equals(key, default))
                {
                    // Equal items under one key collapse into a single entry.
                    if (!dict.ContainsKey(key)) dict.Add(key, new HashSet<TValue>());
                    dict[key].Add(item);
                }
            }
            return dict;
        }

        /// <summary>
        /// Creates a new <see cref="Dictionary{TKey, TValue}"/> from a collecttion using the specific value and key.
        /// </summary>
        /// <typeparam name="TKey">Type of the key for the dictionary.</typeparam>
        /// <typeparam name="TValue">Type of the values for the dictionary.</typeparam>
        /// <param name="items">The items to be converted.</param>
        /// <param name="keySelector">Selector for the value to be used as key.</param>
        /// <returns>Returns a <see cref="Dictionary{TKey, TValue}"/> filled with the values from <see cref="IEnumerable{T}"/>.</returns>
        public static Dictionary<TKey, HashSet<TValueOut>> ToDictionaryHashSet<TKey, TValue, TValueOut>(this List<TValue> items, Func<TValue, TKey> keySelector, Func<TValue, TValueOut> valueSelector)
        {
            var dict = new Dictionary<TKey, HashSet<TValueOut>>();
            foreach (var item in items)
            {
                var key = keySelector(item);
                if (!EqualityComparer<TKey>.Default.Equals(key, default))
                {
                    // Equal selected values under one key collapse into a single entry.
                    if (!dict.ContainsKey(key)) dict.Add(key, new HashSet<TValueOut>());
                    dict[key].Add(valueSelector(item));
                }
            }
            return dict;
        }

        /// <summary>
        /// Creates a new <see cref="Dictionary{TKey, TValue}"/> from a collecttion using the specific value and key.
        /// </summary>
        /// <typeparam name="TKey">Type of the key for the dictionary.</typeparam>
        /// <typeparam name="TValue">Type of the values for the dictionary.</typeparam>
        /// <param name="items">The items to be converted.</param>
        /// <param name="keySelector">Selector for the value to be used as key.</param>
        /// <returns>Returns a <see cref="Dictionary{TKey, TValue}"/> filled with the values from <see cref="IEnumerable{T}"/>.</returns>
        public static Dictionary<TKey, HashSet<TValueOut>> ToDictionaryHashSet<TKey, TValue, TValueOut>(this IEnumerable<TValue> items, Func<TValue, TKey> keySelector, Func<TValue, TValueOut> valueSelector)
        {
            var dict = new Dictionary<TKey, HashSet<TValueOut>>();
            foreach (var item in items)
            {
                var key = keySelector(item);
                if (!EqualityComparer<TKey>.Default.Equals(key, default))
                {
                    // Equal selected values under one key collapse into a single entry.
                    if (!dict.ContainsKey(key)) dict.Add(key, new HashSet<TValueOut>());
                    dict[key].Add(valueSelector(item));
                }
            }
            return dict;
        }

        /// <summary>
        /// Creates a new dictionary from a collection using the specified value selector and key selector.
        /// Adds only if not existing value for the key as sell as value are not null.
        /// </summary>
        /// <typeparam name="TKey">Type of the key for the dictionary.</typeparam>
        /// <typeparam name="TValue">Type of the value of the dictionary.</typeparam>
        /// <typeparam name="TSource">Type of the source to construct from.</typeparam>
        /// <param name="items">Items to be converted.</param>
        /// <param name="keySelector">Selector for the value to be used as key.</param>
        /// <param name="valueSelector">Selector for the value to be used as value.</param>
        /// <returns>A <see cref="Dictionary{TKey, TValue}"/> with the result of the collection.</returns>
        public static Dictionary<TKey, TValue> ToDictionary<TKey, TValue, TSource>(this List<TSource> items, Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector)
        {
            var dict = new Dictionary<TKey, TValue>();
            foreach (var item in items)
            {
                var key = keySelector(item);
                var value = valueSelector(item);
                // The first usable pair for a key wins, and later ones are ignored. A pair with a
                // default value does not claim its key. For example, (k, null) followed by (k, v)
                // stores v.
                if (!EqualityComparer<TKey>.Default.Equals(key, default) && !EqualityComparer<TValue>.Default.Equals(value, default) && !dict.ContainsKey(key))
                {
                    dict.Add(key, value);
                }
            }
            return dict;
        }

        /// <summary>
        /// Creates a new dictionary from a collection using the specified key selector.
        /// Adds only if not existing value for the key and the key is not null.
        /// </summary>
        /// <typeparam name="TKey">Type of the key for the dictionary.</typeparam>
        /// <typeparam name="TSource">Type of the source to construct from.</typeparam>
        /// <param name="items">Items to be converted.</param>
        /// <param name="keySelector">Selector for the value to be used as key.</param>
        /// <returns>A <see cref="Dictionary{TKey, TValue}"/> with the result of the collection.</returns>
        public static Dictionary<TKey, TSource> ToDictionaryWithKeyCheck<TKey, TSource>(this IEnumerable<TSource> items, Func<TSource, TKey> keySelector)
        {
            // A null source gives an empty dictionary instead of throwing.
            if (items == null) return new Dictionary<TKey, TSource>();

            var dict = new Dictionary<TKey, TSource>();
            foreach (var item in items)
            {
                var key = keySelector(item);
                // The first item for each key is kept. Later items with the same key and items
                // with a default key are dropped silently.
                if (!EqualityComparer<TKey>.Default.Equals(key, default) && !dict.ContainsKey(key)) dict.Add(key, item);
            }
            return dict;
        }

        /// <summary>
        /// Creates a new dictionary from a collection using the specified key selector.
        /// Adds only if not existing value for the key and the key is not null, otherwise the item is collected as duplicate.
        /// </summary>
        /// <typeparam name="TKey">Type of the key for the dictionary.</typeparam>
        /// <typeparam name="TSource">Type of the source to construct from.</typeparam>
        /// <param name="items">Items to be converted.</param>
        /// <param name="keySelector">Selector for the value to be used as key.</param>
        /// <returns>A <see cref="KeyCheckResult{TKey, TSource}"/> with the result of the collection.</returns>
        public static KeyCheckResult<TKey, TSource> ToDictionaryWithKeyCheckResult<TKey, TSource>(this IEnumerable<TSource> items, Func<TSource, TKey> keySelector)
        {
            // Unlike ToDictionaryWithKeyCheck, a null source is not handled here.
            var result = new KeyCheckResult<TKey, TSource>();
            foreach (var item in items)
            {
                var key = keySelector(item);
                if (!EqualityComparer<TKey>.Default.Equals(key, default))
                {
                    // The first item for a key goes into Dictionary and every later item with that
                    // key goes into Dublicates. Items with a default key appear in neither
                    // collection.
                    if (!result.Dictionary.ContainsKey(key)) result.Dictionary.Add(key, item);
                    else result.Dublicates.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// Creates a new <see cref="List{T}"/> from a collecttion using LINQ.
        /// </summary>
        /// <typeparam name="TSource">The source type of the collection to be converted.</typeparam>
        /// <typeparam name="TTarget">The target type of the collection to be converted.</typeparam>
        /// <param name="items">A collection of TSource elements to be converted.</param>
        /// <param name="selector">A <see cref="Func{T, TResult}"/> to locate a possile value to be converted.</param>
        /// <returns>A <see cref="List{T}"/> of the converted collection.</returns>
        public static List<TTarget> ToList<TSource, TTarget>(this IList<TSource> items, Func<TSource, TTarget> selector)
        {
            // A null or empty list gives a new empty list, never null.
            if (items == null || items.Count == 0) return new List<TTarget>();
            return items.Select(selector).ToList();
        }

        /// <summary>
        /// Creates a new <see cref="List{T}"/> from a collecttion using LINQ.
        /// </summary>
        /// <typeparam name="TSource">The source type of the collection to be converted.</typeparam>
        /// <typeparam name="TTarget">The target type of the collection to be converted.</typeparam>
        /// <param name="items">A collection of TSource elements to be converted.</param>
        /// <param name="selector">A <see cref="Func{T, TResult}"/> to locate a possile value to be converted.</param>
        /// <returns>A <see cref="List{T}"/> of the converted collection.</returns>
        public static List<TTarget> ToList<TSource, TTarget>(this IEnumerable<TSource> items, Func<TSource, TTarget> selector)
        {
            // The source is materialized once, so the selector runs over a single enumeration even
            // for lazy sources.
            var list = items as IList<TSource> ?? items.ToList();
            return list.Count == 0 ? new List<TTarget>() : list.Select(selector).ToList();
        }

        /// <summary>
        /// Converts an existing <see cref="IList{T}"/> to a <see cref="List{T}"/> using LINQ.
        /// </summary>
        /// <typeparam name="TSource">The source type of the collection to be converted.</typeparam>
        /// <param name="items">A collection of TSource elements to be converted.</param>
        /// <returns>A <see cref="List{T}"/> of the converted collection.</returns>
        public static List<TSource> ToList<TSource>(this IList<TSource> items)
        {
            // Even when a list is given, the result is always a new List, so changing it does not
            // affect the source.
            if (items == null || items.Count == 0) return new List<TSource>();
            return Enumerable.ToList(items);
        }

        /// <summary>
        /// Converts an existing <see cref="IList{T}"/> to a <see cref="HashSet{T}"/>.
        /// </summary>
        /// <typeparam name="T">Type of the collection.</typeparam>
        /// <param name="list">A collection of T elements to be converted.</param>
        /// <returns>A <see cref="HashSet{T}"/> of type <see cref="T"/>.</returns>
        public static HashSet<T> ToHashSet<T>(this IList<T> list)
        {
            // A null or empty list gives a new empty set.
            if (list == null || list.Count == 0) return new HashSet<T>();
            var result = new HashSet<T>();
            list.ForEach(item =>
            {
                // Only the first occurrence of each equal value is kept.
                if (!result.Contains(item)) result.Add(item);
            });
            return result;
        }

        /// <summary>
        /// Converts an existing <see cref="IList{TIn}"/> to a <see cref="HashSet{TOut}"/> using LINQ.
        /// </summary>
        /// <typeparam name="TIn">The source type of the collection to be converted.</typeparam>
        /// <typeparam name="TOut">The target type of the collection to be converted.</typeparam>
        /// <param name="list">Collection to be parsed.</param>
        /// <returns>A <see cref="HashSet{T}"/> of type <see cref="TOut"/>.</returns>
        public static HashSet<TOut> ToHashSet<TIn, TOut>(this IList<TIn> list, Func<TIn, TOut> selector)
        {
            if (list == null || list.Count == 0) return new HashSet<TOut>();
            var result = new HashSet<TOut>();
            list.ForEach(item =>
            {
                var outItem = selector(item);
                // Only the first occurrence of each equal selected value is kept.
                if (!result.Contains(outItem)) result.Add(outItem);
            });
            return result;
        }

        /// <summary>
        /// Converts an existing <see cref="IList{TIn}"/> to a <see cref="HashSet{TOut}"/> using LINQ.
        /// </summary>
        /// <typeparam name="TIn">The source type of the collection to be converted.</typeparam>
        /// <typeparam name="TOut">The target type of the collection to be converted.</typeparam>
        /// <param name="list">Collection to be parsed.</param>
        /// <returns>A <see cref="HashSet{T}"/> of type <see cref="TOut"/>.</returns>
        public static HashSet<TOut> ToHashSet<TIn, TOut>(this IEnumerable<TIn> list, Func<TIn, TOut> selector)
        {
            // An array source is used as is. Any other source is copied once so it is enumerated
            // only a single time.
            var data = list as TIn[] ?? list.ToArray();
            if (data.Length == 0) return new HashSet<TOut>();
            var result = new HashSet<TOut>();
            data.ForEach(item =>
            {
                var outItem = selector(item);
                if (!result.Contains(outItem)) result.Add(outItem);
            });
            return result;
        }

        /// <summary>
        /// Extension methods for a <see cref="List{T}"/> to check if its <see cref="null"/>,
        /// and return a <see cref="List{T}"/>.
        /// </summary>
        /// <typeparam name="T">Type of the list.</typeparam>
        /// <param name="list">List to be checked.</param>
        /// <returns>Either a list of type T or a new empty list if <paramref name="list"/> is <see cref="null"/>.</returns>
        public static List<T> ToListOrNew<T>(this List<T> list) => list ?? (new List<T>());

        /// <summary>
        /// Extension methods for a <see cref="List{T}"/> to check if its <see cref="null"/>,
        /// and return a <see cref="List{T}"/>.
        /// </summary>
        /// <typeparam name="T">Type of the list.</typeparam>
        /// <param name="list">List to be checked.</param>
        /// <returns>Either a list of type T or a new empty list if <paramref name="list"/> is <see cref="null"/>.</returns>
        public static List<T> ToListOrNew<T>(this IEnumerable<T> list) => list == null ? (new List<T>()) : list.ToList();

        /// <summary>
        /// Compare equals for two lists even inside.
        /// </summary>
        /// <typeparam name="T">Type of the list.</typeparam>
        /// <param name="sourceList">Source list.</param>
        /// <param name="targetList">Target list.</param>
        /// <returns>True or false.</returns>
        public static bool CompareTo<T>(this IList<T> sourceList, IList<T> targetList) => sourceList.Count == targetList.Count &&
               sourceList.OrderBy(x => x).SequenceEqual(targetList.OrderBy(x => x));

        /// <summary>
        /// Both sequences are copied into lists so they can be counted and walked more than once.
        /// </summary>
        public static bool ScrambledEquals<T>(this IEnumerable<T> list1, IEnumerable<T> list2) => ScrambledEquals(list1.ToList(), list2.ToList());

        public static bool ScrambledEquals<T>(this IList<T> list1, IList<T> list2)
        {
            // Order is ignored but multiplicity counts. [a, a, b] equals [b, a, a] and does not
            // equal [a, b, b].
            if (list1.Count != list2.Count) return false;
            // The counts live in a Dictionary keyed by the elements, so a null element throws
            // ArgumentNullException.
            var cnt = new Dictionary<T, int>();
            foreach (T s in list1)
            {
                if (cnt.ContainsKey(s))
                {
                    cnt[s]++;
                }
                else
                {
                    cnt.Add(s, 1);
                }
            }
            foreach (T s in list2)
            {
                if (cnt.ContainsKey(s))
                {
                    cnt[s]--;
                }
                else
                {
                    // An element of list2 that was never seen in list1 ends the check at once.
                    return false;
                }
            }
            // Equal lengths alone do not prove a match. Any count left above or below zero means
            // the two multisets differ.
            return cnt.Values.All(c => c == 0);
        }


        public static IEnumerable<TSource> DistinctBy<TSource, TKey>
            (this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();
            // The filter is lazy and starts afresh on each enumeration. The first element for each
            // key is kept, and order is preserved.
            foreach (var element in source)
            {
                if (seenKeys.Add(keySelector(element))) yield return element;
            }
        }

        /// <summary>
        /// Creates a list of a given type using a range from <paramref name="min"/> and <paramref name="max"/>.
        /// </summary>
        /// <typeparam name="T">Type of the list.</typeparam>
        /// <param name="list">List to create for.</param>
        /// <param name="min">The min value for the index.</param>
        /// <param name="max">The max value for the index.</param>
        /// <param name="creator">A <see cref="Func{T, TResult}"/> to invoke the creation of a item.</param>
        /// <returns>A <see cref="List{T}"/> for the specified type.</returns>
        public static List<T> CreateList<T>(this List<T> list, int min, int max, Func<int, T> creator)
        {
            // The list argument is only checked for null. Its contents are not used, and the
            // result is always a new list.
            if (list == null) throw new ArgumentNullException(nameof(list));
            var newList = new List<T>();
            // The range is half-open, so min 2 and max 5 gives items for 2, 3 and 4. When max is
            // not above min the result is empty.
            for (int i = min; i < max; i++)
            {
                newList.Add(creator(i));
            }
            return newList;
        }

        /// <summary>
        /// Creates a list of a given type using a range from <paramref name="min"/> and <paramref name="max"/>.
        /// </summary>
        /// <typeparam name="T">Type of the list.</typeparam>
        /// <param name="list">List to create for.</param>
        /// <param name="min">The min value for the index.</param>
        /// <param name="max">The max value for the index.</param>
        /// <returns>A <see cref="List"/>.</returns>
        public static List<int> CreateListIncrement(this List<int> list, int min, int max)
        {
            if (list == null) throw new ArgumentNullException(nameof(list));
            var newList = new List<int>();
            // The range is half-open, so min 2 and max 5 gives [2, 3, 4].
            for (int i = min; i < max; i++)
            {
                newList.Add(i);
            }
            return newList;
        }


        /// <summary>
        /// Adds a element to a list if it does not exist.
        /// </summary>
        /// <typeparam name="T">Type of the list.</typeparam>
        /// <param name="list">List to add for.</param>
        /// <param name="addValue">The value to be added.</param>
        public static void AddIfNotExist<T>(this List<T> list, T addValue)
        {
            var doesExist = false;
            foreach (T element in list)
            {
                // Equality is called on the list element, so a null element in the list throws
                // NullReferenceException. The scan does not stop at the first match.
                if (element.Equals(addValue)) doesExist = true;
            }
            if (!doesExist) list.Add(addValue);
        }

        /// <summary>
        /// Method to combine all items in a enumerable list using a callback action.
        /// </summary>
        /// <typeparam name="T">The type of the list.</typeparam>
        /// <typeparam name="TSource">The type of the source.</typeparam>
        /// <param name="source">An <see cref="Enumerable"/> collection.</param>
        /// <param name="combiner">A <see cref="Func{T, TResult}"/> delegate to combine a collection.</param>
        /// <returns>The combined list.</returns>
        public static T Combine<T, TSource>(this IEnumerable<TSource> source, Func<T, TSource, T> combiner)
        {
            // An empty source returns default(T). The combiner's first call always receives
            // default(T) as the running result.
            var result = default(T);
            foreach (var next in source) { result = combiner(result, next); }
            return result;
        }

        /// <summary>
        /// Method to move a items in a enumerable list to a specified index.
        /// </summary>
        /// <typeparam name="T">The type of the list.</typeparam>
        /// <param name="source">The collection.</param>
        /// <param name="newIndex">The new index.</param>
        /// <param name="itemIndexFinder">A predicate for a specific element.</param>
        public static List<T> MoveToIndex<T>(this List<T> source, int newIndex, Predicate<T> itemIndexFinder)
        {
            var oldIndex = source.FindIndex(itemIndexFinder);
            // When no item matches, the list is returned unchanged.
            if (oldIndex < 0 || oldIndex > source.Count - 1) return source;
            var previousItem = source[oldIndex];
            source.RemoveAt(oldIndex);
            // newIndex applies to the list after the removal. For [a, b, c], moving a to 2 gives
            // [b, c, a]. An index above Count - 1 of the original list throws.
            source.Insert(newIndex, previousItem);
            return source;
        }

        public static List<TOut> ConvertAllRange<T, TOut>(this IEnumerable<T> list, Func<T, IEnumerable<TOut>> converter)
        {
            var result = new List<TOut>();
            // Each converter result is flattened in source order, and an empty result adds
            // nothing.
            foreach (var item in list) result.AddRange(converter(item));
            return result;
        }

        /// <summary>
        /// A null source counts as empty instead of throwing.
        /// </summary>
        public static bool NotEmpty<T>(this IEnumerable<T> source) => source != null ? source.Any() : false;

        /// <summary>
        /// Runs the action on every item in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source) action(item);
        }

        public static DataTable ToDataTable<T>(this List<T> iList)
        {
            DataTable dataTable = new DataTable();
            // Columns come from the public properties of T as seen by TypeDescriptor, in that
            // order. The same order is used to fill each row.
            PropertyDescriptorCollection propertyDescriptorCollection = TypeDescriptor.GetProperties(typeof(T));
            for (int i = 0; i < propertyDescriptorCollection.Count; i++)
            {
                PropertyDescriptor propertyDescriptor = propertyDescriptorCollection[i];
                Type type = propertyDescriptor.PropertyType;

                // A DataTable column cannot be typed Nullable<>, so the underlying type is used,
                // for example int instead of int?.
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                    type = Nullable.GetUnderlyingType(type);

                dataTable.Columns.Add(propertyDescriptor.Name, type);
            }
            // The values buffer is reused for every row. Rows.Add copies the values into the new
            // row before the next overwrite.
            object[] values = new object[propertyDescriptorCollection.Count];
            foreach (T iListItem in iList)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = propertyDescriptorCollection[i].GetValue(iListItem);
                }
                dataTable.Rows.Add(values);
            }
            return dataTable;
        }

        /// <summary>
        /// A null string from the selector makes Regex throw.
        /// </summary>
        public static IOrderedEnumerable<T> OrderByAlphaNumeric<T>(this IEnumerable<T> source, Func<T, string> selector) {
            // The source is materialized so that the width and the ordering are computed over the
            // same items.
            var list = source.ToList();
            // The length of the longest digit run across all items becomes the pad width. The int?
            // cast makes Max return null when there are no digits at all, which turns into a width
            // of 0.
            var max = list.SelectMany(i => Regex.Matches(selector(i), @"\d+").Select(m => (int?)m.Value.Length)).Max() ?? 0;
            // Each digit run is left-padded with zeros to that width, so numbers compare by value
            // inside an ordinary string ordering. For example, with "a9" and "a10" the width is 2,
            // the keys are "a09" and "a10", and "a9" sorts first. Leading zeros are lost: "a01"
            // and "a1" get the same key.
            return list.OrderBy(i => Regex.Replace(selector(i), @"\d+", m => m.Value.PadLeft(max, '0')));
        }

        public static IOrderedEnumerable<T> OrderByAlphaNumeric<T>(this IEnumerable<T> source, Func<T, string> selector, Func<T, string> selector2)
        {
            var list = source.ToList();
            var max = list.SelectMany(i => Regex.Matches(selector(i), @"\d+").Select(m => (int?)m.Value.Length)).Max() ?? 0;
            // Each key gets its own pad width, so long numbers in one key do not widen the padding
            // of another key.
            var max2 = list.SelectMany(i => Regex.Matches(selector2(i), @"\d+").Select(m => (int?)m.Value.Length)).Max() ?? 0;
            // The second key only breaks ties left by the first key.
            return list.OrderBy(i => Regex.Replace(selector(i), @"\d+", m => m.Value.PadLeft(max, '0')))
                       .ThenBy(i => Regex.Replace(selector2(i), @"\d+", m => m.Value.PadLeft(max2, '0')));
        }

        public static IOrderedEnumerable<T> OrderByAlphaNumeric<T>(this IEnumerable<T> source, Func<T, string> selector, Func<T, string> selector2, Func<T, string> selector3)
        {
            var list = source.ToList();
            // Each of the three keys is scanned separately for its own width.
            var max = list.SelectMany(i => Regex.Matches(selector(i), @"\d+").Select(m => (int?)m.Value.Length)).Max() ?? 0;
            var max2 = list.SelectMany(i => Regex.Matches(selector2(i), @"\d+").Select(m => (int?)m.Value.Length)).Max() ?? 0;
            var max3 = list.SelectMany(i => Regex.Matches(selector3(i), @"\d+").Select(m => (int?)m.Value.Length)).Max() ?? 0;
            // Keys are applied in order, and the third one decides only when the first two are
            // equal.
            return list.OrderBy(i => Regex.Replace(selector(i), @"\d+", m => m.Value.PadLeft(max, '0')))
                       .ThenBy(i => Regex.Replace(selector2(i), @"\d+", m => m.Value.PadLeft(max2, '0')))
                       .ThenBy(i => Regex.Replace(selector3(i), @"\d+", m => m.Value.PadLeft(max3, '0')));
        }
    }
}
