using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Complex = System.Numerics.Complex;
using Antlr4.Runtime;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths.DisplayStrings;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using MathNet.Numerics.LinearAlgebra;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    /// <summary>
    /// List objects can also be used as matrices.
    /// </summary>
    public class ListWrapper : Wrapper<List<IWrapper>>, IList<IWrapper>, IAntlrConvertable
    {
        /// <summary>
        /// Starts with an empty list so Add and Insert work right away; the
        /// IEnumerable&lt;Complex&gt; and Matrix&lt;Complex&gt; constructors chain here before
        /// adding entries.
        /// </summary>
        public ListWrapper() : base(new List<IWrapper>()) { }

        public override string DisplayStringWithoutAttributes
        {
            get
            {
                // Each child is cast to ITreeTokenLeaf, so a child that doesn't implement it
                // throws InvalidCastException; the strings are joined with ", " and
                // ParenTypes.CurlyBraces as the bracket style.
                return Children.ToCommaSeparatedList(wrapper => ((ITreeTokenLeaf)wrapper).DisplayStringWithoutAttributes, ", ", ParenTypes.CurlyBraces);
            }
        }

        public override string GetDisplayStringWithoutAttributes(DecimalDisplayOptions options)
        {
            // Same join as above, but each child formats itself with the given options, so nested
            // lists pass the options down recursively.
            return Children.ToCommaSeparatedList(wrapper => wrapper.GetDisplayStringWithoutAttributes(options), ", ", ParenTypes.CurlyBraces);
        }

        public override string GetAntlrString()
        {
            return this.TokenEncoding(EncodingAttributeHandlings.None);
        }

        #region Constructors
        /// <summary>
        /// entries.ToList() builds a new list, so later changes to the source sequence don't reach
        /// this wrapper; the child wrappers themselves are shared, not cloned.
        /// </summary>
        public ListWrapper(IEnumerable<IWrapper> entries)
            : base(entries.ToList()) { }
        #endregion

        #region Payload conversion

        /// <summary>
        /// Returns this object, not a copy, so a caller that edits the result edits this list.
        /// </summary>
        public override ListWrapper ToListWrapper()
        {
            return this;
        }

        /// <summary>
        /// With nullOnEntryFailure true, the first child whose DoublePayload is NaN makes the whole
        /// result null, so children 1, NaN, 3 give null; with false the same children give 1, NaN,
        /// 3. An empty list gives an empty list, not null.
        /// </summary>
        public override List<double> ToDoubleList(bool nullOnEntryFailure)
        {
            List<double> ret = new List<double>();
            foreach (IWrapper wrapper in this)
            {
                double d = wrapper.DoublePayload;
                if (nullOnEntryFailure && Double.IsNaN(d))
                {
                    ret = null;
                    break;
                }
                else ret.Add(d);
            }
            return ret;
        }

        public override List<Complex> ToComplexList(bool nullOnEntryFailure)
        {
            List<Complex> ret = new List<Complex>();
            foreach (IWrapper wrapper in this)
            {
                Complex z = wrapper.ComplexPayload;
                if (nullOnEntryFailure && z.IsNaN())
                {
                    ret = null;
                    break;
                }
                else ret.Add(z);
            }
            return ret;
        }


        /// <summary>
        /// Treats each child as a row: {{1,2},{3,4}} gives two rows of two, while {{1,2},{3}} or
        /// any child that doesn't convert to a ListWrapper gives null. An empty list gives an empty
        /// matrix with no rows.
        /// </summary>
        public List<List<IWrapper>> ToWrapperMatrix(bool nullOnFailure)
        {
            List<List<IWrapper>> ret = new List<List<IWrapper>>();
            // -1 marks that no row has been seen yet, so the first row's length fixes the column
            // count that every later row must match.
            int colCount = -1;
            foreach (IWrapper wrapper in this)
            {
                ListWrapper row = wrapper.ToListWrapper();
                if (row == null)
                {
                    ret = null;
                    break;
                }
                int rowSize = row.Count;
                if (colCount == -1)
                {
                    colCount = rowSize;
                }
                else if (colCount != rowSize)
                {
                    ret = null;
                    break;
                }
                // ToList copies the row's children into a fresh list, so the returned rows can be
                // changed without touching this wrapper, though the entries are the same objects.
                List<IWrapper> list = row.ToList();
                ret.Add(list);
            }
            return ret;
        }
        #endregion

        #region TreeToken methods

        public string ToPayloadString()
        {
            List<IWrapper> l = GetPayload();
            // Each child is formatted with the NumberDisplaySettingsFactory.LosslessWrapper
            // settings rather than the caller's options.
            NumberDisplaySettings settings = NumberDisplaySettingsFactory.LosslessWrapper;
            return l.Select(w => w.DisplayStringWithSettings(settings))
                .ToCommaSeparatedList(s => s, ", ", ParenTypes.CurlyBraces);
        }

        public override string ToString()
        {
            // GetType is non-virtual and returns the runtime type even through base, so a subclass
            // prints its own type name.
            string representedAs = base.GetType().Name;
            string payload = ToPayloadString();
            return representedAs + " " + payload;
        }
        #endregion

        #region payload conversions

        /// <summary>
        /// The nullOnEntryFailure flag is also passed to ToWrapperMatrix, but that method returns
        /// null on a bad shape even when the flag is false; the result is then null as well.
        /// </summary>
        public override List<List<double>> ToDoubleMatrix(bool nullOnEntryFailure)
        {
            // When the shape check returns null, the ?. below skips NestedApply and the method
            // returns null; otherwise the predicate chosen next is passed to NestedApply as its
            // failure test.
            List<List<IWrapper>> wrapperMatrix = ToWrapperMatrix(nullOnEntryFailure);
            Predicate<double> failurePredicate;
            if(nullOnEntryFailure)
            {
                failurePredicate = x => Double.IsNaN(x);
            }
            else
            {
                failurePredicate = x => false;
            }
            List<List<double>> ret = wrapperMatrix?.NestedApply(w => w.DoublePayload, failurePredicate)
                .ToNestedList();
            return ret;
        }

        public override List<List<Complex>> ToComplexMatrix(bool nullOnEntryFailure)
        {
            List<List<IWrapper>> wrapperMatrix = ToWrapperMatrix(nullOnEntryFailure);
            Predicate<Complex> failurePredicate;
            if (nullOnEntryFailure)
            {
                failurePredicate = x => x.IsNaN();
            }
            else
            {
                failurePredicate = x => false;
            }
            List<List<Complex>> ret = wrapperMatrix?.NestedApply(w => w.ComplexPayload, failurePredicate)
                .ToNestedList();
            return ret;
        }
        #endregion

        /// <summary>
        /// Returns the payload list itself, not a copy, which is why the IList members below work
        /// on the wrapper's own storage.
        /// </summary>
        public List<IWrapper> Children
        {
            get
            {
                return GetPayload();
            }
        }

        #region TreeTokenLeaf methods

        /// <summary>
        /// The incoming precedence is not used: each child is converted with
        /// OperatorPrecedence.None and a null second argument, and the results become one
        /// TokenExpressions.List.
        /// </summary>
        public override TokenExpression ToTokenExpressionImplementation(OperatorPrecedence wrapIfOperatorPrecedenceIsLessThanMe)
        {
            TokenExpression ret = TokenExpressions.List
            (
                Children.Select(w => w.ToTokenExpression(OperatorPrecedence.None, null)).ToList()
            );
            return ret;
        }

        #endregion

        #region ITreeTokenParserNode
        #region ITreeTokenLeaf

        public override TreeTokenType TokenType
        {
            get
            {
                return TreeTokenType.SYMBOL;
            }
        }
        #endregion

        #region TreeToken 

        public override void Accept(IWrapperVisitor visitor)
        {
            visitor.Visit(this);
        }
        #endregion

        public override T
        Accept
        <T>
        (ITypedWrapperVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
        #endregion

        #region TreeToken Visiting
        #region ITreeTokenVisitorApplicable 

        public override void Accept(ITreeTokenVisitor visitor)
        {
            visitor.Visit(this);
        }
        #endregion
        #endregion

        #region LeafPairVisitor
        /// <summary>
        /// Double dispatch: calls the other leaf's Accept overload with this list as the typed
        /// argument, so the visitor receives the pair in (other, this) order; the cast throws if
        /// otherLeaf doesn't implement IPairVisitorAccepter.
        /// </summary>
        public override void AcceptReversed(ILeafPairVisitor visitor, IWrapper otherLeaf)
        {
            ((IPairVisitorAccepter)otherLeaf).Accept(visitor, this);
        }

        /// <summary>
        /// Every overload except the ListWrapper one upcasts the other leaf to Wrapper, so overload
        /// resolution picks the visitor's Visit taking a Wrapper second argument rather than a
        /// type-specific one.
        /// </summary>
        public override void Accept(ILeafPairVisitor visitor, VariableWrapper otherLeaf)
        {
            visitor.Visit(this, (Wrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, BigIntegerWrapper otherLeaf)
        {
            visitor.Visit(this, (Wrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, BoolWrapper otherLeaf)
        {
            visitor.Visit(this, (Wrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, ComplexWrapper otherLeaf)
        {
            visitor.Visit(this, (Wrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, DoubleWrapper otherLeaf)
        {
            visitor.Visit(this, (Wrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, ErrorWrapper otherLeaf)
        {
            visitor.Visit(this, (Wrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, FractionWrapper otherLeaf)
        {
            visitor.Visit(this, (Wrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, FunctionWrapper otherLeaf)
        {
            visitor.Visit(this, (Wrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, ListWrapper otherLeaf)
        {
            // Here the other leaf stays typed as ListWrapper, so a list-with-list Visit overload
            // can be chosen.
            visitor.Visit(this, otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, NullWrapper otherLeaf)
        {
            visitor.Visit(this, (Wrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, SigFigDoubleWrapper otherLeaf)
        {
            visitor.Visit(this, (Wrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, StringWrapper otherLeaf)
        {
            visitor.Visit(this, (Wrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, UnivariateDistributionWrapper otherLeaf)
        {
            visitor.Visit(this, (Wrapper)otherLeaf);
        }

        #endregion

        /// <summary>
        /// Yields the children lazily through the list enumerator; changing the list while
        /// iterating makes List's enumerator throw InvalidOperationException.
        /// </summary>
        public IEnumerable<IWrapper> AsEnumerable()
        {
            foreach (IWrapper child in this)
            {
                yield return child;
            }
        }
        #region ICloneExtended

        /// <summary>
        /// Deep copy: each child is cloned through CloneIWrapper, so nested lists are cloned
        /// recursively and the copy shares no child with the source.
        /// </summary>
        public override List<IWrapper> ClonePayload(List<IWrapper> cloneMe)
        {
            List<IWrapper> ret = new List<IWrapper>();
            foreach (IWrapper child in cloneMe)
            {
                IWrapper clonedChild = child.CloneIWrapper();
                ret.Add(clonedChild);
            }
            return ret;
        }
        #endregion

        #region ICloneable
        public ListWrapper(ListWrapper cloneMe)
            : base(cloneMe)
        {
        }

        public override IWrapper CloneIWrapper()
        {
            return new ListWrapper(this);
        }

        /// <summary>
        /// Delegates to CloneIWrapper so both clone paths produce a new ListWrapper.
        /// </summary>
        public override ITreeToken Clone()
        {
            return CloneIWrapper();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Each complex value becomes its own ComplexWrapper child, in sequence order.
        /// </summary>
        public ListWrapper(IEnumerable<Complex> entries) : this()
        {
            foreach (Complex c in entries)
            {
                this.Add(new ComplexWrapper(c));
            }
        }

        /// <summary>
        /// Each inner sequence becomes a row ListWrapper, so {{1,2},{3,4}} becomes a list of two
        /// lists of two ComplexWrapper entries.
        /// </summary>
        public ListWrapper(IEnumerable<IEnumerable<Complex>> entries) 
            : this(entries.Select(row => new ListWrapper(row))) { }

        /// <summary>
        /// The cast routes the MathNet vector to the IEnumerable&lt;Complex&gt; constructor, giving
        /// a flat list of ComplexWrapper entries.
        /// </summary>
        private ListWrapper(MathNet.Numerics.LinearAlgebra.Vector<Complex> v) : this(v as IEnumerable<Complex>) { }
        /// <summary>
        /// For a vector a, b, c: Plain gives {a,b,c}, Row gives the 1×3 nesting {{a,b,c}}, and
        /// Column gives the 3×1 nesting {{a},{b},{c}} through the Matrix constructor. Any other
        /// VectorType throws BreakingException.
        /// </summary>
        public static ListWrapper FromMathNetVector(MathNet.Numerics.LinearAlgebra.Vector<Complex> v, VectorType type)
        {
            ListWrapper ret;
            switch(type)
            {
                case VectorType.Plain:
                    ret = new ListWrapper(v);
                    break;
                case VectorType.Row:
                    ret = new ListWrapper(v.ToRowMatrix());
                    break;
                case VectorType.Column:
                    ret = new ListWrapper(v.ToColumnMatrix());
                    break;
                default:
                    throw new BreakingException();
            }
            return ret;
        }

        /// <summary>
        /// Each matrix row becomes a row ListWrapper through the private vector constructor, so a
        /// 2×3 matrix gives two rows of three entries and a matrix with no rows gives an empty
        /// list.
        /// </summary>
        public ListWrapper(Matrix<Complex> m) : this()
        {
            int rCount = m.RowCount;
            for (int i = 0; i < rCount; i++)
            {
                ListWrapper row = new ListWrapper(m.Row(i));
                this.Add(row);
            }
        }

        /// <summary>
        /// Each matrix becomes a nested list, so the result is three levels deep; the cast selects
        /// the IWrapper-sequence constructor.
        /// </summary>
        public ListWrapper(IEnumerable<Matrix<Complex>> matrices)
            : this(matrices.Select(m => new ListWrapper(m)) as IEnumerable<IWrapper>) { }
        #endregion

        #region ITreeToken
        /// <summary>
        /// With math true, the vector test runs before the matrix test, so a list passing both
        /// reports Vector; with math false, or when neither test passes, it reports List.
        /// </summary>
        public override WrapperType GetWrapperType(bool math = true)
        {
            if (math)
            {
                if (this.IsComplexVector(null).IsTrue())
                {
                    return WrapperTypes.Vector;
                }
                if (this.IsComplexMatrix(null))
                {
                    return WrapperTypes.Matrix;
                }
            }
            return WrapperTypes.List;
        }
        #endregion

        /// <summary>
        /// Calls are compiled only into DEBUG builds; an index below 0 or above Count hits
        /// CommonDebug.UnexpectedInputBreakpoint instead of throwing.
        /// </summary>
        [Conditional("DEBUG")]
        public void CheckWithinRange(int index, bool equalToCountOK)
        {
            List<IWrapper> children = this.Children;
            if (children == null)
            {
                CommonDebug.UnexpectedInputBreakpoint(); return;
            }
            if (index < 0 || index > children.Count) CommonDebug.UnexpectedInputBreakpoint();
            int i = index;
            int count = children.Count;
        }

        public List<IWrapper> GetWrapperChildren()
        {
            return Children;
        }

        #region ICollection
        /// <summary>
        /// FirstOrDefault gives null on an empty list, as does Last below.
        /// </summary>
        public IWrapper First
        {
            get 
            {
                return Children.FirstOrDefault();
            }
        }

        public IWrapper Last
        {
            get
            {
                return Children.LastOrDefault();
            }
        }

        public bool IsEmpty
        {
            get
            {
                return Count == 0;
            }
        }

        /// <summary>
        /// Inserts at increasing indices so the items keep their given order at the front:
        /// AddFirst(a, b) on {x} gives {a, b, x}.
        /// </summary>
        public virtual void AddFirst(params IWrapper[] items)
        {
            int index = 0;
            foreach (IWrapper item in items)
            {
                Insert(index, item);
                index++;
            }
        }

        /// <summary>
        /// Starts at the current Count, so AddLast(a, b) on {x} gives {x, a, b}.
        /// </summary>
        public virtual void AddLast(params IWrapper[] items)
        {
            int index = Count;
            foreach (IWrapper item in items)
            {
                Insert(index, item);
                index++;
            }
        }

        /// <summary>
        /// Returns false on an empty list instead of letting RemoveAt throw; RemoveLast follows the
        /// same rule.
        /// </summary>
        public virtual bool RemoveFirst()
        {
            bool ret = !IsEmpty;
            if(ret) RemoveAt(0);
            return ret;
        }

        public virtual bool RemoveLast()
        {
            bool ret = !IsEmpty;
            if (ret)
            {
                int c = Count;
                RemoveAt(c - 1);
            }
            return ret;
        }

        /// <summary>
        /// Appends entries in enumeration order; the entries are shared with otherList, not cloned.
        /// </summary>
        public virtual void AddAll(MyList<IWrapper> otherList)
        {
            foreach (IWrapper entry in otherList)
            {
                Add(entry);
            }
        }
        #endregion

        #region IList

        /// <summary>
        /// IndexOf, Contains and Remove use List's default equality on the children, not
        /// MathEquals.
        /// </summary>
        public int IndexOf(IWrapper item)
        {
            return this.Children.IndexOf(item);
        }
        public void Insert(int index, IWrapper item)
        {
            this.Children.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            this.Children.RemoveAt(index);
        }

        /// <summary>
        /// Out-of-range indices throw ArgumentOutOfRangeException from the underlying List.
        /// </summary>
        public IWrapper this[int index]
        {
            get
            {
                return this.Children[index];
            }
            set
            {
                this.Children[index] = value;
            }
        }

        public void Add(IWrapper item)
        {
            this.Children.Add(item);
        }

        public virtual void Clear()
        {
            this.Children.Clear();
        }

        public bool Contains(IWrapper item)
        {
            return this.Children.Contains(item);
        }

        public void CopyTo(IWrapper[] array, int arrayIndex)
        {
            this.Children.CopyTo(array, arrayIndex);
        }

        public virtual bool Remove(IWrapper item)
        {
            return this.Children.Remove(item);
        }

        public int Count
        {
            get
            {
                return this.Children.Count;
            }
        }

        public bool IsReadOnly
        {
            get 
            {
                return false;
            }
        }

        public IEnumerator<IWrapper> GetEnumerator()
        {
            return this.Children.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.Children.GetEnumerator();
        }
        #endregion

        #region IMathEquatable

        /// <summary>
        /// A null comparer falls back to WrapperEqualityComparers.Math; a non-list other gives
        /// false, and lists are compared by the comparer's ListsAreMathEqual.
        /// </summary>
        public override bool MathEquals(IWrapper other, WrapperEqualityComparer comparer)
        {
            bool result = false;

            if (comparer == null)
            {
                comparer = WrapperEqualityComparers.Math;
            }

            if (other.IsListWrapper())
            {
                ListWrapper otherListWrapper = other.ToListWrapper();
                List<IWrapper> info = this.GetPayload();
                List<IWrapper> otherInfo = otherListWrapper.GetPayload();
                result = comparer.ListsAreMathEqual(info, otherInfo);
            }
            return result;
        }

        /// <summary>
        /// Order-sensitive fold: child hashes 1 then 2 give 37, then 37*23+74 = 925, while 2 then 1
        /// give 1739; an empty list hashes to 0, and large values wrap in the default unchecked
        /// context.
        /// </summary>
        public override int GetMathHashCode()
        {
            int ret = 0;
            foreach (IWrapper child in this.GetPayload())
            {
                ret = ret * 23 + 37 * child.GetMathHashCode();
            }
            return ret;
        }
        #endregion
    }

    /// <summary>
    /// Shorthand factories for building ListWrapper values from plain arguments.
    /// </summary>
    static class ListWrappers
    {
        public static ListWrapper UnitVector(int length, int oneIndex)
        {
            return new ListWrapper(Enumerables.ComplexUnitVector(length, oneIndex));
        }

        public static ListWrapper FromDoubles(params double[] values)
        {
            // Each double is wrapped with Wrappers.Double; the cast to IWrapper selects the
            // IWrapper-sequence constructor.
            return new ListWrapper(values.Select(x => Wrappers.Double(x) as IWrapper));
        }

        public static ListWrapper FromComplexes(params Complex[] values)
        {
            // The complex array goes to the IEnumerable<Complex> constructor, giving one
            // ComplexWrapper per value.
            return new ListWrapper(values);
        }

        public static ListWrapper FromArgs(params IWrapper[] args)
        {
            List<IWrapper> listed = args.ToList();
            // The constructor's ToList copies the array, so later changes to args don't show in
            // the list.
            return new ListWrapper(args);
        }

        /// <summary>
        /// Builds a one-element list holding x itself, not a clone.
        /// </summary>
        internal static ListWrapper Singleton(VariableWrapper x)
        {
            return new ListWrapper(new List<IWrapper> { x });
        }
    }
}
