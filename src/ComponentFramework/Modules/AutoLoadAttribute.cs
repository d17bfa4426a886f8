using System;

namespace ComponentFramework.Modules
{
    /// <summary>
    /// Marks a component that the core loads when the game starts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal class AutoLoadAttribute : Attribute
    {
    }
}
