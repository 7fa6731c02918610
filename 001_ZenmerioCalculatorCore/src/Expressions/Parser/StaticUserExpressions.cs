/*
 * Holds the user's equations, constants, matrices and game state in static caches, one per graph
 * mode, each loaded from a SQLite key-value table the first time it is read. Each equation list is
 * keyed by function name plus variable names and padded or trimmed to the allowed count. The same
 * list object is resized in place whenever a NumberOfUserEquationsChanged notification arrives, so
 * references already handed out stay current. Saving serializes a list back under the key it was
 * loaded from. Equation colours come from a fixed palette that is indexed cyclically, and each
 * parametric x/y pair shares one colour.
 */
using Antlr4.Runtime;
using Zenmerio.Calculator.Core.Expressions.Equations;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.UserData;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Expressions.User;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    public static class StaticUserExpressions
    {
        #region Storage

        /// <summary>
        /// These fields stay null until their property is first read, and the properties below fill
        /// them.
        /// </summary>
        private static List<UserEquation> _YEquations;
        private static List<UserEquation> _PolarEquations;
        private static List<UserEquation> _ParametricXEquations;
        private static List<UserEquation> _ParametricYEquations;
        private static List<UserEquation> _GuessMyFunctionGameEquations;

        private static List<UserEquation> _Constants;

        private static Dictionary<string, UserExpression> _Matrices;

        private static GuessMyFunctionGameState _GameState;
        private const string GameStateKey = "GameState";
        #endregion

        /// <summary>
        /// Setting the field to null makes the next read of Constants load the list from the table
        /// again.
        /// </summary>
        public static void ClearConstantsTestingPurposesOnly()
        {
            _Constants = null;
        }

        public static Color UserEquationColor(int equationIndex, EquationsTabMode type)
        {
            // Parametric equations are interleaved as x1, y1, x2, y2, so halving the index gives
            // each pair one colour: indexes 4 and 5 both map to colour 2.
            int equationColorIndex = type == EquationsTabMode.Parametric
                ? equationIndex / 2
                : equationIndex;
            var ret = UserEquationColor(equationColorIndex);
            return ret;
        }
        public static Color UserEquationColorForCurrentGraphType(int equationIndex)
        {
            var graphType = Settings.GS.GraphType;
            var ret = UserEquationColor(equationIndex, graphType);
            return ret;
        }
        private static List<UserEquation> _ImplicitEquations { get; set; }

        private static List<UserEquation> _Inequalities { get; set; }

        public static int NEquations(EquationsTabMode graphType)
        {
            // The pro version gets 20 slots for Function and Constants and 9 for every other mode;
            // otherwise every mode gets 4.
            int nEquations = Settings.S.IsProVersion
                ? graphType != EquationsTabMode.Constants && graphType != EquationsTabMode.Function
                    ? 9
                    : 20
                : 4;
            return nEquations;
        }

        private static void GrowUserEquationList(List<UserEquation> equations, string functionName, List<string> variableNames, EquationsTabMode graphType)
        {
            var nRequired = NEquations(graphType);
            // New slots are named by position: a y list holding 2 items that needs 4 gains y3 and
            // y4. Surplus slots are removed from the end.
            while (equations.Count < nRequired)
            {
                var name = functionName + (equations.Count + 1);
                equations.Add(new UserEquation(name, variableNames, graphType));
            }
            while (equations.Count > nRequired)
            {
                equations.RemoveAt(equations.Count - 1);
            }
        }
        public static string GetKeyForSaving(string functionName, List<string> variableNames, EquationsTabMode graphType)
        {
            // The game's y(x) list gets a key separate from the Function y(x) list: y_game_x
            // versus y_x. Constants, having no variables, use just k, and implicit equations use
            // f_x_y.
            var protoKey = graphType == EquationsTabMode.Guess_My_Function_Game
                ? functionName + "_game"
                : functionName;
            var ret = protoKey;
            foreach (var varName in variableNames)
            {
                ret += "_" + varName;
            }
            return ret;
        }
        private static List<UserEquation> LoadOrCreateUserEquationList(string functionName, List<string> variableNames, EquationsTabMode graphType)
        {
            List<UserEquation> retEquations;
            KeyValueTable tbl = SQLiteTables.GetUserEquationsTable();
            string key = GetKeyForSaving(functionName, variableNames, graphType);
            var data = tbl.TryGetSQLitePayloadForKey(key);
            if (data == null)
            {
                retEquations = new List<UserEquation>();
            }
            else
            {
                // Saved entries have their graph mode and variable names replaced by the caller's
                // values, whatever was stored.
                retEquations = JsonConvertAdditions.DeserializeExpressionObject<List<UserEquation>>(data);
                foreach (UserEquation ue in retEquations)
                {
                    ue.GraphType = graphType;
                    ue.VariableNames = variableNames;
                }
            }
            GrowUserEquationList(retEquations, functionName, variableNames, graphType);
                  
            NotificationCenter nc = NotificationCenter.DefaultCenter;
            // The list itself is the observer, and the handler resizes this same instance, so
            // callers holding the cached reference see the new count.
            nc.AddObserver(retEquations, NotificationKey.NumberOfUserEquationsChanged, n => GrowUserEquationList(retEquations, functionName, variableNames, graphType));
            return retEquations;
        }

        private static Dictionary<string, UserExpression> LoadOrCreateMatrixDictionary(string listName, string[] matrixNames)
        {
            KeyValueTable tbl = SQLiteTables.GetUserEquationsTable();
            string key = listName;
            var data = tbl.TryGetSQLitePayloadForKey(key);
            Dictionary<string, UserExpression> matrixDictionary;
            if (data == null)
            {
                matrixDictionary = new Dictionary<string, UserExpression>();
            }
            else
            {
                matrixDictionary = JsonConvertAdditions.DeserializeExpressionObject<Dictionary<string, UserExpression>>(data);
            }
            // Each expected matrix name missing from the saved data gets a 2 by 2 identity matrix.
            foreach (var matrixName in matrixNames)
            {
                if (!matrixDictionary.ContainsKey(matrixName))
                {
                    var identity = TokenExpressionFactory.IdentityMatrix(2);
                    var matrix = new UserExpression(matrixName, identity);
                    matrixDictionary[matrixName] = matrix;
                }
            }
            return matrixDictionary;
        }


        public static UserExpression InvokableUserExpressionNamed(string name)
        {
            // The name is resolved through the invokable packages, not through the lists held in
            // this class.
            var withPackage = UserExpressionInvokablePackages.PackageNamed(name);
            var ret = withPackage.GetInvokable();
            return ret;
        }


        public static IWrapper ValueOfMyConstant(string symbol)
        {
            var expression = InvokableUserExpressionNamed(symbol);
            IWrapper ret;
            // Any exception while building or running the function yields an ErrorWrapper with the
            // undefined-constant message instead of propagating.
            try
            {
                var function = expression.WrapperFunction();
                // Constants are evaluated with a parameter that supplies no variables.
                ret = function.Invoke(VariableFreeEvaluationParameter.GetOrCreate());
            }
            catch
            {
                var message = ErrorMessages.UndefinedConstant(symbol);
                ret = new ErrorWrapper(message);
            }
            return ret;
        }
        private static List<UserEquation> LoadOrCreateUserEquationList(string functionName, string variableName,EquationsTabMode graphType)
        {
            var variableNames = new List<string> { variableName };
            var ret = LoadOrCreateUserEquationList(functionName, variableNames, graphType);
            return ret;
        }
        public static void SaveUserEquationList(List<UserEquation> list, string functionName, List<string> variableNames, EquationsTabMode graphType)
        {
            string key = GetKeyForSaving(functionName, variableNames, graphType);
            // The key comes from GetKeyForSaving, the same derivation the loader uses, so the list
            // is read back from where it was written.
            string equationsJson = JsonConvert.SerializeObject(list);
            KeyValueTable tbl = SQLiteTables.GetUserEquationsTable();
            tbl.UserSetString(equationsJson, key);
            CalculatorSQLiteHelper.Save(tbl);
        }
        public static void SaveMatrices()
        {
            // This key must match the list name that the Matrices property loads from.
            string key = "Matrices";
            // Reading Matrices loads the dictionary first if needed, so an unloaded dictionary is
            // saved with its identity defaults filled in.
            var m = Matrices;
            string json = JsonConvert.SerializeObject(m);
            KeyValueTable tbl = SQLiteTables.GetUserEquationsTable();
            tbl.UserSetString(json, key);
            CalculatorSQLiteHelper.Save(tbl);
        }
        public static List<List<UserEquation>> UserEquationListListForType(EquationsTabMode type)
        {
            switch (type)
            {
                case EquationsTabMode.Constants:
                    return new List<List<UserEquation>> { Constants };
                case EquationsTabMode.Function:
                    return new List<List<UserEquation>> { YEquations };
                case EquationsTabMode.Guess_My_Function_Game:
                    return new List<List<UserEquation>> { GuessMyFunctionGameEquations };
                case EquationsTabMode.Polar:
                    return new List<List<UserEquation>> { PolarEquations };
                case EquationsTabMode.Parametric:
                    // Parametric is the only mode with two lists: the x functions first, then the
                    // y functions.
                    return new List<List<UserEquation>> { ParametricXEquations, ParametricYEquations };
                case EquationsTabMode.Implicit_Function:
                    return new List<List<UserEquation>> { ImplicitEquations };
                case EquationsTabMode.Inequality:
                    return new List<List<UserEquation>> { Inequalities };
                default:
                    throw new NotImplementedException();
            }
        }
        public static void SaveGuessMyFunctionGameState()
        {
            var gameState = _GameState;
            string gameJson = JsonConvert.SerializeObject(gameState);
            KeyValueTable tbl = SQLiteTables.GetGuessMyFunctionGameTable();
            string key = GameStateKey;
            tbl.UserSetString(gameJson, key);
            CalculatorSQLiteHelper.Save(tbl);
        }
        public static void SaveUserEquationsOfType(EquationsTabMode type)
        {
            var variableNames = type.GetVariableNames();
            var functionNames = type.GetFunctionNames();
            int nFunctions = functionNames.Count;
            var listsForType = UserEquationListListForType(type);
            // The i-th function name is paired with the i-th list, so the order from
            // GetFunctionNames must match the order returned by UserEquationListListForType.
            for (int i = 0; i < nFunctions; i++)
            {
                var functionName = functionNames[i];
                SaveUserEquationList(listsForType[i], functionName, variableNames, type);
            }
            // Game state is saved only if it was already loaded, so saving never creates it.
            if (_GameState != null && type == EquationsTabMode.Guess_My_Function_Game)
            {
                SaveGuessMyFunctionGameState();
            }
        }

        /// <summary>
        /// Constants take no variables, so their storage key is just k.
        /// </summary>
        public static List<UserEquation> Constants => _Constants ?? (_Constants = LoadOrCreateUserEquationList("k", new List<string>(), EquationsTabMode.Constants));

        public static List<UserEquation> YEquations => _YEquations ?? (_YEquations = LoadOrCreateUserEquationList("y", "x", EquationsTabMode.Function));

        public static List<UserEquation> PolarEquations => _PolarEquations ?? (_PolarEquations = LoadOrCreateUserEquationList("r", "θ", EquationsTabMode.Polar));

        public static List<UserEquation> GuessMyFunctionGameEquations
        => _GuessMyFunctionGameEquations ?? (_GuessMyFunctionGameEquations
            = LoadOrCreateUserEquationList("y", "x", EquationsTabMode.Guess_My_Function_Game));

        public static Dictionary<string, UserExpression> Matrices 
            => _Matrices ?? (_Matrices 
            = LoadOrCreateMatrixDictionary("Matrices", MatrixStringConstants.AllMatrixNames));

        public static UserExpression MatrixNamed(string matrixName)
        {
            var mm = Matrices;
            // An unknown name returns null rather than throwing.
            var ret = mm.GetValueOrDefault(matrixName);
            return ret;
        }

        private static GuessMyFunctionGameState CreateGameState()
        {
            KeyValueTable tbl = SQLiteTables.GetGuessMyFunctionGameTable();
            string key = GameStateKey;
            var data = tbl.TryGetSQLitePayloadForKey(key);
            GuessMyFunctionGameState ret;
            // A missing or empty payload starts a fresh game state.
            if (string.IsNullOrEmpty(data))
            {            
                ret = new GuessMyFunctionGameState();
            }
            else
            {
                try
                {
                    ret = JsonConvertAdditions.DeserializeExpressionObject<GuessMyFunctionGameState>(data);
                }
                catch (Exception e)
                {
                    // A payload that fails to deserialize is reported on screen and replaced by a
                    // fresh state, so loading still yields a usable object.
                    var msg = e.Message;
                    CommonDebug.DebugLogToScreen(msg);
                    ret = new GuessMyFunctionGameState();
                }
            }
            return ret;
        }

        public static GuessMyFunctionGameState GameState => _GameState ?? (_GameState = CreateGameState());

        public static List<UserEquation> ParametricXEquations => _ParametricXEquations ?? (_ParametricXEquations = LoadOrCreateUserEquationList("x", "t", EquationsTabMode.Parametric));

        public static List<UserEquation> ParametricYEquations => _ParametricYEquations ?? (_ParametricYEquations = LoadOrCreateUserEquationList("y", "t", EquationsTabMode.Parametric));

        /// <summary>
        /// Builds a new interleaved list on each read: x1, y1, x2, y2 and so on, stopping at the
        /// shorter list, so 9 x and 9 y equations give 18 items. Changing the returned list leaves
        /// the stored lists alone, though the equation objects are shared.
        /// </summary>
        public static List<UserEquation> ParametricXAndYEquations
        {
            get
            {
                var xEquationList = ParametricXEquations;
                var yEquationList = ParametricYEquations;
                int nx = xEquationList.Count;
                int ny = yEquationList.Count;
                int nMin = Math.Min(nx, ny);
                var ret = new List<UserEquation>();
                for (int i = 0; i < nMin; i++)
                {
                    ret.Add(xEquationList[i]);
                    ret.Add(yEquationList[i]);
                }              
                return ret;
            }
        }

        public static List<UserEquation> ImplicitEquations => _ImplicitEquations ?? (_ImplicitEquations = LoadOrCreateUserEquationList("f", new List<string> { "x", "y" }, EquationsTabMode.Implicit_Function));

        public static List<UserEquation> Inequalities => _Inequalities ?? (_Inequalities = CreateInequalities());

        private static List<UserEquation> CreateInequalities()
        {
            // Each loaded inequality has its expression switched to inequality form before the
            // list is cached.
            _Inequalities = LoadOrCreateUserEquationList("i", new List<string> { "x", "y" }, EquationsTabMode.Inequality);
            foreach (var ineq in _Inequalities)
            {
                ineq.Expression.BecomeInequality();
            }
            return _Inequalities;
        }

        /// <summary>
        /// Parametric returns a freshly interleaved list, and every other listed mode returns its
        /// cached list. An unlisted mode gives null here, whereas UserEquationListListForType
        /// throws.
        /// </summary>
        public static List<UserEquation> EquationsForGraphType(EquationsTabMode graphType)
        {
            switch (graphType)
            {
                case EquationsTabMode.Function:
                    return YEquations;
                case EquationsTabMode.Polar:
                    return PolarEquations;
                case EquationsTabMode.Parametric:
                    return ParametricXAndYEquations;
                case EquationsTabMode.Implicit_Function:
                    return ImplicitEquations;
                case EquationsTabMode.Inequality:
                    return Inequalities;
                case EquationsTabMode.Guess_My_Function_Game:
                    return GuessMyFunctionGameEquations;
                case EquationsTabMode.Constants:
                    return Constants;
            }
            return null;
        }

        private static List<Color> UserEquationColors = new List<Color>
        {
            Color.FromArgb(255, 255, 43, 0),
            Color.FromArgb(255, 0, 140, 255),
            Color.FromArgb(255, 31, 144, 24),
            Color.FromArgb(255, 157, 64, 171),
            Color.FromArgb(255, 255, 127, 0),
            Color.FromArgb(255, 255, 20, 127),
            Color.FromArgb(255, 153, 102, 51),
            Color.FromArgb(255, 0, 230, 230),
            Color.FromArgb(255, 127, 127, 0),
            Color.FromArgb(255, 127, 0, 127)
        };
        public static Color UserEquationColor(int equationIndex)
        {
            var colors = UserEquationColors;
            // Indexes wrap around the palette: with 10 colours, index 12 uses colour 2.
            int realIndex = equationIndex % colors.Count;
            var color = colors[realIndex];
            return color;
        }
        public static Color UserEquationFillColor(int equationIndex, GraphBackgroundType backgroundType)
        {
            var lineColor = UserEquationColor(equationIndex);
            // The fill keeps the line colour's RGB, with alpha 50 on a black background and 100
            // otherwise, so fills are fainter on black.
            double nAlpha = backgroundType == GraphBackgroundType.Black ? 50 : 100;
            double r = lineColor.R;
            double g = lineColor.G;
            double b = lineColor.B;
            // colorPart returns its input unchanged, so each channel is copied as is.
            var colorPart = new Func<double, double>(x => x);
            int ir = (int)colorPart(r);
            int ig = (int)colorPart(g);
            int ib = (int)colorPart(b);
            int a= (int)nAlpha;
            var ret = Color.FromArgb(a, ir, ig, ib);
            return ret;
        }
    }
}
