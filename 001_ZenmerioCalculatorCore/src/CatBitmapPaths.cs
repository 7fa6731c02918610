/*
 * Maps the five cat names to resource keys and to starting math rectangles. A display name is
 * turned into a root by RemoveWhitespace, and the root gets a fixed prefix, so FromName chains
 * RootFromName and then FromRoot. CatNames yields the names in a fixed order.
 * TransformTheCatSettings uses the first of them as its default cat.
 */
using Zenmerio.Common;
using Zenmerio.Common.Resources;
using System.Collections.Generic;
using System.Numerics;


namespace Zenmerio.Calculator.Core
{

    public static class CatBitmapPaths
    {
        #region Cat names
        public const string Princess = "Princess";
        public const string Oliver = "Oliver";
        public const string SnowWhite = "Snow White";
        public const string Ginger = "Ginger";
        public const string Leo = "Leo";
        #endregion
        

        /// <summary>
        /// The root is the name with whitespace stripped by RemoveWhitespace. For example,
        /// SnowWhite's "Snow White" should give the root used in the example under FromRoot.
        /// </summary>
        public static string RootFromName(string catName)
        {
            return(catName.RemoveWhitespace());
        }

        /// <summary>
        /// Only adds the prefix, so the caller must pass a root rather than a display name. For
        /// example, "SnowWhite" becomes "TransformTheCat.SnowWhite".
        /// </summary>
        public static string FromRoot(string root)
        {
            return("TransformTheCat." + root);
        }

        public static string FromName(string catName)
        {
            return(FromRoot(RootFromName(catName)));
        }


        /// <summary>
        /// Asks the current AppType on every read and keeps nothing, so it always reflects
        /// whichever AppType.Current is set at the time.
        /// </summary>
        public static ResourceProvider ResourceProvider
        {
            get
            {
                return(AppType.Current.GetCalculatorResourceProvider());
            }
        }

        /// <summary>
        /// The order matters, because callers take First() as the default cat, which is Princess.
        /// </summary>
        public static IEnumerable<string> CatNames()
        {
            yield return(Princess);
            yield return(Oliver);
            yield return(SnowWhite);
            yield return(Ginger);
            yield return(Leo);
        }

        /// <summary>
        /// Names are matched by exact, case-sensitive string equality. Any other name falls through
        /// to the same rectangle as Princess.
        /// </summary>
        public static RectangleD GetBaseMathRect(string catName)
        {
            if (catName == Princess)
            {
                return(new RectangleD(-1, -1, 2, 2));
            }
            else if (catName == Oliver)
            {
                return(new RectangleD(0, 0, 1, 1));
            }
            else if (catName == SnowWhite)
            {
                return(new RectangleD(-1, 0, 2, 1));
            }
            else if (catName == Leo)
            {
                return(new RectangleD(-2, -2, 4, 4));
            }
            else if (catName == Ginger)
            {
                return(new RectangleD(-2, -1, 4, 2));
            }
            else
            {
                return(new RectangleD(-1, -1, 2, 2));
            }
        }
    }

}
