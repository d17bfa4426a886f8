/*
 * Marker interface: the core registers each service under every interface that extends this one.
 */
namespace ComponentFramework.Modules
{
    internal interface IService
    {
    }
}
