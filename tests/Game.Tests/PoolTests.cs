/*
 * Tests the ObjectPool Pool<T> in two forms: a plain pool that builds IPoolable objects itself,
 * and a GameObject pool that clones a template carrying a T component. Each form goes through
 * Aquire, Recycle and Destroy, checking how Size grows, that recycled objects are reused and which
 * calls throw. A third test covers the constructor argument checks.
 */
using System;
using ObjectPool;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PoolTests : EngineTest
    {
        /// <summary>
        /// Counts OnAllocate calls, so the test can tell that a recycled object is allocated again.
        /// </summary>
        private class Plain : IPoolable
        {
            public int Allocations;
            public void Init(AbstractPool pool) { }
            public void OnAllocate() { Allocations++; }
            public void OnDeallocate() { }
            public void Destroy() { }
        }

        /// <summary>
        /// Destroy removes the GameObject. The GameObject pool test sees this after a tick through
        /// Unity's null comparison.
        /// </summary>
        private class Pooled : MonoBehaviour, IPoolable
        {
            public void Init(AbstractPool pool) { }
            public void OnAllocate() { }
            public void OnDeallocate() { }
            public void Destroy() { UnityEngine.Object.Destroy(gameObject); }
        }

        [Fact]
        public void PlainPoolHandsOutFreeObjectsAndGrowsByOne()
        {
            // Starting with 2, a third Aquire grows Size to 3. A recycled object is handed back
            // first, with its allocation count at 2. Recycling an object the pool never made, or
            // using the pool after Destroy, throws. A negative start size gives Size 0.
            var pool = new Pool<Plain>(2);
            Plain first = pool.Aquire();
            pool.Aquire();
            Assert.Equal(2, pool.Size);
            pool.Aquire();
            Assert.Equal(3, pool.Size);

            pool.Recycle(first);
            Assert.Same(first, pool.Aquire());
            Assert.Equal(2, first.Allocations);
            Assert.Throws<InvalidOperationException>(() => pool.Recycle(new Plain()));

            pool.Destroy();
            Assert.Throws<InvalidOperationException>(() => pool.Aquire());
            Assert.Throws<InvalidOperationException>(() => pool.Recycle(first));
            Assert.Equal(0, new Pool<Plain>(-4).Size);
        }

        [Fact]
        public void GameObjectPoolClonesTheTemplateAndParksRecycledObjects()
        {
            GameObject template = Engine.Prefab("Unit", go => go.AddComponent<Pooled>());
            var pool = new Pool<Pooled>(1, template);

            // Aquired clones are not the template and start with no parent. Once recycled, an
            // object sits at local zero under Unit_PoolContainer at world x -9999. With 1
            // preallocated, the Aquire after recycling keeps Size at 1 and the next one grows it
            // to 2.
            Pooled unit = pool.Aquire();
            Assert.NotSame(template, unit.gameObject);
            Assert.Null(unit.transform.parent);
            unit.transform.position = new Vector3(5f, 6f, 7f);

            pool.Recycle(unit);
            Assert.Equal("Unit_PoolContainer", unit.transform.parent.name);
            Assert.Equal(Vector3.zero, unit.transform.localPosition);
            Assert.Equal(-9999f, unit.transform.position.x);

            pool.Aquire();
            Assert.Equal(1, pool.Size);
            pool.Aquire();
            Assert.Equal(2, pool.Size);

            pool.Destroy();
            Engine.Tick(0f);
            Assert.True(unit == null);
            Assert.Equal(0, new Pool<Pooled>(-3, template).Size);
        }

        [Fact]
        public void PoolsRefuseWrongTemplatesAndTypes()
        {
            // Four cases are each refused: a null template, a template without a Pooled component,
            // a MonoBehaviour type without a template, and a template given for the plain type.
            GameObject bare = Engine.Prefab("Bare");
            Assert.Throws<ArgumentNullException>(() => new Pool<Pooled>(1, null));
            Assert.Throws<ArgumentException>(() => new Pool<Pooled>(1, bare));
            Assert.Throws<ArgumentException>(() => new Pool<Pooled>(1));
            Assert.Throws<ArgumentException>(() => new Pool<Plain>(1, bare));
        }
    }
}
