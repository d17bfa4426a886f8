/*
 * The part of the core that components receive: the engine, the settings, exiting, and loading and
 * unloading components.
 */
using ComponentFramework.Modules;
using MTV3D65;

namespace ComponentFramework
{
    internal interface ICore
    {
        TVEngine Engine { get; }
        Settings Settings { get; }

        void Exit();
        void LoadComponent(Component component);
        void UnloadComponent(Component component);
        T CreateAndLoadComponent<T>() where T : Component;
    }
}
