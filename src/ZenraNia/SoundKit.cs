using UnityEngine;

namespace ZenraNia {
    /// <summary>
    /// One AudioSource per channel. Music plays only while the music preference is on, SFX and voice
    /// only while the sound preference is on; both preferences are kept in PlayerPrefs, on by default.
    /// </summary>
    public class SoundKit : MonoBehaviour {
        const string soundPreferenceKey = "SoundPreference";
        const string musicPreferenceKey = "MusicPreference";

        AudioSource[] channels;

        void Awake() {
            channels = new AudioSource[3];
            for (int i = 0; i < channels.Length; i++) {
                channels[i] = gameObject.AddComponent<AudioSource>();
            }
        }

        public void PlayClip(AudioClip clip, SoundKitChannel channel) {
            if (channel == SoundKitChannel.MUSIC_CHANNEL) {
                // The clip is kept while music is off, so turning music on again plays it.
                channels[(int)channel].clip = clip;
                if (GetMusicPreference()) {
                    channels[(int)channel].Play();
                }
            } else if (GetSoundPreference()) {
                channels[(int)channel].PlayOneShot(clip);
            }
        }

        public bool GetSoundPreference() {
            return PlayerPrefs.GetInt(soundPreferenceKey, 1) == 1;
        }

        public bool GetMusicPreference() {
            return PlayerPrefs.GetInt(musicPreferenceKey, 1) == 1;
        }

        public void ToggleSoundPreference() {
            PlayerPrefs.SetInt(soundPreferenceKey, GetSoundPreference() ? 0 : 1);
        }

        public void ToggleMusicPreference() {
            PlayerPrefs.SetInt(musicPreferenceKey, GetMusicPreference() ? 0 : 1);
            AudioSource music = channels[(int)SoundKitChannel.MUSIC_CHANNEL];
            if (!GetMusicPreference()) {
                music.Stop();
            } else if (music.clip != null) {
                music.Play();
            }
        }
    }
}
