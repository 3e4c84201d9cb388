/*
 * Declares Wall, an empty MonoBehaviour with no members.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
}
