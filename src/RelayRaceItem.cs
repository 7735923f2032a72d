using UnityEngine;

/// <summary>
/// One side of one leg of a relay on the relay results screen.
/// </summary>
public class RelayRaceItem : MonoBehaviour
{
	/// <summary>
	/// Shown on the side that won the leg, once the leg is run.
	/// </summary>
	public GameObject WinnerMarker;

	protected RaceEventData race;
	protected bool alreadyRaced;

	/// <summary>
	/// No art is shipped: the item's pictures are blank placeholders, there once it has its leg.
	/// </summary>
	public virtual bool SnapshotIsLoaded
	{
		get { return race != null; }
	}

	/// <summary>
	/// The item shows no car of its own; a side that pictures a car says which.
	/// </summary>
	protected virtual CarInfo GetCarInfo()
	{
		return null;
	}

	public virtual void Setup(RaceEventData relayEvent, int raceIndex, bool relayStarted, bool wonRelayLeg)
	{
		race = relayEvent.Group.RaceEvents[raceIndex];
		alreadyRaced = raceIndex < RelayManager.GetRacesDone();
		WinnerMarker.SetActive(alreadyRaced && wonRelayLeg);
	}

	public void InitRaceAnim(string clipName)
	{
		AnimationUtils.PlayFirstFrame(GetComponent<Animation>(), clipName);
	}

	public void PlayRaceAnim(string clipName)
	{
		AnimationUtils.PlayAnim(GetComponent<Animation>(), clipName);
	}

	public void FinishRaceAnim(string clipName)
	{
		AnimationUtils.PlayLastFrame(GetComponent<Animation>(), clipName);
	}
}
