using System;

namespace ObjectPool
{
	/// <summary>
	/// Creates the objects a pool hands out.
	/// </summary>
	public interface IActivator
	{
		string CreationWarning
		{
			get;
		}

		IPoolable CreateInstance(Type type);
	}
}
