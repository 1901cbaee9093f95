/*
 * Makes a dictionary storable by Unity serialization. OnBeforeSerialize copies the live dictionary
 * into parallel key and value lists, and OnAfterDeserialize rebuilds the dictionary from them, so
 * the lists match it only right after one of these calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class LandanoSpriteDictionary<TKey, TValue> : ISerializationCallbackReceiver
{
	[SerializeField]
	private List<TKey> m_Keys = new List<TKey>();

	[SerializeField]
	private List<TValue> m_Values = new List<TValue>();

	private Dictionary<TKey, TValue> m_Dictionary = new Dictionary<TKey, TValue>();

	// field and properties

	public Dictionary<TKey, TValue> LandanoSpriteDictionaryData
	{
		get
		{
			return this.m_Dictionary;
		}
	}

	/// <summary>
	/// Returns the serialized list, which holds entries as of the last OnBeforeSerialize; anything
	/// added since through Add or the indexer is missing here.
	/// </summary>
	public List<TValue> Values
	{
		get
		{
			return this.m_Values;
		}
	}

	public List<TKey> Keys
	{
		get
		{
			return this.m_Keys;
		}
	}

	public TValue this[TKey key]
	{
		get
		{
			return this.m_Dictionary[key];
		}
		set
		{
			this.m_Dictionary[key] = value;
		}
	}
	
	public void Add(TKey key, TValue value)
	{
		this.m_Dictionary.Add(key, value);
	}

	public void Clear()
	{
		this.m_Dictionary.Clear();
	}

	public void OnBeforeSerialize()
	{
		this.m_Keys.Clear();
		this.m_Values.Clear();
		foreach (KeyValuePair<TKey, TValue> item in this.m_Dictionary)
		{
			this.m_Keys.Add(item.Key);
			this.m_Values.Add(item.Value);
		}
	}

	public void OnAfterDeserialize()
	{
		this.m_Dictionary.Clear();
		if (this.m_Keys.Count != this.m_Values.Count)
		{
			throw new Exception(string.Format("There are {0} keys and {1} values after deserialization. Make sure that both key and value types are serializable.", this.m_Keys.Count, this.m_Values.Count));
		}
		for (int i = 0; i < this.m_Keys.Count; i++)
		{
			// Dictionary.Add throws on a duplicate key, so lists holding the same key twice fail
			// to deserialize.
			this.m_Dictionary.Add(this.m_Keys[i], this.m_Values[i]);
		}
	}

}
