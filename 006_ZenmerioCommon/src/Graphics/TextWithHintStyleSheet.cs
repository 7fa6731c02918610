/*
 * The text-with-hint style adds nothing and behaves exactly as ListItemStyleSheet.
 */
namespace Zenmerio.Common.Graphics
{
    class TextWithHintStyleSheet : ListItemStyleSheet
	{
	}
}
