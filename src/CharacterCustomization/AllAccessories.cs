using UnityEngine;
namespace CharacterCustomization
{
    // The first level is a dictionary of every theme in the game.
    [System.Serializable]
    public class AllAccessories : SerializableDictionary<string, AccessoriesObjects>
    {
    }
    // The second level is a dictionary with every accessory/weapon that belongs to the theme
	[System.Serializable]
	public class AccessoriesObjects : SerializableDictionary<string, AccessoriesParts>
	{

	}
    // The third level is a list that has every possible object that belongs to that accessory in that theme
	[System.Serializable]
	public class AccessoriesParts : SerializableList<GameObject>
	{

	}
}
