using System;
using System.Collections.Generic;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.Module.Operations
{
    /// <summary>
    /// Keeps the registered operations by their exact key and runs them on request.
    /// </summary>
    public class OperationManager
    {
        private readonly Dictionary<string, Operation> m_operations = new Dictionary<string, Operation>(StringComparer.Ordinal);
        private readonly List<Operation> m_order = new List<Operation>();

        /// <summary>Raised after an operation has been registered.</summary>
        public event EventHandler OperationsChanged;

        /// <summary>The registered operations in the order of registration.</summary>
        public IEnumerable<Operation> Operations
        {
            get { return m_order.AsReadOnly(); }
        }

        /// <summary>Registers the operation under its key; a later registration of the same key replaces the earlier one.</summary>
        public void Register(Operation operation)
        {
            if (operation == null)
                throw new ArgumentNullException(nameof(operation));
            Operation previous;
            if (m_operations.TryGetValue(operation.Key, out previous))
                m_order[m_order.IndexOf(previous)] = operation;
            else
                m_order.Add(operation);
            m_operations[operation.Key] = operation;
            OperationsChanged?.Invoke(this, EventArgs.Empty);
        }

        public Operation GetOperation(string key)
        {
            Operation operation;
            return key != null && m_operations.TryGetValue(key, out operation) ? operation : null;
        }

        /// <summary>
        /// Runs the operation registered under the key and returns its result. An unknown key is reported
        /// through the ErrorManager and gives null.
        /// </summary>
        public object Execute(string key, params object[] args)
        {
            Operation operation = GetOperation(key);
            if (operation == null)
            {
                ErrorManager.Report("OperationManager::Execute", "Unknown operation: " + key, false, true, string.Empty);
                return null;
            }
            return operation.Invoke(args);
        }
    }
}
