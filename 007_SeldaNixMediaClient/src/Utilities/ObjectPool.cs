using System;
using System.Collections.Concurrent;

namespace SeldaNix.MediaClient.Utilities
{
    /// <summary>
    /// A pool of reusable objects: Get hands out a pooled object or makes a new one with the
    /// factory; Release puts an object back while the pool holds fewer than its capacity.
    /// </summary>
    /// <typeparam name="T">The pooled type.</typeparam>
    public sealed class ObjectPool<T> where T : class
    {
        private readonly ConcurrentBag<T> objects = new ConcurrentBag<T>();
        private readonly Func<T> objectFactory;
        private readonly int capacity;

        public ObjectPool(Func<T> objectFactory, int capacity)
        {
            this.objectFactory = objectFactory ?? throw new ArgumentNullException(nameof(objectFactory));
            this.capacity = capacity;
        }

        public T Get()
        {
            return objects.TryTake(out T item) ? item : objectFactory();
        }

        public void Release(T item)
        {
            if (item != null && objects.Count < capacity)
            {
                objects.Add(item);
            }
        }
    }
}
