using System;

namespace ObjectPool
{
	/// <summary>
	/// Default Activator for plain old CLR objects.
	/// </summary>
	public class DefaultActivator : IActivator
	{
		public string CreationWarning
		{
			get
			{
				return "A Pool was out of available objects. A new object has been created.";
			}
		}

		public IPoolable CreateInstance(Type type)
		{
			// The true argument lets types with a non-public parameterless constructor be created
			// too.
			return (IPoolable) Activator.CreateInstance(type, true);  // cast to poolable because T must derive from IPoolable.
		}
	}
}
