using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Expressions.TreeVisitors
{
    /// <summary>
    /// Returns the concatenated Encodings, according to the settings.
    /// </summary>
    internal class EncodingVisitor : DefaultTreeTokenVisitor
    {
        /// <summary>
        /// The last token given to InsertSpace; used to decide whether a space separates it from
        /// the next one.
        /// </summary>
        private ITreeToken _PreviousToken = null;

        // We could get fancy about pushing and popping this stuff... 
        // that seems sensible but since current task is literally equals for
        // attribute preservation I am leaving this as is.
        private string AccumulatedString { get; set; }
        private EncodingVisitorState _State { get; set; }
        private EncodingVisitorState State
        {
            get => _State;
            set => _State = value;
        }

        /// <summary>
        /// Multi-character strings are written immediately as verbatim literals, flushing any
        /// pending short string first so the output order is kept.
        /// </summary>
        private void HandleLongStringToken(StringWrapper visitedToken)
        {
            ExitStringState();
            InsertSpace(visitedToken);
            var escapedPayload = visitedToken.QuoteEscapedPayload();
            // use the verbatim string syntax
            var wanted = "@\"" + escapedPayload + "\"";
            AppendToResult(wanted);
            State = EncodingVisitorState.Continuing;

        }

        /// <summary>
        /// Deals with fact that we need to accumulate things like
        /// "a" "b" "c" which need to be "abc"
        /// </summary>
        private void HandleLength1StringToken(StringWrapper visitedToken)
        {

            // same algorithm as with digits:
            // 1. determine whether we need to start/end the previous state, including appending to
            // 2. figure out what our 'change to' state is (if any)

            var oldState = State;
            // A one-character string continues the current literal when one is open. For example
            // "a" "b" "c" becomes "abc".
            var fragment = visitedToken.QuoteEscapedPayload();
            if (oldState == EncodingVisitorState.String)
            {
                // Just append to the accumulated string:
                AccumulatedString += fragment;
                return;
            }

            // value to be displayed immediately
            //
            InsertSpace(visitedToken);

            // okay queue up for later.
            State = EncodingVisitorState.String;
            // The literal is not written yet; ExitStringState or GetResult writes it.
            AccumulatedString = fragment;
        }
        public EncodingAttributeHandling EncodeAttributes { get; set; }
        public EncodingVisitor(EncodingAttributeHandling handling)
        {
            EncodeAttributes = handling;
            _Result = "";
            State = EncodingVisitorState.Start;
        }

        /// <summary>
        /// Child visitors share the attribute handling but start with empty output and state.
        /// </summary>
        public EncodingVisitor(EncodingVisitor parentVisitor) : this(parentVisitor.EncodeAttributes) { }

        private string _Result { get; set; } = "";
        /// <summary>
        /// Empty or null text is ignored. A space is inserted when the previous text ends in a
        /// letter or underscore and the new text starts with a letter, so two names do not merge
        /// into one identifier.
        /// </summary>
        private void AppendToResult(string s)
        {
            if (s != null && s.Length > 0)
            {
                if (_Result.Length > 0)
                {
                    var lastLastChar = _Result[_Result.Length - 1];
                    bool canComposeAsSingleTerm = lastLastChar.IsLexerLetter() || lastLastChar == '_';
                    if (canComposeAsSingleTerm) // IsLexerLetter is already including underscore, but keep as a comment for posterity
                    {
                        var firstChar = s[0];
                        if (firstChar.IsLexerAlphaLetter())
                        {
                            _Result += " "; // otherwise 'x x' would combine into xx
                        }
                    }
                }
                _Result += s;
            }

        }

        /// <summary>
        /// StartKnownExpression marks an expression the caller already knows to be one, which lets
        /// it skip the attribute braces.
        /// </summary>
        private enum EncodingVisitorState
        {
            StartKnownExpression,
            Start,
            String,
            Digit,
            Continuing,
        }
        /// <summary>
        /// Writes the pending literal once and clears it. It is safe to call repeatedly because the
        /// second call finds nothing to write.
        /// </summary>
        private void ExitStringState()
        {
            if (State == EncodingVisitorState.String)
            {
                var toAppend = AccumulatedString;
                if (toAppend != null)
                {
                    var wanted = "\"" + toAppend + "\"";
                    AppendToResult(wanted);
                    AccumulatedString = null;
                }
            }
        }

        /// <summary>
        /// A space is added when either side asks for one; the previous token is updated even when
        /// no space is written.
        /// </summary>
        private void InsertSpace(ITreeToken nextToken)
        {
            var lastToken = _PreviousToken;
            if (lastToken != null && nextToken != null)
            {
                var wantsSpaceAfter = lastToken.EncodingWantsSpaceAfter();
                var wantsSpaceBefore = nextToken.EncodingWantsSpaceBefore();
                var wantsSpace = (wantsSpaceAfter + wantsSpaceBefore) > 0;
                if (wantsSpace)
                {
                    AppendToResult(" ");
                }
            }
            _PreviousToken = nextToken;
        }
        private void EnterContinuingState()
        {
            ExitStringState();
            State = EncodingVisitorState.Continuing;
        }
        private void EnterDigitState()
        {
            ExitStringState();
            State = EncodingVisitorState.Digit;
        }
        /// <summary>
        /// Flushes any pending string literal first; without that step, a trailing single-character
        /// string would be lost.
        /// </summary>
        public string GetResult()
        {
            ExitStringState();
            var ret = _Result;
            return ret;
        }

        /// <summary>
        /// Prepares an encoding based on the previous state 
        /// and starts or continues an accumulation as needed.
        /// </summary>
        public void HandleLocalEncoding(string localEncoding)
        {
            // Any non-empty encoding closes an open string literal before being appended.
            if (!string.IsNullOrEmpty(localEncoding))
            {
                EnterContinuingState();
                AppendToResult(localEncoding);
            }
        }

        /// <summary>
        /// may still override this as handing digits can be subtle, need to use the state machine,
        /// e.g., HandleLocalEncoding is insufficient
        /// </summary>
        public void HandleDigitEncoding(string localEncoding)
        {
            if (!string.IsNullOrEmpty(localEncoding))
            {
                EnterDigitState();
                AppendToResult(localEncoding);
            }
        }

        /// <summary>
        /// Leaf encodings are produced with the visitor's attribute handling, unlike digits.
        /// </summary>
        public void VisitLeaf(ITreeTokenLeaf visitedToken)
        {

            InsertSpace(visitedToken);
            var handle = EncodeAttributes;
            string localEncoding = visitedToken.GetLocalEncoding(handle);
            HandleLocalEncoding(localEncoding);
        }

        public override void Visit(VariableToken visitedToken)
        {
            VisitLeaf(visitedToken);
        }

        public override void Visit(DigitToken visitedToken)
        {
            // We can't handle the spaces yet, but we can manipulate the state
            // Which requires knowing our previous value first
            InsertSpace(visitedToken);
            // Digits are always encoded without attributes, whatever EncodeAttributes says.
            var handle = EncodingAttributeHandlings.None; // no matter what were in a latent math situation
            var localEncoding = visitedToken.GetLocalEncoding(handle);
            HandleDigitEncoding(localEncoding);
        }

        public override void Visit(TreeTextToken visitedToken)
        {
            VisitLeaf(visitedToken);
        }

        public override void Visit(FunctionToken visitedToken)
        {
            VisitLeaf(visitedToken);
        }

        public override void Visit(SigFigDoubleWrapper visitedToken)
        {
            VisitLeaf(visitedToken);
        }

    

        /// <summary>
        /// Writes items as {a, b}. Each item starts from the Start state and with no previous
        /// token, so spacing and string merging never carry across a comma.
        /// </summary>
        public void VisitKnownListIgnoringAttributes(ListWrapper visitedToken)
        {
            AppendToResult("{");
            _State = EncodingVisitorState.Start;
            var first = true;
            foreach (var child in visitedToken)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    // all of this is highly suspicious logic and may be wrong...
                    ExitStringState();
                    AppendToResult(", ");
                    _PreviousToken = null;
                    // Anything after the comma should start fresh.
                }

                _State = EncodingVisitorState.Start;
                child.Accept(this);
            }
            ExitStringState();
            AppendToResult("}");
        }

        #region Visitor Methods for Different Token Types

        public override void Visit(ListWrapper visitedToken)
        {
            // The list is encoded by a separate visitor so that its state and pending strings do
            // not mix with this one; only the finished text is appended.
            var subVisitor = new EncodingVisitor(this);
            subVisitor.VisitKnownListIgnoringAttributes(visitedToken);
            var toEncode = subVisitor.GetResult();
            var handling = EncodeAttributes;

            string ret = visitedToken.GetEncodingIncludingAttributes(toEncode, handling);
            AppendToResult(ret);
        }

        public override void Visit(StringWrapper visitedToken)
        {
            if (visitedToken.GetPayload().Length == 1)
            {
                HandleLength1StringToken(visitedToken);
            }
            else
            {
                HandleLongStringToken(visitedToken);
            }
        }

        public override void VisitWrapper(Wrapper visitedToken)
        {
            VisitLeaf(visitedToken);
        }


        public override void Visit(TokenExpression visitedToken)
        {
            var handling = EncodeAttributes;
            var count = visitedToken.Count;
            var firstTokenIsExpression =
               State == EncodingVisitorState.StartKnownExpression;
            var hasAttributes = handling.AttributesRequired(visitedToken);

            // OH... This obviates us allowing known expressions to be in the optimal encoding
            if (firstTokenIsExpression)
            {
                State = EncodingVisitorState.Start;
            }
            else
            {
                hasAttributes = true;
            }

            if (hasAttributes)
            {
                EnterContinuingState();
                AppendToResult("{");
                State = EncodingVisitorState.Start;
            }

            CommonDebug.Indent();
            VisitChildren(visitedToken);
            CommonDebug.Outdent();

            // Attributes are appended after the children but before the closing brace.
            if (hasAttributes)
            {
                ExitStringState();
                var encoding = visitedToken.Attributes.Encoding(handling);
                AppendToResult("@" + encoding);
            }

            // Flushed here so that a pending string literal ends inside this expression's braces.
            ExitStringState();

            if (hasAttributes)
            {
                AppendToResult("}");
            }

            // After an expression, later tokens never join a string literal opened before it.
            State = EncodingVisitorState.Continuing;

        }

        public virtual void Visit(TokenExpression expression, bool externallyKnownToBeExpression)
        {
            // Entry point that sets the starting state; the plain Visit overload reads this state.
            _State = externallyKnownToBeExpression ? EncodingVisitorState.StartKnownExpression : EncodingVisitorState.Start;
            Visit(expression);
        }
        #endregion
    }
}
