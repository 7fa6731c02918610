/*
 * Lexer for the token strings the project writes (EncodingVisitor, the leaves' GetLocalEncoding,
 * the menus' programmable inserts), e.g. {Robin@font=big,color=pink2,age=34}, @"text", Complex(1, 2).
 * Token types follow StringReaderParser's vocabulary; the tokens block fixes their numbers.
 * Build: java -jar antlr4-csharp-4.6.6-complete.jar -Dlanguage=CSharp_v4_5 -package Antlr StringReaderLexer.g4
 */
lexer grammar StringReaderLexer;

tokens {
	AT, OPENQUOTE, OPENQUOTEGROUP, NULL, EQUALS, COMMA, FUNC, MYCONSTANT, LEFTPAREN, RIGHTPAREN, LEFTBRACE,
	LESSTHAN, GREATERTHAN, LESSTHANOREQUAL, GREATERTHANOREQUAL, LITTLEE, PI, MINUS, PLUS, TIMES, DIVIDE,
	POW, DECIMAL, VARIABLE, TRUE, FALSE, INFINITY, NAN, COMPLEXNAN, DIGIT, IMAGINARYI, SIGFIGMARKER,
	COMPLEXNUMBER, BIGE, WS, RIGHTBRACE, DICTIONARY, RIGHTBRACEATTRIBUTES, QUOTECONTENT, CLOSEQUOTE,
	QUOTEGROUPCONTENT, CLOSEQUOTEGROUP, DERIVATIVE, LESSTHANOREQUALALT, GREATERTHANOREQUALALT
}

// "@" before a closing brace starts the attributes, read up to the "}".
AT : '@' -> pushMode(ATTRIBUTES) ;
// A verbatim string: @"..." with "" standing for one quote.
OPENQUOTEGROUP : '@"' -> pushMode(QUOTEGROUP) ;
OPENQUOTE : '"' -> pushMode(QUOTE) ;

// Complex(re, im), as ComplexWrapper encodes a complex number.
COMPLEXNUMBER : 'Complex(' SPACE* REALNUMBER SPACE* ',' SPACE* REALNUMBER SPACE* ')' ;

NULL : 'null' ;
TRUE : 'true' | 'True' ;
FALSE : 'false' | 'False' ;
INFINITY : 'Infinity' | '\u221E' ;
NAN : 'NaN' ;
COMPLEXNAN : 'ComplexNaN' ;
LITTLEE : 'e' ;
BIGE : 'E' ;
IMAGINARYI : 'i' ;
PI : '\u03C0' ;
// A matrix token: "Matrix" and the matrix's name.
MYCONSTANT : 'Matrix' [A-Z] ;
// A function head ends with its open paren: sin(, y1(, y'2(, d/dx(.
FUNC : ( 'd/d' LETTER+ | LETTER ( LETTER | [0-9] | '\'' )* ) '(' ;
VARIABLE : LETTER+ ;

EQUALS : '=' ;
COMMA : ',' ;
LEFTPAREN : '(' ;
RIGHTPAREN : ')' ;
LEFTBRACE : '{' ;
RIGHTBRACE : '}' ;
LESSTHANOREQUAL : '<=' ;
GREATERTHANOREQUAL : '>=' ;
LESSTHANOREQUALALT : '\u2264' ;
GREATERTHANOREQUALALT : '\u2265' ;
LESSTHAN : '<' ;
GREATERTHAN : '>' ;
MINUS : '-' | '\u2212' ;
PLUS : '+' ;
TIMES : '*' | '\u00D7' ;
DIVIDE : '/' | '\u00F7' ;
POW : '^' ;
DECIMAL : '.' ;
DIGIT : [0-9]+ ;
SIGFIGMARKER : '_' ;
WS : SPACE+ -> channel(HIDDEN) ;

fragment SPACE : [ \t\r\n] ;
fragment LETTER : [a-zA-Z\u00C0-\u00D6\u00D8-\u00F6\u00F8-\u024F\u0391-\u03A9\u03B1-\u03BF\u03C1-\u03C9] ;
fragment REALNUMBER
	: '-'? ( [0-9]+ ( '.' [0-9]* )? ( 'E' [+\-]? [0-9]+ )? | 'NaN' | 'Infinity' | '\u221E' )
	;

mode ATTRIBUTES;
DICTIONARY : ~[}]+ ;
RIGHTBRACEATTRIBUTES : '}' -> popMode ;

mode QUOTE;
QUOTECONTENT : ( ~["] | '""' )+ ;
CLOSEQUOTE : '"' -> popMode ;

mode QUOTEGROUP;
QUOTEGROUPCONTENT : ( ~["] | '""' )+ ;
CLOSEQUOTEGROUP : '"' -> popMode ;
