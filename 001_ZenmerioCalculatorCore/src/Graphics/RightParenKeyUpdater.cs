/*
 * Keeps one keyboard key switching its label and bitmap to match the current expression. An empty
 * expression shows the empty text, an unmatched open parenthesis shows ")", and anything else
 * shows the neutral text. The key is found by comparing button labels with these three possible
 * texts, so the label it currently shows is what identifies it. The bitmaps for every state can be
 * preloaded. The not-updater variant leaves the keyboard untouched and preloads nothing.
 */
using Zenmerio.Common.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics {  
  class RightParenKeyNotUpdater : IRightParenKeyUpdater, ILoadExtraBitmaps {
    public RightParenKeyNotUpdater() {
    }
    public IEnumerable<ImageVersionGroupLoadInfo> BitmapPathsToLoad() { yield break; }
    public void UpdateEqualsRightParenKey<TContext>(TContext context) where TContext : ICurrentExpressionContext, IGetKeyboard { }
  }
  class RightParenKeyUpdater : IRightParenKeyUpdater, ILoadExtraBitmaps {
    private const String RightParenText = ")";
    String EmptyText { get; set; }
    String NeutralText { get; set; }    
    /// <summary>
    /// None has its own bitmap, and every other state shares "buttonc".
    /// </summary>
    private String EqualsRightParenKeyBitmapFilename(EqualsRightParenKeyState state) {
      if (state == EqualsRightParenKeyState.None) { return "buttonBTall"; }
      else return "buttonc";      
    }
    private String EqualsRightParenKeyBitmapPath(EqualsRightParenKeyState state) {
      var filename = EqualsRightParenKeyBitmapFilename(state);
      return "KeyboardLayouts.Images." + filename;
    }
    /// <summary>
    /// Collects each distinct path over all enum values. Because the non-None states share one
    /// file, the list holds at most two paths.
    /// </summary>
    private List<String> AllBitmapPaths() {
      var result = new List<String>();
      foreach (EqualsRightParenKeyState state in Enum.GetValues(typeof(EqualsRightParenKeyState))) {
        var filename = EqualsRightParenKeyBitmapPath(state);
        if (result.Contains(filename) == false) result.Add(filename);
      }
      return result;
    }
    public IEnumerable<ImageVersionGroupLoadInfo> BitmapPathsToLoad() {
      var paths = AllBitmapPaths();
      foreach (var path in paths) {
        yield return new ImageVersionGroupLoadInfo(path, AppType.Current.GetCalculatorResourceProvider(), BitmapLoadStyleArrays.PreferAsync);
      }
    }
    /// <summary>
    /// Every label the key can show. If another key shows one of these labels, FirstKeyboardButton
    /// may return that key instead.
    /// </summary>
    private IEnumerable<String> PossibleTexts() {
      yield return this.EmptyText;
      yield return this.NeutralText;
      yield return RightParenText;
    }
    public RightParenKeyUpdater(String emptyText, String neutralText) {
      this.EmptyText = emptyText;
      this.NeutralText = neutralText;
    }
    /// <summary>
    /// Stays None when there is no expression holder or value. Otherwise an empty expression wins
    /// over an unmatched parenthesis: "" gives Smiley, "(2+3" gives RightParen, and "2+3" gives
    /// Equals.
    /// </summary>
    private static EqualsRightParenKeyState GetEqualsRightParenKeyState(ICurrentExpressionContext context) {
      var state = EqualsRightParenKeyState.None;
      var expressionHolder = context.GetCurrentExpression();
      if (expressionHolder != null) {
        var expression = expressionHolder.Value;
        if (expression != null) {
          var isEmpty = expression.IsEmpty;
          var isUnmatched = expression.HasUnmatchedOpenParen();
          state = isEmpty ? EqualsRightParenKeyState.Smiley :
            isUnmatched ? EqualsRightParenKeyState.RightParen : EqualsRightParenKeyState.Equals;
        }
      }
      return state;
    }
    /// <summary>
    /// None and Equals both map to NeutralText.
    /// </summary>
    private String EqualsRightParenKeyText(EqualsRightParenKeyState state) {
      switch (state) {
        case EqualsRightParenKeyState.RightParen: return RightParenText;
        case EqualsRightParenKeyState.Equals: return this.NeutralText;
        case EqualsRightParenKeyState.Smiley: return this.EmptyText;
        default: return this.NeutralText;
      }      
    }
    private ButtonElement EqualsRightParenButton(IGetKeyboard owner) {
      var texts = PossibleTexts();
      return owner.FirstKeyboardButton(b => texts.Any(s => s == b.Text)); ;
    }    
    /// <summary>
    /// Text and bitmap change, and a redraw is requested, only when the label differs, so repeat
    /// calls in the same state do nothing. Moving between None and Equals keeps the same text, so
    /// the bitmap stays as it was.
    /// </summary>
    public virtual void UpdateEqualsRightParenKey<TContext>(TContext context) where TContext : ICurrentExpressionContext, IGetKeyboard {
      var state = RightParenKeyUpdater.GetEqualsRightParenKeyState(context);
      var button = EqualsRightParenButton(context);
      if (button != null) {
        var oldText = button.Text;
        var newText = EqualsRightParenKeyText(state);
        if (newText != oldText) {
          button.Text = newText;
          string bitmapText = EqualsRightParenKeyBitmapPath(state);
          button.BitmapPath = bitmapText;
          button.Invalidate(Zenmerio.Common.Graphics.InvalidationType.Draw);
        }
      }
    }
  }
}
