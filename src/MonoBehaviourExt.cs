using UnityEngine;

/// <summary>
/// Base of the Obj*/Text*/Scrol*/Trans* action components; they use only MonoBehaviour members.
/// </summary>
public class MonoBehaviourExt : MonoBehaviour {
}
