/*
 * Plays short feedback clips by name through one AudioSource, chosen from an inspector list of
 * named clips. PlayVoice appends the current language code to the name, so each voice needs one
 * entry per language.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SoundEvent : MonoBehaviour
{
    //Elemento responsavel por fazer sons curtos que sejam feedbacks.

    public SoundEffect[] effects;
    public AudioSource source;

    public void PlayEffect(string effectName)
    {
        AudioClip effect = null;
        // Linear search in which the first entry with an exact name wins; a missing name only logs
        // a warning.
        for (int i = 0; i < effects.Length; i++)
        {
            if (effectName == effects[i].effectName)
            {
                effect = effects[i].clip;
                break;
            }
        }

        if (effect != null)
        {
            source.clip = effect;
            source.Play();
        }
        else
        {
            Debug.LogWarning("nao foi encontrado o audio " + effectName);
        }
    }

    public void RandomizeEffect(string prefix)
    {
        List<AudioClip> possibleEffects = new List<AudioClip>();
        for (int i = 0; i < effects.Length; i++)
        {
            // Matches the text anywhere in the name, not only at its start; with no match, nothing
            // plays.
            if (effects[i].effectName.Contains(prefix))
            {
                possibleEffects.Add(effects[i].clip);
            }
        }

        if (possibleEffects.Count > 0)
        {
            // The integer Range excludes its upper bound, so every index in the list can be
            // picked.
            int randomIndex = UnityEngine.Random.Range(0, possibleEffects.Count);
            source.clip = possibleEffects[randomIndex];
            source.Play();
        }
    }

    public void PlayVoice(string voice)
    {
        PlayEffect(voice + GameManager.language);
    }
}

[Serializable]
public class SoundEffect
{
    public string effectName;
    public AudioClip clip;
}
