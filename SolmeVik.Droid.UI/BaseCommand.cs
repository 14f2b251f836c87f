using Android.Views;
using System;

namespace SolmeVik.Droid.UI
{
    /// <summary>
    /// Toolbar call back class to handle toolbar buttons 
    /// </summary>
    public class BaseCommand : System.Windows.Input.ICommand
    {
        /// <summary>
        /// Action
        /// </summary>
        private System.Action action;
        /// <summary>
        /// EventHandler
        /// </summary>
        public event EventHandler CanExecuteChanged;
        /// <summary>
        /// backing field used to manage our "can query" related state
        /// </summary>
        private bool _enabled = true;
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="action">function to call on execute</param>
        public BaseCommand(Action action)
        {
            this.action = action;
        }

        /// <summary>
        /// status checker method
        /// </summary>
        /// <param name="parameter">param</param>
        /// <returns>status flag</returns>
        public bool CanExecute(object parameter)
        {
            // The parameter is ignored; the result depends only on _enabled.
            return _enabled;
        }

        /// <summary>
        /// Execute handler
        /// </summary>
        /// <param name="parameter">param</param>
        public void Execute(object parameter)
        {
            // Raises CanExecuteChanged on every execute, even when the command is already enabled.
            SetCanQuery(true);
            // The constructor stores action without a null check, so a null action throws a
            // NullReferenceException here.
            action();
        }

        /// <summary>
        /// Method to set the enable and disable properties
        /// </summary>
        /// <param name="newState">enable state</param>
        private void SetCanQuery(bool newState)
        {
            _enabled = newState;
            // Raised after the field is updated, so handlers calling CanExecute see the new state.
            CanExecuteChanged?.Invoke(this, new EventArgs());
        }
    }
}
