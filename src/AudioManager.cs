/*
 * Plays named sound effects and pauses or resumes background music through two AudioSources
 * reachable via Instance. Start indexes the inspector clips by their asset names, so effect names
 * must match clip names.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour {

    #region  manager references
    public static AudioManager Instance;

    /// <summary>
    /// Audio effects
    /// </summary>
    public AudioClip[] AudioEffects;
    public Dictionary<string,AudioClip> EffectDic=new Dictionary<string,AudioClip>();
    public AudioSource EffectSource, BgmSource;
    public bool EffectEnabled;
    #endregion

    #region шо╛чљєprojectжЄїуџёСИЇтљїсђЂт»╣У▒А

    private void Awake()
    {
        Instance = this;
    }
    void Start ()
    {
        EffectEnabled = true;
        foreach (AudioClip item in AudioEffects)
        {
            // Dictionary.Add throws on a repeated key, so every clip name must be unique.
            EffectDic.Add(item.name, item);
        }
    }
    #endregion

    /// <summary>
    /// Mehtod to play audio effect
    /// </summary>
    /// <param name="effectName"></param>
    public void PlayAudioEffect(string effectName)
    {
        // An unknown name makes the indexer throw. The clip is still assigned while effects are
        // off.
        EffectSource.clip = EffectDic[effectName];
        if(EffectEnabled)
            EffectSource.Play();
    }

    public void SwitchBgm(bool bgmOn)
    {
        if (bgmOn)
        {
            BgmSource.UnPause();
        }
        else
        {
            BgmSource.Pause();
        }
    }
}
