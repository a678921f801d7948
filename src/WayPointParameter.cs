/*
 * Animator float name and value that an agent sets on arriving.
 */
using UnityEngine;

[System.Serializable]
public struct WayPointParameter
{
    [SerializeField] private string _name;
    [SerializeField] private float _value;

    public string Name { get { return _name; } }
    public float Value { get { return _value; } }
}
