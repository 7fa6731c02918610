/*
 * Converts parser terminals into ITreeToken lists while the parser walks them, driven by a small
 * mode machine. In Default mode "{" pushes a new TokenExpression onto Stack, and later tokens go
 * into that group's Children until "}" pops it and re-emits the children between brace tokens. "@"
 * switches to Dictionary mode: terminals then set attributes on the top group until "}" adds the
 * whole group as one unevaluated wrapper. Quote marks switch to quote modes that gather text until
 * a closing quote, then hand it to ManualFileParser. GetBuildingList decides where output goes:
 * the top group's children, or CalculatorTokens when the stack is empty.
 */
using System.Collections.Generic;
using System.Linq;
using Antlr;
using Antlr4.Runtime;
using Antlr4.Runtime.Tree;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    internal class CustomStringReaderParseListener : StringReaderParserBaseListener, IParseTreeListener {
        /// <summary>
        /// -1 is ANTLR's end-of-file token type.
        /// </summary>
        private const int EndOfFileTokenType = -1;
        /// <summary>
        /// Token type that VisitDefault sends to ParseComplexNumber instead of the generic token
        /// parser.
        /// </summary>
        private const int ComplexNumberTokenType = 33;

        public List<ITreeToken> CalculatorTokens { get; set; }

        public List<TokenExpression> Stack { get; set; }

        private ListenerMode Mode { get; set; }

        private string _BuildingQuote { get; set; }

        /// <summary>
        /// The getter turns a null backing value into "", so readers always get a string.
        /// </summary>
        private string BuildingQuote {
            get {
                if (_BuildingQuote == null) {
                    _BuildingQuote = "";
                }
                return _BuildingQuote;
            }
            set {
                _BuildingQuote = value;
            }
        }

        /// <summary>
        /// A quote opened by a plain quote mark goes to HandleMultipleQuote, and one opened by @"
        /// goes to HandleSingleQuote. The buffer is then cleared so the next quote starts empty; in
        /// any other mode only the clearing happens.
        /// </summary>
        private void FlushQuote() {
            ListenerMode mode = Mode;
            string quote = BuildingQuote;
            List<ITreeToken> buildingList = GetBuildingList();
            switch (mode) {
                case ListenerMode.Quote:
                    ManualFileParser.HandleMultipleQuote(quote, buildingList);
                    break;
                case ListenerMode.QuoteGroup:
                    ManualFileParser.HandleSingleQuote(quote, buildingList);
                    break;
            }
            BuildingQuote = "";
        }

        public CustomStringReaderParseListener(List<ITreeToken> calculatorTokens) {
            CalculatorTokens = calculatorTokens;
            Stack = new List<TokenExpression>();
        }

        /// <summary>
        /// Every terminal up to a lone quote mark is appended. For example, terminals a, b and then
        /// a quote mark flush "ab" and return to Default mode.
        /// </summary>
        private void VisitQuote(ITerminalNode node) {
            string text = node.GetText();
            if (text == "\"") {
                FlushQuote();
                Mode = ListenerMode.Default;
                return;
            }
            BuildingQuote += text;
        }

        /// <summary>
        /// Each terminal is routed by the current mode; an unrecognised mode throws
        /// BreakingException.
        /// </summary>
        public override void VisitTerminal(ITerminalNode node) {
            switch (Mode) {
                case ListenerMode.Default:
                    VisitDefault(node);
                    return;
                case ListenerMode.Dictionary:
                    VisitDictionary(node);
                    return;
                case ListenerMode.Quote:
                case ListenerMode.QuoteGroup:
                    VisitQuote(node);
                    return;
                default:
                    throw new BreakingException();
            }
        }

        /// <summary>
        /// Stack.Last() throws InvalidOperationException on an empty stack; the null check only
        /// catches a null entry. With pop true, the group is removed before it is returned.
        /// </summary>
        private TokenExpression GetLastGroup(bool pop) {
            TokenExpression group = Stack.Last();
            if (group == null) {
                throw new BreakingException();
            }
            if (pop) {
                int count = Stack.Count;
                Stack.RemoveAt(count - 1);
            }
            return group;
        }

        /// <summary>
        /// Because the group is popped first, GetBuildingList returns the enclosing list and the
        /// wrapper lands there. Attributes set in Dictionary mode are copied onto the wrapper.
        /// </summary>
        public void PopStackTokensAsGroup() {
            TokenExpression group = GetLastGroup(true);
            IWrapper wrapper = group.ToUnevaluatedWrapper();
            wrapper.CloneAttributes(group);
            GetBuildingList().Add(wrapper);
            Mode = ListenerMode.Default;
        }

        /// <summary>
        /// Popping first makes the output go to the parent list. For "{1 2}" at top level,
        /// CalculatorTokens receives "{", 1, 2, "}", and the group itself is not kept.
        /// </summary>
        public void PopStackTokensIndividually() {
            TokenExpression group = GetLastGroup(true);
            EmitOpenBrace();
            List<ITreeToken> buildingList = GetBuildingList();
            IEnumerable<ITreeToken> children = group.GetChildrenWithoutEOF();
            buildingList.AddRange(children);
            EmitCloseBrace();
        }

        /// <summary>
        /// Any terminal other than "}" is passed to the top group as attribute text; "}" closes the
        /// group as a single wrapper.
        /// </summary>
        public void VisitDictionary(ITerminalNode node) {
            string text = node.GetText();
            if (text == "}") {
                PopStackTokensAsGroup();
                return;
            }
            Stack.Last().SetAttributes(text);
        }

        public void EmitOpenBrace() {
            List<ITreeToken> buildingList = GetBuildingList();
            ManualFileParser.ParseToken("{", buildingList);
        }

        public void EmitCloseBrace() {
            List<ITreeToken> buildingList = GetBuildingList();
            ManualFileParser.ParseToken("}", buildingList);
        }

        public List<ITreeToken> GetBuildingList() {
            TokenExpression last = Stack.LastOrDefault();
            List<ITreeToken> buildingList;
            if (last == null) {
                buildingList = CalculatorTokens;
            }
            else {
                buildingList = last.Children;
            }
            return buildingList;
        }

        /// <summary>
        /// Structural symbols only change the stack or mode and produce no token themselves; other
        /// terminals are parsed into the current building list.
        /// </summary>
        public void VisitDefault(ITerminalNode node) {
            string text = node.GetText();
            object payload = node.Payload;
            switch (text) {
                case "{":
                    // The new group collects every following token until its matching "}".
                    TokenExpression group = new TokenExpression();
                    Stack.Add(group);
                    return;
                case "@":
                    Mode = ListenerMode.Dictionary;
                    return;
                case "}":
                    PopStackTokensIndividually();
                    return;
                case "\"":
                    Mode = ListenerMode.Quote;
                    return;
                case "@\"":
                    Mode = ListenerMode.QuoteGroup;
                    return;
                default:
                    IToken token = payload as IToken;
                    // Terminals whose payload is not an IToken are skipped.
                    if (token == null) {
                        return;
                    }
                    int tokenType = token.Type;
                    List<ITreeToken> buildingList = GetBuildingList();
                    // The end-of-file terminal produces no calculator token.
                    if (tokenType == EndOfFileTokenType) {
                        return;
                    }
                    if (tokenType == ComplexNumberTokenType) {
                        ManualFileParser.ParseComplexNumber(text, buildingList);
                        return;
                    }
                    ManualFileParser.ParseToken(new ManualFileParserToken(text), buildingList);
                    return;
            }
        }

        /// <summary>
        /// Rule entry and exit and error nodes are ignored; only terminals produce output.
        /// </summary>
        public override void EnterEveryRule(ParserRuleContext ctx) {
        }

        public override void ExitEveryRule(ParserRuleContext ctx) {
        }

        public override void VisitErrorNode(IErrorNode node) {
        }

        private enum ListenerMode {
            Default = 0,
            Dictionary = 1,
            Quote = 2,
            QuoteGroup = 3,
        }
    }
}
