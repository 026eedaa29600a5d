namespace A
{
    using System.Collections.Generic;

    /// <summary>
    /// The undo manager (Instance): keeps the undo records the editor, the cast panel and the media
    /// track add, takes them back and redoes them, and remembers which record was on top when the
    /// project was last saved.
    /// </summary>
    public sealed class UndoManager
    {
        public static readonly UndoManager Instance = new UndoManager();

        private readonly Stack<UndoAction> undoStack = new Stack<UndoAction>();
        private readonly Stack<UndoAction> redoStack = new Stack<UndoAction>();
        // The record on top of the undo stack at the last save; null is the empty stack, a record on
        // neither stack a project never saved.
        private UndoAction savePoint;

        public event UndoStackChangedHandler StackChanged;

        private UndoManager()
        {
        }

        public void Add(UndoAction action)
        {
            undoStack.Push(action);
            redoStack.Clear();
            OnStackChanged();
        }

        public void Undo()
        {
            if (undoStack.Count > 0)
            {
                UndoAction action = undoStack.Pop();
                redoStack.Push(action);
                // The stacks are moved first, so the record's handler sees IsAtSavePoint after
                // the step.
                action.Run(false);
                OnStackChanged();
            }
        }

        public void Redo()
        {
            if (redoStack.Count > 0)
            {
                UndoAction action = redoStack.Pop();
                undoStack.Push(action);
                action.Run(true);
                OnStackChanged();
            }
        }

        /// <summary>
        /// True when there is nothing to undo.
        /// </summary>
        public bool IsUndoStackEmpty()
        {
            return undoStack.Count == 0;
        }

        /// <summary>
        /// True when there is nothing to redo.
        /// </summary>
        public bool IsRedoStackEmpty()
        {
            return redoStack.Count == 0;
        }

        /// <summary>
        /// The name of the step Undo takes back.
        /// </summary>
        public string UndoDescription()
        {
            return undoStack.Count > 0 ? undoStack.Peek().Description : string.Empty;
        }

        /// <summary>
        /// The name of the step Redo does again.
        /// </summary>
        public string RedoDescription()
        {
            return redoStack.Count > 0 ? redoStack.Peek().Description : string.Empty;
        }

        public bool IsAtSavePoint()
        {
            return Top() == savePoint;
        }

        /// <summary>
        /// Marks the present state as saved.
        /// </summary>
        public void MarkSaved()
        {
            savePoint = Top();
        }

        /// <summary>
        /// Marks the present state as never saved (a new import): no undo or redo reaches a save point.
        /// </summary>
        public void ClearSavePoint()
        {
            savePoint = new UndoAction();
        }

        /// <summary>
        /// Forgets every record, as a project is closed.
        /// </summary>
        public void Clear()
        {
            undoStack.Clear();
            redoStack.Clear();
            savePoint = null;
            OnStackChanged();
        }

        private UndoAction Top()
        {
            return undoStack.Count > 0 ? undoStack.Peek() : null;
        }

        private void OnStackChanged()
        {
            UndoStackChangedHandler handler = StackChanged;
            if (handler != null)
            {
                handler(this);
            }
        }
    }

    /// <summary>
    /// One undo record: its menu name, the values its Apply handler needs, and the handler that
    /// takes the step back (redo false) or does it again (redo true).
    /// </summary>
    public sealed class UndoAction
    {
        public string Description { get; set; }
        public object Data { get; set; }

        public event UndoRedoHandler Apply;

        internal void Run(bool redo)
        {
            UndoRedoHandler handler = Apply;
            if (handler != null)
            {
                handler(this, redo);
            }
        }
    }
}
