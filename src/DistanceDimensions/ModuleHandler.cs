namespace DistanceDimensions
{
    /// <summary>The entry of a module of the program (the module's name is its handler's).</summary>
    public abstract class ModuleHandler
    {
        public virtual string Name
        {
            get { return GetType().Namespace; }
        }
    }
}
