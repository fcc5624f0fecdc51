// Stand-in for the IsoTools collider. IsoTools' physics is not rebuilt: the host makes two colliders
// meet with EngineHost.Meet, which sends OnIsoTriggerEnter to both objects as IsoTools does.
using UnityEngine;

namespace IsoTools.Physics
{
    public class IsoCollider : MonoBehaviour
    {
    }
}
