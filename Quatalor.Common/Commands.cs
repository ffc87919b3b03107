using System;

namespace Quatalor.Common
{
    /// <summary>
    /// An action that can be run later, e.g. from an undo stack.
    /// </summary>
    public interface ICommand
    {
        /// <summary>Runs the command.</summary>
        void Execute();
    }

    /// <summary>
    /// A command that runs an action on a target.
    /// </summary>
    public class Command<T> : ICommand
    {
        private readonly T _target;
        private readonly Action<T> _action;

        /// <summary>
        /// Creates a command that runs <paramref name="action"/> on <paramref name="target"/>.
        /// </summary>
        public Command(T target, Action<T> action)
        {
            _target = target;
            _action = action;
        }

        /// <summary>Runs the action on the target.</summary>
        public void Execute()
        {
            _action(_target);
        }
    }
}
