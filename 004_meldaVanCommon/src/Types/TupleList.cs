/*
 * List types hold rows of one to seven values, storing each row as a Tuple. Each multi-value list
 * adds an Add overload taking the values separately, which also lets collection initializers be
 * written as {{a, b}, {c, d}}, and ItemN properties that copy one column into a new list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace meldaVan.Common.Types
{
    /// <summary>
    /// With one type parameter no tuple is used; this is a plain List&lt;T1&gt; under the shared
    /// name.
    /// </summary>
    public class TupleList<T1> : List<T1>
    {
        public TupleList() : base()
        {

        }
    }
    public class TupleList<T1, T2> : List<Tuple<T1, T2>>
    {
        public void Add(T1 item1, T2 item2)
        {
            // Calls the inherited Add(Tuple) overload; overload resolution picks it because one
            // argument is passed.
            this.Add(new Tuple<T1, T2>(item1, item2));
        }
        /// <summary>
        /// Each access walks every row and builds a fresh List, so it costs O(n) per read and edits
        /// to the returned list do not reach the tuples; for rows (1,"a") and (2,"b") Item1s gives
        /// [1, 2].
        /// </summary>
        public List<T1> Item1s { get { return this.Select(tl => tl.Item1).ToList(); } }
        public List<T2> Item2s { get { return this.Select(tl => tl.Item2).ToList(); } }
        public TupleList() : base()
        {

        }
    }

    /// <summary>
    /// Same pattern as the two-value list, with a third column exposed through Item3s.
    /// </summary>
    public class TupleList<T1, T2, T3> : List<Tuple<T1, T2, T3>>
    {
        public void Add(T1 item1, T2 item2, T3 item3)
        {
            this.Add(new Tuple<T1, T2, T3>(item1, item2, item3));
        }
        public List<T1> Item1s { get { return this.Select(tl => tl.Item1).ToList(); } }
        public List<T2> Item2s { get { return this.Select(tl => tl.Item2).ToList(); } }
        public List<T3> Item3s { get { return this.Select(tl => tl.Item3).ToList(); } }
        public TupleList() : base()
        {

        }
    }

    /// <summary>
    /// Four-value version; Tuple items are read-only, so a stored row can only be changed by
    /// replacing the whole tuple at its index.
    /// </summary>
    public class TupleList<T1, T2, T3, T4> : List<Tuple<T1, T2, T3, T4>>
    {
        public void Add(T1 item1, T2 item2, T3 item3, T4 item4)
        {
            this.Add(new Tuple<T1, T2, T3, T4>(item1, item2, item3, item4));
        }
        public List<T1> Item1s { get { return this.Select(tl => tl.Item1).ToList(); } }
        public List<T2> Item2s { get { return this.Select(tl => tl.Item2).ToList(); } }
        public List<T3> Item3s { get { return this.Select(tl => tl.Item3).ToList(); } }
        public List<T4> Item4s { get { return this.Select(tl => tl.Item4).ToList(); } }
        public TupleList() : base()
        {

        }
    }

    /// <summary>
    /// Five-value version; keep an ItemN list in a local when reading it more than once, since
    /// every read copies the column again.
    /// </summary>
    public class TupleList<T1, T2, T3, T4, T5> : List<Tuple<T1, T2, T3, T4, T5>>
    {
        public void Add(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5)
        {
            this.Add(new Tuple<T1, T2, T3, T4, T5>(item1, item2, item3, item4, item5));
        }
        public List<T1> Item1s { get { return this.Select(tl => tl.Item1).ToList(); } }
        public List<T2> Item2s { get { return this.Select(tl => tl.Item2).ToList(); } }
        public List<T3> Item3s { get { return this.Select(tl => tl.Item3).ToList(); } }
        public List<T4> Item4s { get { return this.Select(tl => tl.Item4).ToList(); } }
        public List<T5> Item5s { get { return this.Select(tl => tl.Item5).ToList(); } }
        public TupleList() : base()
        {

        }
    }

    /// <summary>
    /// Six-value version following the same Add and column-copy pattern.
    /// </summary>
    public class TupleList<T1, T2, T3, T4, T5, T6> : List<Tuple<T1, T2, T3, T4, T5, T6>>
    {
        public void Add(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6)
        {
            this.Add(new Tuple<T1, T2, T3, T4, T5, T6>(item1, item2, item3, item4, item5, item6));
        }
        public List<T1> Item1s { get { return this.Select(tl => tl.Item1).ToList(); } }
        public List<T2> Item2s { get { return this.Select(tl => tl.Item2).ToList(); } }
        public List<T3> Item3s { get { return this.Select(tl => tl.Item3).ToList(); } }
        public List<T4> Item4s { get { return this.Select(tl => tl.Item4).ToList(); } }
        public List<T5> Item5s { get { return this.Select(tl => tl.Item5).ToList(); } }
        public List<T6> Item6s { get { return this.Select(tl => tl.Item6).ToList(); } }
        public TupleList() : base()
        {

        }
    }

    /// <summary>
    /// Seven values is the largest Tuple that holds its items directly without a nested rest
    /// element, and these classes stop there.
    /// </summary>
    public class TupleList<T1, T2, T3, T4, T5, T6, T7> : List<Tuple<T1, T2, T3, T4, T5, T6, T7>>
    {
        public void Add(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6, T7 item7)
        {
            this.Add(new Tuple<T1, T2, T3, T4, T5, T6, T7>(item1, item2, item3, item4, item5, item6, item7));
        }
        public List<T1> Item1s { get { return this.Select(tl => tl.Item1).ToList(); } }
        public List<T2> Item2s { get { return this.Select(tl => tl.Item2).ToList(); } }
        public List<T3> Item3s { get { return this.Select(tl => tl.Item3).ToList(); } }
        public List<T4> Item4s { get { return this.Select(tl => tl.Item4).ToList(); } }
        public List<T5> Item5s { get { return this.Select(tl => tl.Item5).ToList(); } }
        public List<T6> Item6s { get { return this.Select(tl => tl.Item6).ToList(); } }
        public List<T7> Item7s { get { return this.Select(tl => tl.Item7).ToList(); } }
        public TupleList() : base()
        {

        }
    }
}
