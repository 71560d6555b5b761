using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace InfiniteRunner.Game
{
    // handles background audio
    public class AudioManagerMainMenu : MonoBehaviour
    {
        public static AudioManagerMainMenu instance;
        public AudioClip backgroundMusicMainMenu;
        public AudioClip backgroundMusicGarage;
        public AudioClip backgroundMusicEpisode;
        public AudioClip backgroundMusicAhChicago; 

        // sound effects 

        public AudioClip clickSFX;
        public AudioClip transitionSFX;
        public AudioClip UpgradeSFX;
        public AudioClip BoughtSFX;


        // other audio params
        public float backgroundMusicVolume;
        public float soundEffectsVolume;

        // audio controllers
        private AudioSource backgroundAudio;
        private AudioSource[] soundEffectsAudio;


        private int nextSoundEffectsAudioIndex;

        private BackgroundMusicMainMenu currentBGMusic = BackgroundMusicMainMenu.none;

        /// <summary>
        /// Sources come from Camera.main, so the scene needs a camera tagged MainCamera with at
        /// least three AudioSources: background first, then two effect channels. Doing this in
        /// Awake lets other scripts request music from their Start.
        /// </summary>
        public void Awake() {

            instance = this;

            AudioSource[] sources = Camera.main.GetComponents<AudioSource>();
            backgroundAudio = sources[0];

            soundEffectsAudio = new AudioSource[2];
            soundEffectsAudio[0] = sources[1];
            soundEffectsAudio[1] = sources[2];
        }
        // called on scene opened
        public void Start()
        {
            // Runs after every Awake, so DataManager.instance has to exist by now.
            updateVolumes();
        }

        public void PlayBackgroundMusic(BackgroundMusicMainMenu soundEffect, bool play)
        {
            // Stopping also stops the episode intro and clears currentBGMusic, so a later request
            // for that same track plays it again.
            if (!play) {
                 StopCoroutine("playChicagoStartClip");
                 this.backgroundAudio.Stop();
                 currentBGMusic = BackgroundMusicMainMenu.none;
                return;
            }

            // A repeat request for the track already chosen returns here, so the track doesn't
            // restart from the beginning. Another track stops an episode intro still running.
            if (currentBGMusic == soundEffect) {
                return;
            }
            StopCoroutine("playChicagoStartClip");
             AudioClip clip = null;

            if (soundEffect == BackgroundMusicMainMenu.episode)
            {
                clip = backgroundMusicEpisode;
            }
            else if (soundEffect == BackgroundMusicMainMenu.garage)
            {
                clip = backgroundMusicGarage;
            }
            else if (soundEffect == BackgroundMusicMainMenu.mainmenu)
            {
                clip = backgroundMusicMainMenu;
            }

            if (soundEffect == BackgroundMusicMainMenu.episode)
            {
                // The intro always plays when nothing was chosen before; otherwise it plays about
                // one time in five, on a roll above 0.8.
                if (currentBGMusic == BackgroundMusicMainMenu.none || UnityEngine.Random.Range(0f, 1f) > 0.8f)
                {
                    backgroundAudio.Stop();
                    StartCoroutine("playChicagoStartClip");
                }
                else
                {
                    backgroundAudio.clip = clip;
                    backgroundAudio.loop = true;
                    backgroundAudio.Play();
                }
            }
            else
            {
                backgroundAudio.clip = clip;
                backgroundAudio.loop = true;
                backgroundAudio.Play();
            }
            

            currentBGMusic = soundEffect;
        }

        /// <summary>
        /// Plays the intro on an effect channel, then starts the looping episode track after 3.5
        /// seconds. A later request for another track, or a stop, cancels it.
        /// </summary>
        IEnumerator playChicagoStartClip()
        {
            PlaySoundEffect(SoundEffectsMainMenu.AhChicago);

            yield return new WaitForSeconds(3.5f);

            backgroundAudio.clip = backgroundMusicEpisode;
            backgroundAudio.loop = true;
            backgroundAudio.Play();
        }

        // plays a sound effect
        public void PlaySoundEffect(SoundEffectsMainMenu soundEffect)
        {
            AudioClip clip = null;
            float pitch = 1;

            // check which sound effect we want
            switch (soundEffect)
            {
                case SoundEffectsMainMenu.Click:
                    {
                        clip = clickSFX;

                        break;
                    }

                case SoundEffectsMainMenu.TransitionSFX:
                    {
                        clip = transitionSFX;

                        break;
                    }
                case SoundEffectsMainMenu.UpgradeSFX:
                    {
                         clip = UpgradeSFX;

                        break;
                    }
                case SoundEffectsMainMenu.BoughtSFX:
                    {
                         clip = BoughtSFX;

                        break;
                    }
                case SoundEffectsMainMenu.AhChicago:
                    {
                         clip = backgroundMusicAhChicago;

                        break;
                    }
            }

            // don't play a sound if the audio source is missing
            if(soundEffectsAudio[this.nextSoundEffectsAudioIndex] == null)
            {
                return;
            }

            soundEffectsAudio[this.nextSoundEffectsAudioIndex].pitch = pitch;
            soundEffectsAudio[this.nextSoundEffectsAudioIndex].clip = clip;
            soundEffectsAudio[this.nextSoundEffectsAudioIndex].Play();

            nextSoundEffectsAudioIndex = (nextSoundEffectsAudioIndex + 1) % soundEffectsAudio.Length;
        }

        // update volumes dependent on the datamanager options
        public void updateVolumes()
        {
            // Re-reads the toggles on every call. Music is muted by volume only, so the track
            // keeps running silently.
            if (DataManager.instance.getAudioMusicOn())
            {
                this.backgroundAudio.volume = Mathf.Clamp01(backgroundMusicVolume);
            }
            else
            {
                this.backgroundAudio.volume = 0f;
            }
            
            foreach (AudioSource audio in soundEffectsAudio)
            {
                audio.volume = DataManager.instance.getAudioSFXOn() ? Mathf.Clamp01(soundEffectsVolume) : 0f;
            }
            
        }
    }
}
