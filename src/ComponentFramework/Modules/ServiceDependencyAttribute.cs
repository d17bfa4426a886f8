using System;

namespace ComponentFramework.Modules
{
    /// <summary>
    /// Marks a public property that the core sets to the registered service of its type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    internal class ServiceDependencyAttribute : Attribute
    {
    }
}
