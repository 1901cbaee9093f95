/*
 * Makes pool objects by cloning the template and fetching its component of the requested type.
 * Each new object is placed at the container's origin, and the warning text names both the
 * container and the template.
 */
using System;
using UnityEngine;

namespace ObjectPool
{
	public class UnityActivator : IActivator
	{
		private GameObject m_Template;
		private Transform m_PoolContainer;

		public UnityActivator(GameObject template, Transform poolContainer)
		{
			m_Template = template;
			m_PoolContainer = poolContainer;
		}

		public string CreationWarning
		{
			get
			{
				return string.Format("{0} was out of available {1} objects. A new object has been created for the pool.", m_PoolContainer.name, m_Template.name);
			}
		}

		public IPoolable CreateInstance(Type type)
		{
			Component component = GameObject.Instantiate(m_Template).GetComponent(type);
			component.transform.SetParent(m_PoolContainer);
			component.transform.localPosition = Vector3.zero;

			// The cast throws if that component does not implement IPoolable.
			return (IPoolable)component;
		}
	}
}
