using System;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace GUIs.Raw.Host
{
    /// <summary>
    /// Keeps the designer's undo units on an undo and a redo stack.
    /// </summary>
    internal class HostUndoEngine : UndoEngine
    {
        private readonly Stack<UndoUnit> _undoUnits = new Stack<UndoUnit>();
        private readonly Stack<UndoUnit> _redoUnits = new Stack<UndoUnit>();

        public HostUndoEngine(IServiceProvider provider) : base(provider)
        {
        }

        protected override void AddUndoUnit(UndoUnit unit)
        {
            _undoUnits.Push(unit);
            _redoUnits.Clear();
        }

        public void Undo()
        {
            if (_undoUnits.Count == 0)
                return;
            UndoUnit unit = _undoUnits.Pop();
            unit.Undo();
            _redoUnits.Push(unit);
        }

        public void Redo()
        {
            if (_redoUnits.Count == 0)
                return;
            // an undone unit redoes its changes on the next Undo call
            UndoUnit unit = _redoUnits.Pop();
            unit.Undo();
            _undoUnits.Push(unit);
        }
    }
}
