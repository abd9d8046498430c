/*
 * Keeps a single pool of AudioSources keyed by AudioClip that survives scene loads, plus public
 * clip fields for callers to pick from. Callers play, lend, loop and stop sounds through the
 * instance from getInstance. Each new source is a child object of the repository, tagged by
 * AudioType and started at once, and when managed it is added to its clip's list. Looped clips map
 * to one source that Update restarts whenever it stops. Volume is master volume times a per-tag
 * factor, and it is reapplied to all managed sources whenever one of the three volume setters
 * runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using AssemblyCSharp.DBObj;
using Console = AssemblyCSharp.Debug.LogInterface.Console;
using AssemblyCSharp.Debug;

public class AudioClipRepository : MonoBehaviour
{

    private static AudioClipRepository singleton_instance;

    /// <summary>
    /// Managed sources per clip; a clip created unmanaged gets an empty list, which the Count &gt;
    /// 0 checks treat as having no source.
    /// </summary>
    private Dictionary<AudioClip, List<AudioSource>> audioSourceList = new Dictionary<AudioClip, List<AudioSource>>();
    /// <summary>
    /// At most one source per clip; Update restarts each one whenever it is not playing.
    /// </summary>
    private Dictionary<AudioClip, AudioSource> loopedAudio = new Dictionary<AudioClip, AudioSource>();

    public AudioClip menu_music;
    public AudioClip menu_buttonClick;
    public AudioClip race_music;

    public AudioClip skill_hulk;
    public AudioClip skill_stone_skin;
    public AudioClip[] skill_intimidation_buff;
    public AudioClip[] skill_intimidation_debuff;
    public AudioClip[] skill_sprint;
    public AudioClip skill_holy_sacrifice;
    public AudioClip skill_alcohol;
    public AudioClip skill_hobble;
    public AudioClip skill_infection;
    public AudioClip skill_chewing_gum;
    public AudioClip skill_bomb;
    public AudioClip skill_stun;
    public AudioClip skill_turnback;
    public AudioClip skill_stop;
    public AudioClip skill_lasso;
    public AudioClip skill_ghost;
    public AudioClip skill_flashbang;
    public AudioClip skill_lucky;
    public AudioClip skill_rocket;
    public AudioClip skill_blizzard;
    public AudioClip skill_fire;
    public AudioClip skill_spellreflect;

    public AudioClip[] race_laughter;
    public AudioClip race_Coin;
    public AudioClip race_CoinExplosion;
    public AudioClip race_Shell;
    //-------U Movie Maker--------------
    public AudioClip BohocBossCutScene;
    public AudioClip DragoSnailBossCutScene;
    public AudioClip TronBossCutScene;
    public AudioClip AngelBossCutScene;
    public AudioClip SherifBossCutScene;
    public AudioClip GhoulBossCutScene;
    public AudioClip LunaSoneaBossCutScene;
    public AudioClip CaptainPiratosBossCutScene;
    public AudioClip SteamShellBossCutScene;
    public AudioClip VikingBossCutScene;
    public AudioClip GenieBossCutScene;
    
    public AudioClip looseScene;
    public AudioClip looseSceneSarcasm;
    public AudioClip winScene;

    public AudioClip[] countDown;

    private float masterVolume = 1;
    private float musicVolume = 1;
    public float effectsVolume = 1;

    private static Dictionary<string, int> cr;

    void Awake()
    {
        // The first instance becomes the singleton and survives scene loads; any later one
        // destroys only this component, not its GameObject, and getInstance keeps returning the
        // first.
        if (singleton_instance == null)
        {
            singleton_instance = this;
            DontDestroyOnLoad(this);

            OtherOptions.getInstance().load();
        }
        else
        {
            Destroy(this);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Restarts every looped source that has stopped, which keeps loops going without the
        // source's own loop flag and also starts a looped source that was idle when it was put on
        // loop.
        foreach (AudioSource audio in loopedAudio.Values)
        {
            if (!audio.isPlaying)
            {
                audio.Play();
            }
        }

    }

    //-Sets parent for all AudioClips to synchronize 3D effects.
    public void setParentObjectForSources(Transform parent)
    {
        if (_DEBUG.logMusicActions)
        {
            Console.writeToConsole(string.Format("Setting parent for all AudioSources to {0}", parent.name), Severity.NONE, Color.cyan);
        }

        // The repository moves to the parent's origin and each managed source is reset to its own
        // local origin, so all sources sit at the parent's position for 3D sound.
        transform.parent = parent;
        transform.localPosition = new Vector3();

        foreach (List<AudioSource> list in audioSourceList.Values)
        {
            foreach (AudioSource source in list)
            {
                source.transform.localPosition = new Vector3();
            }
        }
    }

    //Sets master volume
    public void setMasterVolume(float f)
    {
        masterVolume = f;
        setVolume();
    }

    //Sets music volume
    public void setMusicVolume(float f)
    {
        musicVolume = f;
        setVolume();
    }

    //Sets effects volume
    public void setEffectsVolume(float f)
    {
        effectsVolume = f;
        setVolume();
    }

    //Gets unused audio source of given audio clip if exists, or creates new if @createNewIfNotExists parameter set to true
    public AudioSource lendAudioSource(AudioClip audioclip, bool createNewIfNotExists = false, AudioType aType = AudioType.DEFAULT)
    {
        if (_DEBUG.logMusicActions)
        {
            Console.writeToConsole(string.Format("Lending AudioSource {0}. Create option: {1}", audioclip.name, createNewIfNotExists), Severity.NONE, Color.cyan);
        }

        // Returns the first idle source for the clip and detaches it from the repository so the
        // caller can place it; if every source is busy, the first one is returned still parented
        // and playing.
        if (audioSourceList.ContainsKey(audioclip) && audioSourceList[audioclip] != null && audioSourceList[audioclip].Count > 0)
        {
            foreach (AudioSource audiosource in audioSourceList[audioclip])
            {
                if (!audiosource.isPlaying)
                {
                    audiosource.transform.parent = null;
                    return audiosource;
                }
            }

            //if all are busy, return first anyway
            return audioSourceList[audioclip][0];

        }

        if (createNewIfNotExists)
        {
            // The new source is registered in the list, so the recursive call finds it as the only
            // entry and returns it; createAudioSource has already started it, so if it is still
            // playing it comes back parented.
            createAudioSource(audioclip, true, aType);
            return lendAudioSource(audioclip, true);
        }

        return null;

    }

    //Creates new audio source of given audio clip and puts it into list if @manageByRepository parameter set to true
    public AudioSource createAudioSource(AudioClip audioclip, bool manageByRepository = true, AudioType aType = AudioType.DEFAULT)
    {
        if (_DEBUG.logMusicActions)
        {
            Console.writeToConsole(string.Format("Creating AudioSource {0}. Managed by repository: {1}", audioclip.name, manageByRepository), Severity.NONE, Color.cyan);
        }

        GameObject newAo = new GameObject() { name = audioclip.name };

        newAo.layer = LayerMask.NameToLayer("Menu");

        newAo.transform.parent = this.transform;
        newAo.transform.localPosition = new Vector3();

        AudioSource audiosource = newAo.AddComponent<AudioSource>();

        //Setting audioClip parameters
        audiosource.clip = audioclip;

        // Component.tag sets the GameObject's tag, which getVolumeModifier later reads to pick the
        // volume factor.
        audiosource.tag = AudioTypeExtension.getTag(aType);

        audiosource.volume = this.masterVolume * getVolumeModifier(audiosource);
        audiosource.playOnAwake = false;
        // Every new source starts playing at once, including those created for lending or looping.
        audiosource.Play();

        // The list is created even when the source is unmanaged, leaving an empty entry for the
        // clip.
        if (!audioSourceList.ContainsKey(audioclip))
        {
            audioSourceList[audioclip] = new List<AudioSource>();
        }

        if (manageByRepository)
        {
            audioSourceList[audioclip].Add(audiosource);
        }

        return audiosource;
    }

    //Plays a free source for given clip; starts another one while one is playing only if @startNewIfAlreadyPlaying parameter set to true
    public void playAudioSource(AudioClip audioclip, bool startNewIfAlreadyPlaying = false, AudioType aType = AudioType.DEFAULT)
    {
        if (_DEBUG.logMusicActions)
        {
            Console.writeToConsole(string.Format("Playing AudioSource {0}.", audioclip.name), Severity.NONE, Color.cyan);
        }

        if (audioSourceList.ContainsKey(audioclip) && audioSourceList[audioclip] != null && audioSourceList[audioclip].Count > 0)
        {
            AudioSource candidate = null;
            bool existsPlaying = false;

            // Scans every source: candidate ends as the last idle one, and existsPlaying records
            // whether any is busy.
            foreach (AudioSource audiosource in audioSourceList[audioclip])
            {
                if (audiosource == null || !audiosource.isPlaying)
                {
                    if (_DEBUG.logMusicActions)
                    {
                        Console.writeToConsole(string.Format("  Audio source is paused....", audioclip.name), Severity.NONE, Color.cyan);
                    }

                    candidate = audiosource;
                }
                else
                {
                    if (_DEBUG.logMusicActions)
                    {
                        Console.writeToConsole(string.Format("  Audio source is playing....", audioclip.name), Severity.NONE, Color.cyan);
                    }

                    existsPlaying = true;
                }

            }

            // With sources [A playing, B idle], startNew true plays B and startNew false plays
            // nothing. If all are idle, one is played; if all are busy, a new source is created
            // only when startNew is true.
            if (candidate != null && startNewIfAlreadyPlaying && existsPlaying)
            {
                if (_DEBUG.logMusicActions)
                {
                    Console.writeToConsole(string.Format("  Playing candidate source....", audioclip.name), Severity.NONE, Color.cyan);
                }

                candidate.Play();
                return;
            }
            else if (candidate != null && !existsPlaying)
            {
                candidate.Play();
                return;
            }
            else if (candidate == null && startNewIfAlreadyPlaying)
            {
                createAudioSource(audioclip, true, aType);
            }

        }
        //if doesn't exists, create new
        else
        {
            // No source exists yet, so one is created, and createAudioSource starts it.
            createAudioSource(audioclip, true, aType);
        }

    }

    //Puts audiosource to loop, preventing it from being stopped by other methods unless @removeFromLoop mathod is called. All objects are playing looped in Update method.
    public void putOnLoop(AudioClip audioclip, bool createNewIfNotExists = false, AudioType aType = AudioType.DEFAULT)
    {
        if (_DEBUG.logMusicActions)
        {
            Console.writeToConsole(string.Format("Looping AudioSource {0}. Create option: {1}", audioclip.name, createNewIfNotExists), Severity.NONE,Color.cyan);
        }

        //if already looped, return
        if (loopedAudio.ContainsKey(audioclip))
        {
            return;
        }

        if (audioSourceList.ContainsKey(audioclip) && audioSourceList[audioclip] != null && audioSourceList[audioclip].Count > 0)
        {
            // Takes the clip's first managed source even if it is currently lent or playing; with
            // no source and createNewIfNotExists false, the clip is not looped.
            loopedAudio[audioclip] = audioSourceList[audioclip][0];

        }
        //if doesn't exists, create new
        else if (createNewIfNotExists)
        {
            loopedAudio[audioclip] = createAudioSource(audioclip, true, aType);
        }


    }

    //Removes audiosource from loop. By default also stops playing.
    public void removeFromLoop(AudioClip audioclip, bool stopClip = true)
    {
        if (_DEBUG.logMusicActions)
        {
            Console.writeToConsole(string.Format("Removing AudioSource {0} from loop.", audioclip.name), Severity.NONE, Color.cyan);
        }

        if (loopedAudio.ContainsKey(audioclip))
        {
            if (stopClip)
            {
                loopedAudio[audioclip].Stop();
            }

            // Once removed, the source is no longer restarted by Update; with stopClip false it
            // plays to its end.
            loopedAudio.Remove(audioclip);
        }
    }

    //Stops all audiosources.
    public void StopAllAudioSources()
    {
        if (_DEBUG.logMusicActions)
        {
            Console.writeToConsole(string.Format("Stopping all audioSources."), Severity.NONE, Color.cyan);
        }

        foreach (KeyValuePair<AudioClip, List<AudioSource>> pair in audioSourceList)
        {
            foreach (AudioSource source in pair.Value)
            {
                source.Stop();
            }
        }

        // Clearing the loop map is needed, or Update would restart the looped sources on the next
        // frame.
        loopedAudio.Clear();
    }

    //Stops audio source for given clip
    public void stopAllAudioSources(AudioClip audioclip)
    {
        if (_DEBUG.logMusicActions)
        {
            Console.writeToConsole(string.Format("Stopping AudioSource {0}.", audioclip.name), Severity.NONE, Color.cyan);
        }

        if (audioSourceList.ContainsKey(audioclip) && audioSourceList[audioclip] != null)
        {
            foreach (AudioSource audiosource in audioSourceList[audioclip])
            {
                audiosource.Stop();
            }
        }

        // Also drops the clip from the loop so Update does not restart it.
        removeFromLoop(audioclip);
    }


    //HELPER METHODS

    //Gets volume settings for given source. Type of the source depends on its object tag.
    private float getVolumeModifier(AudioSource audiosource)
    {
        switch (audiosource.tag)
        {
            case "v_Music": return musicVolume;
            // Race music plays at half the music volume: master 0.8 and music 0.5 give 0.8 * 0.25
            // = 0.2.
            case "v_RaceMusic": return musicVolume / 2;
            case "v_Effects": return effectsVolume;
            default: return 1;
        }
    }

    //Reset volume levels for all audio sources
    private void setVolume()
    {
        foreach (List<AudioSource> list in audioSourceList.Values)
        {
            foreach (AudioSource source in list)
            {
                // Besides the volume, this also re-centres each source at its parent's origin.
                source.transform.localPosition = new Vector3();
                source.volume = this.masterVolume * getVolumeModifier(source);
            }
        }
    }

    /// <summary>
    /// Null until an instance has run Awake.
    /// </summary>
    public static AudioClipRepository getInstance()
    {
        return singleton_instance;
    }
}
