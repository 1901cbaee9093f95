/*
 * A typed pool that holds either plain objects, built by the default activator, or MonoBehaviour
 * components cloned from a template GameObject. The two constructors enforce that choice. The
 * template form requires T to be a MonoBehaviour with a matching component on the template, and it
 * installs a UnityActivator before prefilling. Idle components sit under a container transform.
 * Aquire detaches them to the scene root, and Recycle puts them back at the container's origin.
 */
using UnityEngine;
using System;

namespace ObjectPool
{
	public class Pool<T> : AbstractPool where T: IPoolable
	{
		private Transform m_PoolContainer;

		public Pool() : this(0)
		{
		}

		public Pool(int initialSize) : base(initialSize)
		{
			if (typeof(MonoBehaviour).IsAssignableFrom(typeof(T)))
			{
				throw new ArgumentException(string.Format("Type {0} cannot derive from MonoBehaviour without providing a template. Use Pool(int initialSize, UnityEngine.GameObject template)", typeof(T).ToString()));
			}

			initialSize = initialSize < 0 ? 0 : initialSize;
			for (int i = 0; i < initialSize; i++)
			{
				CreateInstance();
			}
		}

		public Pool(int initialSize, GameObject template, Transform poolContainer = null) : base(initialSize)
		{
			if (!typeof(MonoBehaviour).IsAssignableFrom(typeof(T)))
			{
				throw new ArgumentException(string.Format("Type {0} does not derive from MonoBehaviour. In order to Pool GameObjects T should be a MonoBehaviour derivative.", typeof(T).ToString()));
			}

			if (template == null)
			{
				throw new ArgumentNullException("Template is null.");
			}
			if (template.GetComponent(SystemType) == null)
			{
				throw new ArgumentException(string.Format("Template {0} does not have a Component of type {1}.", template.name, typeof(T).FullName));
			}

			initialSize = initialSize < 0 ? 0 : initialSize;
			// With no container given, a new one is made at x = -9999, so idle objects sit far
			// from the world origin.
			m_PoolContainer = (poolContainer != null) ? poolContainer : CreatePoolContainer(template.name);
			// The activator is set before the prefill loop, so those instances are cloned from the
			// template and not built by the default activator.
			m_Activator = new UnityActivator(template, m_PoolContainer);
			for (int i = 0; i < initialSize; i++)
			{
				CreateInstance();
			}
		}

		public T Aquire()
		{
			T poolObject = (T) AquirePoolObject();
			if (poolObject is Component)
			{
				(poolObject as Component).gameObject.transform.SetParent(null);
			}
			return poolObject;
		}
		
		public override void Recycle(IPoolable obj)
		{
			// The base call checks ownership first, so a foreign object throws before it is
			// reparented.
			base.Recycle(obj);

			if (obj is Component)
			{
				(obj as Component).gameObject.transform.SetParent(m_PoolContainer);
				(obj as Component).gameObject.transform.localPosition = Vector3.zero;
			}
		}

		private Transform CreatePoolContainer(string templateName)
		{
			Transform container = new GameObject(templateName + "_PoolContainer").transform;
			container.position = new Vector3(-9999f, 0f, 0f);
			return container;
		}

		protected override Type SystemType
		{
			get
			{
				return typeof(T);
			}
		}
	}
}
