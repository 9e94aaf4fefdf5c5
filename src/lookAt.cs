using UnityEngine;

// The arrow that points the rider on; GameManager reveals the next flag from its count.
public class lookAt : MonoBehaviour
{
    // The number of flags the rider has reached in this level.
    public int s;
}
