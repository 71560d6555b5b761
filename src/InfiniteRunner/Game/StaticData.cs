using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

namespace InfiniteRunner.Game
{
	/// <summary>
	/// The game's fixed content, read from Data/StaticData.json beside the game in Awake: episodes
	/// and their levels, gallery items, riders with their power-ups, and the in-game power-up
	/// sprites. Create it before the scripts that read it in their Awake.
	/// </summary>
	public class StaticData : MonoBehaviour
	{
		public static StaticData instance;

		public MapEpisode[] episodes;
		public GalleryDataItem[] galleryItems;
		public CharacterData[] characters;
		/// <summary>HUD sprite of each power-up, by PowerUpTypes value.</summary>
		public string[] powerUpImagesInGame;
		/// <summary>The riders' prefabs (set in the scene), by rider index.</summary>
		public GameObject[] characterPrefabs;

		void Awake()
		{
			instance = this;
			JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
			options.Converters.Add(new JsonStringEnumConverter());
			JsonElement root = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "StaticData.json"))).RootElement;
			episodes = root.GetProperty("episodes").Deserialize<MapEpisode[]>(options);
			galleryItems = root.GetProperty("galleryItems").Deserialize<GalleryDataItem[]>(options);
			characters = root.GetProperty("characters").Deserialize<CharacterData[]>(options);
			powerUpImagesInGame = root.GetProperty("powerUpImagesInGame").Deserialize<string[]>(options);
		}

		public GameObject GetCharacterPrefab(int character)
		{
			return characterPrefabs[character];
		}
	}

	/// <summary>
	/// A rider. title is a language key; cost is in coins, -1 = owned from the start.
	/// </summary>
	[System.Serializable]
	public class CharacterData
	{
		public string title;
		public int cost;
		public Color color1;
		public Color color2;
		public float scoreMultiplier;
		/// <summary>Resources name of the garage preview.</summary>
		public string garagePrefab;
		public string imageInGame;
		public PowerUpData[] powerUps;
	}

	/// <summary>
	/// A power-up a rider can upgrade in the garage. The texts are language keys; costs[n] is the
	/// coin price of going from level n to n + 1.
	/// </summary>
	[System.Serializable]
	public class PowerUpData
	{
		public PowerUpTypes type;
		public string title;
		public string description;
		public string timeText;
		public string image;
		public int[] costs;
	}
}
