namespace Priteza.Framework.Module.Operations
{
    /// <summary>
    /// The body of an operation: takes the caller's arguments, returns the result (null for void).
    /// </summary>
    public delegate object OperationHandler(params object[] args);

    /// <summary>
    /// An operation a module offers to the others, found by its exact key (its signature text).
    /// </summary>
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
            return Handler(args ?? new object[0]);
        }

        public override string ToString()
        {
            return Key;
        }
    }
}
