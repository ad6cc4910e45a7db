/*
 * Registry of operations keyed by exact, case-sensitive strings, which also remembers registration
 * order for listing. Operations are registered here, then looked up or run by key, and listeners
 * are told of each registration.
 */
using System;
using System.Collections.Generic;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.Module.Operations
{
    public class OperationManager
    {
        private readonly Dictionary<string, Operation> m_operations = new Dictionary<string, Operation>(StringComparer.Ordinal);
        private readonly List<Operation> m_order = new List<Operation>();

        public event EventHandler OperationsChanged;

        public IEnumerable<Operation> Operations
        {
            // A read-only view over the live list, so it also shows operations registered later.
            get { return m_order.AsReadOnly(); }
        }

        public void Register(Operation operation)
        {
            if (operation == null)
                throw new ArgumentNullException(nameof(operation));
            Operation previous;
            // Re-registering a key replaces the old operation in its original slot, so order and
            // count stay stable; registering A, B, then a new A leaves A, B.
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
            // A null or unknown key gives null instead of throwing.
            return key != null && m_operations.TryGetValue(key, out operation) ? operation : null;
        }

        public object Execute(string key, params object[] args)
        {
            Operation operation = GetOperation(key);
            if (operation == null)
            {
                // An unknown key is reported and yields null, the same result a handler returning
                // null gives.
                ErrorManager.Report("OperationManager::Execute", "Unknown operation: " + key, false, true, string.Empty);
                return null;
            }
            return operation.Invoke(args);
        }
    }
}
