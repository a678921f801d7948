/*
 * Reuses instances of a prefab component instead of creating and destroying them. Handed-out
 * objects sit in an active list, oldest first, and returned objects wait deactivated in a queue.
 * Get reuses a queued object or creates a new one. When the queue is empty and MaxSize objects are
 * active, Get takes back the oldest active object. Indexing, Count and enumeration cover only the
 * active objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameObjectsPool<T> : IEnumerable<T> where T : Component {
    private readonly List<T> _active;
    private readonly Queue<T> _disabled;

    /// <summary>
    /// MaxSize is at least 1, and initSize is clamped to 0..MaxSize. Example: initSize 5 with
    /// maxSize 3 pre-creates 3 instances, copied from the prefab at its position, rotation and
    /// parent.
    /// </summary>
    public GameObjectsPool(T prefab, bool isSetSiblingIndex = false, int initSize = 0, int maxSize = int.MaxValue) {
        _active = new List<T>();
        _disabled = new Queue<T>();

        if (prefab == null) {
            throw new NullReferenceException();
        }

        Prefab = prefab;
        VGUtilites.SetActive(Prefab, false);

        IsSetSiblingIndex = isSetSiblingIndex;

        MaxSize = Mathf.Clamp(maxSize, 1, int.MaxValue);
        initSize = Mathf.Clamp(initSize, 0, MaxSize);
        for (int i = 0; i < initSize; i++) {
            T poolObject = UnityEngine.Object.Instantiate(Prefab, Prefab.transform.position,
                                                          Prefab.transform.rotation, Prefab.transform.parent);
            _disabled.Enqueue(poolObject);
        }
    }

    public T Prefab { get; private set; }

    public bool IsSetSiblingIndex { get; private set; }

    public int MaxSize { get; private set; }

    public int Count {
        get { return _active.Count; }
    }

    public T this[int index] {
        get { return _active[index]; }
    }

    public IEnumerator<T> GetEnumerator() {
        return _active.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }

    public T Get(Vector3 position, Quaternion rotation, Transform parent = null) {
        T targetPoolObject;

        // Example: with MaxSize 3, three active objects and none queued, _active[0] is reused and
        // moved to the end of the list.
        if (_disabled.Count == 0 && _active.Count >= MaxSize) {
            targetPoolObject = _active[0];
            _active.RemoveAt(0);
        }
        else if (_disabled.Count > 0) {
            targetPoolObject = _disabled.Dequeue();
        }
        else {
            targetPoolObject = UnityEngine.Object.Instantiate(Prefab, position, rotation, parent);
        }

        // Every object, reused or new, is placed at the requested parent, position and rotation.
        targetPoolObject.transform.SetParent(parent);
        targetPoolObject.transform.position = position;
        targetPoolObject.transform.rotation = rotation;

        _active.Add(targetPoolObject);
        // Makes the sibling order under the parent follow the object's place in the active list.
        if (IsSetSiblingIndex) {
            targetPoolObject.transform.SetSiblingIndex(_active.Count - 1);
        }

        // Activated last, after its parent and transform are set.
        targetPoolObject.gameObject.SetActive(true);
        return targetPoolObject;
    }

    /// <summary>
    /// When keepParent is true, the prefab's parent is used. Otherwise the object has no parent.
    /// </summary>
    public T Get(Vector3 position, Quaternion rotation, bool keepParent = false) {
        return Get(position, rotation, keepParent ? Prefab.transform.parent : null);
    }

    public T Get(Transform parent = null) {
        return Get(Prefab.transform.position, Prefab.transform.rotation, parent);
    }

    public T Get(bool keepParent = false) {
        return Get(Prefab.transform.position, Prefab.transform.rotation, keepParent ? Prefab.transform.parent : null);
    }

    /// <summary>
    /// Throws when the index is out of range. Put, by contrast, ignores objects that are not
    /// active.
    /// </summary>
    public void PutAt(int index) {
        if (index < 0 || index >= _active.Count) {
            throw new ArgumentOutOfRangeException();
        }

        var poolObject = _active[index];
        _active.RemoveAt(index);

        poolObject.gameObject.SetActive(false);
        _disabled.Enqueue(poolObject);
    }

    public void Put(T poolObject) {
        if (!_active.Remove(poolObject)) {
            return;
        }

        poolObject.gameObject.SetActive(false);
        _disabled.Enqueue(poolObject);
    }

    /// <summary>
    /// Queues the objects in their active order, so the oldest is reused first.
    /// </summary>
    public void PutAll() {
        foreach (T poolObject in _active) {
            poolObject.gameObject.SetActive(false);
            _disabled.Enqueue(poolObject);
        }
        _active.Clear();
    }

    /// <summary>
    /// Destroys every instance but not the prefab. A later Get creates fresh instances.
    /// </summary>
    public void DestroyAll() {
        foreach (T poolObject in _active) {
            UnityEngine.Object.Destroy(poolObject.gameObject);
        }

        _active.Clear();

        foreach (T poolObject in _disabled) {
            UnityEngine.Object.Destroy(poolObject.gameObject);
        }

        _disabled.Clear();
    }
}
