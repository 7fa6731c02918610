parser grammar StringReaderParser;

options { tokenVocab=StringReaderLexer; }

antlrTreeToken
	: EOF # EmptyAntlrGroup
	| tokenGroup EOF # NonemptyAntlrGroup
	;

tokenGroup
	: mathTokenList # MathTokenGroup
	;

mathTokenList
	: mathToken (mathToken)+ # CompoundMathTokens
	| mathToken # SingleMathToken
	;

quotedString
	: OPENQUOTE QUOTECONTENT CLOSEQUOTE # Quote
	| OPENQUOTE CLOSEQUOTE # EmptyQuote
	;

quotedStringGroup
	: OPENQUOTEGROUP QUOTEGROUPCONTENT CLOSEQUOTEGROUP # QuoteGroup
	| OPENQUOTEGROUP CLOSEQUOTEGROUP # EmptyQuoteGroup
	;

anyLessThanOrEqual
	: LESSTHANOREQUAL | LESSTHANOREQUALALT
	;

anyGreaterThanOrEqual
	: GREATERTHANOREQUAL | GREATERTHANOREQUALALT
	;

listInBraces
	: LEFTBRACE RIGHTBRACE # EmptyList
	| LEFTBRACE mathTokenList RIGHTBRACE # NonemptyList
	;

mathToken
	: DIGIT # Digit
	| NULL # Null
	| LESSTHAN # LessThan
	| GREATERTHAN # GreaterThan
	| anyLessThanOrEqual # LessThanOrEqual
	| anyGreaterThanOrEqual # GreaterThanOrEqual
	| EQUALS # Equals
	| COMMA # Comma
	| FUNC # Func
	| MYCONSTANT # MyConstant
	| LEFTPAREN # LeftParen
	| RIGHTPAREN # RightParen
	| LITTLEE # LittleE
	| BIGE # BigE
	| PI # Pi
	| DECIMAL # Decimal
	| VARIABLE # Variable
	| MINUS # Minus
	| PLUS # Plus
	| TIMES # Times
	| DIVIDE # Divide
	| POW # Pow
	| TRUE # True
	| FALSE # False
	| INFINITY # Infinity
	| NAN # NaN
	| COMPLEXNAN # ComplexNaN
	| IMAGINARYI # ImaginaryI
	| COMPLEXNUMBER # ComplexNumber
	| SIGFIGMARKER # SigFigMarker
	| attributedTokenGroup # GenericAttributedTokenGroup
	| listInBraces # List
	| quotedString # QuoteToken
	| quotedStringGroup # QuoteGroupToken
	;

attributedTokenGroup
	: LEFTBRACE tokenGroup AT DICTIONARY RIGHTBRACEATTRIBUTES # AttributedGroup
	| LEFTBRACE AT DICTIONARY RIGHTBRACEATTRIBUTES # AttributedEmptyGroup
	| LEFTBRACE tokenGroup AT RIGHTBRACEATTRIBUTES # AttributedGroupEmptyAttributes
	| LEFTBRACE AT RIGHTBRACEATTRIBUTES # AttributedEmptyGroupEmptyAttributes
	;
