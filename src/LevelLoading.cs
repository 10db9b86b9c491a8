using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using BattleGroupModel;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The game's data, loaded once from the text assets in Resources: the levels (XML), and the enemy
/// craft, player craft and weapon data (JSON).
/// </summary>
public class LevelLoading
{
	private static LevelLoading _instance;

	public static LevelLoading Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new LevelLoading();
			}
			return _instance;
		}
	}

	public LevelSpawnData LevelSpawnData { get; private set; }

	public List<EnemyCraftData> EnemyCraftDataList { get; private set; }

	public List<PlayerCraftData> PlayerCraftDataList { get; private set; }

	public List<PlayerWeaponData> PlayerWeaponDataList { get; private set; }

	private LevelLoading()
	{
		string levelText = LoadText("Levels/LevelSpawnData");
		XmlSerializer serializer = new XmlSerializer(typeof(LevelSpawnData));
		using (StringReader reader = new StringReader(levelText))
		{
			LevelSpawnData = (LevelSpawnData)serializer.Deserialize(reader);
		}
		ReadPathProperties(levelText);
		LevelSpawnData.PostSerialize();
		LinkLevelsToGroups();

		EnemyCraftDataList = JsonConvert.DeserializeObject<List<EnemyCraftData>>(LoadText("Data/EnemyCraftData"));
		PlayerCraftDataList = JsonConvert.DeserializeObject<List<PlayerCraftData>>(LoadText("Data/PlayerCraftData"));
		PlayerWeaponDataList = JsonConvert.DeserializeObject<List<PlayerWeaponData>>(LoadText("Data/PlayerWeaponData"));
	}

	private static string LoadText(string path)
	{
		TextAsset asset = Resources.Load(path) as TextAsset;
		if (asset == null)
		{
			throw new FileNotFoundException(string.Format("Missing data file: {0}", path));
		}
		return asset.text;
	}

	/// <summary>
	/// An EnemyPath is a list, so XmlSerializer reads only its points; the path's own properties
	/// (Tag, EnemyType...) are attributes of its element, set here by name.
	/// </summary>
	private void ReadPathProperties(string levelText)
	{
		XElement paths = XDocument.Parse(levelText).Root.Element("Paths");
		if (paths == null)
		{
			return;
		}
		int index = 0;
		foreach (XElement element in paths.Elements())
		{
			EnemyPath path = LevelSpawnData.Paths[index++];
			foreach (XAttribute attribute in element.Attributes())
			{
				PropertyInfo property = typeof(EnemyPath).GetProperty(attribute.Name.LocalName);
				property.SetValue(path, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(attribute.Value), null);
			}
		}
	}

	/// <summary>
	/// Each level learns its group and its place in it, from 0 for the first to 1 for the last.
	/// </summary>
	private void LinkLevelsToGroups()
	{
		foreach (ProceduralLevelGroup group in LevelSpawnData.LevelGroups)
		{
			int count = group.Levels.Count;
			for (int i = 0; i < count; i++)
			{
				group.Levels[i].LevelGroup = group;
				group.Levels[i].NormalizedLevelIndex = count > 1 ? i / (float)(count - 1) : 0f;
			}
		}
	}

	public EnemyCraftData GetEnemyCraftData(EnemyType type)
	{
		return EnemyCraftDataList.Find(d => d.EnemyType == type);
	}

	public PlayerCraftData GetPlayerCraftData(PlayerCraftType type)
	{
		return PlayerCraftDataList.Find(d => d.PlayerCraftType == type);
	}

	/// <summary>
	/// The level at that index across all groups; null past the last level.
	/// </summary>
	public ProceduralLevelInfo GetLevel(int levelIndex)
	{
		if (levelIndex < 0 || levelIndex >= LevelSpawnData.Levels.Count)
		{
			return null;
		}
		return LevelSpawnData.Levels[levelIndex];
	}

	public ProceduralEnemySpawnsData GetProceduralData(int levelIndex)
	{
		ProceduralEnemySpawnsData data = new ProceduralEnemySpawnsData();
		data.Paths = LevelSpawnData.Paths;
		data.Formations = LevelSpawnData.Formations;
		data.NamedFormations = LevelSpawnData.NamedFormations;
		data.LevelInfo = LevelSpawnData.Levels[levelIndex];
		return data;
	}
}
