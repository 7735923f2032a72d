using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene with its own saved-data folder.</summary>
public abstract class SceneTest : IDisposable
{
	protected SceneTest()
	{
		Scene.Clear();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "GameTests", Guid.NewGuid().ToString("N"));
	}

	/// <summary>The application quits at the end of each test, as it would before the next start.</summary>
	public void Dispose()
	{
		Scene.ApplicationQuit();
		Scene.Clear();
	}

	/// <summary>Starts the game as the host does: the first scene's GameObject with GameStart.</summary>
	protected static void Boot()
	{
		new GameObject("GameStart").AddComponent<GameStart>();
	}

	/// <summary>Quits and starts the game again, as the next run of the app would.</summary>
	protected static void Restart()
	{
		Scene.ApplicationQuit();
		Scene.Clear();
		Boot();
	}

	protected static PlayerProfile Profile
	{
		get { return PlayerProfileManager.Instance.ActiveProfile; }
	}

	/// <summary>Requirements read from JSON as the game reads them, evaluated against the live state.</summary>
	protected static bool Eligible(string requirementsJson)
	{
		EligibilityRequirements requirements = JsonConverter.DeserializeObject<EligibilityRequirements>(requirementsJson);
		requirements.Initialise();
		return requirements.IsEligible(new GameStateFacade());
	}

	/// <summary>One condition of the given type and details, as its own requirement set.</summary>
	protected static bool Condition(string type, string detailsJson = "{}")
	{
		return Eligible("{\"PossibleGameStates\":[{\"Conditions\":[{\"Type\":\"" + type + "\",\"Details\":" + detailsJson + "}]}]}");
	}

	/// <summary>
	/// Gives each unset public object field a child carrying what it needs, as a prefab would.
	/// </summary>
	protected static T Wire<T>(T component) where T : Component
	{
		foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
			type = type == typeof(SpriteRoot) ? typeof(PackedSprite) : type;
			if (field.GetValue(component) != null || field.IsDefined(typeof(HideInInspector)) || type.IsAbstract || type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
				continue;
			GameObject child = new GameObject(field.Name);
			child.transform.parent = component.transform;
			Component part = type == typeof(GameObject) ? null : type == typeof(Transform) ? child.transform : child.AddComponent(type);
			if (part is DummyTextButton)
				child.AddComponent<SpriteText>();
			if (part is MonoBehaviour)
				Wire(part);
			object value = part ?? (object)child;
			if (field.FieldType.IsArray)
			{
				Array array = Array.CreateInstance(type, 1);
				array.SetValue(value, 0);
				value = array;
			}
			field.SetValue(component, value);
		}
		return component;
	}

	/// <summary>The screen shown: the manager's copy of the registered screen.</summary>
	protected static T ActiveScreen<T>() where T : CSRScreen
	{
		return (T)CSRScreenManager.Instance.ActiveCSRScreen;
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Scene.RunFrame();
	}
}
