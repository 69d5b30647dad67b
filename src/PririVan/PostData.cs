/*
 * Read-only key/value pair that keeps the value as an unconverted object. Its private fields have
 * no SerializeField, so Unity's serializer does not store them.
 */
using System;
using UnityEngine;

namespace PririVan
{
    [Serializable]
    public struct PostData
    {
        string key;
        object value;

        public PostData(string _key, object _value)
        {
            key = _key;
            value = _value;
        }
        public string Key { get { return key; } }
        public object Value { get { return value; } }
    }
}
