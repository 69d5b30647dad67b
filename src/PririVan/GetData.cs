/*
 * Serializable key/value pair in which the value is converted to a string when it is assigned, so
 * Unity can store both fields. ToString passes "&", Key, "=", Value, in that order, to
 * PublicMethod.StringBuild.
 */
using System;
using UnityEngine;

namespace PririVan
{
    [Serializable]
    public struct GetData
    {
        [SerializeField]
        string key;
        [SerializeField]
        string value;

        public GetData(string _key, object _value)
        {
            key = _key;
            // A null value throws NullReferenceException here.
            value = _value.ToString();
        }

        public string Key { get { return key; } }
        public string Value { get { return value; } }

        public override string ToString()
        {
            string result = PublicMethod.StringBuild("&", Key, "=", Value);
            return result;
        }

        /// <summary>
        /// The editor setters change this struct in place; copies already taken by value keep their
        /// old contents.
        /// </summary>
        public void EditorSetKey(string _key)
        {
            key = _key;
        }

        public void EditorSetValue(object _value)
        {
            value = _value.ToString();
        }
    }
}
