/*
 * Drives the in-game audio through five AudioSource components on one object: a looping music
 * channel, a motorbike engine channel and three sound-effect channels used in rotation. Other code
 * calls the static instance to request music, engine states and effects. Those calls mostly set
 * clips and flags, while Update runs the fades each frame. It lowers a paused channel's volume by
 * audioFadeSpeed per second until it reaches zero and then pauses it, or raises the music back
 * toward backgroundMusicVolume. Engine clips do not loop, so Update keeps requesting the Going
 * state whenever the unpaused engine source stops. The player's music and effects switches are
 * read from DataManager in updateVolumes, which Start calls once the sources are assigned.
 */
using System;
using UnityEngine;
namespace InfiniteRunner.Game
{
    // handles background audio
    public class AudioManagerInGame : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake to the instance that woke most recently. Methods that touch sources only
        /// work after Start has assigned them.
        /// </summary>
        public static AudioManagerInGame instance;
        /// <summary>
        /// Starts true. Start only loads the music clip, so the music channel stays unplayed until
        /// PlayBackgroundMusic(true) clears this flag.
        /// </summary>
        private bool pauseBackgroundAudio = true;
        /// <summary>
        /// While true, Update fades the engine source out and pauses it. SetMotorbikeState clears
        /// it for every state except Off.
        /// </summary>
        private bool pauseBikeAudio = true;
        /// <summary>
        /// Gates the effect-channel fade in Update. Only channels whose soundEffectsAudioPause
        /// entry is also true are faded, so starting true does not by itself silence effects.
        /// </summary>
        private bool pauseAudio = true;
        /// <summary>
        /// Swapped in by StartReviveMusic; BackToNormalMusic restores backgroundMusic.
        /// </summary>
        public AudioClip backgroundMusicRevive;
        public AudioClip backgroundMusic;
        /// <summary>
        /// Replaces backgroundMusic in Start when the season theme is Christmas, so later calls to
        /// BackToNormalMusic also use it.
        /// </summary>
        public AudioClip backgroundMusicChristmas;
        public AudioClip backgroundMusicBoss; 

        // sound effects 
        public AudioClip obstacleCollision;
        public AudioClip coinCollection;
        public AudioClip hotdogCollection;
        public AudioClip powerUpCollection;
        public AudioClip gameOver;
        public AudioClip guiTap;
        public AudioClip motorBikeRev1;
        public AudioClip BoughtSFX;
        public AudioClip clickSFX;

        public AudioClip crashLowObstacleSFX;
        public AudioClip crashHighObstacleSFX;
        public AudioClip crashCarObstacleSFX;

        public AudioClip explosionGoonsSFX;

        /// <summary>
        /// Three hit clips for each selectable character index 0, 1 and 2. PlaySoundEffect picks
        /// one at random for the selected character.
        /// </summary>
        public AudioClip Throttle_GoonsHitSFX1;
        public AudioClip Throttle_GoonsHitSFX2;
        public AudioClip Throttle_GoonsHitSFX3;
        public AudioClip Modo_GoonsHitSFX1;
        public AudioClip Modo_GoonsHitSFX2;
        public AudioClip Modo_GoonsHitSFX3;
        public AudioClip Vinnie_GoonsHitSFX1;
        public AudioClip Vinnie_GoonsHitSFX2;
        public AudioClip Vinnie_GoonsHitSFX3;

        /// <summary>
        /// Death clips grouped by character index. PlaySoundEffect draws between the first two of
        /// each group.
        /// </summary>
        public AudioClip Throttle_DiesSFX1;
        public AudioClip Throttle_DiesSFX2;
        public AudioClip Throttle_DiesSFX3;
        public AudioClip Modo_DiesSFX1;
        public AudioClip Modo_DiesSFX2;
        public AudioClip Modo_DiesSFX3;
        public AudioClip Vinnie_DiesSFX1;
        public AudioClip Vinnie_DiesSFX2;
        public AudioClip Vinnie_DiesSFX3;        
        
        public AudioClip slideDownSquel;
        public AudioClip carCrash;
        public AudioClip trainCrossing;
        public AudioClip trainMovingFast;
        public AudioClip trainMovingSlow;
        public AudioClip trainMovingForward;
        public AudioClip fanfareSound;

        /// <summary>
        /// Engine clips grouped by state, each with one variant per character index 0 to 2, chosen
        /// in SetMotorbikeState.
        /// </summary>
        public AudioClip bikeStartEngine1;
        public AudioClip bikeStartEngine2;
        public AudioClip bikeStartEngine3;
        public AudioClip bikeGoing1;
        public AudioClip bikeGoing2;
        public AudioClip bikeGoing3;
        public AudioClip bikeSlowDownAtBend1;
        public AudioClip bikeSlowDownAtBend2;
        public AudioClip bikeSlowDownAtBend3;
        public AudioClip bikeTakeSpeed1;
        public AudioClip bikeTakeSpeed2;
        public AudioClip bikeTakeSpeed3;

        public AudioClip greasePitTricycle;
        public AudioClip goonsQuadSpeed1;
        public AudioClip goonsQuadSpeed2;

        public AudioClip laser1;
        public AudioClip laser2;

        /// <summary>
        /// PlaySoundEffect chooses between carPassing1 and carPassing2, and between traffic1 and
        /// traffic2, with even odds.
        /// </summary>
        public AudioClip carPassing1;
        public AudioClip carPassing2;
        public AudioClip carHornPassing1;
        public AudioClip policePassing1;
        public AudioClip ambulancePassing1;
        public AudioClip traffic1;
        public AudioClip traffic2;

        // other audio params
        public float backgroundMusicVolume;
        /// <summary>
        /// The engine source is set to this volume, clamped to 0..1, each time SetMotorbikeState
        /// starts a clip. Engine audio has no fade-in.
        /// </summary>
        public float motorBikeMusicVolume = 1;
        /// <summary>
        /// Target volume for the effect channels, clamped to 0..1 wherever it is applied.
        /// </summary>
        public float soundEffectsVolume;

        // how fast the audio will fade in / out
        public float audioFadeSpeed = 1;

        // audio controllers
        private AudioSource backgroundAudio;
        /// <summary>
        /// Sources are taken by position from GetComponents in Start: index 0 is music, 1 is the
        /// engine, and 2 to 4 are effects.
        /// </summary>
        private AudioSource motorBikeAudio;
        private bool motorBikeAudioPause = true;
        /// <summary>
        /// Three effect channels used round-robin. soundEffectsAudioPause holds a parallel flag per
        /// channel that marks it for fade-out.
        /// </summary>
        private AudioSource[] soundEffectsAudio;
        private bool[] soundEffectsAudioPause;
        /// <summary>
        /// Channel the next effect goes to, advanced after each effect that goes through the
        /// rotation.
        /// </summary>
        private int nextSoundEffectsAudioIndex;

        /// <summary>
        /// Last state passed to SetMotorbikeState.
        /// </summary>
        private MotorBikeSoundState motorbikeState;

        /// <summary>
        /// Time.time of the most recent coin sound, written by PlaySoundEffect.
        /// </summary>
        private float lastCoinTime; 

        /// <summary>
        /// Cached from DataManager by updateVolumes; holds its initial true until that first runs
        /// in Start.
        /// </summary>
        private bool audioMusicOn = true;
        private bool audioSFXOn = true;

        public void Awake() {

            // Only the static reference is set here. The sources are fetched in Start, so the
            // manager must not be used for playback before Start has run.
            instance = this;
        }
        // make the background audio play
        public void Update()
        {
            // check if music is on
            if (audioMusicOn)
            {

                // check if we should fade the audio out if we pause the game or something
                if (pauseBackgroundAudio)
                {

                    // if it's not faded all the way out yet fade it out
                    if (backgroundAudio.volume > 0)
                    {

                        // The fade step is Time.deltaTime × audioFadeSpeed per frame. With a speed
                        // of 1 at 50 frames per second, the volume drops 0.02 per frame, about one
                        // second from 1 to 0.
                        backgroundAudio.volume -= Time.deltaTime * audioFadeSpeed;
                    }
                    // if its faded all the way out pause the background audio
                    else if (backgroundAudio.isPlaying)
                    {

                        // Pause is reached only once the volume is no longer above zero, so the
                        // fade finishes before the channel stops.
                        backgroundAudio.Pause();
                    }
                }
                // if the audio is paused and we no longer want it paused unpause it
                else if (!backgroundAudio.isPlaying)
                {
                    // Runs when the flag is cleared and the source is not playing, including after
                    // the Pause above. The volume may still be near zero here, and the next branch
                    // raises it on later frames.
                    backgroundAudio.Play();
                }
                // check if the audio volume is all the way up, if it isn't fade it in
                else if (backgroundAudio.volume < backgroundMusicVolume)
                {
                    // Rises toward backgroundMusicVolume at the same per-frame rate as the
                    // fade-out.
                    backgroundAudio.volume += Time.deltaTime * audioFadeSpeed;
                }
            }

            // check if ingame audio is on
            if (audioSFXOn)
            {
                // check if bikeaudio should fade out
                if (pauseBikeAudio)
                {
                    // if it's not faded all the way out yet fade it out
                    if (motorBikeAudio.volume > 0)
                    {

                        // Same per-frame step as the music fade.
                        motorBikeAudio.volume -= Time.deltaTime * audioFadeSpeed;
                    }
                    // if its faded all the way out pause the motor bike audio
                    else if (motorBikeAudio.isPlaying)
                    {

                        // A paused source reports not playing. Clearing pauseBikeAudio later
                        // therefore makes updateMotorbikeState start the Going clip afresh rather
                        // than resume the old one.
                        motorBikeAudio.Pause();
                    }
                }
                else if (!pauseBikeAudio)
                {
                    // Engine clips are set not to loop, so this restarts the Going clip whenever
                    // the current one ends. That keeps the engine sounding after Starting, a bend
                    // or a speed-up.
                    updateMotorbikeState();
                }

                // check if sfx audio should fade out
                if (pauseAudio)
                {
                    // for  each sfx audio controller
                    for (int i = 0; i < soundEffectsAudio.Length; i++)
                    {
                        // PauseMusic(false) sets this for every channel, and PlaySoundEffect
                        // clears it for the one channel it uses, so an effect started after the
                        // pause is not faded.
                        if (soundEffectsAudioPause[i])
                        {
                            // if the sound effects for this controller are still faded in, then fade them put
                            if (soundEffectsAudio[i].volume > 0)
                            {
                                soundEffectsAudio[i].volume -= Time.deltaTime * audioFadeSpeed;
                            }
                            // pause them if they are already faded out
                            else if (soundEffectsAudio[i].isPlaying)
                            {
                                // Nothing here restores a faded channel's volume or resumes its
                                // sound. PlaySoundEffect sets the volume again when that channel
                                // is next used.
                                soundEffectsAudio[i].Pause();
                            }
                        }
                    }
                }
            }
        }
        public void Start()
        {
            // Needs at least five AudioSource components on this object, in this order. Fewer
            // makes the indexing below throw IndexOutOfRangeException.
            AudioSource[] sources = GetComponents<AudioSource>();
            backgroundAudio = sources[0];
            motorBikeAudio = sources[1];

            // The effect channel count is fixed at three here. PlaySoundEffect and Update use the
            // array length, so the rotation follows this size.
            soundEffectsAudio = new AudioSource[3];
            soundEffectsAudioPause = new bool[3];
            soundEffectsAudioPause[0] = false;
            soundEffectsAudioPause[1] = false;
            soundEffectsAudioPause[2] = false;
            soundEffectsAudio[0] = sources[2];
            soundEffectsAudio[1] = sources[3];
            soundEffectsAudio[2] = sources[4];

            // The theme swap happens before the clip is assigned and before BackToNormalMusic can
            // run, so every later use of backgroundMusic gets the seasonal clip.
            if (GameManager.instance.GetSeasonTheme == SeasonTheme.Christmas)
            {
                backgroundMusic = backgroundMusicChristmas;
            }
                
            // The clip is only loaded and set looping. It starts in Update once
            // PlayBackgroundMusic(true) clears pauseBackgroundAudio.
            backgroundAudio.clip = backgroundMusic;
            backgroundAudio.loop = true;

            // Clamp01 keeps the volume inside 0..1, so a setting of 1.4 becomes 1 and -0.2 becomes
            // 0.
            backgroundAudio.volume = Mathf.Clamp01(backgroundMusicVolume);

            // set the volumes of the sound effects audio controllers
            soundEffectsAudio[0].volume = Mathf.Clamp01(soundEffectsVolume);
            soundEffectsAudio[1].volume = Mathf.Clamp01(soundEffectsVolume);
            soundEffectsAudio[2].volume = Mathf.Clamp01(soundEffectsVolume);

            // Runs last because it writes volumes on the sources assigned above, and it sets them
            // to zero when the player has music or effects off.
            updateVolumes();
        }

        /// <summary>
        /// Update calls this each frame while engine audio is unpaused. isPlaying is false both
        /// when a non-looping clip has finished and when the source is paused, and either case
        /// starts the Going clip.
        /// </summary>
        public void updateMotorbikeState() {
            if (!motorBikeAudio.isPlaying) {
                this.SetMotorbikeState(MotorBikeSoundState.Going);
            }
        }
        /// <summary>
        /// Picks the engine clip for the state and the selected character index, then plays it at
        /// once at the engine volume, with no fade.
        /// </summary>
        public void SetMotorbikeState(MotorBikeSoundState newMotorbikeState) {
            // With effects off, no engine state is stored or played, and pauseBikeAudio keeps its
            // previous value.
            if (!this.audioSFXOn)
                return;

            motorbikeState = newMotorbikeState;
            AudioClip clip = null;
            
            
            // Cleared before the switch so every state but Off unpauses the engine. Off sets it
            // back below, which lets Update fade the source out.
            this.pauseBikeAudio = false;

            switch (motorbikeState)
            {
                case MotorBikeSoundState.Starting:
                    // Character index 0, 1 or 2 selects the variant; any other index leaves clip
                    // null.
                    if (DataManager.instance.GetSelectedCharacter() == 0)
                    {
                        clip = bikeStartEngine1;
                    }
                    else if (DataManager.instance.GetSelectedCharacter() == 1)
                    {
                        clip = bikeStartEngine2;
                    }
                    else if (DataManager.instance.GetSelectedCharacter() == 2)
                    {
                        clip = bikeStartEngine3;
                    }
                    break;
                case MotorBikeSoundState.Going:
                    if (DataManager.instance.GetSelectedCharacter() == 0)
                    {
                        clip = bikeGoing1;
                    }
                    else if (DataManager.instance.GetSelectedCharacter() == 1)
                    {
                        clip = bikeGoing2;
                    }
                    else if (DataManager.instance.GetSelectedCharacter() == 2)
                    {
                        clip = bikeGoing3;
                    }
                    break;
                case MotorBikeSoundState.SlowDownForBend:
                    if (DataManager.instance.GetSelectedCharacter() == 0)
                    {
                        clip = bikeSlowDownAtBend1;
                    }
                    else if (DataManager.instance.GetSelectedCharacter() == 1)
                    {
                        clip = bikeSlowDownAtBend2;
                    }
                    else if (DataManager.instance.GetSelectedCharacter() == 2)
                    {
                        clip = bikeSlowDownAtBend3;
                    }
                    break;
                case MotorBikeSoundState.IncreaseSpeed:
                    if (DataManager.instance.GetSelectedCharacter() == 0)
                    {
                        clip = bikeTakeSpeed1;
                    }
                    else if (DataManager.instance.GetSelectedCharacter() == 1)
                    {
                        clip = bikeTakeSpeed2;
                    }
                    else if (DataManager.instance.GetSelectedCharacter() == 2)
                    {
                        clip = bikeTakeSpeed3;
                    }
                    break;
                // Off chooses no clip. The flag it sets makes Update fade the source and then
                // pause it.
                case MotorBikeSoundState.Off:
                    this.pauseBikeAudio = true;
                    break;
                // Any other state gets the same clips as Starting.
                default:
                    if (DataManager.instance.GetSelectedCharacter() == 0)
                    {
                        clip = bikeStartEngine1;
                    }
                    else if (DataManager.instance.GetSelectedCharacter() == 1)
                    {
                        clip = bikeStartEngine2;
                    }
                    else if (DataManager.instance.GetSelectedCharacter() == 2)
                    {
                        clip = bikeStartEngine3;
                    }
                    break;
            }

            // Pitch is reset to 1 on every call, so each clip plays at normal speed.
            float pitch = 1;

            this.motorBikeAudioPause = false;

            this.motorBikeAudio.pitch = pitch;
            this.motorBikeAudio.clip = clip;
            this.motorBikeAudio.volume = Mathf.Clamp01(this.motorBikeMusicVolume);
            // Looping stays off so updateMotorbikeState can follow any clip with the Going clip
            // once it ends.
            this.motorBikeAudio.loop = false;

            // Play stops whatever engine clip was sounding on this source and starts the new one
            // from its beginning.
            this.motorBikeAudio.Play();
        }

        /// <summary>
        /// Switches the music channel to the revive track and starts it at once rather than fading,
        /// at zero volume when music is off. It leaves pauseBackgroundAudio unchanged, so if that
        /// flag is set, Update fades this track out again.
        /// </summary>
        public void StartReviveMusic()
        {
            backgroundAudio.clip = backgroundMusicRevive;
            backgroundAudio.loop = true;

            // play background music
            backgroundAudio.volume = audioMusicOn ? Mathf.Clamp01(backgroundMusicVolume) : 0;
            backgroundAudio.Play();
        }

        /// <summary>
        /// Returns to backgroundMusic, the Christmas clip if Start swapped it, and restarts it from
        /// the beginning at the set volume, or at zero when music is off.
        /// </summary>
        public void BackToNormalMusic()
        {
            backgroundAudio.clip = backgroundMusic;
            backgroundAudio.loop = true;

            // play background music
            backgroundAudio.volume = audioMusicOn ? Mathf.Clamp01(backgroundMusicVolume) : 0;
            backgroundAudio.Play();
        }

        // pauses / plays all in game music, unpausing when play is true
        public void PauseMusic(bool play)
        {
            // Only takes effect through Update, which runs the engine and effect fades only while
            // effects are on.
            if (play)
            {
                // Resuming clears only the two shared flags. Per-channel flags stay set until
                // PlaySoundEffect reuses each channel, and faded channels are not restarted.
                this.pauseAudio = false;
                // Unpausing the engine makes Update call updateMotorbikeState, which starts the
                // Going clip because the paused source is not playing.
                this.pauseBikeAudio = false;
            }
            else
            {
                this.pauseAudio = true;
                this.pauseBikeAudio = true;

                // Marks all three channels, including one started just before, so each fades out.
                // From volume 1 at a fade speed of 1 this takes about one second.
                for (int i = 0; i < this.soundEffectsAudio.Length; i++)
                {
                    this.soundEffectsAudioPause[i] = true;
                }
            }
            
        }

        /// <summary>
        /// Only sets the flag. The fade, Pause and Play happen over later frames in Update, and
        /// only while music is on.
        /// </summary>
        public void PlayBackgroundMusic(bool play)
        {
            if (play)
            {
                this.pauseBackgroundAudio = false;
            }
            else
            {
                this.pauseBackgroundAudio = true;
            }
        }


        // this plays sound effects on the next of the 3 sound effects audio controllers in turn
        public AudioSource PlaySoundEffect(SoundEffects soundEffect)
        {
            // With effects off, nothing plays and null is returned, so callers must handle a null
            // source.
            if (!this.audioSFXOn)
                return null;

            // One-shot effects use PlayOneShot, so they do not cut off what the channel is already
            // playing.
            bool isOneShot = false;
            AudioClip clip = null;
            float pitch = 1;

            // check which sound effect we want
            switch (soundEffect)
            {
                case SoundEffects.Fanfare:
                    {
                        clip = fanfareSound;
                        break;
                    }
                case SoundEffects.MotorBikeRev1SoundEffect:
                    {
                        clip = motorBikeRev1;

                        break;
                    }
                // This case and the power-up, game-over and GUI-tap cases return null without
                // playing anything.
                case SoundEffects.ObstacleCollisionSoundEffect:
                    {
                        return null;
                    }
                case SoundEffects.CarPassing1:
                    {
                        // A uniform draw above 0.5 picks the first clip, so each clip plays about
                        // half the time.
                        if(UnityEngine.Random.Range(0f, 1f) > 0.5)
                            clip = carPassing1;
                        else
                            clip = carPassing2;
                        break;
                    }
                case SoundEffects.Traffic:
                    {
                        if(UnityEngine.Random.Range(0f, 1f) > 0.5)
                            clip = traffic1;
                        else
                            clip = traffic2;
                        break;
                    }
                
                case SoundEffects.CrashLowObstacle:
                    {
                        clip = crashLowObstacleSFX;
                        break;
                    }
                case SoundEffects.CrashHighObstacle:
                    {
                        clip = crashHighObstacleSFX;
                        break;
                    }
                case SoundEffects.HotDogSFX:
                    {
                        clip = hotdogCollection;
                        break;
                    }
                case SoundEffects.CrashCar:
                    {
                        clip = crashCarObstacleSFX;
                        break;
                    }
                case SoundEffects.ExplosionGoonsSFX:
                    {
                        isOneShot = true;
                        clip = explosionGoonsSFX;
                        break;
                    }
                case SoundEffects.GoonsHitSFX:
                    {
                        isOneShot = true;

                        // A character index other than 0, 1 or 2 matches no case and leaves clip
                        // null.
                        switch (DataManager.instance.GetSelectedCharacter())
                        {
                            case 0:
                                {
                                    // Two separate draws decide the clip. The first picks SFX1
                                    // when above 0.66, about 34% of the time. Otherwise a fresh
                                    // draw above 0.5 picks SFX2, so SFX2 and SFX3 each get about
                                    // 0.66 × 0.5 = 33%.
                                    if (UnityEngine.Random.Range(0f, 1f) > 0.66f)
                                    {
                                        clip = Throttle_GoonsHitSFX1;
                                    }
                                    else if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
                                    {
                                        clip = Throttle_GoonsHitSFX2;
                                    }
                                    else
                                    {
                                        clip = Throttle_GoonsHitSFX3;
                                    }

                                    break;
                                }
                            case 1:
                                {
                                    if (UnityEngine.Random.Range(0f, 1f) > 0.66f)
                                    {
                                        clip = Modo_GoonsHitSFX1;
                                    }
                                    else if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
                                    {
                                        clip = Modo_GoonsHitSFX2;
                                    }
                                    else
                                    {
                                        clip = Modo_GoonsHitSFX3;
                                    }
                                }
                                break;
                            case 2:
                                {
                                    if (UnityEngine.Random.Range(0f, 1f) > 0.66f)
                                    {
                                        clip = Vinnie_GoonsHitSFX1;
                                    }
                                    else if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
                                    {
                                        clip = Vinnie_GoonsHitSFX2;
                                    }
                                    else
                                    {
                                        clip = Vinnie_GoonsHitSFX3;
                                    }
                                }
                                break;
                        }

                        break;
                    }
                case SoundEffects.CharacterDies:
                    {
     
                        isOneShot = true;
                        
                        switch (DataManager.instance.GetSelectedCharacter())
                        {
                            case 0:
                                {
                                    // Even odds between the character's first two death clips.
                                    if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
                                    {
                                        clip = Throttle_DiesSFX1;
                                    }
                                    else 
                                    {
                                        clip = Throttle_DiesSFX2;
                                    }
                                }
                                break;
                            case 1:
                                {
                                    if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
                                    {
                                        clip = Modo_DiesSFX1;
                                    }
                                    else 
                                    {
                                        clip = Modo_DiesSFX2;

                                    }
                                }
                                break;
                            case 2:
                                {
                                    if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
                                    {
                                        clip = Vinnie_DiesSFX1;
                                    }
                                    else 
                                    {
                                        clip = Vinnie_DiesSFX2;
                                    }
                                }
                                break;
                        }
                        break;
                    }
                case SoundEffects.CarHornPassing1:
                    {
                        clip = carHornPassing1;
                        break;
                    }
                case SoundEffects.PolicePassing:
                    {
                        clip = policePassing1;
                        break;
                    }
                case SoundEffects.AmbulancePassing:
                    {
                        clip = ambulancePassing1;
                        break;
                    }
                case SoundEffects.SlideDownSquel:
                    {
                        clip = slideDownSquel;
                        break;
                    }
                case SoundEffects.Click:
                    {
                        clip = clickSFX;

                        break;
                    }
                case SoundEffects.CarCrash:
                    {
                        clip = carCrash;
                        break;
                    }
                case SoundEffects.TrainCrossing:
                    {
                        clip = trainCrossing;
                        break;
                    }
                case SoundEffects.TrainMovingFast:
                    {
                        clip = trainMovingFast;
                        break;
                    }
                case SoundEffects.TrainMovingSlow:
                    {
                        clip = trainMovingSlow;
                        break;
                    }
                case SoundEffects.TrainMovingForward:
                    {
                        clip = trainMovingForward;
                        break;
                    }
                // Coins call PlayOneShot directly on the current channel, so rapid pickups
                // overlap. The method returns before the rotation, so coins never advance the
                // channel index.
                case SoundEffects.CoinSoundEffect:
                    {
                        clip = coinCollection;
                        this.soundEffectsAudio[this.nextSoundEffectsAudioIndex].PlayOneShot(clip);
                        this.lastCoinTime = Time.time;
                        return null;
                    }
                case SoundEffects.PowerUpSoundEffect:
                    {
                        return null;
                    }
                case SoundEffects.GameOverSoundEffect:
                    {
                        return null;
                    }
                case SoundEffects.GUITapSoundEffect:
                    {
                        return null;
                    }
                case SoundEffects.GoonDriving:
                    
                    clip = this.goonsQuadSpeed1;

                    break;
                case SoundEffects.BoughtSFX:
                    
                    clip = BoughtSFX;

                    break;
                case SoundEffects.laserShot:
                    {
                        clip = this.laser1;

                        break;

                    }
            }

            // don't play a sound if the audio source is missing
            if(soundEffectsAudio[this.nextSoundEffectsAudioIndex] == null)
            {
                return null;
            }

            // Clearing the flag stops Update from fading this channel out, even if
            // PauseMusic(false) marked it earlier.
            soundEffectsAudioPause[this.nextSoundEffectsAudioIndex] = false;
            soundEffectsAudio[this.nextSoundEffectsAudioIndex].pitch = pitch;
            // Replacing the clip and calling Play stops the channel's previous non-one-shot sound.
            // A fourth effect within one clip length therefore cuts off the first.
            soundEffectsAudio[this.nextSoundEffectsAudioIndex].clip = clip;
            soundEffectsAudio[this.nextSoundEffectsAudioIndex].loop = false;
            if (isOneShot)
            {
                soundEffectsAudio[this.nextSoundEffectsAudioIndex].PlayOneShot(clip);
            }
            else
            {
                soundEffectsAudio[this.nextSoundEffectsAudioIndex].Play();
            }

            // Set on every call, which undoes any fade Update applied to this channel. Because the
            // method returns early when effects are off, this never overrides the zero set by
            // updateVolumes.
            soundEffectsAudio[this.nextSoundEffectsAudioIndex].volume = Mathf.Clamp01(soundEffectsVolume);

            // Captured before the index moves so the caller gets the channel that just played.
            // That channel is reused three effects later.
            AudioSource audioSource = soundEffectsAudio[this.nextSoundEffectsAudioIndex];

            // From index 2 the next index wraps to (2 + 1) % 3 = 0.
            nextSoundEffectsAudioIndex = (nextSoundEffectsAudioIndex + 1) % soundEffectsAudio.Length;

            return audioSource;
        }

        /// <summary>
        /// Re-reads the music and effects switches from DataManager and applies them at once,
        /// without fading. The engine source is not touched here. Call it after the settings
        /// change, and only after Start.
        /// </summary>
        public void updateVolumes()
        {

            // The cached value also decides whether Update runs the music fade at all.
            this.audioMusicOn = DataManager.instance.getAudioMusicOn();

            // set the background music volume
            if (this.audioMusicOn)
            {
                this.backgroundAudio.volume = Mathf.Clamp01(backgroundMusicVolume);
            }
            else
            {
                this.backgroundAudio.volume = 0f;
            }

            // This flag also gates PlaySoundEffect, SetMotorbikeState and the engine and effect
            // fades in Update.
            this.audioSFXOn = DataManager.instance.getAudioSFXOn();

            // set the other audios' volumes to one or zero depending obn if audio sfx is on
            foreach (AudioSource audio in this.soundEffectsAudio)
            {
                // Each effect channel goes to the clamped effects volume, or to zero when effects
                // are off.
                audio.volume = this.audioSFXOn ? Mathf.Clamp01(soundEffectsVolume) : 0f;
            }
        }
    }
}
