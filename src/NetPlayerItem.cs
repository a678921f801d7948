using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A player of an online match: name and avatar.
/// </summary>
public class NetPlayerItem : MonoBehaviour
{
    [SerializeField] protected Text _name;
    [SerializeField] protected AvatarItem _avatar;

    /// <summary>
    /// Derived items set up their extra parts here and call this first.
    /// </summary>
    protected virtual void Awake()
    {
    }

    public void Init(string name, AvatarInfo avatar)
    {
        _name.text = name;
        _avatar.Init(avatar);
    }
}
