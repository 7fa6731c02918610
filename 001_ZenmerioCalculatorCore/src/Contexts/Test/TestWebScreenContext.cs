/*
 * Provides a test web screen titled "Web Test". The factory builds it around a simple model titled
 * "Hello" that shows a blank page. The title sequence has exactly one entry and is produced afresh
 * on each read.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Contexts.Test {
  public class TestWebScreenContext : WebScreenContext {
    public static IEnumerable<String> PossibleTitles { get { yield return "Web Test"; } }
    public TestWebScreenContext(WebScreenModel model)
      : base(() => PossibleTitles, model) { }
  }
  static class TestWebScreenContexts {
    public static WebScreenContext Simple() { return new TestWebScreenContext(TestWebScreenModels.Simple()); }
  }
  public static class TestWebScreenModels {
    public static WebScreenModel Simple() { return WebScreenModels.FromStrings("Hello", "about:blank", null); }
  }
}
