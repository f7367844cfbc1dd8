// Stand-in for Unity Standard Assets' first-person controller: no behaviour of its own; the host
// walks the player, and only while this is enabled.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour { }
}
