using System.IO;
using UnityEngine;

/// <summary>
/// Holds the active profile: the one saved on this device, or a new one.
/// </summary>
public class PlayerProfileManager
{
	public static PlayerProfileManager Instance { get; private set; }

	public PlayerProfile ActiveProfile { get; private set; }

	private static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "PlayerProfile.json"); }
	}

	public PlayerProfileManager()
	{
		Instance = this;
		ActiveProfile = File.Exists(FilePath)
			? JsonConverter.DeserializeObject<PlayerProfile>(File.ReadAllText(FilePath))
			: new PlayerProfile();
	}

	public void RequestImmediateSaveActiveProfile()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(FilePath, JsonConverter.SerializeObject(ActiveProfile, true));
	}

	/// <summary>
	/// There is no better moment to wait for here, so this saves at once.
	/// </summary>
	public void RequestConvenientSaveActiveProfile()
	{
		RequestImmediateSaveActiveProfile();
	}
}
