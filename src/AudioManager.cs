/*
 * Static helpers that pass named sound requests to the Fabric EventManager and FabricManager
 * singletons, so callers need no reference to either. Play, stop, volume, pitch and start time are
 * posted as events that carry an action and an optional value. Parameters, muting, fades and
 * lookups address a component by its name. Where a method returns bool, it passes back PostEvent's
 * result unchanged.
 */
using UnityEngine;
using Fabric;
public class AudioManager {
	public static bool PlaySound(string soundName, GameObject gameObject = null)
	{
        // When no GameObject is given, the default null is forwarded as the event's target.
        return Fabric.EventManager.Instance.PostEvent(soundName, EventAction.PlaySound, null, gameObject);
    }

    public static bool StopSound(string soundName, GameObject gameObject = null)
    {
        return Fabric.EventManager.Instance.PostEvent(soundName, EventAction.StopSound, null, gameObject);
    }

    public static bool SetVolume(string soundName, float volume, GameObject gameObject = null)
    {
        return Fabric.EventManager.Instance.PostEvent(soundName, EventAction.SetVolume, volume, gameObject);
    }
    
    public static bool AttachSoundToObject(string soundName, GameObject gameObject = null)
    {
        // Uses the two-argument PostEvent overload, which takes no EventAction and no value.
        return Fabric.EventManager.Instance.PostEvent(soundName, gameObject);
    }

    public static bool SetPitch(string soundName, float pitch, GameObject gameObject = null)
    {
        return Fabric.EventManager.Instance.PostEvent(soundName, EventAction.SetPitch, pitch, gameObject);
    }

    public static void SetParameter(string component, string param, float value, GameObject gameObject = null)
	{
		Fabric.EventManager.Instance.SetParameter(component, param, value, gameObject);
	}

    public static void SetMute(string component, bool value)
    {
        // Sets Mute directly on the component found by name instead of posting an event.
        FabricManager.Instance.GetComponentByName(component).Mute = value;
    }

    public static void SetTime(string soundName, float soundStartTime)
    {
        // The start time is sent as the event value with no GameObject, and PostEvent's result is
        // discarded.
        Fabric.EventManager.Instance.PostEvent(soundName, EventAction.SetTimeSample, soundStartTime);
    }

    public static void FadeOut(string component, float targetMS, float curve)
    {
        Fabric.FabricManager.Instance.FadeOutComponent(component, targetMS, curve);
    }
	
	public static void FadeIn(string component, float targetMS, float curve)
    {
        Fabric.FabricManager.Instance.FadeInComponent(component, targetMS, curve);
    }

    public static Fabric.Component GetComponentByName(string soundName)
    {
        return Fabric.FabricManager.Instance.GetComponentByName(soundName);
    }
}
