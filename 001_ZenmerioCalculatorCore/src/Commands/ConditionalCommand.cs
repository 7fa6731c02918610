/*
 * Runs a command chosen at run time: each execution asks the stored getter for a command for the
 * current context, and runs it with update only if that command says it can execute with the given
 * data. Undoing through this wrapper throws.
 */
using Zenmerio.Common.Contexts;
using System;

using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;

using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
  internal class ConditionalCommand : CommandBase<IActionContext>
  {
    public ConditionalCommand(Func<IActionContext, IGenericCommand> commandGetter)
    {
      this.CommandGetter = commandGetter;
    }

    public Func<IActionContext, IGenericCommand> CommandGetter { get; set; }

    protected override void Execute(IActionContext context, object data)
    {
      // The getter is read into a local once, so the call below uses a single delegate value.
      var getter = CommandGetter;
      var command = getter(context);
      if (command.CanExecute(context, data))
        command.ExecuteAndUpdate(context, data);
    }

    public override void UndoImplementation(IActionContext context, object data)
    {
      throw new BreakingException();
    }

  }
}
