/*
 * Holds an editable calculator expression as an ordered group of child tokens plus an attribute
 * collection for the cursor position, a display-string override and a static flag. Expressions
 * move to and from text through Encoding and Decode. Evaluate chains Decode with GentleEvaluate
 * under a default context. Cloning goes through BecomeClone, which clears the target and refills
 * it with token copies and a deep copy of the attributes, so Clone, CloneWithNewName and
 * CloneWithParens yield independent expressions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime.Misc;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Core.Graphing;
using Zenmerio.Calculator.Core.Json;
using Zenmerio.Common;
using Newtonsoft.Json;
namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    [JsonObject(MemberSerialization.OptIn, IsReference = false,
        ItemReferenceLoopHandling = ReferenceLoopHandling.Serialize,
        ItemTypeNameHandling = TypeNameHandling.Auto)]
    public class TokenExpression : TreeTokenGroup, IProgrammable,
        IClear, ISetOne, IDigitText, IAntlrConvertable
    {
        public string GetAntlrString()
        {
            return GetDisplayString();
        }

        /// <summary>
        /// JSON deserialization also uses this constructor. Setup makes sure an attribute
        /// collection exists before anything reads it.
        /// </summary>
        [JsonConstructor]
        public TokenExpression()
        {
            Setup();
        }

        public string ProgrammingString => Encoding;

        /// <summary>
        /// A static expression counts as one cursor stop. Otherwise the length is the sum over the
        /// children, so three children that each report 1 give 3.
        /// </summary>
        public override int GetCursorLength()
        {
            var ret = 0;
            if (IsStatic)
            {
                ret = 1;
            }
            else
            {
                foreach (var tk in Children)
                {
                    ret += tk.GetCursorLength();
                }
            }

            return ret;
        }

        public static TokenExpression Decode(string encoding)
        {
            return Decode(encoding, null);
        }

        /// <summary>
        /// Recomputed on every read with the typical-expression providers; ProgrammingString
        /// returns this same text.
        /// </summary>
        public string Encoding => TokenExpressionAdditions.Encoding(this, ExpressionValueProviders.TypicalExpression);

        [JsonProperty(PropertyName = "Encoding")]
        public string EncodingForSerialization => "don't call this";

        /// <summary>
        /// A null encoding gives null, and the literal text "null" gives an empty expression.
        /// Parsed items are used as-is only when they form a single TokenExpression whose
        /// attributes meet the typical-expression requirements. In every other case, including a
        /// single expression that fails that check, a new expression holds the parsed items as
        /// children. errorMessages is handed to the parser.
        /// </summary>
        public static TokenExpression Decode(string encoding, List<string> errorMessages)
        {
            TokenExpression ret = null;
            if (encoding != null)
            {
                if (encoding == "null")
                {
                    ret = new TokenExpression();
                }
                else
                {
                    var attributes = encoding.ParsedFileString(errorMessages, true, -1);
                    if (attributes.Count() == 1 && attributes.First() is TokenExpression te)
                    {
                        if (EncodingAttributeHandlings.TypicalExpression.AttributesRequired(te))
                        {
                            ret = te;
                        }
                    }

                    if (ret == null)
                    {
                        ret = new TokenExpression();
                        foreach (var tkn in attributes)
                        {
                            ret.Add(tkn);
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Clear leaves the cursor at 0, which is before the inserted digit; MoveRight is called
        /// afterwards to move it.
        /// </summary>
        public void SetOne()
        {
            Clear();
            Insert(0, CalculatorTokens.CreateDigitToken("1"));
            this.MoveRight(true);
        }

        /// <summary>
        /// A display-string override alone makes the expression static, even when the static flag
        /// is false.
        /// </summary>
        public bool IsStatic
        {
            get
            {
                var ret = Attributes.IsStatic;
                ret |= Attributes.AttributeDisplayString != null;
                return ret;
            }
        }

        private void CreateAttributes()
        {
            if (Attributes == null)
            {
                Attributes= new AttributeCollection();
            }
        }

        private void Setup()
        {
            CreateAttributes();
        }

        private int? GetCursorLogicalIndexQ()
        {
            return Attributes.CursorLogicalIndexQ;
        }

        /// <summary>
        /// A return of -1 means no cursor position is stored. GetCursorLogicalIndex supplies a
        /// fallback instead.
        /// </summary>
        public int GetCursorLogicalIndexOrMinus1()
        {
            var attribute = GetCursorLogicalIndexQ();
            if (attribute == null)
                return -1;
            return attribute.Value;
        }

        /// <summary>
        /// With no stored index, the cursor goes to the first relation token, or else to the end,
        /// and either way it is clamped to Count. For children [x, =, 3] with nothing stored the
        /// result is 1. A stored 7 with three children gives 3.
        /// </summary>
        public int GetCursorLogicalIndex()
        {
            var attribute = GetCursorLogicalIndexQ();
            var dfault = Count;
            var ret = attribute
                      ?? dfault;
            if (attribute == null)
            {
                var children = Children.ToList();
                foreach (var child in children)
                {
                    if (child.TokenType.IsRelation())
                    {
                        ret = children.IndexOf(child);
                        break;
                    }
                }
            }

            ret = Math.Min(ret, dfault);
            return ret;
        }

        /// <summary>
        /// Any negative value clears the stored index, so later reads fall back to the relation or
        /// end position.
        /// </summary>
        public void SetCursorLogicalIndex(int value)
        {
            var attributes = Attributes;
            if (value < 0)
            {
                attributes.CursorLogicalIndexQ = null;
            }
            else
            {
                attributes.CursorLogicalIndexQ = value;
            }
        }

        public static IWrapper Evaluate(string s, IGetWindowModel context)
        {
            EvaluationContext param = EvaluationContexts.NullZeroFunction(context, null, true);
            return Evaluate(s, param);
        }

        /// <summary>
        /// A default context is used when none is given. A null string returns null, because Decode
        /// yields null for it.
        /// </summary>
        public static IWrapper Evaluate(string s, EvaluationContext context = null)
        {
            context = context ?? EvaluationContexts.NullZeroFunction(null, null, true);
            var expr = Decode(s);
            IWrapper ret = null;
            if (expr != null)
            {
                ret = expr.GentleEvaluate(context);
            }

            return ret;
        }

        public TokenExpression(AttributeCollection attributes,  ITreeToken token) : base(token)
        {
            Attributes = attributes;
        }

        public TokenExpression(AttributeCollection attributes)
        {
            Attributes = attributes;
        }

        public TokenExpression(string displayString, double value) : this(displayString,
            (ITreeToken)Wrappers.Double(value))
        {
        }

        public TokenExpression(string displayString) : this()
        {
            AttributeDisplayString = displayString;
        }

        public TokenExpression(ITreeToken token) : this()
        {
            Add(token);
        }

        public TokenExpression(string displayString, ITreeToken token) : this(displayString)
        {
            Add(token);
        }

        public TokenExpression(List<ITreeToken> tokens) : base(tokens)
        {
        }

        public TokenExpression(string displayString, List<ITreeToken> tokens) : this(tokens)
        {
            AttributeDisplayString = displayString;
        }

        public TokenExpression CloneWithNewName(string newName)
        {
            TokenExpression ret = CloneTokenExpression();
            ret.AttributeDisplayString = newName;
            return ret;
        }

        /// <summary>
        /// Only the display name changes: a display of "x+1" becomes "(x+1)", and the tokens are
        /// copied unchanged.
        /// </summary>
        public TokenExpression CloneWithParens(IGetWindowModel window)
        {
            string old = GetDisplayString(window);
            string newX = "(" + old + ")";
            return CloneWithNewName(newX);
        }

        public override TreeTokenType TokenType => TreeTokenType.NONE;

        public override void Accept(ITreeTokenVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Replaces this expression's tokens, and optionally its attributes, with those of
        /// otherExpression; calling it on itself changes nothing. With cloneTokens false, the same
        /// token instances end up in both expressions.
        /// </summary>
        public void BecomeClone(TokenExpression otherExpression, bool cloneTokens=true,
            bool includingAttributes = true)
        {
            var serialization = ExpressionValueProviders.PreserveStrings;
            TokenExpressionAdditions.Encoding(otherExpression, serialization);

            if (this != otherExpression)
            {
                Clear();
                if (cloneTokens)
                {
                    PrependAll(otherExpression.Select(t => t.Clone()));
                }
                else
                {
                    PrependAll(otherExpression);
                }

                if (includingAttributes)
                {
                    Attributes.DeepCopyAttributesFrom(otherExpression.Attributes);
                }
            }
        }

        /// <summary>
        /// The decoded expression is local to this call, so its tokens are taken over without
        /// cloning.
        /// </summary>
        public void BecomeClone(string encodedExpression)
        {
            var cloneMe = Decode(encodedExpression);
            BecomeClone(cloneMe, false);
        }

        public TokenExpression CloneTokenExpression()
        {
            TokenExpression clone = new TokenExpression();
            clone.BecomeClone(this);
            return clone;
        }

        public override ITreeToken Clone()
        {
            return CloneTokenExpression();
        }

        /// <summary>
        /// Copies of the tokens are wrapped in open and close paren tokens, and the name becomes
        /// the display string. Tokens x+1 with name f therefore give tokens (x+1) displayed as f.
        /// </summary>
        public TokenExpression ToNamedGroup(string name)
        {
            var make = new TokenExpression(name);
            make.PrependAll(this.Select(t => t.Clone()));
            make.AddFirst(CalculatorTokens.CreateOpenParenToken());
            make.AddLast(CalculatorTokens.CreateCloseParenToken());
            return make;
        }

        /// <summary>
        /// Attributes are wiped before the cursor is set, so the expression ends with an explicit
        /// cursor of 0 rather than none.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            ((AttributeDictionaryOwner)Attributes).Clear();
            SetCursorLogicalIndex(0);
        }

        /// <summary>
        /// Concatenates the DigitText of every child. It returns null as soon as one child has
        /// none, and "" for an empty expression.
        /// </summary>
        public string GetDigitTextAfterLexing()
        {
            string ret = "";
            foreach (ITreeToken tkn in this)
            {
                if (tkn is IDigitText cdt && cdt.DigitText != null)
                {
                    ret += cdt.DigitText;
                }
                else
                {
                    return null;
                }
            }

            return ret;
        }

        /// <summary>
        /// The TryLex string handling runs first, and the digit text is read from its result.
        /// </summary>
        public string DigitText => ExpressionStringHandlings.TryLex.HandleStrings(this)
            .GetDigitTextAfterLexing();

        /// <summary>
        /// Debug text that prefixes "TE ", or labels an expression with blank display text as empty
        /// or non-empty.
        /// </summary>
        public override string ToString()
        {
            var ret = base.ToString();
            if (string.IsNullOrWhiteSpace(ret))
            {
                if (Children.IsNullOrEmpty())
                {
                    ret = "[empty TE]";
                }
                else
                {
                    ret = "[TE with empty display string]";
                }
            }
            else
            {
                ret = "TE " + ret;
            }

            return ret;
        }

        /// <summary>
        /// Zero and One each add a single digit token. Empty and any other value leave the
        /// expression with no tokens.
        /// </summary>
        public TokenExpression(ConstantExpression value) : this()
        {
            switch (value)
            {
                default:
                    return;
                case ConstantExpression.Zero:
                    Add(CalculatorTokens.CreateDigitToken("0"));
                    break;
                case ConstantExpression.One:
                    Add(CalculatorTokens.CreateDigitToken("1"));
                    break;
                case ConstantExpression.Empty:
                    break;
            }
        }
    }

}
