/*
 * Sets a keypad button's visibility and caption for the current matrix edit mode. Default shows
 * every button and restores the key_size caption from KeyLookups. Resize keeps only the four
 * arrows plus key_size, which is relabelled "done". ResizeSystem keeps only left, right and
 * key_size. Any other mode value leaves the button unchanged.
 */
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    internal static class MatrixEditModeAdditions
    {
        public static void UpdateButton(this MatrixEditMode mode, ButtonElement button)
        {
	        var key = button.ButtonName;
	        switch (mode)
	        {
	            // Only key_size gets its text rewritten here, which undoes the "done" caption set
	            // by the resize modes; other captions are left as they are.
	            case MatrixEditMode.Default:
	            {
	                button.SetIsHidden(false);
	                if (key == "key_size")
	                {
	                    var simpleTextScreenCaption = KeyLookups.KeyTextForName(key);
	                    button.Text = simpleTextScreenCaption;
	                }
	                break;
	            }
	            // Every key not listed below is hidden. For example, key_up stays visible in this
	            // mode but is hidden under ResizeSystem, where only the horizontal arrows remain.
	            case MatrixEditMode.Resize:
	            {
	                switch (key)
	                {
		                case "key_left":
		                case "key_up":
		                case "key_down":
		                case "key_right":
			                button.SetIsHidden(false);
			                break;
		                case "key_size":
			                button.SetIsHidden(false);
			                button.Text = "done";
			                break;
		                default:
			                button.SetIsHidden(true);
			                break;
	                }
	                break;
	            }
	            case MatrixEditMode.ResizeSystem:
	            {
	                switch (key)
	                {
		                case "key_left":
		                case "key_right":
			                button.SetIsHidden(false);
			                break;
		                case "key_size":
			                button.SetIsHidden(false);
			                button.Text = "done";
			                break;
		                default:
			                button.SetIsHidden(true);
			                break;
	                }
	                break;
	            }
	        }
        }
    }
}
