/*
 * Checks SoundManager through the IrrKlang ISoundEngine in this program, which prints one line for
 * each sound it plays. Console.Out is swapped for a StringWriter so those lines can be read. It is
 * restored in finally so that a failing assertion doesn't leave later output captured.
 */
using System;
using System.IO;
using Xunit;

namespace TroubleInEuclidea.Tests
{
    public class SoundTests
    {
        [Fact]
        public void ASoundIsLoadedOnceFromItsFilePlaysAndFollowsPause()
        {
            using (var game = new GameRun())
            {
                var sounds = game.State.SoundManager;
                var played = new StringWriter();
                var console = Console.Out;
                Console.SetOut(played);
                try
                {
                    // Loading a name twice gives the same sound source object.
                    var beep = sounds.Load("beep4");
                    Assert.Same(beep, sounds.Load("beep4"));
                    sounds.Play(beep);
                    var loop = sounds.Play(sounds.Load("buzz2"), true);
                    var booster = sounds.GetSound(sounds.Load("booster"), true, false);
                    // A name maps to a .wav file in the Content folder, as the printed path shows.
                    Assert.Contains(Path.Combine("Content", "beep4.wav"), played.ToString());
                    Assert.False(loop.Paused);
                    // GetSound with these arguments is expected to give a sound that starts
                    // paused.
                    Assert.True(booster.Paused);

                    booster.Paused = false;
                    // Pausing the manager pauses every sound, including one unpaused by hand, and
                    // resuming it resumes both.
                    sounds.Paused = true;
                    Assert.True(loop.Paused);
                    Assert.True(booster.Paused);
                    sounds.Paused = false;
                    Assert.False(loop.Paused);
                    Assert.False(booster.Paused);

                    // A name with no file fails at Load with a FileNotFoundException that names
                    // missing.wav.
                    var missing = Assert.Throws<FileNotFoundException>(() => sounds.Load("missing"));
                    Assert.Contains("missing.wav", missing.Message);
                }
                finally
                {
                    Console.SetOut(console);
                }
            }
        }
    }
}
