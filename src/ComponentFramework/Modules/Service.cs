namespace ComponentFramework.Modules
{
    /// <summary>
    /// Shared game state or logic; the core creates one of each and hands it to every
    /// [ServiceDependency] property of its interfaces' types.
    /// </summary>
    internal abstract class Service : IService
    {
        protected Service(ICore core)
        {
        }
    }
}
