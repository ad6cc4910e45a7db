/*
 * Wraps a handler that takes loose arguments under a string key, so OperationManager can register
 * operations and invoke them by key.
 */
namespace Priteza.Framework.Module.Operations
{
    public delegate object OperationHandler(params object[] args);

    public class Operation
    {
        public Operation(string key, OperationHandler handler, string description)
        {
            Key = key;
            Handler = handler;
            Description = description;
        }

        public string Key { get; }

        public OperationHandler Handler { get; }

        public string Description { get; }

        public object Invoke(params object[] args)
        {
            // A null argument array is replaced by an empty one, so handlers never receive null as
            // the array itself.
            return Handler(args ?? new object[0]);
        }

        public override string ToString()
        {
            return Key;
        }
    }
}
