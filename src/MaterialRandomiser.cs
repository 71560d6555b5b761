using UnityEngine;
using InfiniteRunner.Game;

/// <summary>
/// On Awake, picks one material at random, with each entry's chance weighted by probability.
/// </summary>
public class MaterialRandomiser : MonoBehaviour 
{
	public Material[] materials;
	public Material[] holidayMaterials;
	/// <summary>
	/// Each entry gives the weight of the material at the same index; materials and
	/// holidayMaterials must be at least this long.
	/// </summary>
	public float[] probability;

	void Awake () 
	{
		// get the total probability, which doesn't have to be 1
		float totalProbability = 0;
		for (int i = 0; i < probability.Length; i++)
		{
			totalProbability += probability[i];
		}

		// get a random value within this total probability
		float random = Random.Range(0, totalProbability);
		
		// check which probability it meets and assign it that material
		float counter = 0;
		for (int i = 0; i < probability.Length; i++)
		{
			float partialProbability = counter + probability[i];
			
			// Weights {1,3} give a total of 4, so a roll in (0,1] picks index 0 and a roll in
			// (1,4] picks index 1.
			if (random > counter && random <= partialProbability)
			{
				// In the Christmas season, the holiday set is used whenever it has any entries, at
				// the same index.
				if (GameManager.instance.GetSeasonTheme == SeasonTheme.Christmas && holidayMaterials.Length > 0)
				{
					GetComponent<Renderer>().material = holidayMaterials[i];
				}
				else
				{
					GetComponent<Renderer>().material = materials[i];
				}
				
				return;
			}
			counter = partialProbability;
		}
	}
	

	void Update () 
	{
	}
}
