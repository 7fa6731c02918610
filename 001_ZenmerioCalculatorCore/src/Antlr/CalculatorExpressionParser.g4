/*
 * The grammar of CalculatorExpressionParser.cs, read back from its rules (state, decision and predicate
 * numbers match the generated code); its _serializedATN is this grammar compiled by the ANTLR 4.6 C# target:
 * java -jar antlr4-csharp-4.6.6-complete.jar -Dlanguage=CSharp_v4_5 -package Antlr CalculatorExpressionParser.g4
 * Token types are the ones TokenSourceImplementation feeds it (Parser_AntlrTokens).
 */
parser grammar CalculatorExpressionParser;

tokens {
	LEFTBRACE, RIGHTBRACE, COMMA, EQUALS, LESSTHAN, GREATERTHAN, LESSTHANOREQUAL, GREATERTHANOREQUAL, STRING,
	ADD, SUBTRACT, MULTIPLY, DIVIDE, POW, VARIABLE, NULL, SYMBOL, NUMBER, LEFTPAREN, RIGHTPAREN, FUNC, BOOLEAN,
	MYCONSTANT, E
}

mainExpr
	: topLevelExpr # MainRelation
	;

topLevelExpr
	: relationExpr # MainTopLevel
	| stringExpr # MainString
	;

listExpr
	: LEFTBRACE RIGHTBRACE # EmptyList
	| LEFTBRACE nonemptyListContent RIGHTBRACE # NonemptyList
	;

nonemptyListContent
	: topLevelExpr # SingletonListContent
	| topLevelExpr commaAndExprList # CompoundListContent
	;

commaAndExpr
	: COMMA topLevelExpr # NonemptyListEntry
	;

commaAndExprList
	: commaAndExpr # CAEOne
	| commaAndExpr (commaAndExpr)+ # CAEMany
	;

relationExpr
	: relationExpr EQUALS addSubtractExpr # Equals
	| relationExpr LESSTHAN addSubtractExpr # LessThan
	| relationExpr GREATERTHAN addSubtractExpr # GreaterThan
	| relationExpr LESSTHANOREQUAL addSubtractExpr # LessThanOrEqual
	| relationExpr GREATERTHANOREQUAL addSubtractExpr # GreaterThanOrEqual
	| addSubtractExpr # T6
	;

stringExpr
	: STRING # SingletonString
	| STRING stringExpr # CompoundString
	;

functionArgument
	: addSubtractExpr # AddSubtractArgument
	| stringExpr # StringArgument
	;

addSubtractExpr
	: addSubtractExpr ADD multDivExpr # Addition
	| addSubtractExpr SUBTRACT multDivExpr # Subtraction
	| multDivExpr # T1
	;

multDivExpr
	: multDivExpr MULTIPLY negationExpr # Multiplication
	| multDivExpr DIVIDE negationExpr # Division
	| multDivExpr powExpr # ImplicitMultiplication
	| negationExpr # T3
	;

negationExpr
	: SUBTRACT negationExpr # Negation
	| powExpr # T2
	;

powExpr
	: powExpr POW negationExpr # PowRaise
	| atom # T4
	;

atom
	: VARIABLE # Variable
	| NULL # Null
	| SYMBOL # Symbol
	| NUMBER # Number
	| eExpr # EExpression
	| LEFTPAREN addSubtractExpr RIGHTPAREN # Parens
	| FUNC functionArgument (COMMA functionArgument)* RIGHTPAREN # FunctionCall
	| BOOLEAN # Boolean
	| MYCONSTANT # MyConstant
	| listExpr # List
	;

eExpr
	: NUMBER E NUMBER
	| NUMBER E ADD NUMBER
	| NUMBER E SUBTRACT NUMBER
	;
