/*
 * Holds one key and one value as public fields that Unity can serialize.
 */
using System;
using UnityEngine;

[Serializable]
public class SerializableKeyValuePair<TKey, TValue>
{
    [SerializeField]
    public TKey Key;
    [SerializeField]
    public TValue Value;
}
