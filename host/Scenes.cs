// The game's scenes, built in code as the scene files would hold them: named objects, their
// scripts and the inspector values, blank placeholders named after their fields.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static readonly string[] WheelColliderTags = { "ColliderLeftFront", "ColliderLeftRear", "ColliderRightFront", "ColliderRightRear" };

	public static void Register()
	{
		Engine.Scenes["Main"] = Main;
		Engine.Scenes["PreSelectLevel"] = () => Script<PreSelectLevelScript>("PreSelectLevel").ListOfMyAdImages.AddRange(Textures("MyAdImage", 3));
		Engine.Scenes["Options"] = () => Script<OptionsScript>("Options");
		Engine.Scenes["SelectLevel"] = () => Script<SelectLevelScript>("SelectLevel").ListOfRatingStarsTextures.AddRange(Textures("RatingStars", 4));
		for (int i = 0; i < 17; i++)
			Engine.Scenes[i.ToString()] = Level;
		Engine.Scenes["Results"] = Results;
	}

	static void Main()
	{
		GameObject jukebox = new GameObject("Jukebox");
		JukeboxScript music = jukebox.AddComponent<JukeboxScript>();
		music.AudioSourceMenuBackgroundMusic = jukebox.AddComponent<AudioSource>();
		music.AudioSourceMenuBackgroundMusic.loop = true;
		MainScript menu = Script<MainScript>("MainMenu");
		menu.Jukebox = music;
		menu.ListOfMyAdImages.AddRange(Textures("MyAdImage", 3));
	}

	/// <summary>
	/// One layout for every level; the GUITextures are laid out for an 800-wide screen, at a
	/// position in screen fractions with a pixel inset.
	/// </summary>
	static void Level()
	{
		new GameObject("LapTimeManager").AddComponent<LapTimeManagerScript>();
		new GameObject("Main Camera").AddComponent<CameraScript>();
		new GameObject("Car0").AddComponent<Rigidbody>();
		foreach (string tag in WheelColliderTags)
			new GameObject(tag) { tag = tag }.AddComponent<Collider>();
		Script<TargetSlotScript>("TargetSlot");
		PlacedGUITexture("ButtonBrake", 0.72f, 0.01f, 100);
		PlacedGUITexture("ButtonGas", 0.86f, 0.01f, 100);
		PlacedGUITexture("GUITextureWheel", 0.02f, 0, 256);
		PlacedGUITexture("GUITextureWheelHelper", 0.02f, 0, 320);
		PlacedGUITexture("CameraIcon0", 0.02f, 0.85f, 48);
		PlacedGUITexture("CameraIcon1", 0.1f, 0.85f, 48);
		Script<TouchInputScript>("TouchInput");
	}

	static void Results()
	{
		ResultsScript results = Script<ResultsScript>("Results");
		results.ListOfNumberTextures.AddRange(Textures("Number", 11));
		results.ListOfRankingStarsTextures.AddRange(Textures("RankingStars", 4));
		results.ListOfResultTextures.AddRange(Textures("Result", 2));
	}

	/// <summary>
	/// An object with the script, whose empty texture, style, skin and sound fields are filled
	/// with placeholders named after the field.
	/// </summary>
	static T Script<T>(string objectName) where T : MonoBehaviour, new()
	{
		T script = new GameObject(objectName).AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.GetValue(script) != null)
				continue;
			if (typeof(Texture).IsAssignableFrom(field.FieldType))
				field.SetValue(script, Textures(field.Name, 1)[0]);
			else if (field.FieldType == typeof(GUIStyle))
				field.SetValue(script, new GUIStyle { name = field.Name });
			else if (field.FieldType == typeof(GUISkin))
				field.SetValue(script, Skin(field.Name));
			else if (field.FieldType == typeof(AudioSource))
				field.SetValue(script, new GameObject(field.Name).AddComponent<AudioSource>());
		}
		return script;
	}

	static GUISkin Skin(string name)
	{
		GUISkin skin = new GUISkin { name = name };
		skin.window.name = name + ".window";
		skin.label.name = name + ".label";
		skin.button.name = name + ".button";
		return skin;
	}

	/// <summary>
	/// Named after the field, numbered when there are several.
	/// </summary>
	static List<Texture2D> Textures(string name, int count)
	{
		List<Texture2D> textures = new List<Texture2D>();
		for (int i = 0; i < count; i++)
			textures.Add(new Texture2D(64, 64) { name = count == 1 ? name : name + i });
		return textures;
	}

	static void PlacedGUITexture(string name, float x, float y, float size)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.position = new Vector3(x, y, 0);
		gameObject.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, size, size);
	}
}
