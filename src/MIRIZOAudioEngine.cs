/*
 * Loads and plays the game's music and sound effects through one lazily created shared object. On
 * first access it builds two content managers over the same audio folder and loads every listed
 * track and effect into their caches, so later loads by name are served from memory. Sound effects
 * play through one reusable instance per name, which picks up the current effect volume and a
 * global pitch that customUpdate lowers while game time runs slower than normal. Music plays
 * through a single instance that is replaced only when a different track name is asked for; it
 * uses the music volume and never the pitch shift. The pitch follows the game's time speed only as
 * often as customUpdate is called.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace TimeGuy
{
    /// <summary>
    /// The constructor is private, so GetInstance is the only way to get an engine, and every
    /// caller shares the same caches, music instance and volume settings.
    /// </summary>
    public class MIRIZOAudioEngine
    {
        // THIS ENGINE AUTOMATICALLY LOADS ALL AUDIO AND HANDLES PITCH LOGIC
        // UTILIZE SIMPLE STRING STATEMENTS ONLY TO PLAY MUSIC AND SAMPLES

        private static MIRIZOAudioEngine instance;

        /// <summary>
        /// Both managers are rebuilt by customLoadContent, which runs only from the constructor, so
        /// in practice each is assigned once. Effects are loaded through audioContent and tracks
        /// through musicContent, and each manager keeps its own cache of what it loaded.
        /// </summary>
        protected static ContentManager audioContent;
        protected static ContentManager musicContent;

        /// <summary>
        /// The one music voice. It stays null until the first PlayMusic call, and PlayMusic stops
        /// and disposes it before replacing it, so no more than one track plays at a time.
        /// </summary>
        private SoundEffectInstance music;

        /// <summary>
        /// After customUpdate it lies between -0.6 and 0, which is inside the -1 to 1 range that
        /// SoundEffectInstance.Pitch accepts. It is copied onto an effect only when PlaySound
        /// starts it, so a sound already playing keeps the pitch it started with.
        /// </summary>
        private float globalPitch = 0;      // pitch alteration (used in slowmo)
        private float globalSfxVolume = 1;
        private float globalMusicVolume = 1;

        /// <summary>
        /// Keyed by the name passed to PlaySound, without the "SFX/" prefix. Entries are added on
        /// first play and are never removed, so each name keeps one instance for the life of the
        /// engine.
        /// </summary>
        Dictionary<string, SoundEffectInstance> sfxDictionary = new Dictionary<string, SoundEffectInstance>();

        /// <summary>
        /// Starts null, so the first PlayMusic call never matches it and always starts a track.
        /// Empty and null requests are stored as "m_silence", so asking for silence twice does not
        /// restart it.
        /// </summary>
        string currentMusicName = null;

        /// <summary>
        /// All audio is loaded here, so the first GetInstance call carries the whole loading cost.
        /// If any listed asset is missing, the content manager throws, the constructor fails and
        /// instance stays null, so the next GetInstance call tries the whole load again.
        /// </summary>
        private MIRIZOAudioEngine()
        {
            customLoadContent();
        }

        /// <summary>
        /// Creates the engine on the first call and returns the same object afterwards. Because the
        /// constructor asks Game1.GetInstance for its services, Game1 must already exist before the
        /// first call.
        /// </summary>
        public static MIRIZOAudioEngine GetInstance()
        {
            if (instance == null)
            {
                instance = new MIRIZOAudioEngine();
            }

            return instance;
        }

        public float Pitch
        {
            get { return globalPitch; }
        }

        public float SFXVolume
        {
            get { return globalSfxVolume; }
        }

        public float MusicVolume
        {
            get { return globalMusicVolume; }
        }

        /// <summary>
        /// Both managers use the game's service provider and the same root, "Content/Audio". Asset
        /// names are therefore relative to that root: "SFX/menuOK" resolves to
        /// Content/Audio/SFX/menuOK.
        /// </summary>
        private void customLoadContent()
        {
            // The managers must exist before the cache methods run, because those methods load
            // through them.
            audioContent = new ContentManager(Game1.GetInstance().Services, "Content/Audio");
            musicContent = new ContentManager(Game1.GetInstance().Services, "Content/Audio");
            
            // Effects are loaded before music. A ContentManager returns its cached object when the
            // same name is loaded again, so these calls make later Load calls in PlaySound and
            // PlayMusic cheap.
            cacheAllSounds();
            cacheAllMusic();
        }

        /// <summary>
        /// Sets the global pitch from the game's time speed: TimeSpeed 1 gives 1 - 1 = 0, TimeSpeed
        /// 0.5 gives -0.5, TimeSpeed 0.2 gives -0.8, which is clamped to -0.6, and TimeSpeed 1.5
        /// gives 0.5, which is clamped to 0. So sounds are only ever pitched down, never up. The
        /// gameTime argument is not read.
        /// </summary>
        public void customUpdate(GameTime gameTime)
        {
            // pitch shift downwards during TIME SLOW
            globalPitch = MathHelper.Clamp(Game1.TimeSpeed - 1,-0.6f,0);

            // When there is no current state, the pitch computed from TimeSpeed is kept. The reset
            // below applies only when a state exists.
            if (Game1.GetInstance().CurrentState != null)
            {
                // Pitch is forced back to 0 whenever the current state is not GameState_Playing,
                // or a mini state is active inside it. Without this, sounds played from menus or
                // overlays would inherit the slow-motion pitch.
                if (!(Game1.GetInstance().CurrentState is GameState_Playing) || 
                    Game1.GetInstance().CurrentState.CurrentMiniState != null)
                {
                    globalPitch = 0;        // reset pitch during major game status changes
                }
            }
        }

        public int HowManyActive(string soundName)
        {
            int requests = 0;

            return requests;
        }

        /// <summary>
        /// Changes the background track. Asking again for the track already playing does nothing,
        /// so callers can request music every frame without restarting it.
        /// </summary>
        public void PlayMusic(string trackName)
        {
            // Null or empty means silence: the "m_silence" asset is played instead of leaving the
            // old track running.
            if (trackName == null || trackName == "")
            {
                trackName = "m_silence";
            }

            // The comparison is on the name only. If the current track has finished (for example a
            // non-looping one), asking for it again still does not replay it.
            if (currentMusicName == trackName)
            {
                return; // dont restart song if music is already being played
            }

            // The name is recorded before the new track is loaded and started.
            currentMusicName = trackName;

            // The old instance is stopped and disposed, then replaced by the new one.
            if (music != null)
            {
                // Stopping first ends playback right away. Disposing releases only this instance;
                // the SoundEffect it came from stays in musicContent's cache for the next
                // CreateInstance.
                music.Stop();
                music.Dispose();
            }

            // musicContent returns the track cached by cacheAllMusic when the name is listed
            // there; any other name is loaded from disk on this call.
            music = musicContent.Load<SoundEffect>("Music/" + trackName).CreateInstance();

            // Silence, victory and death play once and stop. Every other track loops until
            // PlayMusic replaces it.
            if (trackName == "m_silence" || trackName == "m_victory" || trackName == "m_death")
            {
                music.IsLooped = false;
            }
            else
            {
                music.IsLooped = true;
            }

            // Music takes only the music volume. Pitch is left at the instance default of 0, so
            // slow motion never bends the music.
            music.Volume = globalMusicVolume;
            music.Play();
        }

        /// <summary>
        /// Plays a named effect on its single reusable instance, so one name cannot overlap with
        /// itself: calling it twice in a row restarts the sound instead of layering a second copy.
        /// The result is true on every path that returns.
        /// </summary>
        public bool PlaySound(string soundName)
        {
            // The first play of a name creates its instance. The load is usually served from
            // audioContent's cache, but a name missing from cacheAllSounds is read from disk at
            // this point, and a name with no asset throws here.
            if (!sfxDictionary.ContainsKey(soundName))
            {
                SoundEffect effect = audioContent.Load<SoundEffect>("SFX/" + soundName);
                SoundEffectInstance instance = effect.CreateInstance();

                sfxDictionary.Add(soundName, instance);
            }

            // Stopping before Play rewinds an instance that is still sounding. Without it, Play
            // would not start an instance that is already playing.
            sfxDictionary[soundName].Stop();
            // Volume and pitch are read at play time, so changes from SetSFXVolume or customUpdate
            // reach a sound only the next time it is started.
            sfxDictionary[soundName].Volume = SFXVolume;
            sfxDictionary[soundName].Pitch = Pitch;
            sfxDictionary[soundName].Play();

            return true;
        }

        /// <summary>
        /// Plays the effect once, outside the dictionary, so repeated calls can overlap, and the
        /// SFX volume still applies. The asset must already exist; a missing name throws from Load.
        /// </summary>
        public void PlaySoundWithoutEffects(string soundName)
        {
            // ignores everything like pitch shift and volume settings. use for 'system' noises...
            SoundEffect effect = audioContent.Load<SoundEffect>("SFX/" + soundName);
            // The arguments are volume, pitch and pan: the SFX volume is used, while pitch 0 and
            // pan 0 give normal speed and centre pan whatever the slow-motion pitch is.
            effect.Play(SFXVolume, 0, 0);
        }

        /// <summary>
        /// Clamps to 0..1, so 1.4 becomes 1 and -0.2 becomes 0. The value is applied to the running
        /// track at once and kept for tracks started later.
        /// </summary>
        public void SetMusicVolume(float volume)
        {
            globalMusicVolume = MathHelper.Clamp(volume, 0, 1);
            
            if (music != null)
            {
                // The running track is updated here because PlayMusic sets volume only when it
                // starts a track.
                music.Volume = globalMusicVolume;
            }
        }

        /// <summary>
        /// Clamps to 0..1 like the music volume. Effects already playing keep their old volume; the
        /// new value is picked up the next time PlaySound starts a sound.
        /// </summary>
        public void SetSFXVolume(float volume)
        {
            globalSfxVolume = MathHelper.Clamp(volume, 0, 1);
        }

        /// <summary>
        /// The loaded objects are discarded here because musicContent keeps them; PlayMusic's later
        /// Load of the same name returns the cached track. These names must match the names
        /// PlayMusic uses, including "m_silence", "m_victory" and "m_death".
        /// </summary>
        private void cacheAllMusic()
        {
            musicContent.Load<SoundEffect>("Music/m_boss");
            musicContent.Load<SoundEffect>("Music/m_death");
            musicContent.Load<SoundEffect>("Music/m_intro");
            musicContent.Load<SoundEffect>("Music/m_level1");
            musicContent.Load<SoundEffect>("Music/m_level2");
            musicContent.Load<SoundEffect>("Music/m_level3");
            musicContent.Load<SoundEffect>("Music/m_level4");
            musicContent.Load<SoundEffect>("Music/m_level5");
            musicContent.Load<SoundEffect>("Music/m_level6");
            musicContent.Load<SoundEffect>("Music/m_level7");
            musicContent.Load<SoundEffect>("Music/m_menu");
            musicContent.Load<SoundEffect>("Music/m_midBoss");
            musicContent.Load<SoundEffect>("Music/m_respite");
            musicContent.Load<SoundEffect>("Music/m_silence");
            musicContent.Load<SoundEffect>("Music/m_victory");
        }

        /// <summary>
        /// Loads every listed effect into audioContent's cache. Only the side effect of loading
        /// matters: the dictionary used by PlaySound is still empty, and instances are created only
        /// when a sound is first played.
        /// </summary>
        private void cacheAllSounds()
        {
            // Each load overwrites this variable, and its value is never read afterwards.
            SoundEffect effect;  // placeholder object

            // Assets are loaded in the order listed, so the first missing name throws and stops
            // the remaining loads and the music cache that follows.
            effect = audioContent.Load<SoundEffect>("SFX/destructible_1");
            effect = audioContent.Load<SoundEffect>("SFX/destructible_2");
            effect = audioContent.Load<SoundEffect>("SFX/destructible_3");
            effect = audioContent.Load<SoundEffect>("SFX/destructible_4");
            effect = audioContent.Load<SoundEffect>("SFX/enemy_explosion");
            effect = audioContent.Load<SoundEffect>("SFX/enemy_hurt");
            effect = audioContent.Load<SoundEffect>("SFX/enemy_hurt2");
            effect = audioContent.Load<SoundEffect>("SFX/enemy_land");
            effect = audioContent.Load<SoundEffect>("SFX/enemy_land2");
            effect = audioContent.Load<SoundEffect>("SFX/generic_bulletHit1");
            effect = audioContent.Load<SoundEffect>("SFX/generic_bulletHit2");
            effect = audioContent.Load<SoundEffect>("SFX/generic_bulletHit3");
            effect = audioContent.Load<SoundEffect>("SFX/generic_bulletHit4");
            effect = audioContent.Load<SoundEffect>("SFX/generic_bulletHit5");
            effect = audioContent.Load<SoundEffect>("SFX/generic_bulletHit6");
            effect = audioContent.Load<SoundEffect>("SFX/generic_bulletHit7");
            effect = audioContent.Load<SoundEffect>("SFX/generic_pickup1");
            effect = audioContent.Load<SoundEffect>("SFX/generic_pickup2");
            effect = audioContent.Load<SoundEffect>("SFX/generic_pickup3");
            effect = audioContent.Load<SoundEffect>("SFX/generic_pickup4");
            effect = audioContent.Load<SoundEffect>("SFX/generic_pickup5");
            effect = audioContent.Load<SoundEffect>("SFX/generic_pickup6");
            effect = audioContent.Load<SoundEffect>("SFX/generic_pickup7");
            effect = audioContent.Load<SoundEffect>("SFX/generic_pickup8");
            effect = audioContent.Load<SoundEffect>("SFX/generic_pickup9");
            effect = audioContent.Load<SoundEffect>("SFX/generic_pickup10");
            effect = audioContent.Load<SoundEffect>("SFX/generic_pickup11");
            effect = audioContent.Load<SoundEffect>("SFX/menu_levelClear");
            effect = audioContent.Load<SoundEffect>("SFX/menu_scoreAppear");
            effect = audioContent.Load<SoundEffect>("SFX/menu_scoreAppear2");
            effect = audioContent.Load<SoundEffect>("SFX/menu_scoreAppear3");
            effect = audioContent.Load<SoundEffect>("SFX/menuMove");
            effect = audioContent.Load<SoundEffect>("SFX/menuMove2");
            effect = audioContent.Load<SoundEffect>("SFX/menuNO");
            effect = audioContent.Load<SoundEffect>("SFX/menuOK");
            effect = audioContent.Load<SoundEffect>("SFX/menuPurchase");
            effect = audioContent.Load<SoundEffect>("SFX/changeWeap");
            effect = audioContent.Load<SoundEffect>("SFX/death");
            effect = audioContent.Load<SoundEffect>("SFX/hurt1");
            effect = audioContent.Load<SoundEffect>("SFX/hurt2");
            effect = audioContent.Load<SoundEffect>("SFX/hurt3");
            effect = audioContent.Load<SoundEffect>("SFX/hurt4");
            effect = audioContent.Load<SoundEffect>("SFX/normTime");
            effect = audioContent.Load<SoundEffect>("SFX/playerDash");
            effect = audioContent.Load<SoundEffect>("SFX/playerJump");
            effect = audioContent.Load<SoundEffect>("SFX/playerWalk");
            effect = audioContent.Load<SoundEffect>("SFX/sfxBullet");
            effect = audioContent.Load<SoundEffect>("SFX/sfxChainsaw");
            effect = audioContent.Load<SoundEffect>("SFX/sfxExplosion");
            effect = audioContent.Load<SoundEffect>("SFX/sfxFlamethrower");
            effect = audioContent.Load<SoundEffect>("SFX/sfxGrapple");
            effect = audioContent.Load<SoundEffect>("SFX/sfxKatana");
            effect = audioContent.Load<SoundEffect>("SFX/sfxLaser");
            effect = audioContent.Load<SoundEffect>("SFX/sfxMine");
            effect = audioContent.Load<SoundEffect>("SFX/sfxRevolver");
            effect = audioContent.Load<SoundEffect>("SFX/sfxRocket");
            effect = audioContent.Load<SoundEffect>("SFX/sfxShotgun");
            effect = audioContent.Load<SoundEffect>("SFX/slowTime");
            effect = audioContent.Load<SoundEffect>("SFX/lightning");

            // Names are grouped by source, but grouping has no effect: each entry is a separate
            // load, and the part after "SFX/" is the exact string callers pass to PlaySound.
            effect = audioContent.Load<SoundEffect>("SFX/fatCat_hurt");
            effect = audioContent.Load<SoundEffect>("SFX/fatCat_jump");
            effect = audioContent.Load<SoundEffect>("SFX/fatCat_jump2");
            effect = audioContent.Load<SoundEffect>("SFX/fatCat_land");
            effect = audioContent.Load<SoundEffect>("SFX/fatCat_land2");
            effect = audioContent.Load<SoundEffect>("SFX/fatCat_shoot");
            effect = audioContent.Load<SoundEffect>("SFX/fatCat_shoot2");
            effect = audioContent.Load<SoundEffect>("SFX/fatCat_shoot3");

            effect = audioContent.Load<SoundEffect>("SFX/fatHopper_die");
            effect = audioContent.Load<SoundEffect>("SFX/fatHopper_hurt");
            effect = audioContent.Load<SoundEffect>("SFX/flierGuppy_die");
            effect = audioContent.Load<SoundEffect>("SFX/flierGuppy_hop");
            effect = audioContent.Load<SoundEffect>("SFX/flierGuppy_hurt");

            effect = audioContent.Load<SoundEffect>("SFX/splitterFire");
            effect = audioContent.Load<SoundEffect>("SFX/splitterLDie");
            effect = audioContent.Load<SoundEffect>("SFX/splitterMDie");
            effect = audioContent.Load<SoundEffect>("SFX/splitterSDie");
            effect = audioContent.Load<SoundEffect>("SFX/splitterSlamH");
            effect = audioContent.Load<SoundEffect>("SFX/splitterSlamL");
            effect = audioContent.Load<SoundEffect>("SFX/splitterSpawn");
            effect = audioContent.Load<SoundEffect>("SFX/splitterWarningF");
            effect = audioContent.Load<SoundEffect>("SFX/splitterWarningS");

            effect = audioContent.Load<SoundEffect>("SFX/charger_angry");
            effect = audioContent.Load<SoundEffect>("SFX/charger_die");
            effect = audioContent.Load<SoundEffect>("SFX/charger_hurt");
            effect = audioContent.Load<SoundEffect>("SFX/charger_sweat");
            effect = audioContent.Load<SoundEffect>("SFX/charger_sweat2");

            effect = audioContent.Load<SoundEffect>("SFX/guppyFlier_hurt");
            effect = audioContent.Load<SoundEffect>("SFX/guppyFlier_hurt2");

            effect = audioContent.Load<SoundEffect>("SFX/hopper_die");
            effect = audioContent.Load<SoundEffect>("SFX/hopper_hurt");
            effect = audioContent.Load<SoundEffect>("SFX/hopper_jump");
            effect = audioContent.Load<SoundEffect>("SFX/hopper_leap");

            effect = audioContent.Load<SoundEffect>("SFX/kitteh_die");
            effect = audioContent.Load<SoundEffect>("SFX/kitteh_die2");
            effect = audioContent.Load<SoundEffect>("SFX/kitteh_growl");
            effect = audioContent.Load<SoundEffect>("SFX/kitteh_hurt");
            effect = audioContent.Load<SoundEffect>("SFX/kitteh_jump");
            effect = audioContent.Load<SoundEffect>("SFX/kitteh_jump2");
            effect = audioContent.Load<SoundEffect>("SFX/kitteh_jump3");

            effect = audioContent.Load<SoundEffect>("SFX/heli_bombShoot");
            effect = audioContent.Load<SoundEffect>("SFX/heli_miniFire");
            effect = audioContent.Load<SoundEffect>("SFX/heli_missileShoot");
            effect = audioContent.Load<SoundEffect>("SFX/heli_revUp");
            effect = audioContent.Load<SoundEffect>("SFX/barrel_bounce");
            effect = audioContent.Load<SoundEffect>("SFX/barrel_bounce2");
            effect = audioContent.Load<SoundEffect>("SFX/barrel_break");
            effect = audioContent.Load<SoundEffect>("SFX/barrel_break2");
            effect = audioContent.Load<SoundEffect>("SFX/heli_rotors");

            effect = audioContent.Load<SoundEffect>("SFX/kitteh_cough");
            effect = audioContent.Load<SoundEffect>("SFX/kitteh_cough2");
            effect = audioContent.Load<SoundEffect>("SFX/kitteh_throw");
            effect = audioContent.Load<SoundEffect>("SFX/kitteh_throw2");
            effect = audioContent.Load<SoundEffect>("SFX/kitteh_throw3");

            effect = audioContent.Load<SoundEffect>("SFX/wormsBurst1");
            effect = audioContent.Load<SoundEffect>("SFX/wormsBurst2");
            effect = audioContent.Load<SoundEffect>("SFX/wormsFire1");
            effect = audioContent.Load<SoundEffect>("SFX/wormsFire2");
            effect = audioContent.Load<SoundEffect>("SFX/wormsRoar");
            effect = audioContent.Load<SoundEffect>("SFX/wormsRumble");
            effect = audioContent.Load<SoundEffect>("SFX/wormsShotHit");

            effect = audioContent.Load<SoundEffect>("SFX/bug_hurt");
            effect = audioContent.Load<SoundEffect>("SFX/bug_pounce");
            effect = audioContent.Load<SoundEffect>("SFX/bug_shoot");

            effect = audioContent.Load<SoundEffect>("SFX/burrower_die");
            effect = audioContent.Load<SoundEffect>("SFX/burrower_hurt");

            effect = audioContent.Load<SoundEffect>("SFX/geyser_spit");
            effect = audioContent.Load<SoundEffect>("SFX/geyser_warning");

            effect = audioContent.Load<SoundEffect>("SFX/driller_warning");
            effect = audioContent.Load<SoundEffect>("SFX/driller_warning2");
            effect = audioContent.Load<SoundEffect>("SFX/driller_warning3");
            effect = audioContent.Load<SoundEffect>("SFX/rockCrumble");
            effect = audioContent.Load<SoundEffect>("SFX/rockCrumble2");
            effect = audioContent.Load<SoundEffect>("SFX/rockCrumble3");

            effect = audioContent.Load<SoundEffect>("SFX/sBotDie");
            effect = audioContent.Load<SoundEffect>("SFX/sBotExplosion");
            effect = audioContent.Load<SoundEffect>("SFX/sBotFire");
            effect = audioContent.Load<SoundEffect>("SFX/sBotFling");
            effect = audioContent.Load<SoundEffect>("SFX/sBotHitGround");
            effect = audioContent.Load<SoundEffect>("SFX/sBotHurtA");
            effect = audioContent.Load<SoundEffect>("SFX/sBotHurtB");
            effect = audioContent.Load<SoundEffect>("SFX/sBotMove");
            effect = audioContent.Load<SoundEffect>("SFX/sBotNoise1");
            effect = audioContent.Load<SoundEffect>("SFX/sBotNoise2");
            effect = audioContent.Load<SoundEffect>("SFX/sBotNoise3");
            effect = audioContent.Load<SoundEffect>("SFX/sBotNoise4");
            effect = audioContent.Load<SoundEffect>("SFX/sBotRev");
            effect = audioContent.Load<SoundEffect>("SFX/sBotStop");

            effect = audioContent.Load<SoundEffect>("SFX/ele_arcShoot");
            effect = audioContent.Load<SoundEffect>("SFX/ele_jump");
            effect = audioContent.Load<SoundEffect>("SFX/ele_land");
            effect = audioContent.Load<SoundEffect>("SFX/exploder_ping");
            effect = audioContent.Load<SoundEffect>("SFX/robot_die");
            effect = audioContent.Load<SoundEffect>("SFX/robot_die2");
            effect = audioContent.Load<SoundEffect>("SFX/robot_die3");
            effect = audioContent.Load<SoundEffect>("SFX/robot_hurt");
            effect = audioContent.Load<SoundEffect>("SFX/robot_hurt2");
            effect = audioContent.Load<SoundEffect>("SFX/robot_hurt3");
            effect = audioContent.Load<SoundEffect>("SFX/robot_shoot");
            effect = audioContent.Load<SoundEffect>("SFX/robot_shoot2");
            effect = audioContent.Load<SoundEffect>("SFX/robot_shoot3");
            effect = audioContent.Load<SoundEffect>("SFX/robot_shoot4");
            effect = audioContent.Load<SoundEffect>("SFX/robot_shoot5");

            effect = audioContent.Load<SoundEffect>("SFX/drone_spawn");
            effect = audioContent.Load<SoundEffect>("SFX/drone_spawn2");
            effect = audioContent.Load<SoundEffect>("SFX/drone_spawn3");
            effect = audioContent.Load<SoundEffect>("SFX/robot_warn");
            effect = audioContent.Load<SoundEffect>("SFX/spider_hurt");

            effect = audioContent.Load<SoundEffect>("SFX/door_ok_do");
            effect = audioContent.Load<SoundEffect>("SFX/door_ok_re");
            effect = audioContent.Load<SoundEffect>("SFX/door_ok_me");
            effect = audioContent.Load<SoundEffect>("SFX/door_ok");
            effect = audioContent.Load<SoundEffect>("SFX/door_ok2");
            effect = audioContent.Load<SoundEffect>("SFX/door_ok3");
            effect = audioContent.Load<SoundEffect>("SFX/door_ok4");

            effect = audioContent.Load<SoundEffect>("SFX/alarm");
            effect = audioContent.Load<SoundEffect>("SFX/alarm2");
            effect = audioContent.Load<SoundEffect>("SFX/alarm3");
            effect = audioContent.Load<SoundEffect>("SFX/alarm4");
            effect = audioContent.Load<SoundEffect>("SFX/alarm5");

            effect = audioContent.Load<SoundEffect>("SFX/baddie_die");
            effect = audioContent.Load<SoundEffect>("SFX/baddie_die2");
            effect = audioContent.Load<SoundEffect>("SFX/baddie_hurt");

            effect = audioContent.Load<SoundEffect>("SFX/jetski_whoosh");
            effect = audioContent.Load<SoundEffect>("SFX/jetski_whoosh2");

            effect = audioContent.Load<SoundEffect>("SFX/mantis_hitByTunnel");
            effect = audioContent.Load<SoundEffect>("SFX/mantis_hitByTunnel2");
            effect = audioContent.Load<SoundEffect>("SFX/mantis_hitByTunnel3");
            effect = audioContent.Load<SoundEffect>("SFX/mantis_hitByTunnel4");
            effect = audioContent.Load<SoundEffect>("SFX/mantis_hurt");
            effect = audioContent.Load<SoundEffect>("SFX/mantis_hurt2");
            effect = audioContent.Load<SoundEffect>("SFX/mantis_hurt3");
            effect = audioContent.Load<SoundEffect>("SFX/mantis_noise1");
            effect = audioContent.Load<SoundEffect>("SFX/mantis_noise2");
            effect = audioContent.Load<SoundEffect>("SFX/mantis_noise3");
            effect = audioContent.Load<SoundEffect>("SFX/mantis_noise4");
            effect = audioContent.Load<SoundEffect>("SFX/mantis_noise5");
            effect = audioContent.Load<SoundEffect>("SFX/mantis_remove");
            effect = audioContent.Load<SoundEffect>("SFX/mantis_shoot");
            effect = audioContent.Load<SoundEffect>("SFX/mantis_shoot2");
            effect = audioContent.Load<SoundEffect>("SFX/mantis_slam");
            effect = audioContent.Load<SoundEffect>("SFX/mantis_whoosh");
            effect = audioContent.Load<SoundEffect>("SFX/mantis_whoosh2");

            effect = audioContent.Load<SoundEffect>("SFX/shuttle_open");
            effect = audioContent.Load<SoundEffect>("SFX/train_rumble");
            effect = audioContent.Load<SoundEffect>("SFX/tunnel_ambient");
            effect = audioContent.Load<SoundEffect>("SFX/tunnel_enter");
            effect = audioContent.Load<SoundEffect>("SFX/tunnel_exit");

            effect = audioContent.Load<SoundEffect>("SFX/laserCharge1");
            effect = audioContent.Load<SoundEffect>("SFX/laserCharge2");
            effect = audioContent.Load<SoundEffect>("SFX/laserExplode");
            effect = audioContent.Load<SoundEffect>("SFX/laserFire1");
            effect = audioContent.Load<SoundEffect>("SFX/laserFire2");
            effect = audioContent.Load<SoundEffect>("SFX/laserFire3");
            effect = audioContent.Load<SoundEffect>("SFX/laserFire4");
            effect = audioContent.Load<SoundEffect>("SFX/laserHurt1");
            effect = audioContent.Load<SoundEffect>("SFX/mirrorCharge1");
            effect = audioContent.Load<SoundEffect>("SFX/mirrorCharge2");
            effect = audioContent.Load<SoundEffect>("SFX/mirrorLaser1");
            effect = audioContent.Load<SoundEffect>("SFX/mirrorLaser2");
            effect = audioContent.Load<SoundEffect>("SFX/mirrorLaser3");
            effect = audioContent.Load<SoundEffect>("SFX/mirrorLaser4");
            effect = audioContent.Load<SoundEffect>("SFX/rumbleRecede");
            effect = audioContent.Load<SoundEffect>("SFX/squelch1");
            effect = audioContent.Load<SoundEffect>("SFX/squelch2");
            effect = audioContent.Load<SoundEffect>("SFX/squelch3");
            effect = audioContent.Load<SoundEffect>("SFX/squelch4");

            effect = audioContent.Load<SoundEffect>("SFX/appleRumble_1");
            effect = audioContent.Load<SoundEffect>("SFX/appleRumble_2");
            effect = audioContent.Load<SoundEffect>("SFX/appleSmack_1");
            effect = audioContent.Load<SoundEffect>("SFX/appleSmack_2");
            effect = audioContent.Load<SoundEffect>("SFX/appleSmack_3");
            effect = audioContent.Load<SoundEffect>("SFX/appleSmack_4");
            effect = audioContent.Load<SoundEffect>("SFX/appleSmack_5");
            effect = audioContent.Load<SoundEffect>("SFX/appleSplash_1");

            effect = audioContent.Load<SoundEffect>("SFX/grunge_1");
            effect = audioContent.Load<SoundEffect>("SFX/grunge_2");
            effect = audioContent.Load<SoundEffect>("SFX/grunge_3");
            effect = audioContent.Load<SoundEffect>("SFX/grunge_4");
            effect = audioContent.Load<SoundEffect>("SFX/grunge_5");
            effect = audioContent.Load<SoundEffect>("SFX/grunge_6");

            effect = audioContent.Load<SoundEffect>("SFX/regen_1");
            effect = audioContent.Load<SoundEffect>("SFX/regen_2");
            effect = audioContent.Load<SoundEffect>("SFX/regen_3");
            effect = audioContent.Load<SoundEffect>("SFX/regen_4");

            effect = audioContent.Load<SoundEffect>("SFX/sploot_1");
            effect = audioContent.Load<SoundEffect>("SFX/sploot_2");
            effect = audioContent.Load<SoundEffect>("SFX/sploot_3");
            effect = audioContent.Load<SoundEffect>("SFX/sploot_4");
            effect = audioContent.Load<SoundEffect>("SFX/sploot_5");
            effect = audioContent.Load<SoundEffect>("SFX/sploot_6");
            effect = audioContent.Load<SoundEffect>("SFX/sploot_7");
            effect = audioContent.Load<SoundEffect>("SFX/sploot_8");
            effect = audioContent.Load<SoundEffect>("SFX/sploot_9");
            effect = audioContent.Load<SoundEffect>("SFX/sploot_10");
            effect = audioContent.Load<SoundEffect>("SFX/sploot_11");
            effect = audioContent.Load<SoundEffect>("SFX/sploot_12");
            // The numbering of a set need not be continuous; each name is loaded independently, so
            // a gap does not matter.
            effect = audioContent.Load<SoundEffect>("SFX/sploot_45");

            effect = audioContent.Load<SoundEffect>("SFX/battalionDie");
            effect = audioContent.Load<SoundEffect>("SFX/battalionDie2");
            effect = audioContent.Load<SoundEffect>("SFX/battalionDie3");
            effect = audioContent.Load<SoundEffect>("SFX/beepBeep");
            effect = audioContent.Load<SoundEffect>("SFX/beepBeep2");
            effect = audioContent.Load<SoundEffect>("SFX/beepBeep3");
            effect = audioContent.Load<SoundEffect>("SFX/beepBeep4");

            effect = audioContent.Load<SoundEffect>("SFX/ele_arrive1");
            effect = audioContent.Load<SoundEffect>("SFX/ele_begin1");
            effect = audioContent.Load<SoundEffect>("SFX/ele_rise1");

            effect = audioContent.Load<SoundEffect>("SFX/7_bigExplode");
            effect = audioContent.Load<SoundEffect>("SFX/7_cough1");
            effect = audioContent.Load<SoundEffect>("SFX/7_cough2");
            effect = audioContent.Load<SoundEffect>("SFX/7_explode1");
            effect = audioContent.Load<SoundEffect>("SFX/7_explode2");
            effect = audioContent.Load<SoundEffect>("SFX/7_explode3");
            effect = audioContent.Load<SoundEffect>("SFX/7_jumpBig");
            effect = audioContent.Load<SoundEffect>("SFX/7_jumpSmall");
            effect = audioContent.Load<SoundEffect>("SFX/7_ouch1");
            effect = audioContent.Load<SoundEffect>("SFX/7_ouch2");
            effect = audioContent.Load<SoundEffect>("SFX/7_shoot1");
            effect = audioContent.Load<SoundEffect>("SFX/7_shoot2");
            effect = audioContent.Load<SoundEffect>("SFX/7_shoot3");
            // A sound left off this list still plays, because PlaySound and
            // PlaySoundWithoutEffects load on demand. The difference is that its first load
            // happens during play instead of at start-up.
            effect = audioContent.Load<SoundEffect>("SFX/7_warn1");
        }
    }
}
