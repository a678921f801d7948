using UnityEngine;

/// <summary>
/// Menu's panel for invitations to online matches.
/// </summary>
public class InvitesPanel : MonoBehaviour
{
}
