using UnityEngine;

/// <summary>
/// Menu's panel shown while players are searched for.
/// </summary>
public class LoadingPanel : MonoBehaviour
{
}
