using System;
using System.Collections.Generic;

/// <summary>
/// A list type that serialized subclasses (such as nested dictionary values) can derive from.
/// </summary>
[Serializable]
public class SerializableList<T> : List<T>
{
}
