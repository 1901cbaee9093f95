/*
 * Keeps every object it has created in a list and the ones ready for reuse in a queue, and makes a
 * new one through the current activator whenever the queue is empty on acquire. Acquired objects
 * get OnAllocate and recycled ones get OnDeallocate before they return to the queue, and only
 * objects found in the list are accepted back. Derived classes supply the concrete type and may
 * swap the activator before creating instances. After Destroy both collections are null, so
 * acquire and recycle throw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ObjectPool
{
	public abstract class AbstractPool
	{
		protected IActivator m_Activator;
		private List<IPoolable> m_Pool;
		private Queue<IPoolable> m_AvailableObjects;
		
		public AbstractPool(int initialSize)
		{
			m_Activator = new DefaultActivator();
			// A negative size becomes zero; here it only sets the starting capacity, and no
			// objects are created.
			initialSize = initialSize < 0 ? 0 : initialSize;
			m_Pool = new List<IPoolable>(initialSize);
			m_AvailableObjects = new Queue<IPoolable>(initialSize);
		}

		public int Size
		{
			get
			{
				return m_Pool.Count;
			}
		}

		protected IPoolable AquirePoolObject()
		{
			if (m_Pool == null)
			{
				throw new InvalidOperationException("The Pool has been destroyed and you can no longer Aquire objects.");
			}

			if (m_AvailableObjects.Count == 0)
			{
				if (Application.isEditor)
				{
					Debug.LogWarning(m_Activator.CreationWarning);
				}

				CreateInstance();
			}

			IPoolable poolableObject = m_AvailableObjects.Dequeue();
			poolableObject.OnAllocate();
			return poolableObject;
		}

		public virtual void Recycle(IPoolable obj)
		{
			if (m_Pool == null)
			{
				throw new InvalidOperationException("The Pool has been destroyed and can no longer Recycle objects.");
			}

			// Contains searches every created object one by one, so recycling costs more as the
			// pool grows.
			if (m_Pool.Contains(obj))
			{
				obj.OnDeallocate();
				m_AvailableObjects.Enqueue(obj);
			}
			else
			{
				throw new InvalidOperationException("Cannot recycle objects into the Pool that did not originate from it.");
			}
		}

		/// <summary>
		/// Destroying a pool will also destroy its objects. AbstractPool cannot be used after it is Destroyed.
		/// </summary>
		/// <param name="destroyAllocatedObjects">If true will destroy allocated and unallocated objects. If false only unallocated objects are destroyed.</param>
		public void Destroy(bool destroyAllocatedObjects = true)
		{
			if (destroyAllocatedObjects)
			{
				// Allocated objects are held only in m_Pool, so this branch is the only one that
				// destroys them too.
				for (int i = 0, iMax = m_Pool.Count; i < iMax; i++)
				{
					m_Pool[i].Destroy();
				}
			}
			else
			{
				while (m_AvailableObjects.Count > 0)
				{
					m_AvailableObjects.Dequeue().Destroy();
				}
			}
			
			m_Pool = null;
			m_AvailableObjects = null;
		}

		protected void CreateInstance()
		{
			IPoolable poolableObject = m_Activator.CreateInstance(SystemType);
			poolableObject.Init(this);

			m_Pool.Add(poolableObject);
			m_AvailableObjects.Enqueue(poolableObject);
		}

		protected abstract Type SystemType
		{
			get;
		}
	}
}
