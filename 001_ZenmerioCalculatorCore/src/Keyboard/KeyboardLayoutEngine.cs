/*
 * Turns keyboard description text into a KeyboardLayout, and supplies each key's display text,
 * accessibility label and right-click menu. GetKeyboard picks a width from the display mode and
 * asks the group for that keyboard's reader. GetDataLines drops '#' lines from the reader and
 * feeds ReadLayoutData, which builds one KeyboardLayoutKey per distinct key and merges repeated
 * cells into one frame. KeyLookups gives each key its text, preferring hard-coded cases and
 * falling back to a display-text resource that is loaded once and cached. Accessibility labels
 * live in a second lazily built table keyed by display text, so that table also depends on the
 * resource.
 */
namespace Zenmerio.Calculator.Core.Keyboard
{
    using Zenmerio.Calculator.Resources;
    using Zenmerio.Common;
    using Zenmerio.Common.Commands;
    using Zenmerio.Common.Conversions;
    using Zenmerio.Common.Graphics;
    using Zenmerio.Common.Resources;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;

    internal static class KeyboardLayoutEngine
    {
        #region public Keyboard array
        /// <summary>
        /// Maps a display mode to a keyboard width, or to null for any mode not listed. Only
        /// portrait honours the caller's width, and only when the group reports that the width is
        /// settable in portrait; otherwise portrait falls back to Thin.
        /// </summary>
        private static KeyboardWidth? GetKeyboardWidth(KeyboardGroup group,
            DeviceDisplayMode mode, KeyboardWidth portraitKeyboardType)
        {
            switch(mode)
            {
                case DeviceDisplayMode.Portrait:
                    return 
                        group.IsSettableInPortrait() ?
                        portraitKeyboardType : KeyboardWidth.Thin;
                case DeviceDisplayMode.VeryTall:
                    return KeyboardWidth.Thin;
                case DeviceDisplayMode.Landscape:
                    return KeyboardWidth.Wide;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns null when no width applies to the mode; otherwise it reads and parses the
        /// group's keyboard for that width.
        /// </summary>
        public static KeyboardLayout GetKeyboard(KeyboardGroup group,
            DeviceDisplayMode mode, KeyboardWidth portraitWidth)
        {
            KeyboardWidth? kbWidth = GetKeyboardWidth(group, mode, portraitWidth);
            return kbWidth.HasValue ? SelectKeyboard(group.GetKeyboard(kbWidth.Value)) : null;
        }

        public static KeyboardLayout SelectKeyboard(StreamReader keyboard)
        {
            return ReadLayoutData(GetDataLines(keyboard));
        }

        /// <summary>
        /// This is a lazy iterator: lines are read only as the caller enumerates, so the reader
        /// must stay open until enumeration ends. Lines beginning with '#' are skipped, but blank
        /// lines are passed through.
        /// </summary>
        public static IEnumerable<string> GetDataLines(StreamReader sr)
        {
            string nextLine;
            while ((nextLine = sr.ReadLine()) != null)
            {
                // skip over keyboard comment lines
                if (nextLine.StartsWithInvariant("#")) continue;
                else yield return nextLine;
            }
            yield break;
        }

        public static KeyboardLayout ReadLayoutData(IEnumerable<string> dataReader)
        {
            KeyboardLayout layout = new KeyboardLayout();

            var dataEnumerator = dataReader.GetEnumerator();
            // The inner ReadLayoutData is a do-while loop that reads Current before its first
            // MoveNext, so the enumerator must already sit on the first line.
            dataEnumerator.MoveNext(); // initialize enumerator
            ReadLayoutData(dataEnumerator, layout);

            return layout;
        } 
        #endregion

        /// <summary>
        /// Reads the current line as "x,y" into UpperLeft, and a part that fails to parse becomes
        /// int.MinValue. A line with fewer than two comma-separated parts makes the index access
        /// throw.
        /// </summary>
        private static void ParseCoordinateData(IEnumerator<string> dataLineEnumerator,
            KeyboardLayout layout)
        {
        // format: coordinate data in the form: <int> (comma) <int>

            List<string> upperLeftCoordinates =
                dataLineEnumerator.Current.Split(",".ToCharArray()).ToList();

            layout.UpperLeft = new Point(upperLeftCoordinates[0].TryParse(int.MinValue),
                                upperLeftCoordinates[1].TryParse(int.MinValue));

        }

        /// <summary>
        /// Stores every comma-separated part of the current line as a requirement name, in order
        /// and untrimmed.
        /// </summary>
        private static void ParseRequirementData(IEnumerator<string> dataLineEnumerator,
            KeyboardLayout layout)
        {
        // format: requirement data in the form: <requirement name> (comma) <requirement name> ...
        // if more than one requirement, they must ALL be met (AND functionality, not OR)

            layout.Requirements = dataLineEnumerator.Current.Split(",".ToCharArray()).ToList();
        }

        /// <summary>
        /// Rewrites each "!dotI" in a layout line to "dotI" when complex numbers are supported and
        /// to "dot" otherwise, so one layout file serves both cases.
        /// </summary>
        private static string ReplaceLine(string line)
        {
            var dotReplacement = CalculatorAppEnvironment.SupportsComplexNumbers() ? "dotI" : "dot";
            return line.Replace("!dotI", dotReplacement);
        }


        /// <summary>
        /// Builds the grid row by row: each key line is row y, and each whitespace-separated token
        /// is cell x. Tokens with the same name and image path are merged by uniting their unit
        /// frames, so a key written in adjacent cells becomes one spanning key. For example, "key_0
        /// key_0" on row 2 gives frames (0,2,1,1) and (1,2,1,1), which merge into (0,2,2,1). The
        /// dimensions are the widest row's token count by the number of rows.
        /// </summary>
        private static void ReadLayoutData(IEnumerator<string> dataLineEnumerator,
            KeyboardLayout layout)
        {
        // format: key data in the form: Key imageName+resName (e.g. key_matrix Matrix_Orange)

            int y = 0;
            int maxWidth = 0;
            string configDecl = "%Config:";
            string bgColorDecl = "%BackgroundColor:";
            List<KeyboardLayoutKey> keys = new List<KeyboardLayoutKey>();
            do
            {
                string fullLine = dataLineEnumerator.Current;
                if (fullLine.StartsWithInvariant(configDecl))
                {
                    var confTilde = fullLine.Substring(configDecl.Length).Trim();
                    var conf = KeyboardGeometryConfigStatics.FromPath(confTilde);
                    // A config path that does not resolve leaves any earlier GeometryConfig in
                    // place.
                    if (conf != null)
                    {
                        layout.GeometryConfig = conf;
                    }
                    // In a do-while loop, continue jumps to the MoveNext condition, so directive
                    // lines do not advance y and take no row.
                    continue;
                }
                if (fullLine.StartsWithInvariant(bgColorDecl))
                {
                    var color = ColorConversions.ColorFromString(fullLine.Substring(bgColorDecl.Length));
                    layout.BackgroundColor = color;
                    continue;
                }

                // The rewrite is applied only to key lines, after both kinds of directive have
                // been handled.
                fullLine = ReplaceLine(fullLine);

                // An empty separator array makes Split break on whitespace, and RemoveEmptyEntries
                // stops runs of spaces from creating empty cells. A blank line yields no cells but
                // still counts as a row.
                string[] keyData = fullLine.Split(new char[] { }, StringSplitOptions.RemoveEmptyEntries);
                int xLength = keyData.Length;
                int x = 0;

                for(x = 0; x < xLength; x++)
                {
                    string kstring = keyData[x];
                    Point keyPoint = new Point(x, y);
                    // A null result (a key_noKey cell) leaves the cell empty, but x still
                    // advances, so later tokens keep their columns.
                    var keyLayoutInfo = ParseLayoutKey(kstring, keyPoint);
                    if (keyLayoutInfo != null)
                    {
                        bool hasMatched = false;
                        // This is a linear search over the keys found so far. When cells merge,
                        // the first key's Text and ForegroundImageName are kept and the later
                        // cell's are dropped.
                        foreach (var existingKey in keys)
                        {    
                            if (keyLayoutInfo.EqualsNameImagePath(existingKey))
                            {
                                Rectangle newKeyFrame = Rectangle.Union(keyLayoutInfo.KeyFrame, existingKey.KeyFrame);
                                existingKey.KeyFrame = newKeyFrame;
                                hasMatched = true;
                                break;
                            }
                        }
                        if (!hasMatched) 
                        {
                            keys.Add(keyLayoutInfo);
                        }
                    }
                }
                
                // Here x equals the row's token count, including key_noKey cells.
                if (x > maxWidth) maxWidth = x;
                y++;
            } 
            while (dataLineEnumerator.MoveNext());

            layout.KeyboardDimensions = new Size(maxWidth, y);
            layout.Keys = keys;
        }

        /// <summary>
        /// Splits "name+foreground" at the first '+', and without a '+' the foreground name is
        /// empty. It returns null for key_noKey; otherwise it returns a key with images from the
        /// colour suffix, text from KeyLookups and a 1x1 frame at the cell.
        /// </summary>
        private static KeyboardLayoutKey ParseLayoutKey(string s,
            Point keyPoint)
        {
            int indexOfPlus = s.IndexOf('+');

            string foregroundImageName;
            if (indexOfPlus == -1)
            {
                foregroundImageName = "";
            }
            else
            {
                foregroundImageName = s.Substring(indexOfPlus + 1);
                s = s.Substring(0, indexOfPlus);
            }

            KeyboardLayoutKey key = new KeyboardLayoutKey();
            key.ForegroundImageName = foregroundImageName;

            string keyname = ButtonUtility.GetButtonName(s);
            key.Name = keyname;

            #region keylayoutcheck
            string imagePath = null;
            string buttonText = null;
            string pressedImagePath = null;

            if (key.Name == "key_noKey")
            {
                key = null;
            }
            else
            {
                string suffix = ButtonUtility.GetColorSuffix(s);
                imagePath = ButtonUtility.GetImageName(suffix);
                pressedImagePath = ButtonUtility.GetPressedImageName(suffix);
                // Throws if the name is neither a hard-coded case nor present in the display-text
                // resource, because KeyTextForName uses the dictionary indexer.
                buttonText = KeyLookups.KeyTextForName(keyname);

                key.ImagePath = imagePath;
                key.PressedImagePath = pressedImagePath;
                key.Text = buttonText;
                key.KeyFrame = new Rectangle(keyPoint, new Size(1, 1));
            } 
            #endregion

            return key;
        }
    }


    /// <summary>
    /// One key of a parsed layout: its name, display text, normal and pressed images, optional
    /// foreground image, and its frame measured in grid cells.
    /// </summary>
    public class KeyboardLayoutKey
    {
        public KeyboardLayoutKey() { }

        public string Name { get; set; }

        public string Text { get; set; }

        public string ImagePath { get; set; }

        public string PressedImagePath { get; set; }

        public string ForegroundImageName { get; set; }

        public ICommonMenu GetRightClickMenu(Zenmerio.Common.Contexts.IActionContext context)
        {
        // This method is public interface allowing users of KeyboardLayoutKey to get a key's right
        // click menu (or else indicate there is no such menu)
            return KeyLookups.RightClickMenuForName(Name, context);
        }

        /// <summary>
        /// KeyLookups keys its special labels by display text, not by name, so Text decides which
        /// label applies.
        /// </summary>
        public string GetAccessibilityLabel()
        {
            string name = Name;
            string text = Text;
            return KeyLookups.KeyAccessibilityLabel(name, text);
        }
        
        public Rectangle KeyFrame { get; set; }

        public override string ToString()
        {
            return this.Name ?? "unnamed key";
        }

        /// <summary>
        /// This is the equality used to merge cells into one key; Text, ForegroundImageName and
        /// KeyFrame are ignored.
        /// </summary>
        public bool EqualsNameImagePath(KeyboardLayoutKey otherKey)
        {
            bool rv = false;
            if (Name == otherKey.Name && ImagePath == otherKey.ImagePath)
            {
                rv = true;
            }
            return rv;
        }

    }

    /// <summary>
    /// Static lookups from key names to display text, right-click menus and accessibility labels.
    /// </summary>
    internal static class KeyLookups
    {
        private static Dictionary<string, string> _FauxKeyDisplayTextResource;

        /// <summary>
        /// Gives display text for keys handled in code rather than in the resource; null means the
        /// key is not handled here. For example, "key_more" gives "more", "key_MatrixB" gives "B",
        /// and the arrow keys get empty text.
        /// </summary>
        private static string HackKeyTextForName(string keyName)
        {
            switch (keyName)
            {
                case "key_down":
                case "key_up":
                    return "";
                case "key_more":
                case "key_size":
                case "key_copy":
                    return keyName.Substring(4);
                case "key_MatrixA":
                case "key_MatrixB":
                case "key_MatrixC":
                case "key_MatrixD":
                case "key_MatrixF":
                case "key_MatrixG":
                case "key_MatrixH":
                case "key_MatrixJ":
                    return keyName.Substring(10);
                case "key_calc":
                    return "calc";
                case "key_matrixList":
                    return "list";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns null for keys without a menu. The context is cast to ICurrentExpressionContext
        /// once, and if it does not implement that interface the builders receive null. key_del
        /// instead receives the context cast to IScreenContext.
        /// </summary>
        public static ICommonMenu RightClickMenuForName(
            string keyName,
            Zenmerio.Common.Contexts.IActionContext context)
        {
            ICommonMenu rightClickMenu;
            Zenmerio.Calculator.Core.Contexts.ContextInterfaces.ICurrentExpressionContext ctxt = context as Zenmerio.Calculator.Core.Contexts.ContextInterfaces.ICurrentExpressionContext;
            switch (keyName)
            {
                case "key_clr":
                    rightClickMenu = Menus.CalculatorMenus.Clear(ctxt);
                    break;
                case "key_del":
                    rightClickMenu = Menus.CalculatorMenus.DeleteKey(context as Zenmerio.Common.Contexts.IScreenContext);
                    break;
                case "key_trig":
                    rightClickMenu = Menus.CalculatorMenus.Trig(ctxt);
                    break;
                case "key_func":
                    rightClickMenu = Menus.CalculatorMenus.Functions(ctxt);
                    break;
                case "key_cnst":
                    rightClickMenu = Menus.CalculatorMenus.Constants(ctxt);
                    break;
                case "key_0":
                    rightClickMenu = Menus.CalculatorMenus.Zeroes(ctxt);
                    break;
                case "key_1":
                case "key_2":
                case "key_3":
                case "key_4":
                case "key_5":
                case "key_6":
                case "key_7":
                case "key_8":
                case "key_9":
                    // Passes the last character of the name, so "key_7" gives "7".
                    rightClickMenu = Menus.CalculatorMenus.ModeledForDigit(keyName.ToCharArray().Last().ToString(), ctxt);
                    break;
                case "key_dotI":
                case "key_dot":
                    // Both decimal keys share the menu built for ".".
                    rightClickMenu = Menus.CalculatorMenus.ModeledForDigit(".", ctxt);
                    break;
                case "key_eE":
                    rightClickMenu = Menus.CalculatorMenus.Exponential(ctxt);
                    break;
                case "key_sqrt":
                    rightClickMenu = Menus.CalculatorMenus.Roots(ctxt);
                    break;
                case "key_left":
                    rightClickMenu = Menus.CalculatorMenus.Left(ctxt);
                    break;
                case "key_right":
                    rightClickMenu = Menus.CalculatorMenus.Right(ctxt);
                    break;
                case "key_pi":
                    rightClickMenu = Menus.CalculatorMenus.Pi(ctxt);
                    break;
                case "key_matrix":
                    rightClickMenu = Menus.CalculatorMenus.Matrix(ctxt);
                    break;
                case "key_matrixList":
                    rightClickMenu = Menus.CalculatorMenus.MatrixList(ctxt);
                    break;
                case "key_add":
                    rightClickMenu = Menus.CalculatorMenus.Summation(ctxt);
                    break;
                default:
                    rightClickMenu = null;
                    break;
            }
            return rightClickMenu;
        }

        /// <summary>
        /// Loaded from the resource on first access and then cached, so later calls reuse the same
        /// dictionary.
        /// </summary>
        private static Dictionary<string, string> FauxKeyDisplayTextResource
        {
            get
            {
                if (_FauxKeyDisplayTextResource == null)
                {
                    var kdtFilename = "KeyDisplaySets.KeyDisplayText.txt";
                    var kdtResource = CalculatorResourceProvider.Provider.StringFromFile(
                        kdtFilename, true, true);
                    _FauxKeyDisplayTextResource = kdtResource.FromSpaceAndLinebreakDelimitedString();
                }
                return _FauxKeyDisplayTextResource;
            }
        }

        /// <summary>
        /// Hard-coded text wins. Otherwise the resource is indexed by the name with
        /// RemovePrefix("key_") applied, and the indexer throws if that entry is absent.
        /// </summary>
        public static string KeyTextForName(string keyName)
        {
            string rvKeyText = HackKeyTextForName(keyName);
            if (rvKeyText == null)
            {
                var keyNameSansPrefix = keyName.RemovePrefix("key_");
                rvKeyText = FauxKeyDisplayTextResource[keyNameSansPrefix];  
            }
            return rvKeyText;
        }


        private static object _LabelsLock = new object();

        private static Dictionary<string, string> ___SpecialCaseAccessibilityLabels { get; set; }

        /// <summary>
        /// Maps the key's display text from the resource to the label, so labels are keyed by what
        /// the button shows. It runs after the backing property has been assigned, so the getter
        /// returns that same dictionary instead of rebuilding it.
        /// </summary>
        private static void ApplySpecialCase(string buttonName, string accessibilityLabel)
        {
            var keyName = buttonName.RemovePrefix("key_");
            var keyText = FauxKeyDisplayTextResource[keyName];
            _SpecialCaseAccessibilityLabels[keyText] = accessibilityLabel;
        }

        /// <summary>
        /// Built once, under a lock, with a second null check inside the lock.
        /// </summary>
        private static Dictionary<string, string> _SpecialCaseAccessibilityLabels
        {
            get
            {
                if (___SpecialCaseAccessibilityLabels == null)
                {
                    lock (_LabelsLock)
                    {
                        if (___SpecialCaseAccessibilityLabels == null)
                        {
                            ___SpecialCaseAccessibilityLabels = new Dictionary<string, string>();
                            ApplySpecialCase("key_sqrt", "Square root");
                            ApplySpecialCase("key_power", "Power");
                            ApplySpecialCase("key_addSubtract", "Change sign");
                            ApplySpecialCase("key_clr", "Clear");
                            ApplySpecialCase("key_multiply", "Times");
                            ApplySpecialCase("key_divide", "Divide");
                            ApplySpecialCase("key_cnst", "Constants");
                            ApplySpecialCase("key_func", "Functions");
                            ApplySpecialCase("key_dotI", "Decimal or i");
                            ApplySpecialCase("key_dot", "decimal point");
                            ApplySpecialCase("key_del", "Delete");
                            // This key's display text comes from the hard-coded cases rather
                            // than the resource, so it is looked up through KeyTextForName.
                            _SpecialCaseAccessibilityLabels[KeyTextForName("key_matrixList")] = "Matrix list";
                        };
                    }
                }
                return ___SpecialCaseAccessibilityLabels;
            }
        }

        /// <summary>
        /// A key whose display text has a special label gets that label. A key with blank text,
        /// such as the arrows, gets its name with RemovePrefix("key_") applied. Any other key gets
        /// null.
        /// </summary>
        public static string KeyAccessibilityLabel(string keyName, string keyText)
        {
            var keyToLabel = _SpecialCaseAccessibilityLabels;
            if (keyToLabel.ContainsKey(keyText))
            {
                return keyToLabel[keyText];
            }
            // we want to return a nonempty string if the keyText is empty, else default to nil
            else if (string.IsNullOrWhiteSpace(keyText))
            {
                return keyName.RemovePrefix("key_");
            }
            else
            {
                return null;
            }
        }

    }
}
