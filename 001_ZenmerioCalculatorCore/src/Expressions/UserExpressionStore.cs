/*
 * Keeps one calculator window's user equation lists, constants, matrices, systems of equations and
 * game state, loading each from a named key-value table the first time its property is read and
 * holding it in a private field until Reset clears it. Equation lists pass through
 * LoadOrCreateUserEquationList, which loads through Perform with keys from GetKeyForSaving and
 * then pads or trims the list with GrowUserEquationList. Saving builds the same key function with
 * a save operation, so the keys written match the keys read. Matrices and systems go through
 * PerformExpression, then missing names are filled in and the list is sorted. A separate cache of
 * copies, keyed by the first equation's names, lets callers take a snapshot of a list and restore
 * it in place.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.UserData;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Json;

namespace Zenmerio.Calculator.Core.Expressions
{
    /// <summary>
    /// A repository for user-created variables, functions, and other expressions.
    /// </summary>
    public class UserExpressionStore : ModelObject, IGetExpressionStore, IGetWindowModel, IReset
    { 
        /// <summary>
        /// Backing fields for the lazily loaded lists; each stays null until its property is first
        /// read, and becomes null again after Reset.
        /// </summary>
        private List<UserEquation> _YEquations;
        private List<UserEquation> _PolarEquations;
        private List<UserEquation> _ParametricXEquations;
        private List<UserEquation> _ParametricYEquations;
        private List<UserEquation> _GuessMyFunctionGameEquations;
        /// <summary>
        /// The user's constants.
        /// </summary>
        private List<UserEquation> _Constants;
        private List<UserExpression> _Matrices;
        private List<UserExpression> _SystemsOfEquations;
        /// <summary>
        /// Returns the store itself, which lets it be passed wherever an IGetExpressionStore is
        /// expected.
        /// </summary>
        public UserExpressionStore GetExpressionStore()
        {
            return this;
        }
        /// <summary>
        /// Held as a weak reference, so this store does not by itself keep the window model alive.
        /// </summary>
        private WeakReference<CalculatorWindowModel> _ModelReference { get; set; }
        public CalculatorWindowModel GetWindowModel()
        {
            return _ModelReference.TryGetTarget();
        }
        public UserExpressionStore(IGetWindowModel getModel)
        {
            CommonDebug.Ignore(this.DebugName());

            _ModelReference = new WeakReference<CalculatorWindowModel>(getModel.GetWindowModel());
        }
        /// <summary>
        /// Equation lists, matrices and systems all share this one table; their different key
        /// formats keep the entries apart.
        /// </summary>
        private KeyValueTable GetUserEquationsTable()
        {
            return this.GetKeyValueTableNamed("UserEquation");
        }
        /// <summary>
        /// Created on the first read of GameState; SaveUserEquationsOfType saves it only when it is
        /// non-null.
        /// </summary>
        private GuessMyFunctionGameState _GameState = null;

        const string GameStateKey = "GameState";

        private KeyValueTable GetGuessMyFunctionGameTable()
        {
            return this.GetKeyValueTableNamed("GuessMyFunctionGame");
        }

        /// <summary>
        /// Clears only the constants, so the next read of Constants reloads them from the table.
        /// </summary>
        public void ResetConstants()
        {
            _Constants = null;
        }

        /// <summary>
        /// Nulls every lazily loaded list and the game state so each property reloads from storage
        /// on its next read; the equation list cache is left as it is.
        /// </summary>
        public void Reset()
        {
            ResetConstants();
            _ComplexParametricEquations = null;
            _GameState = null;
            _GuessMyFunctionGameEquations = null;
            _ImplicitEquations = null;
            _Inequalities = null;
            _Matrices = null;
            _ParametricXEquations = null;
            _ParametricYEquations = null;
            _PolarEquations = null;
            _YEquations = null;
            _SystemsOfEquations = null;
        }
        /// <summary>
        /// Parametric equations are interleaved x, y, x, y (see ParametricXAndYEquations), so each
        /// pair shares one color: indices 4 and 5 both map to color 2.
        /// </summary>
        public static Color UserEquationColor(IGetWindowModel window, int equationIndex, UserExpressionType type)
        {
            int colorIndex =
                type == UserExpressionType.Parametric
                ? equationIndex / 2
                : equationIndex;

            return UserEquationColor(window, colorIndex);
        }

        /// <summary>
        /// Lazily loaded like the fields above, through their properties further down.
        /// </summary>
        List<UserEquation> _ComplexParametricEquations { get; set; }

        List<UserEquation> _ImplicitEquations { get; set; }
        List<UserEquation> _Inequalities { get; set; }

        /// <summary>
        /// Numbers every position across the type's lists, so empty entries still use up an index:
        /// with entries 0 and 1 empty and entry 2 filled, the first yield carries index 2. Results
        /// are produced lazily, so lists load only as the sequence is enumerated.
        /// </summary>
        public IEnumerable<IndexedUserEquation> AllNonempty(UserExpressionType type, bool tryOtherTypes)
        {
            // Types with no case in UserEquationListListForType give no lists, so nothing is
            // yielded for them.
            var equations = UserEquationListListForType(type, typeNoneOK: true).Flatten();

            int index = 0;
            foreach (var e in equations)
            {
                if (!e.IsEmpty)
                    yield return new IndexedUserEquation(e, index);
                index++;
            }

            // Then yields every other enum value's nonempty entries, recursing with tryOtherTypes
            // false so it goes only one level deep; indices restart at 0 for each type.
            if (tryOtherTypes)
                foreach (UserExpressionType t in Enum.GetValues(typeof(UserExpressionType)))
                {
                    if (t != type)
                        foreach (var u in AllNonempty(t, tryOtherTypes: false))
                            yield return u;
                }
        }

        /// <summary>
        /// Renames each entry to functionName plus its 1-based position (y1, y2, ...), sets its
        /// variable names and mode, then appends new equations or removes them from the end until
        /// the count equals NEquations for the type. For example, with n = 10 and 12 loaded, the
        /// last two are dropped.
        /// </summary>
        private static void GrowUserEquationList(List<UserEquation> equations, string functionName, List<string> variableNames, EquationsTabMode mode)
        {
            // Perform loads with forcePro true, while this count is taken with false.
            int n = UserExpressionStoreConstants.NEquations(mode.ExpressionType, false);

            for (int i=0; i < equations.Count; i++)
            {
                equations[i].DefaultDisplayName = functionName + (i + 1).ToString();
                equations[i].VariableNames = variableNames;
                equations[i].MyEquationsTabMode = mode;
            }

            while (equations.Count < n)
            {
                string displayName = functionName + (equations.Count + 1).ToString();
                equations.Add(UserEquations.Create(displayName, variableNames, mode));
            }

            while (equations.Count > n)
            {
                equations.RemoveAt(equations.Count - 1);
            }

            // Runs after the trimming, so every remaining entry, loaded or newly made, gets the
            // relation token check.
            for (int i = 0; i < n; i++)
            {
                UserEquationAdditions.InsertRelationTokenIfNeeded(equations[i]);
            }
        }

        /// <summary>
        /// Rebuilds the saving key from the first equation and takes the entry for index 0; an
        /// empty list gives "unknown". Because DefaultDisplayName is already numbered, a grown
        /// "y"/"x" list gives "y1" + "1" + "_x" = "y11_x".
        /// </summary>
        public static string GetKeyForCaching(List<UserEquation> list)
        {
            var e = list.FirstOrDefault();

            string result = "unknown";
            if (e != null)
            {
                string functionName = e.DefaultDisplayName;
                List<string> variableNames = e.VariableNames;
                EquationsTabMode mode = e.MyEquationsTabMode;

                result = GetKeyForSaving(functionName, variableNames, mode).SafeInvoke(0, "unknown");
            }

            return result;
        }

        /// <summary>
        /// Returns a function so one key can be made per index. With "y", ["x"] and the Function
        /// mode, index 0 gives "y1_x"; with "f", ["x","y"], index 2 gives "f3_x_y". The game mode
        /// gives "y_game1_x", so game equations never share keys with the ordinary y/x function
        /// equations.
        /// </summary>
        public static Func<int, string> GetKeyForSaving(string functionName, List<string> variableNames, EquationsTabMode mode)
        {
            string fullFunctionName =
                mode == EquationsTabModes.GuessMyFunctionGame
                ? functionName + "_game"
                : functionName;

            return (n) =>
            {
                string ret = fullFunctionName + (n + 1).ToString();

                foreach (var name in variableNames)
                    ret += "_" + name;

                return ret;
            };
        }
        /// <summary>
        /// Each pass appends a 2-by-2 identity matrix for the first name in AllMatrixNames not yet
        /// present, until the count reaches the number of names.
        /// </summary>
        private void GrowMatrixList(List<UserExpression> list)

        {
            var allNames = MatrixStringConstants.AllMatrixNames;
            var targetCount = allNames.Count();

            while (list.Count < targetCount)
            {
                string missing = allNames.FirstOrDefault(n =>
                    list.FirstOrDefault(m => m.DefaultDisplayName == n) == null
                );
                var item = CreateMatrixNamed(missing);
                list.Add(item);
            }

            // Sorting by display name gives the same order whether entries were loaded or just
            // appended.
            ListAdditions.Sort<UserExpression>(
                list,
                (mtx) =>
                {
                    //this weird boxing business avoids claiming that
                    //func is contravariant in mtx
                    UserExpression ret = mtx;
                    return ret.DefaultDisplayName;
                }
            );
        }
        /// <summary>
        /// Same as GrowMatrixList, but missing entries are 3-by-2 zero matrices named from
        /// AllSystemNames.
        /// </summary>
        private void GrowSystemList(List<UserExpression> list)
        {
            var allNames = SystemOfEquationsStringConstants.AllSystemNames;
            var targetCount = allNames.Count();

            while (list.Count < targetCount)
            {
                string missing = allNames.FirstOrDefault(n =>
                    list.FirstOrDefault(m => m.DefaultDisplayName == n) == null
                );
                var item = CreateSystemNamed(missing);
                list.Add(item);
            }

            ListAdditions.Sort<UserExpression>(
                list,
                (mtx) =>
                {
                    //this weird boxing business avoids claiming that
                    //func is contravariant in mtx
                    UserExpression ret = mtx;
                    return ret.DefaultDisplayName;
                }
            );
        }
        /// <summary>
        /// Removes a trailing "(" so "f(" and "f" look up the same package; the null-conditional
        /// gives null when no package matches.
        /// </summary>
        public UserExpression InvokableUserExpressionNamed(string rawName)
        {
            return
                UserExpressionInvokablePackages
                .PackageNamed(rawName.RemoveSuffix("("))
                ?.GetInvokable(this);
        }
        /// <summary>
        /// Evaluates the named expression with no variables. Any exception, including the one
        /// thrown when the lookup returned null, becomes an ErrorWrapper for an undefined constant.
        /// </summary>
        public IWrapper ValueOfMyConstant(string symbol)
        {
            var expression = InvokableUserExpressionNamed(symbol);

            try
            {
                return expression.WrapperFunction(this).Invoke(VariableFreeEvaluationParameter.GetOrCreate());
            }
            catch
            {
                return new ErrorWrapper(ErrorMessages.UndefinedConstant(symbol));
            }
        }
        /// <summary>
        /// Convenience overload for lists with a single variable.
        /// </summary>
        private List<UserEquation> LoadOrCreateUserEquationList(string functionName, string variableName, EquationsTabMode mode)
        {
            return LoadOrCreateUserEquationList(functionName, new List<string> { variableName }, mode);
        }
        /// <summary>
        /// Points the operation at the user equation table before running it, which is why callers
        /// can build Load(null) or Save(null) without a target. depth is the number of indexed keys
        /// to process.
        /// </summary>
        private List<UserExpression> PerformExpression(DictionaryOperation op, List<UserExpression> existingList, Func<int, string> newKey, int depth, Func<int, UserExpression> makeExpression, Predicate<GenericAttribute> discard = null)
        {
            KeyValueTable keyValueTable = GetUserEquationsTable();
            op.Target = keyValueTable;
            return op.PerformList<UserExpression>(existingList, ExpressionAttributeConverters.UserExpression(), newKey, depth, makeExpression, discard);
        }
        /// <summary>
        /// Loads or saves one equation list, with keys from GetKeyForSaving and the count from
        /// NEquations with forcePro true; null or empty string attributes are discarded. New
        /// entries get the bare functionName, and GrowUserEquationList renames them afterwards.
        /// </summary>
        private List<UserEquation> Perform(DictionaryOperation op, List<UserEquation> existingList, string functionName, List<string> variableNames, EquationsTabMode mode)
        {
            Func<int, string> key = GetKeyForSaving(functionName, variableNames, mode);

            var nEquations = UserExpressionStoreConstants.NEquations(mode.ExpressionType, forcePro: true);

            Func<int, UserEquation> makeEquation = (n) => {
                return UserEquations.Create(functionName, variableNames, mode);
            };

            return op.PerformList<UserEquation>(existingList, ExpressionAttributeConverters.UserEquation(), key, nEquations, makeEquation, attr => attr.IsNullOrEmptyStringAttribute());
        }
        /// <summary>
        /// Loads into a new list (existing list null), brings it to size, then registers an
        /// observer that repeats the same growing each time a CalculationStarting notification
        /// arrives.
        /// </summary>
        private List<UserEquation> LoadOrCreateUserEquationList(string functionName, List<string> variableNames, EquationsTabMode mode)
        {
            var tableToTarget = GetUserEquationsTable();
            var op = DictionaryOperations.Load(tableToTarget);

            var ret = Perform(op, null, functionName, variableNames, mode);

            GrowUserEquationList(ret, functionName, variableNames, mode);

            WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(
                ret, NotificationKey.CalculationStarting,
                (n) =>
                {
                    GrowUserEquationList(ret, functionName, variableNames, mode);
                }
            );
            return ret;
        }
        /// <summary>
        /// Writes under the same keys LoadOrCreateUserEquationList reads; callers such as
        /// SaveUserEquationsOfType then call SaveAllTablesViaWM.
        /// </summary>
        private void SaveUserEquationList(List<UserEquation> rawList, string functionName, List<string> variableNames, EquationsTabMode mode)
        {
            var tableToTarget = GetUserEquationsTable(); ;
            var op = DictionaryOperations.Save(tableToTarget);

            Perform(op, rawList, functionName, variableNames, mode);
        }

        /// <summary>
        /// Discards null or empty string attributes and any string whose payload contains the
        /// 2-by-2 identity encoding that CreateMatrixNamed uses as a default, so matrices left at
        /// that default are not stored. Other attribute kinds are kept.
        /// </summary>
        public bool ShouldDiscardEncodedMatrix(GenericAttribute attr)
        {
            bool ret = attr.IsNullOrEmptyStringAttribute();
            if (!ret)
            {
                if (attr is StringAttribute s)
                {
                    ret = s.Payload.ContainsInvariant(TokenExpressions.IdentityMatrix(2, true).Encoding);
                }
            }

            return ret;
        }

        /// <summary>
        /// Reading Matrices first loads the list if it is empty. Keys are "Matrix" plus the name at
        /// each index; makeExpression is null because nothing is created while saving.
        /// </summary>
        public void SaveMatrices(IGetWindowModel window)
        {
            var saveList = Matrices;
            var op = DictionaryOperations.Save(null);
            var defaultMatrix = TokenExpressions.IdentityMatrix(2, true).Encoding;

            Predicate<GenericAttribute> discard = ShouldDiscardEncodedMatrix;

            PerformExpression(op, saveList, (n) => "Matrix" + GetMatrixSuffix(n), saveList.Count, null, discard);
            window.SaveAllTablesViaWM();
        }

        /// <summary>
        /// Returns the backing lists themselves, one per function name; Parametric gives the x list
        /// and then the y list. Each property read here loads its list if needed. Types not listed
        /// give an empty outer list.
        /// </summary>
        public List<List<UserEquation>> UserEquationListListForType(UserExpressionType type, bool typeNoneOK = false)
        {
            switch (type)
            {
                case UserExpressionType.Constants:
                    return new List<List<UserEquation>>() { Constants };
                    
                case UserExpressionType.Function:
                    return new List<List<UserEquation>>() { YEquations };
                   
                case UserExpressionType.Guess_My_Function_Game:
                    return new List<List<UserEquation>>() { GuessMyFunctionGameEquations };
                   
                case UserExpressionType.Polar:
                    return new List<List<UserEquation>>() { PolarEquations };
                    
                case UserExpressionType.Parametric:
                    return new List<List<UserEquation>>()
                    {
                        ParametricXEquations, ParametricYEquations
                    };
                   
                case UserExpressionType.Complex_Parametric:
                    return new List<List<UserEquation>>()
                    {
                        ComplexParametricEquations
                    };
                    
                case UserExpressionType.Implicit_Function:
                    return new List<List<UserEquation>>()
                    {
                        ImplicitEquations
                    };
                    
                case UserExpressionType.Inequality:
                    return new List<List<UserEquation>>()
                    {
                        Inequalities
                    };
                    
                default:
                    return new List<List<UserEquation>>()
                {
                };
            }
        }

        /// <summary>
        /// Reads the field rather than GameState, so it never creates state;
        /// SaveUserEquationsOfType checks for null before calling it.
        /// </summary>
        public void SaveGuessMyFunctionGameState()
        {
            var state = _GameState;

            var op = DictionaryOperations.Save(GetGuessMyFunctionGameTable());
            state.PerformOperation(op, true);
        }

        /// <summary>
        /// This is the function to call when the user makes an edit that they'd like saved.
        /// </summary>
        public void SaveUserEquationsOfType(EquationsTabMode type, IGetWindowModel window)
        {
            // The i-th function name saves the i-th list, so the mode's function names must line
            // up with the lists UserEquationListListForType returns; for Parametric that is two
            // lists, x then y.
            var expressionType = type.ExpressionType;

            var variableNames = type.GetVariableNames().ToList();
            var functionNames = type.GetFunctionNames().ToList();
            int nVariables = variableNames.Count;
            int nFunctions = functionNames.Count;

            var saveList = UserEquationListListForType(expressionType);

            for (int i=0; i < nFunctions; i++)
            {
                var functionName = functionNames[i];
                SaveUserEquationList(saveList[i], functionName, variableNames, type);
            }

            // Game state is saved only if it has been loaded, and only for the game mode.
            if (_GameState != null && type.ExpressionType == UserExpressionType.Guess_My_Function_Game)
                SaveGuessMyFunctionGameState(); //`_GameState` won't be NULL in this situation

            // Saving the lists only writes into the tables; this call follows so the changes are
            // committed.
            window.SaveAllTablesViaWM();
        }

        /// <summary>
        /// Constants use "k" with no variables, so their keys are "k1", "k2" and so on.
        /// </summary>
        public List<UserEquation> Constants
        {
            get
            {
                if (_Constants == null)
                    _Constants = LoadOrCreateUserEquationList("k", new List<string>(), EquationsTabModes.MyConstants);

                return _Constants;
            }
        }

        /// <summary>
        /// Keys look like "y1_x".
        /// </summary>
        public List<UserEquation> YEquations
        {
            get
            {
                if (_YEquations == null)
                    _YEquations = LoadOrCreateUserEquationList("y", "x", EquationsTabModes.Function);

                return _YEquations;
            }
        }

        /// <summary>
        /// Keys look like "r1_θ".
        /// </summary>
        public List<UserEquation> PolarEquations
        {
            get
            {
                if (_PolarEquations == null)
                    _PolarEquations = LoadOrCreateUserEquationList("r", "θ", EquationsTabModes.Polar);

                return _PolarEquations;
            }
        }
        /// <summary>
        /// Same names as YEquations, but the game mode makes the keys "y_game1_x".
        /// </summary>
        public List<UserEquation> GuessMyFunctionGameEquations
        {
            get
            {
                if (_GuessMyFunctionGameEquations == null)
                    _GuessMyFunctionGameEquations = LoadOrCreateUserEquationList("y", "x", EquationsTabModes.GuessMyFunctionGame);

                return _GuessMyFunctionGameEquations;
            }
        }
        /// <summary>
        /// Maps an index to a matrix name, with "A" as the fallback given to SafeEntry.
        /// </summary>
        private string GetMatrixSuffix(int index)
        {
            return MatrixStringConstants.AllMatrixNames.SafeEntry(index, "A");
        }
        /// <summary>
        /// Created on first use; maps a GetKeyForCaching key to a snapshot list.
        /// </summary>
        private Dictionary<string, List<UserEquation>> ___EquationListCache;
        private Dictionary<string, List<UserEquation>> _EquationListCache
        {
            get
            {
                if (___EquationListCache == null)
                    ___EquationListCache = new Dictionary<string, List<UserEquation>>();

                return ___EquationListCache;
            }
        }
        /// <summary>
        /// Builds a new UserEquation from each entry, so later edits to the live objects do not
        /// reach the snapshot; a second call with the same key replaces the earlier snapshot.
        /// </summary>
        public void CacheUserEquationList(List<UserEquation> list)
        {
            string key = GetKeyForCaching(list);
            List<UserEquation> copies = new List<UserEquation>();
            foreach (UserEquation e in list)
            {
                copies.Add(new UserEquation(e));
            }
            _EquationListCache[key] = copies;

        }

        /// <summary>
        /// Returns whether a snapshot exists for the list's key. With really true, it restores the
        /// snapshot into the same list object: shared positions are cloned over, extra snapshot
        /// entries are appended, and extra live entries are Reset. For a snapshot of 3 and a live
        /// list of 5, entries 0 to 2 are cloned and entries 3 and 4 are reset. The snapshot stays
        /// in the cache.
        /// </summary>
        public bool UncacheUserEquationList(List<UserEquation> list, bool really)
        {
            string key = GetKeyForCaching(list);
            var cached = _EquationListCache.GetValueOrDefault(key);

            bool ret = cached != null;

            //Change the data but not the pointers: we want the data to be new, but we don't want to lose
            //observers...
            if (ret && really)
            {
                int n = cached.Count;
                int m = list.Count;
                int i;

                var nm = Math.Min(n, m);
                for (i = 0; i < nm; i++)
                {
                    UserExpressionAdditions.BecomeCompleteClone(list[i], cached[i]);
                }

                for (; i < n; i++)
                {
                    list.Add(cached[i]);
                }

                for (; i< m; i++)
                {
                    list[i].Reset();
                }

            }

            return ret;
        }
        /// <summary>
        /// Systems reuse the matrix names as suffixes.
        /// </summary>
        private string GetSystemSuffix(int index)
        {
            return GetMatrixSuffix(index);
        }

        private UserExpression DefaultMatrixExpression(int index)
        {
            string suffix = GetMatrixSuffix(index);
            return CreateMatrixNamed(suffix);
        }
        private UserExpression DefaultSystemExpression(int index)
        {
            string suffix = GetSystemSuffix(index);
            return CreateSystemNamed(suffix);
        }
        /// <summary>
        /// The 2-by-2 identity default is what ShouldDiscardEncodedMatrix recognises so it can skip
        /// saving it.
        /// </summary>
        private UserExpression CreateMatrixNamed(string matrixName)
        {
            TokenExpression tokenExpression = TokenExpressions.IdentityMatrix(2, true);
            return new UserExpression(matrixName, tokenExpression);
        }
        private UserExpression CreateSystemNamed(string systemName)
        {
            TokenExpression tokenExpression = TokenExpressions.ZeroMatrix(3, 2, true);
            return new UserExpression(systemName, tokenExpression);
        }

        /// <summary>
        /// Reloads whenever the list is null or empty. The null target is filled in by
        /// PerformExpression, entries without stored data get the identity default, and
        /// GrowMatrixList then adds missing names and sorts.
        /// </summary>
        public List<UserExpression> Matrices
        {
            get
            {
                if (_Matrices.IsNullOrEmpty())
                {
                    var allNames = MatrixStringConstants.AllMatrixNames;

                    var op = DictionaryOperations.Load(null);
                    _Matrices = PerformExpression(op, _Matrices, (n) => "Matrix" + GetMatrixSuffix(n), allNames.Count(), (n) => DefaultMatrixExpression(n));
                    GrowMatrixList(_Matrices);
                }

                return _Matrices;
            }
        }
        /// <summary>
        /// Same pattern as Matrices, with keys "System of Equations" plus the name.
        /// </summary>
        public List<UserExpression> SystemsOfEquations
        {
            get
            {
                if (_SystemsOfEquations.IsNullOrEmpty())
                {

                    var op = DictionaryOperations.Load(null);
                    int depth = SystemOfEquationsStringConstants.AllSystemNames.Count();

                    _SystemsOfEquations = PerformExpression(op, _SystemsOfEquations, (n) => "System of Equations" + GetSystemSuffix(n), depth, (n) => DefaultSystemExpression(n));

                    GrowSystemList(_SystemsOfEquations);
                }

                return _SystemsOfEquations;
            }
        }

        /// <summary>
        /// Gives null when no matrix has that name; reading Matrices loads the list first.
        /// </summary>
        public UserExpression MatrixNamed(string matrixName)
        {
            return Matrices.FirstOrDefault(m => m.DefaultDisplayName == matrixName);
        }

        /// <summary>
        /// Makes a new state and fills it from the game table through the given factory.
        /// </summary>
        public GuessMyFunctionGameState CreateGameState()
        {
            var table = GetGuessMyFunctionGameTable();

            return IDictionaryOperationTargetAdditions.Load(() => new GuessMyFunctionGameState(this), table);
        }

        public GuessMyFunctionGameState GameState
        {
            get
            {
                if (_GameState == null)
                    _GameState = CreateGameState();

                return _GameState;
            }
        }

        /// <summary>
        /// Keys look like "x1_t".
        /// </summary>
        public List<UserEquation> ParametricXEquations
        {
            get
            {
                if (_ParametricXEquations == null)
                    _ParametricXEquations = LoadOrCreateUserEquationList("x", "t", EquationsTabModes.Parametric);

                return _ParametricXEquations;
            }
        }

        public List<UserEquation> ComplexParametricEquations
        {
            get
            {
                if (_ComplexParametricEquations == null)
                    _ComplexParametricEquations = LoadOrCreateUserEquationList("z", "t", EquationsTabModes.ComplexParametric);

                return _ComplexParametricEquations;
            }
        }
        /// <summary>
        /// Keys look like "y1_t", which differ from the function equations' "y1_x".
        /// </summary>
        public List<UserEquation> ParametricYEquations
        {
            get
            {
                if (_ParametricYEquations == null)
                    _ParametricYEquations = LoadOrCreateUserEquationList("y", "t", EquationsTabModes.Parametric);

                return _ParametricYEquations;
            }
        }

        /// <summary>
        /// Interleaves x1, y1, x2, y2, ... and stops at the shorter list. This new list is separate
        /// from the backing lists, so adding to it or removing from it changes neither of them.
        /// </summary>
        public List<UserEquation> ParametricXAndYEquations
        {
            get
            {
                var xs = ParametricXEquations;
                var ys = ParametricYEquations;

                var nxs = xs.Count;
                var nys = ys.Count;

                var n = Math.Min(nxs, nys);

                var result = new List<UserEquation>();

                for (var i=0; i < n; i++)
                {
                    result.Add(xs[i]);
                    result.Add(ys[i]);
                }

                return result;
            }
        }
        /// <summary>
        /// Keys look like "f1_x_y".
        /// </summary>
        public List<UserEquation> ImplicitEquations
        {
            get
            {
                if (_ImplicitEquations == null)
                {
                    var variableNames = new List<string> { "x", "y" };
                    _ImplicitEquations = LoadOrCreateUserEquationList("f", variableNames, EquationsTabModes.ImplicitFunctions);
                }

                return _ImplicitEquations;
            }
        }

        /// <summary>
        /// Keys look like "i1_x_y".
        /// </summary>
        public List<UserEquation> Inequalities
        {
            get
            {
                if (_Inequalities == null)
                {
                    var variableNames = new List<string> { "x", "y" };
                    _Inequalities = LoadOrCreateUserEquationList("i", variableNames, EquationsTabModes.Inequalities);
                }

                return _Inequalities;
            }
        }

        /// <summary>
        /// Every case returns a backing list except Parametric, which returns the new interleaved
        /// list. Unlisted types get a new empty list.
        /// </summary>
        public List<UserEquation> EquationsForUserExpressionType(UserExpressionType expressionType, bool breakIfNone = true)
        {
            switch (expressionType)
            {
                case UserExpressionType.Function:
                    return YEquations;

                case UserExpressionType.Polar:
                    return PolarEquations;

                case UserExpressionType.Parametric:
                    return ParametricXAndYEquations;
                    
                case UserExpressionType.Complex_Parametric:
                    return ComplexParametricEquations;
                    
                case UserExpressionType.Implicit_Function:
                    return ImplicitEquations;
                    
                case UserExpressionType.Inequality:
                    return Inequalities;
                    
                case UserExpressionType.Guess_My_Function_Game:
                    return GuessMyFunctionGameEquations;
                    
                case UserExpressionType.Constants:
                    return Constants;
                    
                default:
                    return new List<UserEquation>();
            }
        }


        /// <summary>
        /// Picks the style for the index from the window's factory; the background falls back to
        /// White when no graph settings are available.
        /// </summary>
        public static Color UserEquationColor(IGetWindowModel window, int equationIndex)
        {
            IGraphLineStyleFactory factory = window.GetLineStyleFactory();
            
            GraphBackgroundType type =
                window?.GetGraphSettingsViaWM()?.BackgroundType ?? GraphBackgroundType.White;

            return factory.GetLineStyle(equationIndex, type).StrokeColor;
        }

        /// <summary>
        /// Keeps the stroke color's RGB and replaces its alpha with 50 on a black background and
        /// 100 otherwise; for example, a stroke of (255,0,0) on black gives ARGB (50,255,0,0).
        /// </summary>
        public static Color UserEquationFillColor(IGetWindowModel window, int equationIndex, GraphBackgroundType backgroundType)
        {
            Color baseColor = UserEquationColor(window, equationIndex);

            double alpha = backgroundType == GraphBackgroundType.Black ? 50 : 100;

            double r0 = baseColor.R;
            double g0 = baseColor.G;
            double b0 = baseColor.B; 
            var a0 = baseColor.A;

            Func<double, double> Clip = (x) => x;

            int r = (int)Clip(r0);
            int g = (int)Clip(g0);
            int b = (int)Clip(b0);

            int a = (int) alpha;

            return Color.FromArgb(a, r, g, b);
        }
    }
}
