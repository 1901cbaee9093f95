namespace ObjectPool
{
	/// <summary>
	/// An object a pool creates once, hands out and takes back.
	/// </summary>
	public interface IPoolable
	{
		/// <summary>Called once, when the pool creates the object.</summary>
		void Init(AbstractPool pool);

		/// <summary>Called when the pool hands the object out.</summary>
		void OnAllocate();

		/// <summary>Called when the object comes back to the pool.</summary>
		void OnDeallocate();

		/// <summary>Called when the pool is destroyed; a component destroys its GameObject.</summary>
		void Destroy();
	}
}
