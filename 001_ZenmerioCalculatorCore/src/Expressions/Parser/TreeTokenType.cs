/*
 * Token kinds for expression trees. EOF is -1 and the rest run from 1 to 25 with no member at 0,
 * so a default-initialized field of this type matches no member.
 */
namespace Zenmerio.Calculator.Core.Expressions.Parser
{
	public enum TreeTokenType
	{
		EOF = -1,
		LEFTBRACE = 1,
		RIGHTBRACE = 2,
		COMMA = 3,
		EQUALS = 4,
		LESSTHAN = 5,
		GREATERTHAN = 6,
		LESSTHANOREQUAL = 7,
		GREATERTHANOREQUAL = 8,
		STRING = 9,
		ADD = 10,
		SUBTRACT = 11,
		MULTIPLY = 12,
		DIVIDE = 13,
		POW = 14,
		VARIABLE = 15,
		NULL = 16,
		SYMBOL = 17,
		NUMBER = 18,
		LEFTPAREN = 19,
		RIGHTPAREN = 20,
		FUNC = 21,
		BOOLEAN = 22,
		MYCONSTANT = 23,
		E = 24,
		NONE = 25
	}
}
