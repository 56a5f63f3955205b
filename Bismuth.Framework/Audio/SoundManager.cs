/*
 * Plays the game's XACT sounds: it loads the audio engine settings, the wave bank and the sound
 * bank and hands out their cues by name. The game updates it once a frame.
 */
using Microsoft.Xna.Framework.Audio;

namespace Bismuth.Framework.Audio
{
    public class SoundManager
    {
        private readonly AudioEngine _audioEngine;
        private readonly WaveBank _waveBank;
        private readonly SoundBank _soundBank;

        public SoundManager(string settingsFile, string waveBankFile, string soundBankFile)
        {
            _audioEngine = new AudioEngine(settingsFile);
            _waveBank = new WaveBank(_audioEngine, waveBankFile);
            _soundBank = new SoundBank(_audioEngine, soundBankFile);
        }

        public Cue GetCue(string name)
        {
            return _soundBank.GetCue(name);
        }

        public void Update()
        {
            _audioEngine.Update();
        }
    }
}
