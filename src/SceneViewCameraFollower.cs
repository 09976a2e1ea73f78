/*
 * Component that runs in edit mode but defines no members or behavior.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SceneViewCameraFollower : MonoBehaviour
{
}
