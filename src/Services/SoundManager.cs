/*
 * Plays sounds through an irrKlang engine: Load reads each named WAV file from the Content folder
 * once and caches it by name, and Play and GetSound start 2D sounds from those sources.
 */
using System.Collections.Generic;
using System.IO;
using ComponentFramework;
using ComponentFramework.Modules;
using IrrKlang;

namespace TroubleInEuclidea.Services
{
    internal class SoundManager : Service, ISoundManager
    {
        private readonly ISoundEngine engine = new ISoundEngine();
        private readonly Dictionary<string, ISoundSource> sources = new Dictionary<string, ISoundSource>();

        public SoundManager(ICore core)
            : base(core)
        {
        }

        /// <summary>
        /// The sound in the file Content/name.wav, read once.
        /// </summary>
        public ISoundSource Load(string name)
        {
            ISoundSource source;
            // A repeated name returns the cached source without reading the file again; the key
            // comparison is case-sensitive.
            if (!sources.TryGetValue(name, out source))
            {
                source = engine.AddSoundSourceFromFile(Path.Combine("Content", name + ".wav"));
                sources.Add(name, source);
            }
            return source;
        }

        public ISound Play(ISoundSource source)
        {
            return Play(source, false);
        }

        public ISound Play(ISoundSource source, bool loop)
        {
            return GetSound(source, loop, true);
        }

        /// <summary>
        /// Starts the sound, paused unless it should play at once.
        /// </summary>
        public ISound GetSound(ISoundSource source, bool loop, bool play)
        {
            // Play2D's last argument means start paused, hence the negation; a paused ISound can
            // be resumed later through its Paused property.
            return engine.Play2D(source, loop, !play);
        }

        public bool Paused
        {
            // Write-only: pauses or resumes every sound the engine is playing at once.
            set { engine.SetAllSoundsPaused(value); }
        }
    }
}
