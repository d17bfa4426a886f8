/*
 * Service over the IrrKlang library: Load returns an ISoundSource by name, which Play and GetSound
 * turn into an ISound.
 */
using ComponentFramework.Modules;
using IrrKlang;

namespace TroubleInEuclidea.Services {
    internal interface ISoundManager : IService {
        ISoundSource Load(string name);
        ISound Play(ISoundSource source);
        ISound Play(ISoundSource source, bool loop);
        ISound GetSound(ISoundSource source, bool loop, bool play);
        /// <summary>
        /// Write-only, with no getter.
        /// </summary>
        bool Paused { set; }
    }
}
