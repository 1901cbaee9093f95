using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A dictionary Unity can store as a field: its pairs are kept in two serialized lists.
/// </summary>
[Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
{
	[SerializeField]
	private List<TKey> m_Keys = new List<TKey>();

	[SerializeField]
	private List<TValue> m_Values = new List<TValue>();

	public void OnBeforeSerialize()
	{
		this.m_Keys.Clear();
		this.m_Values.Clear();
		foreach (KeyValuePair<TKey, TValue> pair in this)
		{
			this.m_Keys.Add(pair.Key);
			this.m_Values.Add(pair.Value);
		}
	}

	public void OnAfterDeserialize()
	{
		this.Clear();
		if (this.m_Keys.Count != this.m_Values.Count)
		{
			throw new Exception(string.Format("There are {0} keys and {1} values after deserialization. Make sure that both key and value types are serializable.", this.m_Keys.Count, this.m_Values.Count));
		}
		for (int i = 0; i < this.m_Keys.Count; i++)
		{
			this.Add(this.m_Keys[i], this.m_Values[i]);
		}
	}
}
