/*
 * Provides undo handling strategies and a two-stack undo manager. UndoHandling acts only on
 * targets that implement IUndoRedo and returns false for any other target. UndoManager treats the
 * end of each list as the top of its stack. Undo moves the caller's current state onto the redo
 * stack and redo does the reverse, while recording a new state clears the redo history.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using Zenmerio.Common.Actions;

namespace Zenmerio.Common.Contexts {

    public static class UndoHandlings {
        public static UndoHandling None { get; } = new PUndo.None();
        public static UndoHandling Snapshot { get; } = new PUndo.Snapshot();
        public static UndoHandling Reset { get; } = new PUndo.Reset();
    }
    public abstract class UndoHandling {
        public bool HandleUpdate(object target) {
            bool r = false;
            IUndoRedo undo = target as IUndoRedo;
            if (undo != null) {
                r = DoHandleUpdate(undo);
            }
            return r;
        }

        public abstract bool HasSomethingToUndo();
        protected abstract bool DoHandleUpdate(IUndoRedo target);
    }

    public class UndoManager :  IReset {
        List<object> UndoStack = new List<object>();
        List<object> RedoStack = new List<object>();

        public object TryUndo(object currentState) {
            var undoStack = UndoStack;
            // LastOrDefault gives null on an empty stack, so a null result means there is nothing
            // to undo and both stacks stay unchanged.
            object r = undoStack.LastOrDefault();
            if(r != null) {
                undoStack.RemoveAt(undoStack.Count - 1);
                // The caller's current state goes onto the redo stack so TryRedo can return to it.
                RedoStack.Add(currentState);
            }
            return r;
        }
        public object TryRedo(object currentState) {
            var redoStack = RedoStack;
            object r = redoStack.LastOrDefault();
            if (r != null) {
                redoStack.RemoveAt(redoStack.Count - 1);
                UndoStack.Add(currentState);
            }
            return r;
        }

        public object PeekUndo() {
            return UndoStack.LastOrDefault();
        }
        public object PeekRedo() {
            return RedoStack.LastOrDefault();
        }

        public bool CanUndo() {
            return UndoStack.Count > 0;
        }
        public bool CanRedo() {
            return RedoStack.Count > 0;
        }

        public void AddUndoState(object state) {
            // A new state discards the redo branch. Example: undo holds [A,B]; TryUndo(cur)
            // returns B, leaving undo [A] and redo [cur]; AddUndoState(C) then gives undo [A,C]
            // and an empty redo stack, so CanRedo is false.
            RedoStack.Clear();
            UndoStack.Add(state);
        }
        public void Reset() {
            UndoStack.Clear();
            RedoStack.Clear();
        }
    }
}
