using System;
using System.Windows.Input;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// A command that glues the commanding engine to an action.
    /// </summary>
    public class NFUncertCalcUpdateCommand : ICommand
    {
        /// <summary>
        /// Private variables
        /// </summary>
        private Action m_Action;
        /// <summary>
        /// canExecute must not be null, because CanExecute calls it without a check. A null action
        /// only makes Execute do nothing.
        /// </summary>
        private Func<Boolean> m_CanExecuteFunc;
        private Boolean m_CanExecute = true;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="action">The delegate that will be invoked when the commandhandler is called. Typically an owning viewModel's method.</param>
        /// <param name="canExecute">The delegate will be invoked when the commandhandler is called to determine if this command can execute.</param>
        public NFUncertCalcUpdateCommand(Action action, Func<Boolean> canExecute)
        {
            m_Action = action;
            m_CanExecuteFunc = canExecute;
        }

        /// <summary>
        /// This event is raised whenever we want to force the execution status of a command to be evaluated.
        /// Note that this should only be raised when something internal to a command has changed such that its execution status should change.
        /// The general use case is to register a delegate with CommandManager.RequerySuggested to be raised.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Subscriptions are forwarded to CommandManager.RequerySuggested, so WPF re-queries
            // CanExecute on its own cues such as focus and input changes. This command has no way
            // to raise the event by itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        public void Execute(object parameter)
        {
            if (m_Action != null)
            {
                m_Action();
            }
        }

        /// <summary>
        /// This method when called determines if the command is able to execute.
        /// </summary>
        public Boolean CanExecute(Object parameter)
        {
            // The cached value is overwritten on every call, so the result always equals the
            // delegate's current answer.
            Boolean canExec = m_CanExecuteFunc();
            if (canExec != m_CanExecute)
            {
                m_CanExecute = canExec;
            }

            return m_CanExecute;
        }
    }
}
